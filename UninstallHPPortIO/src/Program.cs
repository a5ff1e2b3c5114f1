/*
 * Removes the HpPortIo kernel driver service and then its driver file. Main looks for the service
 * among device services and tries to stop it through ServiceController. If that fails, it falls
 * back to running sc stop, then deletes the service with sc delete. Finally it deletes the driver
 * file if it exists. StopService and DeleteService follow one pattern: run sc, wait up to 3
 * seconds, echo its output and throw when its exit code is nonzero, which Main's handler reports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Security.Principal;
using System.Threading;
using System.Linq;

namespace UninstallHPPortIO
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                TimeSpan timeOut = TimeSpan.FromMilliseconds(5000);
                string ServiceName = "HpPortIo";
                // The path is built from the root of the system directory. For example, a system
                // directory of C:\Windows\System32 gives C:\ plus the fixed tail, so
                // C:\Windows\System32\drivers\HpPortIox64.sys.
                string DriverName = Path.GetPathRoot(Environment.SystemDirectory) + @"Windows\System32\drivers\HpPortIox64.sys";
                // When the service is absent, all service steps are skipped, but the driver file
                // is still deleted if it exists.
                if (serviceExists(ServiceName))
                {
                    int i = 0;
                    ServiceController sc = new ServiceController();
                    sc.ServiceName = ServiceName;
                    Console.WriteLine("Current Status of Service [{0}] : {1}", ServiceName, sc.Status);
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        // The condition is checked after each attempt, so i runs 1 to 6: up to six
                        // attempts, each waiting at most 5 seconds. A stop is requested only while
                        // none is pending, and a wait that times out leads to the next attempt.
                        do
                        {
                            i++;
                            Console.WriteLine("Stopping Service [{0}]....{1} times", ServiceName, i);
                            if (sc.Status != ServiceControllerStatus.StopPending)
                            {
                                sc.Stop();
                            }
                            try
                            {
                                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeOut);
                            }
                            catch (System.ServiceProcess.TimeoutException)
                            {
                            }
                        }
                        while (sc.Status != ServiceControllerStatus.Stopped && i <= 5);
                    }
                    Console.WriteLine("Current Status of Service [{0}] : {1}", ServiceName, sc.Status);
                    // A service already stopped before the loop lands here directly and is
                    // deleted.
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        DeleteService(ServiceName);
                    }
                    else
                    {
                        // When six attempts could not stop the service, sc stop is tried. A
                        // nonzero exit throws, and the delete is skipped. On success, the same
                        // 5-second timeOut is slept to give the stop time to finish before sc
                        // delete runs.
                        StopService(ServiceName);
                        Thread.Sleep(timeOut);
                        DeleteService(ServiceName);
                    }
                }
                // File.Exists returns false both for a missing file and for a path it cannot
                // check, and in either case no delete is attempted.
                if (File.Exists(DriverName))
                {
                    Console.WriteLine("Starting to delete {0}", DriverName);
                    File.Delete(DriverName);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the run here, so later steps are skipped; for example, a
                // failed service delete leaves the driver file in place. The exit code is then 1.
                Console.WriteLine(ex.ToString());
                Environment.ExitCode = 1;
            }
        }
        
        static void StopService(string SrvName)
        {
            TimeSpan timeOut = TimeSpan.FromMilliseconds(3000);
            var scStartInfo = new ProcessStartInfo("sc");
            Console.WriteLine("Starting to stop Service [{0}]", SrvName);
            // The name is quoted so that a service name with spaces stays one argument to sc.
            scStartInfo.Arguments = string.Format("stop \"{0}\"", SrvName).Trim();
            // Standard output is redirected so it can be read back and echoed to this console.
            // Redirecting requires UseShellExecute to be false.
            scStartInfo.RedirectStandardOutput = true;
            scStartInfo.UseShellExecute = false;
            using (Process scProcess = Process.Start(scStartInfo))
            {
                scProcess.WaitForExit((int)timeOut.TotalMilliseconds);
                Console.WriteLine(scProcess.StandardOutput.ReadToEnd());
                // sc reports failure through a nonzero exit code, for example when the service is
                // not running, and that is turned into an exception here.
                if (scProcess.ExitCode != 0)
                {
                    throw new Exception(string.Format("Service stop for Windows Service {0} failed.", SrvName));
                }
            }
        }
        static void DeleteService(string SrvName)
        {
            TimeSpan timeOut = TimeSpan.FromMilliseconds(3000);
            var scStartInfo = new ProcessStartInfo("sc");
            Console.WriteLine("Starting to delete Service [{0}]", SrvName);
            // The same invocation as StopService, with the delete verb.
            scStartInfo.Arguments = string.Format("delete \"{0}\"", SrvName).Trim();
            scStartInfo.RedirectStandardOutput = true;
            scStartInfo.UseShellExecute = false;
            using (Process scProcess = Process.Start(scStartInfo))
            {
                scProcess.WaitForExit((int)timeOut.TotalMilliseconds);
                Console.WriteLine(scProcess.StandardOutput.ReadToEnd());
                if (scProcess.ExitCode != 0)
                {
                    throw new Exception(string.Format("Service delete for Windows Service {0} failed.", SrvName));
                }
            }
        }
        static bool serviceExists(string ServiceName)
        {
            // GetDevices lists only driver services, such as kernel and file system drivers, not
            // ordinary Windows services. string.Equals is case-sensitive here, so a name differing
            // only in case is not found.
            return ServiceController.GetDevices().Any(serviceController => serviceController.ServiceName.Equals(ServiceName));
        }
    }
}
