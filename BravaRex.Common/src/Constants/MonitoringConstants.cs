using BravaRex.Common.DataFormats;

namespace BravaRex.Common.Constants
{
    /// <summary>
    /// Constants for the monitoring functionalities
    /// </summary>
    public static class MonitoringConstants
    {
        /// <summary>
        /// The value used when a monitored value is undefined.
        /// </summary>
        public static int MonitorUndefinedValue
        {
            // int.MaxValue serves as a sentinel, so a real reading must never reach that value.
            get { return int.MaxValue; }
        }
    }
}
