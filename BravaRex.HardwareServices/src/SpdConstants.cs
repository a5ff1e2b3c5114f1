/*
 * Shared size limits and a sentinel value for SPD and XMP data handling.
 */
namespace BravaRex.HardwareServices
{
    public static class SpdConstants
    {
        public const int MAX_SPD_BYTES = 1024;
        public const int MAX_PROFILE_BYTES_DDR5 = 64;
        public const int MAX_XMP_WRITE_BYTES = 2;
        /// <summary>
        /// Uses int.MaxValue as a sentinel for a voltage with no defined value.
        /// </summary>
        public const int UNDEFINED_VOLTAGE = int.MaxValue;
    }
}
