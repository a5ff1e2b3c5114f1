namespace BravaRex.Common
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Microsoft.Win32.SafeHandles;    

    /// <summary>
    /// Class to wrap the native methods to IOCTL commnds for PCI readers
    /// </summary>
    public class NativeMethodsWrapper : INativeMethodsWrapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NativeMethodsWrapper" /> class.
        /// </summary>
        public NativeMethodsWrapper()
        {
        }

        /// <summary>
        /// Wrapper around the native CreateFile
        /// </summary>
        /// <param name="fileName"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="desiredAccess"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="shareMode"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="securityAttributes"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="creationDisposition"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="flagsAndAttributes"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="templateFile"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <returns><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></returns>
        public IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile)
        {
            // The raw handle is returned as is; on failure it is the invalid handle value, not
            // zero, so callers must check against that value and own the closing of the handle.
            return NativeMethods.CreateFile(fileName, desiredAccess, shareMode, securityAttributes, creationDisposition, flagsAndAttributes, templateFile);
        }

        /// <summary>
        /// Wrapper around the native CreateFile
        /// </summary>
        /// <param name="fileName"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="desiredAccess"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="shareMode"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="securityAttributes"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="creationDisposition"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="flagsAndAttributes"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <param name="templateFile"><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></param>
        /// <returns><see cref="NativeMethods.CreateFile(string, uint, uint, IntPtr, uint, uint, IntPtr)"/></returns>
        public IntPtr CreateFile(string fileName, [MarshalAs(UnmanagedType.U4)] FileAccess desiredAccess, [MarshalAs(UnmanagedType.U4)] FileShare shareMode, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, [MarshalAs(UnmanagedType.U4)] FileAttributes flagsAndAttributes, IntPtr templateFile)
        {
            // Same call as the overload above, with the framework enums marshalled as 32-bit
            // unsigned values so generic access bits outside FileAccess can still be passed
            // through an unchecked cast.
            return NativeMethods.CreateFile(fileName, desiredAccess, shareMode, securityAttributes, creationDisposition, flagsAndAttributes, templateFile);
        }

        /// <summary>
        /// Wrapper around the native CreateEvent
        /// </summary>
        /// <param name="ptrEventAttributes"><see cref="NativeMethods.CreateEvent(IntPtr, bool, bool, string)"/></param>
        /// <param name="manualReset"><see cref="NativeMethods.CreateEvent(IntPtr, bool, bool, string)"/></param>
        /// <param name="initialState"><see cref="NativeMethods.CreateEvent(IntPtr, bool, bool, string)"/></param>
        /// <param name="strName"><see cref="NativeMethods.CreateEvent(IntPtr, bool, bool, string)"/></param>
        /// <returns><see cref="NativeMethods.CreateEvent(IntPtr, bool, bool, string)"/></returns>
        public IntPtr CreateEvent(IntPtr ptrEventAttributes, bool manualReset, bool initialState, string strName)
        {
            return NativeMethods.CreateEvent(ptrEventAttributes, manualReset, initialState, strName);
        }

        /// <summary>
        /// Close a handle
        /// </summary>
        /// <param name="handleObject">HANDLE</param>
        /// <returns><see cref="NativeMethods.CloseHandle(IntPtr)"/></returns>
        public static bool CloseHandle(IntPtr handleObject)
        {
            // Static so it can be used without a wrapper instance; the caller must not close a
            // handle that a SafeHandle still owns, or it would be closed twice.
            return NativeMethods.CloseHandle(handleObject);
        }

        internal static IntPtr GetCurrentThread()
        {
            return NativeMethods.GetCurrentThread();
        }

        /// <summary>
        /// Success does not mean every privilege was assigned; the native call can return true
        /// while reporting a partial assignment through the last error, which this wrapper drops by
        /// returning 0.
        /// </summary>
        internal static int AdjustTokenPrivileges(IntPtr tokenHandle, [MarshalAs(UnmanagedType.Bool)] bool disableAllPrivileges, ref Common.Privileges.TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, IntPtr returnLength)
        {
            var result = NativeMethods.AdjustTokenPrivileges(tokenHandle, disableAllPrivileges, ref newState, bufferLength, previousState, returnLength);
            // GetLastWin32Error must be read right after the native call, before any other call
            // can overwrite the thread's last error; it is read even on success but only returned
            // on failure.
            var errorId = Marshal.GetLastWin32Error();

            // Convention for these wrappers: 0 means success and any other value is the Win32
            // error code from the failed call, so callers test for zero rather than true.
            return result ? 0 : errorId;
        }

        internal static int LookupPrivilegeValue(string systemName, string name, out Common.Privileges.Luid luid)
        {
            // Returns 0 on success, otherwise the Win32 error; luid is only meaningful when 0 is
            // returned.
            var result = NativeMethods.LookupPrivilegeValue(systemName, name, out luid);
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        internal static bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle)
        {
            // Unlike the token wrappers nearby this returns the raw boolean, so the caller reads
            // the last error itself if it needs the reason.
            return NativeMethods.OpenProcessToken(processHandle, desiredAccess, out tokenHandle);
        }

        internal static int OpenThreadToken(IntPtr threadHandle, uint desiredAccess, [MarshalAs(UnmanagedType.Bool)] bool openAsSelf, out IntPtr tokenHandle)
        {
            // Returns 0 on success; a thread that is not impersonating has no token, which
            // surfaces here as a nonzero error rather than an exception.
            var result = NativeMethods.OpenThreadToken(threadHandle, desiredAccess, openAsSelf, out tokenHandle);
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        internal static bool ImpersonateSelf(Common.Privileges.SECURITY_IMPERSONATION_LEVEL impersonationLevel)
        {
            // Gives the current thread its own token, which OpenThreadToken then needs in order to
            // succeed.
            return NativeMethods.ImpersonateSelf(impersonationLevel);
        }

        internal static int PrivilegeCheck(IntPtr clientToken, ref Common.Privileges.PRIVILEGE_SET requiredPrivileges, [MarshalAs(UnmanagedType.Bool)] out bool result)
        {
            bool opResult = NativeMethods.PrivilegeCheck(clientToken, ref requiredPrivileges, out result);
            var errorId = Marshal.GetLastWin32Error();

            return opResult ? 0 : errorId;
        }

        internal static bool GetTokenInformation(IntPtr token, uint tokenInfoClass, IntPtr tokenInformation, int tokenInfoLength, out int reqLength)
        {
            // Usually called twice: first with a zero length to learn reqLength, then with a
            // buffer of that size.
            return NativeMethods.GetTokenInformation(token, tokenInfoClass, tokenInformation, tokenInfoLength, out reqLength);
        }

        internal static bool IsWellKnownSid(IntPtr sid, int sidType)
        {
            return NativeMethods.IsWellKnownSid(sid, sidType);
        }

        /// <summary>
        /// Wrapper around the native GetOverlappedResult
        /// </summary>
        /// <param name="fileHandle"><see cref="NativeMethods.GetOverlappedResult(IntPtr, ref NativeOverlapped, out uint, bool)"/></param>
        /// <param name="overlapped"><see cref="NativeMethods.GetOverlappedResult(IntPtr, ref NativeOverlapped, out uint, bool)"/></param>
        /// <param name="numberOfBytesTransferred"><see cref="NativeMethods.GetOverlappedResult(IntPtr, ref NativeOverlapped, out uint, bool)"/></param>
        /// <param name="wait"><see cref="NativeMethods.GetOverlappedResult(IntPtr, ref NativeOverlapped, out uint, bool)"/></param>
        /// <returns><see cref="NativeMethods.GetOverlappedResult(IntPtr, ref NativeOverlapped, out uint, bool)"/></returns>
        public long GetOverlappedResult(IntPtr fileHandle, ref NativeOverlapped overlapped, out uint numberOfBytesTransferred, bool wait)
        {
            // Returned as long to match the interface; 0 is success and any other value is the
            // Win32 error, including the pending-IO error when wait is false.
            var result = NativeMethods.GetOverlappedResult(fileHandle, ref overlapped, out numberOfBytesTransferred, wait);
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        /// <summary>
        /// Wrapper around the native DeviceIoControl
        /// </summary>
        /// <param name="handle"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="function"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="inputBuffer"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="inputBufferSize"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="outBuffer"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="outBufferSize"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="bytesReturned"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <param name="overlapped"><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></param>
        /// <returns><see cref="NativeMethods.DeviceIoControl(SafeFileHandle, uint, byte[], uint, ref byte[], uint, ref uint, IntPtr)"/></returns>
        public long DeviceIoControl(SafeFileHandle handle, uint function, byte[] inputBuffer, uint inputBufferSize, ref byte[] outBuffer, uint outBufferSize, ref uint bytesReturned, IntPtr overlapped)
        {
            // outBuffer is passed by ref only for the interface shape; the native call fills the
            // existing array, so it must be at least outBufferSize bytes.
            var result = NativeMethods.DeviceIoControl(handle, function, inputBuffer, inputBufferSize, outBuffer, outBufferSize, ref bytesReturned, overlapped);
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        /// <summary>
        /// Wrapper around the native DeviceIoControl that supports overlapped IO
        /// </summary>
        /// <param name="device">Device handle</param>
        /// <param name="deviceIoControlCode">Device io control code</param>
        /// <param name="inputBuffer">Input buffer</param>
        /// <param name="inputBufferSize">Input buffer size</param>
        /// <param name="outBuffer">Output buffer size</param>
        /// <param name="outBufferSize">Output buffer size</param>
        /// <param name="bytesReturned">Bytes returned</param>
        /// <param name="overlapped">Overlapped structure</param>
        /// <returns>Value indicating the result of the call</returns>
        public long DeviceIoControl(SafeFileHandle device, uint deviceIoControlCode, byte[] inputBuffer, uint inputBufferSize, ref byte[] outBuffer, uint outBufferSize, ref uint bytesReturned, ref NativeOverlapped overlapped)
        {
            // The overlapped structure must stay at a fixed address until the operation completes,
            // and it is then finished with GetOverlappedResult on the same handle.
            var result = NativeMethods.DeviceIoControl(device, deviceIoControlCode, inputBuffer, inputBufferSize, outBuffer, outBufferSize, ref bytesReturned, ref overlapped);
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        /// <summary>
        /// Wrapper around the native RegisterPowerSettingNotification
        /// </summary>
        /// <param name="hRecipient">HANDLE</param>
        /// <param name="PowerSettingGuid">LPCGUID</param>
        /// <param name="Flags">POWER_SETTING_NOTIFICATION_HANDLE</param>
        /// <returns>HANDLE</returns>
        public IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid PowerSettingGuid, int Flags)
        {
            // A zero return means registration failed; a non-zero handle must later be passed to
            // UnregisterPowerSettingNotification.
            return NativeMethods.RegisterPowerSettingNotification(hRecipient, ref PowerSettingGuid, Flags);
        }

        /// <summary>
        /// Wrapper around the native UnregisterPowerSettingNotification
        /// </summary>
        /// <param name="hRecipient">HANDLE</param>
        /// <returns>BOOL</returns>
        public bool UnregisterPowerSettingNotification(IntPtr hRecipient)
        {
            return NativeMethods.UnregisterPowerSettingNotification(hRecipient);
        }

        /// <summary>
        /// Wrapper around the native GetPwrCapabilities
        /// </summary>
        /// <param name="lpSystemPowerCapabilities">PSYSTEM_POWER_CAPABILITIES</param>
        /// <returns>BOOL</returns>
        public bool GetPwrCapabilities(out NativeMethods.SYSTEM_POWER_CAPABILITIES lpSystemPowerCapabilities)
        {
            return NativeMethods.GetPwrCapabilities(out lpSystemPowerCapabilities);
        }

        /// <inheritdoc />
        public long ResetEvent(IntPtr eventHandle)
        {
            var result = NativeMethods.ResetEvent(eventHandle);
            // Error code captured at once for the same reason as in the other wrappers; 0 means
            // the event was reset.
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        /// <inheritdoc/>
        public bool ExitWindowsEx(int flags, int reason)
        {
            return NativeMethods.ExitWindowsEx(flags, reason);
        }

        /// <summary>
        /// Wrapper around CreateJobObject
        /// </summary>
        /// <param name="lpJobAttributes"></param>
        /// <param name="lpName"></param>
        /// <returns></returns>
        public static IntPtr CreateJobObject(IntPtr lpJobAttributes, string lpName)
        {
            // A zero return means the job could not be created; the handle is owned by the caller
            // and closed with CloseHandle.
            return NativeMethods.CreateJobObject(lpJobAttributes, lpName);
        }

        /// <summary>
        /// Wrapper around SetInformationJobObject
        /// </summary>
        /// <param name="hJob"></param>
        /// <param name="infoType"></param>
        /// <param name="lpJobObjectInfo"></param>
        /// <param name="cbJobObjectInfoLength"></param>
        /// <returns></returns>
        public static int SetInformationJobObject(IntPtr hJob, NativeMethods.JobObjectInfoType infoType, IntPtr lpJobObjectInfo, uint cbJobObjectInfoLength)
        {
            // lpJobObjectInfo must point to unmanaged memory of at least cbJobObjectInfoLength
            // bytes laid out for infoType, and it stays owned by the caller.
            var result = NativeMethods.SetInformationJobObject(hJob, infoType, lpJobObjectInfo, cbJobObjectInfoLength);
            var errorId = Marshal.GetLastWin32Error();

            return result ? 0 : errorId;
        }

        /// <summary>
        /// Wrapper around AssignProcessToJobObject
        /// </summary>
        /// <param name="job"></param>
        /// <param name="process"></param>
        /// <returns></returns>
        public static bool AssignProcessToJobObject(IntPtr job, IntPtr process)
        {
            // Raw boolean result; the caller reads the last error itself if it needs the reason.
            return NativeMethods.AssignProcessToJobObject(job, process);
        }

        /// <summary>
        /// Wrapper around TerminateJobObject
        /// </summary>
        /// <param name="hObject"></param>
        /// <param name="uExitCode"></param>
        /// <returns></returns>
        public static bool TerminateJobObject(IntPtr hObject, uint uExitCode)
        {
            return NativeMethods.TerminateJobObject(hObject, uExitCode);
        }
    }
}
