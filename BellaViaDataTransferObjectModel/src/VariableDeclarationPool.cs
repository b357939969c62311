/*
 * Defines two serializable DTOs and their factories. VariableReplacementEntryBase pairs an array
 * of replacement strings with an integer key. VariableDeclarationPool bundles an array of
 * VariableDeclaration objects with an array of replacement entries. Both write their fields as
 * named entries in GetObjectData and read them back by scanning all entries in a serialization
 * constructor. Arrays are kept and handed out by reference, so a caller holding one shares it with
 * the DTO. A factory between the two classes builds VariableReplacementEntry_Double objects, and
 * the pool's own factory follows the pool.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using BellaVia.Data.Transfer.ObjectModel.Factories;


    [Serializable]
    [Guid("2D3FAB1A-220E-4d79-B02C-59FCDEE4FD41")]
    public class VariableReplacementEntryBase : DtoBase, ISerializable
    {
        /// <summary>
        /// Holds the same value as the class's Guid attribute and is returned by TypeGuid.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("2D3FAB1A-220E-4d79-B02C-59FCDEE4FD41");
        /// <summary>
        /// Null until set. Null and empty arrays are both written as they are.
        /// </summary>
        private string[] replacements;
        private int key;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public VariableReplacementEntryBase( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Names are matched exactly and case-sensitively. The Replacements value is cast to
            // string[], so a stored array of another element type throws InvalidCastException, and
            // a missing entry leaves the field null.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                if ( "Replacements" == enumerator.Name ) replacements = ( string[] ) enumerator.Value;
                else if ( "Key" == enumerator.Name ) key = ( int ) enumerator.Value;
            }
        }

        [SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
        public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // The entry names here must match those the serialization constructor compares
            // against.
            info.AddValue( "Replacements", replacements );
            info.AddValue( "Key", key );
        }

        public VariableReplacementEntryBase() { }

        /// <summary>
        /// Keeps the given array itself rather than a copy, so later changes by the caller show
        /// through Replacements.
        /// </summary>
        public VariableReplacementEntryBase( string[] replacements, int key )
        {
            this.replacements = replacements;
            this.key = key;
        }

        public string[] Replacements
        {
            get
            {
                return this.replacements;
            }
            set
            {
                this.replacements = value;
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
        public class VariableReplacementEntry_DoubleFactory : IDtoFactory
        {
            /// <summary>
            /// Creates VariableReplacementEntry_Double objects, and dtoGuid is ignored in both
            /// overloads.
            /// </summary>
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                return new VariableReplacementEntry_Double( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new VariableReplacementEntry_Double();
            }
        }
    }

    [Serializable]
    [Guid( "F3CD1EE4-D67F-4c64-B70D-48435A112550" )]
    public class VariableDeclarationPool : DtoBase, ISerializable
    {
        private static readonly Guid s_TypeGuid = new Guid( "F3CD1EE4-D67F-4c64-B70D-48435A112550" );
        /// <summary>
        /// Both arrays may be null, for example after the parameterless constructor or when their
        /// entry is missing from the serialized data.
        /// </summary>
        private VariableDeclaration[] declarations;
        private VariableReplacementEntryBase[] replacements;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public VariableDeclarationPool( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                // Replacements is cast to VariableReplacementEntryBase[]. Through array
                // covariance, an array created with a derived element type also passes this cast.
                if ( "Declarations" == enumerator.Name ) declarations = ( VariableDeclaration[] ) enumerator.Value;
                else if ( "Replacements" == enumerator.Name ) replacements = ( VariableReplacementEntryBase[] ) enumerator.Value;
            }
        }

        [SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
        public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Each array goes in as a single entry. Nothing here ties a declaration to a
            // replacement entry, so any pairing between them is left to the code that reads the
            // pool.
            info.AddValue( "Declarations", declarations );
            info.AddValue( "Replacements", replacements );
        }

        public VariableDeclarationPool() { }

        /// <summary>
        /// Keeps both array references as given, with no copying or checks.
        /// </summary>
        public VariableDeclarationPool( VariableDeclaration[] declarations, VariableReplacementEntryBase[] replacements )
        {
            this.declarations = declarations;
            this.replacements = replacements;
        }

        public VariableDeclaration[] Declarations
        {
            get
            {
                return this.declarations;
            }
            set
            {
                this.declarations = value;
            }
        }

        public VariableReplacementEntryBase[] Replacements
        {
            get
            {
                return this.replacements;
            }
            set
            {
                this.replacements = value;
            }
        }
    }

    namespace Factories
    {
        public class VariableDeclarationPoolFactory : IDtoFactory
        {
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                // dtoGuid is not read, and a default StreamingContext is passed.
                return new VariableDeclarationPool( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new VariableDeclarationPool();
            }
        }
    }
}
