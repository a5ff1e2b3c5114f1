/*
 * Processor model suffixes as enum values, with None as zero.
 */
namespace BravaRex.Common
{
    public enum ProcessorModel
    {
        None = 0,
        S = 1,
        H = 2,
        HX = 3,
        X = 4,
    }
}
