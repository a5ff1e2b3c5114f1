/*
 * Read-only view of one fan controller's id, manual duty cycle and automatic flag.
 */
namespace BravaRex.HardwareServices
{
    public interface IControllerHardwareData
    {
        uint FanControllerId
        {
            get;
        }

        decimal ManualDutyCycle
        {
            get;
        }

        bool Automatic
        {
            get;
        }
    }
}
