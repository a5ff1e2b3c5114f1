namespace BravaRex.HardwareServices
{
    /// <summary>
    /// Values index the clock ID array, so they must stay fixed and contiguous from 0 to 10.
    /// </summary>
    public enum IccClockUsage
    {
        BCLK = 0,

        DMI = 1,

        PEG = 2,

        PCIE = 3,

        PCI33 = 4,

        /// <summary>
        /// Was previously OSC1/RTC. This enum value should no longer
        /// be referenced, but the enum value should remain since it
        /// is used to index the clock ID array.
        /// </summary>
        Reserved0 = 5,

        SATA = 6,

        USB3 = 7,

        Gfx = 8,

        /// <summary>
        /// osc5 from icc controls the clock for the BendableGfx module in the SAIC (Set Affinity IP Core)
        /// </summary>
        GfxBending = 9,

        /// <summary>
        /// osc7 from icc controls the clock of the TSC (Time Stamp Counter, a 64-bit register present on all x86)
        /// </summary>
        TwentySevenMhz = 10
    }
}
