using System;

namespace BravaRex.XmpCommon
{
    /// <summary>
    /// Kinds of XMP control, one bit each, so a control can carry several of them at once.
    /// </summary>
    [Flags]
    public enum XmpControls
    {
        PreVoltage = 1 << 0,
        SoftVoltage = 1 << 1,
        Memory_N_Voltage = 1 << 2,
        Core = 1 << 3
    }
}
