using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

namespace BravaRex.Common.Privileges
{
    /// <summary>
    /// Elevates and tracks token privileges for the current thread.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Dispose is not implemented right in this class")]
    public class Privilege : IPrivilege, IDisposable
    {        
        #region Static Methods
        /// <summary>
        /// PrivilegeConstants. Please refer to http://msdn.microsoft.com/en-us/library/bb530716(v=vs.85).aspx
        /// for more reference
        /// </summary>
        /// <param name="privilege">Privilege to elevate for current thread.</param>
        public static Privilege ElevatePrivileges(string privilege)
        {
            return ElevatePrivileges(new string[] { privilege });
        }
        
        /// <param name="privileges">Privilege to elevate for current thread.</param>
        public static Privilege ElevatePrivileges(IEnumerable<string> privileges)
        {
            return ElevatePrivileges(privileges, PrivilegeConstants.SePrivilegeEnabled);
        }

        /// <summary>
        /// Elevates specified privileges in current thread.
        /// </summary>
        /// <param name="privileges">Privileges to elevate for current thread. PrivilegeConstants. Please refer to http://msdn.microsoft.com/en-us/library/bb530716(v=vs.85).aspx for more reference</param>
        /// <param name="attributes">Attributes to apply on elevated privileges. Values are defined here https://msdn.microsoft.com/en-us/library/windows/desktop/bb530716(v=vs.85).aspx</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object is returned")]
        public static Privilege ElevatePrivileges(IEnumerable<string> privileges, uint attributes)
        {
            // The static lock serializes all elevations in the process, so the shared per-thread
            // grant table and the name-to-LUID cache are never changed by two callers at once.
            lock (lockObj)
            {
                var result = new Privilege();
                // If Elevate throws, the half-built instance is disposed before the exception is
                // rethrown, so a caller never receives an object it did not ask for.
                try
                {                    
                    result.Elevate(privileges, attributes);
                }
                catch
                {
                    result.Dispose();
                    throw;
                }

                return result;
            }
        }

        #endregion       

        #region IDisposable Members

        /// <summary>
        /// Dispose of privileged thread.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Dispose is implemented oddly here")]
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Not re-calling dispose")]
        public void Dispose()
        {           
        }

        /// <summary>
        /// Public re-entry point that elevates with the enabled attribute and returns this instance
        /// so calls can be chained. It takes the same static lock as ElevatePrivileges.
        /// </summary>
        public IPrivilege Elevate(IEnumerable<string> privileges) {
            lock (lockObj)
            {
                this.Elevate(privileges, PrivilegeConstants.SePrivilegeEnabled);
            }
            return this;

        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Answers whether the current thread already holds the privilege, first from this
        /// process's own record and only then by asking the thread token.
        /// </summary>
        private static bool HasPrivilege(Luid luid)
        {
            // A recorded grant short-circuits the native calls, so the token is not opened at all
            // for privileges this class already enabled on this thread.
            if (HasRecordedPrivilege(luid))
                return true;

            int rc = NativeMethodsWrapper.OpenThreadToken(NativeMethodsWrapper.GetCurrentThread(), PrivilegeConstants.TokenQuery, true, out var hToken);
            // A thread that is not impersonating has no thread token, and OpenThreadToken reports
            // error 1008. Impersonating self gives it a copy of the process token, after which the
            // open is retried once.
            if (rc == ErrorNoToken)
            {
                if (NativeMethodsWrapper.ImpersonateSelf(SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation))
                {
                    Log.LogInformation("Couldn't find access token for thread. Impersonating thread to acquire token.");
                    rc = NativeMethodsWrapper.OpenThreadToken(NativeMethodsWrapper.GetCurrentThread(), PrivilegeConstants.TokenQuery, true, out hToken);
                }
            }

            // If impersonation failed, rc still holds 1008 here, so that case also ends in false.
            if (rc != successCode)
            {
                Log.LogError("Unable to open thread access token");
                return false;
            }

            try
            {
                bool pfResult;

                // PrivilegeSetNecessary means every listed privilege must be held. With one entry,
                // pfResult is true only if that single LUID is enabled.
                PRIVILEGE_SET privs = new PRIVILEGE_SET
                {
                    PrivilegeCount = 1,
                    Control = PrivilegeConstants.PrivilegeSetNecessary,
                };
                privs.Privileges = new LUID_AND_ATTRIBUTES[] { new LUID_AND_ATTRIBUTES() { Luid = luid, Attributes = 0 } };
                rc = NativeMethodsWrapper.PrivilegeCheck(hToken, ref privs, out pfResult);

                if (rc != successCode)
                {
                    Log.LogError("Privilege check failed for token handle");
                }

                // A failed check counts as not held, so Elevate will then try to enable the
                // privilege rather than skip it.
                return rc == successCode && pfResult;
            }
            finally
            {
                // The handle is closed on every path after a successful open, including when the
                // check fails. A failed close is only logged and never changes the result.
                if (!NativeMethodsWrapper.CloseHandle(hToken))
                {
                    Log.LogError("Close handle failed for Privileges");
                }
            }
        }

        private static bool HasRecordedPrivilege(Luid luid)
        {
            var threadId = IdentifyThread();
            // Grants are keyed per thread, so a privilege enabled on one thread never counts as
            // held on another.
            return grantedPermissionsPerThread.ContainsKey(threadId) && grantedPermissionsPerThread[threadId].Contains(luid);
        }

        private static string IdentifyThread()
        {
            var currentThread = Thread.CurrentThread;

            // Unnamed threads get a GUID name once. Appending the managed id keeps the key
            // distinct even if two threads share a name. Note that this renames the caller's
            // thread permanently.
            if (currentThread.Name == null)
                currentThread.Name = Guid.NewGuid().ToString();

            // Example: a thread named "Worker" with managed id 7 gets the key "Worker7".
            return currentThread.Name + currentThread.ManagedThreadId;
        }

        //Modify privileges as given/true
        private static bool SetPrivilege(IList<LUID_AND_ATTRIBUTES> privilegesList, bool disable)
        {
            int rc;
            // Adjusting privileges needs TOKEN_ADJUST_PRIVILEGES in addition to TOKEN_QUERY on the
            // handle.
            rc = NativeMethodsWrapper.OpenThreadToken(NativeMethodsWrapper.GetCurrentThread(), PrivilegeConstants.TokenQuery | PrivilegeConstants.TokenAdjustPrivileges, true, out var hToken);
            if (rc == ErrorNoToken)
            {
                if (NativeMethodsWrapper.ImpersonateSelf(SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation))
                {
                    Log.LogInformation("Couldn't find access token for thread. Impersonating thread to acquire token.");
                    rc = NativeMethodsWrapper.OpenThreadToken(NativeMethodsWrapper.GetCurrentThread(), PrivilegeConstants.TokenQuery | PrivilegeConstants.TokenAdjustPrivileges, true, out hToken);
                }
            }
            if (rc != successCode)
            {
                Log.LogError("Unable to open thread access token");
                return false;
            }
            try
            {
                TOKEN_PRIVILEGES tp = new TOKEN_PRIVILEGES();
                // PrivilegeCount must match the array length handed to the native call.
                tp.PrivilegeCount = Convert.ToUInt32(privilegesList.Count);
                tp.Privileges = privilegesList.ToArray();
                
                int sizeOfTP = Marshal.SizeOf(tp); 

                // The second argument is the Win32 DisableAllPrivileges flag. When it is true, the
                // listed entries are ignored and every privilege on the token is disabled.
                rc = NativeMethodsWrapper.AdjustTokenPrivileges(hToken, disable, ref tp, sizeOfTP, IntPtr.Zero, IntPtr.Zero);

                if (rc != successCode)
                {
                    return false;
                }

                return true;
            }
            finally
            {
                if (!NativeMethodsWrapper.CloseHandle(hToken))
                {
                    Log.LogError("Close handle failed for Privileges");
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Exception is an inner exception")]
        private void Elevate(IEnumerable<string> privileges, uint attributes)
        {
            // The per-instance lock keeps two callers sharing one Privilege from interleaving
            // additions to elevatedPrivileges.
            lock (this)
            {
                var luid = new Luid();
                try
                {
                    foreach (var privilege in privileges)
                    {
                        // Any unknown name aborts the whole batch before anything is enabled,
                        // because the exception is raised ahead of EnablePrivileges.
                        if (GetLuidForPrivilege(privilege, out luid))
                        {
                            // Privileges already held are left out of the list, so they are
                            // neither enabled again nor disabled later by this instance.
                            if (!HasPrivilege(luid))
                            {
                                elevatedPrivileges.Add(new LUID_AND_ATTRIBUTES { Luid = luid, Attributes = attributes });
                            }
                        }
                        else
                        {
                            throw new InvalidPrivilegeException(privilege, new Exception("LookupPrivilegeValue failed"));
                        }
                    }
                    if (!EnablePrivileges(elevatedPrivileges))
                    {
                        throw new PrivilegeElevationException();
                    }
                }
                catch (Exception ex)
                {
                    // Failures, including an unknown privilege name or a failed enable, are logged,
                    // the collected entries are disabled and the exception is rethrown, so
                    // ElevatePrivileges disposes the instance and its caller sees the failure.
                    Log.LogError(ex + "Failure during privilege elevation.");
                    DisablePrivileges(elevatedPrivileges);
                    throw;
                }
            }
        }


        /// <summary>
        /// LUIDs are looked up once per name and then cached for the life of the process. Names
        /// that fail the lookup are never cached.
        /// </summary>
        private static bool GetLuidForPrivilege(string privName, out Luid luid)
        {
            if (privilegeNameToLuid.TryGetValue(privName, out Luid value))
            {
                luid = value;
                return true;
            }

            // A null system name means the lookup is done on the local machine.
            var rc = NativeMethodsWrapper.LookupPrivilegeValue(null, privName, out luid);
            if (rc == successCode)
            {
                privilegeNameToLuid[privName] = luid;
                return true;
            }

            return false;
        }

        private bool EnablePrivileges(IList<LUID_AND_ATTRIBUTES> privilegesList)
        {
            bool result = true;
            // An empty list makes no native call and counts as success.
            if (privilegesList.Count > 0)
            {
                result = SetPrivilege(privilegesList, false);
                // The grants are recorded only after the token adjustment succeeds, so the record
                // never claims more than was requested successfully.
                if (result)
                    RecordGrantedPermissions(privilegesList);
            }
            return result;
        }

        private void RecordGrantedPermissions(IList<LUID_AND_ATTRIBUTES> privilegesList)
        {
            var threadId = IdentifyThread();
            if (!grantedPermissionsPerThread.ContainsKey(threadId))
            {
                // A thread gets its list on first grant. Duplicate LUIDs can accumulate if the
                // same privilege is recorded twice.
                grantedPermissionsPerThread[threadId] = new List<Luid>();
            }

            foreach (var privilege in privilegesList)
            {
                grantedPermissionsPerThread[threadId].Add(privilege.Luid);
            }
        }

        /// <summary>
        /// Takes the same instance lock as Elevate. C# locks are reentrant, so calling this from
        /// inside Elevate does not deadlock.
        /// </summary>
        private bool DisablePrivileges(IList<LUID_AND_ATTRIBUTES> privilegesList)
        {
            lock (this)
            {
                bool result = true;
                if (privilegesList.Count > 0)
                {
                    // Only the listed entries are disabled, by setting their attributes to 0;
                    // privileges held before stay enabled.
                    result = SetPrivilege(privilegesList.Select(p => new LUID_AND_ATTRIBUTES { Luid = p.Luid, Attributes = 0 }).ToList(), false);
                    if (result)
                        RecordRemovedPermissions(privilegesList);
                }
                return result;
            }
        }

        private void RecordRemovedPermissions(IList<LUID_AND_ATTRIBUTES> privilegesList)
        {
            var threadId = IdentifyThread();
            // A thread with no recorded grants has nothing to remove.
            if (!grantedPermissionsPerThread.ContainsKey(threadId))
            {
                return;
            }

            foreach (var privilege in privilegesList)
            {
                // Remove drops only the first matching LUID, so one duplicate entry survives each
                // call.
                grantedPermissionsPerThread[threadId].Remove(privilege.Luid);
            }
        }

        /// <summary>
        /// Entries are added by Elevate and never cleared, so a later Elevate on the same instance
        /// enables the earlier entries again.
        /// </summary>
        IList<LUID_AND_ATTRIBUTES> elevatedPrivileges = new List<LUID_AND_ATTRIBUTES>();

        // Lock to use as the basis of thread synchronization
        private static object lockObj = new object();

        /// <summary>
        /// These static dictionaries are shared across threads and are touched only under lockObj.
        /// </summary>
        private static readonly Dictionary<string, List<Luid>> grantedPermissionsPerThread = new Dictionary<string, List<Luid>>();
        private static readonly Dictionary<string, Luid> privilegeNameToLuid = new Dictionary<string, Luid>();

        private const int successCode = 0;
        private const int ErrorNoToken = 1008; // From https://msdn.microsoft.com/en-us/library/windows/desktop/ms681382(v=vs.85).aspx 

        #endregion
    }

    /// <summary>
    /// PrivilegeConstants. Please refer to http://msdn.microsoft.com/en-us/library/bb530716(v=vs.85).aspx for more reference
    /// </summary>
    public class PrivilegeConstants
    {
        /// <summary>
        /// #define PRIVILEGE_SET_ALL_NECESSARY     (1) // Define for backward compatibility.
        /// </summary>
        public const int PrivilegeSetNecessary = 1;

        /// <summary>
        /// // File creation flags must start at the high end since they
        /// // are combined with the attributes 
        /// #define FILE_FLAG_NO_BUFFERING              0x20000000
        /// </summary>
        public const uint FileFlagNoBuffering = 0x20000000;

        /// <summary>
        /// #define FILE_READ_ATTRIBUTES      ( 0x0080 )     // winnt
        /// </summary>
        public const uint FileReadAttributes = 0x0080;

        /// <summary>
        /// #define FILE_WRITE_ATTRIBUTES     ( 0x0100 )     // winnt
        /// </summary>
        public const uint FileWriteAttributes = 0x0100;

        /// <summary>
        /// #define ERROR_INSUFFICIENT_BUFFER        122L    // dderror
        /// </summary>
        public const uint ErrorInsufficientBuffer = 122;

        /// <summary>
        /// #define FILE_ATTRIBUTE_NORMAL               0x00000080  
        /// </summary>
        public const uint FileAttributeNormal = 0x00000080;

       /// <summary>
       /// #define   FILE_READ_EA                              ( 0x0008 )     // file & directory
       /// </summary>
        public const int FileReadEa = 8;

       /// <summary>
       /// #define SYNCHRONIZE                      (0x00100000L)
       /// </summary>
        public const long Synchronize = 0x00100000;

       /// <summary>
       /// #define FILE_ANY_ACCESS                 0
       /// </summary>
        public const uint FileAnyAccess = 0;

       /// <summary>
       /// #define FILE_READ_DATA            ( 0x0001 )    // file & named pipe
       /// </summary>
        public const uint FileReadData = 0x0001;

       /// <summary>
       /// #define FILE_WRITE_DATA           ( 0x0002 )    // file & named pipe
       /// </summary>
        public const uint FileWriteData = 0x0002;

       /// <summary>
       /// #define FILE_APPEND_DATA          ( 0x0004 )    // file
       /// </summary>
        public const uint FileAppendData = 0x0004;

       /// <summary>
       /// #define READ_CONTROL                     (0x00020000L)
       /// </summary>
        public const uint ReadControl = 0x00020000;

       /// <summary>
       /// #define OPEN_EXISTING       3
       /// </summary>
        public const uint OpenExisting = 3;

       /// <summary>
       /// #define STANDARD_RIGHTS_READ              (READ_CONTROL)
       /// </summary>
        public const uint StandardRightsRead = 0x00020000;

       /// <summary>
       /// #define FILE_GENERIC_READ         (STANDARD_RIGHTS_READ     |\
       ///                                   FILE_READ_DATA           |\
       ///                                   FILE_READ_ATTRIBUTES     |\
       ///                                   FILE_READ_EA             |\
       ///                                   SYNCHRONIZE)
       /// </summary>
        public const long FileGenericRead = 0x00120089; 

        /// <summary>
        /// #define STANDARD_RIGHTS_REQUIRED         (0x000F0000L)
        /// </summary>
        public static uint StandardRightsRequred
        {
            get
            {
                return 0x000F0000;
            }
        }

        /// <summary>
        /// #define TOKEN_ASSIGN_PRIMARY    (0x0001)
        /// </summary>
        public static uint TokenAssignPrimary
        {
            get
            {
                return 0x00000001;
            }
        }

        /// <summary>
        /// TOKEN_DUPLICATE
        /// </summary>
        public static uint TokenDuplicate
        {
            get
            {
                return 0x00000002;
            }
        }

        /// <summary>
        /// TOKEN_IMPERSONATE
        /// </summary>
        public static uint TokenImpersonate
        {
            get
            {
                return 0x00000004;
            }
        }

        /// <summary>
        /// TOKEN_QUERY
        /// </summary>
        public static uint TokenQuery
        {
            get
            {
                return 0x00000008;
            }
        }

        /// <summary>
        /// TOKEN_QUERY_SOURCE
        /// </summary>
        public static uint TokenQuerySource
        {
            get
            {
                return 0x00000010;
            }
        }

        /// <summary>
        /// TOKEN_ADJUST_PRIVILEGES
        /// </summary>
        public static uint TokenAdjustPrivileges
        {
            get
            {
                return 0x00000020;
            }
        }

        /// <summary>
        /// TOKEN_ADJUST_GROUPS
        /// </summary>
        public static uint TokenAdjustGroups
        {
            get
            {
                return 0x00000040;
            }
        }

        /// <summary>
        /// TOKEN_ADJUST_DEFAULT
        /// </summary>
        public static uint TokenAdjustDefault
        {
            get
            {
                return 0x00000080;
            }
        }

        /// <summary>
        /// TOKEN_ADJUST_SESSIONID
        /// </summary>
        public static uint TokenAdjustSessionId
        {
            get
            {
                return 0x00000100;
            }
        }

        /// <summary>
        /// #define TOKEN_READ       (STANDARD_RIGHTS_READ | TOKEN_QUERY)
        /// </summary>
        public static uint TokenRead
        {
            get
            {
                return PrivilegeConstants.StandardRightsRead | TokenQuery;
            }
        }

        /// <summary>
        /// #define TOKEN_ALL_ACCESS (STANDARD_RIGHTS_REQUIRED |\
        ///                           TOKEN_ASSIGN_PRIMARY |\
        ///                           TOKEN_DUPLICATE |\
        ///                           TOKEN_IMPERSONATE |\
        ///                           TOKEN_QUERY |\
        ///                           TOKEN_QUERY_SOURCE |\
        ///                           TOKEN_ADJUST_PRIVILEGES |\
        ///                           TOKEN_ADJUST_GROUPS |\
        ///                           TOKEN_ADJUST_DEFAULT |\
        ///                           TOKEN_ADJUST_SESSIONID)
        /// </summary>
        public static uint TokenAllAccess
        {
            get
            {
                return StandardRightsRequred       |    
                       TokenAssignPrimary          |     
                       TokenDuplicate              |     
                       TokenImpersonate            |     
                       TokenQuery                  |     
                       TokenQuerySource            |     
                       TokenAdjustPrivileges       |     
                       TokenAdjustGroups           |     
                       TokenAdjustDefault          |     
                       TokenAdjustSessionId;
            }
        }

        /// <summary>
        /// #define SE_AUDIT_NAME                    "SeAuditPrivilege"  
        /// </summary>
        public const string SeAuditName = "SeAuditPrivilege";

        /// <summary>
        /// #define SE_SYSTEM_ENVIRONMENT_NAME        "SeSystemEnvironmentPrivilege
        /// </summary>
        public const string SeSystemEnvironmentName = "SeSystemEnvironmentPrivilege";

        /// <summary>
        /// #define SE_SHUTDOWN_NAME                 "SeShutdownPrivilege"
        /// </summary>
        public const string SeShutdownName = "SeShutdownPrivilege";

        /// <summary>
        /// #define SE_PRIVILEGE_ENABLED           (0x00000002L)
        /// </summary>
        public const uint SePrivilegeEnabled = 0x00000002;
    }

    /// <summary>
    /// Thrown when elevation of privilege has failed.
    /// </summary>
    [Serializable]
    public class PrivilegeElevationException : Exception
    {
        /// <summary>
        /// Privilege Elevation Exception
        /// </summary>
        public PrivilegeElevationException()
        {
        }
    }

    /// <summary>
    /// Thrown when a non-existent privilege is requested.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification = "Not Needed")]
    public class InvalidPrivilegeException : Exception
    {
        /// <summary>
        /// Constructor for Invalid Privilage exception
        /// </summary>
        /// <param name="privilege">Privilege Name</param>
        /// <param name="ex">Base exception</param>
        public InvalidPrivilegeException(string privilege, Exception ex)
            : base(string.Format("Privilege Name '{0}' is invalid.", privilege),ex)
        {
            RequestedPrivilege = privilege;
        }

        /// <summary>
        /// Requested Privilege
        /// </summary>
        public string RequestedPrivilege { get; set; }
    }
}
