/*
 * Writes and reads a small file holding only a project guid string, so a displayed project name in
 * a folder tree can be resolved back to its guid. CreateCookie builds the folder path from the
 * hierarchy names, creates missing folders and refuses an existing file. ReadCookie parses the
 * guid back. Both log errors and throw ArgumentException.
 */
using System;
using Common.Logging;
using System.IO;
using System.Collections.Generic;


namespace BellaVia.Storage
{

	#region ProjectCookie
	public sealed class ProjectCookie
	{

		#region Construction
		ProjectCookie()
		{
		}
		#endregion

		#region Internal
		static readonly ILog m_Log = LogManager.GetLogger(typeof(ProjectCookie));
		#endregion

		#region Public
		public static void CreateCookie(string projectDisplayName, string displayDirectory, Guid projectGuid, IEnumerable<string> hierarchy)
		{
			// Starting empty lets Path.Combine join the names in order, e.g. "A" then "B" gives
			// "A\B" on Windows.
			string lHierarchyPath = "";
			foreach (string lHierarchyName in hierarchy)
			{
				lHierarchyPath = Path.Combine(lHierarchyPath, lHierarchyName);
			}
			displayDirectory = Path.Combine(displayDirectory, lHierarchyPath);
			try
			{
				Directory.CreateDirectory(displayDirectory);
			}
			catch(IOException e)
			{
				string lError = string.Format(Properties.Resources.ResCore_DirectoryReadonlyProjectExists, projectDisplayName, lHierarchyPath);
				string lTrace = lError + "\n" + e.Message;
				m_Log.Error(lTrace);
				throw new ArgumentException(lError);
			}

			string fileName = Path.Combine(displayDirectory, projectDisplayName);
			if(File.Exists(fileName))
			{
				string lError = string.Format(Properties.Resources.ResCore_ProjectAlreadyExists, projectDisplayName, lHierarchyPath);
				m_Log.Error(lError);
				throw new ArgumentException(lError);
			}
			// CreateNew still fails if the file appears after the check above, rather than
			// overwriting it.
			using (FileStream fileStream = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write))
			{
				BinaryWriter binWriter = new BinaryWriter(fileStream);
				// BinaryWriter adds a length prefix, which ReadString in ReadCookie relies on.
				binWriter.Write(projectGuid.ToString());
			}
		}

		public static void ReadCookie(string fileName, out Guid projectGuid)
		{
			if(!File.Exists(fileName))
			{
				string lError = string.Format(Properties.Resources.ResCore_FileNotExists, fileName);
				m_Log.Error(lError);
				throw new ArgumentException(lError);
			}
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				using (BinaryReader binReader = new BinaryReader(fileStream))
				{
					string guid = binReader.ReadString();
					projectGuid = new Guid(guid);
				}
			}
		}
		#endregion
	}
	#endregion
}
