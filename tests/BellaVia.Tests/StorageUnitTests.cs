/*
 * Drives the storage-unit layer over folders on disk. It creates a .d unit with metadata, adds raw
 * and result sandboxes, reopens the unit read-only and then writable, recognises an older folder
 * layout, registers schemas, and round-trips an experiment description. Each test makes its own
 * TempDir and disposes the units inside it before the folder is deleted. The helpers give unit
 * metadata with user and sample name set, and a storage-management data source with only a program
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BellaVia.Data;
using BellaVia.Data.Access.ExperimentDescription;
using BellaVia.Data.Access.StorageManagement;
using BellaVia.Data.Schema;
using BellaVia.DataManagement;
using Xunit;

namespace BellaVia.Tests
{
    public class StorageUnitTests
    {
        private readonly Factory m_Factory = new Factory();

        /// <summary>
        /// Comment is left as the factory sets it, because the failed-create case nulls it to make
        /// creation throw.
        /// </summary>
        private static IStorageUnitMetadata UnitMetadata()
        {
            IStorageUnitMetadata metadata = new StorageUnitMetadataFactory().Create();
            metadata.User = "tester";
            metadata.SampleName = "sample";
            return metadata;
        }

        /// <summary>
        /// The full name selects the storage-management data source type.
        /// </summary>
        private static BellaVia.Data.Access.StorageManagement.IDataSource Source()
        {
            BellaVia.Data.Access.StorageManagement.IDataSource source = new BellaVia.Data.Access.StorageManagement.DataSourceFactory().Create();
            source.ProgramName = "prog";
            return source;
        }

        [Fact]
        public void UnitIsCreatedRecognisedAndReopened()
        {
            using (var dir = new TempDir())
            {
                // CanOpen and Open later take this full path, while the create call takes the
                // parent folder and the name separately.
                string path = dir.Sub("Unit.d");
                Guid raw, result;
                using (IStorageUnit unit = m_Factory.StorageUnitFactory.CreateStorageFileSystem(dir.Path, "Unit.d", UnitMetadata()))
                {
                    Assert.True(unit.IsWritable);
                    // The raw sandbox has no parents and a Maldi schema. It is checkpointed and
                    // then named as the parent of the result sandbox.
                    using (ISandbox sandbox = unit.CreateSandbox(new List<Guid>(), GuidConstant.SchemaMaldi.Value, Source(), SandboxType.RawData))
                    {
                        raw = sandbox.Info.SandboxGuid;
                        ((ICheckpointProvider)sandbox).Checkpoint();
                        Assert.True(((ICheckpointProvider)sandbox).HasCheckpoint);
                    }
                    using (ISandbox sandbox = unit.CreateSandbox(new List<Guid> { raw }, GuidConstant.SchemaBlobResult.Value, Source(), SandboxType.ResultData))
                    {
                        result = sandbox.Info.SandboxGuid;
                    }
                    unit.SetTipSandbox("tip", result);
                    Assert.Equal(result, unit.GetTipSandbox("tip"));
                }
                Assert.True(m_Factory.StorageUnitFactory.CanOpen(path));
                // Opening with false gives a unit that is not writable. Creating a sandbox in it
                // throws, but its sandboxes still open for reading.
                using (IStorageUnit unit = m_Factory.StorageUnitFactory.Open(path, false))
                {
                    Assert.False(unit.IsWritable);
                    IList<ISandboxInfo> infos = unit.ListSandboxes();
                    ISandboxInfo resultInfo = infos.Single(i => i.SandboxGuid == result);
                    Assert.Equal(new[] { raw }, resultInfo.Parents);
                    Assert.Equal(SandboxType.ResultData, resultInfo.Type);
                    Assert.Equal(GuidConstant.SchemaMaldi.Value, infos.Single(i => i.SandboxGuid == raw).Schema.SchemaGuid);
                    Assert.True(unit.HasTipSandbox("tip"));
                    Assert.ThrowsAny<InvalidOperationException>(() => unit.CreateSandbox(new List<Guid>(), GuidConstant.SchemaMaldi.Value, Source(), SandboxType.RawData));
                    using (ISandbox sandbox = unit.OpenSandbox(result, false))
                    {
                        Assert.False(sandbox.IsWritable);
                    }
                }
                using (IStorageUnit unit = m_Factory.StorageUnitFactory.Open(path, true))
                using (ISandbox byRef = unit.CreateSandboxByRef(raw, GuidConstant.SchemaMaldi.Value, Source()))
                {
                    Assert.Equal(new[] { raw }, byRef.Info.Parents);
                    Assert.Equal(3, unit.ListSandboxes().Count);
                }

                // A failed create leaves no folder behind, so the same name can be created again.
                IStorageUnitMetadata noComment = UnitMetadata();
                noComment.Comment = null;
                // A null Comment makes the create throw. The second create with the same name
                // succeeds, which shows nothing was left on disk.
                Assert.Throws<InvalidOperationException>(() => m_Factory.StorageUnitFactory.CreateStorageFileSystem(dir.Path, "Retry.d", noComment));
                m_Factory.StorageUnitFactory.CreateStorageFileSystem(dir.Path, "Retry.d", UnitMetadata()).Dispose();
            }
        }

        [Fact]
        public void OldLayoutIsRecognisedAndUnknownFolderRefused()
        {
            using (var dir = new TempDir())
            {
                // An empty analysis.baf file is enough for the folder to be recognised. It then
                // lists exactly one sandbox, of type RawData.
                File.WriteAllText(dir.Sub("analysis.baf"), "");
                Assert.True(m_Factory.StorageUnitFactory.CanOpen(dir.Path));
                using (IStorageUnit unit = m_Factory.StorageUnitFactory.Open(dir.Path, false))
                {
                    ISandboxInfo info = unit.ListSandboxes().Single();
                    Assert.Equal(SandboxType.RawData, info.Type);
                    // An experiment description cannot be obtained from a unit in this older
                    // layout.
                    Assert.Throws<InvalidOperationException>(() => new ExperimentDescriptionFactory(m_Factory.MetadataFactory).GetInterface(unit));
                }
                using (IStorageUnit created = m_Factory.StorageUnitFactory.CreateOldFileSystem(dir.Path, "Old.d"))
                {
                    // With no data files yet the peak sandbox is listed with the type it opens as.
                    ISandboxInfo peak = created.ListSandboxes()[1];
                    using (ISandbox sandbox = created.OpenSandbox(peak.SandboxGuid, false))
                    {
                        Assert.Equal(sandbox.Info.Type, peak.Type);
                    }
                }
                using (var empty = new TempDir())
                {
                    Assert.False(m_Factory.StorageUnitFactory.CanOpen(empty.Path));
                    // A folder with nothing recognisable is refused with an ArgumentException
                    // whose message contains the path.
                    var refused = Assert.Throws<ArgumentException>(() => m_Factory.StorageUnitFactory.Open(empty.Path, false));
                    Assert.Contains(empty.Path, refused.Message);
                }
            }
        }

        [Fact]
        public void SchemasRegisterFindAndValidateIds()
        {
            using (var dir = new TempDir())
            using (IStorageUnit unit = m_Factory.StorageUnitFactory.CreateStorageFileSystem(dir.Path, "Schemas.d", UnitMetadata()))
            {
                // The unit itself provides the metadata ids that the schemas resolve against.
                var provider = (IMetadataIdProvider)unit;
                var factory = new SchemaFactory();
                // Before any registration the Lc schema reports no trace id. After the registering
                // loop it reports one.
                Assert.False(((IMetadataSchemaLc)factory.Create(provider, GuidConstant.SchemaLc.Value, RegistrationMode.ReadOnly)).HasTraceId);
                // Schemas looked up before their strings are registered give validators that ask for nothing.
                var none = new List<long>();
                foreach (GuidConstant schemaGuid in new[] { GuidConstant.SchemaAida, GuidConstant.SchemaMaldi, GuidConstant.SchemaLc, GuidConstant.SchemaCalibration })
                {
                    var unresolved = ((BellaVia.Data.Schema.ISchemaValidatorFactory)factory.Create(provider, schemaGuid.Value, RegistrationMode.ReadOnly)).Create();
                    unresolved.ValidateParameterInts(none);
                    unresolved.ValidateParameterStrings(none);
                    unresolved.ValidateParameterDoubles(none);
                }
                // RegisterOnDemand adds the schema's strings, and a ReadOnly lookup afterwards
                // finds the same schema guid.
                foreach (GuidConstant schemaGuid in new[] { GuidConstant.SchemaAida, GuidConstant.SchemaMaldi, GuidConstant.SchemaLc, GuidConstant.SchemaCalibration, GuidConstant.SchemaBlobResult })
                {
                    ISchemaBase registered = factory.Create(provider, schemaGuid.Value, RegistrationMode.RegisterOnDemand);
                    ISchemaBase found = factory.Create(provider, schemaGuid.Value, RegistrationMode.ReadOnly);
                    Assert.Equal(schemaGuid.Value, registered.SchemaGuid);
                    Assert.Equal(schemaGuid.Value, found.SchemaGuid);

                    IMetadata metadata = m_Factory.MetadataFactory.Create();
                    // Dynamic dispatch reaches HasSchema and SetSchema on whatever type the
                    // factory returns.
                    dynamic schema = found;
                    Assert.False(schema.HasSchema(metadata));
                    // SetSchema reports success and marks the metadata, so HasSchema turns true
                    // afterwards.
                    Assert.True(schema.SetSchema(metadata));
                    Assert.True(schema.HasSchema(metadata));

                    var validator = ((BellaVia.Data.Schema.ISchemaValidatorFactory)found).Create();
                    // A blob id the schema does not know is refused, and the message contains the
                    // id, 987654321.
                    var refused = Assert.Throws<ArgumentException>(() => validator.ValidateParameterBlobs(new List<long> { 987654321L }));
                    Assert.Contains("987654321", refused.Message);
                }
                Assert.True(((IMetadataSchemaLc)factory.Create(provider, GuidConstant.SchemaLc.Value, RegistrationMode.ReadOnly)).HasTraceId);

                IMetadata frozen = m_Factory.MetadataFactory.Create();
                frozen.Add(1, 2.5);
                // After SetReadOnly, reads still work but Add throws InvalidOperationException.
                frozen.SetReadOnly();
                Assert.Equal(2.5, frozen.GetDouble(1));
                Assert.Throws<InvalidOperationException>(() => frozen.Add(2, "x"));
            }
        }

        [Fact]
        public void ExperimentDescriptionRoundTrips()
        {
            using (var dir = new TempDir())
            {
                // The description is written through a unit and disposed together with it before
                // the same folder is reopened as a project.
                using (IStorageUnit unit = m_Factory.StorageUnitFactory.CreateStorageFileSystem(dir.Path, "Exp.d", UnitMetadata()))
                using (IExperimentDescription description = new ExperimentDescriptionFactory(m_Factory.MetadataFactory).GetInterface(unit))
                {
                    Assert.False(description.HasIonization);
                    description.Hyphenation = Hyphenation.LC;
                    description.Ionization = Ionization.ESI;
                    description.MSData = MSData.MS;
                    description.MSType = MSType.MultiSpectrum;
                }
                // Reading back through a counted project on the same folder shows the four values
                // were persisted when the first block ended, not merely held in memory.
                using (BellaVia.Storage.ISProject project = m_Factory.CountedSProjectFactory.Create(m_Factory.SProjectInDotDDirectoryFactory.OpenProject(dir.Sub("Exp.d"))))
                using (IExperimentDescription description = new ExperimentDescriptionFactory(m_Factory.MetadataFactory).GetInterface(project))
                {
                    Assert.Equal(Hyphenation.LC, description.Hyphenation);
                    Assert.Equal(Ionization.ESI, description.Ionization);
                    Assert.Equal(MSData.MS, description.MSData);
                    Assert.Equal(MSType.MultiSpectrum, description.MSType);
                }
            }
        }
    }
}
