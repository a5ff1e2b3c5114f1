namespace BravaRex.Common
{
    using System;
    using System.IO;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// Extension methods for the INativeMethodsWrapper
    /// </summary>
    public static class NativeMethodWrapperExtensions
    {
        /// <summary>
        /// Opens an IoctlHandle for the specified driver
        /// </summary>
        /// <param name="wrapper">wrapper on which to call this method</param>
        /// <param name="driverName">name of driver (with with "\\.\" prefix) to open</param>
        /// <returns>driver handle</returns>
        /// <remarks>File sharing flags, desired access and the CreationDisposition flags were consistent across existing
        /// legacy reader projects, please don't change without consulting with all XTU reader owners</remarks>
        public static SafeFileHandle OpenDriver(this INativeMethodsWrapper wrapper, string driverName)
        {
            // Checked explicitly because an extension method can be called on a null reference
            // without a runtime error.
            if (wrapper == null)
            {
                throw new ArgumentNullException("wrapper");
            }

            // Synchronous handle: read/write access, shared read/write, open-existing only, so a
            // missing driver fails instead of creating a file.
            IntPtr handle =
                wrapper.CreateFile(
                    driverName,
                    NativeMethods.GenericRead | NativeMethods.GenericWrite,
                    NativeMethods.FileShareRead | NativeMethods.FileShareWrite,
                    IntPtr.Zero,
                    NativeMethods.OpenExisting,
                    Privileges.PrivilegeConstants.FileAttributeNormal,
                    IntPtr.Zero);
            // The SafeFileHandle owns the handle and closes it on dispose; when the open failed it
            // wraps the invalid value, so callers check IsInvalid.
            return new SafeFileHandle(handle, true);
        }

        /// <summary>
        /// Opens an IoctlHandle for the specified driver that will be used for overlapped I/O
        /// </summary>
        /// <param name="wrapper">wrapper on which to call this method</param>
        /// <param name="driverName">name of driver (with with "\\.\" prefix) to open</param>
        /// <returns>driver handle</returns>
        public static SafeFileHandle OpenDriverForOverlapped(this INativeMethodsWrapper wrapper, string driverName)
        {
            if (wrapper == null)
            {
                throw new ArgumentNullException("wrapper");
            }

            // Same access and sharing as OpenDriver, but the overlapped flag makes every IO on
            // this handle asynchronous, so it must be used with the overlapped DeviceIoControl
            // overload.
            IntPtr handle =
                wrapper.CreateFile(
                    driverName,
                    unchecked((FileAccess)(NativeMethods.GenericRead | NativeMethods.GenericWrite)),
                    FileShare.ReadWrite,
                    IntPtr.Zero,
                    FileMode.Open,
                    (FileAttributes)NativeMethods.FileFlagOverlapped,
                    IntPtr.Zero);
            return new SafeFileHandle(handle, true);
        }
    }
}
