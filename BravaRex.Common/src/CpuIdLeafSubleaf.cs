/*
 * Names the CPUID leaf and subleaf inputs as uint values so callers avoid raw numbers.
 */
namespace BravaRex.Common
{
    public enum CpuIdLeaf : uint
    {
        PROCESSOR_FAMILY_MODEL = 1,
        PROCESSOR_HGS_INDEX = 6,
        PROCESSOR_FEATURE_ARCHITECTURE = 7,
        PROCESSOR_TOPOLOGY = 11,
        PROCESSOR_CORE_ARCHITECTURE = 26,
        PROCESSOR_TOPOLOGY_V2 = 31,
        PROCESSOR_EXTENDED_FUNCTION_COUNT = 0x80000000, // Max leaf for cpuid extended functions
        /// <summary>
        /// The brand string spans these three consecutive leaves, which are read in order and
        /// joined.
        /// </summary>
        PROCESSOR_BRAND_STRING_ONE = 0x80000002,
        PROCESSOR_BRAND_STRING_TWO = 0x80000003,
        PROCESSOR_BRAND_STRING_THREE = 0x80000004,
    }

    public enum CpuIdSubLeaf : uint
    {
        PROCESSOR_SUBFUNCTION_ID_ECX_CLEAR = 0,
    }
}
