/*
 * Classifies runtime types for the formatter by comparing them with Type objects cached once in
 * static fields. IsSimpleType accepts thirteen primitive-like types. IsArrayOptimizeType accepts
 * ten of them, leaving out Char, String and Guid. Enums are checked separately by IsEnumType.
 */
using System;
using System.Runtime.Serialization;

namespace BellaVia.DataManagement.Formatter {
  internal class TypeHelper {
    private static readonly Type m_DtoBaseType    = typeof(BellaVia.Data.Transfer.DtoBase);
    private static readonly Type m_SerializableType = typeof(ISerializable);
    private static readonly Type m_Int8Type  = typeof(SByte);
    private static readonly Type m_UInt8Type = typeof(Byte);
    private static readonly Type m_Int16Type = typeof(Int16);
    private static readonly Type m_UInt16Type = typeof(UInt16);
    private static readonly Type m_Int32Type = typeof(Int32);
    private static readonly Type m_UInt32Type = typeof(UInt32);
    private static readonly Type m_Int64Type = typeof(Int64);
    private static readonly Type m_FloatType   = typeof(Single);
    private static readonly Type m_DoubleType  = typeof(Double);
    private static readonly Type m_StringType  = typeof(String);
    private static readonly Type m_CharType    = typeof(Char);
    private static readonly Type m_BooleanType = typeof(Boolean);
    private static readonly Type m_GuidType = typeof(Guid);

    /// <summary>
    /// Uses reference equality on Type objects, so only exact types match. For example, typeof(int)
    /// gives true, while typeof(int?), typeof(ulong) and any enum type give false. A null t gives
    /// false.
    /// </summary>
    public static bool IsSimpleType(Type t) {
      if ((m_Int8Type == t)
        ||(m_UInt8Type == t)
        ||(m_Int16Type == t)
        ||(m_UInt16Type == t)
        ||(m_Int32Type == t)
        ||(m_UInt32Type == t)
        ||(m_Int64Type == t)
        ||(m_FloatType == t)
        ||(m_DoubleType == t)
        ||(m_BooleanType == t)
        ||(m_CharType == t)
        ||(m_StringType == t)
        ||(m_GuidType == t)) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Matches IsSimpleType except for Char, String and Guid. For example, typeof(char) gives false
    /// here but true in IsSimpleType. A null t gives false.
    /// </summary>
    public static bool IsArrayOptimizeType(Type t) {
      if ((m_Int8Type == t)
        || (m_UInt8Type == t)
        || (m_Int16Type == t)
        || (m_UInt16Type == t)
        || (m_Int32Type == t)
        || (m_UInt32Type == t)
        || (m_Int64Type == t)
        || (m_FloatType == t)
        || (m_DoubleType == t)
        || (m_BooleanType == t)) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Unlike the two checks above, a null t throws NullReferenceException here instead of
    /// returning false.
    /// </summary>
    public static bool IsEnumType(Type t) {
      return t.IsEnum;
    }
    public static Type DtoBaseType  { 
      get { return m_DtoBaseType; }
    }
    public static Type SerializableType {
      get { return m_SerializableType; }
    }
    public static Type Int8Type { 
      get { return m_Int8Type; }
    }
    public static Type UInt8Type {
      get { return m_UInt8Type; }
    }
    public static Type Int16Type {
      get { return m_Int16Type; }
    }
    public static Type UInt16Type {
      get { return m_UInt16Type; }
    }
    public static Type Int32Type {
      get { return m_Int32Type; }
    }
    public static Type UInt32Type {
      get { return m_UInt32Type; }
    }
    public static Type Int64Type {
      get { return m_Int64Type; }
    }
    public static Type FloatType {
      get { return m_FloatType; }
    }
    public static Type DoubleType {
      get { return m_DoubleType; }
    }
    public static Type BooleanType {
      get { return m_BooleanType; }
    }
    public static Type CharType {
      get { return m_CharType; }
    }
    public static Type StringType {
      get { return m_StringType; }
    }
    public static Type GuidType {
      get {return m_GuidType;}
    }
  }
}
