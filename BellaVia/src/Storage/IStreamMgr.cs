/*
 * Disposable manager for the numbered data streams of a project: it wraps project database
 * transactions, counts streams, locks and unlocks them, maps streams to sandboxes and keeps a
 * single database per stream id.
 */
using System;
using System.Collections.Generic;

namespace BellaVia.Storage
{
    /// <summary>
    /// Main interface to load and access data streams.
    /// </summary>
    public interface IStreamMgr : IDisposable
    {
        string StreamBaseDirectory { get; }
        void StartProjectDbTransaction();
        void CommitProjectDbTransaction();
        void RollbackProjectDbTransaction();
        /// <summary>
        /// Reports whether a project database transaction is currently open.
        /// </summary>
        bool HasProjectDbTransaction
        {
            get;
        }
        long NumberOfStreams();
        long NumberOfLockedStreams();
        long GetMaxUsedStreamID();
        /// <summary>
        /// Locking is per stream id; GetStreamState and GetLockedStreamsOfSandbox report the
        /// result.
        /// </summary>
        void LockStream(uint streamID);
        void UnlockStream(uint streamID);
        StreamState GetStreamState(uint streamID);
        Dictionary<uint, StreamState> GetStreamStatesForSandbox(Guid sandboxGuid);
        List<uint> GetLockedStreamsOfSandbox(Guid sandboxGuid);
        int GetNumberOfActiveStreams(List<uint> listOfStreams);
        /// <summary>
        /// Links a new stream id to a sandbox, with its lock state set at registration.
        /// </summary>
        void RegisterNewStreamIdForSandbox(Guid sandboxGuid, uint streamId, bool locked);
        /// <summary>
        /// ListOfSingleDbs is keyed by stream id; RemoveSingleDb drops one entry by that id.
        /// </summary>
        bool RefreshListOfSingleDbs();
        IDictionary<uint, ISingleDatabase> ListOfSingleDbs { get; }
        void RemoveSingleDb(uint streamID);
    }
}
