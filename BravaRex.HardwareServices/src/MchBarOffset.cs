namespace BravaRex.HardwareServices
{
    /// <summary>
    /// Logical indexes translated by the MCHBAR service into the register offsets named in each
    /// summary; values are part of the contract and must not be renumbered.
    /// </summary>
    public enum MchBarOffset : uint
    {
        /// <summary>
        /// Not a real offset, only used to send a command to GT PM FW
        /// </summary>
        TurboGraphicsPerfStatus = 0,

        /// <summary>
        /// SAFF HSW DDR Control (MCHBAR+0x58F4)
        /// </summary>
        DDRHighMemFreq = 1,

        /// <summary>
        /// CPU's Power Limit 1 Override (MCHBAR+0x59B0)
        /// </summary>
        ShortTurboPowerLimit = 2,

        /// <summary>
        /// CPU's Power Limit 2 Override (MCHBAR+0x59A0)
        /// </summary>
        ExtendedTurboPowerLimit = 3,

        /// <summary>
        /// GT FPS Limiter (MCHBAR+0x7178)
        /// </summary>
        GraphicsPerfLimit = 4,

        /// <summary>
        /// GT TCC Offset (MCHBAR+0x597C)
        /// </summary>
        GraphicsTccOffset = 5,

        /// <summary>
        /// GT Ratio Limit (MCHBAR+0x5998)
        /// </summary>
        GraphicsTurboRatioLimit = 6,

        /// <summary>
        /// MCHBAR offset for BIOS mailbox interface.
        /// </summary>
        BiosMailboxInterfaceRegister = 7,

        /// <summary>
        /// MCHBAR offset for BIOS mailbox data.
        /// </summary>
        BiosMailboxDataRegister = 8,

        /// <summary>
        /// Reference Clock Frequency (MCHBAR+0x5880)
        /// </summary>
        ReferenceClockFrequency = 9,

        /// <summary>
        /// System Agent Voltage (MCHBAR+0x5014)
        /// </summary>
        SystemAgentVoltage = 10,

        /// <summary>
        /// SAFF Memory Controller Pre Timings (MCHBAR+0x58D0) channel 0
        /// </summary>
        SystemMemoryPreTimingsCh0 = 11,

        /// <summary>
        /// SAFF Memory Controller Pre Timings (MCHBAR+0x58D0) channel 1
        /// </summary>
        SystemMemoryPreTimingsCh1 = 12,

        /// <summary>
        /// SAFF Memory Controller Odt Timings (MCHBAR+0x58E0) channel 0
        /// </summary>
        SystemMemoryOdtTimingsCh0 = 13,

        /// <summary>
        /// SAFF Memory Controller Odt Timings (MCHBAR+0x58E0) channel 1
        /// </summary>
        SystemMemoryOdtTimingsCh1 = 14,

        /// <summary>
        /// SAFF Memory Controller Scheduler Timings (MCHBAR+0x58EC) channel 0 for Rocket Lake
        /// </summary>
        SystemMemorySchedulerTimingsCh0RKL = 15,

        /// <summary>
        /// SAFF Memory Controller Scheduler Timings (MCHBAR+0x58EC) channel 1 for Rocket Lake
        /// </summary>
        SystemMemorySchedulerTimingsCh1RKL = 16,

        /// <summary>
        /// SAFF Memory Controller Scheduler Timings (MCHBAR+0x58EC) channel 0 for Comet Lake
        /// </summary>
        SystemMemorySchedulerTimingsCh0CML = 17,

        /// <summary>
        /// SAFF Memory Controller Scheduler Timings (MCHBAR+0x58EC) channel 1 for Comet Lake
        /// </summary>
        SystemMemorySchedulerTimingsCh1CML = 18,

        /// <summary>
        /// SAFF Memory Controller Refresh Timings (MCHBAR+0x58F0) channel 0
        /// </summary>
        SystemMemoryRefreshTimingsCh0 = 19,

        /// <summary>
        /// SAFF Memory Controller Refresh Timings (MCHBAR+0x58F0) channel 1
        /// </summary>
        SystemMemoryRefreshTimingsCh1 = 20,

        /// <summary>
        /// Lower Memory Controller Pre Timings (MCHBAR+0x506C) controller 0 channel 0
        /// </summary>
        SystemMemoryPreTimingsLowerADLMc0Ch0 = 21,

        /// <summary>
        /// Upper Memory Controller Pre Timings (MCHBAR+0x507C) controller 0 channel 0 UpperMemTmgCr_Mc0Ch0TmgCkeRankDelay
        /// </summary>
        SystemMemoryPreTimingsUpperADLMc0Ch0 = 22,

        /// <summary>
        /// Lower Memory Controller Pre Timings (MCHBAR+0x106C) controller 0 channel 1
        /// </summary>
        SystemMemoryPreTimingsLowerADLMc0Ch1 = 23,

        /// <summary>
        /// Upper Memory Controller Pre Timings (MCHBAR+0x107C) controller 0 channel 1 UpperMemTmgCr_Mc0Ch1TmgCkeRankDelay
        /// </summary>
        SystemMemoryPreTimingsUpperADLMc0Ch1 = 24,

        /// <summary>
        /// Lower Memory Controller Pre Timings (MCHBAR+0x306C) controller 1 channel 0
        /// </summary>
        SystemMemoryPreTimingsLowerADLMc1Ch0 = 25,

        /// <summary>
        /// Upper Memory Controller Pre Timings (MCHBAR+0x307C) controller 1 channel 0 UpperMemTmgCr_Mc1Ch0TmgCkeRankDelay
        /// </summary>
        SystemMemoryPreTimingsUpperADLMc1Ch0 = 26,

        /// <summary>
        /// Lower Memory Controller Pre Timings (MCHBAR+0x406C) controller 1 channel 1
        /// </summary>
        SystemMemoryPreTimingsLowerADLMc1Ch1 = 27,

        /// <summary>
        /// Upper Memory Controller Pre Timings (MCHBAR+0x407C) controller 1 channel 1 UpperMemTmgCr_Mc1Ch1TmgCkeRankDelay
        /// </summary>
        SystemMemoryPreTimingsUpperADLMc1Ch1 = 28,

        /// <summary>
        /// Memory Controller Odt Timings (MCHBAR+0x5120) controller 0 channel 0
        /// </summary>
        SystemMemoryOdtTimingsADLMc0Ch0 = 29,

        /// <summary>
        /// Memory Controller Odt Timings (MCHBAR+0x1120) controller 0 channel 1
        /// </summary>
        SystemMemoryOdtTimingsADLMc0Ch1 = 30,

        /// <summary>
        /// Memory Controller Odt Timings (MCHBAR+0x3120) controller 1 channel 0
        /// </summary>
        SystemMemoryOdtTimingsADLMc1Ch0 = 31,

        /// <summary>
        /// Memory Controller Odt Timings (MCHBAR+0x4120) controller 1 channel 1
        /// </summary>
        SystemMemoryOdtTimingsADLMc1Ch1 = 32,

        /// <summary>
        /// Memory Controller Scheduler Timings (MCHBAR+0x5084) controller 0 channel 0 MrcSdtDuration DtSchedSt0BDDuration
        /// </summary>
        SystemMemorySchedulerTimingsADLMc0Ch0 = 33,

        /// <summary>
        /// Memory Controller Scheduler Timings (MCHBAR+0x1084) controller 0 channel 1 MrcSdtDuration DtSchedSt0BDDuration
        /// </summary>
        SystemMemorySchedulerTimingsADLMc0Ch1 = 34,

        /// <summary>
        /// Memory Controller Scheduler Timings (MCHBAR+0x3084) controller 1 channel 0 MrcSdtDuration DtSchedSt0BDDuration
        /// </summary>
        SystemMemorySchedulerTimingsADLMc1Ch0 = 35,

        /// <summary>
        /// Memory Controller Scheduler Timings (MCHBAR+0x4084) controller 1 channel 1 MrcSdtDuration DtSchedSt0BDDuration
        /// </summary>
        SystemMemorySchedulerTimingsADLMc1Ch1 = 36,

        /// <summary>
        /// Memory Controller Refresh Timings (MCHBAR+0x4490) controller 0 channel 0 RefreshHpWm RefreshHpWmHpWmMuliplier
        /// </summary>
        SystemMemoryRefreshTimingsADLMc0Ch0 = 37,

        /// <summary>
        /// Memory Controller Refresh Timings (MCHBAR+0x4C90) controller 0 channel 1 RefreshHpWm RefreshHpWmHpWmMuliplier
        /// </summary>
        SystemMemoryRefreshTimingsADLMc0Ch1 = 38,

        /// <summary>
        /// Memory Controller Refresh Timings (MCHBAR+0x5490) controller 1 channel 0 RefreshHpWm RefreshHpWmHpWmMuliplier
        /// </summary>
        SystemMemoryRefreshTimingsADLMc1Ch0 = 39,

        /// <summary>
        /// Memory Controller Refresh Timings (MCHBAR+0x5C90) controller 1 channel 1 RefreshHpWm RefreshHpWmHpWmMuliplier
        /// </summary>
        SystemMemoryRefreshTimingsADLMc1Ch1 = 40,

        /// <summary>
        /// MC0 CH0 MC INIT STATE MCHBAR (MC0_CR_MC_INIT_STATE_MCHBAR) 0x58FC
        /// </summary>
        SystemMemoryMcInitStateADLMc0Ch0 = 41,

        /// <summary>
        /// MC1 CH0 MC INIT STATE MCHBAR (MC1_CR_MC_INIT_STATE_MCHBAR) 0x50FC
        /// </summary>
        SystemMemoryMcInitStateADLMc1Ch0 = 42,
    }
}
