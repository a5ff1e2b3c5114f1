namespace BravaRex.Common
{
    /// <summary>
    /// Members take implicit values counted from 0. DidNotAttempt is 0 and Success is 1, so a zero
    /// value means nothing was tried, not success. Inserting a member shifts every later value, so
    /// add new codes at the end.
    /// </summary>
    public enum TuningErrorCode
    {
        /// <summary>
        /// The operation was not attempted and details are not known.
        /// This is the default initial state.
        /// </summary>
        DidNotAttempt,

        /// <summary>
        /// The operation succeeded.
        /// </summary>
        Success,

        /// <summary>
        /// The operation failed for any reason not specifically covered by other error codes.
        /// </summary>
        UnknownTuningFailure,

        /// <summary>
        /// The value the tool is trying to assign to a tunable control is invalid.
        /// Example: assigning a string to a float-valued control.
        /// </summary>
        InvalidProposal,

        /// <summary>
        /// Attempting to write to a read-only control.
        /// </summary>
        ReadOnlyControl,

        /// <summary>
        /// Attempting to manipulate a control that is disabled on this system.
        /// Example: BCLK OC is disabled, and the tool is trying to set BCLK frequency.
        /// </summary>
        DisabledControl,

        /// <summary>
        /// The requested control does not exist in UEFI.
        /// </summary>
        ControlDoesNotExist,

        /// <summary>
        /// Attempting to tune when in ISO mode, where a tuned configuration can never
        /// be applied.
        /// </summary>
        BlockedByISO,

        /// <summary>
        /// Attempting to tune when undervolt protection is blocking it.
        /// </summary>
        UndervoltProtection,

        /// <summary>
        /// Attempting to set a voltage above what the hardware can set, and not in ISO mode.
        /// </summary>
        VoltageExceedsLimit,

        /// <summary>
        /// Attempting to set a voltage value not supported by the hardware.
        /// </summary>
        UnsupportedValueRequested,

        /// <summary>
        /// This has the implicit value 11. Moving it also changes the value of TryAgain and every
        /// code after it.
        /// </summary>
        IllegalVRAddress,

        /// <summary>
        /// Write was evaluated as relatively benign, but something went wrong. Request a re-try
        /// for best effect.
        /// </summary>
        TryAgain,

        /// <summary>
        /// An XMP frequency could not be set because a related control limits the frequency. For
        /// example, LLC ratio limits max MC frequency.
        /// </summary>
        XMPFrequencyLimitedByDependentControl,

        /// <summary>
        /// An XMP subtiming control could not be set because a the DRAM frequency limits the control.
        /// For example, tRCDs has a dependency on DRAM frequency.
        /// </summary>
        XMPControlLimitedByFrequency,

        /// <summary>
        /// Core P Ratio Limit was set above default_max, raising an exception.
        /// </summary>
        RatioExceedsLimits,

        /// <summary>
        /// The mailbox reported a FIVR error on a client platform: tuning is locked out by the
        /// hardware.
        /// </summary>
        HardwareLockoutClient,

        /// <summary>
        /// The mailbox reported a FIVR error on a server platform: tuning is locked out by the
        /// hardware.
        /// </summary>
        HardwareLockoutServer
    }
}
