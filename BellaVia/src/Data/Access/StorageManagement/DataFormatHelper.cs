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

    static class DataFormatHelper {
      /// <summary>
      /// Fixed sandbox and storage GUIDs for the old plain-folder layout, which has no per-unit
      /// identifiers of its own, so every old-layout unit reports these same values.
      /// </summary>
      static readonly Guid c_OldSandboxRawMsGuid = new Guid("10000000-0000-0000-0000-000000000001");
      static readonly Guid c_OldSandboxRawLcGuid = new Guid("10000000-0000-0000-0000-000000000007");
      static readonly Guid c_OldSandboxResMsGuid = new Guid("10000000-0000-0000-0000-000000000003");
      static readonly Guid c_OldStorageGuid = new Guid("10000000-0000-0000-0000-000000000005");

      /// <summary>
      /// On Windows a three-letter extension pattern also matches longer extensions such as
      /// ".untx", so HasUntData rechecks the exact suffix.
      /// </summary>
      static readonly String s_UntSearchPattern = "*.unt";

      public static Guid OldSandboxRawMsGuid { get { return c_OldSandboxRawMsGuid; } }
      public static Guid OldSandboxRawLcGuid { get { return c_OldSandboxRawLcGuid; } }
      public static Guid OldSandboxResGuid { get { return c_OldSandboxResMsGuid; } }
      public static Guid OldStorageGuid { get { return c_OldStorageGuid; } }

      /// <summary>
      /// True when the folder holds the index file of the newer storage format; callers test this
      /// before the old-layout checks, so a folder holding both is treated as the newer format.
      /// </summary>
      public static bool HasMinosData(string path) {
        String da = Path.Combine(path, @"Storage.mcf_idx");
        return File.Exists(da);
      }

      /// <summary>
      /// Either of the two fixed analysis file names marks an old-layout folder with MS data.
      /// </summary>
      public static bool HasBafOrYepData(string path) {
        String da = Path.Combine(path, @"analysis.baf");
        String db = Path.Combine(path, @"analysis.yep");
        bool r = File.Exists(da) || File.Exists(db);
        return r;
      }

      /// <summary>
      /// Throws, as Directory.GetFiles does, when the path is missing or is not a directory; an
      /// empty folder returns false.
      /// </summary>
      public static bool HasUntData(string path) {
        Boolean r = false;
        var fds = Directory.GetFiles(path, s_UntSearchPattern);
        foreach(var fd in fds) {
          // The exact, case-insensitive suffix test drops names that the wildcard matched only
          // loosely.
          if(fd.EndsWith(@".unt", StringComparison.OrdinalIgnoreCase)) {
            r = true;
            break;
          }
        }
        return r;
      }
    }
}
