using System.IO;
using System;
using System.Collections.Generic;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Compression;
using BellaVia.Data.ObjectModel;
using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Objects.MsSpectrum;
using BellaVia.Data.Schema;
using BellaVia.Data.Transfer;
using BellaVia.DataManagement.Formatter;
using BellaVia.Storage;
using ISandbox = BellaVia.Storage.ISandbox;
using System.Linq;

namespace BellaVia.Data.Access.MsSpectrum
{
    /// <summary>
    /// Factory class for creating the IReadAccess interface.
    /// </summary>
    public class MsSpectrumReaderFactory : IMsSpectrumReaderFactory
    {
        private readonly IDtoDeserializer m_SpectrumDtoDeserializer;
        private readonly IDtoDeserializer m_PeakListDtoDeserializer;
        private readonly IMsSpectrumMetadataFactory m_SpectrumMetadataFactory;
        private readonly IMsPeakListMetadataFactory m_PeaklistMetadataFactory;
        private readonly ISProjectInDotDDirectoryFactory m_StorageFactory;
        private readonly ISandboxReaderFactory m_SandboxReaderFactory;
        private readonly ISchemaFactory m_SchemaFactory;
        private readonly IDtoFactory m_DtoFactory;
        private readonly ICompressorFactory m_CompressionFactory;

        public MsSpectrumReaderFactory(
            IDtoDeserializer spectrumDtoDeserializer,
            IDtoDeserializer peakListDtoDeserializer,
            IMsSpectrumMetadataFactory spectrumMetadataFactory,
            IMsPeakListMetadataFactory peakListMetaDataFactory,
            ISProjectInDotDDirectoryFactory storageFactory,
            ISandboxReaderFactory sandboxReaderFactory,
            ISchemaFactory schemaFactory, IDtoFactory dtoFactory,
            ICompressorFactory compressionFactory
            )
        {
            m_SpectrumDtoDeserializer = spectrumDtoDeserializer;
            m_PeakListDtoDeserializer = peakListDtoDeserializer;
            m_SpectrumMetadataFactory = spectrumMetadataFactory;
            m_PeaklistMetadataFactory = peakListMetaDataFactory;
            m_StorageFactory = storageFactory;
            m_SandboxReaderFactory = sandboxReaderFactory;
            m_SchemaFactory = schemaFactory;
            m_DtoFactory = dtoFactory;
            m_CompressionFactory = compressionFactory;
        }

        /// <summary>
        /// Opens spectrum access for the specified (processed) bellavia project and sandboxGuid.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="sandboxGuid">The sb guid.</param>
        /// <returns>IMsReadAccess class (Spectrum Access)</returns>
        public IMsReadAccess Open(string path, Guid sandboxGuid)
        {
            if (false == Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(
                    string.Format(Resource.Pl_Acc_Path_Not_Exist, path));
            }

            IMsReadAccess readAccess = null;

            using (ISProject storage = m_StorageFactory.OpenProject(path))
            {
                IList<Guid> sandboxes = storage.GetSandboxes();
                // Checked up front so an unknown guid gives an argument error naming it instead of
                // failing inside the storage layer.
                if (false == sandboxes.Contains(sandboxGuid))
                {
                    throw new ArgumentException(
                        string.Format(Resource.Pl_Acc_Invalid_Sandbox_Guid, sandboxGuid));
                }

                ISandbox sandbox = storage.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly);
                if (null == sandbox)
                {
                    throw new ArgumentNullException(
                        string.Format(Resource.Spec_Acc_Sandbox_Null, sandboxGuid));
                }

                // Evaluate SchemaGuid of specified sandbox
                Guid schemaGuid = GetSchemaGuid(storage, sandbox);

                // Evaluate the calibration sandbox (which is not processed)
                ISandbox calibSandboxRaw;
                ISandbox calibSandboxProc;
                // Throws if the project has no raw calibration sandbox; the processed one may stay
                // null.
                GetCalibSandboxes(out calibSandboxRaw, out calibSandboxProc, sandboxes, storage);

                // The specified sandbox is used as its own raw sandbox.
                readAccess = CreateReadAccess(sandbox, sandbox, calibSandboxRaw, calibSandboxProc, storage, schemaGuid);
            }

            return readAccess;
        }

        /// <summary>
        /// Opens the maldi raw sandbox from the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>IMsReadAccess class (Spectrum Access)</returns>
        public IMsReadAccess OpenMaldiRawSandbox(string path)
        {
            if (false == Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(
                    string.Format(Resource.Pl_Acc_Path_Not_Exist, path));
            }

            IMsReadAccess readAccess = null;

            Guid rawSandboxGuid = Guid.Empty;

            using (ISProject storage = m_StorageFactory.OpenProject(path))
            {
                // For Maldi, evaluate raw and tip sandboxes. 
                rawSandboxGuid = GetMaldiRootSandboxGuid(path, storage);
                ISandbox sandboxRaw = storage.OpenSandbox(rawSandboxGuid, SandboxModeValue.ReadOnly);
                if (null == sandboxRaw)
                {
                    throw new ArgumentNullException(
                        string.Format(Resource.Spec_Acc_Raw_Sandbox_Null, rawSandboxGuid));
                }

                // Evaluate the calibration sandbox (which is not processed)
                IList<Guid> sandboxes = storage.GetSandboxes();
                ISandbox calibSandboxRaw, calibSandboxProc;
                GetCalibSandboxes(out calibSandboxRaw, out calibSandboxProc, sandboxes, storage);

                readAccess = CreateReadAccess(sandboxRaw, sandboxRaw, calibSandboxRaw, calibSandboxProc, storage,
                                 GuidConstant.SchemaMaldi.Value);
            }

            return readAccess;
        }

        /// <summary>
        /// Opens the maldi tip sandbox from the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>IMsReadAccess class (Spectrum Access)</returns>
        public IMsReadAccess OpenMaldiTipSandbox(string path)
        {
            if (false == Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(
                    string.Format(Resource.Pl_Acc_Path_Not_Exist, path));
            }

            IMsReadAccess readAccess = null;

            // For Maldi, evaluate raw and tip sandboxes. 
            Guid rawSandboxGuid = Guid.Empty, tipSandboxGuid = Guid.Empty;

            using (ISProject storage = m_StorageFactory.OpenProject(path))
            {
                rawSandboxGuid = GetMaldiRootSandboxGuid(path, storage);
                tipSandboxGuid = GetMaldiTipSandboxGuid(path, storage);

                ISandbox sandboxRaw = storage.OpenSandbox(rawSandboxGuid, SandboxModeValue.ReadOnly);

				ISandbox sandboxTip = null;
				// An empty guid means no tip sandbox was found, so the raw sandbox stands in for
				// it.
				if (Guid.Empty == tipSandboxGuid) // In case of old, not processed Datasets, the tip sandbox is missing
				{
					sandboxTip = sandboxRaw;
				}
				else
				{
					sandboxTip = storage.OpenSandbox(tipSandboxGuid, SandboxModeValue.ReadOnly);
				}

                // Checked only after the tip choice, which may already have copied a null raw
                // sandbox into sandboxTip; that case is still reported as a missing raw sandbox.
                if (null == sandboxRaw)
                {
                    throw new ArgumentNullException(
                        string.Format(Resource.Spec_Acc_Raw_Sandbox_Null, rawSandboxGuid));
                }
                if (null == sandboxTip)
                {
                    throw new ArgumentNullException(
                        string.Format(Resource.Spec_Acc_Tip_Sandbox_Null, tipSandboxGuid));
                }
                // Evaluate the calibration sandbox (which is not processed)
                IList<Guid> sandboxes = storage.GetSandboxes();
                ISandbox calibSandboxRaw, calibSandboxProc;
                GetCalibSandboxes(out calibSandboxRaw, out calibSandboxProc, sandboxes, storage);

                readAccess = CreateReadAccess(sandboxTip, sandboxRaw, calibSandboxRaw, calibSandboxProc, storage, GuidConstant.SchemaMaldi.Value);
            }

            return readAccess;
        }

        /// <summary>
        /// Factory method returning an IReadAccess implementation constructed from the specified schema.
        /// </summary>
        /// <param name="sandbox">The sandbox.</param>
        /// <param name="schemaGuid">The schema guid.</param>
        /// <returns>
        /// IReadAccess interface to an IReadAccess implementation constructed from the specified schema.
        /// </returns>
        private IMsReadAccess CreateReadAccess(ISandbox sandbox, ISandbox sandboxRaw, ISandbox calibSandboxRaw, ISandbox calibSandboxProc, ISProject storage, Guid schemaGuid)
        {
            // One formatter is shared by all four readers.
            System.Runtime.Serialization.IFormatter formatter = new BellaViaFormatter(m_DtoFactory);

            // Sandbox access for sb, sbRaw, calibSbRaw, calibSbProc
            ISandboxDtoReader reader = m_SandboxReaderFactory.Create(sandbox, formatter);
            ISandboxDtoReader readerRaw = m_SandboxReaderFactory.Create(sandboxRaw, formatter);
            // calibSandboxProc may be null here, so the reader factory must accept a null sandbox.
            ISandboxDtoReader readerRawCalib = m_SandboxReaderFactory.Create(calibSandboxRaw, formatter);
            ISandboxDtoReader readerProcCalib = m_SandboxReaderFactory.Create(calibSandboxProc, formatter);

            // Schema for Metadata
            ISchemaBase schema = CreateSchema(storage, schemaGuid);
            // Schema for Calibration (Linear Schema used, because it has the calibration information)
            IMetadataSchemaCalibration schemaCal = CreateSchema(storage, GuidConstant.SchemaCalibration.Value) as IMetadataSchemaCalibration;

            
            return new MsReadAccess(
                sandbox,
                sandboxRaw,
                calibSandboxRaw,
                calibSandboxProc,
                reader,
                readerRaw,
                readerRawCalib,
                readerProcCalib,
                schema,
                schemaCal,
                m_SpectrumDtoDeserializer,
                m_PeakListDtoDeserializer,
                m_SpectrumMetadataFactory,
                m_PeaklistMetadataFactory,
                m_CompressionFactory);
        }

        /// <summary>
        /// Create Metadata Schema
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="schemaGuid"></param>
        /// <returns></returns>
        private ISchemaBase CreateSchema(ISProject storage, Guid schemaGuid)
        {
            // Create Schema
            MetadataIdProvider metadataIdProvider = new MetadataIdProvider(storage);

            // ReadOnly means no metadata names are registered here, so a project lacking
            // a schema's names fails instead of being changed.
            ISchemaBase schema = m_SchemaFactory.Create(
                metadataIdProvider, schemaGuid, RegistrationMode.ReadOnly);

            return schema;
        }

        /// <summary>
        /// Gets the guid of specified sandbox.
        /// </summary>
        /// <param name="storage">storage. storage with the specified sandbox.</param>
        /// <param name="sbGuid">sandbox guid.</param>
        /// <returns></returns>
        private Guid GetSchemaGuid(ISProject storage, Guid sbGuid)
        {
            IMetadata sbMetadata = storage.GetSandboxMetadata(sbGuid);
            long guidMDId = storage.GetMetadataStringId(m_SchemaFactory.PermanentNameSchemaGuid);
            return new Guid(sbMetadata.GetString(guidMDId));
        }

        /// <summary>
        /// Gets the guid of specified sandbox.
        /// </summary>
        /// <param name="storage">storage. storage with the specified sandbox.</param>
        /// <param name="sandbox">sandbox</param>
        /// <returns></returns>
        private Guid GetSchemaGuid(ISProject storage, ISandbox sandbox)
        {
            IMetadata sbMetadata = sandbox.GetSandboxMetadata();
            long guidMDId = storage.GetMetadataStringId(m_SchemaFactory.PermanentNameSchemaGuid);
            return new Guid(sbMetadata.GetString(guidMDId));
        }

        /// <summary>
        /// Evaluate calibration sandboxes
        /// </summary>
        /// <param name="calibSandboxRaw">The raw calibration sandbox.</param>
        /// <param name="listSbGuids">List of all sandbox guids in the storage.</param>
        /// <param name="storage">storage in which all the sandboxes are stored.</param>
        private void GetCalibSandboxes(out ISandbox calibSandboxRaw, out ISandbox calibSandboxProc, IList<Guid> listSbGuids, ISProject storage)
        {
            calibSandboxRaw = null;
            calibSandboxProc = null;

            foreach (Guid sbGuid in listSbGuids)
            {
                Guid sbGuidType = GetSchemaGuid(storage, sbGuid);
                if (GuidConstant.SchemaCalibration.Value == sbGuidType)
                {
                    ISandbox sb = storage.OpenSandbox(sbGuid, SandboxModeValue.ReadOnly);
                    if (SandboxTypeValue.AcqSandbox == sb.SandboxType)
                    {
                        calibSandboxRaw = sb;
                    }
                    else if (SandboxTypeValue.ResultSandbox == sb.SandboxType)
                    {
                        calibSandboxProc = sb;
                    }
                }
            }
            if (null == calibSandboxRaw)
            {
                throw new ArgumentNullException(
                    Resource.Spec_Acc_Raw_Calib_Sandbox_Null);
            }
        }
        /// <summary>
        /// Throws ArgumentException naming the path when no root sandbox has the laser-desorption
        /// schema; the first match in list order is used.
        /// </summary>
        private Guid GetMaldiRootSandboxGuid(string path, ISProject storage)
        {
            Guid guidMaldiRootSb = Guid.Empty;
            IList<Guid> listRootSbGuids = storage.GetRootSandboxes();
            foreach (Guid rootSbguid in listRootSbGuids)
            {
                Guid sbGuidType = GetSchemaGuid(storage, rootSbguid);
                if (GuidConstant.SchemaMaldi.Value == sbGuidType)
                {
                    guidMaldiRootSb = rootSbguid;
                    break;
                }
            }
            if (guidMaldiRootSb == Guid.Empty)
            {
                throw new ArgumentException(
                    string.Format(Resource.Pl_Acc_No_Maldi_Raw_Sandbox, path));
            }
            return guidMaldiRootSb;
        }

        /// <summary>
        /// Tip sandboxes are keyed by name, and the tip is the one named after the laser-desorption
        /// schema guid, matched ignoring case. Returns Guid.Empty when none matches.
        /// </summary>
        private Guid GetMaldiTipSandboxGuid(string path, ISProject storage)
        {
            Guid guidMaldiTipSandbox = GuidConstant.SchemaMaldi.Value;

            // Uppercases both sides so stored names match whatever case they were saved in.
            string sandboxName = guidMaldiTipSandbox.ToString().ToUpper();
            Guid maldiSandboxGuid = Guid.Empty;

            IDictionary<string, Guid> allTipSandboxes = storage.RetrieveAllTipSandboxes();
            foreach (var keyValuePair in allTipSandboxes)
            {
                if (keyValuePair.Key.ToUpper() == sandboxName)
                {
                    maldiSandboxGuid = keyValuePair.Value;
                    break;
                }
            }
            return maldiSandboxGuid;
        }
    }
}
