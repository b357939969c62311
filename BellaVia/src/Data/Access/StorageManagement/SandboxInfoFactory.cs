/*
 * Creates SandboxInfo objects, putting its arguments into the constructor's order; nothing is
 * checked or copied, so the parents list is stored as given.
 */
using System.Collections.Generic;
using BellaVia.Data;
using System;

using BellaVia.Data.Access.StorageManagement.Internal;

namespace BellaVia.Data.Access.StorageManagement {
  public class SandboxInfoFactory : ISandboxInfoFactory {
    public ISandboxInfo Create(Guid sandboxGuid, IList<Guid> parents,bool hasCheckpoint, IMetadata metadata, ISchemaBase schema, IDataSource dataSource, SandboxType type) {
      return new SandboxInfo(dataSource, hasCheckpoint, metadata, parents, sandboxGuid, schema, type);
    }
  }
}
