namespace BravaRex.Common
{
    /// <summary>
    /// The values match the Win32 power broadcast event codes, so members are matched by value and
    /// declaration order is irrelevant. Here 18 is 0x12 and 10 is 0xA.
    /// </summary>
    internal enum PowerManagementEvent : ushort
    {
        /// <summary>
        ///   Indicates that the system is entering Standby mode in response to an application request.
        /// </summary>
        EnteringSuspend = 4,

        ResumeFromSuspend = 7,

        ResumeAutomatic = 18,

        /// <summary>
        ///   The computing machine's AC adapter went online or offline. The power status of the power sources (battery,
        ///   backup battery, and APM status) also changed.
        /// </summary>
        PowerStatusChange = 10,

        /// <summary>
        ///   Notification of OEM event.
        /// </summary>
        OemEvent = 11
    }
}
