/*
 * Checks administrative rights and file ownership, and guards paths against symbolic links, hard
 * links and directory symlinks.
 */
namespace BravaRex.Common
{
    public interface ISecurityCheck
    {
        bool HasAdministrativeRights
        {
            get;
        }

        void AssertAdministrativePrivilege();

        void RemoveFileIfSymOrHardLink(string path);

        bool IsDirectorySymlink(string path);

        bool IsOwnedByTrustedPrincipal(string path);
    }
}
