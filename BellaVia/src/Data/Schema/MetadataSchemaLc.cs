using System;
using System.Collections.Generic;
using BellaVia.Data.Access.StorageManagement;
using Common.Logging;

namespace BellaVia.Data.Schema
{
    /// <summary>
    /// Schema for LC data
    /// </summary>
    public class MetadataSchemaLc : IMetadataSchemaLc, ISchemaValidatorFactory
    {
        #region Construction
        /// <summary>
        /// Registers or looks up the identifiers of the schema.
        /// </summary>
        public MetadataSchemaLc(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            // Register mode creates or fetches the tag and all three property keys, so every Has*
            // flag is true afterwards.
            if (regMode == RegistrationMode.RegisterOnDemand)
            {
                m_SchemaGuidIdInternal = idProvider.RegisterString(
                SchemaConstants.SchemaPermanentName, SchemaConstants.SchemaDisplayName);
                m_HasSchemaGuidInternal = true;

                m_TraceIdId = idProvider.RegisterString(
                    "pTraceId", "Trace");
                m_HasTraceId = true;

                m_SourceIdId = idProvider.RegisterString(
                    "pSourceId", "SpectrumSource");
                m_HasSourceId = true;

                m_RetentionTimeId = idProvider.RegisterString(
                    "pRT", "Retention time");
                m_HasRetentionTime = true;

            }
            else
            {
                // check registration of the schema identifier
                m_HasSchemaGuidInternal = idProvider.HasMetadataStringId(SchemaConstants.SchemaPermanentName);
                // Lookup mode leaves each missing id at 0 with its flag false.
                if (m_HasSchemaGuidInternal)
                {
                    m_SchemaGuidIdInternal = idProvider.GetMetadataStringId(SchemaConstants.SchemaPermanentName);
                }

                // check registration of the trace identifier
                m_HasTraceId = idProvider.HasMetadataStringId("pTraceId");
                if (m_HasTraceId)
                {
                    m_TraceIdId = idProvider.GetMetadataStringId("pTraceId");
                }

                // check registration of the source identifier
                m_HasSourceId = idProvider.HasMetadataStringId("pSourceId");
                if (m_HasSourceId)
                {
                    m_SourceIdId =
                        idProvider.GetMetadataStringId("pSourceId");
                }

                // check registration of the retention time identifier
                m_HasRetentionTime = idProvider.HasMetadataStringId("pRT");
                if (m_HasRetentionTime)
                {
                    m_RetentionTimeId =
                        idProvider.GetMetadataStringId("pRT");
                }

            }
        }
        #endregion

        #region IMetadataSchemaLc Members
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
                    // Ordinal comparison; a tag written with different letter case does not count
                    // as this schema.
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
                // An existing tag is never replaced; the call reports whether it already matches.
                if (metadata.StringEntries.ContainsKey(m_SchemaGuidIdInternal))
                {
                    bHasSchema =  HasSchema(metadata);
                }
                else
                {
                    // Writes the GUID text exactly as in g_SchemaGuid so HasSchema matches it
                    // later.
                    metadata.Add(m_SchemaGuidIdInternal, g_SchemaGuid);
                    bHasSchema = true;
                }
            }
            return bHasSchema;
        }

        /// <summary>
        /// Gets the trace id.
        /// </summary>
        /// <value>The trace id.</value>
        public Int64 TraceId
        {
            get { return m_TraceIdId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has trace id.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has trace id; otherwise, <c>false</c>.
        /// </value>
        public bool HasTraceId
        {
            get { return m_HasTraceId; }
        }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        /// <value>The source id.</value>
        public Int64 SourceId
        {
            get { return m_SourceIdId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has source id.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has source id; otherwise, <c>false</c>.
        /// </value>
        public bool HasSourceId
        {
            get { return m_HasSourceId; }
        }

        /// <summary>
        /// Gets the retention time.
        /// </summary>
        /// <value>The retention time.</value>
        public Int64 RetentionTime
        {
            // This is the key id for retention time, not a time value; it is 0 when
            // HasRetentionTime is false.
            get { return m_RetentionTimeId; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has retention time.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has retention time; otherwise, <c>false</c>.
        /// </value>
        public bool HasRetentionTime
        {
            get { return m_HasRetentionTime; }
        }

        /// <summary>
        /// Gets the schema GUID.
        /// </summary>
        /// <value>The schema GUID.</value>
        public Guid SchemaGuid
        {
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
            Dictionary<long, bool> allowedSampleProperties =
                new Dictionary<long, bool>();

            Dictionary<long, bool> requiredDataProperties =
                new Dictionary<long, bool>();

            // allowed sample entries
            // In lookup mode a key that is not registered keeps id 0, so only ids whose Has flag
            // is true are added.
            if (m_HasTraceId) allowedSampleProperties.Add(m_TraceIdId, true);
            if (m_HasSourceId) allowedSampleProperties.Add(m_SourceIdId, true);

            Dictionary<long, bool> allowedDataProperties =
                new Dictionary<long, bool>();
            // Retention time goes into a separate dictionary, so a 0 id here cannot collide with
            // the sample ids.
            if (m_HasRetentionTime) allowedDataProperties.Add(m_RetentionTimeId, true);

            Dictionary<long, bool> allowedSourceProperties =
                new Dictionary<long, bool>();

           // Nothing is required; the validator only lists allowed sample and data properties.
           return new MetadataValidatorLc(
               allowedSampleProperties, requiredDataProperties, allowedDataProperties, allowedSourceProperties);
           
        }
        #endregion
        #region Data
        readonly Int64 m_SchemaGuidIdInternal;
        readonly bool m_HasSchemaGuidInternal;

        readonly Int64 m_TraceIdId;
        readonly bool m_HasTraceId = false;

        readonly Int64 m_SourceIdId;
        readonly bool m_HasSourceId = false;

        readonly Int64 m_RetentionTimeId;
        readonly bool m_HasRetentionTime = false; 
        #endregion

        /// <summary>
        /// Metadata description of the schema
        /// </summary>
        private static string g_SchemaDescription = "LC meta data";
        /// <summary>
        /// Must match the GUID registered for this schema in SchemaFactory.
        /// </summary>
        private static string g_SchemaGuid = "52E18B90-E792-44b1-A7E6-079D1E27C143";
    }
    /// <summary>
    /// Registered in SchemaFactory's static table; builds a fresh schema object on every call.
    /// </summary>
    internal class MetadataSchemaLcFactory : IMetadataSchemaFactory
    {
        public ISchemaBase Create(IMetadataIdProvider idProvider, RegistrationMode regMode)
        {
            return new MetadataSchemaLc(idProvider, regMode);
        }
    }
}
