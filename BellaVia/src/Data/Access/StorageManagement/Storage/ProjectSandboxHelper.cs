using System;
using BellaVia.Data;
using BellaVia.Data.Access.StorageManagement.Internal;
using BellaVia.Storage;

namespace BellaVia.Data.Access.StorageManagement.Storage
{
    /// <summary>
    /// Static helpers that translate between the storage layer's project and sandbox types and this
    /// layer's info, data source, sandbox type and metadata types.
    /// </summary>
    internal static class ProjectSandboxHelper
    {
        #region Metadata Registration
        /// <summary>
        /// Permanent name of the comment element.
        /// </summary>
        private const string c_PermComment = "permComment";

        /// <summary>
        /// Display name of the comment element.
        /// </summary>
        private const string c_DispComment = "Comment";

        /// <summary>
        /// Permanent name of the date element.
        /// </summary>
        private const string c_PermDate = "permDate";

        /// <summary>
        /// Display name of the date element.
        /// </summary>
        private const string c_DispDate = "Date";

        /// <summary>
        /// Permanent name of the description element.
        /// </summary>
        private const string c_PermDescription = "permDescription";

        /// <summary>
        /// Display name of the description element.
        /// </summary>
        private const string c_DispDescription = "Description";

        /// <summary>
        /// Permanent name of the sample identifier element.
        /// </summary>
        private const string c_PermSampleId = "permSampleId";

        /// <summary>
        /// Display name of the sample identifier element.
        /// </summary>
        private const string c_DispSampleId = "Sample Identifier";

        /// <summary>
        /// Permanent name of the sample name element.
        /// </summary>
        private const string c_PermSampleName = "permSampleName";

        /// <summary>
        /// Display name of the sample name element.
        /// </summary>
        private const string c_DispSampleName = "Sample Name";

        /// <summary>
        /// Permanent name of the user element.
        /// </summary>
        private const string c_PermUser = "permUser";

        /// <summary>
        /// Display name of the user element.
        /// </summary>
        private const string c_DispUser = "User";

        #endregion

        /// <summary>
        /// Builds a detached info object for one sandbox, so the caller keeps parents, checkpoint
        /// flag, metadata, source and type without holding the storage sandbox open.
        /// </summary>
        public static ISandboxInfo GetSandboxInfo(BellaVia.Storage.ISandbox sandbox, IDataSourceFactory dataSourceFactory,
            ISandboxInfoFactory sandboxInfoFactory, ISchemaBase schema)
        {
            //Get the information from the project
            var dataSource = sandbox.DataSource;

            //Set relationship
            var relationShip = sandbox.GetParentSandboxes();

            //Does the sandbox have a configuration
            var hasConfig = sandbox.HasCheckpoint;

            //Get the meta data
            var metaData = sandbox.GetSandboxMetadata();
            // The storage-level type is read here and mapped below, so any value other than
            // TipSandbox comes out as Normal.
            var sandboxType = sandbox.SandboxType;

            //Get the source with minos class
            var source = GetDataSource(dataSource, dataSourceFactory);

            //determine sandboxtype
            var type = GetSandboxType(sandboxType);

            //Set dettached information
            var dettachedInformation = sandboxInfoFactory.Create(sandbox.SandboxGuid, relationShip, hasConfig, metaData, schema, source, type); 
            // The schema passed in is attached as given; this method does not read the schema guid
            // stored in the sandbox metadata.
            return dettachedInformation;
        }

        /// <summary>
        /// Turns null into an empty string, so the storage data source factory never receives a
        /// null field.
        /// </summary>
        private static string NonNullString(string input)
        {
            return input ?? "";
        }
        /// <summary>
        /// Copies a data source into the storage layer's form, with null fields sent as empty
        /// strings; the factory takes program fields first and serial and license numbers last, so
        /// argument order matters.
        /// </summary>
        public static BellaVia.Storage.IDataSource GetMinosDatasource(IDataSource dataSource, BellaVia.Storage.IDataSourceFactory dataSourceFactory)
        {
            //Create the datasource from the factory
            var serialNumber = NonNullString(dataSource.SerialNumber);
            var licenseNumber = NonNullString(dataSource.LicenseNumber);
            var programName = NonNullString(dataSource.ProgramName);
            var programVersion = NonNullString(dataSource.ProgramVersion);
            var registeredUser = NonNullString(dataSource.RegisteredUser);
            var registeredOrganization = NonNullString(dataSource.RegisteredOrganization);

            var minosDatasource = dataSourceFactory.Create(programName, programVersion, registeredUser,
                registeredOrganization, serialNumber, licenseNumber);

            return minosDatasource;
        }

        /// <summary>
        /// Copies a storage data source into this layer's form field by field, passing nulls
        /// through unchanged, unlike GetMinosDatasource.
        /// </summary>
        public static IDataSource GetDataSource(BellaVia.Storage.IDataSource dataSource, IDataSourceFactory dataSourceFactory)
        {
            var newSource = dataSourceFactory.Create();
            //License number
            newSource.LicenseNumber = dataSource.LicenseNumber;

            //Program Name
            newSource.ProgramName = dataSource.ProgramName;

            //Program version
            newSource.ProgramVersion = dataSource.ProgramVersion;

            //registered organization
            newSource.RegisteredOrganization = dataSource.RegisteredOrganization;

            //Registered user
            newSource.RegisteredUser = dataSource.RegisteredUser;

            //Serial number
            newSource.SerialNumber = dataSource.SerialNumber;

            return newSource;

        }

        /// <summary>
        /// Maps Normal, Tip, RawData and ResultData to their stored values; any other value stays
        /// None, so new enum members must be added here.
        /// </summary>
        public static SandboxTypeValue GetMinosSandboxType(SandboxType type)
        {
            SandboxTypeValue  result = SandboxTypeValue.None;
            switch(type)
            {
                case SandboxType.Normal:
                    result = SandboxTypeValue.Normal;
                    break;
                case SandboxType.Tip:
                    result = SandboxTypeValue.TipSandbox;
                    break;
                case SandboxType.RawData:
                    result = SandboxTypeValue.AcqSandbox;
                    break;
                case SandboxType.ResultData:
                    result = SandboxTypeValue.ResultSandbox;
                    break;
            }

            return result;
        }

        /// <summary>
        /// TipSandbox, AcqSandbox and ResultSandbox map back; any other value maps to Normal.
        /// </summary>
        public static SandboxType GetSandboxType(SandboxTypeValue type)
        {
            var sandboxType = SandboxType.Normal;
            if (type == SandboxTypeValue.TipSandbox)
                sandboxType = SandboxType.Tip;
            else if (type == SandboxTypeValue.AcqSandbox)
                sandboxType = SandboxType.RawData;
            else if (type == SandboxTypeValue.ResultSandbox)
                sandboxType = SandboxType.ResultData;

            return sandboxType;
        }

        /// <summary>
        /// Registers the schema key on the project, then writes the schema guid into the sandbox
        /// metadata as its string form, which GetSchemaGuid parses back.
        /// </summary>
        public static void SetSchema(ISProject project, BellaVia.Storage.ISandbox sandbox, ISchemaFactory schemaFactory,
            Guid schemaGuid, IMetadataFactory metadataFactory)
        {
            var schemaId = project.RegisterMetadataStrings(schemaFactory.PermanentNameSchemaGuid,
                schemaFactory.DisplayNameSchemaGuid);


            //Create metadata
            var schemaMetadata = metadataFactory.Create();

            //Add the schema
            schemaMetadata.Add(schemaId, schemaGuid.ToString());

            //Append the metadata
            sandbox.AppendMetadata(schemaMetadata);
        }

        
        /// <summary>
        /// Returns Guid.Empty when the project never registered the schema key or the sandbox has
        /// no entry for it; callers treat Empty as "no schema".
        /// </summary>
        public static Guid GetSchemaGuid(ISProject project, BellaVia.Storage.ISandbox sandbox, ISchemaFactory schemaFactory)
        {
            //Register this id
            Guid schemaGuid = Guid.Empty;
            var schemaPermanentName = schemaFactory.PermanentNameSchemaGuid;

            //Determine is this is a valid schema
            if(!project.HasMetadataString(schemaPermanentName))
                return schemaGuid;

            //This schema key was found
            var schemaKey = project.GetMetadataStringId(schemaPermanentName);
            // The key id is project-wide, while the value lives in each sandbox's own metadata.
            var metadata = sandbox.GetSandboxMetadata();
            if (metadata.StringEntries.ContainsKey(schemaKey))
            {
                //Get the guid out of the string
                var stringValue = metadata.StringEntries[schemaKey];
                // Throws a format exception if the stored string is not a valid guid.
                schemaGuid = new Guid(stringValue);
            }

            return schemaGuid;

        }

        //Managing the metadata

        /// <summary>
        /// Set the metadata, if the argument is empty, don't append it
        /// </summary>
        /// <param name="metadata"></param>
        /// <param name="project"></param>
        /// <param name="metadataFactory"></param>
        public static void SetMetadata(IStorageUnitMetadata metadata, ISProject project, IMetadataFactory metadataFactory)
        {
            //Check if this is null
            if (metadata == null)
                return;

            // All six strings are registered and appended in one transaction, so a failure leaves
            // none of them on the project.
            try
            {
                //Start a transaction
                project.StartTransaction();
                //Create metadata
                var projectMetadata = metadataFactory.Create();


                //Comment
                var commentId = project.RegisterMetadataStrings(c_PermComment, c_DispComment);
                projectMetadata.Add(commentId, metadata.Comment);

                //Date
                var dateId = project.RegisterMetadataStrings(c_PermDate, c_DispDate);
                projectMetadata.Add(dateId, metadata.Date);

                //Description
                var descId = project.RegisterMetadataStrings(c_PermDescription, c_DispDescription);
                projectMetadata.Add(descId, metadata.Description);

                //Sample id
                var sampleIdId = project.RegisterMetadataStrings(c_PermSampleId, c_DispSampleId);
                projectMetadata.Add(sampleIdId, metadata.SampleId);

                //Sample name
                var sampleNameId = project.RegisterMetadataStrings(c_PermSampleName, c_DispSampleName);
                projectMetadata.Add(sampleNameId, metadata.SampleName);

                //User name
                var userId = project.RegisterMetadataStrings(c_PermUser, c_DispUser);
                projectMetadata.Add(userId, metadata.User);

                //Append the metadata
                project.AppendMetadata(projectMetadata);

                //Commit
                project.CommitTransaction();

            }
            catch
            {
                //Roll back
                project.RollbackTransaction();
                // Rethrows after rollback so the caller still sees the original failure.
                throw;
            }
        }
        
    }
}
