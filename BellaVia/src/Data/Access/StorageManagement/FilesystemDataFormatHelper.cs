using System;

using System.IO;

namespace BellaVia.Data.Access.StorageManagement {
    // Sandbox GUID of the raw MS data, for Storages that are in the old file format.
    // 10000000-0000-0000-0000-000000000001
    //
    // Sandbox GUID of the raw LC data, for Storages that are in the old file format.
    // 10000000-0000-0000-0000-000000000007
    //
    // Sandbox GUID of the peak data, for Storages that are in the old file format.
    // 10000000-0000-0000-0000-000000000003
    //
    // Storage GUID, for Storages that are in the old file format.
    // 10000000-0000-0000-0000-000000000005

    static class FilesystemDataFormatHelper {
      /// <summary>
      /// Same fixed old-layout GUIDs as DataFormatHelper; both copies must stay equal or units from
      /// one side will not be found by the other.
      /// </summary>
      static readonly Guid c_OldSandboxRawMsGuid = new Guid("10000000-0000-0000-0000-000000000001");
      static readonly Guid c_OldSandboxRawLcGuid = new Guid("10000000-0000-0000-0000-000000000007");
      static readonly Guid c_OldSandboxResMsGuid = new Guid("10000000-0000-0000-0000-000000000003");
      static readonly Guid c_OldStorageGuid = new Guid("10000000-0000-0000-0000-000000000005");

      /// <summary>
      /// A wildcard with a three-letter extension also matches longer extensions, so HasUntData
      /// rechecks the exact suffix.
      /// </summary>
      static readonly String s_UntSearchPattern = "*.unt";

      public static Guid OldSandboxRawMsGuid { get { return c_OldSandboxRawMsGuid; } }
      public static Guid OldSandboxRawLcGuid { get { return c_OldSandboxRawLcGuid; } }
      public static Guid OldSandboxResGuid { get { return c_OldSandboxResMsGuid; } }
      public static Guid OldStorageGuid { get { return c_OldStorageGuid; } }

      /// <summary>
      /// The index file marks the newer storage format.
      /// </summary>
      public static bool HasMinosData(string path) {
        String da = Path.Combine(path, @"Storage.mcf_idx");
        return File.Exists(da);
      }

      /// <summary>
      /// Either of the two fixed file names marks an old-layout folder with MS data.
      /// </summary>
      public static bool HasBafOrYepData(string path) {
        String da = Path.Combine(path, @"analysis.baf");
        String db = Path.Combine(path, @"analysis.yep");
        bool r = File.Exists(da) || File.Exists(db);
        return r;
      }

      /// <summary>
      /// Throws, as Directory.GetFiles does, on a missing path; an empty folder returns false.
      /// </summary>
      public static bool HasUntData(string path) {
        Boolean r = false;
        var fds = Directory.GetFiles(path, s_UntSearchPattern);
        foreach(var fd in fds) {
          if(fd.EndsWith(@".unt", StringComparison.OrdinalIgnoreCase)) {
            r = true;
            break;
          }
        }
        return r;
      }
    }
}
