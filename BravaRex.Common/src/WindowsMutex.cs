using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Common
{
    /// <summary>
    /// This class provides a convenient way to access Windows Mutexes across processes.
    /// </summary>
    public static class WindowsMutex
    {
        public const string OCMB_MUTEX_NAME = @"Global\Access_Intel_OC_Mailbox";


        /// <summary>
        /// Blocks on the given windows mutex name.
        /// </summary>
        /// <param name="mutexName">Name of the mutex to block on.</param>
        /// <returns>Returns true if the call succeeds, returns false otherwise.</returns>
        public static bool TakeMutex(string mutexName)
        {
            // Check to see if we've already created this mutex.
            IntPtr mutex;
            if (!_mutexes.TryGetValue(mutexName, out mutex))
            {
                // Create it and cache a valid handle; a failed create is tried again next time.
                mutex = NativeMethods.CreateMutex(IntPtr.Zero, false, mutexName);
                if (mutex != IntPtr.Zero)
                    _mutexes[mutexName] = mutex;
            }

            // Block on the mutex.
            if (mutex != IntPtr.Zero)
            {
                // Wait for 100 milliseconds max.
                // Microsoft Windows (switch from user to user - secondary users for ex) and
                // OC mailbox allows to take the mutex for just 50ms. Let's make xtu dtt's life easier.
                int result = NativeMethods.WaitForSingleObject(mutex, 100);

                // 0x00000000 Successful Mutex acquire; 0x00000080 WAIT_ABANDONED: its last owner
                // exited without releasing it, and this thread now owns it.
                if (result != 0 && result != 0x80)
                {
                    Log.LogError("Failed to get mutex " + mutexName + ": Timeout");
                    return false;
                }
            }
            else
            {
                int lastError = Marshal.GetLastWin32Error();
                Log.LogError(string.Format("Failed to get mutex {0}: {1}", mutexName, lastError));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Releases a windows mutex given its name.
        /// </summary>
        /// <param name="mutexName">Name of the mutex to release.</param>
        public static void ReleaseMutex(string mutexName)
        {
            // Check to see if we've already created this mutex.
            IntPtr mutex;
            if (_mutexes.TryGetValue(mutexName, out mutex))
            {
                // Release the mutex if we have a valid handle.
                if (mutex != IntPtr.Zero)
                {
                    NativeMethods.ReleaseMutex(mutex);
                    return;
                }
            }

            // We were unable to release the mutex.
            Log.LogError("Failed to release " + mutexName);
        }

        /// <summary>
        /// Closes a given windows mutex.
        /// </summary>
        /// <param name="mutexName">Name of the mutex to close.</param>
        public static void CloseMutex(string mutexName)
        {
            // Check to see if we've already created this mutex.
            IntPtr mutex;
            if (_mutexes.TryGetValue(mutexName, out mutex))
            {
                // Release the mutex if we have a valid handle.
                if (mutex != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(mutex);
                    _mutexes.Remove(mutexName);
                }
            }
        }

        static Dictionary<string, IntPtr> _mutexes = new Dictionary<string, IntPtr>();
    }
}
