/*
 * Creates and mounts a repository in a temporary directory, saves the mount list, and exercises
 * SProjectFactory against it. It creates a project by folder path and name, checks that a
 * duplicate is refused, and reopens the project by GUID. It also turns GUIDs into text and parses
 * them back, and checks that a storage unit's string parses as a project. The finally block
 * unmounts and saves again, and a fresh RepositoryManagement must then no longer list the entry.
 */
using System;
using System.Linq;
using BellaVia.DataManagement;
using BellaVia.Storage;
using Xunit;

namespace BellaVia.Tests
{
    public class RepositoryTests
    {
        private readonly Factory m_Factory = new Factory();

        [Fact]
        public void ProjectInARepositoryIsFoundByGuidsAndText()
        {
            using (var dir = new TempDir())
            {
                var management = new RepositoryManagement();
                IRepositoryEntry entry = management.CreateNewRepositoryUnsafe(dir.Path, "Repo", "test repository");
                management.MountUserRepository(entry);
                management.SaveMountedUserRepositories();
                try
                {
                    // A separate RepositoryManagement instance must already list the entry, which
                    // holds only if the mount was saved.
                    Assert.Contains(entry, new RepositoryManagement().MountedUserRepositories);
                    Guid projectGuid;
                    using (ISProject project = m_Factory.SProjectFactory.CreateProject(entry.RepositoryGuid, new[] { "Lab", "2026" }, "Run 1"))
                    {
                        projectGuid = project.ProjectGuid;
                        Assert.Equal(entry.RepositoryGuid, project.RepositoryGuid);
                    }
                    // Creating a project with the same folder path and name a second time must
                    // raise ArgumentException.
                    Assert.Throws<ArgumentException>(() => m_Factory.SProjectFactory.CreateProject(entry.RepositoryGuid, new[] { "Lab", "2026" }, "Run 1"));
                    using (ISProject project = m_Factory.SProjectFactory.OpenProject(entry.RepositoryGuid, projectGuid))
                    {
                        Assert.Equal(projectGuid, project.ProjectGuid);
                    }

                    Guid sandboxGuid = Guid.NewGuid();
                    // These four arguments must give text that parses as type Sandbox and returns
                    // each GUID in the same position.
                    string text = m_Factory.SProjectFactory.CreateTextualRepresentation(entry.RepositoryGuid, projectGuid, sandboxGuid, Guid.Empty);
                    ParsedInformationFromString parsed = m_Factory.SProjectFactory.ExtractGuids(text);
                    Assert.Equal(ParsedTypeFromStringValue.Sandbox, parsed.Type);
                    Assert.Equal(new[] { entry.RepositoryGuid, projectGuid, sandboxGuid, Guid.Empty },
                        new[] { parsed.RepositoryGuid, parsed.ProjectGuid, parsed.SandboxGuid, parsed.ObjectGuid });

                    using (var unit = m_Factory.StorageUnitFactory.CreateStorage(entry.RepositoryGuid, new[] { "Lab" }, "Run 2", new BellaVia.Data.Access.StorageManagement.StorageUnitMetadataFactory().Create()))
                    {
                        Assert.Equal(ParsedTypeFromStringValue.Project, m_Factory.SProjectFactory.ExtractGuids(unit.StorageUnitString).Type);
                    }

                    Guid unknown = Guid.NewGuid();
                    // A repository GUID that is not mounted is refused with an ArgumentException
                    // whose message contains it.
                    var refused = Assert.Throws<ArgumentException>(() => m_Factory.SProjectFactory.OpenProject(unknown, projectGuid));
                    Assert.Contains(unknown.ToString(), refused.Message);
                }
                finally
                {
                    management.UnmountUserRepository(entry.RepositoryGuid);
                    management.SaveMountedUserRepositories();
                }
                Assert.DoesNotContain(entry, new RepositoryManagement().MountedUserRepositories);
            }
        }
    }
}
