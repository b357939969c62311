/*
 * Stores DTOs in a sandbox as new objects. Each DTO is wrapped, with the shared formatter, in a
 * GenericWriter that goes to the sandbox instead of raw bytes. The shorter Write overloads fill in
 * a null parent list and Guid.Empty, then forward to the full ones. A Guid.Empty object guid
 * selects the sandbox's AddObject overload that takes no guid; any other value is passed on as the
 * object's guid. Each Write returns the guid that AddObject returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BellaVia.Data.ObjectModel
{
    /// <summary>
    /// Provides a class that can be used for writing dtos to sandboxes
    /// </summary>
    class SandboxDtoWriter : ISandboxDtoWriter
    {
        private BellaVia.Storage.ISandbox m_Sandbox;
        private IFormatter m_Formatter;

        /// <summary>
        /// Creates a new <see cref="SandboxDtoWriter"/> object
        /// </summary>
        public SandboxDtoWriter(BellaVia.Storage.ISandbox sandbox, IFormatter formatter)
        {
            this.m_Sandbox = sandbox;
            this.m_Formatter = formatter;
        }

        #region ISandboxDtoWriter Members

        public Guid Write(BellaVia.Data.Transfer.DtoBase toWrite, IMetadata metadata, BellaVia.Storage.ResourceTypeValue objectResourceType)
        {
            // Forwards with null for the parent relations.
            return this.Write(toWrite, metadata, null, objectResourceType);
        }

        public Guid Write(BellaVia.Data.Transfer.DtoBase toWrite, IMetadata metadata, IEnumerable<BellaVia.Storage.GuidRelation> parentGuids, BellaVia.Storage.ResourceTypeValue objectResourceType)
        {
            return this.Write(toWrite, metadata, parentGuids, objectResourceType, Guid.Empty);
        }

        public Guid Write(BellaVia.Data.Transfer.DtoBase toWrite, IMetadata metadata, IEnumerable<BellaVia.Storage.GuidRelation> parentGuids, BellaVia.Storage.ResourceTypeValue objectResourceType, Guid objectGuidFromUser)
        {
            GenericWriter genericWriter = new GenericWriter(toWrite, m_Formatter);
            Guid newGuid;
            // Guid.Empty means no guid was supplied. For example, Write(dto, md, parents, type)
            // arrives here with Guid.Empty and takes the else branch.
            if (Guid.Empty != objectGuidFromUser)
            {
                newGuid = m_Sandbox.AddObject(objectGuidFromUser, new BellaVia.Storage.ObjectResourceType(objectResourceType), genericWriter, metadata, parentGuids);
            }
            else
            {
                newGuid = m_Sandbox.AddObject(new BellaVia.Storage.ObjectResourceType(objectResourceType), genericWriter, metadata, parentGuids);
            }
            return newGuid;
        }



        public Guid Write(IDictionary<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase> toWrite, IMetadata metadata, IEnumerable<BellaVia.Storage.GuidRelation> parentGuids, BellaVia.Storage.ResourceTypeValue objectResourceType)
        {
            return this.Write(toWrite, metadata, parentGuids, objectResourceType, Guid.Empty);
        }

        public Guid Write(IDictionary<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase> toWrite, IMetadata metadata, IEnumerable<BellaVia.Storage.GuidRelation> parentGuids, BellaVia.Storage.ResourceTypeValue objectResourceType, Guid objectGuidFromUser)
        {
            // Sized to the input count. Each DTO gets its own writer, keyed by a BlobResourceType
            // built from its key, so one object can hold several blobs.
            Dictionary<BellaVia.Storage.BlobResourceType, BellaVia.Storage.IObjectWriter> values = new Dictionary<BellaVia.Storage.BlobResourceType, BellaVia.Storage.IObjectWriter>(toWrite.Count);

            foreach (KeyValuePair<BellaVia.Storage.ResourceTypeValue, BellaVia.Data.Transfer.DtoBase> resTypeAndVal in toWrite)
            {
                GenericWriter writer = new GenericWriter(resTypeAndVal.Value, m_Formatter);
                values.Add(new BellaVia.Storage.BlobResourceType(resTypeAndVal.Key), writer);
            }
            Guid newGuid;
            // Same guid choice as in the single-DTO overload, but the sandbox receives the whole
            // blob-to-writer map.
            if (Guid.Empty != objectGuidFromUser)
            {
                newGuid = m_Sandbox.AddObject(objectGuidFromUser, new BellaVia.Storage.ObjectResourceType(objectResourceType), values, metadata, parentGuids);
            }
            else
            {
                newGuid = m_Sandbox.AddObject(new BellaVia.Storage.ObjectResourceType(objectResourceType), values, metadata, parentGuids);
            }
            return newGuid;
        }

        #endregion
    }
}
