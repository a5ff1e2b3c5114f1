using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace BravaRex.Common
{
    /// <summary>
    /// Checks on the process's rights and on files before they are trusted: links are removed, and
    /// only files owned by the system, administrators, the installer service or this process's own
    /// account count as trusted.
    /// </summary>
    public class SecurityCheck : ISecurityCheck
    {
        // NT SERVICE\TrustedInstaller
        private static readonly SecurityIdentifier TrustedInstaller = new SecurityIdentifier("S-1-5-80-956008885-3418522649-1831038044-1853292631-2271478464");

        public bool HasAdministrativeRights
        {
            get
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        public void AssertAdministrativePrivilege()
        {
            if (!HasAdministrativeRights)
            {
                throw new UnauthorizedAccessException("Administrative rights are required.");
            }
        }

        /// <summary>
        /// Deletes the file when it is a symbolic link (a reparse point) or has more than one hard
        /// link, so that writing to the path cannot reach another file.
        /// </summary>
        public void RemoveFileIfSymOrHardLink(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }

            bool isLink = File.GetAttributes(path).HasFlag(FileAttributes.ReparsePoint);
            if (!isLink)
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    isLink = NativeMethods.GetFileInformationByHandle(stream.SafeFileHandle, out NativeMethods.BY_HANDLE_FILE_INFORMATION info) && info.NumberOfLinks > 1;
                }
            }

            if (isLink)
            {
                Log.LogWarning("Removing linked file " + path);
                File.Delete(path);
            }
        }

        public bool IsDirectorySymlink(string path)
        {
            return Directory.Exists(path) && File.GetAttributes(path).HasFlag(FileAttributes.ReparsePoint);
        }

        public bool IsOwnedByTrustedPrincipal(string path)
        {
            SecurityIdentifier owner = (SecurityIdentifier)File.GetAccessControl(path, AccessControlSections.Owner).GetOwner(typeof(SecurityIdentifier));
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return owner.IsWellKnown(WellKnownSidType.LocalSystemSid)
                    || owner.IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid)
                    || owner == TrustedInstaller
                    || owner == identity.User;
            }
        }
    }
}
