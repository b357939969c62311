/*
 * Carries one treatment event record and serializes it field by field through ISerializable. The
 * record holds three texts, an event number, a retention time, an absolute time as a long, a type
 * code and a data identifier kept as a string. It derives directly from DtoBase: its serialization
 * constructor names no base constructor, and GetObjectData calls no base method, so only these
 * eight entries are written here. Two factories sit alongside, one for this type and one for
 * TreatmentEventCollection. Each builds an empty object or one rebuilt from serialized entries.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using BellaVia.Data.Transfer.ObjectModel.Factories;

    [Serializable]
    [Guid("670C33E6-9F82-4abc-9CED-64A07A61DCD3")]
    public class TreatmentEvent : DtoBase, ISerializable
    {
        /// <summary>
        /// Holds the same value as the class's Guid attribute and is returned by TypeGuid.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("670C33E6-9F82-4abc-9CED-64A07A61DCD3");
        private string description;
        private string position;
        private string moduleName;
        /// <summary>
        /// eventNr and eventType accept any int. No range check exists in this class.
        /// </summary>
        private int eventNr;
        private double retentionTime;
        /// <summary>
        /// Written with AddValue(long) and read back with a cast to long, so a stored value of any
        /// other numeric type throws InvalidCastException on reading.
        /// </summary>
        private long absoluteTime;
        private int eventType;
        /// <summary>
        /// Kept as a string rather than a Guid, so its format is not checked on set or on
        /// deserialization.
        /// </summary>
        private string dataGUID;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TreatmentEvent( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Entries are matched by exact, case-sensitive name, and unknown names are skipped.
            // Absent entries leave strings null and numeric fields 0.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                // A null string written by GetObjectData comes back as null, because casting null
                // to string succeeds.
                if ( "Description" == enumerator.Name ) description = ( string ) enumerator.Value;
                else if ( "Position" == enumerator.Name ) position = ( string ) enumerator.Value;
                else if ( "ModuleName" == enumerator.Name ) moduleName = ( string ) enumerator.Value;
                else if ( "EventNr" == enumerator.Name ) eventNr = ( int ) enumerator.Value;
                else if ( "RetentionTime" == enumerator.Name ) retentionTime = ( double ) enumerator.Value;
                else if ( "AbsoluteTime" == enumerator.Name ) absoluteTime = ( long ) enumerator.Value;
                else if ( "EventType" == enumerator.Name ) eventType = ( int ) enumerator.Value;
                else if ( "DataGUID" == enumerator.Name ) dataGUID = ( string ) enumerator.Value;
            }
        }

        /// <summary>
        /// The attribute demands the serialization formatter permission from callers under code
        /// access security. The method is virtual, so a subclass can override it and add entries.
        /// </summary>
        [SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
        public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Writes all eight fields under the exact names the serialization constructor matches,
            // and null strings are written as null.
            info.AddValue( "Description", description );
            info.AddValue( "Position", position );
            info.AddValue( "ModuleName", moduleName );
            info.AddValue( "EventNr", eventNr );
            info.AddValue( "RetentionTime", retentionTime );
            info.AddValue( "AbsoluteTime", absoluteTime );
            info.AddValue( "EventType", eventType );
            info.AddValue( "DataGUID", dataGUID );
        }

        public TreatmentEvent() { }

        /// <summary>
        /// Each argument is stored in its field unchanged, with no validation.
        /// </summary>
        public TreatmentEvent( string description, string position, string moduleName, int eventNr, double retentionTime, long absoluteTime, int eventType, string dataGUID )
        {
            this.description = description;
            this.position = position;
            this.moduleName = moduleName;
            this.eventNr = eventNr;
            this.retentionTime = retentionTime;
            this.absoluteTime = absoluteTime;
            this.eventType = eventType;
            this.dataGUID = dataGUID;
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public string Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public string ModuleName
        {
            get
            {
                return this.moduleName;
            }
            set
            {
                this.moduleName = value;
            }
        }

        public int EventNr
        {
            get
            {
                return this.eventNr;
            }
            set
            {
                this.eventNr = value;
            }
        }

        public double RetentionTime
        {
            get
            {
                return this.retentionTime;
            }
            set
            {
                this.retentionTime = value;
            }
        }

        public long AbsoluteTime
        {
            get
            {
                return this.absoluteTime;
            }
            set
            {
                this.absoluteTime = value;
            }
        }

        public int EventType
        {
            get
            {
                return this.eventType;
            }
            set
            {
                this.eventType = value;
            }
        }

        public string DataGUID
        {
            get
            {
                return this.dataGUID;
            }
            set
            {
                this.dataGUID = value;
            }
        }
    }

    namespace Factories
    {
        public class TreatmentEventFactory : IDtoFactory
        {
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                // dtoGuid is not used. A default StreamingContext suffices because the constructor
                // never reads it.
                return new TreatmentEvent( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new TreatmentEvent();
            }
        }

        public class TreatmentEventCollectionFactory : IDtoFactory
        {
            /// <summary>
            /// Builds a TreatmentEventCollection the same way: through its serialization
            /// constructor when entries are given, or its parameterless one otherwise.
            /// </summary>
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                return new TreatmentEventCollection( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new TreatmentEventCollection();
            }
        }
    }
}
