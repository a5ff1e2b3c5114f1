/*
 * Names the DRAM generations a memory slot can report, plus Unknown.
 */
namespace BravaRex.Common
{
    public enum DRAMType
    {
        Unknown,
        DDR4,
        DDR5
    }
}
