/*
 * Holds two linear coefficients on top of the TransformatorTOF settings and serializes them with
 * ISerializable. A factory builds the type empty or from serialized entries. GetObjectData writes
 * C0 and C1 before the base entries. The serialization constructor lets the base read first and
 * then picks C0 and C1 out of all entries.
 */
namespace BellaVia.Data.Transfer.ObjectModel
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;


    [Serializable]
    [Guid("84FA841A-264D-47f6-9B40-6815DF10772C")]
    public class TransformatorTOFLinear : TransformatorTOF, ISerializable
    {
        /// <summary>
        /// Holds the same value as the class's Guid attribute and is returned by TypeGuid.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("84FA841A-264D-47f6-9B40-6815DF10772C");
        private double c0;
        private double c1;

        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        public TransformatorTOFLinear( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            if ( info == null ) throw new ArgumentNullException( "info" );

            // Names are matched exactly and case-sensitively, and other names, including the
            // base's, are ignored. An absent coefficient stays 0.0.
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

            // The names written here must match the ones read above. The base adds its entries to
            // the same SerializationInfo afterwards.
            info.AddValue( "C0", c0 ); info.AddValue( "C1", c1 );
            base.GetObjectData( info, context );
        }

        public TransformatorTOFLinear() { }

        /// <summary>
        /// Unlike the TOF2 classes, this base constructor takes no dM argument. c0 and c1 are
        /// stored unchanged.
        /// </summary>
        public TransformatorTOFLinear( int calibMode, double timeBase, double timeDelay, double c0, double c1 )
            : base( calibMode, timeBase, timeDelay )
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
        public class TransformatorTOFLinearFactory : IDtoFactory
        {
            public DtoBase Create( Guid dtoGuid, SerializationInfo info )
            {
                // dtoGuid is ignored, and a default StreamingContext is passed through to the
                // base.
                return new TransformatorTOFLinear( info, default( StreamingContext ) );
            }

            public DtoBase Create( Guid dtoGuid )
            {
                return new TransformatorTOFLinear();
            }
        }
    }
}
