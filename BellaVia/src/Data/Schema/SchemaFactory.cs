using System;
using System.Collections.Generic;
using BellaVia.Data.Access.StorageManagement;
using Common.Logging;

namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Holds the process-wide map from schema GUID to the factory that builds that schema's object;
    /// entries are only added during static initialization.
    /// </summary>
    public class SchemaFactory : ISchemaFactory
    {
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// each Init* runs before the constructor's own Init call and must create the dictionary
        /// itself.
        /// </summary>
        private static int registrationAida = InitAida();
        private static int registrationBlobResult = InitBlobResult();
        private static int registrationCalibration = InitCalibration();
        private static int registrationLc = InitLc();
        private static int registrationMaldi = InitMaldi();

        static SchemaFactory()
        {
            // By this point the field initializers have already created the dictionary, so this
            // call only returns the existing instance.
            Init();
        }

        #region Registration of Schemas
        /// <summary>
        /// Static initialization
        /// </summary>
        /// <returns></returns>
        private static int InitAida()
        {
            Init();

            // RegisterFactory uses Dictionary.Add, so registering the same GUID twice throws
            // during type initialization and makes SchemaFactory unusable.
            RegisterFactory("1182af04-e6f4-4006-9605-2762abe290fc", new MetadataSchemaAidaFactory());

            // The return value only exists so the call can sit in a static field initializer; the
            // field itself is never read.
            return 0;
        }

        private static int InitBlobResult()
        {
            Init();

            RegisterFactory(
                "CCB5870A-27AA-4c5f-856D-E805C126FED7", new MetadataSchemaBlobResultFactory());

            return 0;
        }

        private static int InitCalibration()
        {
            Init();

            RegisterFactory(
                "C7CFE237-2AB2-4DFF-A2CC-1C34F0360E1A", new MetadataSchemaCalibrationFactory());

            return 0;
        }

        private static int InitLc()
        {
            Init();

            RegisterFactory(
                "52E18B90-E792-44b1-A7E6-079D1E27C143", new MetadataSchemaLcFactory());
            return 0;
        }

        private static int InitMaldi()
        {
            Init();

            RegisterFactory(
                "498F83D1-657D-4860-BDFA-62FF0806E64B", new MetadataSchemaMaldiFactory());
            return 0;
        }
        #endregion

        /// <summary>
        /// Initialization of factories
        /// </summary>
        /// <returns></returns>
        private static Dictionary<Guid, IMetadataSchemaFactory> Init()
        {
            // list of schema factories can register itself only at startup, 
            // so there is no need to be thread safe
            if (g_DicGuidFactories == null)
            {
                // Lazy creation is needed because the field initializers above call this before
                // any other code of the class has run.
                g_DicGuidFactories = new Dictionary<Guid, IMetadataSchemaFactory>();
            }
            return g_DicGuidFactories;
        }


        public static void RegisterFactory(
            string sSchemaGuid, IMetadataSchemaFactory factory)
        {
            // Throws FormatException if the text is not a valid GUID; case does not matter, so
            // upper and lower case spellings name the same key.
            Guid guid = new Guid(sSchemaGuid);
            // Throws on a duplicate GUID rather than replacing the earlier factory.
            g_DicGuidFactories.Add(guid, factory);
        }

        #region ISchemaFactory Members
        /// <summary>
        /// Returns null when the GUID is unknown or maps to a null factory; no transaction is
        /// started in either case.
        /// </summary>
        public ISchemaBase Create(IMetadataIdProvider idProvider, Guid schemaGuid, RegistrationMode mode)
        {
            ISchemaBase schemaBase = null;

            IMetadataSchemaFactory factory = null;
            if (g_DicGuidFactories.TryGetValue(schemaGuid, out factory))
            {
                if (factory != null)
                {
                    // if a new schema must be stored a write transaction must be ensured
                    idProvider.StartTransaction();
                    // If the factory throws, CommitTransaction is skipped and the transaction is
                    // left open here.
                    schemaBase = factory.Create(idProvider, mode);
                    idProvider.CommitTransaction();
                }
            }
            return schemaBase;
        }

        /// <summary>
        /// Gets the display name of the schema identityfier.
        /// </summary>
        /// <value>The display name of the schema identityfier.</value>
        public string DisplayNameSchemaGuid
        {
            get { return SchemaConstants.SchemaDisplayName; }
        }

        /// <summary>
        /// Gets the permanent name of the schema identityfier.
        /// </summary>
        /// <value>The permanent name of the schema identityfier.</value>
        public string PermanentNameSchemaGuid
        {
            get { return SchemaConstants.SchemaPermanentName; }
        }
        #endregion


        static private Dictionary<Guid, IMetadataSchemaFactory> g_DicGuidFactories;
    }
}
