/*
 * Fixed-layout block with two 64-bit timing counters at byte offsets 0 and 8, followed by
 * references to the group affinity and per-core MSR data arrays.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BravaRex.HardwareServices
{
    [Serializable]
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "Struct is not compared")]
    [SuppressMessage("Microsoft.Portability", "CA1900:ValueTypeFieldsShouldBePortable", MessageId = "MsrData", Justification = "Item doesn't need to be portable")]
    public struct RawMsrCoreReadOutput
    {
        [FieldOffset(0)]
        public ulong MsSinceLastReboot;

        [FieldOffset(8)]
        public ulong CyclesSinceLastReboot;

        [FieldOffset(16)]
        public ulong[] GroupAffinities;

        /// <summary>
        /// MsrData is a jagged array, so each inner array can hold a different number of values.
        /// </summary>
        [FieldOffset(32)]
        public ulong[][] MsrData;
    }
}
