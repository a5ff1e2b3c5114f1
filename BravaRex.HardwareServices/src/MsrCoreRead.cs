/*
 * Packs two group affinity masks and an MSR number into one fixed 20-byte layout for marshaling.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BravaRex.HardwareServices
{
    [Serializable]
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "Struct is not compared")]
    public struct MsrCoreRead
    {
        /// <summary>
        /// ByValArray with SizeConst 2 marshals the array inline as two 8-byte values filling bytes
        /// 0 to 15, so Msr starts at byte 16.
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public ulong[] GroupAffinities;

        [FieldOffset(16)]
        public uint Msr;
    }
}
