/*
 * Resolves a DTO type GUID to the factory registered for it and hands creation on to that factory,
 * either for a blank instance or for one rebuilt from SerializationInfo. The constructor fills a
 * single dictionary with every GUID-to-factory pair, and the two Create overloads only read it
 * afterwards, so the set of known types is fixed once an instance exists. Asking for an
 * unregistered GUID throws InvalidOperationException rather than returning null. Each key is meant
 * to equal the TypeGuid that the matching DTO class reports, as the DtoSpecialTest and
 * ExtensionEntry entries show, so a type GUID read from a stream leads back to a factory for that
 * same class.
 */
using System;
using System.Collections.Generic;

using BellaVia.Data.Transfer;

namespace BellaVia.Data.Transfer.ObjectModel.Factories
{
    /// <summary>
    /// Implements a service that the creates an instance of a DTO specified by
    /// its GUID.
    /// </summary>
    public class DtoFactory : IDtoFactory
    {
        /// <summary>
        /// The dictionary that maps the DTO guids to the relevant factories.
        /// </summary>
        private readonly Dictionary<Guid, IDtoFactory> m_Dict = new Dictionary<Guid, IDtoFactory>();

        /// <summary>
        /// Constructor that fills the dictionary.
        /// </summary>
        public DtoFactory()
        {
            // Every key must be unique, because Dictionary.Add throws ArgumentException on a
            // repeated GUID. One duplicate anywhere in this list would make the constructor fail,
            // and no DtoFactory could be built at all. Each factory object created here is kept
            // and reused for every later Create call for its type.
            m_Dict.Add(new Guid("7A1ED4DA-CFFE-4f52-B75A-0BBD995FA298"), new Test1Factory());
            m_Dict.Add(new Guid("8A2792DC-F1FF-4553-BAAC-4D55A2F9B3EE"), new Test2Factory());
            m_Dict.Add(new Guid("0020D7CE-B6C5-4bd8-B24A-CE5C83098F80"), new Test3Factory());
            m_Dict.Add(new Guid("9F8DC533-7C8B-4648-AA43-CAEB1A6AC8E4"), new AxisFactory());
            
            m_Dict.Add(new Guid("BA941248-4444-45e7-A97E-6221DFA0C3FC"), new InstrumentInfoFactory());
            m_Dict.Add(new Guid("250AF548-D8AB-477a-BE79-6B0834497FFB"), new TestO22Factory());
            
            m_Dict.Add(new Guid("29460B11-AD89-4c1d-9EEA-AAE17F28FB2F"), new Test31Factory());
            m_Dict.Add(new Guid("EAECDC33-8A8A-481a-A87A-67F16EA99E3B"), new ProfileSpectrumBaseFactory());
            m_Dict.Add(new Guid("E5475432-DBBF-4e61-A21C-38345E119DF3"), new ProfileSpectrumUInt32Factory());
            m_Dict.Add(new Guid("391C4D24-B49E-4a34-A77B-7A8249052082"), new ProfileSpectrumDoubleFactory());
            m_Dict.Add(new Guid("28DF15D2-155D-4ef7-BADE-124B73AE869E"), new ProfileSpectrumFloatFactory());
            m_Dict.Add(new Guid("7BDE94B2-A539-4135-B189-81B84A7563CC"), new ProfileSpectrumInt64Factory());
            m_Dict.Add(new Guid("8E82AC83-0BF8-4984-9528-EB9133349627"), new ProfileSpectrumCompressedFactory());
            m_Dict.Add(new Guid("5BC11F89-5F37-4cc4-9294-484DDB9788D8"), new LineSpectrumFactory());

            // Base classes and their concrete subclasses each get their own GUID and factory. A
            // lookup therefore yields exactly the class whose GUID was asked for, never a derived
            // or base type picked by some other rule.
            m_Dict.Add(new Guid("A9A70DF1-5BE6-4a48-8B83-39A66C7A273F"), new TransformatorBaseFactory());
            m_Dict.Add(new Guid("7A144727-E66A-4608-8B1E-19050A903C5E"), new ParameterIdValuePoolFactory());
            m_Dict.Add(new Guid("0513669D-3E2B-40e3-B349-285419F931E7"), new ParameterIdValue_IntFactory());
            m_Dict.Add(new Guid("FAFC88DF-E2CF-4cc7-A6D3-68527482ABB2"), new ParameterIdValue_StringFactory());
            m_Dict.Add(new Guid("BA54E7EE-EAD2-48c5-AA37-CE91651A00FA"), new ParameterIdValue_DoubleFactory());
            m_Dict.Add(new Guid("150E14CF-8D53-45a7-B3AB-79E234130D4F"), new ParameterIdValue_BlobFactory());
            m_Dict.Add(new Guid("2F6AA551-A941-4834-9169-A60622F96EC5"), new ParameterIdValue_IntArrayFactory());
            m_Dict.Add(new Guid("07F03DF8-5CA6-44db-84B5-69988FC6BB90"), new ParameterIdValue_StringArrayFactory());
            m_Dict.Add(new Guid("0B8A5003-025D-4b42-965D-4166E4A36420"), new ParameterIdValue_DoubleArrayFactory());
            m_Dict.Add(new Guid("188D214A-EAC1-45c4-8125-0D6B785CEECC"), new MsPeakStandardFactory());
            m_Dict.Add(new Guid("D4C38D2A-88E2-4af4-9BD3-4E5AB3651C20"), new MsPeakPoolFactory());
            m_Dict.Add(new Guid("3F918B0C-B3E8-4ce3-850E-C3B157BFB0FA"), new VariableDeclarationFactory());
            m_Dict.Add(new Guid("2D3FAB1A-220E-4d79-B02C-59FCDEE4FD41"), new VariableReplacementEntryBaseFactory());
            m_Dict.Add(new Guid("17B9498D-9B02-42ac-A99C-937CBB153A26"), new VariableReplacementEntry_IntFactory());
            m_Dict.Add(new Guid("F3CD1EE4-D67F-4c64-B70D-48435A112550"), new VariableDeclarationPoolFactory());
            m_Dict.Add(new Guid("229FA97E-A443-4521-86EF-030054EC2756"), new VariableReplacementEntry_DoubleFactory());
            m_Dict.Add(new Guid("692D29F2-08CF-4785-8CE4-DC5606C0507F"), new TraceSourceDeclarationFactory());
            m_Dict.Add(new Guid("91300940-CF3A-4f87-95CA-9B397A35D14D"), new TraceSourceDeclarationColumnFactory());
            m_Dict.Add(new Guid("02908ACB-F4DF-4213-99F9-A8C63FF47206"), new TraceSourceDeclarationPumpFactory());
            m_Dict.Add(new Guid("073C5EDD-055F-4bb3-BD1B-156AFE507F95"), new TraceSourceDeclarationPumpSolventFactory());
            // This key is the value ExtensionEntry returns from TypeGuid. A GUID taken from a
            // serialized ExtensionEntry therefore reaches ExtensionEntryFactory, which builds the
            // object through the (SerializationInfo, StreamingContext) constructor. That
            // constructor fills Key and ExtensionData by name.
            m_Dict.Add(new Guid("D00B4C4C-E428-4a36-9470-67C31E26405F"), new ExtensionEntryFactory());
            // ExtensionEntryPoolFactory follows the same pattern: with info it calls the
            // ExtensionEntryPool deserializing constructor with a default StreamingContext, and
            // without info it calls the parameterless constructor.
            m_Dict.Add(new Guid("5F46FEC7-66EC-4459-B6F0-F0ABCF3BD10A"), new ExtensionEntryPoolFactory());

            m_Dict.Add(new Guid("12C64984-D81B-4312-A7FE-146DF9E791FF"), new TraceSourceDeclarationPoolFactory());
            m_Dict.Add(new Guid("DCCA507D-27C7-4c34-B1C2-A60A2A9F2604"), new SpectrumSourceDeclarationFactory());
            m_Dict.Add(new Guid("DA263C6E-0F5E-46e1-90BD-24B3BFEEB2B1"), new SpectrumSourceDeclarationPoolFactory());
            // HardwareSetupFactory ignores the GUID it receives. It builds HardwareSetup through
            // either its deserializing or its parameterless constructor, depending on which Create
            // overload is used.
            m_Dict.Add(new Guid("7A61FB9D-CBFC-4a29-B7A6-0EF141A125BF"), new HardwareSetupFactory());

            m_Dict.Add(new Guid("C1316120-7477-4444-B0C0-9EDD112C3212"), new SampleInformationFactory());
            m_Dict.Add(new Guid("18B94AA6-B796-4190-B233-5B8FD16FAF71"), new TracePointFactory());
            m_Dict.Add(new Guid("52AA82BD-43C7-4458-BB5A-D3A4037D6493"), new TracePointCollectionFactory());
            m_Dict.Add(new Guid("FAD3C62B-20FF-4a7d-96FC-8BB2EE7E8C64"), new ColumnInformationFactory());

            m_Dict.Add(new Guid("D50049A4-0812-449d-97DF-65FC88C31FF9"), new TransformatorTOFFactory());
            m_Dict.Add(new Guid("2CAE0864-3CE6-4370-915E-4E6C11E802F3"), new TransformatorSimpleFactory());
            m_Dict.Add(new Guid("7E9DEC59-29CD-47c6-93DD-372E4DDA383D"), new TransformatorLinearFactory());
            m_Dict.Add(new Guid("97534B5B-6DF8-4889-978A-3B15CEABAF3B"), new TransformatorEsquireFactory());
            m_Dict.Add(new Guid("FEC024B4-7FAE-4702-9BCB-F4D5EA127482"), new TransformatorTOF2Factory());
            m_Dict.Add(new Guid("0ECDB4ED-53E8-4a66-BB21-7838B52ACFF3"), new TransformatorPSDFactory());
            m_Dict.Add(new Guid("24AF4C1E-0C91-4870-9689-3121005D0367"), new TransformatorHPCFactory());
            m_Dict.Add(new Guid("6FD0264F-58CB-4e9b-8116-ACDDA513EC8D"), new TransformatorLIFT1Factory());
            m_Dict.Add(new Guid("86D511E0-0C4C-45e9-9729-F7D92E7341C8"), new TransformatorPolynomialFactory());

            m_Dict.Add(new Guid("091E3E7D-AFA3-4566-B5F7-B990A576F76F"), new TransformatorLIFTBaseFactory());
            m_Dict.Add(new Guid("8649F09A-9C10-4a1b-8087-2AFEB8C62EC8"), new TransformatorLIFT2Factory());
            m_Dict.Add(new Guid("9A435EBF-C173-4f44-9180-6951A27EE032"), new TransformatorLIFT3Factory());
            m_Dict.Add(new Guid("A97BD932-0014-4158-95B3-A071047193B2"), new TransformatorTempCorrTOF1Factory());
            m_Dict.Add(new Guid("CD9AEAD9-AEAC-4240-B581-8C81D83132AF"), new TransformatorTempCorrTOF2Factory());

            m_Dict.Add(new Guid("10C90591-DBA1-44e7-882F-C9EF57693391"), new TransformatorFTMSFactory());
            m_Dict.Add(new Guid("84FA841A-264D-47f6-9B40-6815DF10772C"), new TransformatorTOFLinearFactory());
            m_Dict.Add(new Guid("05357BD9-BF25-46c6-9453-1C709A3F3CEE"), new TransformatorTOFQuadraticFactory());
            m_Dict.Add(new Guid("F96AC939-F453-459b-9953-D964E1093E07"), new TransformatorTOF2LinearFactory());
            m_Dict.Add(new Guid("5B345338-B591-43c4-983F-55B6F510A62D"), new TransformatorTOF2QuadraticFactory());
            m_Dict.Add(new Guid("D9B567C2-4C44-435c-95CA-22C959B2ACD5"), new TransformatorTOF2CubicFactory());
            m_Dict.Add(new Guid("EE31E92A-2B24-4582-A60B-0329F73CF91C"), new TransformatorEsquireLinearFactory());
            m_Dict.Add(new Guid("6AF9AAAD-748D-47ac-BDB6-5FB2F201E51A"), new TransformatorEsquireQuadraticFactory());
            m_Dict.Add(new Guid("3C7CCC3C-FE01-423b-9659-7D778A2271EA"), new TransformatorPSDPolynomialFactory());
            m_Dict.Add(new Guid("C4140790-B56B-4f4a-9ACC-31ED9CA219C1"), new TransformatorPSDPolynomialClassicFactory());
            m_Dict.Add(new Guid("81BE6085-2C26-413b-8819-9D2BD20F5E6B"), new TransformatorPSDPolynomialFastFactory());
            m_Dict.Add(new Guid("A869867B-F1E3-4449-82CA-BE749C2A100F"), new TransformatorFTMS04Factory());
            m_Dict.Add(new Guid("F5117BA0-C6A8-4d81-8A91-B2BD7D8DCB2A"), new TransformatorFTMS1356Factory());
            m_Dict.Add(new Guid("F465D7FF-89E2-472b-8DDA-42FDA4863709"), new TransformatorFTMS2Factory());
            m_Dict.Add(new Guid("75F39615-D1EA-4a7d-8043-B1564C0BE6E2"), new TransformatorFTMS36Factory());
            m_Dict.Add(new Guid("866B8389-3683-486e-8A22-B7C26F120E4D"), new TransformatorFTMS15Factory());
            m_Dict.Add(new Guid("5B38997F-CC98-4ed0-BC4E-0E821AB01BEE"), new TransformatorFTMSSpaceChargeInformationFactory());

            m_Dict.Add(new Guid("80895E4B-6897-4a80-BABB-8D59DA7D386A"), new MsMsProcessingStepFactory());
            m_Dict.Add(new Guid("17ADB147-DA07-45e4-90EC-17F6C5E23716"), new MsMsProcessingSequenceFactory());

            m_Dict.Add(new Guid("B54BEDFE-6E7F-4b6d-84D4-6CFAEB894120"), new DetectionFilterFactory());
            m_Dict.Add(new Guid("3AF916E3-50AA-4562-AC25-F2EEB403DDDD"), new DetectedMassFactory());

            m_Dict.Add(new Guid("F57E526D-CC79-4414-9A81-2AE7A5CC95C2"), new LcSpectrumFactory());

            m_Dict.Add(new Guid("AA317D49-4A92-410c-86BF-CF651BF68D75"), new SystemEventFactory());
            m_Dict.Add(new Guid("670C33E6-9F82-4abc-9CED-64A07A61DCD3"), new TreatmentEventFactory());
            m_Dict.Add(new Guid("13B9A299-3A1E-4a60-AA04-58E106EAD15B"), new SystemEventCollectionFactory());
            m_Dict.Add(new Guid("E4D0772C-FC6C-456d-A0C1-CC621E099DD3"), new TreatmentEventCollectionFactory());

            m_Dict.Add(new Guid("70A4635D-FAFC-4529-8999-47B0264849E8"), new MsPeakProperty_IntFactory());
            m_Dict.Add(new Guid("2A6325C2-BEC0-45aa-9553-4818A8DDEAB3"), new MsPeakProperty_DoubleFactory());
            m_Dict.Add(new Guid("12C6CE5C-CBFE-45fd-AE43-874DDACCF06E"), new MsPeakProperty_StringFactory());
            m_Dict.Add(new Guid("6153E96B-A00D-4e7d-90FD-CAAEB9FDA6B7"), new MsPeakPropertyPoolFactory());

            m_Dict.Add(new Guid("ECF05CC1-D134-4095-B86C-841A2BDA160E"), new MsPeakSnapFactory());
            m_Dict.Add(new Guid("F5C633E5-B7D2-4201-9B8B-7600AD401905"), new MsPeakBaseFactory());
            m_Dict.Add(new Guid("B8C14DE7-321D-4ff8-A6C4-C977697809CC"), new MsPeakTagBaseFactory());

            m_Dict.Add(new Guid("DD0DCCFB-EEB6-4877-8C33-933960AAEBEA"), new ProfileSpectrumInt32Factory());

            // Test DTO types are registered in the same table as the other types. They resolve
            // through the same Create path, so serialization tests exercise the real lookup.
            m_Dict.Add(new Guid("F6D07D33-7E69-4539-9A24-6C0D02315A38"), new DtoCompatibilityExtendReduceTestFactory());
            m_Dict.Add(new Guid("A20E26A7-8FA2-43a3-9318-0DCCD7E64225"), new DtoAllSupportedTypesTestFactory());
            // Matches s_TypeGuid in DtoSpecialTest. If the GUID in either place is changed without
            // the other, looking up the DTO's own TypeGuid fails with InvalidOperationException.
            m_Dict.Add(new Guid("C746FD2E-C92E-40f3-8A1C-C80821187769"), new DtoSpecialTestFactory());

            m_Dict.Add(new Guid("2B390DBD-00D8-4360-B331-66701DAFAB58"), new CalibrationStateBaseFactory());
            m_Dict.Add(new Guid("5E1D6D0D-FD4D-4f92-A4B1-A61E0680B601"), new CalibrationStateCommonBaseFactory());
            m_Dict.Add(new Guid("67D03365-1402-49a2-8F5F-3D3C49A967A1"), new CalibrationStateLiftFactory());
            m_Dict.Add(new Guid("EA6EC7BC-078A-4b7a-9ED1-E566EED9D0C8"), new CalibrationPointInformationFactory());
            m_Dict.Add(new Guid("39190626-FF13-4a96-B378-3437E6B648C3"), new CalibrationStateCommonFactory());

            m_Dict.Add(new Guid("3B614D38-0DBC-4785-9F5F-97DA8DC96D03"), new BuildingBlockFactory());
            m_Dict.Add(new Guid("62765E78-E3F4-4bac-B2CB-EED7F63D3679"), new AnnotationFactory());
            // Insertion order has no effect on lookups. A new DTO type only becomes creatable once
            // a line pairing its TypeGuid with its factory is added to this constructor.
            m_Dict.Add(new Guid("B6170940-3052-4127-BCC1-5E1A727DF8A1"), new AnnotationPoolFactory());
        }

        #region IDtoFactory members

        /// <summary>
        /// Creates a new object containig the GUID of the DTO type.
        /// </summary>
        /// <param name="dtoGuid">The GUID of the DTO type.</param>
        /// <param name="info">Deserialized data.</param>
        /// <returns>An empty DTO.</returns>
        public DtoBase Create(Guid dtoGuid, System.Runtime.Serialization.SerializationInfo info)
        {
            // The key is checked before indexing so that an unknown GUID produces an
            // InvalidOperationException with a readable message. Indexing a missing key directly
            // would raise KeyNotFoundException instead.
            if (! m_Dict.ContainsKey(dtoGuid))
            {
                // The unknown GUID is passed as the format argument, so the resource text can name
                // the type that could not be created.
                throw new InvalidOperationException(string.Format(BellaVia.Data.Transfer.Properties.ResourceDtoFactory.Res_DtoFactory_NoFactory, dtoGuid));
            }
            // The same GUID and info go straight to the sub-factory. The factories shown here pass
            // info to the DTO's deserializing constructor, which walks the entries by name, skips
            // names it does not know and leaves missing fields at their defaults. For example, a
            // DtoSpecialTest whose info lacks NullableB ends up with NullableB null. If info is
            // null, the DtoSpecialTest and ExtensionEntry constructors throw
            // ArgumentNullException.
            return m_Dict[dtoGuid].Create(dtoGuid, info);
        }

        /// <summary>
        /// Creates a new object containig the GUID of the DTO type.
        /// </summary>
        /// <param name="dtoGuid">The GUID of the DTO type.</param>
        /// <returns>An empty DTO.</returns>
        public DtoBase Create(Guid dtoGuid)
        {
            // Same guard as the deserializing overload, with the same message for a GUID that has
            // no factory.
            if (! m_Dict.ContainsKey(dtoGuid))
            {
                throw new InvalidOperationException(string.Format(BellaVia.Data.Transfer.Properties.ResourceDtoFactory.Res_DtoFactory_NoFactory, dtoGuid));
            }
            // The sub-factories shown return a new instance built by the parameterless
            // constructor, so every field holds its default: null arrays, null nullables and zero
            // integers.
            return m_Dict[dtoGuid].Create(dtoGuid);
        }

        #endregion
    }
}
