/*
 * Tests ScaledDataFormat and QDecimalValueFormat conversions between raw and decimal values, their
 * value lists, and Max and Min, which compare by decoded value.
 */
using System;
using System.Collections.Generic;
using BravaRex.Common.DataFormats;
using Xunit;

namespace BravaRex.Tests
{
    public class DataFormatTests
    {
        [Fact]
        public void ScaledFormat_ScalesAndRoundsToTheNearestStep()
        {
            var format = new ScaledDataFormat(0.0625m);

            Assert.Equal(1.5m, format.BytesToValue(24));
            Assert.Equal(24u, format.ValueToBytes(1.5m));
            // 0.15625 is 2.5 steps of 0.0625, and the expected result for this halfway case is 2.
            Assert.Equal(2u, format.ValueToBytes(0.15625m));
            // The list includes both ends and is keyed by raw value.
            Assert.Equal(new Dictionary<uint, decimal> { [2] = 0.125m, [3] = 0.1875m, [4] = 0.25m }, format.GetValueList(2, 4));
            Assert.Equal(7u, format.Max(3, 7));
            Assert.Equal(3u, format.Min(new uint[] { 7, 3, 5 }));
        }

        [Fact]
        public void SignedQFormat_IsTwosComplementAndComparesByValue()
        {
            var millivolts = new QDecimalValueFormat("S0.10", 1000, 0);

            // In "S0.10" the top bit of 11 is the sign: 0x400 is -1024/1024 of the 1000 scale,
            // 0x7FF is about -0.98 (expected as -1), and 0x3FF is about 999.02 (expected as 999).
            Assert.Equal(-1000m, millivolts.BytesToValue(0x400));
            Assert.Equal(-1m, millivolts.BytesToValue(0x7FF));
            Assert.Equal(999m, millivolts.BytesToValue(0x3FF));
            Assert.Equal(0x400u, millivolts.ValueToBytes(-1000m));
            Assert.Equal(0x7FFu, millivolts.ValueToBytes(-1m));
            Assert.Equal(0x3FFu, millivolts.ValueToBytes(999m));
            // 1000 is above the largest positive value, 999, so it cannot be encoded.
            Assert.Throws<OverflowException>(() => millivolts.ValueToBytes(1000m));
            Assert.Equal(new Dictionary<uint, decimal> { [0x7FE] = -2m, [0x7FF] = -1m }, millivolts.GetValueList(0x7FE, 0x7FF));

            // Comparisons use the signed value, so 0x7FF (-1) is below 0x001 even though its raw
            // number is larger.
            Assert.Equal(0x001u, millivolts.Max(0x7FF, 0x001));
            Assert.Equal(0x7FFu, millivolts.Min(0x7FF, 0x001));
            Assert.Equal(0x3FFu, millivolts.Max(new uint[] { 0x7FF, 0x3FF, 0x400 }));
            Assert.Equal(0x400u, millivolts.Min(new uint[] { 0x7FF, 0x3FF, 0x400 }));
        }

        [Fact]
        public void UnsignedQFormat_UsesEveryBitForMagnitude()
        {
            var volts = new QDecimalValueFormat("U2.10", 1, 15);
            var guardband = new QDecimalValueFormat("U1.7", 1, 2);

            // Without a sign bit, 0xFFF is 4095/1024, while 0x7F and 0xFF are 127/128 and 255/128,
            // expected to two decimals as 0.99 and 1.99.
            Assert.Equal(3.9990234375m, volts.BytesToValue(0xFFF));
            Assert.Equal(0x600u, volts.ValueToBytes(1.5m));
            Assert.Equal(0xFFFu, volts.Max(0xFFF, 0x001));
            Assert.Equal(0.99m, guardband.BytesToValue(0x7F));
            Assert.Equal(1.99m, guardband.BytesToValue(0xFF));
        }
    }
}
