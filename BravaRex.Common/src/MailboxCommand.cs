namespace BravaRex.Common
{
    /// <summary>
    /// The values are the command codes themselves, so do not renumber them. From 16 on, each write
    /// is its read plus one: VoltageFreqRead is 16 and VoltageFreqWrite is 17.
    /// </summary>
    public enum MailboxCommand
    {
        InvalidCommand = 0,
        OCCapabilityRead = 1,
        PerCoreCapabilityRead = 2,
        DdrInfoRead = 3,
        ICCMaxVRRead = 4,
        ReferenceClkMonitorRead = 5,
        FusedRatioAndVoltageRead = 7,
        VoltageFloorRead = 9,
        VoltageFreqRead = 16,
        VoltageFreqWrite = 17,
        SVIDConfigRead = 18,
        SVIDConfigWrite = 19,
        MiscGlobalConfigRead = 20,
        MiscGlobalConfigWrite = 21,
        ICCMaxRead = 22,
        ICCMaxWrite = 23,
        ResidencyStateRegulationRead = 24,
        ResidencyStateRegulationWrite = 25,
        // Deprecated
        AVXOffsetControlRead = 26,
        // Deprecated
        AVXOffsetControlWrite = 27,
        FavoredCoreRead = 28,
        FavoredCoreWrite = 29,
        RealTimeMemoryRead = 30,
        RealTimeMemoryWrite = 31,
        AVXScaleFactorRead = 32,
        AVXScaleFactorWrite = 33,
        VccINVoltageOverrideReadTGL = 34,
        VccINVoltageOverrideWriteTGL = 35,
        TVBRead = 36,
        TVBWrite = 37,
        /// <summary>
        /// This shares 34 with VccINVoltageOverrideReadTGL, and BclkWrite shares 35. A switch can
        /// hold only one case per value, and 34 may print as either name.
        /// </summary>
        BclkRead = 34,
        BclkWrite = 35,

        /// <summary>
        /// Used to query for newer OC Mailbox commands that are supported, such as Px ratio.
        /// </summary>
        GranularRatioSupportRead = 38,

        /// <summary>
        /// Later Alderlake CPUs(B0 and later) uses GranularRatioSupport command to query support
        /// for specific granular OC mailbox commands. All others resort to Command 19 to verify support.
        /// </summary>
        GranularRatioSupportWrite = 39,

        MaximumVoltageLimitRead = 40,
    }
}
