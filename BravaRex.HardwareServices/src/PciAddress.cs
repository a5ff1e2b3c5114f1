namespace BravaRex.HardwareServices
{
    /// <summary>
    /// PCI Addresses needed in SCC for some extreme features
    /// </summary>
    public enum PciAddress : uint
    {
        /// <summary>
        /// MCHBAR Base Address Register (Device 0, Function 0, Offset 0x48)
        /// </summary>
        MchbarBase = 0,

        /// <summary>
        /// Runtime Turbo Register - This data is shared over MCHBAR and SMRAM, but PCI config space is easier to use.
        /// Pre-3rd gen implementation (AmberLake) - Applicable for all Intel x86 platform planned to be released
        /// before MTL
        /// </summary>
        RuntimeTurbo = 1,

        /// <summary>
        /// Turbo Power Limit Register (Device 0, Function 0, Offset 0x59E0) - Pre-3rd gen implementation (AmberLake)
        /// </summary>
        TurboPowerLimit = 2,

        /// <summary>
        /// Runtime Turbo Register - This data is shared over MCHBAR and SMRAM, but PCI config space is easier to use.
        /// Pre-4th gen scalable server implementation (SPR/CWF)
        /// </summary>
        RuntimeTurboServerPreSPR = 3,

        /// <summary>
        /// Turbo Power Limit Register (Device 0, Function 0, Offset 0x59E0) - Pre-4th gen scalable server implementation (SPR/CWF)
        /// </summary>
        TurboPowerLimitServerPreSPR = 4,

        /// <summary>
        /// Runtime Turbo Register - This data is shared over MCHBAR and SMRAM, but PCI config space is easier to use.
        /// Applicable to Intel 4th gen scalable server platform (SPR/CWF) and beyond.
        /// </summary>
        RuntimeTurboServer = 5,

        /// <summary>
        /// Turbo Power Limit Register (Device 0, Function 0, Offset 0x59E0) - Applicable to Intel 4th gen scalable server platform (SPR/CWF) and beyond.
        /// </summary>
        TurboPowerLimitServer = 6
    }
}
