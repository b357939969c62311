using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// A test DTO with nullable and non-nullable values and an array of DTOs.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.GuidAttribute("C746FD2E-C92E-40f3-8A1C-C80821187769")]
    public class DtoSpecialTest : DtoBase, ISerializable
    {
        /// <summary>
        /// Defaults to 0 when the serialized data has no "NonNullable" entry.
        /// </summary>
        private int nonNullable;
        
        /// <summary>
        /// May stay null; neither the constructors nor the setter require an array.
        /// </summary>
        private MsPeakBase[] dtoArray;

        /// <summary>
        /// Both nullable fields stay null unless set, which lets a round trip tell "no value" apart
        /// from 0.
        /// </summary>
        private int? nullableA;

        private int? nullableB;

        /// <summary>
        /// Must equal the GuidAttribute above and the key this type is registered under in
        /// DtoFactory.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("C746FD2E-C92E-40f3-8A1C-C80821187769");
        
        /// <summary>
        /// Implements BellaVia.Data.Transfer.ObjectModel.DtoBase.TypeGuid
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }
        
        /// <summary>
        /// Constructor needed for serialization
        /// SerializationInfo field names used in this constructor will be equal to those 
        /// in the GetObjectData method. 
        /// </summary>
        /// <param name="info">SerializationInfo instance for deserializing the object.</param>
        /// <param name="context">StreamingContext instance</param>
        public DtoSpecialTest(SerializationInfo info, StreamingContext context)
        {
            // Without this check a null info would fail later in GetEnumerator with a less clear
            // exception.
            if (info == null)
                throw new ArgumentNullException("info");

            // Walking the entries by name instead of calling GetValue means an absent name leaves
            // its field at the default, and an unknown name is skipped without throwing. That lets
            // data written with more or fewer fields still load.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if ("NullableA" == enumerator.Name)
                {
                    // A null stored under this name casts to a null int?, so "no value" survives
                    // the round trip.
                    this.nullableA = (int?)enumerator.Value;
                    continue;
                }

                if ("NullableB" == enumerator.Name)
                {
                    this.nullableB = (int?)enumerator.Value;
                    continue;
                }

                if ("NonNullable" == enumerator.Name)
                {
                    // Unboxing to int throws if the stored value is null or another type, unlike
                    // the nullable fields.
                    this.nonNullable = (int)enumerator.Value;
                    continue;
                }
                
                if ("DtoArray" == enumerator.Name)
                {
                    // The cast throws InvalidCastException if the stored array is not of type
                    // MsPeakBase[].
                    this.dtoArray = (MsPeakBase[])enumerator.Value;
                    continue;
                }
            }
        }

        /// <summary>
        /// Called when the object is being serialized
        /// </summary>
        /// <param name="info">SerializationInfo instance for serializing the object.</param>
        /// <param name="context">StreamingContext instance</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // These names must match the strings compared in the deserializing constructor;
            // renaming one side alone silently drops the value on load.
            info.AddValue("NullableA", this.nullableA);
            info.AddValue("NullableB", this.nullableB);
            info.AddValue("NonNullable", this.nonNullable);
            info.AddValue("DtoArray", this.dtoArray);
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public DtoSpecialTest()
        {
        }
        
        /// <summary>
        /// A parameter constructor that sets the non-nullable value and the array.
        /// </summary>
        public DtoSpecialTest(
            int nonNullable, 
            MsPeakBase[] dtoArray)
        {
            // The nullable fields stay null here.
            this.nonNullable = nonNullable;
            // The caller's array is stored as given, so later changes made through that reference
            // show up in this object.
            this.dtoArray = dtoArray;
        }
        
        /// <summary>
        /// A parameter constructor that sets all properties.
        /// </summary>
        public DtoSpecialTest(
            Nullable<int> nullableA, 
            Nullable<int> nullableB, 
            int nonNullable, 
            MsPeakBase[] dtoArray)
        {
            this.nullableA = nullableA;
            this.nullableB = nullableB;
            this.nonNullable = nonNullable;
            this.dtoArray = dtoArray;
        }

        /// <summary>
        /// Some nullable integer property.
        /// </summary>
        public Nullable<int> NullableA
        {
            get { return this.nullableA; }
            set { this.nullableA = value; }
        }
            
        /// <summary>
        /// Some other nullable integer property.
        /// </summary>
        public Nullable<int> NullableB
        {
            get { return this.nullableB; }
            set { this.nullableB = value; }
        }
            
        /// <summary>
        /// Some non-nullable integer property.
        /// </summary>
        public int NonNullable
        {
            get { return this.nonNullable; }
            set { this.nonNullable = value; }
        }
            
        /// <summary>
        /// Array of MsPeak-derived Dtos
        /// </summary>
        public MsPeakBase[] DtoArray
        {
            get { return this.dtoArray; }
            set { this.dtoArray = value; }
        }
    }
}
