/*
 * Holds the result of IMsrService.ReadRawMultiCoreMsr: two timing counters and MSR values keyed by
 * core id.
 */
using System.Collections.Generic;

namespace BravaRex.HardwareServices
{
    public class MsrCoreReadOutput
    {
        public MsrCoreReadOutput()
        {
            // Starts with an empty dictionary, so entries can be added without a null check,
            // though the setter can still replace it.
            PerCoreMsrData = new Dictionary<int, ulong>();
        }

        public ulong MsSinceLastReboot { get; set; }
        public ulong CyclesSinceLastReboot { get; set; }
        public Dictionary<int, ulong> PerCoreMsrData { get; set; }
    }
}
