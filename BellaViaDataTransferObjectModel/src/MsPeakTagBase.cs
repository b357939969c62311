/*
 * Holds a single background flag for a mass peak and serializes it under the entry name
 * "BackgroundFlag". GetObjectData writes that name and the deserialization constructor looks for
 * it. The flag stays false when the entry is absent, since that is the default for a bool field.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Tags of a mass peak.
	/// </summary>
	[Serializable]
	[Guid("B8C14DE7-321D-4ff8-A6C4-C977697809CC")]
	public class MsPeakTagBase : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("B8C14DE7-321D-4ff8-A6C4-C977697809CC");

		private bool backgroundFlag;

		public MsPeakTagBase(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// Scans all entries and takes only the one named "BackgroundFlag". The (bool) unbox
			// throws InvalidCastException if that entry holds any other type.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("BackgroundFlag" == enumerator.Name)
					backgroundFlag = (bool) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("BackgroundFlag", backgroundFlag);
		}

		public MsPeakTagBase()
		{}

		public MsPeakTagBase(bool backgroundFlag)
		{
			this.backgroundFlag = backgroundFlag;
		}

		public bool BackgroundFlag
		{
			get { return backgroundFlag; }
			set { this.backgroundFlag = value; }
		}
	}
}
