/*
 * Gathers Win32 calls for device files, events, overlapped I/O, power setting notifications, power
 * capabilities and exiting Windows into one interface. Each method takes the parameters of the
 * Win32 function of the same name.
 */
using System;

namespace BravaRex.Common
{
    public interface INativeMethodsWrapper
    {
        IntPtr CreateFile(
            string fileName,
            uint desiredAccess,
            uint shareMode,
            IntPtr securityAttributes,
            uint creationDisposition,
            uint flagsAndAttributes,
            IntPtr templateFile);

        /// <summary>
        /// This overload takes System.IO enums in place of raw flags, and each is marked to marshal
        /// as a 32-bit unsigned value, the width the Win32 parameters use.
        /// </summary>
        IntPtr CreateFile(
            string fileName,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] System.IO.FileAccess desiredAccess,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] System.IO.FileShare shareMode,
            IntPtr securityAttributes,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] System.IO.FileMode creationDisposition,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] System.IO.FileAttributes flagsAndAttributes,
            IntPtr templateFile);

        /// <summary>
        /// Both bool parameters marshal as the 4-byte Win32 BOOL rather than as a single byte.
        /// </summary>
        IntPtr CreateEvent(
            IntPtr ptrEventAttributes,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool manualReset,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool initialState,
            string strName);

        long GetOverlappedResult(
            IntPtr fileHandle,
            ref System.Threading.NativeOverlapped overlapped,
            out uint numberOfBytesTransferred,
            bool wait);

        /// <summary>
        /// The two DeviceIoControl overloads differ only in how the overlapped block is passed: a
        /// raw pointer here, a NativeOverlapped by reference below.
        /// </summary>
        long DeviceIoControl(
            Microsoft.Win32.SafeHandles.SafeFileHandle handle,
            uint function,
            byte[] inputBuffer,
            uint inputBufferSize,
            ref byte[] outBuffer,
            uint outBufferSize,
            ref uint bytesReturned,
            IntPtr overlapped);

        long DeviceIoControl(
            Microsoft.Win32.SafeHandles.SafeFileHandle device,
            uint deviceIoControlCode,
            byte[] inputBuffer,
            uint inputBufferSize,
            ref byte[] outBuffer,
            uint outBufferSize,
            ref uint bytesReturned,
            ref System.Threading.NativeOverlapped overlapped);

        IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid PowerSettingGuid, int Flags);

        bool UnregisterPowerSettingNotification(IntPtr hRecipient);

        /// <summary>
        /// Fills the NativeMethods SYSTEM_POWER_CAPABILITIES struct through the out parameter and
        /// returns success as a bool.
        /// </summary>
        bool GetPwrCapabilities(out NativeMethods.SYSTEM_POWER_CAPABILITIES lpSystemPowerCapabilities);

        /// <summary>
        /// Counterpart to CreateEvent, used to clear a manual-reset event after it has been
        /// signalled.
        /// </summary>
        long ResetEvent(IntPtr eventHandle);

        bool ExitWindowsEx(int flags, int reason);
    }
}
