/*
 * Tracks which process owns the foreground window by polling on a background STA thread started in
 * the constructor. It raises PropertyChanged for ProcessId whenever that owner changes. The thread
 * loops on a wait handle with a timeout, so each timeout is one poll and signalling the handle
 * ends the loop. Dispose signals the handle, joins the thread and only then disposes the handle.
 * PropertyChanged is raised on the polling thread, not on the thread that created the watcher.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using BravaRex.Common;

namespace BravaRex.Common.ProcessWatcher
{
    public class ForegroundAppWatcher : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Poll interval in milliseconds, passed as the WaitOne timeout.
        /// </summary>
        private const int RefreshRate = 400;

        private AutoResetEvent waitHandle;

        private Thread appMonitorThread;

        private readonly PropertyChangedEventArgs processIdProperty = new PropertyChangedEventArgs("ProcessId");

        private bool disposed = false;

        /// <summary>
        /// Starts with an empty handler so NotifyPropertyChanged can invoke it without a null
        /// check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };

        public ForegroundAppWatcher()
        {
            try
            {
                this.waitHandle = new AutoResetEvent(false);
                this.appMonitorThread = new Thread((state) => this.Monitor());
                this.appMonitorThread.IsBackground = true;

                this.appMonitorThread.SetApartmentState(ApartmentState.STA);
                this.appMonitorThread.Start();
            }
            catch (Exception exc)
            {
                Log.LogError(exc + "Exception thrown while starting foreground app watcher");
            }
        }

        ~ForegroundAppWatcher()
        {
            // Dispose(false) does no work in this class; only the explicit Dispose path stops the
            // thread.
            this.Dispose(false);
        }

        public uint ProcessId { get; private set; }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.appMonitorThread != null)
                    {
                        // Set must come before Join: it makes the pending WaitOne return true so
                        // the loop exits, otherwise Join would wait forever.
                        this.waitHandle.Set();
                        this.appMonitorThread.Join();
                        this.appMonitorThread = null;
                    }

                    if (this.waitHandle != null)
                    {
                        // Disposed only after Join, so the polling thread can no longer be waiting
                        // on it.
                        this.waitHandle.Dispose();
                    }

                    // Note disposing has been done.
                    this.disposed = true;
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BravaRex.Common.NativeMethods.GetWindowThreadProcessId(System.IntPtr,System.UInt32@)", Justification = "Don't care for the thread ID here")]
        private void Monitor()
        {
            var lastWindow = IntPtr.Zero;

            if (this.waitHandle != null)
            {
                // WaitOne returns false after each 400 ms timeout, which runs one poll, and
                // returns true once Dispose sets the handle.
                while (!this.waitHandle.WaitOne(RefreshRate, false))
                {
                    var foregroundWin = NativeMethods.GetForegroundWindow();

                    // Same window as the last poll means its process cannot have changed, so the
                    // lookup is skipped.
                    if (lastWindow == foregroundWin)
                    {
                        continue;
                    }

                    lastWindow = foregroundWin;
                    uint pID;
                    NativeMethods.GetWindowThreadProcessId(lastWindow, out pID);

                    // Switching between two windows of one process gives the same id and raises no
                    // event; ProcessId starts at 0, so the first process found raises one.
                    if (this.ProcessId != pID)
                    {
                        this.ProcessId = pID;
                        this.NotifyPropertyChanged(this.processIdProperty);
                    }
                }
            }
        }

        private void NotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged(this, e);
        }
    }
}
