/*
 * Lays out four 32-bit integers back to back, a 16-byte block that IMsrService.ReadPerCoreCpuInfo
 * returns for each core.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BravaRex.HardwareServices
{
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "Struct is not compared")]
    [SuppressMessage("Microsoft.Portability", "CA1900:ValueTypeFieldsShouldBePortable", MessageId = "CpuInfoArray", Justification = "Item doesn't need to be portable")]
    public struct CpuPerCoreInfo
    {
        /// <summary>
        /// Offsets step by sizeof(uint), which is 4, so the fields sit at bytes 0, 4, 8 and 12 with
        /// no padding.
        /// </summary>
        [FieldOffset(0 * sizeof(uint))]
        public int CpuInfo0;
        [FieldOffset(1 * sizeof(uint))]
        public int CpuInfo1;
        [FieldOffset(2 * sizeof(uint))]
        public int CpuInfo2;
        [FieldOffset(3 * sizeof(uint))]
        public int CpuInfo3;
    }
}
