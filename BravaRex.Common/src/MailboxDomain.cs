/*
 * Numbers the mailbox domains; the values are sparse, so 4 and 5 name no domain.
 */
namespace BravaRex.Common
{
    public enum MailboxDomain
    {
        IA = 0,

        /// <summary>
        /// Integrated Graphics
        /// </summary>
        GT = 1,

        CLR = 2,

        SA = 3,
        GTUnslice = 6,
        VccU = 7,
        EfficientCoresCache = 8,
        VccIO = 9
    }
}
