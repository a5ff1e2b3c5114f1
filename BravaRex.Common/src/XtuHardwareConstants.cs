/*
 * Exposes fixed hardware tuning values as static read-only properties over private constants.
 */
namespace BravaRex.Common
{
    /// <summary>
    /// This class provides an access point for hardware related
    /// constants used by Xtu.
    /// </summary>
    public class XtuHardwareConstants
    {
        /// <summary>
        /// Private constants reached only through properties: other assemblies read the value at
        /// run time instead of compiling it in, so changing a number here needs no rebuild of the
        /// callers.
        /// </summary>
        private const ulong CrystalClkFrequency = 24000000;

        private const uint RsrControlDisable = 1;

        private const uint EnergyEfficiencyTurboDisable = 1;

        private const int TuningDelay = 1;

        private const decimal MaxTdpPL1TauValue = 128.0m;

        private const decimal MinTdpPL1TauValue = 1.0m;

        public static ulong CrystalClockFrequency
        {
            get { return CrystalClkFrequency; }
        }

        public static decimal TdpPL1MaxTauValue
        {
            get { return MaxTdpPL1TauValue; }
        }

        public static decimal TdpPL1MinTauValue
        {
            get { return MinTdpPL1TauValue; }
        }

        public static uint RsrDisable
        {
            get { return RsrControlDisable; }
        }

        public static uint EnergyEfficiencyDisable
        {
            get {return EnergyEfficiencyTurboDisable;}
        }

        public static int XtuTuningDelay
        {
            get { return TuningDelay; }
        }
    }
}
