namespace BravaRex.Common
{
    /// <summary>
    /// The override, offset and mode control ids of one voltage domain.
    /// </summary>
    public class VoltageControlSet
    {
        public VoltageControlSet(uint overrideId, uint offsetId, uint modeId)
        {
            OverrideId = overrideId;
            OffsetId = offsetId;
            ModeId = modeId;
        }

        public uint OverrideId { get; private set; }

        public uint OffsetId { get; private set; }

        public uint ModeId { get; private set; }
    }
}
