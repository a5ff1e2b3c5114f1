using System.Collections.Generic;

namespace BravaRex.Common
{
    /// <summary>
    /// Interface to the correct set of physical CPU cores present on the
    /// system.
    /// </summary>
    public interface IPlatformCores : IEnumerable<CoreInformation>
    {
        IEnumerable<CoreInformation> PhysicalCores
        {
            get;
        }

        /// <summary>
        /// Each set core represents a core that has been fused off. It is a 1:1 mapping
        /// with logical core indexes so assume if there are 24 set bits, there are 24 logical
        /// cores.
        /// </summary>
        /// <remarks>
        /// Core OC applies at the physical core level, so any masking occurs at the physical
        /// level rather than the logical level.
        /// </remarks>
        ulong CoreDisableMask
        {
            // Bit n set means core n is fused off. A ulong covers at most 64 cores. Example: 0x5
            // marks cores 0 and 2.
            get;
        }

        bool AreInterstitialCoresDisabled
        {
            get;
        }

        IEnumerable<int> AllCoreAffinity
        {
            get;
        }

        IEnumerable<int> AllECoresAffinity
        {
            get;
        }

        IEnumerable<int> AllPCoresAffinity
        {
            get;
        }
    }
}
