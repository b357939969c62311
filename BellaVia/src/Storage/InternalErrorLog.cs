using System.Collections.Generic;

namespace BellaVia.Storage
{

	#region class InternalErrorLog
	/// <Summary>
	/// Singleton class that logs internal error happened during connection to the storage. Any error logged will invalidate data
	/// integrity of underlying storage. For performance and recovery reasons this class is not intended to
	/// determine whether last operation was successful. It is different from CCoreLog. CCoreLog is a file created 
	/// for debugging. 
	/// </Summary>
	public class InternalErrorLog
	{
		#region Public
		/// <Summary>
		/// Gets singleton instance of InternalErrorLog.
		/// </Summary>
		public static InternalErrorLog Instance
		{
			get { return s_Instance; }
		}

		/// <Summary>
		/// Adds fatal error description to the log.
		/// </Summary>
		/// <Remarks>
		/// Fatal error invalidates integrity of the underlying storage.
		/// </Remarks>
		/// <Param name="errorDesciption">Description of fatal error.</Param>
		public void AddFatalError(string errorDesciption)
		{
			// Entries are appended in call order and duplicates are kept, so FatalCount counts
			// calls rather than distinct messages.
			m_FatalErrors.Add(errorDesciption);
		}

		/// <Summary>
		/// Reset all error descriptions.
		/// </Summary>
		/// <Remarks>
		/// Fatal error invalidates integrity of the underlying storage.
		/// </Remarks>
		public void ResetFatalErrors()
		{
			// Clearing empties the list, but nothing in this class separates errors from before
			// the reset from later ones.
			m_FatalErrors.Clear();
		}

		/// <Summary>
		/// Gest current number of fatal errors.
		/// </Summary>
		public int FatalCount
		{
			get{ return m_FatalErrors.Count;}
		}

		/// <Summary>
		/// Gets fatal error description.
		/// </Summary>
		/// <Param name="index">Zero based index of error description.</Param>
		/// <Returns>String error description.</Returns>
		public string GetErrorDescription(int index)
		{
			// The index must be from 0 to FatalCount - 1; anything outside that range makes the
			// list throw ArgumentOutOfRangeException.
			return m_FatalErrors[index];
		}
		#endregion

		#region Private
		InternalErrorLog()
		{
		}

		/// <summary>
		/// The shared list has no locking, so adding, resetting and reading from several threads at
		/// once need outside synchronisation.
		/// </summary>
		readonly List<string> m_FatalErrors = new List<string>(3);
		/// <summary>
		/// Created once when the type is initialised, and the private constructor keeps this the
		/// only instance.
		/// </summary>
		private static readonly InternalErrorLog s_Instance = new InternalErrorLog();
		#endregion
	}
	#endregion
}
