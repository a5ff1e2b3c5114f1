/*
 * Processor families by numeric code, with one family named besides None.
 */
namespace BravaRex.Common
{
    public enum ProcessorFamily
    {
        None = 0,

        ArrowLake = 23,
    }
}
