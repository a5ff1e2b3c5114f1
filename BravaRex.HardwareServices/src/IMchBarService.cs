/*
 * Reads and writes MCHBAR registers selected by MchBarOffset, with the access width in bytes.
 */
namespace BravaRex.HardwareServices
{
    public interface IMchBarService
    {
        uint ReadMchBarOffset(MchBarOffset offset, uint dataWidthInBytes);

        uint WriteMchBarOffset(MchBarOffset offset, uint value, uint dataWidthInBytes);
    }
}
