using System.Collections.Generic;

namespace BravaRex.HardwareServices
{
    /// <summary>
    /// Clock IDs come from GetClockId and are then passed to the frequency calls; all frequencies
    /// are in Hz.
    /// </summary>
    public interface IIccHardwareService
    {
        /// <summary>
        /// Returns the IDs of clocks with the given clock use. A particular clock use
        /// may be used by more than one clock.
        /// </summary>
        IEnumerable<uint> GetClockId(IccClockUsage usage);

        /// <summary>
        /// Returns a list of frequencies (in Hz, not Mhz). The frequency values are not sorted.
        /// Use List.Sort() to sort the values in increasing order.
        /// </summary>
        IEnumerable<ulong> GetClockFrequencies(uint clockId);

        /// <summary>
        /// Reads the frequency for the given clock. The frequency is in Hz, not Mhz.
        /// </summary>
        ulong ReadRuntimeClockSetting(uint clockId);

        /// <summary>
        /// Sets the frequency for the given clock. The frequency must be in Hz,
        /// not Mhz, and it must be on the boundary of a supported frequency.
        /// </summary>
        void SetRuntimeClockSetting(uint clockId, ulong frequency);
    }
}
