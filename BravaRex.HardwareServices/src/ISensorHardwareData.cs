/*
 * Describes one sensor by its monitor id together with its minimum and maximum values.
 */
namespace BravaRex.HardwareServices
{
    public interface ISensorHardwareData
    {
        uint MonitorId
        {
            get;
        }

        decimal Minimum
        {
            get;
        }

        decimal Maximum
        {
            get;
        }
    }
}
