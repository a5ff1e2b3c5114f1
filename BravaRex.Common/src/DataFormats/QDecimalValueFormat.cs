using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BravaRex.Common.DataFormats
{
    /// <summary>
    /// Fixed point in Q notation: "S2.10" is signed with 2 integer and 10 fraction bits, held in
    /// two's complement over sign + integer + fraction bits (13); "U9.2" is unsigned over 11 bits.
    /// The value is raw / 2^fraction * scale, rounded to the given decimals.
    /// </summary>
    public class QDecimalValueFormat : IValueFormat<decimal>
    {
        private readonly bool _signed;
        private readonly int _totalBits;
        private readonly decimal _step;
        private readonly decimal _scale;
        private readonly int _decimals;

        public QDecimalValueFormat(string format, decimal scale, int decimals)
        {
            string[] bits = format.Substring(1).Split('.');
            int integerBits = int.Parse(bits[0], CultureInfo.InvariantCulture);
            int fractionBits = int.Parse(bits[1], CultureInfo.InvariantCulture);

            _signed = char.ToUpperInvariant(format[0]) == 'S';
            _totalBits = (_signed ? 1 : 0) + integerBits + fractionBits;
            // The value of one raw unit: 10 fraction bits give 1/1024.
            _step = 1m / (1L << fractionBits);
            _scale = scale;
            _decimals = decimals;
        }

        /// <summary>
        /// For S2.10 (13 bits) the raw range is -4096..4095; for U9.2 (11 bits) it is 0..2047.
        /// </summary>
        private long MinRaw => _signed ? -(1L << (_totalBits - 1)) : 0;

        private long MaxRaw => (_signed ? 1L << (_totalBits - 1) : 1L << _totalBits) - 1;

        public decimal BytesToValue(uint binaryValue)
        {
            // Bits above the field are ignored, and a raw value above MaxRaw is sign-extended:
            // 0x1FFF in S2.10 becomes -1.
            long raw = binaryValue & ((1L << _totalBits) - 1);
            if (raw > MaxRaw)
            {
                raw -= 1L << _totalBits;
            }

            return Math.Round(raw * _step * _scale, _decimals);
        }

        /// <summary>
        /// The nearest raw integer; a value outside the format's range throws OverflowException.
        /// </summary>
        public uint ValueToBytes(decimal value)
        {
            // Math.Round on a decimal sends midpoints to the even neighbour.
            long raw = (long)Math.Round(value / _scale / _step, 0);
            if (raw < MinRaw || raw > MaxRaw)
            {
                throw new OverflowException(string.Format(CultureInfo.InvariantCulture, "{0} is outside the range of the format", value));
            }

            // Masking turns a negative raw value back into its two's complement bits: -1 in S2.10
            // gives 0x1FFF.
            return (uint)(raw & ((1L << _totalBits) - 1));
        }

        public Dictionary<uint, decimal> GetValueList(uint minimumValue, uint maximumValue)
        {
            Dictionary<uint, decimal> result = new Dictionary<uint, decimal>();
            // The counter is a ulong, so a maximum of uint.MaxValue still ends the loop; a minimum
            // above the maximum gives an empty list.
            for (ulong raw = minimumValue; raw <= maximumValue; raw++)
            {
                result[(uint)raw] = BytesToValue((uint)raw);
            }

            return result;
        }

        public uint Max(uint val1, uint val2)
        {
            // On equal values the first argument wins.
            return BytesToValue(val1) >= BytesToValue(val2) ? val1 : val2;
        }

        public uint Max(IEnumerable<uint> values)
        {
            // Aggregate without a seed throws on an empty sequence.
            return values.Aggregate(Max);
        }

        public uint Min(uint val1, uint val2)
        {
            return BytesToValue(val1) <= BytesToValue(val2) ? val1 : val2;
        }

        public uint Min(IEnumerable<uint> values)
        {
            return values.Aggregate(Min);
        }
    }
}
