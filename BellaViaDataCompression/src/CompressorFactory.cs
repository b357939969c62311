/*
 * Finds compressor plug-ins on disk and hands out compressor instances by GUID. The constructor
 * scans the directory returned by GetCompressorDirectory once, and FindCompressors fills
 * m_dicCompressors with each matching DLL path, keyed by the GUID in its file name. After that,
 * Create, CreateStandard and GetAvailableCompressors only read this map, so files added later are
 * not seen by an existing instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;

namespace BellaVia.Data.Compression
{
	public partial class CompressorFactory : ICompressorFactory, ICompressorInfo
	{
		/// <summary>
		/// Maps each compressor GUID to the full path of its DLL; filled once, in the constructor.
		/// </summary>
		private Dictionary<Guid, string> m_dicCompressors;
		private string s_sRegPathCompression = @"SOFTWARE\Wow6432Node\Contoso Analytics\AIDA\Compression";

		#region ICompressorFactory Members

		public CompressorFactory()
		{
			m_dicCompressors = new Dictionary<Guid, string>();
            FindCompressors(GetCompressorDirectory());
		}


		/// <summary>
		/// Builds a new CompressorImpl on every call, so each caller gets its own instance to
		/// dispose. An unknown GUID throws ArgumentException rather than returning null.
		/// </summary>
		public virtual ICompressor Create(Guid compressorGuid)
		{
			ICompressor compressor = null;
			string sCompressorPath;

			compressor = null;
            if (m_dicCompressors.TryGetValue(compressorGuid, out sCompressorPath))
            {
                compressor = new CompressorImpl(sCompressorPath);
            }
            else
            {
                throw new System.ArgumentException("invalid compressor guid");
            }

			return compressor;
		}

		public virtual ICompressor CreateStandard()
		{
			ICompressor compressor;
			Guid standardGuid = GetStandardCompressorGuid();
			// Guid.Empty means there is no standard compressor, so the result is null. A non-empty
			// GUID that the scan did not find still makes Create throw.
			if (Guid.Empty == standardGuid)
			{
				compressor = null;
			}
			else
			{
				compressor = Create(standardGuid);
			}
			return compressor;
		}

		public virtual IList<Guid> GetAvailableCompressors()
		{
            List<Guid> lstCompressors = null;
            Guid guidCompressor;

            // Returns a new list, so callers can change it without affecting the map. Its order
            // follows dictionary enumeration.
            lstCompressors = new List<Guid>(m_dicCompressors.Count);

            foreach (KeyValuePair<Guid, string> keyValue in m_dicCompressors)
            {
                guidCompressor = keyValue.Key;
                lstCompressors.Add(guidCompressor);
            }

			IList<Guid> lstResult;
			lstResult = lstCompressors;
			return lstResult;
		}

		#endregion

		private void FindCompressors(string sCompressorDirectory)
		{
            string sCompressorFilename;
            int iLenCompressorPrefix;
            string sCurrentFilePath;
            string[] vsDirectoryList;
            string sCompressorIdentifier = null;
            string sGuidString;
            string[] vsCompressorFileList;
            string sCompressorExtension = null;

            vsCompressorFileList = null;
            vsDirectoryList = null;
            sCurrentFilePath = null;
            sGuidString = null;
            sCompressorFilename = null;

            sCompressorIdentifier = "COMPRESSOR_";
            iLenCompressorPrefix = sCompressorIdentifier.Length;

            sCompressorExtension = ".dll";

            // GetFiles does not search subdirectories, so only DLLs directly in this directory are
            // found.
            vsCompressorFileList = Directory.GetFiles(sCompressorDirectory);

            foreach (string sCurrentCompressorFilePath in vsCompressorFileList)
            {
                // The extension check is case-sensitive, so a file ending in ".DLL" is skipped.
                // The name check below ignores case because of ToUpper.
                if (sCompressorExtension != Path.GetExtension(sCurrentCompressorFilePath))
                {
                    continue;
                }
                sCompressorFilename = Path.GetFileNameWithoutExtension(sCurrentCompressorFilePath);
                sCompressorFilename = sCompressorFilename.ToUpper();

                if (!sCompressorFilename.StartsWith(sCompressorIdentifier))
                {
                    continue;
                }
                // The prefix is 11 characters long, so "Compressor_<guid>.dll" becomes
                // "COMPRESSOR_<GUID>", leaving "<GUID>" here. If the remainder is not a valid
                // GUID, the Guid constructor throws FormatException, which stops the whole factory
                // constructor.
                sGuidString = sCompressorFilename.Substring(iLenCompressorPrefix);
                Guid compressorGuid = new Guid(sGuidString);
                // Add throws ArgumentException if two files have names that parse to the same
                // GUID.
                m_dicCompressors.Add(compressorGuid, sCurrentCompressorFilePath);
            }
		}
	}
}
