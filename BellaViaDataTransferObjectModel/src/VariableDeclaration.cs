/*
 * Describes one variable: a permanent, a display and a group name, a unit, a display format, two
 * enum classifications and an integer key. It serializes these as named entries through
 * ISerializable. GetObjectData writes the two enum fields as plain ints, and the serialization
 * constructor casts the stored values back to the enum types. A factory makes empty or
 * deserialized instances for callers that work with DtoBase.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using BellaVia.Data.Transfer.ObjectModel.Factories;

    [Serializable]
    [Guid("3F918B0C-B3E8-4ce3-850E-C3B157BFB0FA")]
    public class VariableDeclaration : DtoBase, ISerializable
    {
        /// <summary>
        /// Holds the same value as the class's Guid attribute and is returned by TypeGuid.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("3F918B0C-B3E8-4ce3-850E-C3B157BFB0FA");
        private string permanentName;
        private string displayName;
        private string groupName;
        private string unit;
        private string displayFormat;
        private VariableUsageType usage;
        private VariableType type;
        /// <summary>
        /// key is stored and serialized as given, and nothing in this class checks that it is
        /// unique.
        /// </summary>
        private int key;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public VariableDeclaration( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Every entry is tested against the eight names with exact, case-sensitive comparison,
            // and unmatched names are skipped. Absent entries leave strings null, the enums at
            // their zero value and key at 0.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                // Further down, the Usage and Type branches take values that GetObjectData stored
                // as ints and cast them to VariableUsageType and VariableType.
                if ( "PermanentName" == enumerator.Name ) permanentName = ( string ) enumerator.Value;
                else if ( "DisplayName" == enumerator.Name ) displayName = ( string ) enumerator.Value;
                else if ( "GroupName" == enumerator.Name ) groupName = ( string ) enumerator.Value;
                else if ( "Unit" == enumerator.Name ) unit = ( string ) enumerator.Value;
                else if ( "DisplayFormat" == enumerator.Name ) displayFormat = ( string ) enumerator.Value;
                else if ( "Usage" == enumerator.Name ) usage = ( VariableUsageType ) enumerator.Value;
                else if ( "Type" == enumerator.Name ) type = ( VariableType ) enumerator.Value;
                else if ( "Key" == enumerator.Name ) key = ( int ) enumerator.Value;
            }
        }

        [SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
        public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // Null info is rejected before any entry is added.
            if ( info == null ) throw new ArgumentNullException( "info" );

            info.AddValue( "PermanentName", permanentName );
            info.AddValue( "DisplayName", displayName );
            info.AddValue( "GroupName", groupName );
            info.AddValue( "Unit", unit );
            info.AddValue( "DisplayFormat", displayFormat );
            // Enums are written as their int value. For example, a Usage whose numeric value is 2
            // is stored as the int 2, so the stored entry carries no enum type.
            info.AddValue( "Usage", ( int ) usage );
            info.AddValue( "Type", ( int ) type );
            info.AddValue( "Key", key );
        }

        public VariableDeclaration() { }

        /// <summary>
        /// Copies each argument into its field without validation. usage and type may hold any
        /// value of their enum types, including ones no member names.
        /// </summary>
        public VariableDeclaration( string permanentName, string displayName, string groupName, string unit, string displayFormat, VariableUsageType usage, VariableType type, int key )
        {
            this.permanentName = permanentName;
            this.displayName = displayName;
            this.groupName = groupName;
            this.unit = unit;
            this.displayFormat = displayFormat;
            this.usage = usage;
            this.type = type;
            this.key = key;
        }

        public string PermanentName
        {
            get
            {
                return this.permanentName;
            }
            set
            {
                this.permanentName = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public string GroupName
        {
            get
            {
                return this.groupName;
            }
            set
            {
                this.groupName = value;
            }
        }

        public string Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
            }
        }

        public string DisplayFormat
        {
            get
            {
                return this.displayFormat;
            }
            set
            {
                this.displayFormat = value;
            }
        }

        public VariableUsageType Usage
        {
            get
            {
                return this.usage;
            }
            set
            {
                this.usage = value;
            }
        }

        public VariableType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public int Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }
    }

    namespace Factories
    {
        public class VariableDeclarationFactory : IDtoFactory
        {
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                // dtoGuid is not read, and a default StreamingContext is passed.
                return new VariableDeclaration( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new VariableDeclaration();
            }
        }
    }
}
