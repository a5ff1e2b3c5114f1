/*
 * Puts rebooting the system behind an interface with one method.
 */
namespace BravaRex.Common
{
    public interface ISystemMethods
    {
        void Reboot();
    }
}
