/*
 * Adds two linear coefficients to the TransformatorTOF2 settings and round-trips them through
 * ISerializable. A factory produces the type either empty or from serialized entries. Writing adds
 * C0 and C1 first and then appends the base entries. Reading lets the base constructor run first
 * and then scans all entries for the two names.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;

    [Serializable]
    [Guid("F96AC939-F453-459b-9953-D964E1093E07")]
    public class TransformatorTOF2Linear : TransformatorTOF2, ISerializable
    {
        private static readonly Guid s_TypeGuid = new Guid("F96AC939-F453-459b-9953-D964E1093E07");
        private double c0;
        private double c1;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorTOF2Linear( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Base entries are seen here too and skipped. A missing C0 or C1 leaves that
            // coefficient at 0.0, and a value that is not a boxed double throws
            // InvalidCastException.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                if ( "C0" == enumerator.Name ) c0 = ( double ) enumerator.Value;
                else if ( "C1" == enumerator.Name ) c1 = ( double ) enumerator.Value;
            }
        }

        [SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Both subclass and base entries go into the same SerializationInfo. The names must
            // stay distinct, because AddValue throws on a duplicate name.
            info.AddValue( "C0", c0 ); info.AddValue( "C1", c1 );
            base.GetObjectData( info, context );
        }

        public TransformatorTOF2Linear() { }

        /// <summary>
        /// calibMode, timeBase, timeDelay and dM go to the base, and c0 and c1 are stored as given
        /// with no checks.
        /// </summary>
        public TransformatorTOF2Linear( int calibMode, double timeBase, double timeDelay, double dM, double c0, double c1 )
            : base( calibMode, timeBase, timeDelay, dM )
        {
            this.c0 = c0;
            this.c1 = c1;
        }

        public double C0
        {
            get
            {
                return this.c0;
            }
            set
            {
                this.c0 = value;
            }
        }

        public double C1
        {
            get
            {
                return this.c1;
            }
            set
            {
                this.c1 = value;
            }
        }
    }

    namespace Factories
    {
        public class TransformatorTOF2LinearFactory : IDtoFactory
        {
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                // dtoGuid is not consulted, so every call yields a TransformatorTOF2Linear.
                return new TransformatorTOF2Linear( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new TransformatorTOF2Linear();
            }
        }
    }
}
