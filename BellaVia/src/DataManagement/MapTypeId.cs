/*
 * Assigns the integers used as value tags and member name ids in the binary DTO stream, and
 * translates them back. Fixed ids cover null (0), DTOs (1), arrays (2), optimized arrays (3) and
 * thirteen primitive types (31 to 43). Name ids are handed out in first-use order, so the writer
 * and the reader each need their own instance and must meet names in the same sequence.
 */
using System;
using System.Collections.Generic;

using BellaVia.Data.Transfer;
using BellaVia.DataManagement.Formatter;

namespace BellaVia.DataManagement
{
    internal class MapTypeId
    {
        public enum MapType
        {
            DtoBasedType,
            Array,
            PrimitiveType
        };

        /// <summary>
        /// The last name id issued by GetIdForName; it starts at 0, so the first name gets 1.
        /// SetIdForName on the reading side does not advance it.
        /// </summary>
        private int m_LastNameIdentifier;
        private const int c_TypeIdForNull = 0;
        private const int c_TypeIdForDtoTypes = 1;
        private const int c_TypeIdForArray = 2;
        private const int c_TypeIdForOptimizedArray = 3;
        private const int c_TypeIdMaxPredefined = 30;

        private readonly Dictionary<Type, int> m_MapPrimitiveTypes = new Dictionary<Type, int>();
        private readonly Dictionary<int, string> m_MapIdName = new Dictionary<int, string>();
        private readonly Dictionary<string, int> m_MapNameId = new Dictionary<string, int>();
        
        public MapTypeId()
        {
            // --> cannot extract the "primitve types" based on the "TypeHelper.SimpleTypeNames" since the
            // serialization is depending on id. By looping over the array danger to break the compatibility is given
            // since simple change of the array sequence might mess up all data.
            //      the "maximum" id in use is 30, so other types might be added by replacing the "id" of a given type by
            // a simple unused one..

            int i = c_TypeIdMaxPredefined;

            // Ids count up from 30: Double 31, Float 32, Int8 33, UInt8 34 and so on up to Guid
            // 43. These numbers are written into stored data.
            m_MapPrimitiveTypes.Add(TypeHelper.DoubleType, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.FloatType, ++i); 
            
            m_MapPrimitiveTypes.Add(TypeHelper.Int8Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.UInt8Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.Int16Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.UInt16Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.Int32Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.UInt32Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.Int64Type, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.BooleanType, ++i);

            m_MapPrimitiveTypes.Add(TypeHelper.CharType, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.StringType, ++i);
            m_MapPrimitiveTypes.Add(TypeHelper.GuidType, ++i);
        }

        public int TypeIdForNull
        {
            get { return c_TypeIdForNull; }
        }
        public bool TypeIdIsNull(int id)
        {
            return (c_TypeIdForNull == id);
        }

        /// <summary>
        /// Simple types are checked first, then DTOs, then arrays. All DTO types share id 1 and all
        /// arrays share id 2, with the concrete type carried separately by GUID or element id.
        /// </summary>
        public int GetTypeIdForType(Type type)
        {
            if (TypeHelper.IsSimpleType(type))
            {                
                return m_MapPrimitiveTypes[type];
            }

            if (TypeHelper.DtoBaseType.IsAssignableFrom(type))
            {
                return c_TypeIdForDtoTypes;
            }

            if (type.IsArray)
            {
                return c_TypeIdForArray;
            }
            
            throw new InvalidOperationException(string.Format("Cannot get simple id for type {0}", type.Name));
        }
        public Type GetTypeForTypeId(int typeId, Guid dtoGuid, IDtoFactory factory)
        {

            // 1 is the DTO id; the factory builds an instance from the GUID only so that its
            // runtime Type can be returned.
            if (1 == typeId)
            {
                var dto = factory.Create(dtoGuid);
                return dto.GetType();
            }

            // Reverse lookup by scanning the primitive map, e.g. 37 returns Int32.
            if (m_MapPrimitiveTypes.ContainsValue(typeId))
            {
                foreach (var valuePair in m_MapPrimitiveTypes)
                {
                    if (valuePair.Value == typeId)
                    {
                        return valuePair.Key;
                    }
                }

                throw new InvalidOperationException(string.Format("No type found for id {0}", typeId));
            }

            // Both array tags are handled by the callers' array logic, not here.
            if (c_TypeIdForArray == typeId || c_TypeIdForOptimizedArray == typeId)
            {
                throw new InvalidOperationException("This function does not support arrays");
            }

            throw new InvalidOperationException(string.Format("No type known for id {0}", typeId));
        }

        public void VerifyDtoTypeId(int typeId)
        {
            if (c_TypeIdForDtoTypes != typeId)
            {
                throw new InvalidOperationException(string.Format("TypeId {0} - {0:x} is not for DTOs", typeId));
            }
        }

        public bool TypeIdIsDto(int typeId)
        {
            return typeId == c_TypeIdForDtoTypes;
        }
        public bool TypeIdIsByte(int typeId)
        {
            return typeId == m_MapPrimitiveTypes[TypeHelper.UInt8Type];
        }
        public bool TypeIdIsArray(int typeId)
        {
            return typeId == c_TypeIdForArray;
        }
        public bool TypeIdIsOptimizedArray(int typeId)
        {
            return typeId == c_TypeIdForOptimizedArray;
        }
        public int TypeIdForOptimizedArray
        {
            get { return c_TypeIdForOptimizedArray; }
        }
        public bool HasIdForName(string name)
        {
            return m_MapNameId.ContainsKey(name);
        }
        /// <summary>
        /// Returns the stored positive id for a known name. For a new name it registers the next id
        /// and returns it negated, which tells the writer to emit the string as well. Example: the
        /// first "Id" gives -1, and later calls give 1.
        /// </summary>
        public int GetIdForName(string name)
        {
            if (HasIdForName(name))
            {
                return m_MapNameId[name];
            }

            ++m_LastNameIdentifier;
            m_MapNameId.Add(name, m_LastNameIdentifier);
            m_MapIdName.Add(m_LastNameIdentifier, name);

            return -m_LastNameIdentifier;
        }
        public string GetNameForId(int id)
        {
            if (!m_MapIdName.ContainsKey(id))
            {
                throw new InvalidOperationException(string.Format("Id {0} unknown", id));
            }

            return m_MapIdName[id];
        }
        /// <summary>
        /// Only the reading side calls this, after making the id from the stream positive. The id
        /// must be positive and neither the id nor the name may already be registered, so a
        /// repeated first-use marker fails.
        /// </summary>
        public void SetIdForName(int id, string name)
        {
            if (0 >= id)
            {
                throw new InvalidOperationException(string.Format("The id {0} for name {1} is invalid, it must not be greater than zero", id, name));
            }
            
            if (m_MapIdName.ContainsKey(id) || m_MapNameId.ContainsKey(name))
            {
                throw new InvalidOperationException(string.Format("The id {0} and/or name {1} is already in use", id, name));
            }

            m_MapIdName.Add(id, name);
            m_MapNameId.Add(name, id);
        }

        /// <summary>
        /// A negative id marks a name's first appearance; zero and positive ids refer to names
        /// already seen.
        /// </summary>
        public bool IdMarksNewId(int id)
        {
            return 0 > id;
        }
        /// <summary>
        /// Turns the first-use marker back into the registered id, e.g. -3 becomes 3; Math.Abs
        /// throws OverflowException for int.MinValue.
        /// </summary>
        public int MakeNormalId(int id)
        {
            return Math.Abs(id);
        }
    }
}
