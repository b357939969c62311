/*
 * Holds the record of one sandbox deletion. The date is fixed when the record is built. User and
 * Reason start as empty strings and can be set until MakeReadOnly is called; after that their
 * setters throw InvalidOperationException, and nothing makes the record writable again.
 */
using System;

namespace BellaVia.Storage
{
	/// <summary>
	/// Who deleted a sandbox, when and why. User and Reason can be set until MakeReadOnly.
	/// </summary>
	public class DeletedSandboxInfo : IDeletedSandboxInfo
	{
		private readonly string m_Date;
		private string m_User = string.Empty;
		private string m_Reason = string.Empty;
		private bool m_IsWritable = true;

		public DeletedSandboxInfo(string dateTime)
		{
			m_Date = dateTime;
		}

		public bool IsWritable()
		{
			return m_IsWritable;
		}

		public void MakeReadOnly()
		{
			m_IsWritable = false;
		}

		public string User
		{
			get { return m_User; }
			set { CheckWritable(); m_User = value; }
		}

		public string Date
		{
			get { return m_Date; }
		}

		public string Reason
		{
			get { return m_Reason; }
			set { CheckWritable(); m_Reason = value; }
		}

		/// <summary>
		/// Shared by both setters, so read-only applies to User and Reason alike.
		/// </summary>
		private void CheckWritable()
		{
			if (!m_IsWritable)
			{
				throw new InvalidOperationException(Properties.Resources.ResPrjMeta_MetadataReadOnly);
			}
		}
	}
}
