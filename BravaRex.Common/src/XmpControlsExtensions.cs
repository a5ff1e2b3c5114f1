/*
 * Tells whether an XmpControls value is a voltage kind by exact match.
 */
using BravaRex.XmpCommon;

namespace BravaRex.Common
{
    public static class XmpControlsExtensions
    {
        public static bool IsVoltage(this XmpControls xmpType)
        {
            // Cases match whole values, so PreVoltage|SoftVoltage gives false while all four flags
            // together give true.
            switch (xmpType)
            {
                case XmpControls.PreVoltage:
                case XmpControls.SoftVoltage:
                case XmpControls.Memory_N_Voltage:
                case (XmpControls.Memory_N_Voltage | XmpControls.Core | XmpControls.SoftVoltage | XmpControls.PreVoltage):
                    return true;
                default:
                    break;
            }

            return false;
        }
    }
}
