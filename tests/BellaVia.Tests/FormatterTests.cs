/*
 * Tests BellaViaFormatter, which writes a transfer object to a stream and reads it back, using a
 * DtoFactory to rebuild types. The helpers serialize to a byte array and deserialize from one with
 * a new formatter each time. The tests cover a nested pool with arrays, empty and null members,
 * byte-identical output after a round trip for every registered type, and refusal of unknown GUIDs
 * and of objects that are not DtoBase.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel.Factories;
using BellaVia.DataManagement.Formatter;
using Xunit;

namespace BellaVia.Tests
{
    public class FormatterTests
    {
        private static byte[] Write(object dto)
        {
            using (var stream = new MemoryStream())
            {
                new BellaViaFormatter(new DtoFactory()).Serialize(stream, dto);
                return stream.ToArray();
            }
        }

        private static object Read(byte[] bytes)
        {
            return new BellaViaFormatter(new DtoFactory()).Deserialize(new MemoryStream(bytes));
        }

        [Fact]
        public void NestedDtoWithArraysComesBackEqual()
        {
            var dto = new ParameterIdValuePool(
                new[] { new ParameterIdValue_Int(1, 10), new ParameterIdValue_Int(2, -20) },
                new[] { new ParameterIdValue_String(3, "three") },
                new[] { new ParameterIdValue_Double(4, 4.5) },
                new ParameterIdValue_Blob[0],
                new[] { new ParameterIdValue_IntArray(5, new[] { 1, 2, 3 }) },
                null,
                new[] { new ParameterIdValue_DoubleArray(6, new[] { 0.25 }) });
            var back = (ParameterIdValuePool)Read(Write(dto));
            Assert.Equal(new[] { 10, -20 }, back.IntValues.Select(v => v.Value));
            Assert.Equal(2L, back.IntValues[1].Key);
            Assert.Equal("three", back.StringValues[0].Value);
            Assert.Equal(4.5, back.DoubleValues[0].Value);
            // An empty array and a null array must come back distinct: BlobValues stays empty
            // while StringArrayValues stays null.
            Assert.Empty(back.BlobValues);
            Assert.Equal(new[] { 1, 2, 3 }, back.IntArrayValues[0].Value);
            Assert.Null(back.StringArrayValues);
            Assert.Equal(new[] { 0.25 }, back.DoubleArrayValues[0].Value);
            using (var dir = new TempDir())
            {
                // The file stream allows writing only, so Serialize must succeed without reading
                // from it, and the file must hold the same bytes as the memory path.
                using (var writeOnly = new FileStream(dir.Sub("dto.bin"), FileMode.Create, FileAccess.Write))
                    new BellaViaFormatter(new DtoFactory()).Serialize(writeOnly, dto);
                Assert.Equal(Write(dto), File.ReadAllBytes(dir.Sub("dto.bin")));
            }

            var test31 = new Test31(7, new[] { 8 }, "nine", 1.5f, 11u, new uint[] { 12 }, Guid.NewGuid(), new Test2(2.5, new Test1()));
            // Comparing serialized bytes rather than fields means every member of Test31,
            // including the nested Test2 and Test1, must survive unchanged.
            Assert.Equal(Write(test31), Write(Read(Write(test31))));
        }

        [Fact]
        public void EveryRegisteredTypeRoundTrips()
        {
            var factory = new DtoFactory();
            foreach (Type type in typeof(DtoFactory).Assembly.GetTypes().Where(t => typeof(DtoBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                DtoBase dto = factory.Create(type.GUID);
                object back = Read(Write(dto));
                Assert.Equal(type, back.GetType());
                Assert.Equal(Write(dto), Write(back));
            }
        }

        /// <summary>
        /// A serializable DtoBase type that the factory is expected not to know: writing it
        /// succeeds, but reading it back must fail.
        /// </summary>
        [Serializable]
        [Guid("0A5C0B2E-1111-4E3A-9F00-5A1E2D3C4B5A")]
        private class UnknownDto : DtoBase, ISerializable
        {
            public override Guid TypeGuid { get { return typeof(UnknownDto).GUID; } }
            public void GetObjectData(SerializationInfo info, StreamingContext context) { }
        }

        [Fact]
        public void UnknownTypeAndNonDtoAreRefused()
        {
            byte[] bytes = Write(new UnknownDto());
            var unknown = Assert.Throws<InvalidOperationException>(() => Read(bytes));
            // The match ignores case, so the GUID may appear in the message in either case.
            Assert.Contains(typeof(UnknownDto).GUID.ToString(), unknown.Message, StringComparison.OrdinalIgnoreCase);
            // Serialize must refuse a plain string with an InvalidOperationException whose message
            // names DtoBase.
            var notDto = Assert.Throws<InvalidOperationException>(() => Write("not a dto"));
            Assert.Contains("DtoBase", notDto.Message);
        }
    }
}
