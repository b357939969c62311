/*
 * Checks two storage utilities: that the CRC-32 hashing stream gives the well-known check value
 * for "123456789" even when the bytes arrive in two writes, and that ReplacementComparer sorts
 * replacement entries by descending key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BellaVia.Data.Transfer.ObjectModel;
using BellaVia.Storage.Utilities;
using BELLAVIA.AIDA.MINOS.d;
using Xunit;

namespace BellaVia.Tests
{
    public class StorageUtilityTests
    {
        [Fact]
        public void Crc32GivesTheStandardCheckValue()
        {
            HashableStream stream = new HashableStreamFactoryCRC32().Create(new MemoryStream());
            stream.StartHash();
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            // The 4 + 5 split shows that the hash carries over between writes.
            stream.Write(data, 0, 4);
            stream.Write(data, 4, 5);
            // StopHash's bytes are read with BitConverter, so this expected value assumes a
            // little-endian machine.
            Assert.Equal(0xCBF43926u, BitConverter.ToUInt32(stream.StopHash(), 0));
        }

        [Fact]
        public void ReplacementComparerOrdersHighestKeyFirst()
        {
            var entries = new List<VariableReplacementEntryBase>
            {
                new VariableReplacementEntryBase(new[] { "a" }, 2),
                new VariableReplacementEntryBase(new[] { "b" }, 7),
                new VariableReplacementEntryBase(new[] { "c" }, -1),
            };
            entries.Sort(new ReplacementComparer());
            // Keys 2, 7, -1 must come out as 7, 2, -1, which includes the negative key.
            Assert.Equal(new[] { 7, 2, -1 }, entries.ConvertAll(e => e.Key));
        }
    }
}
