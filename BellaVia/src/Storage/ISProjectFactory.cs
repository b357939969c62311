/*
 * Opens or creates projects by repository and project guid. It also turns four guids into a text
 * form and parses that text back into ParsedInformationFromString.
 */
using System;
using System.Collections.Generic;

namespace BellaVia.Storage
{
	public interface ISProjectFactory
	{
		ParsedInformationFromString ExtractGuids(string textualRepresentation);

		string CreateTextualRepresentation(Guid repositoryGuid, Guid projectGuid, Guid sandboxGuid, Guid objectGuid);

		ISProject OpenProject(Guid repositoryGuid, Guid projectGuid);
		ISProject CreateProject(Guid repositoryGuid, IEnumerable<string> hierarchy, string projectDisplayName);
	}
}
