using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;

using BellaVia.Data;
using BellaVia.Storage.Properties;
using BellaVia.Storage.Utilities;

using System.Data.SQLite;
using Wintellect.PowerCollections;

using Common.Logging;
using System.Threading;
using System.Text.RegularExpressions;

namespace BellaVia.Storage
{
	/// <summary>
	/// This is a base class for databases and implements
	/// common functionality.
	/// </summary>
	/// <remarks>
	/// At the moment this is all specialized toward SQLite.
	/// If you need to use a different database you will
	/// have to change the common functionlity.
	/// </remarks>
	public class DatabaseCommon : IDisposable
	{
		#region Constant fields
		/// <summary>
		/// This value specifices how many Metadata entries are expected
		/// for one GUID. Exactly one is expected, so you will get an
		/// error when testing for uniqueness if you misspell your 
		/// GUID or your database was not correctly filled.
		/// </summary>
		private const long c_ExpectedNumberOfEntries = 1;
		/// <summary>
		/// A query that returns no rows reports this count.
		/// </summary>
		private const long c_NoEntries = 0;
		#endregion


		#region Fields
		private DbConnection m_Connection;
        private DbTransaction m_Transaction;
		private bool m_AlreadyDisposed;
		#endregion

		#region Fields - Reusable
		/// <summary>
		/// This list is shared between calls and cleared before each use. It is not safe for
		/// concurrent calls on the same instance.
		/// </summary>
		private readonly List<KeyValuePair<string, object>>	m_ObjectList = new List<KeyValuePair<string, object>>();
		#endregion

		#region Fields - Injected
		private readonly IGuidHelper m_GuidHelper;
		private readonly IMetadataFactory m_MetadataFactory;
		#endregion

		#region Constructor / Destructor
        private string m_CorrectedFilename;
        /// <summary>
        /// With 10 tries the loop makes up to 11 attempts. The sleeps grow as 0, 100, ..., 900 ms,
        /// which adds up to 4.5 s of waiting at most.
        /// </summary>
        private static int g_MaxTries = 10;
        private static int g_Delay = 100;

        /// <summary>
		/// Constructor
		/// </summary>
		public DatabaseCommon(string dbFile, IGuidHelper guidHelper, IMetadataFactory metadataFactory)
		{
			this.m_GuidHelper = guidHelper;
			this.m_MetadataFactory = metadataFactory;
            this.m_CorrectedFilename = dbFile;
            // The quotes around the path allow spaces in the file name. The same connection string
            // is rebuilt after every commit.
            this.m_Connection = new SQLiteConnection("Data Source=\"" + m_CorrectedFilename + "\";Default Timeout=500", true);
            // Opening can fail while another process holds the file locked. That case is retried
            // like a command.
            ExecuteNoTransaction(m_Connection
                                    , g_MaxTries
                                    , g_Delay
                                    , false
                                    , delegate(DbConnection tmpCon)
                                        {
                                            tmpCon.Open();
                                            return true;
                                        });
        }

		/// <summary>
		/// Finalizer
		/// </summary>
		~DatabaseCommon()
		{
			this.Dispose( false );
		}

		
		/// <summary>
		/// Disposes the object. The isDisposing contains the information
		/// whether this method is called from Dispose() or from the
		/// finalizer.
		/// </summary>
		protected virtual void Dispose( bool isDisposing )
		{
			// Makes Dispose idempotent.
			if (this.m_AlreadyDisposed)
			{
				// Dispose() or the finalizer can be called multiple times per object
				return;
			}

			// Managed members are touched only on an explicit Dispose, because in the finalizer
			// they may already have been finalized.
			if (isDisposing == true)
			{
                // An open transaction is rolled back before the connection goes away, so
                // uncommitted work is discarded.
                if (m_Transaction != null)
                {
                    m_Transaction.Rollback();
                    m_Transaction.Dispose();
                    m_Transaction = null;
                }

                if( m_Connection != null )
                {
                    this.m_Connection.Close();
                    this.m_Connection.Dispose();
                    this.m_Connection = null;
                }
            }

            this.m_AlreadyDisposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

		#endregion

		#region Transaction handling 
		/// <summary>
		/// This methods creates a database command object.
		/// </summary>
		public DbCommand CreateCommand()
		{
			return this.m_Connection.CreateCommand();
		}

		/// <summary>
		/// This methods starts a database transaction.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// - if transaction was already started
		/// </exception>
		public void StartTransaction()
		{
			// Only one transaction at a time; nested transactions are not supported.
			if( this.m_Transaction!=null )
			{
				throw new InvalidOperationException( Resources.ResIDb_StartFailedTransactionAlreadyActive );
			}

			this.m_Transaction = this.m_Connection.BeginTransaction();
		}

		/// <summary>
		/// This methods commits a database transaction.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// - if no transaction was started
		/// </exception>
		public void CommitTransaction()
		{
			if( this.m_Transaction==null )
			{
				throw new InvalidOperationException( Resources.ResIDb_CommitFailedNoTransaction );
			}

			// After committing, the connection is closed and a new one is opened on the same file.
			// Commands created before the commit still refer to the old connection.
			this.m_Transaction.Commit();
			this.m_Transaction.Dispose();
			this.m_Transaction = null;
            this.m_Connection.Close();
            this.m_Connection.Dispose();
            this.m_Connection = new SQLiteConnection("Data Source=\"" + m_CorrectedFilename + "\";Default Timeout=500", true);
            // Reopening uses the same lock-retry policy as the constructor.
            ExecuteNoTransaction(m_Connection
                                    , g_MaxTries
                                    , g_Delay
                                    , false
                                    , delegate(DbConnection tmpCon)
                                        {
                                            tmpCon.Open();
                                            return true;
                                        });
        }

        /// <summary>
        /// This methods rollbacks a database transaction.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// - if no transaction was started
        /// </exception>
        public void RollbackTransaction()
        {
            if (this.m_Transaction == null)
            {
                throw new InvalidOperationException(Resources.ResIDb_RollbackFailedNoTransaction);
            }

            // Unlike commit, rollback keeps the current connection.
            this.m_Transaction.Rollback();
            this.m_Transaction.Dispose();
            this.m_Transaction = null;
        }

        /// <summary>
        /// Tells you whether the database object currently has
        /// an open transaction on its connection.
        /// </summary>
        /// <returns>
        /// True iff there is an active transaction right now.
        /// </returns>
        public bool HasOpenTransaction()
        {
            return this.m_Transaction != null;
        }
        #endregion

		#region Database version
        public int GetProjectDbVersion()
        {
            return GetVersion(SProjectDatabaseStrings.SelectDbVersionStatement);
        }

        public int GetSingleDbVersion()
        {
            return GetVersion(DatabaseStrings.SelectDbVersionStatement);
        }

        public int GetVersion(string statement)
        {
			List<KeyValuePair<string,object>> arguments = new List<KeyValuePair<string,object>>();

			arguments.Clear();
			int numEntries = 0;
			long result =
				this.GetFirstValueFor
				(	ref numEntries
					,	statement
					,	arguments
				);

			// Any count other than one throws. A missing version row gives 0, and several rows
			// give 2.
			if( numEntries != c_ExpectedNumberOfEntries )
			{
				throw new Exception( string.Format( Resources.ResIDb_VersionNotUnique, numEntries ) );
			}

			// The value is read as a long and narrowed to int, so a version above int.MaxValue
			// would not survive this cast.
			return (int) result;
		}
		#endregion

		#region General database access 
		private delegate T ExeDbCommand<T, U>(U cmd);
        /// <summary>
        /// Runs del and retries it only when the error message contains the SQLite lock text. Any
        /// other exception, or a lock on the last attempt, is rethrown unchanged.
        /// </summary>
        private T ExecuteNoTransaction<T, U>(U cmd, int maxTries, int delay, T defaultValue, ExeDbCommand<T, U> del)
        {
            T retVal;
            for (int i = 0; i <= maxTries; i++)
            {
                try
                {
                    retVal = del(cmd);
                }
                catch (Exception e)
                {
                    // The check matches on the message text, so it depends on the provider's
                    // English wording.
                    if (!e.Message.Contains("database is locked") || maxTries == i)
                        throw;
                    // The delay grows linearly with the attempt number; the first retry does not
                    // wait at all.
                    Thread.Sleep(i * delay);
                    continue;
                }
                return retVal;
            }
            return defaultValue;
        }

		/// <summary>
		/// In this method you do not have to care if a transaction
		/// was started for your command.
		/// </summary>
		public IDataReader OptionalTransactionExecuteReader( DbCommand cmd )
		{
			// Inside a transaction there is no retry. A lock error propagates so the caller can
			// decide whether to roll back.
			if( m_Transaction!=null )
			{
				SetTransactionForCommand( cmd );
				return cmd.ExecuteReader();
			}
            // The retry covers only opening the reader, not the later Read calls.
            return ExecuteNoTransaction(cmd, g_MaxTries, g_Delay, null, delegate(DbCommand tmpCmd){ return tmpCmd.ExecuteReader(); });
        }
		
		/// <summary>
		/// In this method you do not have to care if a transaction
		/// was started for your command.
		/// </summary>
        public int OptionalTransactionExecuteNonQuery(DbCommand cmd)
        {
            if (m_Transaction != null)
            {
                SetTransactionForCommand(cmd);
                return cmd.ExecuteNonQuery();
            }
            return ExecuteNoTransaction(cmd, g_MaxTries, g_Delay, 0, delegate(DbCommand tmpCmd){ return tmpCmd.ExecuteNonQuery(); });
        }

		public static void SetDbCmdParameter
		(	List<KeyValuePair<string, object>>	arguments
		,	DbCommand							cmd
		)
		{
			foreach( KeyValuePair<string, object> currentArg in arguments )
			{
				DbParameter parameter = cmd.CreateParameter();
				parameter.Value = currentArg.Value;
				// Some statements spell a name in another case than its binding; the provider
				// matches names exactly, so the statement's own spelling is bound.
				Match spelled = Regex.Match( cmd.CommandText, Regex.Escape( currentArg.Key ) + @"\b", RegexOptions.IgnoreCase );
				parameter.ParameterName = spelled.Success ? spelled.Value : currentArg.Key;
				cmd.Parameters.Add( parameter );
			}
		}

		public int InsertNewData( string statement, List<KeyValuePair<string, object>> values )
		{
			using( DbCommand cmd = this.m_Connection.CreateCommand() )
			{
				cmd.CommandText = statement;
				SetDbCmdParameter( values, cmd );
				int result = OptionalTransactionExecuteNonQuery( cmd );
				return result;
			}
		}

		/// <summary>
		/// numEntries is 0 for no rows, 1 for exactly one row and 2 for more than one row. It is
		/// not an exact count. The result is 0 when there are no rows.
		/// </summary>
		public long GetFirstValueFor
		(	ref int								numEntries
		,	string								statement
		,	List<KeyValuePair<string,object>>	arguments
		)
		{
			long result = 0;

			using( DbCommand cmd = this.m_Connection.CreateCommand() )
			{
				cmd.CommandText = statement;
				DatabaseCommon.SetDbCmdParameter( arguments, cmd );

				using( IDataReader reader = OptionalTransactionExecuteReader( cmd ) )
				{
					if( reader.Read() )
					{
						// The first column must come back boxed as Int64. Any other type throws
						// InvalidCastException.
						result = (long) reader[0];
						numEntries = 1;

						//
						// not so fast:
						// a "select count(*)" - statement will
						// reveal the source of many problems ...
						//
						if( reader.Read() )
						{
							numEntries = 2;
						}
					}
					else
					{
						numEntries = 0;
					}
				}
			}

			return result;
		}

		public delegate T ConvertDel<T>( object obj );

		/// <summary>
		/// Only the first column of each row is read. The converter receives the raw value, which
		/// can be DBNull.
		/// </summary>
		public List<T> ListTableColumn<T>
		(	string						statement
		,	List<KeyValuePair<string,object>>	arguments
		,	ConvertDel<T>				converter
		)
		{
			List<T> result = new List<T>();

			using( DbCommand cmd = this.m_Connection.CreateCommand() )
			{
				cmd.CommandText = statement;
				DatabaseCommon.SetDbCmdParameter( arguments, cmd );

				using( IDataReader reader = OptionalTransactionExecuteReader( cmd ) )
				{
					while( reader.Read() )
					{
						result.Add( converter( reader[0] ) );
					}
				}
			}

			return result;
		}

		public List<Guid> ListGuids
		(	string	statement
		,	List<KeyValuePair<string,object>>	arguments
		,	ILog	performanceLogger
		,	string	logDescription
		)
		{
            List<Guid> result = new List<Guid>();

			System.Diagnostics.Stopwatch timer = null;
			// The stopwatch exists only when debug logging is on, and every later use of it is
			// guarded by the same check.
			if( performanceLogger.IsDebugEnabled )
			{
				timer = new System.Diagnostics.Stopwatch();
				timer.Start();
			}

			using( DbCommand cmd = this.m_Connection.CreateCommand() )
			{
				cmd.CommandText = statement;
				DatabaseCommon.SetDbCmdParameter( arguments, cmd );

				using( IDataReader reader = OptionalTransactionExecuteReader( cmd ) )
				{
					if( performanceLogger.IsDebugEnabled )
					{
						performanceLogger.Debug
						(	string.Format
							(	Resources.ResIDb_QueryListPerformance
							,	timer.ElapsedMilliseconds
							,	statement
							,	logDescription
							)
						);
						// The restart separates the query time logged above from the read time
						// logged below.
						timer.Reset();
						timer.Start();
					}

                    while (reader.Read())
                    {
                        // pay attention to orders of magnitude:
                        // do not optimize this further without a reason!
                        long	guidA	= (long) reader[0]
                        	,	guidB	= (long) reader[1]
                        	;
						// Each GUID is stored as two 64-bit halves in columns 0 and 1.
						Guid	guid	= m_GuidHelper.IntToGuid( guidA, guidB );
                        result.Add(guid);
                    }

					if( performanceLogger.IsDebugEnabled )
					{
						performanceLogger.Debug
						(	string.Format
							(	Resources.ResIDb_ReadListPerformance
							,	timer.ElapsedMilliseconds
							,	result.Count
							,	logDescription
							)
						);
						timer.Stop();
					}
				}
			}

			return result;
		}
        #endregion


		#region Metadata handling
		/// <summary>
		/// Reuses m_ObjectList, so the insert must finish before another metadata call clears the
		/// list.
		/// </summary>
		private void AddMetadataEntry<T>( string statement, long guidA, long guidB, long metadataId, T value )
		{
			m_ObjectList.Clear();
			m_ObjectList.Add( new KeyValuePair<string,object> (DatabaseCommonStrings.ParameterNameGuidA, guidA) );
			m_ObjectList.Add( new KeyValuePair<string,object> (DatabaseCommonStrings.ParameterNameGuidB, guidB) );
			m_ObjectList.Add( new KeyValuePair<string,object> (DatabaseCommonStrings.ParameterNameMetaId, metadataId) );
			m_ObjectList.Add( new KeyValuePair<string,object> (DatabaseCommonStrings.ParameterNameValue, value) );
			// Within a transaction this insert has no lock retry.
			InsertNewData( statement, m_ObjectList );
		}

		private void AddMetadataEntries<T>( long guidA, long guidB, IDictionary<long, T> entries, string statement )
		{
			if( entries!=null )
			{
				foreach( KeyValuePair<long,T> entry in entries )
				{
					long id = entry.Key;

					AddMetadataEntry( statement, guidA, guidB, id, entry.Value );
				}
			}
		}

		/// <summary>
		/// Adds every id to allIds while checking. An id that repeats across the four kinds of
		/// entries throws ArgumentException naming the id and the GUID.
		/// </summary>
		private void CheckDoubleIds
		(	Set<long>			allIds
		,	ICollection<long>	toCheck
		,	Guid				guid
		)
		{
			foreach( long id in toCheck )
			{
				if( allIds.Contains( id ) )
				{
					string	message =
						string.Format
						(	Resources.ResIDb_DuplicateMetadata
						,	id
						,	guid
						);
					throw new ArgumentException( message );
				}

				allIds.Add( id );
			}
		}

		private void CheckDoubleMetadataIds( Set<long> allIds, IMetadata toBeChecked, Guid guid )
		{
			CheckDoubleIds( allIds, toBeChecked.BlobEntries.Keys, guid );
			CheckDoubleIds( allIds, toBeChecked.DoubleEntries.Keys, guid );
			CheckDoubleIds( allIds, toBeChecked.IntEntries.Keys, guid );
			CheckDoubleIds( allIds, toBeChecked.StringEntries.Keys, guid );
		}

		
		/// <summary>
		/// Adds new metadata to the database. The metadata
		/// will be associated with the GUID you specify.
		/// </summary>
		public void AddMetadata(Guid guid, IMetadata metadata)
		{
			// Null metadata writes nothing and does not throw.
			if( metadata==null ) return;
			long guidA = 0, guidB = 0;
			// Splits the GUID into the two 64-bit halves used as the row key.
			m_GuidHelper.GuidToInt( out guidA, out guidB, guid );

			// Each entry becomes one row. Without a transaction, a failure partway through leaves
			// the earlier rows written.
			this.AddMetadataEntries
			(	guidA, guidB
			,	metadata.IntEntries
			,	DatabaseCommonStrings.InsertMetadataIntStatement
			);
			this.AddMetadataEntries
			(	guidA, guidB
			,	metadata.StringEntries
			,	DatabaseCommonStrings.InsertMetadataStringStatement
			);
			this.AddMetadataEntries
			(	guidA, guidB
			,	metadata.DoubleEntries
			,	DatabaseCommonStrings.InsertMetadataDoubleStatement
			);
			this.AddMetadataEntries
			(	guidA, guidB
			,	metadata.BlobEntries
			,	DatabaseCommonStrings.InsertMetadataBlobStatement
			);
		}

		private IDictionary<long, T> ListMetadata<T>(	string statement
													,	List<KeyValuePair<string,object>> arguments
													)
		{
            IDictionary<long, T> result = new Dictionary<long, T>();

			using( DbCommand cmd = this.m_Connection.CreateCommand() )
			{
				cmd.CommandText = statement;
				DatabaseCommon.SetDbCmdParameter( arguments, cmd );

				using( IDataReader reader =	OptionalTransactionExecuteReader( cmd ) )
				{
					while( reader.Read() )
					{
						long id		= (long)	reader[0];
						// The stored value must match T exactly when boxed, otherwise the cast
						// throws InvalidCastException.
						T val		= (T)		reader[1];
						// A MetaDataId that appears twice for the same GUID makes Add throw
						// ArgumentException.
						result.Add( new KeyValuePair<long,T>( id, val ) );
					}
				}
			}

			return result;
		}

		private IDictionary<long, T>	GetMetadataEntries<T>(long guidA, long guidB, string statement)
		{
            m_ObjectList.Clear();
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidA, guidA));
            m_ObjectList.Add(new KeyValuePair<string, object>(DatabaseCommonStrings.ParameterNameGuidB, guidB));

            return ListMetadata<T>(statement, m_ObjectList);
		}

		
		/// <summary>
		/// Returns the metadata for the specified GUID or
		/// null if no metadata could be retrieved.
		/// </summary>
		public IMetadata GetMetadata(Guid guid)
		{
			long guidA = 0, guidB = 0;
			m_GuidHelper.GuidToInt( out guidA, out guidB, guid );

            // The four reads run in order and each one clears and refills m_ObjectList.
            IDictionary<long, int> ints = this.GetMetadataEntries<int>(
            	guidA, guidB
            ,	DatabaseCommonStrings.SelectMetadataIntForGuidStatement
            );

            IDictionary<long, string> strings = this.GetMetadataEntries<string>(
                guidA, guidB
            ,	DatabaseCommonStrings.SelectMetadataStringForGuidStatement
            );

            IDictionary<long, double> doubles = this.GetMetadataEntries<double>(
                guidA, guidB
            ,   DatabaseCommonStrings.SelectMetadataDoubleForGuidStatement
            );

            IDictionary<long, byte[]> blobs = this.GetMetadataEntries<byte[]>(
                guidA, guidB
            ,   DatabaseCommonStrings.SelectMetadataBlobForGuidStatement
            );

            IMetadata result = m_MetadataFactory.Create(ints, strings, doubles, blobs);
			// Callers get metadata they cannot modify.
			result.SetReadOnly();
			return result;
		}
		#endregion

		#region Maintainance
		/// <summary>
		/// Shrinks the database size by performing VACUUM.
		/// If there is no data to remove or there are no
		/// table entries removed the database will have the
		/// exact same size afterwards.
		/// </summary>
		/// <seealso cref="http://www.sqlite.org/lang_vacuum.html"/>
		/// <remarks>
		/// Executing this command can take a lot of time. Whether
		/// you can save memory space or not depends heavily on your
		/// usage scenario, let's refer to the linked-to website for
		/// details.
		/// </remarks>
		public void ShrinkDatabase()
		{
			// VACUUM cannot run inside an open transaction. With a transaction active this call
			// goes through the transactional path.
			using( DbCommand cmd = this.m_Connection.CreateCommand() )
			{
				cmd.CommandText = DatabaseCommonStrings.VacuumStatement;
				this.OptionalTransactionExecuteNonQuery( cmd );
			}
		}
		#endregion

		#region Checkpoint Support
        /// <summary>
        /// Utility method that finds out wther the TipSandbox table exists.
        /// </summary>
        /// <returns>
        /// True if table exists
        /// </returns>
        public bool CheckTipSandboxTableExists()
        {
            // Looks for the table by exact name in the schema collection of the current
            // connection.
            DataRow[] schemaTable = m_Connection.GetSchema("Tables").Select("Table_Name='TipSandbox'");
            return schemaTable.Length > 0;
        }
        #endregion
        #region Helper methods
        /// <summary>
        /// Sets internal stuff on the command, so that it happens in the
        /// transaction.
        /// </summary>
        /// <param name="cmd"></param>
        private void SetTransactionForCommand(DbCommand cmd)
        {
            cmd.Transaction = m_Transaction;
            // A 50-second timeout applies to commands inside a transaction.
            cmd.CommandTimeout = 50;
        }
        #endregion
    }
}
