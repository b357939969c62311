/*
 * Writes a DTO graph in the binary form DtoDeserializer reads: a four-byte cookie and a compressed
 * version, then the root DTO's tag and type GUID, then its members. Each DTO's members come from
 * its own GetObjectData and are written as a count followed by name and value pairs. Values are
 * tagged with MapTypeId ids and recurse through SerializeObject into nested DTOs, arrays and
 * primitives. Member names are interned in the one MapTypeId passed through every call, so the
 * mapper must be fresh for each stream.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;

namespace BellaVia.DataManagement.Formatter
{
    internal static class DtoSerializer
    {
        /// <summary>
        /// A shared converter and a default StreamingContext, since GetObjectData is called with no
        /// real context.
        /// </summary>
        private static readonly IFormatterConverter m_FormatConverter = new FormatterConverter();
        private static readonly StreamingContext m_StreamingContext;

        public static void SerializeDto(ISerializable toSerialize, BellaViaBinaryWriter writer, MapTypeId mapper)
        {
            writer.Write(SerializerVersion.SerializerCookie);
            writer.WriteCompressInt32(SerializerVersion.Version);
            
            SerializeDtoInternal(toSerialize, writer, mapper);
        }

        /// <summary>
        /// Writes tag 1 and the type's GUID before the members; SerializeDtoType throws for
        /// anything not derived from DtoBase.
        /// </summary>
        private static void SerializeDtoInternal(ISerializable toSerialize, BellaViaBinaryWriter writer, MapTypeId mapper)
        {
            var typeOfObjectToSerialize = toSerialize.GetType();

            SerializeDtoType(writer, typeOfObjectToSerialize, mapper);
            SerializeDtoInternalNoGuid(toSerialize, writer, mapper, typeOfObjectToSerialize);
        }
        /// <summary>
        /// Used for the elements of an optimized DTO array, whose tag and GUID were written once in
        /// the array header.
        /// </summary>
        private static void SerializeDtoNoTypeId(ISerializable toSerialize, BellaViaBinaryWriter writer, MapTypeId mapper)
        {
            var typeOfObjectToSerialize = toSerialize.GetType();
            SerializeDtoInternalNoGuid(toSerialize, writer, mapper, typeOfObjectToSerialize);
        }

        /// <summary>
        /// The count goes first so the reader knows how many pairs to read. Pairs follow in the
        /// order GetObjectData added them, and every value is tagged.
        /// </summary>
        private static void SerializeDtoInternalNoGuid(ISerializable toSerialize, BellaViaBinaryWriter writer, MapTypeId mapper, Type type)
        {
            var serializationInfo = new SerializationInfo(type, m_FormatConverter);
            toSerialize.GetObjectData(serializationInfo, m_StreamingContext);
            writer.WriteCompressInt32(serializationInfo.MemberCount);

            var memberEnumerator = serializationInfo.GetEnumerator();

            while (memberEnumerator.MoveNext())
            {
                var current = memberEnumerator.Current;
                SerializeDtoMemberName(current.Name, writer, mapper);
                SerializeObject(current.Value, writer, mapper, true);
            }
        }

        private static void SerializeDtoType(BellaViaBinaryWriter writer, Type type, MapTypeId mapper)
        {
            if (TypeHelper.DtoBaseType.IsAssignableFrom(type))
            {
                var typeId = mapper.GetTypeIdForType(type);
                
                writer.WriteCompressInt32(typeId);
                // The type's GUID is what the reader hands to the factory to pick the concrete
                // type, so it must stay stable for stored data to load.
                SerializeTypeGuid(writer, type, mapper);

                return;
            }

            throw new InvalidOperationException(string.Format("Type {0} is not a DTO", type.Name));
        }

        private static void SerializeTypeGuid(BellaViaBinaryWriter writer, Type type, MapTypeId mapper)
        {
            var dtoGuidId = type.GUID;
            SerializeGuid(writer, mapper, dtoGuidId);
        }
        private static void SerializeGuid(BellaViaBinaryWriter writer, MapTypeId mapper, Guid typeGuid)
        {
            var guidAsBytes = typeGuid.ToByteArray();
            writer.Write(guidAsBytes);
        }
        /// <summary>
        /// writeTypeId is false only for elements of optimized arrays, which the reader reads
        /// without tags. Null is written as tag 0 even then, but CanOptimize refuses any array
        /// containing null, so that path does not reach it. Arrays are checked first, DTOs need
        /// both DtoBase and ISerializable, and anything else must be a simple type.
        /// </summary>
        private static void SerializeObject(object toSerialize, BellaViaBinaryWriter writer, MapTypeId mapper, bool writeTypeId)
        {
            if (null == toSerialize)
            {
                writer.WriteCompressInt32(mapper.TypeIdForNull);
                return;
            }

            var typeOfObjectToSerialize = toSerialize.GetType();
            
            if (typeOfObjectToSerialize.IsArray)
            {
                var arrayToSerialize = toSerialize as Array;
                SerializeArray(arrayToSerialize, writer, mapper, writeTypeId);
                return;
            }

            if (TypeHelper.DtoBaseType.IsAssignableFrom(typeOfObjectToSerialize) &&
                TypeHelper.SerializableType.IsAssignableFrom(typeOfObjectToSerialize))
            {
                var dtoToSerialize = toSerialize as ISerializable;

                if (writeTypeId)
                {
                    SerializeDtoInternal(dtoToSerialize, writer, mapper);
                }
                else
                {
                    SerializeDtoNoTypeId(dtoToSerialize, writer, mapper);
                }

                return;
            }


            if (TypeHelper.IsSimpleType(typeOfObjectToSerialize))
            {
                SerializeSimpleType(toSerialize, writer, mapper, writeTypeId);
                return;
            }
            
            throw new InvalidOperationException(string.Format("Type {0} is not supported",typeOfObjectToSerialize.Name));
        }

        /// <summary>
        /// Array layout: the array tag (3 when optimizable, otherwise the array id from
        /// GetTypeIdForType), the element type id, the element GUID for DTO elements, the length,
        /// then either one raw byte block or the elements. For example, string[] {"a", null} is not
        /// optimizable because of the null, so each element is tagged and the null is written as 0.
        /// {"a", "b"} gets tag 3 and untagged strings.
        /// </summary>
        private static void SerializeArray(Array array, BellaViaBinaryWriter writer, MapTypeId mapper, bool writeTypeId)
        {
            // A false writeTypeId means this array is itself an element of an optimized array, and
            // that combination is refused.
            if (!writeTypeId)
            {
                throw new InvalidOperationException(string.Format("Nested optimized arrays are not supported"));
            }

            var type = array.GetType();
            var elementType = type.GetElementType();

            if (elementType.IsArray)
            {
                throw new InvalidOperationException(string.Format("Nested arrays are not supported"));
            }

            var canOptimze = CanOptimize(array, elementType);
            
            var typeId = canOptimze ? mapper.TypeIdForOptimizedArray : mapper.GetTypeIdForType(type); 
            var typeOfElementId = mapper.GetTypeIdForType(elementType);

            writer.WriteCompressInt32(typeId);
            writer.WriteCompressInt32(typeOfElementId);

            if (mapper.TypeIdIsDto(typeOfElementId))
            {
                SerializeTypeGuid(writer, elementType, mapper);
            }

            writer.WriteCompressInt32(array.Length);

            // Raw-block element types skip the per-element loop whatever canOptimze is; the reader
            // checks the same condition first.
            if (TypeHelper.IsArrayOptimizeType(elementType))
            {
                SerializeArrayOptimized(array, writer, typeOfElementId, mapper);
                return;
            }

            foreach (var arrayElement in array)
            {
                SerializeObject(arrayElement, writer, mapper, !canOptimze);
            }
        }
        /// <summary>
        /// The bytes are written with no length prefix, because the reader derives the size from
        /// the element count times the element size, e.g. a double[2] gives 16 bytes. Byte arrays
        /// go out directly; other types are first copied into a byte buffer with BlockCopy.
        /// </summary>
        private static void SerializeArrayOptimized(Array array, BellaViaBinaryWriter writer, int elementTypeId, MapTypeId mapper)
        {
            if (mapper.TypeIdIsByte(elementTypeId))
            {
                var data = (byte[])array;
                writer.Write(data);
            }
            else
            {
                var length = Buffer.ByteLength(array);
                var data = new byte[length];

                Buffer.BlockCopy(array, 0, data, 0, length);
                writer.Write(data);
            }
        }
        /// <summary>
        /// An array may drop per-element tags only if every element is non-null and of exactly the
        /// declared element type. The reader builds every untagged element as that type, and for
        /// DTOs from the one header GUID, so a base-DTO array holding a derived instance keeps its
        /// tags. Raw-block types qualify at once, and an empty array also returns true.
        /// </summary>
        private static bool CanOptimize(Array array, Type arrayElementType)
        {
            if (TypeHelper.IsArrayOptimizeType(arrayElementType))
            {
                return true;
            }

            foreach (var arrayElement in array)
            {
                if (null == arrayElement || (arrayElement.GetType() != arrayElementType))
                {
                    return false;
                }
            }

            return true;
            
        }    
        /// <summary>
        /// The id is looked up once up front. Each branch writes it only when writeTypeId is set,
        /// then writes the value in BinaryWriter's native form: fixed-width numbers, a
        /// length-prefixed string, or 16 GUID bytes.
        /// </summary>
        private static void SerializeSimpleType(object toSerialize, BellaViaBinaryWriter writer, MapTypeId mapper, bool writeTypeId)
        {
            var type = toSerialize.GetType();
            var typeId = mapper.GetTypeIdForType(type);

            if (TypeHelper.Int8Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((sbyte)toSerialize);
                return;
            }

            if (TypeHelper.UInt8Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((byte)toSerialize);
                return;
            }

            if (TypeHelper.Int16Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((Int16)toSerialize);
                return;
            }

            if (TypeHelper.UInt16Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((UInt16)toSerialize);
                return;
            }

            if (TypeHelper.Int32Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((Int32)toSerialize);
                return;
            }
            if (TypeHelper.UInt32Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((UInt32)toSerialize);
                return;
            }
            if(TypeHelper.Int64Type == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((Int64)toSerialize);
                return;
            }

            if (TypeHelper.FloatType == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((float)toSerialize);
                return;
            }
            if (TypeHelper.DoubleType == type)
            {

                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((double)toSerialize);
                return;
            }

            if (TypeHelper.StringType == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((string)toSerialize);
                return;
            }
            if (TypeHelper.CharType == type)
            {

                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((char)toSerialize);
                return;
            }
            if (TypeHelper.BooleanType == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                writer.Write((bool)toSerialize);
                return;
            }
            if (TypeHelper.GuidType == type)
            {
                if (writeTypeId)
                {
                    writer.WriteCompressInt32(typeId);
                }

                SerializeGuid(writer, mapper, (Guid) toSerialize);
                return;
            } 

            throw new InvalidOperationException(string.Format("Type {0} not supported", type.Name));
        }

        /// <summary>
        /// The first use of a name gets a negative id from the mapper and is followed by the string
        /// itself; later uses write only the positive id. For example, "Name" becomes -1 plus
        /// "Name", then 1 for every later DTO in the stream.
        /// </summary>
        public static void SerializeDtoMemberName(string name, BellaViaBinaryWriter writer, MapTypeId mapper)
        {
            var id = mapper.GetIdForName(name);

            if (mapper.IdMarksNewId(id))
            {
                writer.WriteCompressInt32(id);
                writer.Write(name);
                return;
            }

            writer.WriteCompressInt32(id);
        }
    }
}
