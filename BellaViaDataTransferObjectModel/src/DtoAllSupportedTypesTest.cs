/*
 * Holds one field for each value kind the transfer model round-trips. Byte, short, int, float,
 * double, bool, char and long each appear as a plain value, an array and a nullable. String, Guid
 * and MsPeakBase each appear single and as an array, along with a Guid array named anEnum.
 * GetObjectData writes every field into a SerializationInfo under a fixed key, and the
 * deserializing constructor reads them back by matching those same keys, so the two key lists must
 * stay in step. The other constructors and the properties only copy values into and out of the
 * fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
  /// <summary>
  /// Marked Serializable and ISerializable, so a formatter calls GetObjectData to write and the
  /// (SerializationInfo, StreamingContext) constructor to read, rather than copying fields itself;
  /// the Guid attribute carries the same literal as s_TypeGuid.
  /// </summary>
  [Serializable]
  [Guid("A20E26A7-8FA2-43a3-9318-0DCCD7E64225")]
  public class DtoAllSupportedTypesTest : DtoBase, ISerializable
  {
    /// <summary>
    /// Each field has a matching key in GetObjectData and in the deserializing constructor. Adding
    /// a field means adding it in both places, as well as in the constructors and as a property.
    /// </summary>
    private byte aByte;
    private byte[] aByteArray;
    private short aShort;
    private short[] aShortArray;
    private int anInteger;
    private int[] anIntegerArray;
    private float aFloat;
    private float[] aFloatArray;
    private double aDouble;
    private double[] aDoubleArray;
    private Boolean aBoolean;
    private Boolean[] aBooleanArray;
    private char aChar;
    private char[] aCharArray;
    private long aLong;
    private long[] aLongArray;
    private MsPeakBase aDto;
    private MsPeakBase[] aDtoArray;
    private string aString;
    private string[] aStringArray;
    private Guid aGuid;
    private Guid[] aGuidArray;
    /// <summary>
    /// Despite its name, anEnum is a Guid array, and it is written and read with a Guid[] cast just
    /// like aGuidArray.
    /// </summary>
    private Guid[] anEnum;
    /// <summary>
    /// The nullable fields start as null. The 23-argument constructor never assigns them, so they
    /// stay null unless set by the 31-argument constructor, by deserialization or through a
    /// property.
    /// </summary>
    private byte? aByteNullable;
    private short? aShortNullable;
    private int? anIntegerNullable;
    private float? aFloatNullable;
    private double? aDoubleNullable;
    private Boolean? booleanNullable;
    private char? aCharNullable;
    private long? aLongNullable;

    /// <summary>
    /// Parsed once per type from the same string as the class's Guid attribute, so every instance
    /// reports one identical TypeGuid without parsing again.
    /// </summary>
    private static readonly Guid s_TypeGuid = new Guid("A20E26A7-8FA2-43a3-9318-0DCCD7E64225");
    public override Guid TypeGuid { get { return s_TypeGuid; } }
    /// <summary>
    /// Rebuilds an instance by walking every stored entry and assigning the field whose key
    /// matches, so entry order does not matter. Names matched by no branch are skipped, and an
    /// absent key leaves its field at the default (0, false, '\0', null or Guid.Empty). A stored
    /// value whose runtime type differs from the cast throws InvalidCastException.
    /// </summary>
    public DtoAllSupportedTypesTest(SerializationInfo info, StreamingContext context)
    {
      // Checked first so that a null argument surfaces as ArgumentNullException rather than as a
      // NullReferenceException from GetEnumerator.
      if (info == null) throw new ArgumentNullException("info");

      SerializationInfoEnumerator enumerator = info.GetEnumerator();
      while (enumerator.MoveNext())
      {
        // Keys are compared with C#'s ordinal, case-sensitive string equality, so each literal
        // must exactly match the one passed to AddValue; for example, "BooleanNullable" has no
        // leading A both here and in GetObjectData. A nullable entry unboxes to null when null was
        // stored, and otherwise to the wrapped value.
        if ("AByte" == enumerator.Name)
        { this.aByte = (byte)enumerator.Value; }

        else if ("AByteArray" == enumerator.Name)
        { this.aByteArray = (byte[])enumerator.Value; }

        else if ("AByteNullable" == enumerator.Name)
        { this.aByteNullable = (byte?)enumerator.Value; }

        else if ("AShort" == enumerator.Name)
        { this.aShort = (short)enumerator.Value; }

        else if ("AShortArray" == enumerator.Name)
        { this.aShortArray = (short[])enumerator.Value; }

        else if ("AShortNullable" == enumerator.Name)
        { this.aShortNullable = (short?)enumerator.Value; }

        else if ("AnInteger" == enumerator.Name)
        { this.anInteger = (int)enumerator.Value; }

        else if ("AnIntegerArray" == enumerator.Name)
        { this.anIntegerArray = (int[])enumerator.Value; }

        else if ("AnIntegerNullable" == enumerator.Name)
        { this.anIntegerNullable = (int?)enumerator.Value; }

        else if ("AFloat" == enumerator.Name)
        { this.aFloat = (float)enumerator.Value; }

        else if ("AFloatArray" == enumerator.Name)
        { this.aFloatArray = (float[])enumerator.Value; }

        else if ("AFloatNullable" == enumerator.Name)
        { this.aFloatNullable = (float?)enumerator.Value; }

        else if ("ADouble" == enumerator.Name)
        { this.aDouble = (double)enumerator.Value; }

        else if ("ADoubleArray" == enumerator.Name)
        { this.aDoubleArray = (double[])enumerator.Value; }

        else if ("ADoubleNullable" == enumerator.Name)
        { this.aDoubleNullable = (double?)enumerator.Value; }

        else if ("ABoolean" == enumerator.Name)
        { this.aBoolean = (Boolean)enumerator.Value; }

        else if ("ABooleanArray" == enumerator.Name)
        { this.aBooleanArray = (Boolean[])enumerator.Value; }

        else if ("BooleanNullable" == enumerator.Name)
        { this.booleanNullable = (Boolean?)enumerator.Value; }

        else if ("AChar" == enumerator.Name)
        { this.aChar = (char)enumerator.Value; }

        else if ("ACharArray" == enumerator.Name)
        { this.aCharArray = (char[])enumerator.Value; }

        else if ("ACharNullable" == enumerator.Name)
        { this.aCharNullable = (char?)enumerator.Value; }

        else if ("ALong" == enumerator.Name)
        { this.aLong = (Int64)enumerator.Value; }

        else if ("ALongArray" == enumerator.Name)
        { this.aLongArray = (Int64[])enumerator.Value; }

        else if ("ALongNullable" == enumerator.Name)
        { this.aLongNullable = (Int64?)enumerator.Value; }

        else if ("ADto" == enumerator.Name)
        { this.aDto = (MsPeakBase)enumerator.Value; }

        else if ("ADtoArray" == enumerator.Name)
        { this.aDtoArray = (MsPeakBase[])enumerator.Value; }

        else if ("AString" == enumerator.Name)
        { this.aString = (string)enumerator.Value; }

        else if ("AStringArray" == enumerator.Name)
        { this.aStringArray = (string[])enumerator.Value; }

        else if ("AGuid" == enumerator.Name)
        { this.aGuid = (Guid)enumerator.Value; }

        else if ("AGuidArray" == enumerator.Name)
        { this.aGuidArray = (Guid[])enumerator.Value; }

        else if ("AnEnum" == enumerator.Name)
        { this.anEnum = (Guid[])enumerator.Value; }

      }
    }

    /// <summary>
    /// Demands the serialization-formatter permission from callers before object data can be
    /// extracted; because the method is virtual, a derived type can override it to add entries.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (info == null) throw new ArgumentNullException("info");
      // These keys are the exact names the deserializing constructor matches on; renaming one side
      // without the other makes that value come back as its default.
      info.AddValue("AByte", this.aByte);
      info.AddValue("AByteArray", this.aByteArray);
      // A nullable with no value is boxed as null and stored as a null entry; one with a value is
      // boxed as its underlying byte, which the (byte?) cast on read accepts.
      info.AddValue("AByteNullable", this.aByteNullable);
      info.AddValue("AShort", this.aShort);
      info.AddValue("AShortArray", this.aShortArray);
      info.AddValue("AShortNullable", this.aShortNullable);
      info.AddValue("AnInteger", this.anInteger);
      info.AddValue("AnIntegerArray", this.anIntegerArray);
      info.AddValue("AnIntegerNullable", this.anIntegerNullable);
      info.AddValue("AFloat", this.aFloat);
      info.AddValue("AFloatArray", this.aFloatArray);
      info.AddValue("AFloatNullable", this.aFloatNullable);
      info.AddValue("ADouble", this.aDouble);
      info.AddValue("ADoubleArray", this.aDoubleArray);
      info.AddValue("ADoubleNullable", this.aDoubleNullable);
      info.AddValue("ABoolean", this.aBoolean);
      info.AddValue("ABooleanArray", this.aBooleanArray);
      info.AddValue("BooleanNullable", this.booleanNullable);
      info.AddValue("AChar", this.aChar);
      info.AddValue("ACharArray", this.aCharArray);
      info.AddValue("ACharNullable", this.aCharNullable);
      info.AddValue("ALong", this.aLong);
      info.AddValue("ALongArray", this.aLongArray);
      info.AddValue("ALongNullable", this.aLongNullable);
      // Reference-type fields, including all arrays, are added as references; a null field is
      // stored as a null entry and reads back as null.
      info.AddValue("ADto", this.aDto);
      info.AddValue("ADtoArray", this.aDtoArray);
      info.AddValue("AString", this.aString);
      info.AddValue("AStringArray", this.aStringArray);
      info.AddValue("AGuid", this.aGuid);
      info.AddValue("AGuidArray", this.aGuidArray);
      info.AddValue("AnEnum", this.anEnum);
    }

    /// <summary>
    /// Leaves every field at its default; DtoAllSupportedTypesTestFactory calls this overload when
    /// no SerializationInfo is supplied.
    /// </summary>
    public DtoAllSupportedTypesTest()
    {
    }

    /// <summary>
    /// Sets only the 23 non-nullable fields, so the eight nullable fields stay null. Array and
    /// object arguments are stored as given, not copied, so later changes made through the caller's
    /// reference show up in this instance.
    /// </summary>
    public DtoAllSupportedTypesTest(byte aByte, byte[] aByteArray, short aShort, short[] aShortArray, int anInteger, int[] anIntegerArray, float aFloat, float[] aFloatArray, double aDouble, double[] aDoubleArray, Boolean aBoolean, Boolean[] aBooleanArray, char aChar, char[] aCharArray, long aLong, long[] aLongArray, MsPeakBase aDto, MsPeakBase[] aDtoArray, string aString, string[] aStringArray, Guid aGuid, Guid[] aGuidArray, Guid[] anEnum)
    {
      this.aByte = aByte;
      this.aByteArray = aByteArray;
      this.aShort = aShort;
      this.aShortArray = aShortArray;
      this.anInteger = anInteger;
      this.anIntegerArray = anIntegerArray;
      this.aFloat = aFloat;
      this.aFloatArray = aFloatArray;
      this.aDouble = aDouble;
      this.aDoubleArray = aDoubleArray;
      this.aBoolean = aBoolean;
      this.aBooleanArray = aBooleanArray;
      this.aChar = aChar;
      this.aCharArray = aCharArray;
      this.aLong = aLong;
      this.aLongArray = aLongArray;
      this.aDto = aDto;
      this.aDtoArray = aDtoArray;
      this.aString = aString;
      this.aStringArray = aStringArray;
      this.aGuid = aGuid;
      this.aGuidArray = aGuidArray;
      this.anEnum = anEnum;
    }

    /// <summary>
    /// Works like the 23-argument overload but also takes each nullable value right after its
    /// array, so it covers all 31 fields.
    /// </summary>
    public DtoAllSupportedTypesTest(byte aByte, byte[] aByteArray, byte? aByteNullable, short aShort, short[] aShortArray, short? aShortNullable, int anInteger, int[] anIntegerArray, int? anIntegerNullable, float aFloat, float[] aFloatArray, float? aFloatNullable, double aDouble, double[] aDoubleArray, double? aDoubleNullable, Boolean aBoolean, Boolean[] aBooleanArray, Boolean? booleanNullable, char aChar, char[] aCharArray, char? aCharNullable, long aLong, long[] aLongArray, long? aLongNullable, MsPeakBase aDto, MsPeakBase[] aDtoArray, string aString, string[] aStringArray, Guid aGuid, Guid[] aGuidArray, Guid[] anEnum)
    {
      this.aByte = aByte;
      this.aByteArray = aByteArray;
      this.aByteNullable = aByteNullable;
      this.aShort = aShort;
      this.aShortArray = aShortArray;
      this.aShortNullable = aShortNullable;
      this.anInteger = anInteger;
      this.anIntegerArray = anIntegerArray;
      this.anIntegerNullable = anIntegerNullable;
      this.aFloat = aFloat;
      this.aFloatArray = aFloatArray;
      this.aFloatNullable = aFloatNullable;
      this.aDouble = aDouble;
      this.aDoubleArray = aDoubleArray;
      this.aDoubleNullable = aDoubleNullable;
      this.aBoolean = aBoolean;
      this.aBooleanArray = aBooleanArray;
      this.booleanNullable = booleanNullable;
      this.aChar = aChar;
      this.aCharArray = aCharArray;
      this.aCharNullable = aCharNullable;
      this.aLong = aLong;
      this.aLongArray = aLongArray;
      this.aLongNullable = aLongNullable;
      this.aDto = aDto;
      this.aDtoArray = aDtoArray;
      this.aString = aString;
      this.aStringArray = aStringArray;
      this.aGuid = aGuid;
      this.aGuidArray = aGuidArray;
      this.anEnum = anEnum;
    }

    /// <summary>
    /// Each property reads or writes its field directly with no checks; array getters return the
    /// stored array itself, so callers can change its elements in place.
    /// </summary>
    public byte AByte { get { return this.aByte; } set { this.aByte = value; } }
    public byte[] AByteArray { get { return this.aByteArray; } set { this.aByteArray = value; } }

    public byte? AByteNullable { get { return this.aByteNullable; } set { this.aByteNullable = value; } }


    public short AShort { get { return this.aShort; } set { this.aShort = value; } }

    public short[] AShortArray { get { return this.aShortArray; } set { this.aShortArray = value; } }
    public short? AShortNullable { get { return this.aShortNullable; } set { this.aShortNullable = value; } }

    public int AnInteger { get { return this.anInteger; } set { this.anInteger = value; } }

    public int[] AnIntegerArray { get { return this.anIntegerArray; } set { this.anIntegerArray = value; } }

    public int? AnIntegerNullable { get { return this.anIntegerNullable; } set { this.anIntegerNullable = value; } }


    public float AFloat { get { return this.aFloat; } set { this.aFloat = value; } }

    public float[] AFloatArray { get { return this.aFloatArray; } set { this.aFloatArray = value; } }

    public float? AFloatNullable { get { return this.aFloatNullable; } set { this.aFloatNullable = value; } }

    public double ADouble { get { return this.aDouble; } set { this.aDouble = value; } }

    public double[] ADoubleArray { get { return this.aDoubleArray; } set { this.aDoubleArray = value; } }

    public double? ADoubleNullable { get { return this.aDoubleNullable; } set { this.aDoubleNullable = value; } }


    public Boolean ABoolean { get { return this.aBoolean; } set { this.aBoolean = value; } }

    public Boolean[] ABooleanArray { get { return this.aBooleanArray; } set { this.aBooleanArray = value; } }

    /// <summary>
    /// This property name has no leading A, which matches its serialization key.
    /// </summary>
    public Boolean? BooleanNullable { get { return this.booleanNullable; } set { this.booleanNullable = value; } }

    public char AChar { get { return this.aChar; } set { this.aChar = value; } }

    public char[] ACharArray { get { return this.aCharArray; } set { this.aCharArray = value; } }

    public char? ACharNullable { get { return this.aCharNullable; } set { this.aCharNullable = value; } }


    public long ALong { get { return this.aLong; } set { this.aLong = value; } }

    public long[] ALongArray { get { return this.aLongArray; } set { this.aLongArray = value; } }
    public long? ALongNullable { get { return this.aLongNullable; } set { this.aLongNullable = value; } }


    public MsPeakBase ADto { get { return this.aDto; } set { this.aDto = value; } }

    public MsPeakBase[] ADtoArray { get { return this.aDtoArray; } set { this.aDtoArray = value; } }

    public string AString { get { return this.aString; } set { this.aString = value; } }

    public string[] AStringArray { get { return this.aStringArray; } set { this.aStringArray = value; } }

    public Guid AGuid { get { return this.aGuid; } set { this.aGuid = value; } }

    public Guid[] AGuidArray { get { return this.aGuidArray; } set { this.aGuidArray = value; } }

    public Guid[] AnEnum { get { return this.anEnum; } set { this.anEnum = value; } }
  }
}
