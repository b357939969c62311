using System;

namespace BellaVia.Storage
{

	#region class NamingConvention
	/// <Summary>
	/// Implements naming convention for project files.
	/// </Summary>
	/// <Remarks>Do not change section name. It will break BellaVia API.</Remarks>
	public sealed class NamingConvention
	{
		#region Public
		/// <summary>
		/// These strings form file names of existing projects; changing one means files written
		/// before the change are no longer found under the new names.
		/// </summary>
		private static string s_ExtensionContainer = ".mcf";
		private static string s_JournalExtensionContainer = "_journal.mcf";
		private static string s_BackupExtensionContainer = "_bak.mcf";
		private static string s_ExtensionIndex = ".mcf_idx";
		private static string s_Underscore = "_";
		private static string s_ProjectFileName = "Storage";

		/// <Summary>
		/// Gets string extension of project container files.
		/// </Summary>
		public static string ExtensionContainer
		{
			get{ return s_ExtensionContainer;}
		}

		/// <Summary>
		/// Gets string extension of project journal container files.
		/// </Summary>
		public static string JournalExtensionContainer
		{
			get { return s_JournalExtensionContainer; }
		}

		/// <Summary>
		/// Gets string extension of project backup container files.
		/// </Summary>
		public static string BackupExtensionContainer
		{
			get { return s_BackupExtensionContainer; }
		}

		/// <Summary>
		/// Gets string extension of project index files.
		/// </Summary>
		public static string ExtensionIndex
		{
			get{ return s_ExtensionIndex;}
		}

		/// <Summary>
		/// Gets "_" string.
		/// </Summary>
		public static string Underscore
		{
			get{ return s_Underscore;}
		}

		/// <Summary>
		/// Gets project file name
		/// </Summary>
		public static string ProjectFileName
		{
			get{ return s_ProjectFileName;}
		}

		/// <Summary>
		/// Gets the name of the index represented by the specified parameters.
		/// </Summary>
		/// <Param name="projectGuid">Project guid.</Param>
		/// <Param name="streamID">Project stream ID.</Param>
		/// <Returns>String name of the index.</Returns>
		public static string GetStreamIndexName(Guid projectGuid, uint streamID)
		{
			// For stream 3 this gives "<guid in D format>_3.mcf_idx", where the D format is 36
			// characters: hyphenated and without braces.
			return projectGuid.ToString("D") + s_Underscore + streamID.ToString() + s_ExtensionIndex;
		}

		/// <Summary>
		/// Gets the name of the container represented by the specified project guid and project stream ID.
		/// </Summary>
		/// <Param name="projectGuid">Project guid.</Param>
		/// <Param name="streamID">Project stream ID.</Param>
		/// <Returns>String name of the container.</Returns>
		public static string GetStreamContainerName(Guid projectGuid, uint streamID)
		{
			// Same guid and stream prefix as the index name, so all files of one stream share the
			// prefix "<guid>_<stream>".
			return projectGuid.ToString("D") + s_Underscore + streamID.ToString() + s_ExtensionContainer;
		}

		/// <Summary>
		/// Gets the name of journal container represented by the specified parameters.
		/// </Summary>
		/// <Param name="projectGuid">Project guid.</Param>
		/// <Param name="streamID">Project stream ID.</Param>
		/// <Returns>Name of the container.</Returns>
		public static string GetJournalStreamContainerName(Guid projectGuid, uint streamID)
		{
			// For stream 3 this gives "<guid>_3_journal.mcf", so the journal name also ends in
			// ".mcf", the ordinary container extension.
			return projectGuid.ToString("D") + s_Underscore + streamID.ToString() + s_JournalExtensionContainer;
		}


		/// <Summary>
		/// Gets the name of the backup container represented by the specified project guid and project stream ID.
		/// </Summary>
		/// <Param name="projectGuid">Project guid.</Param>
		/// <Param name="streamID">Project stream ID.</Param>
		/// <Returns>String name of the container.</Returns>
		public static string GetBackupStreamContainerName(Guid projectGuid, uint streamID)
		{
			// For stream 3 this gives "<guid>_3_bak.mcf", which likewise ends in ".mcf".
			return projectGuid.ToString("D") + s_Underscore + streamID.ToString() + s_BackupExtensionContainer;
		}
		#endregion

		#region Construction
		/// <summary>
		/// The private constructor means the class is used only through its static members.
		/// </summary>
		NamingConvention()
		{
		}
		#endregion
	}
	#endregion
}
