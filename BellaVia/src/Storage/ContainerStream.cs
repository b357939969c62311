using System;
using Common.Logging;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{
    /// <summary>
    /// Interact with a container stream, the part of a container that is written by a single sandbox.
    /// Blob headers and footers are kept in a local sqlite database.
    /// </summary>
    internal class ContainerStream : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Opens an existing stream for reading only; m_Writer stays null, so AddObject throws and
        /// Dispose writes no session footer.
        /// </summary>
        public ContainerStream(ISingleDatabase singleDb, HashableBinaryReader reader, HashableStream csWriteStream)
        {
            try
            {
                m_SingleDb = singleDb;
                m_Reader = reader;
                m_Writer = null;
                m_SandboxGuid = Guid.Empty;
                m_csWriteStream = csWriteStream;
                m_DataSourceID = -1;

                // The header is read through the reader passed in, so the reader must be
                // positioned at the start of the stream.
                ReadHeader(out m_Header, reader);
                LogSessionFooter();
            }
            catch (Exception e)
            {
                // Closes the reader if the header cannot be read; the exception is then rethrown
                // to the caller.
                Dispose(true);
                m_Log.Error(Resources.ResCStream_CannotOpenRead, e);
                throw;
            }
        }

        /// <summary>
        /// Opens an existing stream for appending. The checksum hash starts before the last session
        /// footer is read, so the previous sessions' checksums are folded into this session's
        /// running hash.
        /// </summary>
        public ContainerStream(ISingleDatabase singleDb, HashableBinaryReader reader, HashableBinaryWriter writer,
            HashableStream csWriteStream, long dataSourceID, Guid sandboxGuid)
        {
            try
            {
                m_SingleDb = singleDb;
                m_Reader = reader;
                m_Writer = writer;
                m_SandboxGuid = sandboxGuid;

                m_csWriteStream = csWriteStream;
                // StartHash must come before ReadSessionFooter, which writes the previous footer
                // checksums into m_csWriteStream.
                m_csWriteStream.StartHash();

                m_DataSourceID = dataSourceID;

                ReadHeader(out m_Header, reader);
                // Seeds the running checksum with the last session footer so each session chains
                // onto the ones before it.
                ReadSessionFooter(m_Header.ChecksumLength);
            }
            catch (Exception e)
            {
                // No session footer is appended to a stream that could not be opened.
                m_SessionFooterWritten = true;
                Dispose(true);
                m_Log.Error(Resources.ResCStream_CannotOpenReadWrite, e);
                throw;
            }
        }

        /// <summary>
        /// Initializes for a new container stream and writes its header.
        /// </summary>
        public ContainerStream(ISingleDatabase singleDb, HashableBinaryReader reader, HashableBinaryWriter writer,
            HashableStream csWriteStream, long dataSourceID, Guid guidContainer, uint streamID, string buildInfo,
            int csLength, Guid guidCS, Guid guidCompressor, Guid sandboxGuid)
        {
            try
            {
                m_SingleDb = singleDb;
                m_Reader = reader;
                m_Writer = writer;
                m_SandboxGuid = sandboxGuid;

                m_csWriteStream = csWriteStream;
                m_csWriteStream.StartHash();

                m_DataSourceID = dataSourceID;

                // The header object gets a fresh guid; StreamObject takes it by ref and records it
                // in the entry header.
                var objGuid = Guid.NewGuid();
                m_Header = new StreamHeader(guidContainer, streamID, buildInfo, csLength, guidCS, guidCompressor);
                var objRes = ContainerConstants.StreamHeaderObjResType;
                var blobRes = ContainerConstants.StreamHeaderBlobResType;
                BlobLocationData location = StreamObject(objRes, blobRes,
                    delegate(HashableBinaryWriter localWriter) { m_Header.Serialize(localWriter); }, ref objGuid);
                // Header and session footers are indexed under HeaderFooterSessionGuid rather than
                // the sandbox guid, which lets GetHeaderLocation find them by that guid.
                m_SingleDb.AddObject(ContainerConstants.HeaderFooterSessionGuid, objGuid,
                    ContainerConstants.StreamHeaderObjResType, ContainerConstants.StreamHeaderBlobResType,
                    location, null, null);
            }
            catch (Exception e)
            {
                // Dispose is not called here because no session footer should be written for a
                // stream whose header failed; only the reader and writer are closed.
                if (m_Writer != null)
                {
                    m_Writer.Close();
                }
                if (m_Reader != null)
                {
                    m_Reader.Close();
                }

                m_Log.Error(
                    string.Format(Resources.ResCStream_CannotCreateGuidStream, guidContainer.ToString(), streamID), e);
                throw;
            }
        }

        #endregion

        #region Destructor, IDispose

        /// <summary>
        /// Destructor to cleanup things.
        /// </summary>
        ~ContainerStream()
        {
            Dispose(false);
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
        }

        /// <summary>
        /// Destroys ContainerStream
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take yourself off of the finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destroys ContainerStream
        /// </summary>
        /// <param name="isDisposing">Whether called from Dispose() or the destructor.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (m_AlreadyDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                // Only writable streams get a session footer on dispose; read-only streams just
                // close the reader.
                if (m_Writer != null && m_SingleDb != null && m_csWriteStream != null)
                {
                    try
                    {
                        // An open transaction is rolled back before the footer is added, so the
                        // footer's index entry is committed in its own transaction and uncommitted
                        // blob entries are dropped.
                        if (m_SingleDb.HasOpenTransaction())
                        {
                            m_SingleDb.RollbackTransaction();
                        }
                        AddSessionFooter();
                    }
                    catch (Exception e)
                    {
                        // Errors are logged, not rethrown, so the writer and reader are still
                        // closed below.
                        Trace.TraceError(e.Message);

                        String sMessage =
                            String.Format(Resources.ResCStream_DisposeFailed, e.Message);

                        m_Log.Fatal(sMessage);
                        InternalErrorLog.Instance.AddFatalError(sMessage);
                    }

                    m_Writer.Close();
                }

                if (m_Reader != null)
                {
                    m_Reader.Close();
                }
            }

            m_AlreadyDisposed = true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a blob which has previously been added to the container.
        /// </summary>
        /// <param name="objReader">The <see cref="IObjectReader"/> to read the data.</param>
        /// <param name="location">The location to read from.</param>
        /// <returns>The blob resource type</returns>
        public BlobResourceType GetBlob(IObjectReader objReader, BlobLocationData location)
        {
            // read and verify the header
            EntryHeader header;
            // location.Offset points at the blob data, not the entry header; ReadHeaderHelper
            // steps back by the header size.
            ReadHeaderHelper(out header, m_Reader, location.Offset);

            // read blob and verify the footer
            EntryFooter footer;
            // Throws InvalidDataException when the footer checksum does not match the bytes read.
            GetBlobHelper(out footer, m_Reader, objReader, location.BlobSize);

            if (m_Log.IsDebugEnabled)
            {
                m_Log.Debug(
                    string.Format(
                        Resources.ResCStream_GetBlobHeader,
                        header.ObjectGuid.ToString(),
                        header.ObjectResType.ToString(),
                        header.BlobResType.ToString(),
                        header.BinarySize));
            }

            return header.BlobResType;
        }

        /// <summary>
        /// Adds an object consisting of the GUID, resource type, and blob
        /// to the container.
        /// </summary>
        /// <param name="objectGuid">The GUID of the blob to add to the container.</param>
        /// <param name="objResType">The object resource type of the blob to add to the container.</param>
        /// <param name="blobResType">The binary resource type of the blob to add to the container.</param>
        /// <param name="objWriter">The <see cref="IObjectWriter"/> to use to write the data.</param>
        /// <param name="metadata">Metadata describing the blob.</param>
        /// <param name="relations">Guid relations between the to be added object to other objects</param>
        public void AddObject(Guid objectGuid, ObjectResourceType objResType, BlobResourceType blobResType,
            IObjectWriter objWriter, IMetadata metadata, IEnumerable<GuidRelation> relations)
        {
            AddObjectPrecondition(metadata, relations);

            BlobLocationData location = StreamObject(objResType, blobResType,
                delegate(HashableBinaryWriter localWriter)
                {
                    // SetWriteBegin and ClearWriteBegin bracket the caller's raw writes to
                    // BaseStream.
                    localWriter.SetWriteBegin();
                    objWriter.Write(localWriter.BaseStream);
                    localWriter.ClearWriteBegin();
                }, ref objectGuid);

            m_SingleDb.AddObject(m_SandboxGuid, objectGuid, objResType, blobResType, location, metadata, relations);
        }

        /// <summary>
        /// Add an obect that has several blobs with different resource types;
        /// </summary>
        /// <param name="objectGuid">The guid of the object</param>
        /// <param name="objResType">The type of the object</param>
        /// <param name="blobResTypeBlobPairs">The resource type blob pairs</param>
        /// <param name="metadata">The metadata of <see cref="IPersistable"/>.</param>
        /// <param name="relations">The relations of the object.</param>
        public void AddObject(Guid objectGuid, ObjectResourceType objResType,
            IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs, IMetadata metadata,
            IEnumerable<GuidRelation> relations)
        {
            AddObjectPrecondition(metadata, relations);

            // All blobs of one object share objectGuid; the dictionary throws on a duplicate
            // BlobResourceType, after earlier blobs were already appended to the stream.
            Dictionary<BlobResourceType, BlobLocationData> blobLocationData =
                new Dictionary<BlobResourceType, BlobLocationData>(5);

            foreach (var blobResTypeBlob in blobResTypeBlobPairs)
            {
                blobLocationData.Add(blobResTypeBlob.Key,
                    StreamObject(objResType, blobResTypeBlob.Key,
                        delegate(HashableBinaryWriter localWriter)
                        {
                            localWriter.SetWriteBegin();
                            blobResTypeBlob.Value.Write(localWriter.BaseStream);
                            localWriter.ClearWriteBegin();
                        }, ref objectGuid));
            }

            m_SingleDb.AddObject(m_SandboxGuid, objectGuid, objResType, blobLocationData, metadata, relations);
        }

        /// <summary>
        /// Signals the beginning of a group of stream/file system operations for which
        /// all operations should fail if any single operation fails.
        /// </summary>
        public void StartTransaction()
        {
            m_SingleDb.StartTransaction();
        }

        /// <summary>
        /// Signals the successful end of a transaction.
        /// </summary>
        public void CommitTransaction()
        {
            m_SingleDb.CommitTransaction();
        }

        /// <summary>
        /// Aborts a transaction.
        /// </summary>
        public void RollbackTransaction()
        {
            m_SingleDb.RollbackTransaction();
        }

        public bool HasTransaction
        {
            get { return m_SingleDb.HasOpenTransaction(); }
        }

        public long DataSourceID
        {
            get { return m_DataSourceID; }
        }

        /// <summary>
        /// Gets the container format.
        /// </summary>
        public ContainerFormat Format
        {
            get { return m_Header.Format; }
        }

        /// <summary>
        /// Gets the container version.
        /// </summary>
        public ContainerVersion Version
        {
            get { return m_Header.Version; }
        }

        /// <summary>
        /// Gets the container guid.
        /// </summary>
        public Guid GuidContainer
        {
            get { return m_Header.GuidContainer; }
        }

        /// <summary>
        /// Gets the stream ID.
        /// </summary>
        public uint StreamID
        {
            get { return m_Header.StreamID; }
        }

        /// <summary>
        /// Gets the build information.
        /// </summary>
        public string BuildInfo
        {
            get { return m_Header.BuildInfo; }
        }

        /// <summary>
        /// Gets the create date and time.
        /// </summary>
        public string CreateDateTime
        {
            get { return m_Header.CreateDateTime; }
        }

        /// <summary>
        /// Gets the checksum length.
        /// </summary>
        public int ChecksumLength
        {
            get { return m_Header.ChecksumLength; }
        }

        /// <summary>
        /// Gets the checksum guid.
        /// </summary>
        public Guid GuidChecksum
        {
            get { return m_Header.GuidChecksum; }
        }

        /// <summary>
        /// Gets the compressor guid.
        /// </summary>
        public Guid GuidCompressor
        {
            get { return m_Header.GuidCompressor; }
        }

        /// <summary>
        /// Gets the header info.
        /// </summary>
        public Dictionary<int, string> ExtendedInfo
        {
            get { return m_Header.ExtendedInfo; }
        }

        /// <summary>
        /// Copies all indexed blobs to the journal stream and updates their locations.
        /// </summary>
        /// <param name="journalBinaryWriter">The writer of the journal stream.</param>
        /// <param name="csWriteStream">The stream collecting the checksums.</param>
        public void TransferBlobData(HashableBinaryWriter journalBinaryWriter, HashableStream csWriteStream)
        {
            // Fails early if the journal writer has no stream, before any index cleanup or
            // copying.
            if (journalBinaryWriter.BaseStream == null)
            {
                throw new InvalidOperationException(string.Format(
                    Resources.ResCStream_JournalInvalid, StreamID));
            }

            m_Log.Info(string.Format(Resources.ResCStream_TransferBlob));

            // ensure database does not have any leftover invalid index references
            // (may happen after sandbox update was aborted during writing the index)
            m_SingleDb.RemoveInvalidContainerIndexEntries();

            // sort blob locations by offset in ascending order
            List<BlobLocationExData> locations = m_SingleDb.GetBlobLocations();
            m_Log.Info(String.Format(Resources.ResCStream_TransferBlobLocations, locations.Count));
            // Copying in offset order keeps the blobs in their original order in the journal.
            locations.Sort(CompareBlobLocationOffset);

            // calculate checksum
            csWriteStream.StartHash();

            foreach (var oldLocation in locations)
            {
                DoStreamObject doWriteBlob = null;

                EntryHeader header;
                ReadHeaderHelper(out header, m_Reader, oldLocation.Offset);

                if (m_Log.IsDebugEnabled)
                {
                    m_Log.Debug(
                        string.Format(
                            Resources.ResCStream_TransferBlobHeader,
                            header.ObjectGuid.ToString(),
                            header.ObjectResType.ToString(),
                            header.BlobResType.ToString(),
                            header.BinarySize));
                }

                EntryFooter footer;
                // Each session footer's checksum is recomputed from the blobs copied since the
                // previous footer, and the hash restarts from that checksum, as when a stream is
                // reopened for appending, so the chain stays valid in the journal.
                if (ContainerConstants.SessionFooterObjResType == header.ObjectResType)
                {
                    SessionFooter sFooter;
                    ReadSessionFooterHelper(ref header, out footer, out sFooter, m_Reader, m_Header.ChecksumLength);

                    var updatedSFooter = new SessionFooter(
                        sFooter.DataSourceID, csWriteStream.StopHash(), sFooter.ProcessInfo);
                    csWriteStream.StartHash();
                    csWriteStream.Write(updatedSFooter.Checksum, 0, updatedSFooter.Checksum.Length);

                    doWriteBlob = delegate(HashableBinaryWriter localWriter)
                    {
                        updatedSFooter.Serialize(localWriter);
                    };
                }
                else
                {
                    // The whole blob is buffered in memory; the cast to int limits a blob to
                    // int.MaxValue bytes.
                    var blobRW = new BlobReaderWriter((int)oldLocation.BlobSize);
                    GetBlobHelper(out footer, m_Reader, blobRW, oldLocation.BlobSize);

                    doWriteBlob = delegate(HashableBinaryWriter localWriter)
                    {
                        localWriter.SetWriteBegin();
                        blobRW.Write(localWriter.BaseStream);
                        localWriter.ClearWriteBegin();
                    };
                }

                // verify information
                CheckEntryHeaderFooter(oldLocation, header, footer);

                // Appends to the end of the journal and points the index entry at the new
                // location.
                BlobLocationData newLocation = StreamObjectHelper(ref header, ref footer, StreamID, journalBinaryWriter,
                    csWriteStream, doWriteBlob);
                m_SingleDb.UpdateBlobLocation(header.ObjectGuid, header.BlobResType, newLocation);
            }
        }

        /// <summary>
        /// Shrinks the database file to use the space occupied by delete objects.
        /// </summary>
        public void ShrinkSingleDatabase()
        {
            m_SingleDb.ShrinkDatabase();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Reads the header containing checksum and compressor information.
        /// </summary>
        /// <param name="hashID">The hash guid.</param>
        /// <param name="compressionID">The compressor id.</param>
        /// <param name="stream">The stream to read from.</param>
        /// <param name="singleDatabase">The database containing the header/footer meta data.</param>
        public static void GetHeaderInfo(out Guid hashID, out Guid compressionID, Stream stream, ISingleDatabase singleDatabase)
        {
            // save current stream position
            long oldPos = stream.Position;

            // seek to start of file where the header is stored
            stream.Seek(0, SeekOrigin.Begin);

            // read header from index
            BlobLocationData header = GetHeaderLocation(singleDatabase);
            // The first Seek to 0 is overridden here; the header's offset comes from the index.
            stream.Seek(header.Offset, SeekOrigin.Begin);

            // read buffer
            byte[] byBuffer = new byte[header.BlobSize];

            // ensure we have not trimmed anything
            if (byBuffer.Length != stream.Read(byBuffer, 0, byBuffer.Length))
            {
                // unable to read bytes required
                throw new InvalidDataException(Resources.ResCStream_CorruptHeader);
            }

            // extract compression and hash guid from buffers
            MemoryStream buffer = new MemoryStream(byBuffer);
            using (BinaryReader reader = new BinaryReader(buffer))
            {
                // Only the version 1 layout is read here, to get the checksum and compressor
                // guids.
                var streamHeader = StreamHeader.DeserializeVersion1(reader);
                hashID = streamHeader.GuidChecksum;
                compressionID = streamHeader.GuidCompressor;
            }

            // return to old position in stream
            stream.Seek(oldPos, SeekOrigin.Begin);
        }

        private static BlobLocationData GetHeaderLocation(ISingleDatabase singleDatabase)
        {
            List<Guid> objectGuids =
                singleDatabase.GetAvailableObjectGuids(ContainerConstants.StreamHeaderObjResType,
                    ContainerConstants.HeaderFooterSessionGuid);

            // Exactly one stream header must be indexed; none or more than one throws
            // InvalidDataException.
            if (objectGuids.Count == 0)
            {
                // not found the database doesn't seem to exist!
                throw new InvalidDataException(Resources.ResCStream_NoHeader);
            }

            if (1 < objectGuids.Count)
            {
                // data must be created with different version!
                throw new InvalidDataException(Resources.ResCStream_TooManyHeaders);
            }

            // retrieve information required to find header
            return singleDatabase.GetBlob(objectGuids[0], ContainerConstants.StreamHeaderBlobResType);
        }

        /// <summary>
        /// Reads the header from the data stream.
        /// </summary>
        private void ReadHeader(out StreamHeader header, HashableBinaryReader reader)
        {
            BlobLocationData headerLocation = GetHeaderLocation(m_SingleDb);

            // read entry header
            EntryHeader.Deserialize(reader);

            // read binary data (but do not check checksum it is not set)
            header = StreamHeader.Deserialize(reader, headerLocation.BlobSize);

            // wait until there are enough bytes in the stream to read the footer
            long afterBlobOffset = reader.BaseStream.Position;
            // Blocks until the footer bytes exist, since another writer may still be appending to
            // the stream.
            ReadWriteUtilites.WaitForBytesInStream(reader.BaseStream,
                afterBlobOffset + ReadWriteUtilites.GetEntryFooterSize(header.ChecksumLength));

            // read footer
            EntryFooter.Deserialize(reader, true);
        }

        /// <summary>
        /// Returns the session footer guids for ReadSessionFooter and logs their count.
        /// </summary>
        private List<Guid> LogSessionFooter()
        {
            List<Guid> objectGuids = m_SingleDb.GetAvailableObjectGuids(ContainerConstants.SessionFooterObjResType,
                ContainerConstants.HeaderFooterSessionGuid);
            if (m_Log.IsDebugEnabled)
            {
                m_Log.Debug(
                    string.Format(Resources.ResCStream_NumberSessionFooter, objectGuids.Count, StreamID));
            }
            return objectGuids;
        }

        /// <summary>
        /// Reads the checksum of the all session footers
        /// </summary>
        /// <param name="checksumLength"></param>
        private void ReadSessionFooter(int checksumLength)
        {
            List<Guid> objectGuids = LogSessionFooter();

            List<long> offsets = new List<long>(objectGuids.Count);
            foreach (Guid objectGuid in objectGuids)
            {
                BlobLocationData blobLocation = m_SingleDb.GetBlob(objectGuid, ContainerConstants.SessionFooterBlobResType);
                offsets.Add(blobLocation.Offset);
            }

            // sort chronologically
            offsets.Sort();

            if (0 < offsets.Count)
            {
                // the last footer checksum must be used (it should contain the checksum of all previous footers)
                EntryHeader eh;
                ReadHeaderHelper(out eh, m_Reader, offsets[offsets.Count - 1]);

                EntryFooter ef;
                SessionFooter sf;
                ReadSessionFooterHelper(ref eh, out ef, out sf, m_Reader, checksumLength);

                // The footer's stored chain checksum and its entry checksum are both fed into the
                // new session's hash.
                m_csWriteStream.Write(sf.Checksum, 0, sf.Checksum.Length);
                m_csWriteStream.Write(ef.Checksum, 0, ef.Checksum.Length);
            }
            else
            {
                m_Log.Info(string.Format(Resources.ResCStream_NoSessionFooter, StreamID));
            }
        }

        /// <summary>
        /// Appends SessionFooter to the data stream.
        /// </summary>
        private void AddSessionFooter()
        {
            if (!m_SessionFooterWritten)
            {
                var objectGuid = System.Guid.NewGuid();
                var footer = new SessionFooter(DataSourceID, m_csWriteStream.StopHash());
                var objResType = ContainerConstants.SessionFooterObjResType;
                var blobResType = ContainerConstants.SessionFooterBlobResType;
                BlobLocationData location = StreamObject(objResType, blobResType,
                    delegate(HashableBinaryWriter localWriter) { footer.Serialize(localWriter); }, ref objectGuid);
                bool hasTransaction = false;
                // Opens its own transaction only when none is open, and commits only that one.
                if (!m_SingleDb.HasOpenTransaction())
                {
                    m_SingleDb.StartTransaction();
                    hasTransaction = true;
                }
                try
                {
                    m_SingleDb.AddObject(ContainerConstants.HeaderFooterSessionGuid, objectGuid,
                        ContainerConstants.SessionFooterObjResType, ContainerConstants.SessionFooterBlobResType,
                        location, null, null);
                }
                catch (Exception)
                {
                    // A failed index insert is swallowed; the footer blob stays in the stream and
                    // m_SessionFooterWritten still becomes true.
                    if (hasTransaction)
                    {
                        hasTransaction = false;
                        m_SingleDb.RollbackTransaction();
                    }
                }
                if (hasTransaction)
                {
                    m_SingleDb.CommitTransaction();
                }
                // Guards against writing a second footer in one session.
                m_SessionFooterWritten = true;
            }
        }

        private void AddObjectPrecondition(IMetadata metadata, IEnumerable<GuidRelation> relations)
        {

            if (m_Writer == null)
            {
                throw new NotSupportedException(Resources.ResCStream_CannotWriteInvalidMode);
            }
        }

        private delegate void DoStreamObject(HashableBinaryWriter writer);

        private BlobLocationData StreamObject(ObjectResourceType objectResType, BlobResourceType blobResType,
            DoStreamObject doStreamObj, ref Guid guid)
        {
            // The footer starts with size 0; Serialize fills in the real entry size and checksum.
            var header = new EntryHeader(objectResType, blobResType, guid);
            EntryFooter footer = new EntryFooter(0);

            if (m_Log.IsDebugEnabled)
            {
                m_Log.Debug(
                    string.Format(
                        Resources.ResCStream_AddBlobHeader,
                        header.ObjectGuid.ToString(),
                        header.ObjectResType.ToString(),
                        header.BlobResType.ToString(),
                        header.BinarySize));
            }

            // Blobs are always appended at the end of the stream by StreamObjectHelper.
            return StreamObjectHelper(ref header, ref footer, StreamID, m_Writer, m_csWriteStream, doStreamObj);
        }

        private static BlobLocationData StreamObjectHelper(ref EntryHeader header, ref EntryFooter footer,
            uint streamID, HashableBinaryWriter writer, HashableStream csWriteStream, DoStreamObject doStreamObj)
        {
            // append header to data stream
            writer.BaseStream.Seek(0, SeekOrigin.End);
            header.Serialize(writer);

            // call delegate to do actual work
            long blobOffsetInBytes = writer.BaseStream.Position;
            doStreamObj(writer);

            // append footer
            footer.Serialize(writer);
            writer.Flush();

            // update data stream checksum (only now is the checksum known and
            // can be added to the data stream)
            csWriteStream.Write(footer.Checksum, 0, footer.Checksum.Length);
            csWriteStream.Flush();

            // prepare blob location data
            return new BlobLocationData(streamID, blobOffsetInBytes, footer.EntrySize, footer.Checksum);
        }

        private static void ReadHeaderHelper(out EntryHeader header,
            HashableBinaryReader reader, long offset)
        {
            // Offset points past the entry header, so the header starts EntryHeaderSize bytes
            // earlier.
            reader.BaseStream.Seek(offset - ReadWriteUtilites.EntryHeaderSize, SeekOrigin.Begin);
            header = EntryHeader.Deserialize(reader);
        }

        private static void GetBlobHelper(out EntryFooter footer,
            HashableBinaryReader reader, IObjectReader objReader, Int64 size)
        {
            // Limits reads to the blob size so objReader cannot read into the footer.
            reader.SetReadRange(size);
            objReader.Read(reader.BaseStream);
            reader.ClearReadRange();

            footer = EntryFooter.Deserialize(reader, true);
        }

        private static void ReadSessionFooterHelper(ref EntryHeader header, out EntryFooter footer,
            out SessionFooter sessionFooter, HashableBinaryReader reader, int checksumLength)
        {
            if (header.ObjectResType != ContainerConstants.SessionFooterObjResType ||
                header.BlobResType != ContainerConstants.SessionFooterBlobResType)
            {
                throw new InvalidDataException(Resources.ResCStream_InvalidSessionFooter);
            }

            sessionFooter = SessionFooter.Deserialize(reader, checksumLength);
            footer = EntryFooter.Deserialize(reader, true);
        }

        private static void CheckEntryHeaderFooter(BlobLocationExData location, EntryHeader header,
            EntryFooter footer)
        {
            if (header.ObjectGuid != location.Guid)
            {
                string message = string.Format(Resources.ResCStream_MismatchHeaderGuid, location.Guid,
                    header.ObjectGuid);

                throw new InvalidDataException(message);
            }

            if (header.BlobResType.Value != location.BlobResType)
            {
                string message = string.Format(Resources.ResCStream_MismatchHeaderBlobRes,
                    location.BlobResType, header.BlobResType);

                throw new InvalidDataException(message);
            }

            // The footer's entry size must equal the indexed blob size.
            if (footer.EntrySize != location.BlobSize)
            {
                string message = string.Format(Resources.ResCStream_MismatchHeaderBlobSize,
                    location.BlobSize, footer.EntrySize);

                throw new InvalidDataException(message);
            }
        }

        private static int CompareBlobLocationOffset(BlobLocationExData left, BlobLocationExData right)
        {
            return (left.Offset).CompareTo(right.Offset);
        }

        #endregion

        #region Members

        private static readonly ILog m_Log = LogManager.GetLogger("BellaVia.Storage.Container");
        private static readonly ILog m_LogPerf = LogManager.GetLogger("BellaVia.Storage.Container.Performance");
        private readonly ISingleDatabase m_SingleDb;
        private readonly HashableBinaryReader m_Reader;
        private readonly HashableBinaryWriter m_Writer;
        private readonly HashableStream m_csWriteStream;
        private readonly long m_DataSourceID;
        private readonly Guid m_SandboxGuid;
        private readonly StreamHeader m_Header;
        private bool m_SessionFooterWritten;
        private bool m_AlreadyDisposed;

        #endregion
    }
}
