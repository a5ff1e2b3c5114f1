/*
 * Queries and watches processes through WMI. The static GetProcessState overloads join a
 * Win32_Process lookup with the formatted performance counter row for the same process id to build
 * ProcessState values. An instance holds two event watchers, whose queries Start sets from a list
 * of process names. Their WMI events become ProcessStarted and ProcessStopped, raised on thread
 * pool threads. Start, Stop and Dispose control the watchers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;


namespace BravaRex.Common.ProcessWatcher
{
    public class ProcessEventArgs : EventArgs
    {
        private readonly ProcessState process;

        public ProcessEventArgs(ProcessState process)
        {
            this.process = process;
        }

        public ProcessState Process
        {
            get { return this.process; }
        }
    }

    public class ProcessState
    {
        public UInt32 Id { get; set; }

        public UInt32 ParentPid { get; set; }

        public string Name { get; set; }

        public UInt32 PercentProcessorTime { get; set; }
    }

    public class ProcessWatcher : IProcessWatcher
    {
        /// <summary>
        /// Filled in with a process id taken from Win32_Process to fetch that process's CPU
        /// percentage.
        /// </summary>
        private const string ProcQueryFormat = "SELECT IDProcess, PercentProcessorTime FROM Win32_PerfFormattedData_PerfProc_Process WHERE IDProcess = {0}";

        private const string ProcFormat = "SELECT ProcessID, ParentProcessId FROM Win32_Process WHERE Name = '{0}'";

        private readonly ManagementEventWatcher startedEventWatcher;

        private readonly ManagementEventWatcher stoppedEventWatcher;

        private bool disposed = false;

        /// <summary>
        /// Empty initial handlers let the queued callbacks invoke the events without null checks.
        /// </summary>
        public event EventHandler<ProcessEventArgs> ProcessStarted = (a, b) => { };

        public event EventHandler<ProcessEventArgs> ProcessStopped = (a, b) => { };

        public ProcessWatcher()
        {
            this.startedEventWatcher = new ManagementEventWatcher();
            this.startedEventWatcher.EventArrived += this.StartedEventWatcherEventArrived;

            this.stoppedEventWatcher = new ManagementEventWatcher();
            this.stoppedEventWatcher.EventArrived += this.StoppedEventWatcherEventArrived;
        }

        ~ProcessWatcher()
        {
            this.Dispose(false);
        }

        public static bool IsRunning(string processName)
        {
            // Count() runs the whole query, including one performance query per matching process,
            // just to test for any match.
            return GetProcessState(processName).Count() > 0;
        }

        public static IEnumerable<ProcessState> GetProcessState(string processName)
        {
            // Lazy: the queries run again each time the result is enumerated, and a process with
            // no matching counter row is left out. The checked cast throws OverflowException if
            // the counter value exceeds uint.MaxValue.
            return
                from proc in WmiSendQuery(string.Format(ProcFormat, EscapeWql(processName)))
                from performance in WmiSendQuery(string.Format(ProcQueryFormat, proc["ProcessId"]))
                where (uint)proc["ProcessID"] == (uint)performance["IDProcess"]
                select new ProcessState()
                    {
                        Id = (uint)proc["ProcessId"],
                        ParentPid = (uint)proc["ParentProcessId"],
                        Name = processName,
                        PercentProcessorTime = checked((uint)(ulong)performance["PercentProcessorTime"])
                    };
        }

        public static ProcessState GetProcessState(uint processId)
        {
            var name =
                from proc in WmiSendQuery(string.Format("SELECT * FROM Win32_Process WHERE ProcessID = '{0}'", processId))
                from performance in WmiSendQuery(string.Format(ProcQueryFormat, proc["ProcessId"]))
                where (uint)proc["ProcessID"] == (uint)performance["IDProcess"]
                select new ProcessState() 
                {
                    Id = processId, 
                    Name = (string)proc["Name"],
                    ParentPid = (uint)proc["ParentProcessId"],
                    PercentProcessorTime = checked((uint)(ulong)performance["PercentProcessorTime"])
                };

            // Null when no process has this id or it has no matching counter row.
            return name.FirstOrDefault();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Start(string[] processNames)
        {
            // An empty list leaves both watchers unstarted.
            if (processNames.Count() > 0)
            {
                // Example: names a.exe and b'c.exe give ProcessName = 'a.exe' OR ProcessName =
                // 'b\'c.exe'.
                string names = string.Join(" OR ", processNames.Select(s => string.Format("ProcessName = '{0}'", EscapeWql(s))).ToArray());

                this.startedEventWatcher.Query = new WqlEventQuery(
                    string.Format("SELECT * FROM Win32_ProcessStartTrace WITHIN 0.250 WHERE {0}", names));
                this.startedEventWatcher.Start();

                try
                {
                    this.stoppedEventWatcher.Query = new WqlEventQuery(
                        string.Format("SELECT * FROM Win32_ProcessStopTrace WITHIN 0.250 WHERE {0}", names));
                    this.stoppedEventWatcher.Start();
                }
                catch
                {
                    // If the stop watcher fails to start, the start watcher is stopped again
                    // before rethrowing, so the pair is not left half running.
                    this.startedEventWatcher.Stop();
                    throw;
                }
            }
        }

        public void Stop()
        {
            try
            {
                this.startedEventWatcher.Stop();
            }
            finally
            {
                // In finally so the stop watcher is stopped even if stopping the start watcher
                // throws.
                this.stoppedEventWatcher.Stop();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.startedEventWatcher != null)
                    {
                        this.startedEventWatcher.Dispose();
                    }

                    if (this.stoppedEventWatcher != null)
                    {
                        this.stoppedEventWatcher.Dispose();
                    }

                    this.disposed = true;
                }
            }
        }

        private static string EscapeWql(string value)
        {
            if (value == null)
            {
                return null;
            }

            // Backslashes are doubled before quotes are escaped; in the other order the backslash
            // added for a quote would be doubled too. Example: a'b\c becomes a\'b\\c.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private static IEnumerable<ManagementBaseObject> WmiSendQuery(string query)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", query))
            using (ManagementObjectCollection results = searcher.Get())
            {
                // ToList materializes the results before the using blocks dispose the searcher and
                // the collection, so callers can enumerate them afterwards.
                return results.OfType<ManagementBaseObject>().ToList();
            }
        }

        private void StartedEventWatcherEventArrived(object sender, EventArrivedEventArgs e)
        {
            // Looked up by the started process's own id; one that has already exited is reported
            // with the id and name the event carries, as the stopped event does.
            ProcessState state = GetProcessState((uint)e.NewEvent["ProcessID"]) ?? new ProcessState() { Id = (uint)e.NewEvent["ProcessID"], Name = (string)e.NewEvent["ProcessName"] };
            // Raised on a thread pool thread so subscriber code runs off the thread that delivered
            // the WMI event.
            ThreadPool.QueueUserWorkItem(ctx => this.ProcessStarted(this, new ProcessEventArgs(state)));
        }

        private void StoppedEventWatcherEventArrived(object sender, EventArrivedEventArgs e)
        {
            // No lookup here: the process is gone, so only the id and name carried by the event
            // are filled in.
            var state = new ProcessState()
            {
                Id = (uint)e.NewEvent["ProcessID"],
                Name = (string)e.NewEvent["ProcessName"]
            };

            ThreadPool.QueueUserWorkItem(ctx => this.ProcessStopped(this, new ProcessEventArgs(state)));
        }
    }
}
