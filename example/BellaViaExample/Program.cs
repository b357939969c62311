/*
 * Runs a write-then-read cycle on a ".d" project directory named Example.d under the folder given
 * as the only argument. It creates the project, registers a metadata string, creates a sandbox and
 * writes one ProfileSpectrumDouble through a sandbox writer, keeping the sandbox and object GUIDs.
 * After the project is disposed, it reopens the project, opens that sandbox read-only, and reads
 * the object and its metadata back with the same formatter. It returns 2 when the argument count
 * is wrong and 0 otherwise.
 */
using System;
using System.IO;
using BellaVia.Data;
using BellaVia.Data.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel.Factories;
using BellaVia.DataManagement;
using BellaVia.DataManagement.Formatter;
using BellaVia.Storage;

namespace BellaViaExample
{
    /// <summary>
    /// Creates a ".d" project in the folder given, writes a DTO into a new sandbox and reads it
    /// back from the project reopened read-only.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: BellaViaExample <folder>");
                return 2;
            }
            string path = Path.Combine(args[0], "Example.d");
            Directory.CreateDirectory(path);
            var factory = new Factory();
            // One formatter instance, built on a DtoFactory, serves both the writer and the
            // reader.
            var formatter = new BellaViaFormatter(new DtoFactory());

            Guid sandboxGuid, objectGuid;
            using (ISProject project = factory.SProjectInDotDDirectoryFactory.CreateProject(path))
            {
                // The returned id is the key the metadata value is stored under; the read phase
                // finds it again by the name "SampleName" through GetMetadataStringId.
                long nameId = project.RegisterMetadataStrings("SampleName", "Sample name");
                IMetadata metadata = factory.MetadataFactory.Create();
                metadata.Add(nameId, "Sample 1");
                IDataSource dataSource = factory.DataSourceFactory.Create("BellaViaExample", "1.0", "user", "organization", "serial", "licence");
                using (ISandbox sandbox = project.CreateSandbox(metadata, null, dataSource))
                {
                    sandboxGuid = sandbox.SandboxGuid;
                    ISandboxDtoWriter writer = new SandboxWriterFactory().Create(sandbox, formatter);
                    objectGuid = writer.Write(new ProfileSpectrumDouble(1, 0.5f, 4.0f, new[] { 0.5, 2.0, 4.0 }), metadata, ResourceTypeValue.ProfileSpectrum);
                }
                Console.WriteLine("Created project {0} with sandbox {1}", project.ProjectGuid, sandboxGuid);
            }

            // The project and sandbox from the first block are disposed by now, so reopening
            // depends only on the path and the GUIDs captured there.
            using (ISProject project = factory.SProjectInDotDDirectoryFactory.OpenProject(path))
            using (ISandbox sandbox = project.OpenSandbox(sandboxGuid, SandboxModeValue.ReadOnly))
            {
                ISandboxDtoReader reader = new SandboxReaderFactory().Create(sandbox, formatter);
                ProfileSpectrumDouble profile = reader.ReadDto<ProfileSpectrumDouble>(objectGuid);
                IMetadata metadata = reader.ReadMetaData(objectGuid);
                Console.WriteLine("Read {0} ({1}): intensities {2}", objectGuid,
                    metadata.GetString(project.GetMetadataStringId("SampleName")), string.Join(" ", profile.Intensities));
            }
            return 0;
        }
    }
}
