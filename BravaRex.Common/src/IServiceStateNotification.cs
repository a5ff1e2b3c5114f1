using System;

namespace BravaRex.Common
{
    public interface IServiceStateNotification
    {
        /// <summary>
        /// Plain EventHandler events carry only the sender and EventArgs. Any state a handler needs
        /// must be read elsewhere.
        /// </summary>
        event EventHandler OnServicePreShutDown;
        event EventHandler OnServiceShutDown;
        event EventHandler OnSystemEnteringSuspend;
        event EventHandler OnSystemResumingFromSuspend;

        /// <summary>
        /// Registers the finalization routine for D3 wake (to restore platform to working state after resume)
        /// </summary>
        void RegisterWakeFinalizer(Action actionCallback);

        /// <summary>
        /// Registers the preparation routine for sleeping (preparing for D3 by writing certain settings)
        /// </summary>
        void RegisterSleepPreparer(Action actionCallback);
    }
}
