/*
 * Same description and schema Guid as DummySchemaMs, so comparing by SchemaGuid cannot tell them
 * apart.
 */
using System;

using BellaVia.Data;


namespace BellaVia.Data.Access.StorageManagement {
  class FilesystemDummySchemaMs : ISchemaBase {
    public String Description {
      get { return "MS dummy schema"; }
    }

    public Guid SchemaGuid {
      get {
        return new Guid("1182af04-e6f4-4006-9605-2762abe290fc");
      }
    }
  }
}
