using System;
using System.Windows.Forms;

namespace BravaRex.Common.ProcessWatcher
{
    /// <summary>
    /// The power line and battery state, and a change of power line.
    /// </summary>
    public interface IPowerWatcher
    {
        event EventHandler<PowerLineStatusEventArgs> PowerStatusChanged;

        PowerLineStatus PowerLineStatus { get; }

        float BatteryLifePercent { get; }
    }

    /// <summary>
    /// Reports the start and stop of the processes named to Start.
    /// </summary>
    public interface IProcessWatcher : IDisposable
    {
        event EventHandler<ProcessEventArgs> ProcessStarted;

        event EventHandler<ProcessEventArgs> ProcessStopped;

        void Start(string[] processNames);

        void Stop();
    }
}
