/*
 * Gives read-only access to mass spectra, peak lists and their calibrations, which are stored as
 * objects in several sandboxes. The constructor takes snapshots of the spectrum and peak-list
 * guids in the main sandbox. It also fills two maps from root spectrum to calibration, one from
 * each calibration sandbox, and later calls read only from these. Metadata queries fetch one value
 * per snapshot guid, matched by index, and then filter or compact that list. The parent-spectrum
 * and raw-spectrum lists for peak lists are built on first use, cached, and kept in the same index
 * order as the peak-list snapshot, so a position found in them maps back to a peak list. Dispose
 * hands all four sandboxes to their own Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using BellaVia.Storage;
using ISandbox = BellaVia.Storage.ISandbox;
using BellaVia.Data;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Schema;
using BellaVia.Data.Transfer;
using BellaVia.Data.ObjectModel;
using BellaVia.Data.Objects.MsSpectrum;
using BellaVia.Data.Objects.MsPeakList;
using BellaVia.Data.Compression;

namespace BellaVia.Data.Access.MsSpectrum
{
    internal class MsReadAccess : IMsReadAccess, IDisposable, IMsSpectrumReader, IMsPeakListReader
    {
        #region Member

        // member für IDesposable
        private bool m_AlreadyDisposed = false;

        // Sandboxen
        private readonly ISandbox m_Sandbox; // Gesamtbegriff
        /// <summary>
        /// Source for the parameter definition and for the processed child of a raw spectrum; the
        /// main sandbox serves everything else.
        /// </summary>
        private readonly ISandbox m_SandboxRaw;
        /// <summary>
        /// May be null; InitCalibGuids then leaves the raw calibration map empty, and every profile
        /// read later throws in GetCalibDto.
        /// </summary>
        private readonly ISandbox m_CalibSandboxRaw;
        /// <summary>
        /// May be null; the processed calibration map then stays empty and GetCalibDto always falls
        /// back to the raw calibration.
        /// </summary>
        private readonly ISandbox m_CalibSandboxProc;

        // Metadaten
        private readonly IMetadata m_SandboxMetadata;

        // Dtos
        private readonly ISandboxDtoReader m_DtoReader;
        /// <summary>
        /// Reads only the parameter definition from the raw sandbox; m_DtoReader serves spectrum
        /// blobs and peak lists of the main sandbox.
        /// </summary>
        private readonly ISandboxDtoReader m_DtoReaderRaw;
        /// <summary>
        /// These two readers load calibration DTOs by the guids stored as values in the matching
        /// calibration maps.
        /// </summary>
        private readonly ISandboxDtoReader m_CalibDtoReaderRaw;
        private readonly ISandboxDtoReader m_CalibDtoReaderProc;

        // Schema
        private readonly ISchemaBase m_SchemaBase;
        /// <summary>
        /// Supplies the metadata id under which each calibration stores its root spectrum guid as a
        /// string.
        /// </summary>
        private readonly IMetadataSchemaCalibration m_CalibSchema;

        // Deserializer
        private readonly IDtoDeserializer m_SpectrumDtoDeserializer;
        /// <summary>
        /// Peak lists use their own deserializer; spectra, parameters and the parameter definition
        /// go through m_SpectrumDtoDeserializer.
        /// </summary>
        private readonly IDtoDeserializer m_PeakListDtoDeserializer;

        // Fabriken
        private readonly IMsSpectrumMetadataFactory m_SpectrumMetaDataFactory;
        private readonly IMsPeakListMetadataFactory m_PeakListMetaDataFactory;
        /// <summary>
        /// Attached to each profile returned by GetMsSpectrumProfile.
        /// </summary>
        private readonly ICompressorFactory m_CompressionFactory;

        // Objekte
        private IList<Guid> m_ListSpecGuids;
        /// <summary>
        /// Snapshot taken in the constructor. Its index order is the reference that the raw and
        /// parent spectrum lists follow, so they must never be sorted or filtered on their own.
        /// </summary>
        private IList<Guid> m_ListPlGuids;


        /// <summary>
        /// Set once the first build attempt has run, even when it left the list null or empty, so
        /// the build is not retried.
        /// </summary>
        private bool m_bRawSpecGuidsInit = false;
        private IList<Guid> m_ListRawSpecGuids;

        /// <summary>
        /// Stays false if a parent lookup throws during the build; the next call then starts again
        /// with a new list.
        /// </summary>
        private bool m_bParentSpecGuidsInit = false;
        private IList<Guid> m_ListParentSpecGuids;

        /// <summary>
        /// Key is the root spectrum guid and value is the calibration object guid; filled only in
        /// the constructor.
        /// </summary>
        private IDictionary<Guid, Guid> m_DicRootSpecCalibRaw;
        private IDictionary<Guid, Guid> m_DicRootSpecCalibProc;

        // Typen
        private static readonly ObjectResourceType s_ResTypeSpec = new ObjectResourceType((ResourceTypeValue)0x100); // 256
        private static readonly ObjectResourceType s_ResTypeParaDef = new ObjectResourceType((ResourceTypeValue)0x208); // 520
        private static readonly ObjectResourceType s_ResTypePl = new ObjectResourceType((ResourceTypeValue)0x502); // 1282
        /// <summary>
        /// Used in InitCalibGuids to list calibration objects; the other three types filter
        /// spectrum, parameter definition and peak-list queries.
        /// </summary>
        private static readonly ObjectResourceType s_ResTypeCalib = new ObjectResourceType((ResourceTypeValue)0x204); // 516

        // Logger
        private static readonly ILog m_Log = LogManager.GetLogger("BellaVia.Data.Access.MsSpectrum");
       #endregion

        #region Konstruktor/Destruktor
        /// <summary>
        /// Every argument is stored as given. The main sandbox must be non-null, because its
        /// metadata and guid lists are read right away; either calibration sandbox may be null. The
        /// maps are sized to the number of spectra only as a capacity hint.
        /// </summary>
        public MsReadAccess(ISandbox sandbox, ISandbox sandboxRaw, ISandbox calibSandboxRaw, ISandbox calibSandboxProc,
            ISandboxDtoReader dtoReader, ISandboxDtoReader dtoReaderRaw, ISandboxDtoReader calibDtoReaderRaw, ISandboxDtoReader calibDtoReaderProc,
            ISchemaBase schemaBase, IMetadataSchemaCalibration calibSchema,
            IDtoDeserializer spectrumDtoDeserializer, IDtoDeserializer peakListDtoDeserializer,
            IMsSpectrumMetadataFactory spectrumMetadataFactory, IMsPeakListMetadataFactory peakListMetaDataFactory,
            ICompressorFactory compressionFactory)
        {
            // Sandboxen
            m_Sandbox = sandbox;
            m_SandboxRaw = sandboxRaw;
            m_CalibSandboxRaw = calibSandboxRaw;
            m_CalibSandboxProc = calibSandboxProc;

            // Sandbox Metadaten
            m_SandboxMetadata = m_Sandbox.GetSandboxMetadata();

            // Dtos
            m_DtoReader = dtoReader;
            m_DtoReaderRaw = dtoReaderRaw;
            m_CalibDtoReaderRaw = calibDtoReaderRaw;
            m_CalibDtoReaderProc = calibDtoReaderProc;

            // Schema
            m_SchemaBase = schemaBase;
            m_CalibSchema = calibSchema;

            // Deserializer
            m_SpectrumDtoDeserializer = spectrumDtoDeserializer;
            m_PeakListDtoDeserializer = peakListDtoDeserializer;

            // Factories
            m_SpectrumMetaDataFactory = spectrumMetadataFactory;
            m_PeakListMetaDataFactory = peakListMetaDataFactory;
            m_CompressionFactory = compressionFactory;

            // Init
            m_ListSpecGuids = m_Sandbox.GetAvailableObjectGuids(s_ResTypeSpec);
            m_ListPlGuids = m_Sandbox.GetAvailableObjectGuids(s_ResTypePl);
            m_DicRootSpecCalibRaw = new Dictionary<Guid, Guid>(m_ListSpecGuids.Count);
            m_DicRootSpecCalibProc = new Dictionary<Guid, Guid>(m_ListSpecGuids.Count);

            // Spektrum Guids und RootSpektrum Guids der Kalibrieung aus der Sandbox holen für schellen Direktzugriff
            // DRAWBACK: wenn neue Kalibrierungen (im Raw Mode) hinzugefügt werden, kennt diese Instanz sie nicht
            InitCalibGuids(m_CalibSandboxRaw, m_DicRootSpecCalibRaw);
            InitCalibGuids(m_CalibSandboxProc, m_DicRootSpecCalibProc);
        }

        /// <summary>
        /// The finalizer passes false, so the sandboxes are not disposed from the finalizer thread;
        /// only the disposed flag is set.
        /// </summary>
        ~MsReadAccess()
        {
            Dispose(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Served from the sandbox metadata read once in the constructor; keys are metadata ids.
        /// </summary>
        public IDictionary<Int64, Int32> MetadataInt32
        {
            get { return this.m_SandboxMetadata.IntEntries; }
        }

        public IDictionary<Int64, Double> MetadataDouble
        {
            get { return this.m_SandboxMetadata.DoubleEntries; }
        }

        public IDictionary<Int64, String> MetadataString
        {
            get { return this.m_SandboxMetadata.StringEntries; }
        }

        public IMsPeakListReader PeakListReader
        {
            // This object implements the reader interfaces itself, so both reader properties
            // return this same instance.
            get { return this; }
        }

        public IMsSpectrumReader SpectrumReader
        {
            get { return this; }
        }

        public ISchemaBase Schema
        {
            get { return m_SchemaBase; }
        }

        public IParameterDefinitionList ParameterDefinitions
        {
            get
            {
                // Para Def muß in Raw Sandbox liegen
                IList<Guid> availableGuids = m_SandboxRaw.GetAvailableObjectGuids(s_ResTypeParaDef);
                // Exactly one definition must exist; zero or two or more both raise the same
                // ArgumentException.
                if (1 != availableGuids.Count)
                {
                    throw new ArgumentException(String.Format(Resource.Spec_Acc_No_ParaDef, m_SandboxRaw.SandboxGuid));
                }

                DtoBase paraDefDto = m_DtoReaderRaw.ReadDto<DtoBase>(availableGuids[0]);
                if (null == paraDefDto)
                {
                    throw new ArgumentException(String.Format(Resource.Spec_Acc_No_ParaDef, m_SandboxRaw.SandboxGuid));
                }

                object obj = m_SpectrumDtoDeserializer.Create(paraDefDto);
                // The cast with as yields null instead of throwing when the deserializer produces
                // another type.
                return obj as IParameterDefinitionList;
            }
        }
        #endregion

        #region IMsReadAccess
        #region MsSpectrum
        public bool HasSpectrum(Guid specGuid)
        {
            // Checks only the constructor snapshot; it does not query the sandbox again.
            return m_ListSpecGuids.Contains(specGuid);
        }

        public IList<Guid> GetMsSpectrumGuids()
        {
            return m_ListSpecGuids;
        }

        /// <summary>
        /// Builds a new metadata object on each call, chosen by the runtime type of the schema:
        /// MALDI is tested first, then Aida, which gets the ESI variant. For any other schema the
        /// result is null.
        /// </summary>
        public IMsSpectrumMetadata GetMsSpectrumMetadata(Guid specGuid)
        {
            IMsSpectrumMetadata retMetadata = null;
            if (m_SchemaBase is IMetadataSchemaMaldi)
            {
                IMetadataSchemaMaldi schema = m_SchemaBase as IMetadataSchemaMaldi;
                IMetadata objMetaData = m_Sandbox.GetObjectMetadata(specGuid);
                IMsSpectrumMetadataMaldi metaDataMaldi = m_SpectrumMetaDataFactory.CreateMaldi();
                retMetadata = MetaDataUtil.SetSpectrumMetadata(schema, objMetaData, metaDataMaldi);
            }
            else if (m_SchemaBase is IMetadataSchemaAida)
            {
                IMetadataSchemaAida schema = m_SchemaBase as IMetadataSchemaAida;
                IMetadata objMetaData = m_Sandbox.GetObjectMetadata(specGuid);
                IMsSpectrumMetadataEsi metaDataEsi = m_SpectrumMetaDataFactory.CreateEsi();
                retMetadata = MetaDataUtil.SetSpectrumMetadata(schema, objMetaData, metaDataEsi);
            }
            return retMetadata;
        }

        public IParameterValues GetMsSpectrumParameters(Guid specGuid)
        {
            // Parameters are stored as a blob attached to the spectrum object, not as a DTO of
            // their own.
            DtoBase dto = m_DtoReader.ReadBlob<DtoBase>(specGuid, BlobType.SpectrumPara);
            if (null == dto)
            {
                throw new ArgumentException(String.Format(Resource.Spec_Acc_No_ParaVal, specGuid));
            }
            return m_SpectrumDtoDeserializer.Create(dto) as IParameterValues;
        }

        /// <summary>
        /// Reads the profile blob and casts it directly, so a DTO of another type throws
        /// InvalidCastException. It then resolves the root spectrum and attaches that root's
        /// calibration DTO and the compressor factory. Example: useRawCalibration false, and the
        /// processed map holds the root, so the processed calibration is used; otherwise the raw
        /// one is. A missing root or calibration throws ArgumentException.
        /// </summary>
        public IMsSpectrumProfile GetMsSpectrumProfile(Guid specGuid, bool useRawCalibration)
        {
            DtoBase dto = m_DtoReader.ReadBlob<DtoBase>(specGuid, BlobType.SpectrumProfile);
            if (null == dto)
            {
                throw new ArgumentException(String.Format(Resource.Spec_Acc_No_Profile, specGuid));
            }
            IMsSpectrumProfile specProfile = (IMsSpectrumProfile)m_SpectrumDtoDeserializer.Create(dto);

            Guid rootSpecGuid = GetRootSpectrumId(specGuid);
            specProfile.TransformatorDto = this.GetCalibDto(useRawCalibration, rootSpecGuid);
            specProfile.CompressionFactory = m_CompressionFactory;

            return specProfile;
        }

        public Guid? GetPeakListForSpectrum(Guid rawSpecGuid)
        {
            // Looks for peak-list children of the given spectrum in the main sandbox. Two or more
            // throw, one is returned, and none gives null.
            IList<Guid> peakListGuids = m_Sandbox.GetChildObjects(rawSpecGuid, RelationTypeValue.ChildToParent, s_ResTypePl);
            if (1 < peakListGuids.Count)
            {
                throw new ArgumentException(String.Format(Resource.Spec_Acc_More_Than_One_Pl, rawSpecGuid));
            }
            if (1 == peakListGuids.Count)
            {
                return peakListGuids[0];
            }
            // else
            return null;
        }

        public Guid? GetProcessedSpectrum(Guid rawSpecGuid)
        {
            // Unlike the peak-list lookup above, this one queries the raw sandbox for
            // spectrum-type children.
            IList<Guid> specGuids = m_SandboxRaw.GetChildObjects(rawSpecGuid, RelationTypeValue.ChildToParent, s_ResTypeSpec);
            if (1 < specGuids.Count)
            {
                throw new ArgumentException(String.Format(Resource.Spec_Acc_More_Than_One_Spec, rawSpecGuid));
            }
            if (1 == specGuids.Count)
            {
                return specGuids[0];
            }
            // else
            return null;
        }

        public IList<Guid> GetSpectrumGuidsForMetadataDouble(Int64 id, Double value)
        {
            IList<Double?> specGuidsMetadata = null;
            // The lookup fills a list with one nullable entry per snapshot guid, in the same
            // order; the helper matches by exact equality. Example: values [1.5, null, 1.5] and
            // value 1.5 give guids 0 and 2.
            m_Sandbox.GetMetadataValueFor(m_ListSpecGuids, ref specGuidsMetadata, id);
            return this.GetGuidsForMetadataHelper<Double>(m_ListSpecGuids, id, value, specGuidsMetadata);
        }

        public IList<Guid> GetSpectrumGuidsForMetadataInt32(Int64 id, Int32 value)
        {
            IList<Int32?> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListSpecGuids, ref specGuidsMetadata, id);
            return this.GetGuidsForMetadataHelper<Int32>(m_ListSpecGuids, id, value, specGuidsMetadata);
        }

        public IList<Guid> GetSpectrumGuidsForMetadataString(Int64 id, String value)
        {
            IList<String> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListSpecGuids, ref specGuidsMetadata, id);
            // Specguids suchen
            IList<Guid> specGuids = new List<Guid>();
            // Value must not be null because its Length is read. An empty value, a missing result
            // or a count that does not match the snapshot all give an empty list.
            if (0 < value.Length && null != specGuidsMetadata && specGuidsMetadata.Count == m_ListSpecGuids.Count)
            {
                for (int i = 0; i < m_ListSpecGuids.Count; i++)
                {
                    String metaData = specGuidsMetadata[i];
                    if (metaData == value)
                    {
                        specGuids.Add(m_ListSpecGuids[i]);
                    }
                }
            }
            return specGuids;
        }

        /// <summary>
        /// Missing values are dropped, so the result can be shorter than the spectrum list and
        /// positions no longer line up. Example: [2.0, null, 3.0] becomes [2.0, 3.0].
        /// </summary>
        public IList<Double> GetSpectrumMetadataDouble(Int64 id)
        {
            IList<Double?> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListSpecGuids, ref specGuidsMetadata, id);
            return ConvertNullableList<Double>(specGuidsMetadata);
        }

        public IList<Int32> GetSpectrumMetadataInt32(Int64 id)
        {
            IList<Int32?> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListSpecGuids, ref specGuidsMetadata, id);
            return ConvertNullableList<Int32>(specGuidsMetadata);
        }

        /// <summary>
        /// Unlike the numeric variants, nulls are kept here, so positions still line up with
        /// GetMsSpectrumGuids when the lookup succeeds; a failed lookup gives an empty list.
        /// </summary>
        public IList<String> GetSpectrumMetadataString(Int64 id)
        {
            IList<String> specGuidsMetadata = null;
            if (false == m_Sandbox.GetMetadataValueFor(m_ListSpecGuids, ref specGuidsMetadata, id))
            {
                specGuidsMetadata = new List<String>();
            }
            return specGuidsMetadata;
        }
        #endregion

        #region MsPeakList
        // liest die restlichen Spalten eines pl 
        public IList<Double> GetPeakListMetadataDouble(Int64 id)
        {
            // Same compaction as the spectrum variants, but indexed over the peak-list snapshot.
            IList<Double?> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref specGuidsMetadata, id);
            return ConvertNullableList<Double>(specGuidsMetadata);
        }

        public IList<Int32> GetPeakListMetadataInt32(Int64 id)
        {
            IList<Int32?> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref specGuidsMetadata, id);
            return ConvertNullableList<Int32>(specGuidsMetadata);
        }

        public IList<String> GetPeakListMetadataString(Int64 id)
        {
            IList<String> specGuidsMetadata = null;
            if (false == m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref specGuidsMetadata, id))
            {
                specGuidsMetadata = new List<String>();
            }
            return specGuidsMetadata;
        }

        // liest die restlichen Spalten eines pl
        public IList<Guid> GetParentSpectrumGuids()
        {
            // The list holds one entry per peak list, in peak-list order; Guid.Empty marks a peak
            // list without a spectrum parent.
            this.InitParentSpectrumGuids();
            return m_ListParentSpecGuids;
        }

        public IMsPeakList GetPeakList(Guid plGuid)
        {
            // Peak lists are read as standalone DTOs by guid, unlike spectrum data, which is read
            // from blobs.
            DtoBase dto = m_DtoReader.ReadDto<DtoBase>(plGuid);
            if (null == dto) { throw new ArgumentException(String.Format(Resource.Pl_Acc_Invalid_Pl_Guid, plGuid)); };
            return m_PeakListDtoDeserializer.Create(dto) as IMsPeakList;
        }

        public IList<Guid> GetPeakListGuidsForMetadataDouble(Int64 id, Double value)
        {
            IList<Double?> plGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref plGuidsMetadata, id);
            return this.GetGuidsForMetadataHelper<Double>(m_ListPlGuids, id, value, plGuidsMetadata);
        }

        /// <summary>
        /// Matches by exact equality against the peak-list snapshot; a count that does not match
        /// gives an empty list.
        /// </summary>
        public IList<Guid> GetPeakListGuidsForMetadataInt32(Int64 id, Int32 value)
        {
            IList<Int32?> specGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref specGuidsMetadata, id);
            return this.GetGuidsForMetadataHelper<Int32>(m_ListPlGuids, id, value, specGuidsMetadata);
        }

        public IList<Guid> GetPeakListGuidsForMetadataString(Int64 id, String value)
        {
            IList<String> plGuidsMetadata = null;
            m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref plGuidsMetadata, id);
            // Plguids suchen
            IList<Guid> plGuids = new List<Guid>();
            // Same rules as the spectrum string search: value must not be null, and an empty value
            // or a count that does not match gives an empty list.
            if (0 < value.Length && null != plGuidsMetadata && plGuidsMetadata.Count == m_ListPlGuids.Count)
            {
                for (int i = 0; i < m_ListPlGuids.Count; i++)
                {
                    String metaData = plGuidsMetadata[i];
                    if (metaData == value)
                    {
                        plGuids.Add(m_ListPlGuids[i]);
                    }
                }
            }
            return plGuids;
        }

        // holt den PL zu einem Parent (=Spektrum) oder zum RawSpec oder null
        public Guid GetPeakListGuidForParentSpectrum(Guid parentGuid)
        {
            // Finds the position of the parent in the parent list and returns the peak list at
            // that position. If several peak lists share a parent, only the first is returned; if
            // none matches, Guid.Empty is returned.
            this.InitParentSpectrumGuids();
            return this.GetPeakListGuidHelper(parentGuid, m_ListParentSpecGuids);
        }

        public Guid GetPeakListGuidForRawSpectrum(Guid rawGuid)
        {
            // The raw list is indexed like the peak-list snapshot only when the metadata count
            // matched; otherwise it is empty or null, and the result is Guid.Empty.
            this.InitRawSpectrumGuids();
            return this.GetPeakListGuidHelper(rawGuid, m_ListRawSpecGuids);
        }

        // gibt alle Guids des Pls in der Sandbox zurück
        public IList<Guid> GetPeakListGuids()
        {
            return m_ListPlGuids;
        }

        /// <summary>
        /// Only MALDI schemas give metadata; any other schema returns null. The parent spectrum is
        /// set before the schema values are copied in, and a peak list with two or more parents
        /// throws ApplicationException here.
        /// </summary>
        public IMsPeakListMetadata GetPeakListMetadata(Guid plGuid)
        {
            IMsPeakListMetadata retMetadata = null;
            if (m_SchemaBase is IMetadataSchemaMaldi)
            {
                IMetadataSchemaMaldi schema = m_SchemaBase as IMetadataSchemaMaldi;
                IMetadata objMetaData = m_Sandbox.GetObjectMetadata(plGuid);
                IMsPeakListMetadataMaldi metaDataMaldi = m_PeakListMetaDataFactory.CreateMaldi();
                metaDataMaldi.ParentSpectrumGuid = this.GetParentGuidHelper(plGuid);
                retMetadata = MetaDataUtil.SetPeakListMetadata(schema, objMetaData, metaDataMaldi);
            }
            return retMetadata;
        }

        public IList<Guid> GetRawSpectrumGuids()
        {
            this.InitRawSpectrumGuids();
            // The list stays null for schemas that are not MALDI, so callers get a fresh empty
            // list instead.
            if (null != m_ListRawSpecGuids)
            {
                return m_ListRawSpecGuids;
            }
            return new List<Guid>();
        }
        #endregion
        #endregion

        #region Private Help-Methods
        /// <summary>
        /// Fetches calibration guids and their root-spectrum metadata as two parallel lists, so
        /// position i of both belongs to the same calibration. A null list, or lists of different
        /// lengths, throw.
        /// </summary>
        private void InitCalibGuids(ISandbox sandbox, IDictionary<Guid, Guid> dic)
        {
            if (null == sandbox)
            {
                return;
            }
            IList<Guid> calibGuids = null;
            IList<String> rootSpecGuids = null;
            sandbox.GetAvailableObjectGuidsAndSortedMetadata(out calibGuids, out rootSpecGuids, m_CalibSchema.RootSpectrumId, s_ResTypeCalib);
            if ((null == calibGuids) || (null == rootSpecGuids) || (calibGuids.Count != rootSpecGuids.Count))
            {
                throw new ArgumentException(String.Format(Resource.Spec_Acc_No_Calib_SB));
            }
            // dictionarys erzeugen
            for (int i = 0; i < calibGuids.Count; i++)
            {
                // A root that appears twice makes Add throw ArgumentException, and so does a null
                // string through ArgumentNullException. Both are logged, and the first entry is
                // kept. Example: root R with calibrations C1 and C2 maps R to C1. A malformed guid
                // string raises FormatException, which is not caught here.
                try
                {
                    dic.Add(new Guid(rootSpecGuids[i]), calibGuids[i]);
                }
                // falls ein Spektrum mehrere Childs für eine Kalibrierung hat, wird das Dictionary nach dem ersten kompletten Kalibrierungstoll
                catch (ArgumentException aEx)
                {
                    m_Log.Warn(aEx.Message, aEx);
                }
            }
        }

        private void InitRawSpectrumGuids()
        {
            if (!m_bRawSpecGuidsInit)
            {
                // Only MALDI schemas define the root-spectrum id of a peak list; for other schemas
                // the list stays null.
                if (m_SchemaBase is IMetadataSchemaMaldi)
                {
                    IMetadataSchemaMaldi schema = m_SchemaBase as IMetadataSchemaMaldi;
                    IList<String> rawSpectrumGuidsMetadata = null;
                    m_Sandbox.GetMetadataValueFor(m_ListPlGuids, ref rawSpectrumGuidsMetadata, schema.PeakListRootSpectrumId);
                    // Gui-Liste erzeugen
                    m_ListRawSpecGuids = new List<Guid>(m_ListPlGuids.Count);
                    // Each root guid string is parsed in peak-list order, so position i belongs to
                    // m_ListPlGuids[i]; when the count does not match, the list stays empty.
                    if (null != rawSpectrumGuidsMetadata && rawSpectrumGuidsMetadata.Count == m_ListPlGuids.Count)
                    {
                        for (int i = 0; i < m_ListPlGuids.Count; i++)
                        {
                            String plGuidElem = rawSpectrumGuidsMetadata[i];
                            m_ListRawSpecGuids.Add(new Guid(plGuidElem));
                        }
                    }
                }
                m_bRawSpecGuidsInit = true;
            }
        }

        private void InitParentSpectrumGuids()
        {
            if (!m_bParentSpecGuidsInit)
            {
                // Built by walking the peak-list snapshot, which gives the index match that
                // GetPeakListGuidHelper depends on. Each peak list costs one parent query on first
                // use.
                m_ListParentSpecGuids = new List<Guid>(m_ListPlGuids.Count);
                foreach (Guid guid in m_ListPlGuids)
                {
                    m_ListParentSpecGuids.Add(GetParentGuidHelper(guid));
                }
                m_bParentSpecGuidsInit = true;
            }
        }

        /// <summary>
        /// A null input gives an empty list; null entries are skipped, so the output is shorter
        /// whenever any value is missing.
        /// </summary>
        private static IList<T> ConvertNullableList<T>(IList<T?> listNullable) where T : struct
        {
            if (null == listNullable)
            {
                return new List<T>();
            }

            IList<T> retList = new List<T>(listNullable.Count);
            foreach (T? elem in listNullable)
            {
                if (elem.HasValue)
                {
                    retList.Add(elem.Value);
                }
            }
            return retList;
        }

        // templated helper-methodes
        private IList<Guid> GetGuidsForMetadataHelper<T>(IList<Guid> listInGuids, Int64 id, T value, IList<T?> listT) where T : struct, IEquatable<T>
        {
            IList<Guid> specGuids = new List<Guid>();
            // When the value list is missing or its count differs from the guid list, positions
            // cannot be paired, so an empty list is returned.
            if (null != listT && listT.Count == listInGuids.Count)
            {
                for (int i = 0; i < listInGuids.Count; i++)
                {
                    T? metaData = listT[i];
                    // Entries without a value never match, even for a default value such as 0.
                    if (metaData != null && value.Equals(metaData.Value))
                    {
                        specGuids.Add(listInGuids[i]);
                    }
                }
            }
            return specGuids;
        }

        private Guid GetParentGuidHelper(Guid plGuid)
        {
            // Only parents of spectrum type count. Two or more throw ApplicationException, one is
            // returned, and none gives Guid.Empty.
            IList<Guid> parentGuids = m_Sandbox.GetParentObjects(plGuid, RelationTypeValue.ChildToParent, s_ResTypeSpec);
            if (1 < parentGuids.Count)
            {
                throw new ApplicationException(String.Format(Resource.Pl_Acc_More_Than_One_Parent, plGuid));
            }
            else if (1 == parentGuids.Count)
            {
                // PL-Parent gefunden
                return parentGuids[0];
            }
            // sonst crashen
            return Guid.Empty;
        }

        private Guid GetPeakListGuidHelper(Guid guid, IList<Guid> listGuid)
        {
            Guid plGuid = Guid.Empty;
            if (null != listGuid)
            {
                // Needs listGuid to share its index order with m_ListPlGuids; the bounds check
                // keeps a longer list from reading past the peak-list snapshot.
                int index = listGuid.IndexOf(guid);
                if (0 <= index && index < m_ListPlGuids.Count)
                {
                    // index müßte auch für die Sandboxliste gelten
                    plGuid = m_ListPlGuids[index];
                }
            }
            return plGuid;
        }

        // sucht in besten Fall das Rootspektrum, kann auch das direkt übergebene Spektrum zurückgeben
        // verwendet für die Suche in den Kalibdictionaries
        private Guid GetRootSpectrumId(Guid specGuid)
        {
            Guid rootSpecId;
            // An external XML sandbox keys calibrations by the spectrum itself. Any other sandbox
            // needs exactly one parent of any resource type, otherwise it throws. Example: a
            // processed spectrum P with a single parent R resolves to R.
            if (SandboxTypeValue.XmlExtern == m_Sandbox.SandboxType)
            {
                rootSpecId = specGuid;
            }
            else
            {
                IList<Guid> parentGuids = m_Sandbox.GetParentObjects(specGuid, RelationTypeValue.ChildToParent);
                if (1 == parentGuids.Count)
                {
                    rootSpecId = parentGuids[0];
                }
                else
                {
                    throw new ArgumentException(String.Format(Resource.Spec_Acc_Spec_No_Parent, specGuid));
                }
            }
            return rootSpecId;
        }

        // holt den Kalibdto
        // rootSpecGuid ist normalerweise das RootSpektrum, beim Imzml-Import kann es jedoch auch manchmal z.B. bei Koordinaten das Spektrum selbst sein
        private DtoBase GetCalibDto(bool useRawCalibration, Guid rootSpecGuid)
        {
            // The processed map is tried first unless raw calibration is requested, and the raw
            // map is the fallback. When a processed entry exists but its read returns null, the
            // method does not fall back and throws below.
            DtoBase dto = null;
            bool bFound = false;
            if (!useRawCalibration)
            {
                Guid idCalibration;
                if (m_DicRootSpecCalibProc.TryGetValue(rootSpecGuid, out idCalibration))
                {
                    dto = m_CalibDtoReaderProc.ReadDto<DtoBase>(idCalibration);
                    bFound = true;
                }
            }
            if (!bFound)
            {
                Guid idCalibration;
                // A root missing from the raw map throws, because there is no other place to look.
                if (!m_DicRootSpecCalibRaw.TryGetValue(rootSpecGuid, out idCalibration))
                {
                    throw new ArgumentException(String.Format(Resource.Spec_Acc_No_Calib, rootSpecGuid));
                }
                dto = m_CalibDtoReaderRaw.ReadDto<DtoBase>(idCalibration);
            }
            if (null == dto)
            {
                throw new ArgumentException(String.Format(Resource.Spec_Acc_No_Calib, rootSpecGuid));
            }
            return dto;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes the sandboxes and suppresses the finalizer, which would otherwise only mark
        /// this instance as disposed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls return at once. This instance owns the four sandboxes passed to the
        /// constructor and disposes them only when called through Dispose.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            {
                return;
            }

            // Free all managed resources
            if (isDisposing)
            {
                // es werden alle zur Verfügung gestellt, auch falls sie null sind
                if (null != m_Sandbox) { m_Sandbox.Dispose(); }
                if (null != m_SandboxRaw) { m_SandboxRaw.Dispose(); }
                if (null != m_CalibSandboxRaw) { m_CalibSandboxRaw.Dispose(); }
                if (null != m_CalibSandboxProc) { m_CalibSandboxProc.Dispose(); }
            }

            m_AlreadyDisposed = true;
        }
        #endregion
    }
}
