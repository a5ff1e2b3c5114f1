/*
 * Names the two kinds of CPU core, P-cores and E-cores.
 */
namespace BravaRex.Common
{
    public enum CoreArchitecture
    {
        PCore,
        ECore,
    }
}
