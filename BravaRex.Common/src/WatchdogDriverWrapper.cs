using System;
using BravaRex.Common;

namespace BravaRex.Common
{
    /// <summary>
    /// Both constructors resolve the driver path from the same device interface GUID.
    /// </summary>
    public class WatchdogDriverWrapper : DriverWrapper, IWatchdogDriverWrapper
    {
        /// <summary>
        /// Passed to NativeMethods.GetDriverPath to find the watchdog driver path.
        /// </summary>
        private static Guid iccWdtDevInterfaceGuid = new Guid("C2E625A9-8693-4DEA-BAC4-B15CA98F9EE9");

        /// <summary>
        /// Constructor. See base class for description of exceptions
        /// </summary>
        public WatchdogDriverWrapper() :
           base(NativeMethods.GetDriverPath(iccWdtDevInterfaceGuid))
        {
        }

        /// <summary>
        /// Constructor taking a testable wrapper.
        /// </summary>
        /// <param name="wrapper">Instance of an implementation of the native methods wrapper.</param>
        public WatchdogDriverWrapper(INativeMethodsWrapper wrapper) :
           base(NativeMethods.GetDriverPath(iccWdtDevInterfaceGuid), wrapper)
        {
        }
    }
}
