/*
 * Bit flags in a ulong for system compatibility problems, from unpatched microcode or Windows to
 * IPF and service state.
 */
using System;

namespace BravaRex.Common
{
    [Flags]
    public enum SystemCompatibility : ulong
    {
        /// <summary>
        /// Zero means no flags are set, so test it by equality, because HasFlag(SYSTEM_OK) is true
        /// for any value.
        /// </summary>
        SYSTEM_OK = 0,
        SYSTEM_UNCHECKED = 1 << 0, // 1

        UCODE_UNPATCHED =     1 << 2, // 4
        UCODE_UNPATCHABLE =   1 << 3, // 8
        WINDOWS_UNPATCHED =   1 << 4, // 16
        WINDOWS_UNPATCHABLE = 1 << 5, // 32
        NO_UV_PROTECTION =    1 << 6, // 64

        VBS_ENABLED =         1 << 7, // 128

        NON_INTEL_SYSTEM_DETECTED =  1 << 8, // 256

        IPF_INVALID_VERSION =  1 << 9,  // 512
        IPF_ERROR =            1 << 10, // 1024
        IPF_NOT_RUNNING =      1 << 11, // 2048

        SERVICE_NOT_RUNNING = 1 << 12, // 4096

        HARDWARE_OC_LOCKED = 1 << 13, // 8192

        IPF_REBOOT_REQUIRED = 1 << 14, // 16384
    }
}
