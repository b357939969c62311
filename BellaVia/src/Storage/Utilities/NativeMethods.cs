/*
 * Declares the Win32 CreateFile entry point in kernel32.dll for platform invoke, returning the
 * handle as a SafeFileHandle. SetLastError lets callers read the failure code with
 * Marshal.GetLastWin32Error when an invalid handle comes back. The private constructor prevents
 * instances.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

namespace BellaVia.Storage.Utilities {

internal class NativeMethods {
    [DllImport("kernel32.dll", SetLastError = true)]
    internal static extern SafeFileHandle CreateFile(
        string lpFileName,
        UInt32 dwDesiredAccess,
        UInt32 dwShareMode,
        IntPtr lpSecurityAttributes,
        UInt32 dwCreationDisposition,
        UInt32 dwFlagsAndAttributes,
        IntPtr hTemplateFile
        );

    private NativeMethods() {
    }
    }

}
