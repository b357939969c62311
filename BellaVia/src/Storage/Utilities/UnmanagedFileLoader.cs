using System;
using System.IO;

using BellaVia.Storage.Utilities;
using BellaVia.Storage.Properties;

using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace BellaVia.Storage.Utilities
{
	/// <summary>
	/// Utility class that contains a function for
	/// loading <see cref="FileStream"/> without
	/// throwing any exceptions.
	/// </summary>
	public sealed class UnmanagedFileLoader
	{
        /// <summary>
        /// Private constructor - should never be called
        /// since the class is a simple utility class that
        /// only contains static methods.
        /// </summary>
		private UnmanagedFileLoader()
		{
		}
        private static uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private static uint GENERIC_READ = 0x80000000;
        private static uint GENERIC_WRITE = 0x40000000;
        private static uint CREATE_NEW = 1;
        private static uint CREATE_ALWAYS = 2;
        private static uint OPEN_EXISTING = 3;
        private static uint OPEN_ALWAYS = 4;
        private static uint TRUNCATE_EXISTING = 5;
        private static uint FILE_SHARE_NONE = 0;
        private static uint FILE_SHARE_READ = 1;
        private static uint FILE_SHARE_WRITE = 2;

		/// <summary>
		/// Creates a <see cref="FileStream"/> of the select file
		/// according to the specified specifications <b>without</b>
		/// throwing any exceptions on <b>failure</b>.
		/// </summary>
		/// <exception cref="NotSupportedException">
		///	- if the specified <paramref name="openMode"/> isn't supported
		/// - if the specified <paramref name="accessMode"/> isn't supported
		/// - if the specified <paramref name="shareMode"/> isn't supported
		/// </exception>
		/// <remarks>
		/// Since no exception can happen this method checks
		/// the arguments and throws the appropriate exceptions
		/// at first.
		/// </remarks>
		public static bool GetFileStreamNoThrow( out FileStream fstream, string fileName, System.IO.FileMode openMode, System.IO.FileAccess accessMode, System.IO.FileShare shareMode )
		{
            // The local names are crossed over: localAccessMode holds the creation disposition and
            // localOpenMode holds the access rights. CreateFile takes them in that order, access
            // rights second and disposition fifth.
            uint localAccessMode = MapOpenMode(openMode);
            uint localOpenMode = MapAccessMode(accessMode);
            // Each mapper throws NotSupportedException for a mode it does not list. So argument
            // errors surface before the native call, and only the open itself is free of
            // exceptions.
            uint localShareMode = MapShareMode(shareMode);

            // the correct constant to use for hTemplate = NULL is
            // IntPtr.Zero, according to the .Net docs:

            SafeFileHandle hFile = NativeMethods.CreateFile(fileName, localOpenMode, localShareMode, IntPtr.Zero, localAccessMode, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);

            // An invalid handle means CreateFile failed. The caller gets false and a null stream
            // instead of an exception.
            if (hFile.IsInvalid == true)
            {
                fstream = null;
                return false;
            }
            else
            {
                // The FileStream takes ownership of the handle, so disposing the stream closes the
                // file.
                fstream = new FileStream(hFile, accessMode);
                fstream.Flush();
                return true;
            }
        }

        /// <summary>
        /// FileMode.Append and FileMode.Truncate have no case here, so they are rejected.
        /// </summary>
        private static uint MapOpenMode(FileMode openMode)
        {
            uint result = 0;

            switch (openMode)
            {
                case FileMode.Create:
                    result = CREATE_ALWAYS;
                    break;
                case FileMode.CreateNew:
                    result = CREATE_NEW;
                    break;
                case FileMode.Open:
                    result = OPEN_EXISTING;
                    break;
                case FileMode.OpenOrCreate:
                    result = OPEN_ALWAYS;
                    break;
                // Any mode not listed above ends up here, including combined flags.
                default:
                    {
                        string msg = string.Format(Resources.ResFileLoad_UnsupportedMode, openMode.ToString());
                        throw new NotSupportedException(msg);
                    }
            }

            return result;
        }

        /// <summary>
        /// FileAccess.ReadWrite becomes both generic rights together, 0x80000000 | 0x40000000 =
        /// 0xC0000000.
        /// </summary>
        private static uint MapAccessMode(FileAccess accessMode)
        {
            uint result = 0;

            switch (accessMode)
            {
                case FileAccess.Read:
                    result = GENERIC_READ;
                    break;
                case FileAccess.Write:
                    result = GENERIC_WRITE;
                    break;
                case FileAccess.ReadWrite:
                    result = GENERIC_READ | GENERIC_WRITE;
                    break;
                default:
                    {
                        string msg = string.Format(Resources.ResFileLoad_UnsupportedAccess, accessMode.ToString());
                        throw new NotSupportedException(msg);
                    }
            }

            return result;
        }

        /// <summary>
        /// Only these four exact values are accepted. Flags such as FileShare.Delete or
        /// Inheritable, alone or combined with others, throw.
        /// </summary>
        private static uint MapShareMode(FileShare shareMode)
        {
            uint result = 0;

            switch (shareMode)
            {
                case FileShare.Read:
                    result = FILE_SHARE_READ;
                    break;
                case FileShare.Write:
                    result = FILE_SHARE_WRITE;
                    break;
                case FileShare.ReadWrite:
                    // Read | Write gives 1 | 2 = 3.
                    result = FILE_SHARE_READ | FILE_SHARE_WRITE;
                    break;
                case FileShare.None:
                    result = FILE_SHARE_NONE;
                    break;
                default:
                    {
                        string msg = string.Format(Resources.ResFileLoad_UnsupportedShare, shareMode.ToString());
                        throw new NotSupportedException(msg);
                    }
            }

            return result;
        }
    }
}
