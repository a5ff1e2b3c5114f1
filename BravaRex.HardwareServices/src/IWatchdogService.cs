using System;

namespace BravaRex.HardwareServices
{
    /// <summary>
    /// Hardware watchdog timer; once started it must be pinged within the timeout period.
    /// </summary>
    public interface IWatchdogService
    {
        bool IsEnabled { get; }
        bool IsRunning { get; }
        bool IsPostSupportEnabled { get; }
        bool Failed { get; }

        /// <summary>
        /// Time left before the watchdog expires.
        /// </summary>
        TimeSpan CurrentCountdownTime { get; }

        /// <summary>
        /// Maximum Timeout Period supported
        /// </summary>
        TimeSpan MaximumTimeoutPeriod { get; }

        /// <summary>
        /// Minimum Timeout Period supported
        /// </summary>
        TimeSpan MinimumTimeoutPeriod { get; }

        /// <summary>
        /// Timeout Resolution for watchdog [seconds]. Need to round off to this value because not all timeout[x] values
        /// are actually supported on Intel Project Scorpius. Until a better API is available, can't reason out what the max value
        /// is, so need to compute this.
        /// </summary>
        TimeSpan TimeoutResolution { get; }

        /// <summary>
        /// Resets the watchdog state.
        /// </summary>
        void Clear();

        /// <summary>
        /// Resets watchdog timer to custom timeout value specified by the user
        /// </summary>
        void Ping();

        /// <summary>
        /// Stops the watch dog.
        /// </summary>
        void Stop();

        /// <summary>
        /// Starts the watchdog and clears ping window
        /// </summary>
        /// <param name="timeout">Timeout period provided by user</param>
        void Start(TimeSpan timeout);

        /// <summary>
        /// Starts the watchdog and clears ping window
        /// </summary>
        /// <param name="timeout">Timeout period provided by user</param>
        void StartAtBoot(TimeSpan timeout);
    }
}
