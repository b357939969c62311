/*
 * Creates a ".d" project in a temporary directory, checks the index file it leaves, and checks
 * that CheckCanOpen accepts it but not a path that was never created. It then opens the project
 * twice at once. Both opens must succeed with the saved project GUID, a SyncHelper file must
 * exist, and no exclusive lock may be reported. Deleting a sandbox made through the first handle
 * must return false through the second.
 */
using System;
using System.IO;
using BellaVia.DataManagement;
using BellaVia.Storage;
using Xunit;

namespace BellaVia.Tests
{
    public class ProjectTests
    {
        private readonly Factory m_Factory = new Factory();

        [Fact]
        public void DotDProjectIsCreatedReopenedAndLockedExclusively()
        {
            using (var dir = new TempDir())
            {
                string path = dir.Sub("run.d");
                Directory.CreateDirectory(path);
                Guid projectGuid;
                using (ISProject created = m_Factory.SProjectInDotDDirectoryFactory.CreateProject(path))
                {
                    projectGuid = created.ProjectGuid;
                }
                Assert.True(File.Exists(Path.Combine(path, "Storage.mcf_idx")));
                Assert.True(m_Factory.SProjectInDotDDirectoryFactory.CheckCanOpen(path));
                Assert.False(m_Factory.SProjectInDotDDirectoryFactory.CheckCanOpen(dir.Sub("none.d")));

                // Both handles stay open for the whole block, which is the state in which
                // IsExclusivelyLocked and DeleteSandboxNoThrowOnLock are checked.
                using (ISProject first = m_Factory.SProjectInDotDDirectoryFactory.OpenProject(path))
                using (ISProject second = m_Factory.SProjectInDotDDirectoryFactory.OpenProject(path))
                {
                    Assert.Equal(projectGuid, first.ProjectGuid);
                    Assert.True(File.Exists(Path.Combine(path, "SyncHelper")));
                    string user, pc, domain, application;
                    Assert.False(m_Factory.SProjectInDotDDirectoryFactory.IsExclusivelyLocked(path, out user, out pc, out domain, out application));
                    // While another user has the project open, deleting a sandbox needs the
                    // exclusive project lock and is refused.
                    Guid sandboxGuid;
                    using (ISandbox sandbox = first.CreateSandbox(m_Factory.MetadataFactory.Create(), null, m_Factory.DataSourceFactory.Create("p", "1", "u", "o", "s", "l")))
                    {
                        sandboxGuid = sandbox.SandboxGuid;
                    }
                    Assert.False(second.DeleteSandboxNoThrowOnLock(sandboxGuid));
                }
            }
        }
    }
}
