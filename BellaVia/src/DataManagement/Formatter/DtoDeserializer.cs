/*
 * Rebuilds a DTO graph from the bytes DtoSerializer writes, using one reader and one MapTypeId for
 * the whole stream. DeserializeDto checks the cookie, the version and the root DTO's tag and GUID.
 * DeserializeDtoInternal reads a member count and, for each member, a name and a tagged value,
 * recursing through DeserializeNext into nested DTOs, arrays and primitives. Each DTO's members go
 * into a SerializationInfo that is handed with its GUID to the factory, so reads must mirror the
 * writer's order exactly.
 */
using System;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;

namespace BellaVia.DataManagement.Formatter
{
	internal static class DtoDeserializer
	{
		public static object DeserializeDto(BellaViaBinaryReader reader, MapTypeId mapper,
			IDtoFactory factory
			)
		{
			// The cookie is a plain four-byte Int32, unlike the 7-bit encoded values that follow
			// it.
			var cookie = reader.ReadInt32();

			if (SerializerVersion.SerializerCookie != cookie)
			{
				throw new InvalidOperationException(
					string.Format("Unknown serializer cookie {0} detected, expecting {1}", cookie, SerializerVersion.SerializerCookie));
			}

			var version = reader.ReadCompressedInt32();

			if (SerializerVersion.Version != version)
			{
				throw new InvalidOperationException(
					string.Format("Unsupported serializer version {0} detected, expecting version {1}", version, SerializerVersion.Version));
			}

			// The root must carry the DTO tag (1); any other kind of root fails VerifyDtoTypeId.
			var dtoTypeId = reader.ReadCompressedInt32();
			mapper.VerifyDtoTypeId(dtoTypeId);
			var dtoTypeGuid = DeserializeGuid(reader, mapper);
			return DeserializeDtoInternal(reader, dtoTypeGuid, mapper, factory);

		}
		/// <summary>
		/// Reads a DTO body whose tag and GUID the caller has already consumed. The info is typed
		/// as DtoBase, so the factory chooses the concrete type by GUID alone. Zero members still
		/// yields a factory call with an empty info.
		/// </summary>
		private static object DeserializeDtoInternal(BellaViaBinaryReader reader, Guid dtoTypeGuid, MapTypeId mapper, IDtoFactory factory)
		{
			var numberOfMembers = reader.ReadCompressedInt32();

			var converter = new FormatterConverter();
			var info = new SerializationInfo(typeof(DtoBase), converter);

			for (var i = 0; i < numberOfMembers; i++)
			{
				var memberName = DeserializeDtoMemberName(reader, mapper);
				var objectDeserialized = DeserializeNext(reader, mapper, factory);
				info.AddValue(memberName, objectDeserialized);
			}

			var dto = factory.Create(dtoTypeGuid, info);
				
			return dto;
		}
		/// <summary>
		/// readTypeId is true for tag 2, where each element carries its own tag, and false for tag
		/// 3, where all elements are of the element type and untagged. After the tag come the
		/// element type id, a GUID only for DTO elements, and then the length.
		/// </summary>
		private static object DeserializeArray(BellaViaBinaryReader reader, MapTypeId mapper, IDtoFactory factory, bool readTypeId)
		{
			var dtoTypeId = reader.ReadCompressedInt32();
			var dtoTypeOfArrayGuid = Guid.Empty;

			if (mapper.TypeIdIsDto(dtoTypeId))
			{
				dtoTypeOfArrayGuid = DeserializeGuid(reader, mapper);
			}

			var dtoArraylength = reader.ReadCompressedInt32();
			// For DTO elements the factory builds an instance from the GUID just to learn its
			// Type; other ids ignore the empty GUID.
			var typeOfDeserializedArrayElement = mapper.GetTypeForTypeId(dtoTypeId, dtoTypeOfArrayGuid, factory);
			var deserializedArray = Array.CreateInstance(typeOfDeserializedArrayElement, dtoArraylength);

			// Raw-block element types are read as one block whatever readTypeId is, mirroring the
			// same check in SerializeArray.
			if (TypeHelper.IsArrayOptimizeType(typeOfDeserializedArrayElement))
			{
                DeserializeArrayOptimized(ref deserializedArray, reader, mapper, dtoTypeId);

                return deserializedArray;
			}

			for (var i = 0; i < dtoArraylength; i++)
			{
				object deserialized = null;

				if (readTypeId)
				{
					deserialized = DeserializeNext(reader, mapper, factory);
				}
				else if (mapper.TypeIdIsDto(dtoTypeId))
				{
					// Untagged DTO elements all reuse the array's GUID, matching the writer's rule
					// that each such element has exactly the element type.
					deserialized = DeserializeDtoInternal(reader, dtoTypeOfArrayGuid, mapper, factory);
				}
				else if (TypeHelper.IsSimpleType(typeOfDeserializedArrayElement))
				{
					deserialized = DeserializeSimpleType(dtoTypeId, reader, mapper, factory);
				}
				else
				{
					throw new InvalidOperationException(string.Format("Type {0} not supported, expecting simple type", typeOfDeserializedArrayElement.Name));
				}
				deserializedArray.SetValue(deserialized, i);
			}

			return deserializedArray;
		}
        /// <summary>
        /// The block size is the length times the element size, e.g. an int[3] gives 12 bytes. Byte
        /// arrays are replaced by the buffer that ReadBytes returns, hence the ref parameter; other
        /// types are filled by BlockCopy from a temporary buffer.
        /// </summary>
        private static void DeserializeArrayOptimized(ref Array destinationArray, BellaViaBinaryReader reader, MapTypeId mapper, int elementTypeId)
        {
            var length = Buffer.ByteLength(destinationArray);

            if (mapper.TypeIdIsByte(elementTypeId))
            {
                destinationArray = reader.ReadBytes(length);
            }
            else
            {
                var data = reader.ReadBytes(length);
                Buffer.BlockCopy(data, 0, destinationArray, 0, length);
            }
        }
		/// <summary>
		/// A negative id marks a name's first appearance: its absolute value and the following
		/// string are registered, so later positive ids resolve. For example, -1 is followed by
		/// "Name", and after that 1 alone stands for it.
		/// </summary>
		private static string DeserializeDtoMemberName(BellaViaBinaryReader reader, MapTypeId mapper)
		{
			var nameId = reader.ReadCompressedInt32();

			if (mapper.IdMarksNewId(nameId))
			{
				nameId = mapper.MakeNormalId(nameId);
				var name = reader.ReadString();
				mapper.SetIdForName(nameId, name);
			}

			var deserialized = mapper.GetNameForId(nameId);

			return deserialized;
		}

		private static Guid DeserializeGuid(BellaViaBinaryReader reader, MapTypeId mapper)
		{
			var guids = reader.ReadBytes(16);
			var dtoGuid = new Guid(guids);

			return dtoGuid;
		}

		/// <summary>
		/// Tag 0 is null, 1 is a DTO followed by its GUID, 2 is a self-tagged array and 3 is an
		/// optimized array; any other id is read as a primitive and fails in GetTypeForTypeId if
		/// unknown.
		/// </summary>
		private static object DeserializeNext(BellaViaBinaryReader reader, MapTypeId mapper, IDtoFactory factory)
		{
			var nextTypeId = reader.ReadCompressedInt32();

			if (mapper.TypeIdIsNull(nextTypeId))
			{
				return null;
			}

			if (mapper.TypeIdIsDto(nextTypeId))
			{
				var nextDtoGuid = DeserializeGuid(reader, mapper);
				
				return DeserializeDtoInternal(reader, nextDtoGuid, mapper, factory);
			}

			if (mapper.TypeIdIsArray(nextTypeId))
			{
				return DeserializeArray(reader, mapper, factory, true);
			}

            if (mapper.TypeIdIsOptimizedArray(nextTypeId))
            {
                return DeserializeArray(reader, mapper, factory, false);
            }

			return DeserializeSimpleType(nextTypeId, reader, mapper, factory);		
		}

		/// <summary>
		/// Reads the value in BinaryReader's native form (fixed-width numbers, a length-prefixed
		/// string, 16 bytes for a Guid) and returns it boxed; the branches must match
		/// SerializeSimpleType.
		/// </summary>
		private static object DeserializeSimpleType(int typeId, BellaViaBinaryReader reader, MapTypeId mapper,
			IDtoFactory factory)
		{
			var type = mapper.GetTypeForTypeId(typeId, Guid.Empty, factory);

			if (TypeHelper.Int8Type == type)
			{
				var deserialized = reader.ReadSByte();
				return deserialized;
			}

			if (TypeHelper.UInt8Type == type)
			{
				var deserialized = reader.ReadByte();
				return deserialized;
			}

			if (TypeHelper.Int16Type == type)
			{
				var deserialized = reader.ReadInt16();
				return deserialized;
			}

			if (TypeHelper.UInt16Type == type)
			{
				var deserialized = reader.ReadUInt16();
				return deserialized;
			}

			if (TypeHelper.Int32Type == type)
			{
				var deserialized = reader.ReadInt32();
				return deserialized;
			}

			if (TypeHelper.UInt32Type == type)
			{
				var deserialized = reader.ReadUInt32();
				return deserialized;
			}

			if (TypeHelper.Int64Type == type)
			{
				var deserialized = reader.ReadInt64();
				return deserialized;

			}

			if (TypeHelper.FloatType == type)
			{
				var deserialized = reader.ReadSingle();
				return deserialized;
			}

			if (TypeHelper.DoubleType == type)
			{
				var deserialized = reader.ReadDouble();
				return deserialized;
			}

			if (TypeHelper.BooleanType == type)
			{
				var deserialized = reader.ReadBoolean();
				return deserialized;
			}

			if (TypeHelper.CharType == type)
			{
				var deserialized = reader.ReadChar();
				return deserialized;
			}

			if (TypeHelper.StringType == type)
			{
				var deserialized = reader.ReadString();
				return deserialized;
			}

			if (TypeHelper.GuidType == type)
			{
				var deserializedGuid = DeserializeGuid(reader, mapper);
				return deserializedGuid;
			}

			throw new InvalidOperationException(string.Format("Type {0} not supported", type.Name));
		}

	}
}
