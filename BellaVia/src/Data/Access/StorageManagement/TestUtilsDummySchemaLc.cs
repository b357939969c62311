/*
 * Same description and schema Guid as DummySchemaLc, so comparing by SchemaGuid cannot tell them
 * apart.
 */
using System;

using BellaVia.Data;


namespace BellaVia.Data.Access.StorageManagement {
  class TestUtilsDummySchemaLc : ISchemaBase {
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
