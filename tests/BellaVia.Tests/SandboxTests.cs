/*
 * Builds a sandbox project in a fresh temporary folder and checks how it stores sandboxes,
 * objects, blobs and metadata by querying it, reopening it, or reading its single .mcf container
 * file directly. The constructor creates the project and Dispose closes it before the folder is
 * removed, and xUnit builds a new instance for each test, so no state is shared between tests. The
 * helpers supply a fixed six-string data source and one-entry metadata. They also provide a
 * byte-array object that acts as both blob writer and reader, and a sandbox that is created,
 * checkpointed and closed in one step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BellaVia.Data;
using BellaVia.Data.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel.Factories;
using BellaVia.DataManagement;
using BellaVia.DataManagement.Formatter;
using BellaVia.Storage;
using Xunit;

namespace BellaVia.Tests
{
    public class SandboxTests : IDisposable
    {
        private readonly Factory m_Factory = new Factory();
        /// <summary>
        /// Field initializers run before the constructor, so the folder already exists when the
        /// project is created in it.
        /// </summary>
        private readonly TempDir m_Dir = new TempDir();
        private readonly ISProject m_Project;

        public SandboxTests()
        {
            m_Project = m_Factory.SProjectInDotDDirectoryFactory.CreateProject(m_Dir.Path);
        }

        public void Dispose()
        {
            // The project is closed before the folder is deleted, so its files are no longer open
            // when the folder goes. TempDir ignores an IOException on delete, so a leftover lock
            // would leave the folder behind rather than fail the test.
            m_Project.Dispose();
            m_Dir.Dispose();
        }

        private IDataSource Source()
        {
            // DataSourceIsStoredWithTheSandbox reads back these six values in this order.
            return m_Factory.DataSourceFactory.Create("prog", "2.0", "user", "org", "serial", "licence");
        }

        /// <summary>
        /// Makes metadata with exactly one entry, from id to string.
        /// </summary>
        private IMetadata Meta(long id, string value)
        {
            IMetadata meta = m_Factory.MetadataFactory.Create();
            meta.Add(id, value);
            return meta;
        }

        /// <summary>
        /// One type serves both directions, so a blob is written from Data and read back into a
        /// fresh instance built with null. Read replaces Data with everything left in the stream.
        /// </summary>
        private sealed class Bytes : IObjectWriter, IObjectReader
        {
            public byte[] Data;
            public Bytes(byte[] data) { Data = data; }
            public void Write(Stream writeStream) { writeStream.Write(Data, 0, Data.Length); }
            public void Read(Stream readStream) { var copy = new MemoryStream(); readStream.CopyTo(copy); Data = copy.ToArray(); }
        }

        /// <summary>
        /// A sandbox used as a parent must be checkpointed, because a parent that is still open and
        /// not checkpointed is refused further down. The guid is taken before the using block
        /// disposes the sandbox.
        /// </summary>
        private Guid CheckpointedSandbox(IMetadata meta, IEnumerable<Guid> parents)
        {
            using (ISandbox sandbox = m_Project.CreateSandbox(meta, parents, Source()))
            {
                sandbox.CheckpointSandbox();
                return sandbox.SandboxGuid;
            }
        }

        [Fact]
        public void SandboxTreeMetadataTipsAndDeletes()
        {
            // The returned id is the key for every Meta call in this test, and the
            // project-metadata entry at the end reuses it with an int.
            long nameId = m_Project.RegisterMetadataStrings("Name", "Name of the sandbox");
            Assert.Equal(nameId, m_Project.GetMetadataStringId("Name"));
            Assert.True(m_Project.HasMetadataString("Name"));
            Assert.Equal("Name of the sandbox", m_Project.GetAllMetadataStrings()[nameId].Value);

            Guid root = CheckpointedSandbox(Meta(nameId, "root"), null);
            Guid child = CheckpointedSandbox(Meta(nameId, "child"), new[] { root });
            Guid copy;
            using (ISandbox copied = m_Project.CreateSandboxCopyOf(child, Meta(nameId, "copy"), Source()))
            {
                copy = copied.SandboxGuid;
            }

            // The order of GetSandboxes is not relied on, so both sides are sorted before they are
            // compared.
            Assert.Equal(new[] { root, child, copy }.OrderBy(g => g), m_Project.GetSandboxes().OrderBy(g => g));
            // Only the sandbox created with null parents is reported as a root. The child and the
            // copy are not.
            Assert.Equal(new[] { root }, m_Project.GetRootSandboxes());
            // The lookup goes by registered string name and value. A name that was never
            // registered yields an empty result, not an exception.
            Assert.Equal(new[] { child }, m_Project.GetSandboxes("Name", "child"));
            Assert.Empty(m_Project.GetSandboxes("Unknown", "child"));
            // The map goes from a sandbox guid to the parents it was created with. Here child maps
            // to the one-element list holding root.
            Assert.Equal(new[] { root }, m_Project.GetSandboxesWithParents()[child]);
            Assert.Equal("copy", m_Project.GetSandboxMetaInfo()[copy].GetString(nameId));
            Assert.Equal("root", m_Project.GetSandboxMetadata(root).GetString(nameId));
            Assert.Equal(SandboxTypeValue.Normal, m_Project.GetSandboxType(root));
            // Passing the type explicitly overrides the Normal type that the shorter overload
            // gives.
            using (ISandbox acquired = m_Project.CreateSandbox(Meta(nameId, "acq"), null, Source(), SandboxTypeValue.AcqSandbox))
            {
                Assert.Equal(SandboxTypeValue.AcqSandbox, m_Project.GetSandboxType(acquired.SandboxGuid));
            }

            // A tip name points at one sandbox. The name can then be checked, fetched, or found in
            // the map of all tips.
            m_Project.SetTipSandbox("maldi", child);
            Assert.True(m_Project.HasTipSandbox("maldi"));
            Assert.Equal(child, m_Project.GetTipSandbox("maldi"));
            Assert.Equal(child, m_Project.RetrieveAllTipSandboxes()["maldi"]);

            // A parent that is not checkpointed is refused.
            using (ISandbox open = m_Project.CreateSandbox(Meta(nameId, "open"), null, Source()))
            {
                // Inside this block the sandbox is open and never checkpointed, so naming it as a
                // parent throws.
                Assert.Throws<InvalidOperationException>(() => m_Project.CreateSandbox(Meta(nameId, "x"), new[] { open.SandboxGuid }, Source()));
                // The files of a sandbox that is open for writing cannot be taken exclusively.
                Assert.Throws<InvalidOperationException>(() => m_Project.DeleteSandboxNoThrowOnLock(open.SandboxGuid));
            }

            // DeleteSandbox removes the sandbox from the list outright.
            // DeleteSandboxWithCheckpoint below instead leaves a record in GetDeletedSandboxes.
            m_Project.DeleteSandbox(copy);
            Assert.DoesNotContain(copy, m_Project.GetSandboxes());

            IDeletedSandboxInfo info = m_Factory.DeletedSandboxInfoFactory.Create();
            info.User = "tester";
            info.Reason = "obsolete";
            Assert.True(m_Project.CanDeleteSandboxWithCheckpoint(root));
            m_Project.DeleteSandboxWithCheckpoint(root, info);
            IDeletedSandboxInfo deleted = m_Project.GetDeletedSandboxes()[root];
            Assert.Equal("tester", deleted.User);
            Assert.Equal("obsolete", deleted.Reason);
            // Date is never set here, so whatever value the factory put in must come back
            // unchanged.
            Assert.Equal(info.Date, deleted.Date);
            // A sandbox that was already deleted with a checkpoint cannot be deleted that way a
            // second time.
            Assert.Throws<InvalidOperationException>(() => m_Project.DeleteSandboxWithCheckpoint(root, info));

            // A record with only the user set is stored as text and leaves the list readable.
            Guid other = CheckpointedSandbox(Meta(nameId, "other"), null);
            Guid last = CheckpointedSandbox(Meta(nameId, "last"), null);
            IDeletedSandboxInfo partly = m_Factory.DeletedSandboxInfoFactory.Create();
            partly.User = "tester";
            m_Project.DeleteSandboxWithCheckpoint(other, partly);
            // A Reason that was never set reads back as an empty string. Deleting with this record
            // still leaves the second sandbox deletable.
            Assert.Equal("", m_Project.GetDeletedSandboxes()[other].Reason);
            Assert.True(m_Project.CanDeleteSandboxWithCheckpoint(last));

            IMetadata projectMeta = m_Factory.MetadataFactory.Create();
            projectMeta.Add(nameId, 5);
            m_Project.AppendMetadata(projectMeta);
            Assert.Equal(5, m_Project.GetProjectMetadata().GetInt(nameId));
            // Appending metadata whose id is already present in the project metadata throws, so
            // append cannot overwrite an entry.
            Assert.Throws<ArgumentException>(() => m_Project.AppendMetadata(projectMeta));
        }

        [Fact]
        public void ObjectsBlobsRelationsAndRemoval()
        {
            Guid sandboxGuid;
            Guid parent, child, other;
            // These six bytes are later searched for in the raw container file, so they must
            // appear there exactly as written.
            var data = new byte[] { 1, 2, 3, 4, 5, 250 };
            using (ISandbox sandbox = m_Project.CreateSandbox(m_Factory.MetadataFactory.Create(), null, Source()))
            {
                sandboxGuid = sandbox.SandboxGuid;
                var spectrum = new ObjectResourceType(ResourceTypeValue.Spectrum);
                parent = sandbox.AddObject(spectrum, new Bytes(data), Meta(1, "parent"), null);
                // The relation on the child names parent as ChildToParent. Both GetParentObjects
                // and GetChildObjects then see the link from their own side.
                child = sandbox.AddObject(new ObjectResourceType(ResourceTypeValue.MsPeakList), new Bytes(new byte[] { 9 }), Meta(1, "child"),
                    new[] { new GuidRelation(parent, RelationTypeValue.ChildToParent) });
                // Null metadata, null relations and an empty blob are all accepted.
                other = sandbox.AddObject(spectrum, new Bytes(new byte[0]), null, null);

                var read = new Bytes(null);
                sandbox.GetBlob(read, parent);
                Assert.Equal(data, read.Data);
                Assert.Equal("parent", sandbox.GetObjectMetadata(parent).GetString(1));
                Assert.Equal(new[] { parent }, sandbox.GetParentObjects(child, RelationTypeValue.ChildToParent));
                Assert.Equal(new[] { child }, sandbox.GetChildObjects(parent, RelationTypeValue.ChildToParent));
                // Parent and other are spectra and child is a peak list, so the spectrum count is
                // 2.
                Assert.Equal(2u, sandbox.GetNumberOfObjects(spectrum));
                Assert.True(sandbox.GetSandboxSize() > 0);

                // Parent still has a child, so removing it is refused, and the message contains
                // the parent's guid.
                var refused = Assert.Throws<InvalidOperationException>(() => sandbox.RemoveObject(parent));
                Assert.Contains(parent.ToString(), refused.Message);
                sandbox.RemoveObject(other);
                Assert.False(sandbox.HasObject(other));
                sandbox.CheckpointSandbox();
                // After a checkpoint the sandbox takes no further objects, even though it is still
                // open for writing.
                Assert.Throws<InvalidOperationException>(() => sandbox.AddObject(spectrum, new Bytes(data), null, null));
            }

            using (ISandbox reopened = m_Project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly))
            {
                var read = new Bytes(null);
                reopened.GetBlob(read, parent);
                Assert.Equal(data, read.Data);
            }

            // A byte of the stored blob is changed: the container's checksum refuses the read.
            string container = Directory.GetFiles(m_Dir.Path, "*.mcf").Single();
            byte[] file = File.ReadAllBytes(container);
            int at = IndexOf(file, data);
            // IndexOf returns the first match. The third byte of the blob, 3, becomes 3 ^ 0xFF =
            // 252, and that changed byte makes the read fail.
            file[at + 2] ^= 0xFF;
            File.WriteAllBytes(container, file);
            using (ISandbox reopened = m_Project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly))
            {
                Assert.Throws<InvalidDataException>(() => reopened.GetBlob(new Bytes(null), parent));
            }
        }

        [Fact]
        public void RecursiveAndDelayedRemovalAndShrink()
        {
            var spectrum = new ObjectResourceType(ResourceTypeValue.Spectrum);
            Guid sandboxGuid;
            using (ISandbox sandbox = m_Project.CreateSandbox(m_Factory.MetadataFactory.Create(), null, Source()))
            {
                sandboxGuid = sandbox.SandboxGuid;
                // Write mode is set before the bulk adds, and OptimizeForRead switches back before
                // the size checks.
                sandbox.OptimizeForWrite();
                Guid parent = sandbox.AddObject(spectrum, new Bytes(new byte[5000]), null, null);
                Guid child = sandbox.AddObject(spectrum, new Bytes(new byte[10]), null, new[] { new GuidRelation(parent, RelationTypeValue.ChildToParent) });
                Guid delayed = sandbox.AddObject(spectrum, new Bytes(new byte[3000]), null, null);
                Guid rolledBack;
                sandbox.StartTransaction();
                rolledBack = sandbox.AddObject(spectrum, new Bytes(new byte[1]), null, null);
                // The rollback discards the object added since StartTransaction. Asking for its
                // blob then throws instead of returning empty data.
                sandbox.RollbackTransaction();
                Assert.False(sandbox.HasObject(rolledBack));
                Assert.Throws<InvalidOperationException>(() => sandbox.GetBlob(new Bytes(null), rolledBack));

                // Removing the parent with its children takes 5000 + 10 = 5010 bytes out of use.
                // That is the lower bound checked on the shrinkable size.
                sandbox.RemoveObjectAndChildObjects(parent);
                Assert.False(sandbox.HasObject(parent));
                Assert.False(sandbox.HasObject(child));
                // The object disappears from HasObject at once. Its 3000 bytes still count in
                // GetSandboxSize until DoDelayedDeletion runs on the project.
                sandbox.RemoveObjectsNoSecurityChecksDelayed(new[] { delayed });
                Assert.False(sandbox.HasObject(delayed));
                sandbox.OptimizeForRead();
                Assert.True(sandbox.GetSandboxSize() >= 3000);
                Assert.True(sandbox.GetSandboxShrinkableSize() >= 5010);
                string container = Directory.GetFiles(m_Dir.Path, "*.mcf").Single();
                long before = new FileInfo(container).Length;
                // Shrink must reduce the file by at least the 5010 reclaimable bytes and leave
                // nothing shrinkable.
                sandbox.Shrink();
                Assert.True(new FileInfo(container).Length <= before - 5010);
                Assert.Equal(0, sandbox.GetSandboxShrinkableSize());
            }
            // Delayed deletions and the project-wide shrink run only after the sandbox has been
            // closed.
            m_Project.DoDelayedDeletion();
            m_Project.Shrink();

            // The chained session footers of earlier sessions come out of a shrink unchanged.
            string file = Directory.GetFiles(m_Dir.Path, "*.mcf").Single();
            byte[] sessions = File.ReadAllBytes(file);
            using (ISandbox sandbox = m_Project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadWrite))
            {
                // A new session adds 5000 bytes and removes them again, so the shrink that follows
                // has something to reclaim.
                sandbox.RemoveObject(sandbox.AddObject(spectrum, new Bytes(new byte[5000]), null, null));
                sandbox.Shrink();
            }
            // Only the first sessions.Length bytes are compared, so the new session may append or
            // trim only after everything written earlier.
            Assert.Equal(sessions, File.ReadAllBytes(file).Take(sessions.Length));
        }

        /// <summary>
        /// Linear search for the first index where needle begins. For a 6-byte needle in a 10-byte
        /// array it tries start positions 0 to 4. If nothing matches it throws, so the caller never
        /// gets an index to misuse.
        /// </summary>
        private static int IndexOf(byte[] haystack, byte[] needle)
        {
            for (int i = 0; i + needle.Length <= haystack.Length; ++i)
            {
                if (haystack.Skip(i).Take(needle.Length).SequenceEqual(needle)) return i;
            }
            throw new InvalidOperationException("not found");
        }

        [Fact]
        public void DtosAreWrittenAndReadBack()
        {
            // The same formatter type writes and reads the objects, so both sides agree on the
            // serialized form.
            var formatter = new BellaViaFormatter(new DtoFactory());
            Guid sandboxGuid, written;
            // No object with this guid is ever added, yet the writes accept it both as a parent
            // argument and as a relation target.
            var parent = Guid.NewGuid();
            using (ISandbox sandbox = m_Project.CreateSandbox(m_Factory.MetadataFactory.Create(), null, Source()))
            {
                sandboxGuid = sandbox.SandboxGuid;
                ISandboxDtoWriter writer = new SandboxWriterFactory().Create(sandbox, formatter);
                writer.Write(new ParameterIdValue_Int(1, 1), null, null, ResourceTypeValue.VariableValues, parent);
                written = writer.Write(new ParameterIdValue_String(7, "seven"), Meta(2, "meta"),
                    new[] { new GuidRelation(parent, RelationTypeValue.ChildToParent) }, ResourceTypeValue.InstrumentInfo);
                // Two Axis objects are written on purpose, so that asking for a single Axis object
                // finds more than one.
                writer.Write(new ParameterIdValue_Int(2, 2), null, ResourceTypeValue.Axis);
                writer.Write(new ParameterIdValue_Int(3, 3), null, ResourceTypeValue.Axis);
            }
            using (ISandbox sandbox = m_Project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly))
            {
                ISandboxDtoReader reader = new SandboxReaderFactory().Create(sandbox, formatter);
                Assert.Equal("seven", reader.ReadDto<ParameterIdValue_String>(written).Value);
                Assert.Equal("meta", reader.ReadMetaData(written).GetString(2));
                ParameterIdValue_String single;
                // ReadSingleDto returns the guid and the object when exactly one object of the
                // type exists. It throws ArgumentException when there are none (Spectrum) or more
                // than one (Axis).
                Assert.Equal(written, reader.ReadSingleDto(out single, ResourceTypeValue.InstrumentInfo));
                Assert.Equal(7L, single.Key);
                Assert.Equal(new[] { written }, reader.GetObjectGuids(ResourceTypeValue.InstrumentInfo));
                ParameterIdValue_Int none;
                Assert.Throws<ArgumentException>(() => reader.ReadSingleDto(out none, ResourceTypeValue.Spectrum));
                Assert.Throws<ArgumentException>(() => reader.ReadSingleDto(out none, ResourceTypeValue.Axis));
            }
        }

        [Fact]
        public void CountedProjectStaysOpenUntilTheLastClone()
        {
            // The counting wrapper keeps the underlying project open until every clone made from
            // it has been disposed.
            ISProject counted = m_Factory.CountedSProjectFactory.Create(m_Factory.SProjectInDotDDirectoryFactory.OpenProject(m_Dir.Path));
            ISProject clone = (ISProject)((IReferenceCloneable)counted).CloneForReferenceCount();
            // Disposing the first reference leaves the clone usable, and it then creates a
            // sandbox.
            counted.Dispose();
            using (ISandbox sandbox = clone.CreateSandbox(m_Factory.MetadataFactory.Create(), null, Source()))
            {
                ISandbox countedSandbox = m_Factory.CountedSandboxFactory.Create(clone.OpenSandbox(sandbox.SandboxGuid, SandboxModeValue.ReadOnly));
                // The same counting applies to sandboxes: the clone stays usable after the wrapper
                // it came from is disposed.
                ISandbox sandboxClone = (ISandbox)((IReferenceCloneable)countedSandbox).CloneForReferenceCount();
                countedSandbox.Dispose();
                Assert.Equal(sandbox.SandboxGuid, sandboxClone.SandboxGuid);
                sandboxClone.Dispose();
                // Once the last clone is disposed, even reading SandboxGuid throws.
                Assert.ThrowsAny<Exception>(() => sandboxClone.SandboxGuid);
            }
            clone.Dispose();
            Assert.ThrowsAny<Exception>(() => clone.GetSandboxes());
        }

        [Fact]
        public void DataSourceIsStoredWithTheSandbox()
        {
            Guid sandboxGuid;
            using (ISandbox sandbox = m_Project.CreateSandbox(m_Factory.MetadataFactory.Create(), null, Source()))
            {
                sandboxGuid = sandbox.SandboxGuid;
            }
            using (ISandbox sandbox = m_Project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly))
            {
                IDataSource source = sandbox.DataSource;
                Assert.Equal(new[] { "prog", "2.0", "user", "org", "serial", "licence" },
                    new[] { source.ProgramName, source.ProgramVersion, source.RegisteredUser, source.RegisteredOrganization, source.SerialNumber, source.LicenseNumber });
            }
            IDeletedSandboxInfo info = m_Factory.DeletedSandboxInfoFactory.Create();
            info.User = "u";
            // User is set before freezing. After MakeReadOnly every setter, such as Reason, throws
            // InvalidOperationException.
            info.MakeReadOnly();
            Assert.False(info.IsWritable());
            Assert.Throws<InvalidOperationException>(() => info.Reason = "r");
        }
    }
}
