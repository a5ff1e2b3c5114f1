/*
 * Sends mailbox reads and writes, each addressed by a command byte and two parameter bytes, either
 * as a single call or on a given set of cores. Writes also carry a 64-bit data value, and every
 * call returns a uint.
 */
using System.Collections.Generic;

namespace BravaRex.HardwareServices
{
    public interface IOcMailboxService
    {
        uint ReadMailbox(byte command, byte param1, byte param2);
        uint ReadMultiCoreMailbox(byte command, byte param1, byte param2, IEnumerable<int> cores);
        uint WriteMailbox(ulong data, byte command, byte param1, byte param2);
        uint WriteMultiCoreMailbox(ulong data, byte command, byte param1, byte param2, IEnumerable<int> cores);
        uint ReadMailboxForCompletionCode(byte command, byte param1, byte param2);
    }
}
