/*
 * Lists sensors and fan controllers, reads a sensor value by monitor id, starts and stops
 * monitoring, and sets fan controller duty cycles.
 */
using System.Collections.Generic;

namespace BravaRex.HardwareServices
{
    public interface IThermalHardwareService
    {
        decimal ReadSensorData(uint monitorId);

        IEnumerable<ISensorHardwareData> SensorData
        {
            get;
        }

        IEnumerable<IControllerHardwareData> FanControllerData
        {
            get;
        }

        void StartMonitoring();
        void StopMonitoring();

        /// <summary>
        /// The automatic and dutyCycle arguments match the Automatic and ManualDutyCycle properties
        /// of IControllerHardwareData.
        /// </summary>
        bool WriteControllerDutyCycle(uint controllerId, bool automatic, decimal dutyCycle);
    }
}
