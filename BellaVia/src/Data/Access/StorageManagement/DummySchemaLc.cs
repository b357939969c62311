/*
 * Fixed placeholder LC schema; StorageUnit.ListSandboxes attaches it to the raw LC sandbox info
 * when .unt files exist.
 */
using System;

using BellaVia.Data;


namespace BellaVia.Data.Access.StorageManagement {
  class DummySchemaLc : ISchemaBase {
    public String Description {
      get { return "Dummy LC schema"; }
    }

    public Guid SchemaGuid {
      get {
        return new Guid("52E18B90-E792-44b1-A7E6-079D1E27C143");
      }
    }
  }
}
