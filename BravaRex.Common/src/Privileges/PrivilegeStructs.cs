using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Common.Privileges
{
    /// <summary>
    /// What Privilege exposes to its callers.
    /// </summary>
    public interface IPrivilege : IDisposable
    {
        IPrivilege Elevate(IEnumerable<string> privileges);
    }

    /// <summary>
    /// Win32 LUID: a locally unique identifier, here the id of a privilege.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Luid
    {
        public uint LowPart;
        public int HighPart;
    }

    /// <summary>
    /// Win32 LUID_AND_ATTRIBUTES.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LUID_AND_ATTRIBUTES
    {
        public Luid Luid;
        public uint Attributes;
    }

    /// <summary>
    /// Win32 TOKEN_PRIVILEGES. Like the header's ANYSIZE_ARRAY, the array is marshalled with one
    /// entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TOKEN_PRIVILEGES
    {
        public uint PrivilegeCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public LUID_AND_ATTRIBUTES[] Privileges;
    }

    /// <summary>
    /// Win32 PRIVILEGE_SET, with the same one-entry array as TOKEN_PRIVILEGES.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PRIVILEGE_SET
    {
        public uint PrivilegeCount;
        public uint Control;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public LUID_AND_ATTRIBUTES[] Privileges;
    }

    /// <summary>
    /// Win32 SECURITY_IMPERSONATION_LEVEL.
    /// </summary>
    public enum SECURITY_IMPERSONATION_LEVEL
    {
        SecurityAnonymous = 0,
        SecurityIdentification = 1,
        SecurityImpersonation = 2,
        SecurityDelegation = 3
    }
}
