/*
 * Treats a path as UNC when it starts with two backslashes; a null path throws.
 */
using System;
using System.Security;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BellaVia.DataManagement.Utilities {
  public class UncSupport {
    public static bool IsUncPath(string path) {
      return (path.StartsWith(@"\\"));
    }
  }
}
