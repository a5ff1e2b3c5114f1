namespace BravaRex.Common.DataFormats
{
    /// <summary>
    /// The raw integer is the value: a scale of one.
    /// </summary>
    public class RawValueFormat : ScaledDataFormat
    {
        public RawValueFormat()
            : base(1m)
        {
        }
    }
}
