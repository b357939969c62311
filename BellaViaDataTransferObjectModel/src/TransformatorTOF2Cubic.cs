/*
 * Adds four cubic coefficients to the TransformatorTOF2 settings and carries them through .NET
 * ISerializable serialization. A factory creates instances for callers that work with DtoBase.
 * GetObjectData stores C0 to C3 under fixed names and then lets the base add its own entries. The
 * serialization constructor lets the base read first, then scans every entry and picks out those
 * four names.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;

    [Serializable]
    [Guid("D9B567C2-4C44-435c-95CA-22C959B2ACD5")]
    public class TransformatorTOF2Cubic : TransformatorTOF2, ISerializable
    {
        /// <summary>
        /// Holds the same value as the class's Guid attribute and is what TypeGuid returns.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("D9B567C2-4C44-435c-95CA-22C959B2ACD5");
        /// <summary>
        /// Each coefficient stays 0.0 after the parameterless constructor, or when its entry is
        /// absent from the serialized data.
        /// </summary>
        private double c0;
        private double c1;
        private double c2;
        private double c3;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorTOF2Cubic( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Walks all entries, including those the base already consumed. Names other than C0 to
            // C3 fail every test and are skipped. A value under one of these names that is not a
            // boxed double throws InvalidCastException.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while ( enumerator.MoveNext() )
            {
                if ( "C0" == enumerator.Name ) c0 = ( double ) enumerator.Value;
                else if ( "C1" == enumerator.Name ) c1 = ( double ) enumerator.Value;
                else if ( "C2" == enumerator.Name ) c2 = ( double ) enumerator.Value;
                else if ( "C3" == enumerator.Name ) c3 = ( double ) enumerator.Value;
            }
        }

        [SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // These names must equal the ones the serialization constructor matches, or that
            // coefficient reads back as 0.0. AddValue throws on a name added twice, so base
            // entries must use other names.
            info.AddValue( "C0", c0 );
            info.AddValue( "C1", c1 );
            info.AddValue( "C2", c2 );
            info.AddValue( "C3", c3 );
            base.GetObjectData( info, context );
        }

        public TransformatorTOF2Cubic() { }

        /// <summary>
        /// The first four arguments go to TransformatorTOF2, and c0 to c3 are stored unchanged.
        /// </summary>
        public TransformatorTOF2Cubic( int calibMode, double timeBase, double timeDelay, double dM, double c0, double c1, double c2, double c3 )
            : base( calibMode, timeBase, timeDelay, dM )
        {
            this.c0 = c0;
            this.c1 = c1;
            this.c2 = c2;
            this.c3 = c3;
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

        public double C2
        {
            get
            {
                return this.c2;
            }
            set
            {
                this.c2 = value;
            }
        }

        public double C3
        {
            get
            {
                return this.c3;
            }
            set
            {
                this.c3 = value;
            }
        }
    }

    namespace Factories
    {
        public class TransformatorTOF2CubicFactory : IDtoFactory
        {
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                // dtoGuid is ignored. The constructor uses the context only to forward it to the
                // base, so a default one is enough here.
                return new TransformatorTOF2Cubic( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new TransformatorTOF2Cubic();
            }
        }
    }
}
