using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    /// <summary>
    /// DTO класс для заголовка потока сырых данных
    /// </summary>
    [Guid("12C64984-D81B-4312-A7FE-146DF9E791FF")]
    [Serializable]
    public class TraceSourceDeclarationPool : DtoBase, ISerializable
    {
        /// <summary> GUID класса. </summary>
        private static readonly Guid s_TypeGuid = new Guid("12C64984-D81B-4312-A7FE-146DF9E791FF");

        /// <summary> Трассы, к которым привязаны заголовки. </summary>
        private int[] traceIds;
        /// <summary> Заголовки. </summary>
        private TraceSourceDeclaration[] declarations;

        /// <summary>
        /// Must match the Guid attribute on the class; the GUID identifies the stored type.
        /// </summary>
        public override Guid TypeGuid
        {
            get { return s_TypeGuid; }
        }

        /// <summary> Конструктор десериализации </summary>
        public TraceSourceDeclarationPool(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");

            // Either array stays null when its entry is absent from the stored data.
            SerializationInfoEnumerator iter = info.GetEnumerator();
            while (iter.MoveNext())
            {
                // Nothing checks that the two arrays have the same length, although the trace
                // identifiers are meant to pair with the declarations.
                if ("TraceIds" == iter.Name)
                    this.traceIds = (int[])iter.Value;
                else if ("Declarations" == iter.Name)
                    this.declarations = (TraceSourceDeclaration[])iter.Value;
            } // while
        } // TraceSourceDeclarationPool


        /// <summary>
        /// Сериализатор класса
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // check arguments
            if (info == null)
                throw new ArgumentNullException("info");
            // The arrays are written as they are, including null; reading them back gives null
            // again.
            info.AddValue("TraceIds", traceIds);
            info.AddValue("Declarations", declarations);
        } // GetObjectData


        public TraceSourceDeclarationPool()
        {
        }

        /// <summary>
        /// Конструктор инициализации атрибутов.
        /// </summary>
        public TraceSourceDeclarationPool(int[] traceIds, TraceSourceDeclaration[] declarations)
        {
            // The arrays are kept by reference, so later changes by the caller also show up in
            // this pool.
            this.traceIds = traceIds;
            this.declarations = declarations;
        } // TraceSourceDeclarationPool

        /// <summary>
        /// Trace identifiers in the field
        /// </summary>
        public int[] TraceIds
        {
            get { return traceIds; }
            set { this.traceIds = value; }
        }

        /// <summary>
        /// Trace declaration objects
        /// </summary>
        public TraceSourceDeclaration[] Declarations
        {
            get { return declarations; }
            set { this.declarations = value; }
        }

    } // TraceSourceDeclarationPool
} // BellaVia.Data.Transfer.ObjectModel
