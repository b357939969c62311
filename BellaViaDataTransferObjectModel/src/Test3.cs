/*
 * Holds an int, an int array, a string and a float, and moves all four through custom
 * serialization under "SomeInt", "IntArray", "SomeString" and "SomeFloat". The deserialization
 * constructor matches those names one by one. The class exposes no properties, so its values are
 * set only through the four-argument constructor or a read from serialized data.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
	/// <summary>
	/// Test DTO with simple fields.
	/// </summary>
	[Serializable]
	[Guid("0020D7CE-B6C5-4bd8-B24A-CE5C83098F80")]
	public class Test3 : DtoBase, ISerializable
	{
		public override Guid TypeGuid { get { return s_TypeGuid; } }

		static private readonly Guid s_TypeGuid = new Guid("0020D7CE-B6C5-4bd8-B24A-CE5C83098F80");

		private int someInt;
		private int[] intArray;
		private string someString;
		private float someFloat;

		public Test3(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// Each name selects one field and its cast must match the stored type exactly. An
			// entry holding a long under "SomeInt" would throw InvalidCastException. Absent
			// entries leave zero or null, and unknown names are ignored.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if ("SomeInt" == enumerator.Name)
					someInt = (int) enumerator.Value;
				else if ("IntArray" == enumerator.Name)
					intArray = (int[]) enumerator.Value;
				else if ("SomeString" == enumerator.Name)
					someString = (string) enumerator.Value;
				else if ("SomeFloat" == enumerator.Name)
					someFloat = (float) enumerator.Value;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue("SomeInt", someInt);
			info.AddValue("IntArray", intArray);
			info.AddValue("SomeString", someString);
			info.AddValue("SomeFloat", someFloat);
		}

		public Test3()
		{}

		public Test3(int someInt, int[] intArray, string someString, float someFloat)
		{
			this.someInt = someInt;
			// Stores the caller's array reference, so the caller and this object share one array.
			this.intArray = intArray;
			this.someString = someString;
			this.someFloat = someFloat;
		}
	}
}
