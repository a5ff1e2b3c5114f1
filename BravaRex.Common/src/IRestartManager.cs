using System.Linq;

namespace BravaRex.Common
{
    /// <summary>
    /// StartOnReboot can itself start the reboot, so finish saving any state before calling it. All
    /// three methods return void, so the caller cannot read from the call whether a restart
    /// happened or was withdrawn.
    /// </summary>
    public interface IRestartManager
    {
        /// <summary>
        /// Entry point from external code indicating that this program needs to start after a reboot.
        /// This routine will check the restart status and if necessary perform the reboot.
        /// </summary>
        void StartOnReboot(bool restartRequiredApply);

        /// <summary>
        /// Entry point from external code which announces that the most recently executed
        /// command should no longer trigger a reboot, as if a reboot happened. This would
        /// apply when we have reason to believe the correct settings have already been written
        /// and a reboot would be a waste of time.
        /// </summary>
        void CleanupReboot();

        /// <summary>
        /// This is a variant of CleanupReboot when the service provider library
        /// is in a state where it has already begun implicitly removing the startup aspect
        /// of reebooting (normal, cancelled, app closed) so any pending work is stale. Typically
        /// this would be used when the closed app (such as SetXMP) has decided it should not
        /// try to complete its work.
        /// </summary>
        void CleanupRebootIfNecessary();
    }
}
