/*
 * Checks a compressor plugin that CompressorFactory finds by GUID. The factory must list the
 * plugin, report no standard compressor, and create an instance whose GUID and description match
 * its own. The instance must support all five element types and round-trip each of them, including
 * extreme and special values and an empty array. Unknown GUIDs must raise ArgumentException.
 */
using System;
using BellaVia.Data.Compression;
using Xunit;

namespace BellaVia.Tests
{
    public class CompressionTests
    {
        private static readonly Guid s_StandIn = new Guid("6E0C3B52-9A7D-4F1B-8C2E-5D4A3B2C1F00");

        [Fact]
        public void PluginCompressesEveryTypeLosslessly()
        {
            var factory = new CompressorFactory();
            Assert.Contains(s_StandIn, factory.GetAvailableCompressors());
            Assert.Null(factory.CreateStandard());
            Assert.Equal(Guid.Empty, factory.GetStandardCompressorGuid());
            using (ICompressor compressor = factory.Create(s_StandIn))
            {
                Assert.Equal(s_StandIn, compressor.CompressorGuid);
                Assert.Equal(factory.GetCompressorDescription(s_StandIn), compressor.CompressorDescription);
                Assert.Contains("zlib", compressor.CompressorDescription);
                Assert.True(compressor.SupportsInt32 && compressor.SupportsUInt32 && compressor.SupportsInt64 && compressor.SupportsSingle && compressor.SupportsDouble);

                var ints = new int[1000];
                // The values cycle through -8..8 with period 17, so the 4000 raw bytes repeat and
                // must pack to fewer bytes.
                for (int i = 0; i < ints.Length; ++i) ints[i] = (i % 17) - 8;
                byte[] packed = compressor.CompressInt32(ints);
                Assert.True(packed.Length < ints.Length * 4);
                Assert.Equal(ints, compressor.DecompressInt32(packed));
                Assert.Equal(new uint[] { 0, uint.MaxValue, 7 }, compressor.DecompressUInt32(compressor.CompressUInt32(new uint[] { 0, uint.MaxValue, 7 })));
                Assert.Equal(new[] { long.MinValue, 1L }, compressor.DecompressInt64(compressor.CompressInt64(new[] { long.MinValue, 1L })));
                // xUnit compares floats with Equals, under which NaN equals NaN, so this checks
                // that NaN survives the round trip.
                Assert.Equal(new[] { 1.5f, -0f, float.NaN }, compressor.DecompressSingle(compressor.CompressSingle(new[] { 1.5f, -0f, float.NaN })));
                Assert.Equal(new[] { Math.PI, double.MaxValue }, compressor.DecompressDouble(compressor.CompressDouble(new[] { Math.PI, double.MaxValue })));
                Assert.Empty(compressor.DecompressDouble(compressor.CompressDouble(new double[0])));
            }
            Assert.Throws<ArgumentException>(() => factory.Create(Guid.NewGuid()));
            Assert.Throws<ArgumentException>(() => factory.GetCompressorDescription(Guid.NewGuid()));
        }
    }
}
