/*
 * Tests DtoFactory, which builds a transfer object from a type GUID, either in its default state
 * or filled from a SerializationInfo. One test reflects over the factory's assembly for every
 * concrete DtoBase type. It checks that each type can be created, reports its Guid attribute as
 * TypeGuid, and is rebuilt as the same type from its own serialized entries. The other test
 * round-trips sample objects through GetObjectData and the factory and compares their fields.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BellaVia.Data.Transfer;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Data.Transfer.ObjectModel.Factories;
using Xunit;

namespace BellaVia.Tests
{
    public class DtoFactoryTests
    {
        [Fact]
        public void CreatesEveryRegisteredTypeAndRefusesAnUnknownGuid()
        {
            var factory = new DtoFactory();
            var dtoTypes = typeof(DtoFactory).Assembly.GetTypes()
                .Where(t => typeof(DtoBase).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            // Fails if the query finds 100 types or fewer, so the loop below cannot pass while
            // checking almost nothing.
            Assert.True(dtoTypes.Count > 100);
            foreach (Type type in dtoTypes)
            {
                DtoBase dto = factory.Create(type.GUID);
                Assert.Equal(type, dto.GetType());
                Assert.Equal(type.GUID, dto.TypeGuid);
                // A fresh SerializationInfo per type, filled by the object's own GetObjectData, is
                // what the two-argument Create rebuilds from.
                var info = new SerializationInfo(type, new FormatterConverter());
                ((ISerializable)dto).GetObjectData(info, new StreamingContext());
                Assert.Equal(type, factory.Create(type.GUID, info).GetType());
            }
            Guid unknown = Guid.NewGuid();
            // An unregistered GUID must raise InvalidOperationException with the GUID's string
            // form in the message.
            var error = Assert.Throws<InvalidOperationException>(() => factory.Create(unknown));
            Assert.Contains(unknown.ToString(), error.Message);
        }

        /// <summary>
        /// Serializes dto into a new SerializationInfo and asks a new factory to rebuild it by
        /// dto.TypeGuid. The cast relies on the factory returning exactly type T, which the first
        /// test checks for every type.
        /// </summary>
        private static T RoundTrip<T>(T dto) where T : DtoBase, ISerializable
        {
            var info = new SerializationInfo(typeof(T), new FormatterConverter());
            dto.GetObjectData(info, new StreamingContext());
            return (T)new DtoFactory().Create(dto.TypeGuid, info);
        }

        [Fact]
        public void WrittenFieldsAreReadBack()
        {
            var tof2 = RoundTrip(new TransformatorTOF2Cubic(3, 1.5, 2.5, 0.25, 1, 2, 3, 4));
            Assert.Equal(3, tof2.CalibMode);
            Assert.Equal(new[] { 1.5, 2.5, 0.25 }, new[] { tof2.TimeBase, tof2.TimeDelay, tof2.DM });

            var peak = RoundTrip(new MsPeakBase(PeakFinderType.Snap, 1000.5, 42.0));
            Assert.Equal(1000.5, peak.Mass);
            Assert.Equal(42.0, peak.Intensity);
            Assert.True(RoundTrip(new MsPeakTagBase(true)).BackgroundFlag);

            Assert.Equal(7L, RoundTrip(new ParameterIdValue_Int(7, 8)).Key);
            Assert.Equal(8, RoundTrip(new ParameterIdValue_Int(7, 8)).Value);
            Assert.Equal(0.5, RoundTrip(new ParameterIdValue_Double(1, 0.5)).Value);
            Assert.Equal("x", RoundTrip(new ParameterIdValue_String(1, "x")).Value);

            var profile = RoundTrip(new ProfileSpectrumUInt32(2, 1f, 9f, new uint[] { 1, 9 }));
            Assert.Equal(new uint[] { 1, 9 }, profile.Intensities);
            Assert.Equal(2u, profile.NumberOfSummations);
            Assert.Equal(9f, profile.MaxIntensity);
            Assert.Equal(new[] { 0.5 }, RoundTrip(new ProfileSpectrumDouble(1, 0f, 1f, new[] { 0.5 })).Intensities);
            Assert.Equal(new[] { 0.5f }, RoundTrip(new ProfileSpectrumFloat(1, 0f, 1f, new[] { 0.5f })).Intensities);
            Assert.Equal(new[] { 5 }, RoundTrip(new ProfileSpectrumInt32(1, 0f, 1f, new[] { 5 })).Intensities);
            Assert.Equal(new[] { 5L }, RoundTrip(new ProfileSpectrumInt64(1, 0f, 1f, new[] { 5L })).Intensities);

            var transformator = new TransformatorTOF(1, 2, 3);
            // Assert.Same requires the rebuilt state to hold the very transformator instance that
            // was written, not an equal copy.
            Assert.Same(transformator, RoundTrip(new CalibrationStateBase(transformator)).Transformator);
            Assert.Equal(4, RoundTrip(new TraceSourceDeclarationPumpSolvent("d", "i", "id", 1, 2, 0.5, 3, 4, 5)).Pump);
            // Test31 is checked indirectly: the round-tripped object is serialized again and its
            // raw entries are read back by key.
            var test3 = RoundTrip(new Test31(1, new[] { 2 }, "s", 5f, 1u, new uint[0], Guid.Empty, null));
            var written = new SerializationInfo(typeof(Test31), new FormatterConverter());
            test3.GetObjectData(written, new StreamingContext());
            Assert.Equal(1, written.GetInt32("SomeInt"));
            Assert.Equal(new[] { 2 }, written.GetValue("IntArray", typeof(int[])));
            Assert.Equal("s", written.GetString("SomeString"));
            Assert.Equal(5f, written.GetSingle("SomeFloat"));
        }
    }
}
