using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Common.Logging;
using System.Runtime.CompilerServices;
using BellaVia.Data;
using BellaVia.Storage.Utilities;
using BellaVia.Storage.Properties;

namespace BellaVia.Storage {
  /// <summary>
  /// Container for one sandbox. In ReadWrite mode it owns one stream that is written to. Streams
  /// for reading are cached per stream id and opened lazily.
  /// </summary>
  public class ContainerImpl : IContainer, IDisposable {

    private static readonly ILog m_Log = LogManager.GetLogger("BellaVia.Storage.Container");
    private static readonly ILog m_LogPerf = LogManager.GetLogger("BellaVia.Storage.Container.Performance");

    // Members
    private readonly ContainerImplementationConfiguration m_ImplConfig;

    ///<summary>
    ///Stores DataSource ID in the container.
    ///</summary>
    private readonly long m_DataSourceID;


    ///<summary>
    ///Build info
    ///</summary> 
    private readonly String m_BuildInfo;


    ///<summary>
    ///Guid for the Compressor 
    ///</summary> 
    private readonly Guid m_GuidCompressor;

    ///<summary>
    ///Stream for Adding.
    ///</summary>
    private ContainerStream m_ContainerStreamRW;

    ///<summary>
    ///Sandbox Guid
    ///</summary>
    private readonly Guid m_SandboxGuid;


    ///<summary>
    ///Dictionary to store Stream Pointer and StreamID. Categorized by Guid and StreamID for Resources.
    ///</summary>
    private readonly Dictionary<uint, ContainerStream> m_DicIdContainerStream;
    private readonly SandboxModeValue m_Mode;
    private uint m_LastSuccessfulSingleDatabase;
    /// <summary>
    /// This is never assigned, so it holds 0, the same value as the invalid stream id.
    /// </summary>
    private readonly uint c_NotFoundStreamId;
    private bool m_AlreadyDisposed;


    // Construction
    ///<summary>
    ///Constructor establishes the existing Container Properties.
    ///</summary>
    public ContainerImpl(ContainerImplementationConfiguration implConfig, Guid sandboxGuid, SandboxModeValue mode, long dataSourceID, Guid guidCompressor) {
      m_ImplConfig = implConfig;
      m_SandboxGuid = sandboxGuid;
      m_DataSourceID = dataSourceID;
      // Build info is fixed at "0.0" and is written only into the header of new containers.
      m_BuildInfo = "0.0";
      m_GuidCompressor = guidCompressor;

      //reserve at least one stream
      m_DicIdContainerStream = new Dictionary<uint, ContainerStream>(s_ReserveDicIDStream);

      //open the first stream for adding
      m_Mode = mode;
      try {
        if (SandboxModeValue.ReadWrite == m_Mode) {
          InitRWStream(out m_ContainerStreamRW);
        }
        if (m_Log.IsDebugEnabled) {
          m_Log.Debug(string.Format(Resources.ResContainer_DbgContainerCreated, dataSourceID, guidCompressor));
        }
      } catch (Exception ex) {
        
        string msg = string.Format(Resources.ResContainer_ExceptionWhileCreate, sandboxGuid);
        m_Log.Error(msg, ex);
        Trace.TraceError(ex.Message);

        //call the dispose in case the container stream was already initialized
        Dispose(true);
        throw;
      }
    }
    /// <summary>
    /// Destructor voting in case not disposed
    /// </summary>
    ~ContainerImpl() {
      Dispose(false);
    }
    #region IDisposable Members

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose of all the objects we're holding
    /// </summary>
    /// <param name="isDisposing">If true, also dispose of the dependent config</param>
    /// <remarks>Does not throw exceptions as they would be silently swallowed by GC anyway</remarks>
    protected virtual void Dispose(bool isDisposing) {
      // Guard so that repeated Dispose calls, or the finalizer after an explicit dispose, do
      // nothing.
      if (m_AlreadyDisposed == true) {
        return;
      }

      // Managed members are touched only on explicit dispose. From the finalizer they may already
      // be finalized.
      if (isDisposing) {
        try {
          // The stream id is read before disposing the stream. The unlock is done only if the
          // stream manager still reports the stream as locked.
          if (m_ContainerStreamRW != null && m_ImplConfig !=null) {
            uint streamID = m_ContainerStreamRW.StreamID;
            // The RW stream is also in m_DicIdContainerStream, so the loop below disposes it a
            // second time.
            m_ContainerStreamRW.Dispose();
            if (StreamState.IsLocked == m_ImplConfig.StreamMgr.GetStreamState(streamID)) {
              m_ImplConfig.StreamMgr.UnlockStream(streamID);
            }
          }
        } catch (Exception e) {
          LogDisposeException(e, "unlock stream");
        }

        // Each step has its own try block, so a failure in one step still lets the later resources
        // be released.
        try {
          if (m_DicIdContainerStream != null) {
            foreach (var entry in m_DicIdContainerStream) {
              if (entry.Value != null) {
                entry.Value.Dispose();
              }
            }

            m_DicIdContainerStream.Clear();
          }
        } catch (Exception e) {
          LogDisposeException(e, "stream dispose");
        }

        try {
          if (m_ImplConfig != null) {
            m_ImplConfig.Dispose();
          }
        } catch (Exception e) {
          LogDisposeException(e, "impl config dispose");
        }
      }

      m_AlreadyDisposed = true;
    }

    /// <summary>
    /// This is logged as fatal and recorded, but not rethrown. Dispose must not throw.
    /// </summary>
    private static void LogDisposeException(Exception e, string detail) {
      Trace.TraceError(e.Message);
      string msg = string.Format(Resources.ResContainer_DisposeFailed, e.Message, detail);
      m_Log.Fatal(msg);
      InternalErrorLog.Instance.AddFatalError(msg);
      //not rethrowing!
    }

    #endregion

    #region IContainer Members

    public void GetBlob(IObjectReader objReader, Guid guid, BlobResourceType blobResType) {
      // This throws InvalidOperationException when no single database holds the blob.
      BlobLocationData blobData = GetBlobLocation(m_SandboxGuid, guid, blobResType);
      ContainerStream containerStream = GetContainerStreamR(blobData.StreamID);
      containerStream.GetBlob(objReader, blobData);
    }

    public void AddObject(Guid objectGuid, ObjectResourceType objResType, BlobResourceType blobResType, IObjectWriter writer, IMetadata metadata, IEnumerable<GuidRelation> relations) {
      // In read-only mode no RW stream exists, so adding is not supported.
      if (m_ContainerStreamRW != null) {
        m_ContainerStreamRW.AddObject(objectGuid, objResType, blobResType, writer,metadata, relations);
      } else {
        throw new NotSupportedException(Resources.ResContainer_NotInReadWriteMode);
      }
    }

    public void AddObject(Guid objectGuid, ObjectResourceType objResType, IEnumerable<KeyValuePair<BlobResourceType, IObjectWriter>> blobResTypeBlobPairs, IMetadata metadata, IEnumerable<GuidRelation> relations) {
      if (m_ContainerStreamRW != null) {
        m_ContainerStreamRW.AddObject(objectGuid, objResType, blobResTypeBlobPairs, metadata, relations);
      } else {
        throw new NotSupportedException(Resources.ResContainer_NotInReadWriteMode);
      }
    }

    /// <summary>
    /// Removes all reference to unused 'files' and compact the remaining content of
    /// those single databases containing unused objects
    /// </summary>
    /// <remarks>
    /// IHashableBinaryReaderFactory, IHashableRangeStreamFactory, IHashableBinaryWriterFactory and
    /// IHashableStreamFactoryFactory must be singletons since we rely on IsReadWrite to check if create
    /// a read or a write stream. Additionally a single hash stream is used for reading and at the
    /// same time a write hashstream is created for the shrink stream.
    /// A exception is thrown if IHashableStreamFactory is created because that would ruin the one hash
    /// instance limitation.
    /// </remarks>
    public void Shrink() {
      // Shrinking rewrites every stream, so a pending write transaction would be lost.
      if (HasTransaction) {
        throw new InvalidOperationException(string.Format(Resources.ResContainer_TransactionOnShrink, m_SandboxGuid));
      }

      //optimistic lock, we do NOT take the container ticket because it is fresh at the moment of reading the vast amount of data
      m_ImplConfig.ProjectLockHandling.LockProject();
      try {
        //close stream for writing if open
        uint streamId;
        // The RW stream must be closed and unlocked first. Otherwise the loop below finds it locked
        // and aborts.
        if (m_ContainerStreamRW != null) {
          streamId = m_ContainerStreamRW.StreamID;
          m_ContainerStreamRW.Dispose();
          m_ImplConfig.StreamMgr.UnlockStream(streamId);

          //remove it from the read only dictionary too
          m_DicIdContainerStream.Remove(streamId);
        }

        Dictionary<uint, StreamState> dicStreamIDs = m_ImplConfig.StreamMgr.GetStreamStatesForSandbox(m_SandboxGuid);

        //iterate over all sandbox streams
        foreach (KeyValuePair<uint, StreamState> kvpStreamIDState in dicStreamIDs) {
          // A stream still locked by another writer cannot be shrunk, so the whole shrink stops
          // here.
          if (StreamState.IsLocked == kvpStreamIDState.Value) {
            throw new InvalidOperationException(string.Format(Resources.ResContainer_InvalidStreamState, kvpStreamIDState.Key));
          }
          m_Log.Info(string.Format(Resources.ResContainer_Shrink, kvpStreamIDState.Key));

          //check if it is worthwhile to shrink at all
          m_ImplConfig.ContainerStreamFactory.CheckNoJournalStream(kvpStreamIDState.Key);
          m_ImplConfig.ContainerStreamFactory.CheckSizeForShrink(kvpStreamIDState.Key);

          //shrink the stream to the journal stream (while reading from the original stream)
          try {
            //open shrink journal stream
            ContainerStream containerStream = GetContainerStreamR(kvpStreamIDState.Key);
          
            //create for every new single database a read only transaction
            //to keep them open
            containerStream.StartTransaction();

            //create journal stream
            IHashableStreamFactory hashableData = m_ImplConfig.HashStreamFactoryFactory.Create(containerStream.GuidChecksum);
            Stream streamJournal = m_ImplConfig.ContainerStreamFactory.CreateJournalWriteStream(kvpStreamIDState.Key);
            HashableStream hashableStreamJournal = hashableData.Create(streamJournal);
            HashableRangeStream hashableRangeStreamJournal = m_ImplConfig.HashRangeStreamFactory.Create(hashableStreamJournal);
            HashableBinaryWriter hashableBinaryWriterJournal = new HashableBinaryWriter(hashableRangeStreamJournal);

            //create hash checksum stream for container (no data is written to the container stream)
            HashableStream hashableStreamContainer = hashableData.Create(Stream.Null);

            //go over all single databases
            containerStream.TransferBlobData(hashableBinaryWriterJournal, hashableStreamContainer);

            //close and flush the container stream
            containerStream.CommitTransaction();
            //loose all reads
            containerStream.Dispose();
            hashableBinaryWriterJournal.Close();
            m_ImplConfig.ContainerStreamFactory.CommitJournalWriteStream(kvpStreamIDState.Key);

            //shrink the single databases
            containerStream.ShrinkSingleDatabase();
          } catch (Exception ex) {
            m_Log.Fatal(string.Format(Resources.ResContainer_ShrinkFailed, kvpStreamIDState.Key), ex);
            //routine is inappropriate, container files needs to deleted by hand because they are inconsistent
            //if error is appeared in shrinking the stream then no stream should be open afterwards
            m_DicIdContainerStream.Clear();
            throw;
          }
        }
      } finally {
        //close all read streams
        m_DicIdContainerStream.Clear();

        m_ImplConfig.ProjectLockHandling.UnlockProject();

        // The RW stream is reopened, which may yield a new stream id after the shrink.
        if (SandboxModeValue.ReadWrite == m_Mode) {
          InitRWStream(out m_ContainerStreamRW);
        }
      }
    }

    /// <summary>
    /// Start a write transaction in the read write stream
    /// </summary>
    public void StartTransaction() {
      if (m_ContainerStreamRW != null) {
        m_ContainerStreamRW.StartTransaction();
      }
    }

    /// <summary>
    /// Commit a write transaction int he read write stream
    /// </summary>
    public void CommitTransaction() {
      if (m_ContainerStreamRW != null) {
        m_ContainerStreamRW.CommitTransaction();
      }
    }

    /// <summary>
    /// Rollback the transaction, added objects and blobs since the transaction started
    /// </summary>
    public void RollbackTransaction() {
      if (m_ContainerStreamRW != null) {
        m_ContainerStreamRW.RollbackTransaction();
      }
    }

    public bool HasTransaction {
      get {
        return m_ContainerStreamRW != null && m_ContainerStreamRW.HasTransaction;
      }
    }
    #endregion

    /// <summary>
    /// Used to indicate not my stream id, has the same meaning as
    /// invalid stream
    /// </summary>
    public uint MyStreamIdInvalid {
      // This returns 0, the same value that MyStreamId returns when there is no RW stream.
      get { return c_InvalidStreamId;  }
    }

    /// <summary>
    /// The stream id of the read write stream
    /// </summary>
    public uint MyStreamId {
      get {
        if (m_ContainerStreamRW != null) {
          return m_ContainerStreamRW.StreamID;
        }

        return s_InvalidStreamId;
      }
    }

    /// <remarks>
    /// IHashableBinaryReaderFactory, IHashableRangeStreamFactory, IHashableBinaryWriterFactory and
    /// IHashableStreamFactoryFactory must be singletons since we rely on IsReadWrite to check if
    /// create a read or a write stream. Additionally a single hash stream is used for reading and at
    /// the same time a write hashstream is created for the shrink stream.
    /// An exception is thrown if IHashableStreamFactory is created because that would ruin the one
    /// hash instance limitation.
    /// </remarks>
    private void InitRWStream(out ContainerStream containerStreamRW) {

      uint streamId;
      bool newContainer;
      Stream readWriteStream = m_ImplConfig.ContainerStreamFactory.CreateReadWriteStream(out streamId, out newContainer, m_SandboxGuid);

      //sync list of singledb's for better performance
      if (!m_ImplConfig.StreamMgr.ListOfSingleDbs.ContainsKey(streamId)) {
        m_ImplConfig.StreamMgr.RefreshListOfSingleDbs();
      }
      ISingleDatabase singleDb = m_ImplConfig.StreamMgr.ListOfSingleDbs[streamId];

      IHashableStreamFactory hashFactory = null;
      // A new container uses the current hash algorithm. An existing one must keep the algorithm
      // named in its header, or its checksums would not verify.
      if (newContainer) {
        hashFactory = m_ImplConfig.HashStreamFactoryFactory.Create(m_ImplConfig.CurrentHashID);
      } else {
        Guid usedHashId, guidCompressor;
        ContainerStream.GetHeaderInfo(out usedHashId, out guidCompressor, readWriteStream, singleDb);
        hashFactory = m_ImplConfig.HashStreamFactoryFactory.Create(usedHashId);
      }

      HashableStream hashableDataStream = hashFactory.Create(readWriteStream);
      HashableRangeStream hashableRangeStream = m_ImplConfig.HashRangeStreamFactory.Create(hashableDataStream);

      //create both read and write interface of the HashableStream which share a common checksum object
      HashableBinaryReader binWrHashable = new HashableBinaryReader(hashableRangeStream);

      // The reader and writer wrap the same range stream, so they share one checksum state.
      HashableStream hashStreamContainer = hashFactory.Create(Stream.Null);

      HashableBinaryWriter binWrHashed = new HashableBinaryWriter(hashableRangeStream);

      // we want to create an add-container if and only if we have to add a new container
      if (newContainer) {
        Guid guidContainer = m_ImplConfig.ContainerStreamFactory.ContainerGuid;
        // The hash size is given in bits. For example, a 256-bit hash gives a 32-byte checksum.
        int guidChecksumSize = hashFactory.HashSizeValue / s_BitsPerByte;
        Guid guidChecksumStorage = hashFactory.HashAlgorithmIdentifier;

        containerStreamRW = new ContainerStream(
          singleDb,
          binWrHashable,
          binWrHashed,
          hashStreamContainer,
          m_DataSourceID,
          guidContainer,
          streamId,
          m_BuildInfo,
          guidChecksumSize,
          guidChecksumStorage,
          m_GuidCompressor,
          m_SandboxGuid);
      } else {
        //open ADD: existing container
        //all param m_GuidCompressor, streamId, m_guidSandbox are ignored
        containerStreamRW = new ContainerStream(
          singleDb,
          binWrHashable,
          binWrHashed,
          hashStreamContainer,
          m_DataSourceID,
          m_SandboxGuid);
      }

      //for transaction support, add read write streams to the dictionary too
      if (containerStreamRW != null) {
        // Add throws if the stream id is already cached, for example when a read of that stream
        // happened before this call.
        m_DicIdContainerStream.Add(streamId, containerStreamRW);
      }
    }

    /// <summary>
    /// Returns the container of the object given by its guid. Open a new stream if it has been not cached.
    /// </summary>
    /// <param name="streamID"></param>
    /// <returns></returns>
    private ContainerStream GetContainerStreamR(uint streamID) {
      // Read streams are opened once per stream id and reused until Dispose or Shrink clears the
      // cache.
      ContainerStream containerStream;
      if (!m_DicIdContainerStream.TryGetValue(streamID, out containerStream)) {
        //open container stream
        Stream containerReadFile = m_ImplConfig.ContainerStreamFactory.CreateReadOnlyStream(streamID);

        // This throws KeyNotFoundException when the stream id is unknown. Unlike InitRWStream,
        // there is no refresh here.
        ISingleDatabase singleDb = m_ImplConfig.StreamMgr.ListOfSingleDbs[streamID];
        //read container header
        Guid guidChecksum, guidChecksumCompressor;
        ContainerStream.GetHeaderInfo(out guidChecksum, out guidChecksumCompressor, containerReadFile, singleDb);

        //create checksum streams (not used)
        IHashableStreamFactory hasheableStreamFactory = m_ImplConfig.HashStreamFactoryFactory.Create(guidChecksum);
        HashableStream hashableDataStream = hasheableStreamFactory.Create(containerReadFile);
        HashableRangeStream hashableRangeStream = m_ImplConfig.HashRangeStreamFactory.Create(hashableDataStream);
        HashableBinaryReader binWrHashable = new HashableBinaryReader(hashableRangeStream);
        HashableStream hashableContainerStream = hasheableStreamFactory.Create(Stream.Null);
        //open ReadOnly: existing container
        //all parama, corresponding to container add, are null!!!
        containerStream = new ContainerStream(singleDb, binWrHashable, hashableContainerStream);

        m_DicIdContainerStream.Add(streamID, containerStream);
      }
      return containerStream;
    }

    /// <summary>
    /// Finds the single database that holds the blob. It tries the last one that succeeded first,
    /// then refreshes the list and scans all of them.
    /// </summary>
    private BlobLocationData GetBlobLocation(Guid sandboxGuid, Guid objectGuid, BlobResourceType blobResType) {
      bool isOk = false;
      IDictionary<uint,ISingleDatabase> listOfSingleDbs = m_ImplConfig.StreamMgr.ListOfSingleDbs;
      //m_LastSuccessfulSingleDatabase contains the previous successfuly used id. 
      //Try it first to get the correct database before going to refresh our lookup table
      //This optimization speeds up the code by factors of scale
      if (m_LastSuccessfulSingleDatabase != c_NotFoundStreamId && listOfSingleDbs.ContainsKey(m_LastSuccessfulSingleDatabase)) {
        isOk = listOfSingleDbs[m_LastSuccessfulSingleDatabase].HasObjectBlob(objectGuid, blobResType, sandboxGuid);
      }

      //this is a read only access, if not found it is not an error. It is not so common that an object is added, immediately removed and then
      //immediately searched
      if (!isOk) {
        // The refresh is assumed to update the same dictionary instance captured above, because
        // the scan below reads that variable.
        m_ImplConfig.StreamMgr.RefreshListOfSingleDbs();
        foreach (var kvpIdSingleDb in listOfSingleDbs) {
          if (kvpIdSingleDb.Value.HasObjectBlob(objectGuid, blobResType, sandboxGuid)) {
            m_LastSuccessfulSingleDatabase = kvpIdSingleDb.Key;
            isOk = true;
            break;
          }
        }
      }

      if (!isOk) {
        string msg = String.Format(Resources.ResContainer_ObjectNotFound, m_ImplConfig.ProjectLockHandling.ProjectGuid, objectGuid, blobResType.Value, sandboxGuid);
        m_Log.Error(msg);
        throw new InvalidOperationException(msg);
      }

      {
        // After a hit, m_LastSuccessfulSingleDatabase always names the database that holds the
        // blob.
        BlobLocationData blobLocationData = listOfSingleDbs[m_LastSuccessfulSingleDatabase].GetBlob(objectGuid, blobResType);
        return blobLocationData;
      }
    }

    // Const
    static private readonly int s_ReserveDicIDStream = 5;
    static private readonly int s_BitsPerByte = 8;
    static private readonly uint s_InvalidStreamId = 0;
    private const uint c_InvalidStreamId = 0;
  }
}
