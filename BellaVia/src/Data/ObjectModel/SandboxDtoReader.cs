/*
 * Reads objects back from a sandbox. It lists object guids by resource type, and it lists an
 * object's blob types and metadata. It deserializes DTOs by handing a GenericReader, built on the
 * shared formatter, to the sandbox's GetBlob and then taking the reader's Data. ReadSingleDto
 * combines the guid lookup with ReadDto for resource types that should have exactly one object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BellaVia.Data.ObjectModel
{
    class SandboxDtoReader : ISandboxDtoReader
    {
        private BellaVia.Storage.ISandbox m_Sandbox;
        private IFormatter m_Formatter;

        public SandboxDtoReader(BellaVia.Storage.ISandbox sandbox, IFormatter formatter)
        {
            this.m_Sandbox = sandbox;
            this.m_Formatter = formatter;
        }

        #region ISandboxDtoReader Members

        public IList<Guid> GetObjectGuids(BellaVia.Storage.ResourceTypeValue resType)
        {
            return m_Sandbox.GetAvailableObjectGuids(new BellaVia.Storage.ObjectResourceType(resType));
        }

        public IList<BellaVia.Storage.BlobResourceType> GetBlobResourceTypes(Guid objGuid)
        {
            return m_Sandbox.GetAvailableBlobResourceTypesForObject(objGuid);
        }

        public IMetadata ReadMetaData(Guid objGuid)
        {
            return m_Sandbox.GetObjectMetadata(objGuid);
        }

        public T ReadDto<T>(Guid objGuid) where T : BellaVia.Data.Transfer.DtoBase
        {
            GenericReader<T> reader = new GenericReader<T>(this.m_Formatter);
            // Data is only read after GetBlob has been given the reader.
            this.m_Sandbox.GetBlob(reader, objGuid);
            return reader.Data;
        }

        public Guid ReadSingleDto<T>(out T toRead, BellaVia.Storage.ResourceTypeValue resType) where T : BellaVia.Data.Transfer.DtoBase
        {
            toRead = default(T);
            IList<Guid> guids = this.m_Sandbox.GetAvailableObjectGuids(new BellaVia.Storage.ObjectResourceType(resType));
            // Exactly one object is required. Zero guids throws the no-object error, while three
            // guids, for example, throws the multiple-objects error with the count 3 in its
            // message.
            if (1 != guids.Count)
            {
                if (0 == guids.Count)
                {
                    throw new ArgumentException(String.Format(Properties.Resources.Res_NoObjectForType, resType.ToString()));
                }
                else
                {
                    throw new ArgumentException(String.Format(Properties.Resources.Res_MultipleObjectsForType, resType.ToString(), guids.Count));
                }
            }
            // toRead stays default(T) if either check above throws.
            Guid guid = guids[0];
            toRead = ReadDto<T>(guid);
            return guid;
        }

        public T ReadBlob<T>(Guid objGuid, BellaVia.Storage.ResourceTypeValue blobResType) where T : BellaVia.Data.Transfer.DtoBase
        {
            GenericReader<T> reader = new GenericReader<T>(this.m_Formatter);
            // Unlike ReadDto, this names which of the object's blob resource types to read.
            this.m_Sandbox.GetBlob(reader, objGuid, new BellaVia.Storage.BlobResourceType(blobResType));

            return reader.Data;
        }

        #endregion
    }
}
