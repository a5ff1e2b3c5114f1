/*
 * Keeps the current AC line status, reading it once at construction and again whenever the system
 * reports a power status change. It updates the property first and then raises PowerStatusChanged
 * with the new value. PowerLineStatusEventArgs only carries that value.
 */
using System;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BravaRex.Common.ProcessWatcher
{
    public class PowerLineStatusEventArgs : EventArgs
    {
        private readonly PowerLineStatus status;

        public PowerLineStatusEventArgs(PowerLineStatus status)
        {
            this.status = status;
        }

        public PowerLineStatus PowerStatus
        {
            get { return this.status; }
        }
    }

    public class PowerWatcher : IPowerWatcher
    {
        public event EventHandler<PowerLineStatusEventArgs> PowerStatusChanged = (a, b) => { };

        public PowerWatcher()
        {
            Func<PowerLineStatus> getStatus = () => SystemInformation.PowerStatus.PowerLineStatus;
            this.PowerLineStatus = getStatus();

            // Only StatusChange events refresh the value; other power mode notifications are
            // ignored.
            SystemEvents.PowerModeChanged += (sender, e) =>
                {
                    if (e.Mode == PowerModes.StatusChange)
                    {
                        PowerLineStatus power = getStatus();
                        this.PowerLineStatus = power;

                        PowerStatusChanged(this, new PowerLineStatusEventArgs(power));
                    }
                };
        }

        public PowerLineStatus PowerLineStatus { get; private set; }

        public float BatteryLifePercent
        {
            // Read live on each access rather than cached, so it does not wait for a status change
            // event.
            get { return SystemInformation.PowerStatus.BatteryLifePercent; }
        }
    }
}
