using System;
using System.IO;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;

namespace BellaVia.DataManagement.Formatter
{
    /// <summary>
    /// Binary Dal formatter, allows to serialize and deserialize a <code>DtoBase</code> object to 
    /// a stream, and hence allows in storing and restoring objects.
    /// </summary>
    public class BellaViaFormatter : IFormatter
    {
        private readonly IDtoFactory m_Factory;

        /// <summary>
        /// Constructor creates a new <code>BDalformatter</code> using the given <code>DtoFactory</code>
        /// to create concrete deserialized <code>DtoBase</code> objects.
        /// </summary>
        /// <param name="factory">Factory, which allows creation of concrete <code>DtoBase</code> objects.</param>
        public BellaViaFormatter(IDtoFactory factory)
        {
            m_Factory = factory;
        }

        /// <summary>
        /// Deserialize the data from the input <code>System.IO.Stream</code> and reconsistutes the
        /// <code>DtoBase</code> object to a concrete object using the <code>DtoFactory</code> included
        /// in the constructor of this class.
        /// </summary>
        /// <param name="serializationStream">Input stream containing deserializable <code>DtoBase</code> object.</param>
        /// <returns>The re-constituted concrete object.</returns>
        public object Deserialize(Stream serializationStream)
        {
            CheckStreamReadable(serializationStream);

            var reader = new BellaViaBinaryReader(serializationStream);
            var mapper = new MapTypeId();
            var dto = DtoDeserializer.DeserializeDto(reader, mapper, m_Factory);

            return dto;
        }

        private void CheckStreamReadable(Stream serializationStream)
        {
            CheckStream(serializationStream, false);
        }

        /// <summary>
        /// Serializes the given object (which must be deservable from <code>DtoBase</code>)
        /// and writes it as binary blob to the given serialization stream.
        /// </summary>
        /// <param name="serializationStream">Output stream to write the serialized <code>DtoBase</code> object.</param>
        /// <param name="graph">Object to serialize, must be derived from <code>DtoBase</code>.</param>
        public void Serialize(Stream serializationStream, object graph)
        {
            CheckStreamWritable(serializationStream);
            var toSerialize = CheckSerializationObject(graph);
            var channel = new BellaViaBinaryWriter(serializationStream);
            var mapper = new MapTypeId();

            DtoSerializer.SerializeDto(toSerialize, channel, mapper);
        }

        private void CheckStreamWritable(Stream serializationStream)
        {
            CheckStream(serializationStream, true);
        }

        private void CheckStream(Stream stream, bool writable)
        {
            if (!writable && !stream.CanRead)
            {
                throw new InvalidOperationException("Stream not readable");
            }

            if (writable && !stream.CanWrite)
            {
                throw new InvalidOperationException("Stream not writable");
            }
        }

        private ISerializable CheckSerializationObject(object graph)
        {
            var dtoGraph = graph as DtoBase;

            if (null == dtoGraph)
            {
                throw new InvalidOperationException("Object to serialize is not derived from DtoBase");
            }

            var toSerialize = dtoGraph as ISerializable;

            if (null == toSerialize)
            {
                throw new InvalidOperationException("Object to serialize is not derived from ISerializable");
            }
            return toSerialize;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public SerializationBinder Binder
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public StreamingContext Context
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public ISurrogateSelector SurrogateSelector
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }
}
