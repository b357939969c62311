using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
	/// <summary>
	/// Projects in a mounted repository: the project data lies in the repository's data folder
	/// under the project guid, and a cookie named after the project's display name lies in the
	/// user folder under the hierarchy.
	/// </summary>
	public class SProjectFactory : ISProjectFactory
	{
		private const char c_Separator = '/';
		private readonly IMetadataFactory m_MetadataFactory = new MetadataFactory();
		private readonly IGuidHelper m_GuidHelper = new GuidHelper();

		/// <summary>
		/// The guids from the repository guid on, up to the last one that is set, separated by '/'.
		/// </summary>
		public string CreateTextualRepresentation(Guid repositoryGuid, Guid projectGuid, Guid sandboxGuid, Guid objectGuid)
		{
			Guid[] guids = new Guid[] { repositoryGuid, projectGuid, sandboxGuid, objectGuid };
			int count = guids.Length;
			while (count > 1 && Guid.Empty == guids[count - 1])
			{
				--count;
			}
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < count; ++i)
			{
				if (i > 0)
				{
					text.Append(c_Separator);
				}
				text.Append(guids[i].ToString("D"));
			}
			return text.ToString();
		}

		public ParsedInformationFromString ExtractGuids(string textualRepresentation)
		{
			string[] parts = textualRepresentation.Split(c_Separator);
			Guid[] guids = new Guid[4];
			if (parts.Length > guids.Length)
			{
				throw new FormatException(textualRepresentation);
			}
			for (int i = 0; i < parts.Length; ++i)
			{
				guids[i] = new Guid(parts[i]);
			}
			ParsedInformationFromString parsed = new ParsedInformationFromString();
			parsed.Type = new ParsedTypeFromStringValue[] { ParsedTypeFromStringValue.Repository, ParsedTypeFromStringValue.Project,
				ParsedTypeFromStringValue.Sandbox, ParsedTypeFromStringValue.Object }[parts.Length - 1];
			parsed.RepositoryGuid = guids[0];
			parsed.ProjectGuid = guids[1];
			parsed.SandboxGuid = guids[2];
			parsed.ObjectGuid = guids[3];
			return parsed;
		}

		public ISProject OpenProject(Guid repositoryGuid, Guid projectGuid)
		{
			if (Guid.Empty == projectGuid)
			{
				throw new ArgumentException(Resources.ResMF_InvalidCombinationOfGuids);
			}
			IRepositoryEntry entry = new RepositoryManagement().GetRepositoryEntry(repositoryGuid);
			// SProject refuses a missing project folder or file with ArgumentException.
			return new SProject(repositoryGuid, entry.RepositoryDataPath, projectGuid, projectGuid.ToString("D"), m_MetadataFactory, m_GuidHelper);
		}

		public ISProject CreateProject(Guid repositoryGuid, IEnumerable<string> hierarchy, string projectDisplayName)
		{
			IRepositoryEntry entry = new RepositoryManagement().GetRepositoryEntry(repositoryGuid);
			Guid projectGuid = Guid.NewGuid();
			ProjectCookie.CreateCookie(projectDisplayName, entry.RepositoryUserPath, projectGuid, hierarchy);

			string cookieFile = entry.RepositoryUserPath;
			foreach (string name in hierarchy)
			{
				cookieFile = Path.Combine(cookieFile, name);
			}
			Guid cookieGuid;
			ProjectCookie.ReadCookie(Path.Combine(cookieFile, projectDisplayName), out cookieGuid);
			if (cookieGuid != projectGuid)
			{
				throw new InvalidOperationException(Resources.ResPrjMeta_CookieMismatch);
			}
			return new SProject(repositoryGuid, entry.RepositoryDataPath, projectGuid, projectGuid.ToString("D"), true, m_MetadataFactory, m_GuidHelper);
		}
	}
}
