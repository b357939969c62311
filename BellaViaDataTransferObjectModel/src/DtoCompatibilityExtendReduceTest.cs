/*
 * Carries two parallel sets of fields, one suffixed 3 and one suffixed 2, each made up of an
 * integer, a string, a TracePoint, a Guid, arrays of those, and an Enum member. GetObjectData
 * writes all 18 fields under fixed keys. The deserializing constructor assigns them back by key,
 * skipping names it does not know and leaving absent keys at their defaults, so it can load entry
 * sets with more or fewer keys than this type writes. Enum2 is the only field converted on the way
 * out: it is written as its Int32 value.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
  /// <summary>
  /// Its Guid attribute and s_TypeGuid use the same literal, and TypeGuid returns that value for
  /// every instance.
  /// </summary>
  [Serializable]
  [Guid("F6D07D33-7E69-4539-9A24-6C0D02315A38")]
  public class DtoCompatibilityExtendReduceTest : DtoBase, ISerializable
  {
    private Int32 integer3;
    private Int32[] integerArray3;
    private String string3;
    private String[] stringArray3;
    private TracePoint dto3;
    private TracePoint[] dtoArray3;
    /// <summary>
    /// Despite its name, enum3 is a TracePoint array, and it is read and written the same way as
    /// dtoArray3.
    /// </summary>
    private TracePoint[] enum3;
    private Guid guid3;
    private Guid[] guidArray3;
    private Int32 integer2;
    private Int32[] integerArray2;
    private String string2;
    private String[] stringArray2;
    private TracePoint dto2;
    private TracePoint[] dtoArray2;
    /// <summary>
    /// enum2 is the only enum-typed field, and GetObjectData stores it as an Int32.
    /// </summary>
    private DetectionType enum2;
    private Guid guid2;
    private Guid[] guidArray2;

    private static readonly Guid s_TypeGuid = new Guid("F6D07D33-7E69-4539-9A24-6C0D02315A38");

    public override Guid TypeGuid { get { return s_TypeGuid; } }

    /// <summary>
    /// Matches each stored entry by its case-sensitive key, so entry order does not matter.
    /// Unmatched keys fall through every branch and are ignored, and keys that never appear leave
    /// their field at 0, null or Guid.Empty. A value whose type differs from its cast throws
    /// InvalidCastException.
    /// </summary>
    public DtoCompatibilityExtendReduceTest(SerializationInfo info, StreamingContext context)
    {
      if (info == null) throw new ArgumentNullException("info");

      SerializationInfoEnumerator enumerator = info.GetEnumerator();
      while (enumerator.MoveNext())
      {
        if ("Integer3" == enumerator.Name)
        { this.integer3 = (Int32)enumerator.Value; }

        else if ("IntegerArray3" == enumerator.Name)
        { this.integerArray3 = (Int32[])enumerator.Value; }

        else if ("String3" == enumerator.Name)
        { this.string3 = (string)enumerator.Value; }

        else if ("StringArray3" == enumerator.Name)
        { this.stringArray3 = (string[])enumerator.Value; }

        else if ("Dto3" == enumerator.Name)
        { this.dto3 = (TracePoint)enumerator.Value; }

        else if ("DtoArray3" == enumerator.Name)
        { this.dtoArray3 = (TracePoint[])enumerator.Value; }

        else if ("Enum3" == enumerator.Name)
        { this.enum3 = (TracePoint[])enumerator.Value; }

        else if ("Guid3" == enumerator.Name)
        { this.guid3 = (Guid)enumerator.Value; }

        else if ("GuidArray3" == enumerator.Name)
        { this.guidArray3 = (Guid[])enumerator.Value; }

        else if ("Integer2" == enumerator.Name)
        { this.integer2 = (Int32)enumerator.Value; }

        else if ("IntegerArray2" == enumerator.Name)
        { this.integerArray2 = (Int32[])enumerator.Value; }

        else if ("String2" == enumerator.Name)
        { this.string2 = (string)enumerator.Value; }

        else if ("StringArray2" == enumerator.Name)
        { this.stringArray2 = (string[])enumerator.Value; }

        else if ("Dto2" == enumerator.Name)
        { this.dto2 = (TracePoint)enumerator.Value; }

        else if ("DtoArray2" == enumerator.Name)
        { this.dtoArray2 = (TracePoint[])enumerator.Value; }

        else if ("Enum2" == enumerator.Name)
        { this.enum2 = (DetectionType)enumerator.Value; }

        else if ("Guid2" == enumerator.Name)
        { this.guid2 = (Guid)enumerator.Value; }

        else if ("GuidArray2" == enumerator.Name)
        { this.guidArray2 = (Guid[])enumerator.Value; }
      }
    }

    /// <summary>
    /// Demands the serialization-formatter permission from callers; because it is virtual, a
    /// subclass can override it to write more entries.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (info == null) throw new ArgumentNullException("info");
      info.AddValue("Integer3", this.integer3);
      info.AddValue("IntegerArray3", this.integerArray3);
      info.AddValue("String3", this.string3);
      info.AddValue("StringArray3", this.stringArray3);
      info.AddValue("Dto3", this.dto3);
      info.AddValue("DtoArray3", this.dtoArray3);
      info.AddValue("Enum3", this.enum3);
      info.AddValue("Guid3", this.guid3);
      info.AddValue("GuidArray3", this.guidArray3);
      info.AddValue("Integer2", this.integer2);
      info.AddValue("IntegerArray2", this.integerArray2);
      info.AddValue("String2", this.string2);
      info.AddValue("StringArray2", this.stringArray2);
      info.AddValue("Dto2", this.dto2);
      info.AddValue("DtoArray2", this.dtoArray2);
      // Written as a plain Int32 rather than as the enum, so the stored entry holds a number; the
      // constructor's Enum2 branch casts that boxed value directly to DetectionType.
      info.AddValue("Enum2", (Int32)this.enum2);
      info.AddValue("Guid2", this.guid2);
      info.AddValue("GuidArray2", this.guidArray2);
    }

    /// <summary>
    /// Leaves every field at its default, which gives enum2 the DetectionType value 0; the factory
    /// uses this overload when no SerializationInfo is given.
    /// </summary>
    public DtoCompatibilityExtendReduceTest()
    {
    }

    /// <summary>
    /// Assigns all 18 fields in declaration order; arrays and TracePoint objects are kept by
    /// reference, not copied.
    /// </summary>
    public DtoCompatibilityExtendReduceTest(int integer3, int[] integerArray3, string string3, string[] stringArray3, TracePoint dto3, TracePoint[] dtoArray3, TracePoint[] enum3, Guid guid3, Guid[] guidArray3, int integer2, int[] integerArray2, string string2, string[] stringArray2, TracePoint dto2, TracePoint[] dtoArray2, DetectionType enum2, Guid guid2, Guid[] guidArray2)
    {
      this.integer3 = integer3;
      this.integerArray3 = integerArray3;
      this.string3 = string3;
      this.stringArray3 = stringArray3;
      this.dto3 = dto3;
      this.dtoArray3 = dtoArray3;
      this.enum3 = enum3;
      this.guid3 = guid3;
      this.guidArray3 = guidArray3;
      this.integer2 = integer2;
      this.integerArray2 = integerArray2;
      this.string2 = string2;
      this.stringArray2 = stringArray2;
      this.dto2 = dto2;
      this.dtoArray2 = dtoArray2;
      this.enum2 = enum2;
      this.guid2 = guid2;
      this.guidArray2 = guidArray2;
    }
    /// <summary>
    /// Pass-through properties with no validation; the array getters return the stored arrays
    /// themselves.
    /// </summary>
    public int Integer3 { get { return this.integer3; } set { this.integer3 = value; } }
    public int[] IntegerArray3 { get { return this.integerArray3; } set { this.integerArray3 = value; } }
    public string String3 { get { return this.string3; } set { this.string3 = value; } }
    public string[] StringArray3 { get { return this.stringArray3; } set { this.stringArray3 = value; } }
    public TracePoint Dto3 { get { return this.dto3; } set { this.dto3 = value; } }
    public TracePoint[] DtoArray3 { get { return this.dtoArray3; } set { this.dtoArray3 = value; } }
    public TracePoint[] Enum3 { get { return this.enum3; } set { this.enum3 = value; } }
    public Guid Guid3 { get { return this.guid3; } set { this.guid3 = value; } }
    public Guid[] GuidArray3 { get { return this.guidArray3; } set { this.guidArray3 = value; } }

    public int Integer2 { get { return this.integer2; } set { this.integer2 = value; } }
    public int[] IntegerArray2 { get { return this.integerArray2; } set { this.integerArray2 = value; } }
    public string String2 { get { return this.string2; } set { this.string2 = value; } }
    public string[] StringArray2 { get { return this.stringArray2; } set { this.stringArray2 = value; } }
    public TracePoint Dto2 { get { return this.dto2; } set { this.dto2 = value; } }
    public TracePoint[] DtoArray2 { get { return this.dtoArray2; } set { this.dtoArray2 = value; } }
    public DetectionType Enum2 { get { return this.enum2; } set { this.enum2 = value; } }
    public Guid Guid2 { get { return this.guid2; } set { this.guid2 = value; } }
    public Guid[] GuidArray2 { get { return this.guidArray2; } set { this.guidArray2 = value; } }
  }
}
