/*
 * Describes one MS/MS processing step: a Double mass, isolation and reaction enum values, and a
 * UInt32 level. These four values serialize under fixed names through GetObjectData and the
 * matching deserialization constructor. Both enums are written as Int32 and cast back on read.
 * Each value can also be set through the full constructor or its plain property.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable]
    [Guid("80895E4B-6897-4a80-BABB-8D59DA7D386A")]
    public class MsMsProcessingStep : DtoBase, ISerializable
    {
        /// <summary>
        /// Must match the Guid attribute on the class; TypeGuid reports this value.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("80895E4B-6897-4a80-BABB-8D59DA7D386A");
        public override Guid TypeGuid
        {
            get
            {
                return s_TypeGuid;
            }
        }

        #region ISerializable implementation

        /// <summary>
        /// Deserialization constructor. Names are compared exactly, unknown entries are ignored,
        /// and a missing entry leaves its field at the zero value.
        /// </summary>
        public MsMsProcessingStep(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            SerializationInfoEnumerator enumerator;
            enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if ("Mass" == enumerator.Name)
                {
                    mass = (System.Double)enumerator.Value;
                }
                else if ("Isolation" == enumerator.Name)
                {
                    // GetObjectData writes IsolationType as Int32. Unboxing that value straight to
                    // the enum succeeds only while the enum's underlying type is Int32; the same
                    // rule applies to ReactionType.
                    isolation = (IsolationType)enumerator.Value;
                }
                else if ("Reaction" == enumerator.Name)
                {
                    reaction = (ReactionType)enumerator.Value;
                }
                else if ("MsLevel" == enumerator.Name)
                {
                    // MsLevel is written through the UInt32 overload, so only a boxed UInt32
                    // unboxes here; any other integer type throws InvalidCastException.
                    msLevel = (System.UInt32)enumerator.Value;
                }
            }
        }

        #region ISerializable Members

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            info.AddValue("Mass", mass);
            // Both enums are cast to Int32, so the stream holds plain integers rather than
            // enum-typed values.
            info.AddValue("Isolation", (System.Int32)isolation);
            info.AddValue("Reaction", (System.Int32)reaction);
            info.AddValue("MsLevel", msLevel);
        }

        #endregion ISerializable Members

        #endregion ISerializable implementation

        /// <summary>
        /// Mass and MsLevel start at 0, and both enums start at their zero value, which need not be
        /// a named member.
        /// </summary>
        public MsMsProcessingStep()
        {
        }

        /// <summary>
        /// Stores the four values as given, with no range checks on mass or msLevel.
        /// </summary>
        public MsMsProcessingStep(
            System.Double mass,
            IsolationType isolation,
            ReactionType reaction,
            System.UInt32 msLevel
        )
        {
            this.mass = mass;
            this.isolation = isolation;
            this.reaction = reaction;
            this.msLevel = msLevel;
        }

        private System.Double mass;
        public System.Double Mass
        {
            get { return mass; }
            set { mass = value; }
        }

        private IsolationType isolation;
        public IsolationType Isolation
        {
            get { return isolation; }
            set { isolation = value; }
        }

        private ReactionType reaction;
        public ReactionType Reaction
        {
            get { return reaction; }
            set { reaction = value; }
        }

        private System.UInt32 msLevel;
        public System.UInt32 MsLevel
        {
            get { return msLevel; }
            set { msLevel = value; }
        }
    }
}
