/*
 * Covers the static CLFunction helpers: applying bid forms to a price, validating bid text,
 * translating match-type and status codes to display names and back, and unpacking a gzipped
 * BinaryFormatter payload.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace NorraTor.Function.Tests
{
    public class CLFunctionTests
    {
        [Theory]
        [InlineData("~80", 1.6)]   // 80% of the price
        [InlineData("^10%", 2.2)]  // up by 10%
        [InlineData("^0.5", 2.5)]  // up by 0.5
        [InlineData("-10%", 1.8)]  // down by 10%
        [InlineData("-0.3", 1.7)]  // down by 0.3
        [InlineData("1.5", 1.5)]   // a fixed price
        public void GetPriceAppliesTheBidFormToThePrice(string bid, double expected)
        {
            double price = 2.0;
            Assert.True(CLFunction.GetPrice(bid, ref price));
            // Each case starts from 2.0, so "^10%" gives 2.2 and "-0.3" gives 1.7; the comparison
            // is exact, with no precision argument.
            Assert.Equal(expected, price);
        }

        [Fact]
        public void PriceRulesRefuseEmptyOrMalformedBids()
        {
            double price = 2.0;
            Assert.False(CLFunction.GetPrice("", ref price));
            // A refused bid leaves the ref price untouched.
            Assert.Equal(2.0, price);
            Assert.True(CLFunction.CheckPrice("^10%"));
            Assert.True(CLFunction.CheckPrice("~80"));
            Assert.False(CLFunction.CheckPrice("~x"));
            Assert.False(CLFunction.CheckPrice("^%"));
            Assert.False(CLFunction.CheckPrice("abc"));
        }

        [Fact]
        public void MatchTypesAndStatusesTranslateBothWays()
        {
            // Codes and English names both translate, and an unknown code such as "7" comes back
            // unchanged, while a name with no code gives -1.
            Assert.Equal("广泛", CLFunction.TransAGMatchType("2"));
            Assert.Equal("精确", CLFunction.TransAGMatchType("exact"));
            Assert.Equal("硬广", CLFunction.TransAGMatchType("99"));
            Assert.Equal("7", CLFunction.TransAGMatchType("7"));
            Assert.Equal(3, CLFunction.GetAGMatchTypeCode("短语匹配"));
            Assert.Equal(-1, CLFunction.GetAGMatchTypeCode("other"));
            Assert.Equal("暂停推广", CLFunction.TransAGStatus("4"));
            Assert.Equal("未知", CLFunction.TransAGStatus("-1"));
            Assert.Equal("-", CLFunction.TransAGStatus("3"));
        }

        [Fact]
        public void UnzipResultRestoresAGzippedBinaryFormatterPayload()
        {
            var rows = new List<string> { "计划A", "unit-2" };
            var raw = new MemoryStream();
            new BinaryFormatter().Serialize(raw, rows);
            var zipped = new MemoryStream();
            // The using block closes the gzip stream so its footer is written before zipped is
            // read; leaveOpen keeps the MemoryStream itself usable.
            using (var gz = new GZipStream(zipped, CompressionMode.Compress, true))
                gz.Write(raw.ToArray(), 0, (int)raw.Length);

            Assert.Equal(rows, (List<string>)CLFunction.UnzipResult(zipped.ToArray()));
        }
    }
}
