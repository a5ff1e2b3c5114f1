using System.Collections.Generic;

namespace BravaRex.Common.DataFormats
{
    /// <summary>
    /// Converts between the raw integer of a hardware field and its value. The comparator methods
    /// compare raw integers by the values they stand for.
    /// </summary>
    public interface IValueFormat<T>
    {
        T BytesToValue(uint binaryValue);

        uint ValueToBytes(T value);

        Dictionary<uint, T> GetValueList(uint minimumValue, uint maximumValue);

        uint Max(uint val1, uint val2);

        uint Max(IEnumerable<uint> values);

        uint Min(uint val1, uint val2);

        uint Min(IEnumerable<uint> values);
    }
}
