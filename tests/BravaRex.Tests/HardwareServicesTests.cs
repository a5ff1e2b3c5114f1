/*
 * Tests the mapping of mailbox completion codes to TuningErrorCode values.
 */
using BravaRex.Common;
using BravaRex.HardwareServices;
using Xunit;

namespace BravaRex.Tests
{
    public class MailboxCompletionCodeTests
    {
        [Fact]
        public void ToTuningErrorCode_MapsTheNamedCodesAndFallsBack()
        {
            Assert.Equal(TuningErrorCode.Success, MailboxCompletionCode.Pass.ToTuningErrorCode(true));
            Assert.Equal(TuningErrorCode.UndervoltProtection, MailboxCompletionCode.UndervoltProtection.ToTuningErrorCode(true));
            // FIVRError maps by the flag: true gives the client lockout and false the server one,
            // while 42, a code with no case, falls back to UnknownTuningFailure.
            Assert.Equal(TuningErrorCode.HardwareLockoutClient, MailboxCompletionCode.FIVRError.ToTuningErrorCode(true));
            Assert.Equal(TuningErrorCode.HardwareLockoutServer, MailboxCompletionCode.FIVRError.ToTuningErrorCode(false));
            Assert.Equal(TuningErrorCode.UnknownTuningFailure, ((MailboxCompletionCode)42).ToTuningErrorCode(true));
        }
    }
}
