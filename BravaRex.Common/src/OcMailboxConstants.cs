/*
 * Holds the SAGV point limit used with mailbox command 3.
 */
using Microsoft.Win32.TaskScheduler;

namespace BravaRex.Common
{
    public class OcMailboxConstants
    {
        public const int COMMAND_3_MAX_SAGV_POINTS = 4;
    }
}
