using System;
using System.Collections.Generic;
using BellaVia.Data.Access.StorageManagement;

namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Schema for blob result data
    /// </summary>
    public class MetadataSchemaBlobResult : IMetadataSchemaBlobResult, ISchemaValidatorFactory
    {
        #region Construction
        /// <summary>
        /// Registers or looks up the identifiers of the schema.
        /// </summary>
        public MetadataSchemaBlobResult(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            if (regMode == RegistrationMode.RegisterOnDemand)
            {
                // Register mode always writes or fetches the key, so the schema tag can be used
                // unconditionally afterwards.
                m_SchemaGuidIdInternal = idProvider.RegisterString(
                SchemaConstants.SchemaPermanentName, SchemaConstants.SchemaDisplayName);
                m_HasSchemaGuidInternal = true;
            }
            else
            {
                // check registration of the schema identifier
                m_HasSchemaGuidInternal = idProvider.HasMetadataStringId(SchemaConstants.SchemaPermanentName);
                // In lookup mode a missing key leaves the id at 0 and the flag false, which makes
                // HasSchema and SetSchema return false.
                if (m_HasSchemaGuidInternal)
                {
                    m_SchemaGuidIdInternal = idProvider.GetMetadataStringId(SchemaConstants.SchemaPermanentName);
                }
            }
        }
        #endregion

        #region IMetadataSchemaBlobResult Members
        /// <summary>
        /// Determines whether the specified metadata has schema.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns>
        /// 	<c>true</c> if the specified metadata has schema; otherwise, <c>false</c>.
        /// </returns>
        public bool HasSchema(IMetadata metadata)
        {
            bool bHasSchema = false;
            if (m_HasSchemaGuidInternal)
            {
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    string schemaGuid = metadata.StringEntries[m_SchemaGuidIdInternal];
                    // Ordinal string comparison: a tag stored with different letter case than
                    // g_SchemaGuid does not count as this schema.
                    bHasSchema = (g_SchemaGuid == schemaGuid);
                }
            }
            return bHasSchema;
        }

        /// <summary>
        /// Sets the schema.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns></returns>
        public bool SetSchema(IMetadata metadata)
        {
            bool bHasSchema = false;
            if (m_HasSchemaGuidInternal)
            {
                // An existing tag is never overwritten; the result says whether it already belongs
                // to this schema.
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    bHasSchema = HasSchema(metadata);
                }
                else
                {
                    // Writes the GUID text exactly as in g_SchemaGuid, so HasSchema's exact string
                    // comparison matches it later.
                    metadata.Add(m_SchemaGuidIdInternal, g_SchemaGuid);
                    bHasSchema = true;
                }
            }
            return bHasSchema;
        }

        /// <summary>
        /// Gets the schema GUID.
        /// </summary>
        /// <value>The schema GUID.</value>
        public Guid SchemaGuid
        {
            // Parsed anew on every call; the result equals the key this schema is registered under
            // in SchemaFactory.
            get { return new Guid(g_SchemaGuid); }
        }
        
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return g_SchemaDescription; }
        }

        /// <summary>
        /// Creates schema validator for this schema name space
        /// </summary>
        /// <returns></returns>
        public ISchemaValidator Create()
        {
            // All four sets stay empty, so the validator lists no allowed or required properties
            // for this schema.
            Dictionary<long, bool> allowedSampleProperties =
                new Dictionary<long, bool>();

            Dictionary<long, bool> requiredDataProperties =
                new Dictionary<long, bool>();

            
            Dictionary<long, bool> allowedDataProperties =
                new Dictionary<long, bool>();

            Dictionary<long, bool> allowedSourceProperties =
                new Dictionary<long, bool>();

            return new MetadataValidatorBlobResult(
                allowedSampleProperties, requiredDataProperties, allowedDataProperties, allowedSourceProperties);
        }
        #endregion
        #region Data
        readonly Int64 m_SchemaGuidIdInternal;
        readonly bool m_HasSchemaGuidInternal;

        #endregion

        /// <summary>
        /// Metadata description of the schema
        /// </summary>
        private static string g_SchemaDescription = "Blob result meta data";
        /// <summary>
        /// Must stay identical to the GUID given to SchemaFactory.RegisterFactory for this schema,
        /// or lookup by GUID and the stored tag disagree.
        /// </summary>
        private static string g_SchemaGuid = "CCB5870A-27AA-4c5f-856D-E805C126FED7";
    }
    /// <summary>
    /// Registered in SchemaFactory's static table; builds a fresh schema object on every call.
    /// </summary>
    internal class MetadataSchemaBlobResultFactory : IMetadataSchemaFactory
    {
        public ISchemaBase Create(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            return new MetadataSchemaBlobResult(idProvider, regMode);
        }
    }
}
