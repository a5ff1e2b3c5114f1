/*
 * Writes timestamped, severity-tagged lines through System.Diagnostics.Trace, filtered by a
 * numeric level and an on/off switch read from the registry. Initialize must run to load those
 * settings and hook unhandled-exception logging; the two-argument form also adds a file listener
 * and names a separate immediate log file that LogImmediate appends to with write-through. Every
 * Log* method funnels into LogBase, which formats the entry and catches its own failures. Before
 * initialization the level is Important and the switch is on.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;

namespace BravaRex.Common
{
    public static class Log
    {
        /// <summary>
        /// The numeric order drives the level checks: Critical 0, Error 1, Warning 2, Important 3,
        /// Verbose 4; a message logs when LoggingLevel is at least its value.
        /// </summary>
        enum LoggingType
        {
            Critical,
            Error,
            Warning,
            Important,
            Verbose
        }

        /// <summary>
        /// The setter accepts any uint. Above 4, Error, Warning and Important still log but
        /// Information does not, since it needs exactly 4.
        /// </summary>
        public static uint LoggingLevel
        {
            get
            {
                return loggingLevel;
            }
            set
            {
                loggingLevel = value;
            }
        }

        /// <summary>
        /// Loads settings and hooks the handler without adding a listener, so output goes only to
        /// Trace listeners that already exist.
        /// </summary>
        public static void Initialize()
        {
            lock (initLock)
            {
                // The flag is checked under initLock, so concurrent callers run setup at most once
                // and later calls of either overload return at once.
                if (loggingInitialized) return;
                InitializeCommon();
            }
        }

        public static void Initialize(string logName, string logDirectory)
        {
            string currentTime;
            string log_path;

            lock (initLock)
            {
                if (loggingInitialized) return;

                // AutoFlush makes each Trace.WriteLine flush the listeners, so file entries are
                // written even if the process ends abruptly.
                Trace.AutoFlush = true;
                try
                {
                    // Set ACLs on the Data folder.
                    FileSystemCommon.SetDataDirectoryAccess();

                    // Creates the save path for all of the log files.
                    SecurityCheck security = new SecurityCheck();
                    // When SecurityCheck reports the directory as a symlink, it is removed with
                    // its contents so CreateDirectory below makes a real directory in its place.
                    if (security.IsDirectorySymlink(logDirectory)) { Directory.Delete(logDirectory, true); }
                    Directory.CreateDirectory(logDirectory);
                    
                    // Determine current time and create unique filename
                    currentTime = DateTime.Now.ToString(FileDateTimeFormat, CultureInfo.InvariantCulture);
                    // Both names share one timestamp, e.g. logName "App" gives "App.<stamp>.log"
                    // and "App.IMMEDIATE.<stamp>.log"; the stamp includes fractions of a second to
                    // keep runs apart.
                    string regular_filename = String.Format("{0}.{1}.log", logName, currentTime);
                    string immediate_filename = String.Format("{0}.IMMEDIATE.{1}.log", logName, currentTime);
                    immediateLogFile = Path.Combine(logDirectory, immediate_filename);

                    // Sets up file writer listener
                    log_path = Path.Combine(logDirectory, regular_filename);
                    TextWriterTraceListener fileListener = new TextWriterTraceListener(log_path);
                    Trace.Listeners.Add(fileListener);

                    // Settings are read after the file listener is added, so the start lines below
                    // reach the file but still pass the level just loaded.
                    InitializeCommon();

                    LogImportant("*** LOG FILE STARTED ***");
                    LogImportant("{0} Version {1}", logName, GetVersionInformation());
                }
                catch (Exception e)
                {
                    // A failure before InitializeCommon leaves loggingInitialized false, so a
                    // later call can retry; clearing immediateLogFile makes LogImmediate write
                    // only to Trace.
                    LogError("Exception encountered during logging initialization");
                    LogError(e.ToString());
                    immediateLogFile = null;
                }
            }
        }

        // Throws exceptions!
        // Log Message when app is panicing to give time for logging to complete
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public static void LogImmediate(string message, params object[] arguments)
        {
            // A bad format string throws from here, outside the try below.
            string currentTimeString = DateTime.Now.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            string formattedMessage = string.Format(message, arguments);
            string logEntry = string.Format("{0}] {1}", currentTimeString, formattedMessage);

            // The message is already formatted and passed with no arguments, so braces in it are
            // not formatted again; this Trace copy ignores LoggingLevel and the disable switch.
            LogBase(ImmediateString, formattedMessage);

            if (!String.IsNullOrEmpty(immediateLogFile))
            {
                // Save the immediate log for this scenario.
                try
                {
                    // Append mode opens and closes the file per entry, and WriteThrough asks the
                    // OS to bypass its write cache so the entry reaches disk before returning;
                    // FileShare.Read lets others read the file meanwhile.
                    using (FileStream immediateLogStream = new FileStream(immediateLogFile, FileMode.Append, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough))
                    {
                        using (StreamWriter immediateLog = new StreamWriter(immediateLogStream))
                        {
                            File.SetAccessControl(immediateLogFile, new FileSecurity(immediateLogFile, AccessControlSections.Audit));
                            immediateLog.WriteLine(logEntry);
                            immediateLog.Flush();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Write failures are reported as warnings and not rethrown.
                    LogWarning("Exception encountered during LogImmediate call");
                    LogWarning(ex);
                }
            }
        }
        
        /// <summary>
        /// Critical messages skip the level check and are silenced only by the disable switch, so
        /// they still log at LoggingLevel 0.
        /// </summary>
        public static void LogCritical(string message, params object[] arguments)
        {
            if(!isXtuLoggingDisabled) { 
                LogBase(CriticalString, message, arguments);
            }
        }

        public static void LogCritical(System.Exception ex)
        {
            if (!isXtuLoggingDisabled)
            {
                LogBase(CriticalString, ex);
            }
        }

        /// <summary>
        /// The message and the exception become two separate entries with the same tag.
        /// </summary>
        public static void LogCritical(System.Exception ex, string message)
        {
            if (!isXtuLoggingDisabled)
            {
                LogBase(CriticalString, message);
                LogBase(CriticalString, ex);
            }
        }

        // Error messages should be used when a serious unexpected event occurs, or
        // some useful path of execution is terminated due to an exception
        public static void LogError(string message, params object[] arguments)
        {
            if (LoggingLevel >= (uint)LoggingType.Error) 
            {
                LogBase(ErrorString, message, arguments);
            }
        }
        
        public static void LogError(System.Exception ex)
        {
            if (LoggingLevel >= (uint)LoggingType.Error)
            {
                LogBase(ErrorString, ex);
            }
        }
        public static void LogError(System.Exception ex, string message)
        {
            if (LoggingLevel >= (uint)LoggingType.Error)
            {
                LogBase(ErrorString, message);
                LogBase(ErrorString, ex);
            }
        }

        // Warning messages should be used to to indicate that a minor issue has occurred, or
        // some code path is taking an unusual path
        public static void LogWarning(string message, params object[] arguments)
        {
            if (LoggingLevel >= (uint)LoggingType.Warning)
            {
                LogBase(WarningString, message, arguments);
            }
        }

        public static void LogWarning(System.Exception ex)
        {
            if (LoggingLevel >= (uint)LoggingType.Warning)
            {
                LogBase(WarningString, ex);
            }
        }


        public static void LogImportant(string message, params object[] arguments)
        {
            if (LoggingLevel >= (uint)LoggingType.Important)
            {
                LogBase(ImportantString, message, arguments);
            }
        }

        public static void LogImportant(System.Exception ex)
        {
            if (LoggingLevel >= (uint)LoggingType.Important)
            {
                LogBase(ImportantString, ex);
            }
        }


        // Information messages should be used to provide you feedback while debugging
        public static void LogInformation(string message, params object[] arguments)
        {
            // This compares for equality, so only a level of exactly 4 lets information through.
            if (LoggingLevel == (uint)LoggingType.Verbose)
            {
                LogBase(InformationString, message, arguments);
            }
        }
        public static void LogInformation(System.Exception ex)
        {
            if (LoggingLevel == (uint)LoggingType.Verbose)
            {
                LogBase(InformationString, ex);
            }
        }
        
        
        /// <summary>
        /// A null exception still produces an entry, with a fixed placeholder text.
        /// </summary>
        private static void LogBase(string msgType, System.Exception ex)
        {
            if (ex != null)
            {
                LogBase(msgType, ex.ToString());
            }
            else
            {
                LogBase(msgType, "NULL-EXCEPTION");
            }
        }

        private static void LogBase(string msgType, string message, params object[] arguments)
        {
            try
            {
                string currentTimeString = DateTime.Now.ToString(DateTimeFormat, CultureInfo.InvariantCulture);

                // Formatting happens only when arguments are given, so a plain message with
                // literal braces, such as an exception's ToString, is logged unchanged.
                if (arguments.Length != 0)
                    message = string.Format(message, arguments);

                // An entry looks like "<timestamp>|WARN] text".
                string formattedMessage = string.Format("{0}|{1}] {2}", currentTimeString, msgType, message);

                Trace.WriteLine(formattedMessage);
            }
            catch (Exception ex)
            {
                // A failure inside LogBase is reported on the console, not through the trace
                // listeners that failed.
                Console.WriteLine("Exception in LogBase : " + ex.ToString());
            }
        }

        
        /// <summary>
        /// Returns the version alone, or "version - configuration" when a configuration is set.
        /// </summary>
        private static string GetVersionInformation()
        {
            string versionString = VersionInformation.Version;
            string config = VersionInformation.Configuration;

            if (!string.IsNullOrEmpty(config))
            {
                versionString = string.Format("{0} - {1}", versionString, config);
            }

            return versionString;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; for other objects only the error line is
            // written.
            Exception ex = e.ExceptionObject as Exception;
            LogError("Unhandled exception encountered");
            if (ex != null)
                LogCritical(ex);
        }

         public static bool IsXtuLoggingDisabled()
         {
             bool isDisable = false;

             try
             {
                 // Read from the local-machine hive as a string; only the exact string "1"
                 // disables logging, so a missing key, another string or a non-string value such
                 // as a DWORD leaves it on. The key is opened for writing, and any failure is
                 // printed to the console and returns false.
                 RegistryKey xtuRegKey = Registry.LocalMachine.OpenSubKey(XtuRegPath, true);

                 if (xtuRegKey != null)
                 {
                     string disableLogging = xtuRegKey.GetValue(DisableLoggingKey) as string;
                     if (disableLogging == "1")
                         isDisable = true;
                     xtuRegKey.Close();
                 }
             }
             catch (Exception e)
             {
                 Console.WriteLine("Exception while Retrieving XTU Logging Status" + e.ToString());
             }

             return isDisable;
        }

        /// <summary>
        /// Writes the switch to the local-machine hive, creating the key if needed; in-memory state
        /// changes only after SetValue succeeds. Turning logging back on reloads the level from the
        /// current-user hive. Any failure is caught silently and leaves the in-memory state
        /// unchanged.
        /// </summary>
        public static void DisableXtuLogging(bool isDisable)
        {
            RegistryKey xtuRegKey = null;
            try
            {
                xtuRegKey = Registry.LocalMachine.OpenSubKey(XtuRegPath, true);

                if (xtuRegKey == null)
                {
                    xtuRegKey = Registry.LocalMachine.CreateSubKey(XtuRegPath);
                }

                if (isDisable)
                {
                    xtuRegKey.SetValue(DisableLoggingKey, "1");
                    isXtuLoggingDisabled = true;
                    LoggingLevel = 0;
                }
                else
                {
                    xtuRegKey.SetValue(DisableLoggingKey, "0");
                    isXtuLoggingDisabled = false;
                    LoggingLevel = GetLoggingLevel();
                }

                xtuRegKey.Close();
            }
            catch (Exception)
            {
                if (xtuRegKey != null)
                {
                    xtuRegKey.Close();
                }
            }
        }

        /// <summary>
        /// Reads LoggingLevel from the current-user hive and needs an int value, otherwise
        /// Important (3) is used. Example: 4 gives Verbose, 7 is above range and falls back to 3,
        /// and -1 makes the checked cast throw, which the catch turns into 3. A missing key also
        /// gives 3.
        /// </summary>
        private static uint GetLoggingLevel()
        {
            uint dLogLevel = DefaultLoggingLevel;
            RegistryKey xtuRegKey = null;

            try
            {
                xtuRegKey = Registry.CurrentUser.OpenSubKey(XtuRegPath, true);
                if (xtuRegKey != null)
                {
                    int xtuLogLevel = (xtuRegKey.GetValue(LoggingLevelKey) is int) ? (int)xtuRegKey.GetValue(LoggingLevelKey) : (int)DefaultLoggingLevel;

                    dLogLevel = checked((uint)xtuLogLevel);
                    if (dLogLevel > (uint)LoggingType.Verbose)
                        dLogLevel = DefaultLoggingLevel;

                    xtuRegKey.Close();
                }
            }
            catch (Exception)
            {
                if (xtuRegKey != null)
                {
                    xtuRegKey.Close();
                }
                return DefaultLoggingLevel;
            }

            return dLogLevel;
        }

        // Log Values
        private static void InitializeCommon()
        {
            Trace.AutoFlush = true;
            if (IsXtuLoggingDisabled())
            {
                isXtuLoggingDisabled = true;
                LoggingLevel = 0;
            } 
            else
            {
                isXtuLoggingDisabled = false;
                LoggingLevel = GetLoggingLevel();
            }
            // Reached only through the loggingInitialized guard, so the handler is attached once
            // per process after a successful setup.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            loggingInitialized = true;
        }

        /// <summary>
        /// Important (3), so Error, Warning and Important log by default while Information does
        /// not.
        /// </summary>
        private const uint DefaultLoggingLevel = (uint)LoggingType.Important;
        // Registry constants
        internal const string XtuRegPath = @"SOFTWARE\Intel\XTU";
        private const string LoggingLevelKey = "LoggingLevel";
        private const string DisableLoggingKey = "DisableLogging";
        // Format Strings
        private const string DateTimeFormat = "yyyy/MM/dd-HH:mm:ss.FFFF"; 
        private const string FileDateTimeFormat = "yyyyMMdd-HHmmssFFFF"; 
        private const string ErrorString = "!ERR";
        private const string CriticalString = "!CRI";
        private const string WarningString = "WARN";
        private const string InformationString = "INFO";
        private const string ImportantString = "IMP";
        private const string ImmediateString = "IMMD";
        // Logging Initialization Objects
        private static Object initLock = new Object();
        /// <summary>
        /// Null until the two-argument Initialize succeeds; LogImmediate writes a file only when
        /// this is set.
        /// </summary>
        private static string immediateLogFile = null;
        private static bool loggingInitialized = false;
        private static uint loggingLevel = DefaultLoggingLevel;
        /// <summary>
        /// Gates only the LogCritical overloads; the other levels are silenced through LoggingLevel
        /// 0 instead.
        /// </summary>
        private static bool isXtuLoggingDisabled = false;
    }
}
