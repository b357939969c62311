using System;
using System.Collections.Generic;
using BellaVia.Storage;
using BellaVia.Data.Transfer;

namespace BellaVia.Data.ObjectModel
{
    /// <summary>
    /// A class which wraps around an ISandbox and reads back objects which were written as
    /// DataTransferObjects.
    /// </summary>
    public interface ISandboxDtoReader
    {
        IList<Guid> GetObjectGuids(ResourceTypeValue resType);

        IList<BlobResourceType> GetBlobResourceTypes(Guid objGuid);

        IMetadata ReadMetaData(Guid objGuid);

        T ReadDto<T>(Guid objGuid) where T : DtoBase;

        // Reads the only object of the resource type; none or several throw ArgumentException.
        Guid ReadSingleDto<T>(out T toRead, ResourceTypeValue resType) where T : DtoBase;

        T ReadBlob<T>(Guid objGuid, ResourceTypeValue blobResType) where T : DtoBase;
    }
}
