/*
 * Builds a small MALDI project on disk once per test instance and checks that the spectrum reader
 * factory reads it back. The constructor creates three sandboxes in order: a raw one with a
 * parameter definition and two spectra, a calibration one, and a tip one created by reference to
 * the raw sandbox and holding one peak list. Metadata ids come from the MALDI and calibration
 * schemas registered on the storage unit before any sandbox is written. The tests then open the
 * project by explicit sandbox guid or by the raw and tip lookups, and assert that each written
 * value, relation and metadata entry comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BellaVia.Data;
using BellaVia.Data.Access.MsSpectrum;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Data.Compression;
using BellaVia.Data.ObjectModel;
using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Objects.MsSpectrum;
using BellaVia.Data.Schema;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel.Factories;
using BellaVia.DataManagement;
using BellaVia.DataManagement.Formatter;
using BellaVia.Storage;
using Xunit;
using ISandbox = BellaVia.Storage.ISandbox;

namespace BellaVia.Tests
{
    /// <summary>
    /// Writes a MALDI project as an acquisition would: a raw sandbox with parameter definitions
    /// and spectra, a calibration sandbox and a processed tip sandbox with peak lists.
    /// </summary>
    public class SpectrumAccessTests : IDisposable
    {
        /// <summary>
        /// The same compressor id is used to pack the integers and is stored inside the compressed
        /// profile, so reading it back depends on the reader's CompressorFactory knowing this id.
        /// </summary>
        private static readonly Guid s_Compressor = new Guid("6E0C3B52-9A7D-4F1B-8C2E-5D4A3B2C1F00");
        private readonly Factory m_Factory = new Factory();
        private readonly TempDir m_Dir = new TempDir();
        private readonly string m_Path;
        private readonly IMetadataSchemaMaldi m_Maldi;
        /// <summary>
        /// Set once in the constructor and later compared with what the readers return.
        /// </summary>
        private readonly Guid m_RawSandbox, m_TipSandbox, m_Spectrum, m_Compressed, m_PeakList;
        /// <summary>
        /// The largest value, 4, is what the test expects as MaxIntensity.
        /// </summary>
        private readonly double[] m_Intensities = { 1, 2.5, 4, 2 };
        /// <summary>
        /// No resource is written under this guid; the spectra point to it as their parent, and the
        /// calibration metadata stores it as RootSpectrumId, which is the only link the test relies
        /// on to find the calibration for a spectrum.
        /// </summary>
        private readonly Guid m_RootSpectrum = Guid.NewGuid();

        public SpectrumAccessTests()
        {
            m_Path = m_Dir.Sub("Maldi.d");
            var source = new BellaVia.Data.Access.StorageManagement.DataSourceFactory().Create();
            using (IStorageUnit unit = m_Factory.StorageUnitFactory.CreateStorageFileSystem(m_Dir.Path, "Maldi.d", new StorageUnitMetadataFactory().Create()))
            {
                var schemas = new SchemaFactory();
                // These schemas supply the metadata keys used below (Polarity, MsLevel, the peak
                // list keys, RootSpectrumId); they are created from the unit before the sandboxes
                // that use them.
                m_Maldi = (IMetadataSchemaMaldi)schemas.Create((IMetadataIdProvider)unit, GuidConstant.SchemaMaldi.Value, RegistrationMode.RegisterOnDemand);
                var calibration = (IMetadataSchemaCalibration)schemas.Create((IMetadataIdProvider)unit, GuidConstant.SchemaCalibration.Value, RegistrationMode.RegisterOnDemand);

                using (var raw = unit.CreateSandbox(new List<Guid>(), GuidConstant.SchemaMaldi.Value, source, SandboxType.RawData))
                {
                    m_RawSandbox = raw.Info.SandboxGuid;
                    using (ISandbox storageSandbox = ((ISandboxProviderStorage)raw).Sandbox)
                    {
                    ISandboxDtoWriter writer = Writer(storageSandbox);
                    // The declaration's trailing 3 is the same id as the double parameter below,
                    // which is why GetParameterDouble(3) returns 42.5 and the single definition
                    // reads back as "Laser power".
                    writer.Write(new VariableDeclarationPool(new[] { new VariableDeclaration("Laser", "Laser power", "Laser", "%", "0.0", VariableUsageType.None, VariableType.Real64, 3) },
                        new VariableReplacementEntryBase[0]), null, ResourceTypeValue.VariableDeclarationPool);
                    // Only the double slot is filled; every other value kind is an empty array.
                    var parameters = new ParameterIdValuePool(new ParameterIdValue_Int[0], new ParameterIdValue_String[0], new[] { new ParameterIdValue_Double(3, 42.5) },
                        new ParameterIdValue_Blob[0], new ParameterIdValue_IntArray[0], new ParameterIdValue_StringArray[0], new ParameterIdValue_DoubleArray[0]);
                    // Written with polarity 1, so it stays out of the polarity -1 query in the
                    // test.
                    m_Spectrum = WriteSpectrum(writer, parameters, new ProfileSpectrumDouble(1, 1f, 4f, m_Intensities), 1);
                    byte[] packed;
                    // The compressor is disposed as soon as the three integers are packed; only
                    // the byte array is kept.
                    using (ICompressor compressor = new CompressorFactory().Create(s_Compressor))
                    {
                        packed = compressor.CompressInt32(new[] { 7, 8, 9 });
                    }
                    // Declared as 3 packed Int32 values, which the reader is expected to return as
                    // the doubles 7, 8, 9; polarity -1 makes this the only spectrum matched by
                    // GetSpectrumGuidsForMetadataInt32(Polarity, -1).
                    m_Compressed = WriteSpectrum(writer, parameters,
                        new ProfileSpectrumCompressed(1, 7f, 9f, packed, s_Compressor, typeof(ProfileSpectrumInt32).GUID, 3), -1);
                    }
                    ((ICheckpointProvider)raw).Checkpoint();
                }
                // A separate raw-data sandbox under the calibration schema, holding one
                // calibration whose metadata names the root spectrum.
                using (var calib = unit.CreateSandbox(new List<Guid>(), GuidConstant.SchemaCalibration.Value, source, SandboxType.RawData))
                {
                    IMetadata meta = m_Factory.MetadataFactory.Create();
                    meta.Add(calibration.RootSpectrumId, m_RootSpectrum.ToString());
                    using (ISandbox storageSandbox = ((ISandboxProviderStorage)calib).Sandbox)
                    {
                        Writer(storageSandbox).Write(new CalibrationStateBase(new TransformatorTOF(1, 2.0, 3.0)), meta, ResourceTypeValue.Calibration);
                    }
                }
                // Created by reference to the raw sandbox, so readers opened on the tip can still
                // resolve the raw spectra, as the test's GetPeakListForSpectrum call on the tip
                // access shows.
                using (var tip = unit.CreateSandboxByRef(m_RawSandbox, GuidConstant.SchemaMaldi.Value, source))
                {
                    m_TipSandbox = tip.Info.SandboxGuid;
                    IMetadata meta = m_Factory.MetadataFactory.Create();
                    // The test expects both ParentSpectrumGuid and RawSpectrumGuid to equal this
                    // spectrum, and ParentCharge to be 2.
                    meta.Add(m_Maldi.PeakListRootSpectrumId, m_Spectrum.ToString());
                    meta.Add(m_Maldi.PeakListParentCharge, 2);
                    // Peaks and tags pair up by index: the centroid peak at 1000.5 gets a true
                    // background flag, the snap peak at 1200.25 gets false.
                    var pool = new MsPeakPool(
                        new MsPeakBase[] { new BellaVia.Data.Transfer.ObjectModel.MsPeakStandard(PeakFinderType.Centroid, 1000.5, 20.0),
                            new BellaVia.Data.Transfer.ObjectModel.MsPeakSnap(PeakFinderType.Snap, 1200.25, 30.0) },
                        new[] { new MsPeakTagBase(true), new MsPeakTagBase(false) });
                    using (ISandbox storageSandbox = ((ISandboxProviderStorage)tip).Sandbox)
                    {
                        // The child-to-parent relation to the spectrum is written here as well as
                        // in metadata.
                        m_PeakList = Writer(storageSandbox).Write(pool, meta,
                            new[] { new GuidRelation(m_Spectrum, RelationTypeValue.ChildToParent) }, ResourceTypeValue.MsPeakList);
                    }
                }
                // Marks the new sandbox as the MALDI tip, keyed by the schema guid as a string;
                // OpenMaldiTipSandbox depends on this.
                unit.SetTipSandbox(GuidConstant.SchemaMaldi.Value.ToString(), m_TipSandbox);
            }
        }

        /// <summary>
        /// A fresh writer is made for each storage sandbox, all using the same formatter setup.
        /// </summary>
        private static ISandboxDtoWriter Writer(ISandbox sandbox)
        {
            return new SandboxWriterFactory().Create(sandbox, new BellaViaFormatter(new DtoFactory()));
        }

        /// <summary>
        /// Writes one Spectrum resource made of a parameter pool and a profile, linked as child to
        /// the shared root spectrum. MsLevel is always 1, hence the expected {1, 1} over both
        /// spectra.
        /// </summary>
        private Guid WriteSpectrum(ISandboxDtoWriter writer, DtoBase parameters, DtoBase profile, int polarity)
        {
            IMetadata meta = m_Factory.MetadataFactory.Create();
            meta.Add(m_Maldi.Polarity, polarity);
            meta.Add(m_Maldi.MsLevel, 1);
            return writer.Write(new Dictionary<ResourceTypeValue, DtoBase> { { ResourceTypeValue.VariableValues, parameters }, { ResourceTypeValue.ProfileSpectrum, profile } },
                meta, new[] { new GuidRelation(m_RootSpectrum, RelationTypeValue.ChildToParent) }, ResourceTypeValue.Spectrum);
        }

        public void Dispose()
        {
            m_Dir.Dispose();
        }

        /// <summary>
        /// Maps DTO type names to object factories: every profile variant shares one profile
        /// factory, and the peak list deserializer gets its own map.
        /// </summary>
        private MsSpectrumReaderFactory ReaderFactory()
        {
            var spectra = new DefaultDtoDeserializer();
            spectra["VariableDeclarationPool"] = new ParameterDefinitionListFactory();
            spectra["VariableDeclaration"] = new ParameterDefinitionFactory();
            spectra["ParameterIdValuePool"] = new ParameterValuesFactory();
            foreach (string profile in new[] { "ProfileSpectrumDouble", "ProfileSpectrumFloat", "ProfileSpectrumInt32", "ProfileSpectrumInt64", "ProfileSpectrumUInt32", "ProfileSpectrumCompressed" })
            {
                spectra[profile] = new MsSpectrumProfileFactory();
            }
            var peakLists = new DefaultDtoDeserializer();
            peakLists["MsPeakPool"] = new MsPeakListFactory();
            peakLists["MsPeakSnap"] = new BellaVia.Data.Objects.MsPeakList.MsPeakSnapFactory();
            peakLists["MsPeakTagBase"] = new MsPeakTagsFactory();
            return new MsSpectrumReaderFactory(spectra, peakLists, new MsSpectrumMetadataFactory(), new MsPeakListMetadataFactory(),
                m_Factory.SProjectInDotDDirectoryFactory, new SandboxReaderFactory(), new SchemaFactory(), new DtoFactory(), new CompressorFactory());
        }

        [Fact]
        public void SpectraParametersMetadataAndPeakListsReadBack()
        {
            using (IMsReadAccess access = ReaderFactory().Open(m_Path, m_RawSandbox))
            {
                // Both sides are sorted because the reader's guid order is not asserted.
                Assert.Equal(new[] { m_Spectrum, m_Compressed }.OrderBy(g => g), access.SpectrumReader.GetMsSpectrumGuids().OrderBy(g => g));
                IMsSpectrumProfile profile = access.SpectrumReader.GetMsSpectrumProfile(m_Spectrum, true);
                Assert.Equal(m_Intensities, profile.Intensities);
                Assert.Equal(4.0, profile.MaxIntensity);
                // The calibration is reached only through the root spectrum id shared with the
                // calibration metadata.
                Assert.IsType<CalibrationStateBase>(profile.TransformatorDto);
                Assert.Equal(new[] { 7.0, 8.0, 9.0 }, access.SpectrumReader.GetMsSpectrumProfile(m_Compressed, false).Intensities);
                Assert.Equal(42.5, access.SpectrumReader.GetMsSpectrumParameters(m_Spectrum).GetParameterDouble(3));
                Assert.Equal("Laser power", access.ParameterDefinitions.Definitions.Single().DisplayName);
                Assert.Equal(-1, access.SpectrumReader.GetMsSpectrumMetadata(m_Compressed).Polarity);
                Assert.Equal(new[] { m_Compressed }, access.SpectrumReader.GetSpectrumGuidsForMetadataInt32(m_Maldi.Polarity, -1));
                Assert.Equal(new[] { 1, 1 }, access.SpectrumReader.GetSpectrumMetadataInt32(m_Maldi.MsLevel));
            }
            // The sandbox is found by the SetTipSandbox call in the constructor, not by guid.
            using (IMsReadAccess access = ReaderFactory().OpenMaldiTipSandbox(m_Path))
            {
                Assert.Equal(new[] { m_PeakList }, access.PeakListReader.GetPeakListGuids());
                IMsPeakList peakList = access.PeakListReader.GetPeakList(m_PeakList);
                Assert.Equal(new[] { 1000.5, 1200.25 }, peakList.Peaks.Select(p => p.Mass));
                Assert.IsAssignableFrom<IMsPeakSnap>(peakList.Peaks[1]);
                Assert.Equal(new[] { true, false }, peakList.Tags.Select(t => t.BackgroundFlag));
                var metadata = (IMsPeakListMetadataMaldi)access.PeakListReader.GetPeakListMetadata(m_PeakList);
                Assert.Equal(m_Spectrum, metadata.ParentSpectrumGuid);
                Assert.Equal(m_Spectrum, metadata.RawSpectrumGuid);
                Assert.Equal(2, metadata.ParentCharge);
                Assert.Equal(m_PeakList, access.SpectrumReader.GetPeakListForSpectrum(m_Spectrum));
                Assert.Equal(m_PeakList, access.PeakListReader.GetPeakListGuidForRawSpectrum(m_Spectrum));
                Assert.Equal(new[] { m_PeakList }, access.PeakListReader.GetPeakListGuidsForMetadataInt32(m_Maldi.PeakListParentCharge, 2));

                // Serializing the peak list again has to give back the intensities and tags that
                // were written.
                var dto = (MsPeakPool)((IDtoSerializable)peakList).Serialize();
                Assert.Equal(new[] { 20.0, 30.0 }, dto.PeakData.Select(p => p.Intensity));
                Assert.Equal(new[] { true, false }, dto.PeakTags.Select(t => t.BackgroundFlag));
            }
        }

        [Fact]
        public void RawAndTipSandboxesAreFoundAndBadInputRefused()
        {
            MsSpectrumReaderFactory factory = ReaderFactory();
            // The raw sandbox holds both spectra but no peak lists, since those were written to
            // the tip.
            using (IMsReadAccess raw = factory.OpenMaldiRawSandbox(m_Path))
            {
                Assert.Equal(2, raw.SpectrumReader.GetMsSpectrumGuids().Count);
                Assert.Empty(raw.PeakListReader.GetPeakListGuids());
            }
            // A missing project folder and an unknown sandbox guid fail with different exception
            // types.
            Assert.Throws<DirectoryNotFoundException>(() => factory.Open(m_Dir.Sub("missing.d"), m_RawSandbox));
            Guid unknown = Guid.NewGuid();
            Assert.Throws<ArgumentException>(() => factory.Open(m_Path, unknown));
            using (var empty = new TempDir())
            {
                // A project with no sandboxes makes the raw lookup fail, and its message names the
                // raw sandbox.
                Directory.CreateDirectory(empty.Sub("Empty.d"));
                m_Factory.SProjectInDotDDirectoryFactory.CreateProject(empty.Sub("Empty.d")).Dispose();
                Assert.Contains("Raw Sandbox", Assert.Throws<ArgumentException>(() => factory.OpenMaldiRawSandbox(empty.Sub("Empty.d"))).Message);
            }
        }
    }
}
