/*
 * Names the numeric completion codes returned by mailbox commands and converts them to
 * TuningErrorCode.
 */
using BravaRex.Common;

namespace BravaRex.HardwareServices
{
    /// <summary>
    /// Values are not contiguous: 12 to 15, 17, 18, 20 to 30 and 32 to 253 have no name, yet
    /// casting a number can still produce them.
    /// </summary>
    public enum MailboxCompletionCode
    {
        Pass = 0,
        OCLocked = 1,
        UnsupportedDomain = 2,
        RatioExceedsLimits = 3,
        VoltageExceedsMax = 4,
        OCNotSupported = 5,
        FIVRError = 6,
        IccMaxInvalid = 7,
        VoltManipulationNotAllowed = 8,
        InvalidAVXLevel = 9,
        RuntimeMemoryDisabled = 10,
        InvalidMemControllerId = 11,
        InvalidParam = 16,
        UndervoltProtection = 19,
        UnrecognizedCommand = 31,
        UnsupportedCmd = 254,
        MailboxFailure = 255
    }

    public static class MailboxCompletionCodeExtensions
    {
        /// <summary>
        /// Only Pass, UndervoltProtection and FIVRError get their own tuning error; every other
        /// code, including unnamed numeric values, falls through to UnknownTuningFailure.
        /// </summary>
        public static TuningErrorCode ToTuningErrorCode(this MailboxCompletionCode code, bool isClient)
        {
            switch (code)
            {
                case MailboxCompletionCode.Pass:
                    return TuningErrorCode.Success;
                case MailboxCompletionCode.UndervoltProtection:
                    return TuningErrorCode.UndervoltProtection;
                case MailboxCompletionCode.FIVRError:
                    // For example, FIVRError with isClient false yields HardwareLockoutServer,
                    // while OCLocked yields UnknownTuningFailure.
                    return isClient ? TuningErrorCode.HardwareLockoutClient : TuningErrorCode.HardwareLockoutServer;
            }
            return TuningErrorCode.UnknownTuningFailure;
        }
    }
}
