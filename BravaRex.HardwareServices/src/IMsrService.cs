using System.Collections.Generic;

namespace BravaRex.HardwareServices
{
    /// <summary>
    /// Raw access to model-specific registers and CPUID, either on the current core or on chosen
    /// cores.
    /// </summary>
    public interface IMsrService
    {
        string Version { get; }
        /// <summary>
        /// isValid reports whether the read succeeded; the returned value should only be used when
        /// it is true.
        /// </summary>
        ulong ReadRawMsr(ulong address, out bool isValid);

        /// <summary>
        /// Check if MSR address is be valid
        /// </summary>
        /// <param name="address">MSR that needs to be checked</param>
        bool IsMsrAddressValid(ulong address);

        /// <summary>
        /// Returns the CPUID registers for the given leaf as 32-bit values.
        /// </summary>
        List<uint> ReadCpuInfo(uint cpuInfoType);

        /// <summary>
        /// Read CpuInfo for specified cpuFunctionInfoType and cpuSubfunctionInfoType and should retrieve requested information
        /// </summary>
        /// <param name="cpuFunctionInfoType">Functional ID that signifies which CPUID instruction</param>
        /// <param name="cpuSubfunctionInfoType">Subfunction ID that signifies which CPUID instruction and offset</param>
        /// <returns>List of 32-bit values. The length depends on which CPUID [Function, Subfunction] is queried</returns>
        /// <exception cref="System.Exception">Throws an exception if CPUID instruction fails</exception>
        List<uint> ReadCpuInfoRetrieve(uint cpuFunctionInfoType, uint cpuSubfunctionInfoType);

        /// <summary>
        /// Reads CPUID information on a a per core basis from the specified cores.
        /// </summary>
        /// <param name="cores">The cores to read the CPUID information from.</param>
        /// <param name="infoType">The type of information to read. 0 for instructions, 1 for frequency.</param>
        /// <param name="infoParam">An additional param to select an in part of the data. Used in combination with the supplied infoType.</param>
        /// <returns>A list containing read CPUID for all cores, indexed by core ID.</returns>
        Dictionary<int, CpuPerCoreInfo> ReadPerCoreCpuInfo(IEnumerable<int> cores, int infoType, int infoParam);

        /// <summary>
        /// Returns a status code rather than throwing; callers must check it.
        /// </summary>
        uint WriteRawMsr(ulong address, ulong value);

        /// <summary>
        /// Reads a specified raw msr from the choosen cores.
        /// </summary>
        /// <param name="msr">The MSR to read.</param>
        /// <param name="cores">The cores to retrieve the msr from. If none are supplied MSR0 is retrieved.</param>
        /// <returns>A class containing the read MSR as well as timing and core ids.</returns>
        MsrCoreReadOutput ReadRawMultiCoreMsr(uint msr, IEnumerable<int> cores);

        /// <summary>
        /// Writes the specified raw msr data to the chosen cores using and and or masks.
        /// </summary>
        /// <param name="address">The MSR to write to.</param>
        /// <param name="cores">The cores to write to.</param>
        /// <param name="andMask">Mask used with and when writing value.</param>
        /// <param name="dataOrMask">Masked used with or when writing value.</param>
        /// <returns>The status code of the MSR write</returns>
        uint WriteRawMultiCoreMsr(uint address, IEnumerable<int> cores, ulong andMask, ulong dataOrMask);
    }
}
