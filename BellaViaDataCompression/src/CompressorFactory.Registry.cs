using System;
using Microsoft.Win32;

namespace BellaVia.Data.Compression
{
	public partial class CompressorFactory
	{
		private const string c_sRegValueDirectory = "Directory";
		private const string c_sRegValueStandard = "StandardCompressor";

		/// <summary>
		/// The folder that the registry key names. Where there is no registry, or it names none,
		/// the folder of the running program holds the plug-ins.
		/// </summary>
		private string GetCompressorDirectory()
		{
			string sDirectory = ReadRegistryValue(c_sRegValueDirectory);
			return string.IsNullOrEmpty(sDirectory) ? AppContext.BaseDirectory : sDirectory;
		}

		/// <summary>
		/// Guid.Empty when no standard compressor is configured.
		/// </summary>
		public virtual Guid GetStandardCompressorGuid()
		{
			string sGuid = ReadRegistryValue(c_sRegValueStandard);
			return string.IsNullOrEmpty(sGuid) ? Guid.Empty : new Guid(sGuid);
		}

		public virtual string GetCompressorDescription(Guid compressorGuid)
		{
			using (ICompressor compressor = Create(compressorGuid))
			{
				return compressor.CompressorDescription;
			}
		}

		private string ReadRegistryValue(string sName)
		{
			if (!OperatingSystem.IsWindows())
			{
				return null;
			}
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(s_sRegPathCompression))
			{
				return (null == key) ? null : key.GetValue(sName) as string;
			}
		}
	}
}
