using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex.Common.DataFormats
{
    /// <summary>
    /// A Scaled Data Format is just a simple linear scale that allows
    /// converting an integer into a decimal. To use it, simply multiple
    /// the integer by the scaleFactor.
    ///
    /// for example, a scaleFactor 0.0625 allows integer 1 to convert to 1/16, and 2
    /// to convert to 2/16, etc.
    /// </summary>
    public class ScaledDataFormat : IValueFormat<decimal>
    {
        /// <summary>
        /// Used to multiple BIOS-level integer by to convert to desired 
        /// decimal.
        /// </summary>
        private decimal _scaleFactor;

        /// <summary>
        /// Scaled Data Format constructor takes a scale factor
        /// to use for conversion.
        /// </summary>
        /// <param name="scaleFactor">decimal value to use when converting BIOS-level integers</param>
        public ScaledDataFormat(decimal scaleFactor)
        {
            _scaleFactor = scaleFactor;
        }

        /// <summary>
        /// Returns the corresponding decimal value that corresponds to 
        /// the binaryValue passed in.
        /// </summary>
        /// <param name="binaryValue">binaryValue to convert to decimal</param>
        /// <returns></returns>
        public decimal BytesToValue(uint binaryValue)
        {
            // Example: with a scale factor of 0.0625, the integer 24 becomes 1.5.
            return _scaleFactor * binaryValue;
        }

        /// <summary>
        /// Converts the passed in decimal value to the corresponding BIOS-level
        /// binary value.
        /// </summary>
        /// <param name="value">decimal value to convert to corresponding binary value.</param>
        /// <returns></returns>
        public uint ValueToBytes(decimal value)
        {
            // The result is rounded to the nearest step. Math.Round on a decimal uses banker's
            // rounding, so a value of exactly 2.5 steps rounds to 2. A zero scale factor throws
            // DivideByZeroException, and a negative or out-of-range quotient throws
            // OverflowException.
            return Convert.ToUInt32(Math.Round((value / _scaleFactor),0));
        }
         
        /// <summary>
        /// Get all bytes to value conversions in the given range of bytes
        /// </summary>
        /// <param name="minimumValue">minimum bytes value to be converted</param>
        /// <param name="maximumValue">maximum bytes value to be converted</param>
        /// <returns>Dictionary of bytes with value</returns>
        public Dictionary<uint, decimal> GetValueList(uint minimumValue, uint maximumValue)
        {
            Dictionary<uint, decimal> result = new Dictionary<uint, decimal>();
            // If maximumValue is uint.MaxValue, v++ wraps to 0 and this loop never ends. If
            // minimumValue is greater than maximumValue, the result is empty.
            for (uint v = minimumValue; v <= maximumValue; v++)
            {
                result[v] = BytesToValue(v);
            }
            return result;
        }


        #region IValueFormat comparator methods
        /// <summary>
        /// Gets the comparing value that is higher
        /// </summary>
        /// <param name="val1">value to compare</param>
        /// <param name="val2">value to compare</param>
        public uint Max(uint val1, uint val2)
        {
            return Math.Max(val1, val2);
        }

        public uint Max(IEnumerable<uint> values)
        {
            // Throws InvalidOperationException on an empty sequence.
            return values.Max();
        }

        /// <summary>
        /// Gets the comparing value that is lower
        /// </summary>
        /// <param name="val1">value to compare</param>
        /// <param name="val2">value to compare</param>
        /// <returns></returns>
        public uint Min(uint val1, uint val2)
        {
            return Math.Min(val1, val2);
        }

        public uint Min(IEnumerable<uint> values)
        {
            // Throws InvalidOperationException on an empty sequence.
            return values.Min();
        }
        #endregion
    }
}
