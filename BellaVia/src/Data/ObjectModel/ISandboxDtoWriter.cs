using System;
using System.Collections.Generic;
using BellaVia.Storage;
using BellaVia.Data.Transfer;

namespace BellaVia.Data.ObjectModel
{
    /// <summary>
    /// A class which wraps around an ISandbox and provides methods to do
    /// operations such as copy and save for objects which are wrapped as DataTransferObjects.
    /// </summary>
    public interface ISandboxDtoWriter
    { 
        // Generate an automatic new object guid.
        Guid Write(DtoBase toWrite, IMetadata metadata, ResourceTypeValue objectResourceType);

        // Generate an automatic new object guid as well as relations to parent objects.
        Guid Write(DtoBase toWrite, IMetadata metadata, IEnumerable<GuidRelation> parentGuids, ResourceTypeValue objectResourceType);

        // Generate an object guid by user.
        Guid Write(DtoBase toWrite, IMetadata metadata, IEnumerable<GuidRelation> parentGuids, ResourceTypeValue objectResourceType, Guid objectGuidFromUser);

        // Methods for multiple blob resource types.
        Guid Write(IDictionary<ResourceTypeValue, DtoBase> toWrite, IMetadata metadata, IEnumerable<GuidRelation> parentGuids, ResourceTypeValue objectResourceType);
        /// <summary>
        /// These overloads take one DTO per blob resource type, so a single object can carry
        /// several blobs; the last one keeps the caller's object guid.
        /// </summary>
        Guid Write(IDictionary<ResourceTypeValue, DtoBase> toWrite, IMetadata metadata, IEnumerable<GuidRelation> parentGuids, ResourceTypeValue objectResourceType, Guid objectGuidFromUser);
    }
}
