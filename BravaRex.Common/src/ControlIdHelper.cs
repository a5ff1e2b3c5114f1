/*
 * Assigns numeric ids to tuning controls. Single controls get constants. Per-core,
 * per-active-core, TVB, VF-point, memory-point and XMP families get generated id lists or
 * arithmetic encodings. Most per-core lists join a legacy block of low ids to a later block so
 * that each has 60 entries, and the position in the list is the core or active-core index. A name
 * dictionary is filled once, on first use, by LoadNames. Classifier methods test an id either for
 * membership in the lists or against numeric ranges. Encode and parse helpers turn memory-point
 * timing and XMP ids into their parts and back.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace BravaRex.Common
{
    /// <summary>
    /// There is no static constructor, so the field initializers run in the order they appear,
    /// before any static field is first read. A list that is built from another static field has to
    /// stay below that field, or it reads the field's default value.
    /// </summary>
    public static class ControlIdHelper
    {
        #region Base control id values
        /// <summary>
        /// The values are what the lists, classifiers and name table match on. Changing a value, or
        /// letting it fall inside another family's range, changes which control an id stands for.
        /// </summary>
        public const uint MaxNonTurboRatio = 0;
        public const uint HostClockFrequency = 1;
        /// <summary>
        /// Passing false makes use of this member a compiler warning only. The class still uses it
        /// in PackageVoltageControls, UndervoltProtectedControls, LockedPartControlsAllowlistDict
        /// and LoadNames.
        /// </summary>
        [Obsolete("CpuVoltageOverride will be removed in future releases. Please use per-core controls ProcessorCoreVoltageOverride and EfficientCoreVoltageOverrides instead.", false)]
        public const uint CpuVoltageOverride = 2;
        public const uint TurboModeEnable = 26;
        [Obsolete("CpuVoltageOffset will be removed in future releases. Please use per-core controls ProcessorCoreVoltageOffset and EfficientCoreVoltageOffsets instead.", false)]
        public const uint CpuVoltageOffset = 34;
        public const uint EistEnable = 41;
        public const uint TurboModeMaxCpuVoltage = 46;
        public const uint TurboPackageTdpShort = 47;
        public const uint TurboPackageTdpExtended = 48;
        public const uint TurboPackageTdpShortEnable = 49;
        public const uint TurboPackageTdpLock = 50;
        public const uint TurboGfxCoreCurrentMaximum = 58;
        public const uint TurboGfxCoreRatioLimit = 59;
        public const uint TurboExtendedTimeWindow = 66;
        /// <summary>
        /// Passing true makes any reference to this member a compile error, so nothing in this
        /// class uses id 69.
        /// </summary>
        [Obsolete("This control no longer exists and this will be removed in future releases.", true)]
        public const uint ReferenceClockRatio = 69;
        public const uint DynamicSvidControl = 75;
        public const uint RingRatio = 76;
        public const uint RingVoltageOverride = 77;
        public const uint RingVoltageMode = 78;
        public const uint RingVoltageOffset = 79;
        public const uint OverclockingEnable = 80;
        public const uint GraphicsCoreVoltageOverride = 81;
        public const uint GraphicsCoreVoltageMode = 82;
        public const uint GraphicsCoreVoltageOffset = 83;
        public const uint PackageCurrentLimit = 84;
        public const uint SystemAgentVoltageOffset = 85;
        public const uint FIVRFaultEnable = 86;
        public const uint FIVREfficiencyManagementEnable = 87;
        [Obsolete("IaCoreVoltageMode will be removed in future releases. Please use per-core controls ProcessorCoreVoltageMode  and EfficientCoreVoltageModes instead.", false)]
        public const uint IaCoreVoltageMode = 88;
        public const uint ProcessorCoreIccMax = 102;
        public const uint SystemAgentIccMax = 103;
        public const uint ProcessorGraphicsSliceIccMax = 104;
        public const uint ProcessorGraphicsUnsliceIccMax = 105;
        public const uint ProcessorRingCacheIccMax = 106;
        public const uint RSR = 109;
        public const uint EnergyEfficiencyTurbo = 110;
        public const uint VccuVoltageOffset = 112;
        public const uint AVX2NegativeCoreRatioOffset = 114;
        public const uint AVX512NegativeCoreRatioOffset = 115;
        public const uint OCMBModeSwitchBit = 188;

        // Processor Core Base Control IDs
        private static IReadOnlyList<uint> MakeCoreBasedIdList(int originalBase, int originalSize, int newBase)
        {
            // The result starts with originalSize ids counting up from originalBase. It then adds
            // enough ids counting up from newBase to reach 60. For (116, 24, 1000) that gives
            // 116..139 followed by 1000..1035.
            int offset = 0;
            // When originalSize is 60 or more, no ids come from newBase and the list is just the
            // original block, which can then be longer than 60.
            if (60 > originalSize)
            {
                offset = 60 - originalSize;
            }
            // Concat keeps the order, so index i is core i across both blocks. For example, index
            // 24 is the first id of the new block.
            var range = Enumerable.Range(originalBase, originalSize).Concat(Enumerable.Range(newBase, offset));
            return range.Select(i => (uint)i).ToList();
        }

        // All public facing per-core lists cover 60 cores
        private const int CoreBasedControlIdBase = 500;
        // Processor Core Base Control IDs
        private const int ProcessorCoreRatioLimitOriginalBase = 116;
        /// <summary>
        /// The legacy ratio-limit ids are 116..139 and cover cores 0..23. Cores 24..59 map to
        /// 1000..1035.
        /// </summary>
        private const int ProcessorCoreRatioLimitOriginalSize = 24;
        private const int ProcessorCoreRatioLimitNewBase = 1000;
        public static IReadOnlyList<uint> ProcessorCoreRatioLimit => _ProcessorCoreRatioLimit;
        /// <summary>
        /// This is computed once at type initialization, and the public property hands out the same
        /// list on every read.
        /// </summary>
        private static IReadOnlyList<uint> _ProcessorCoreRatioLimit = MakeCoreBasedIdList(ProcessorCoreRatioLimitOriginalBase, ProcessorCoreRatioLimitOriginalSize, ProcessorCoreRatioLimitNewBase);
        private const int EfficientCoreRatioLimitBase = 1500;
        public static IReadOnlyList<uint> EfficientCoreRatioLimits => _EfficientCoreRatioLimits;
        /// <summary>
        /// E-core ratio limits have no legacy block: core i maps to 1500 + i, up to 1559.
        /// </summary>
        private static IReadOnlyList<uint> _EfficientCoreRatioLimits = Enumerable.Range(EfficientCoreRatioLimitBase, 60).Select(i => (uint)i).ToList();
        private const int ProcessorCoreVoltageOverrideOriginalBase = 140;
        /// <summary>
        /// The legacy override ids are 140..163. Cores 24..59 map to 2000..2035.
        /// </summary>
        private const int ProcessorCoreVoltageOverrideOriginalSize = 24;
        private const int ProcessorCoreVoltageOverrideNewBase = 2000;
        public static IReadOnlyList<uint> ProcessorCoreVoltageOverride => _ProcessorCoreVoltageOverride;
        private static IReadOnlyList<uint> _ProcessorCoreVoltageOverride = MakeCoreBasedIdList(ProcessorCoreVoltageOverrideOriginalBase, ProcessorCoreVoltageOverrideOriginalSize, ProcessorCoreVoltageOverrideNewBase);
        private const int EfficientCoreVoltageOverrideBase = 2500;
        public static IReadOnlyList<uint> EfficientCoreVoltageOverrides => _EfficientCoreVoltageOverride;
        /// <summary>
        /// The empty range (0, 0) means every E-core override id comes from the new base:
        /// 2500..2559.
        /// </summary>
        private static IReadOnlyList<uint> _EfficientCoreVoltageOverride = MakeCoreBasedIdList(0, 0, EfficientCoreVoltageOverrideBase);

        private const int ProcessorCoreVoltageOffsetOriginalBase = 164;
        /// <summary>
        /// The legacy offset ids are 164..187. Cores 24..59 map to 3000..3035.
        /// </summary>
        private const int ProcessorCoreVoltageOffsetOriginalSize = 24;
        private const int ProcessorCoreVoltageOffsetNewBase = 3000;
        public static IReadOnlyList<uint> ProcessorCoreVoltageOffset => _ProcessorCoreVoltageOffset;
        private static IReadOnlyList<uint> _ProcessorCoreVoltageOffset = MakeCoreBasedIdList(ProcessorCoreVoltageOffsetOriginalBase, ProcessorCoreVoltageOffsetOriginalSize, ProcessorCoreVoltageOffsetNewBase);
        private const int EfficientCoreVoltageOffsetBase = 3500;
        public static IReadOnlyList<uint> EfficientCoreVoltageOffsets => _EfficientCoreVoltageOffset;
        /// <summary>
        /// E-core voltage offsets are 3500..3559 and have no legacy block.
        /// </summary>
        private static IReadOnlyList<uint> _EfficientCoreVoltageOffset = MakeCoreBasedIdList(0, 0, EfficientCoreVoltageOffsetBase);

        private const int CoreMaxTurboRatioNewBase = 4000;
        public static IReadOnlyList<uint> CoreMaxTurboRatio => _CoreMaxTurboRatio;
        /// <summary>
        /// The 10 listed ids and 218..231 make 24 legacy entries, and 4000..4035 supply the other
        /// 36. Index i is the limit for i+1 active cores, which is how LoadNames names it.
        /// </summary>
        private static IReadOnlyList<uint> _CoreMaxTurboRatio =
            new List<int> { 29, 30, 31, 32, 42, 43, 96, 97, 107, 108 }.
            Concat(Enumerable.Range(218, 14)).
            Concat(Enumerable.Range(CoreMaxTurboRatioNewBase, 60 - 24)).
            Select(i => (uint)i).ToList();
        private const int EfficientCoreMaxTurboRatioBase = 4500;
        /// <summary>
        /// Unlike most lists here, this property builds a new 60-entry list (4500..4559) on every
        /// read instead of returning a cached one.
        /// </summary>
        public static IReadOnlyList<uint> EfficientCoreMaxTurboRatio => Enumerable.Range(EfficientCoreMaxTurboRatioBase, 60).Select(x => (uint)x).ToList();

        private const int ProcessorCoreVoltageModeOriginalBase = 232;
        /// <summary>
        /// The legacy mode block is 232..249, which ends just below TVB (250). This list therefore
        /// takes 42 ids from 5000 (5000..5041) to reach 60. Index 24 maps to 5006, while the
        /// override and offset lists map index 24 to 2000 and 3000.
        /// </summary>
        private const int ProcessorCoreVoltageModeOriginalSize = 18;
        private const int ProcessorCoreVoltageModeNewBase = 5000;
        public static IReadOnlyList<uint> ProcessorCoreVoltageMode => _ProcessorCoreVoltageMode;
        private static IReadOnlyList<uint> _ProcessorCoreVoltageMode = MakeCoreBasedIdList(ProcessorCoreVoltageModeOriginalBase, ProcessorCoreVoltageModeOriginalSize, ProcessorCoreVoltageModeNewBase);
        private const int EfficientCoreVoltageModeBase = 5500;
        public static IReadOnlyList<uint> EfficientCoreVoltageModes => _EfficientCoreVoltageMode;
        /// <summary>
        /// E-core voltage modes are 5500..5559.
        /// </summary>
        private static IReadOnlyList<uint> _EfficientCoreVoltageMode = MakeCoreBasedIdList(0, 0, EfficientCoreVoltageModeBase);

        // Processor VccIN
        public const uint VccIN = 190;
        // System Agent Voltage Override
        public const uint SystemAgentVoltageOverride = 191;
        // Real-Time Memory Tuning
        // Enum to avoid confusion about which controls the order is referring to
        public enum RealTimeMemoryControls
        {
            /// <summary>
            /// Each member's value is its offset inside a memory point's 200-id block. Renumbering
            /// or inserting a member moves existing timing ids and changes the count read at
            /// startup.
            /// </summary>
            REFI = 0,
            RFC = 1,
            RP = 2,
            RAS = 3,
            FAW = 4,
            RRDsg = 5,
            RRDdg = 6,
            RDRDsg = 7,
            RDRDdg = 8,
            RDRDdr = 9,
            RDRDdd = 10,
            RDWRsg = 11,
            RDWRdg = 12,
            RDWRdr = 13,
            RDWRdd = 14,
            WRRDsg = 15,
            WRRDdg = 16,
            WRRDdr = 17,
            WRRDdd = 18,
            WRWRsg = 19,
            WRWRdg = 20,
            WRWRdr = 21,
            WRWRdd = 22,
            CKE = 23,
            CWL = 24,
            MRR = 25,
            PreMRR = 26,
            CL = 27,
            RCD = 28,
            XP = 29,
            REFIx9 = 30,
            RPpb = 31,
            RPab = 32,
            PPD = 33,
            RFCpb = 34,
            RDPRE = 35,
            WRPRE = 36,
        }

        /// <summary>
        /// This id sits inside the legacy broadcast span. The broadcast list leaves it out by
        /// listing 192 and 193 and then starting again at 195.
        /// </summary>
        public const uint RealTimeMemoryTuning = 194;
        /// <summary>
        /// The number of RealTimeMemoryControls members (37 today). Adding an enum member changes
        /// this count and so the length of RTMemoryBroadcastControls.
        /// </summary>
        public static readonly int RealTimeControlCount = Enum.GetNames(typeof(RealTimeMemoryControls)).Length;
        /// <summary>
        /// The legacy broadcast ids are 192, 193 and 195..217, which is 25 in all. The count minus
        /// 25 gives the extra ids taken from 6000. With 37 enum members that is 12 ids, 6000..6011,
        /// so the list has one id per member.
        /// </summary>
        public static readonly int LegacyRealTimeControlCount = 25;
        /// <summary>
        /// Passing true makes any use of this property a compile error. Its backing list is still
        /// built at type initialization, and that build reads RealTimeControlCount, so it must stay
        /// below that field.
        /// </summary>
        [Obsolete("These controls no longer exist and this will be removed in future releases. Please use the Realtime Memory Point Timing controls starting at Control id 35000 ", true)]
        public static IReadOnlyList<uint> RTMemoryBroadcastControls => _RTMemoryBroadcastControls;

        // Memory Point "broadcast" structure controls, visible control ranges minus control ids being used for specific timing controls
        private static IReadOnlyList<uint> _RTMemoryBroadcastControls =
            new List<int>() { 192, 193 }.
            Concat(Enumerable.Range(195, 23)).
            Concat(Enumerable.Range(RTMemoryBroadcastBase, RealTimeControlCount - LegacyRealTimeControlCount)).
            Select(i => (uint)i).ToList();

        // Intel(R) Overclocking Thermal Velocity Boost
        public const uint TVB = 250;
        /// <summary>
        /// These four active-core TVB lists each hold 28 legacy ids and then 32 new ids, 60 in all.
        /// Index i is the setting for i+1 active cores.
        /// </summary>
        public static IReadOnlyList<uint> TVBRatioOffset => _TVBRatioOffset;
        public static IReadOnlyList<uint> TVBRatioOffset2 => _TVBRatioOffset2;
        public static IReadOnlyList<uint> TVBTemperature => _TVBTemperature;
        public static IReadOnlyList<uint> TVBTemperature2 => _TVBTemperature2;

        // Active core TVB controls - old bases 307-418, new bases 24000 - 27999
        // The new base keeps the old ordering and adds the remaining cores (32 = 28 + 4)
        private static IReadOnlyList<uint> _TVBRatioOffset =
            Enumerable.Range(TVBRatioOffsetBaseOld, 28).
            Concat(Enumerable.Range(TVBRatioOffsetBaseNew, 32)).
            Select(i => (uint)i).ToList();

        /// <summary>
        /// The second ratio-offset set is 335..362, then 25000..25031.
        /// </summary>
        private static IReadOnlyList<uint> _TVBRatioOffset2 =
            Enumerable.Range(TVBRatioOffset2BaseOld, 28).
            Concat(Enumerable.Range(TVBRatioOffset2BaseNew, 32)).
            Select(i => (uint)i).ToList();

        /// <summary>
        /// The temperature set is 363..390, then 26000..26031.
        /// </summary>
        private static IReadOnlyList<uint> _TVBTemperature =
            Enumerable.Range(TVBTemperatureBaseOld, 28).
            Concat(Enumerable.Range(TVBTemperatureBaseNew, 32)).
            Select(i => (uint)i).ToList();

        /// <summary>
        /// The second temperature set is 391..418, then 27000..27031.
        /// </summary>
        private static IReadOnlyList<uint> _TVBTemperature2 =
            Enumerable.Range(TVBTemperature2BaseOld, 28).
            Concat(Enumerable.Range(TVBTemperature2BaseNew, 32)).
            Select(i => (uint)i).ToList();

        /// <summary>
        /// This is the width of every new 32-id block. The range checks below use it as their upper
        /// bound. The lists hard-code 32, so changing this value alone would make the checks and
        /// the lists disagree.
        /// </summary>
        private static uint TvbOffsetRemainderCores = 32;

        /// <summary>
        /// The id is tested against ten arithmetic ranges: active-core and per-P-core ratio
        /// offsets, each in an old 28-wide and a new 32-wide block for both offset sets, and the
        /// two 60-wide E-core blocks. For example, 24031 is accepted and 24032 is not.
        /// </summary>
        public static bool IsTvbRatioOffsetControl(uint id)
        {
            // Every range tested below starts at 307 or higher, so lower ids fail at once.
            if (id < TVBControlIdBase)
            {
                return false;
            }

            // The old active-core ranges end at the next block's base; for example, 335 is 307 +
            // 28. This gives the same bounds as the 28-entry lists.
            return (id >= TVBRatioOffsetBaseOld && id < TVBRatioOffset2BaseOld) ||
                (id >= TVBRatioOffsetBaseNew && id < TVBRatioOffsetBaseNew + TvbOffsetRemainderCores) ||
                (id >= TVBRatioOffset2BaseOld && id < TVBTemperatureBaseOld) ||
                (id >= TVBRatioOffset2BaseNew && id < TVBRatioOffset2BaseNew + TvbOffsetRemainderCores) ||
                (id >= ProcessorCoreTVBRatioOffsetBaseOld && id < ProcessorCoreTVBRatioOffsetBaseOld + 28) ||
                (id >= ProcessorCoreTVBRatioOffsetBaseNew && id < ProcessorCoreTVBRatioOffsetBaseNew + TvbOffsetRemainderCores) ||
                (id >= ProcessorCoreTVBRatioOffset2BaseOld && id < ProcessorCoreTVBRatioOffset2BaseOld + 28) ||
                (id >= ProcessorCoreTVBRatioOffset2BaseNew && id < ProcessorCoreTVBRatioOffset2BaseNew + TvbOffsetRemainderCores) ||
                (id >= ProcessorECoreTVBRatioOffsetBase && id < ProcessorECoreTVBRatioOffsetBase + 60) ||
                (id >= ProcessorECoreTVBRatioOffset2Base && id < ProcessorECoreTVBRatioOffset2Base + 60);
        }

        /// <summary>
        /// This mirrors IsTvbRatioOffsetControl for the temperature families. For example, 9060 is
        /// accepted as the old per-core temperature id of core 4.
        /// </summary>
        public static bool IsTvbTemperatureControl(uint id)
        {
            // 363 is the lowest temperature id in any range, so smaller ids are rejected without
            // further tests.
            if (id < TVBTemperatureBaseOld)
            {
                return false;
            }

            return (id >= TVBTemperatureBaseOld && id < TVBTemperature2BaseOld) ||
                (id >= TVBTemperatureBaseNew && id < TVBTemperatureBaseNew + TvbOffsetRemainderCores) ||
                (id >= TVBTemperature2BaseOld && id < TVBTemperature2BaseOld + 28) ||
                (id >= TVBTemperature2BaseNew && id < TVBTemperature2BaseNew + TvbOffsetRemainderCores) ||
                (id >= ProcessorCoreTVBTemperatureBaseOld && id < ProcessorCoreTVBTemperatureBaseOld + 28) ||
                (id >= ProcessorCoreTVBTemperatureBaseNew && id < ProcessorCoreTVBTemperatureBaseNew + TvbOffsetRemainderCores) ||
                (id >= ProcessorCoreTVBTemperature2BaseOld && id < ProcessorCoreTVBTemperature2BaseOld + 28) ||
                (id >= ProcessorCoreTVBTemperature2BaseNew && id < ProcessorCoreTVBTemperature2BaseNew + TvbOffsetRemainderCores) ||
                (id >= ProcessorECoreTVBTemperatureBase && id < ProcessorECoreTVBTemperatureBase + 60) ||
                (id >= ProcessorECoreTVBTemperature2Base && id < ProcessorECoreTVBTemperature2Base + 60);
        }

        /// <summary>
        /// This decodes only per-core TVB ids (P-core or E-core, either set, offset or
        /// temperature). Active-core ids such as 307 or 24000 match no branch and return false.
        /// </summary>
        public static bool TryGetPerCCPTvbControlInformation(uint id, out int coreIndex, out CoreArchitecture arch)
        {
            // These defaults are what the out parameters hold when the method returns false.
            coreIndex = 0;
            arch = CoreArchitecture.PCore;
            bool success = true;

            if (id >= ProcessorCoreTVBTemperatureBaseOld && id < ProcessorCoreTVBTemperatureBaseOld + 28)
            {
                // The index counts from the start of the range that matched. For example 9058
                // gives 2. An id in a new P-core range continues after the 28 legacy cores, so
                // 20000 gives 28.
                coreIndex = (int)id - ProcessorCoreTVBTemperatureBaseOld;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorCoreTVBTemperatureBaseNew && id < ProcessorCoreTVBTemperatureBaseNew + TvbOffsetRemainderCores)
            {
                // The new P-core blocks continue after the 28 legacy cores. For example, 22005
                // gives 5 + 28 = 33.
                coreIndex = (int)id - ProcessorCoreTVBTemperatureBaseNew + 28;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorCoreTVBTemperature2BaseOld && id < ProcessorCoreTVBTemperature2BaseOld + 28)
            {
                coreIndex = (int)id - ProcessorCoreTVBTemperature2BaseOld;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorCoreTVBTemperature2BaseNew && id < ProcessorCoreTVBTemperature2BaseNew + TvbOffsetRemainderCores)
            {
                coreIndex = (int)id - ProcessorCoreTVBTemperature2BaseNew + 28;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorECoreTVBTemperatureBase && id < ProcessorECoreTVBTemperatureBase + 60)
            {
                // E-core blocks have no legacy part, so the index is the plain distance from the
                // base. For example, 30010 gives 10.
                coreIndex = (int)id - ProcessorECoreTVBTemperatureBase;
                arch = CoreArchitecture.ECore;
            }
            else if (id >= ProcessorECoreTVBTemperature2Base && id < ProcessorECoreTVBTemperature2Base + 60)
            {
                coreIndex = (int)id - ProcessorECoreTVBTemperature2Base;
                arch = CoreArchitecture.ECore;
            }
            else if (id >= ProcessorCoreTVBRatioOffsetBaseOld && id < ProcessorCoreTVBRatioOffsetBaseOld + 28)
            {
                coreIndex = (int)id - ProcessorCoreTVBRatioOffsetBaseOld;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorCoreTVBRatioOffsetBaseNew && id < ProcessorCoreTVBRatioOffsetBaseNew + TvbOffsetRemainderCores)
            {
                coreIndex = (int)id - ProcessorCoreTVBRatioOffsetBaseNew + 28;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorCoreTVBRatioOffset2BaseOld && id < ProcessorCoreTVBRatioOffset2BaseOld + 28)
            {
                coreIndex = (int)id - ProcessorCoreTVBRatioOffset2BaseOld;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorCoreTVBRatioOffset2BaseNew && id < ProcessorCoreTVBRatioOffset2BaseNew + TvbOffsetRemainderCores)
            {
                coreIndex = (int)id - ProcessorCoreTVBRatioOffset2BaseNew + 28;
                arch = CoreArchitecture.PCore;
            }
            else if (id >= ProcessorECoreTVBRatioOffsetBase && id < ProcessorECoreTVBRatioOffsetBase + 60)
            {
                coreIndex = (int)id - ProcessorECoreTVBRatioOffsetBase;
                arch = CoreArchitecture.ECore;
            }
            else if (id >= ProcessorECoreTVBRatioOffset2Base && id < ProcessorECoreTVBRatioOffset2Base + 60)
            {
                coreIndex = (int)id - ProcessorECoreTVBRatioOffset2Base;
                arch = CoreArchitecture.ECore;
            }
            else
            {
                // The out values keep their defaults here: core 0 and PCore.
                success = false;
            }

            return success;
        }

        // Start of range dedicated to RTM spanning 35000-39999
        private const uint MemoryPointTimingControlsBase = 35000;
        /// <summary>
        /// Names a memory-point timing id from its offset past 35000, taken modulo the 200 ids of a
        /// point. For example 35005 and 35205 both give offset 5, which is RRDsg.
        /// </summary>
        public static string GetRTMControlName(uint id)
        {
            // The subtraction is done in signed ints, so an id below 35000 gives a negative
            // offset, and C#'s % keeps that sign.
            int idInt = (int)id - (int)MemoryPointTimingControlsBase;
            // Taking the offset modulo 200 maps every memory point onto the same 0..199 offsets.
            int controlValue = idInt % MAX_NUM_REAL_TIME_MEMORY_TIMINGS;
            // Offsets 37..199 have no enum member. Enum.ToString returns their numeric value as
            // digits rather than a name.
            return ((RealTimeMemoryControls)controlValue).ToString();
        }

        // Real-Time Memory Tuning Ratio Controls
        public const uint SAFabricRatio = 32000;
        /// <summary>
        /// The SA fabric override, mode and offset ids below are grouped into one VoltageControlSet
        /// in PackageVoltageControls.
        /// </summary>
        public const uint SAFabricVoltageOverride = 32001;
        public const uint SAFabricVoltageMode = 32002;
        public const uint SAFabricVoltageOffset = 32003;
        public const uint SAFabricRatioMode = 32004;
        public const uint SoCReferenceClockFrequency = 32005;
        public const uint ThermalThrottleTemperature = 32006;
        // Memory Point frequencies can be between 32900-32999
        private const uint RealTimeMemoryPointFrequenciesBase = 32900;

        /// <summary>
        /// eTVB disable is a single control and is named in LoadNames.
        /// </summary>
        public const uint ETVBDisable = 10006;
        // VCC IO
        public const uint VccIOVoltageOverride = 10007;
        public const uint VccIOVoltageOffset = 10008;
        public const uint VccIOVoltageMode = 10009;
        // Process Core Parking
        private const int ProcessorCoreParkBase = 33000;
        /// <summary>
        /// The backing property builds a new list on every read. P-core parking ids are
        /// 33000..33059.
        /// </summary>
        public static IReadOnlyList<uint> ProcessorCoreParking => __ProcessorCoreParking;
        // Processor E-cores Parking
        private const int ProcessorECoreParkBase = 34000;
        /// <summary>
        /// E-core parking ids are 34000..34059 and are also rebuilt on each read.
        /// </summary>
        public static IReadOnlyList<uint> ProcessorECoreParking => __ProcessorECoreParking;

        /// <summary>
        /// Both of these lists are also rebuilt on every read. Frequencies are 32900..32903 and
        /// timings are 35000..35799.
        /// </summary>
        public static IReadOnlyList<uint> MemoryPointFrequencies => __MemoryPointFrequencies;
        public static IReadOnlyList<uint> MemoryPointTimingControls => __MemoryPointTimingControls;

        // Core VF points
        private const uint CoreVFPointVoltageOffsetBase = 253;
        /// <summary>
        /// The core offset, core ratio and cache offset lists are all this long. Raising the value
        /// would make the core offsets (253..267) run into 268, the first core ratio id.
        /// </summary>
        public const int VFPointCount = 15;
        private const uint CoreVFPointRatioBase = 268;

        /// <summary>
        /// Core VF point voltage offsets are 253..267. Point n, which LoadNames numbers from 1,
        /// sits at index n-1.
        /// </summary>
        private static IReadOnlyList<uint> _CoreVFPointVoltageOffset = Enumerable.Range((int)CoreVFPointVoltageOffsetBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CoreVFPointVoltageOffset => _CoreVFPointVoltageOffset;


        /// <summary>
        /// Core VF point ratios are 268..282.
        /// </summary>
        private static IReadOnlyList<uint> _CoreVFPointRatio = Enumerable.Range((int)CoreVFPointRatioBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CoreVFPointRatio => _CoreVFPointRatio;

        /// <summary>
        /// Ids 283, 284, 287 and 288 fill the gap between the core VF ratios and the cache VF
        /// block.
        /// </summary>
        public const uint VmaxStress = 283;
        public const uint SystemISOSupport = 284;
        public const uint AVX2ScaleFactor = 287;
        public const uint AVX512ScaleFactor = 288;

        // Cache Vmax offset
        private const uint CacheVFPointVoltageOffsetBase = 291;
        /// <summary>
        /// Cache VF point voltage offsets are 291..305.
        /// </summary>
        private static IReadOnlyList<uint> _CacheVFPointVoltageOffset = Enumerable.Range((int)CacheVFPointVoltageOffsetBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CacheVFPointVoltageOffset => _CacheVFPointVoltageOffset;

        /// <summary>
        /// Passing true makes any reference to this member a compile error.
        /// </summary>
        [Obsolete("This control no longer exists and this will be removed in future releases. Please use RTMemoryPointSelection, Control id 10011.", true)]
        public const int FrequencyPointSelection = 306;

        // Old Base = 307, Old2 Base = 335, Old Temp Control Base = 363, Temp2 Control Base = 391
        public const int TVBControlIdBase = 307;
        /// <summary>
        /// The four old active-core TVB blocks are 28 ids apart: 307, 335, 363 and 391. The last
        /// block ends at 418.
        /// </summary>
        private const int TVBRatioOffsetBaseOld = 307;
        private const int TVBRatioOffset2BaseOld = 335;
        private const int TVBTemperatureBaseOld = 363;
        private const int TVBTemperature2BaseOld = 391;

        /// <summary>
        /// Ids from 10000 onward are single controls added after the low legacy range.
        /// </summary>
        public const uint RingToCoreOffsetDisable = 10000;
        public const uint SystemAgentVoltageMode = 10001;
        public const uint EfficientCoresCacheVoltageOverride = 10002;
        public const uint EfficientCoresCacheVoltageOffset = 10003;
        public const uint EfficientCoresCacheVoltageMode = 10004;
        /// <summary>
        /// Passing true makes any reference to this member a compile error.
        /// </summary>
        [Obsolete("This control no longer exists and this will be removed in future releases.Please use RTMemoryPointSelection, Control id 10011. ", true)]
        public const uint DynamicMemoryBoost = 10005;
        public const uint AmxNegativeRatioOffset = 10010;
        public const uint RTMemoryPointSelection = 10011;

        /// <summary>
        /// Each memory point has 200 ids reserved, and 37 are used today.
        /// GetRTMemoryPointTimingControlId, ParseMemoryPointTimingControlId,
        /// IsMemoryPointTimingControl and GetRTMControlName all rely on this stride.
        /// </summary>
        private const int MAX_NUM_REAL_TIME_MEMORY_TIMINGS = 200;

        /// <summary>
        /// Memory points are numbered 1 to 4.
        /// </summary>
        public const int MaxNumRealTimeMemoryPoints = 4;

        // Legacy broadcast real-time memory controls start at 6000
        public const int RTMemoryBroadcastBase = 6000;

        // Old Core Indexed Bases, kept to avoid breaking existing settings
        public const int CoreBasedTVBControlIdBaseOld = 9000;
        /// <summary>
        /// The old per-core blocks are 28 ids each, spanning 9000..9111 across the four families.
        /// </summary>
        private const int ProcessorCoreTVBRatioOffsetBaseOld = 9000;
        private const int ProcessorCoreTVBRatioOffset2BaseOld = 9028;
        private const int ProcessorCoreTVBTemperatureBaseOld = 9056;
        private const int ProcessorCoreTVBTemperature2BaseOld = 9084;

        // New Core Indexed Bases
        private const int ProcessorCoreTVBRatioOffsetBaseNew = 20000;
        /// <summary>
        /// Each new family starts on its own thousand, and only the first 32 ids (P-core) or 60 ids
        /// (E-core) of each are used.
        /// </summary>
        private const int ProcessorCoreTVBRatioOffset2BaseNew = 21000;
        private const int ProcessorCoreTVBTemperatureBaseNew = 22000;
        private const int ProcessorCoreTVBTemperature2BaseNew = 23000;
        private const int TVBRatioOffsetBaseNew = 24000;
        private const int TVBRatioOffset2BaseNew = 25000;
        private const int TVBTemperatureBaseNew = 26000;
        private const int TVBTemperature2BaseNew = 27000;
        private const int ProcessorECoreTVBRatioOffsetBase = 28000;
        private const int ProcessorECoreTVBRatioOffset2Base = 29000;
        private const int ProcessorECoreTVBTemperatureBase = 30000;
        private const int ProcessorECoreTVBTemperature2Base = 31000;

        /// <summary>
        /// 28 legacy cores, then 32 new cores.
        /// </summary>
        private static IReadOnlyList<uint> _ProcessorCoreTVBRatioOffset =
            Enumerable.Range(ProcessorCoreTVBRatioOffsetBaseOld, 28).Concat(Enumerable.Range(ProcessorCoreTVBRatioOffsetBaseNew, 32)).
            Select(i => (uint)i).ToList();
        /// <summary>
        /// P-core TVB ratio offsets for core i: 9000 + i for cores 0..27, then 20000 + (i - 28) for
        /// cores 28..59.
        /// </summary>
        public static IReadOnlyList<uint> ProcessorCoreTVBRatioOffset => _ProcessorCoreTVBRatioOffset;

        /// <summary>
        /// The second ratio-offset set is 9028..9055, then 21000..21031.
        /// </summary>
        private static IReadOnlyList<uint> _ProcessorCoreTVBRatioOffset2 =
            Enumerable.Range(ProcessorCoreTVBRatioOffset2BaseOld, 28).Concat(Enumerable.Range(ProcessorCoreTVBRatioOffset2BaseNew, 32)).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreTVBRatioOffset2 => _ProcessorCoreTVBRatioOffset2;

        /// <summary>
        /// The temperature set is 9056..9083, then 22000..22031.
        /// </summary>
        private static IReadOnlyList<uint> _ProcessorCoreTVBTemperature =
            Enumerable.Range(ProcessorCoreTVBTemperatureBaseOld, 28).Concat(Enumerable.Range(ProcessorCoreTVBTemperatureBaseNew, 32)).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreTVBTemperature => _ProcessorCoreTVBTemperature;

        /// <summary>
        /// The second temperature set is 9084..9111, then 23000..23031.
        /// </summary>
        private static IReadOnlyList<uint> _ProcessorCoreTVBTemperature2 =
            Enumerable.Range(ProcessorCoreTVBTemperature2BaseOld, 28).Concat(Enumerable.Range(ProcessorCoreTVBTemperature2BaseNew, 32)).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreTVBTemperature2 => _ProcessorCoreTVBTemperature2;

        /// <summary>
        /// The four E-core TVB lists are expression-bodied, so each read allocates a new list. Core
        /// i maps to base + i.
        /// </summary>
        private static IReadOnlyList<uint> __ProcessorECoreTVBRatioOffset =>
            Enumerable.Range(ProcessorECoreTVBRatioOffsetBase, 60).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorECoreTVBRatioOffset => __ProcessorECoreTVBRatioOffset;
        private static IReadOnlyList<uint> __ProcessorECoreTVBRatioOffset2 =>
            Enumerable.Range(ProcessorECoreTVBRatioOffset2Base, 60).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorECoreTVBRatioOffset2 => __ProcessorECoreTVBRatioOffset2;
        private static IReadOnlyList<uint> __ProcessorECoreTVBTemperature =>
            Enumerable.Range(ProcessorECoreTVBTemperatureBase, 60).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorECoreTVBTemperature => __ProcessorECoreTVBTemperature;
        private static IReadOnlyList<uint> __ProcessorECoreTVBTemperature2 =>
            Enumerable.Range(ProcessorECoreTVBTemperature2Base, 60).
            Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorECoreTVBTemperature2 => __ProcessorECoreTVBTemperature2;

        #endregion
        #region XMP Controls

        /// <summary>
        /// Each member's value is its offset inside a profile's 100-id block. For example, tCL adds
        /// 5.
        /// </summary>
        public enum XmpControls
        {
            Speed = 0,
            VDD = 1,
            VPP = 2,
            VDDQ = 3,
            MCVoltage = 4,
            tCL = 5,
            tRCD = 6,
            tRP = 7,
            tRAS = 8,
            tRC = 9,
            tRFC1 = 10,
            tRFC2 = 11,
            tRFC4 = 12,
            tRFCsb = 13,
            tFAW = 14,
            tWR = 15,
            CommandRate = 16,
            tRTP = 17,
            tRRD_S = 18,
            tRRD_L = 19,
            tCCD_L = 20,
            tCCD_L_WR = 21,
            tCCD_L_WR2 = 22,
            tCCD_L_WTR = 23,
            tCCD_S_WTR = 24
        }
        #endregion

        #region XMP Control Id Bases
        private const uint XmpControlsBase = 100000;
        /// <summary>
        /// Each profile reserves 100 ids, of which 25 are used.
        /// </summary>
        private static uint MAX_NUM_XMP_CONTROLS_PER_PROFILE = 100;
        /// <summary>
        /// Ten profiles are reserved per slot. Only profiles 0..4 are enumerated by GetXmpControls
        /// and named by LoadNames.
        /// </summary>
        private static uint MAX_NUM_XMP_PROFILES_PER_SLOT = 10;
        /// <summary>
        /// Each slot reserves 100 × 10 = 1000 ids.
        /// </summary>
        private static uint MAX_NUM_XMP_CONTROLS_PER_SLOT = MAX_NUM_XMP_CONTROLS_PER_PROFILE * MAX_NUM_XMP_PROFILES_PER_SLOT;
        /// <summary>
        /// With 8 slots the XMP range is 8000 ids, from 100000 to 107999.
        /// </summary>
        private static uint MAX_NUM_XMP_CONTROLS = MAX_NUM_XMP_CONTROLS_PER_SLOT * 8; // 8 different XMP slot types (Active, XMP, etc)

        /// <summary>
        /// This holds 18 of the 25 timing members. Speed, the four voltages, CommandRate and tRRD_S
        /// are not in it.
        /// </summary>
        public static List<XmpControls> FrequencyDependentXMPControls = new List<XmpControls>
        {
            XmpControls.tCL,
            XmpControls.tRCD,
            XmpControls.tRP,
            XmpControls.tRAS,
            XmpControls.tRC,
            XmpControls.tRFC1,
            XmpControls.tRFC2,
            XmpControls.tRFC4,
            XmpControls.tRFCsb,
            XmpControls.tWR,
            XmpControls.tFAW,
            XmpControls.tRTP,
            XmpControls.tRRD_L,
            XmpControls.tCCD_L,
            XmpControls.tCCD_L_WR,
            XmpControls.tCCD_L_WR2,
            XmpControls.tCCD_L_WTR,
            XmpControls.tCCD_S_WTR
        };

        #endregion
        #region Master 32-Bit Control Id Bases
        /// <summary>
        /// The three ids 0xE0000002..0xE0000004 form broadcastControlIds, which IsBroadcastControl
        /// tests.
        /// </summary>
        public const uint WriteOperationStartIndicator = 0xE0000002;    // 3758096386 - [Performance] Boundary Marker 
        public const uint PerformanceControlBoundary = 0xE0000003; 
        public const uint WriteOperationEndIndicator = 0xE0000004;      // 3758096388
        /// <summary>
        /// This is 0x2710, or 10000, above ProgramSignalControlBase.
        /// </summary>
        public const uint ProgramSignalControlMax = 0xE0002710;         // 3758106384

        /// <summary>
        /// These derived ids run from 0xD0000000 to 0xD0000006, the same values listed in
        /// DerivedControls.
        /// </summary>
        public const uint MaxNonTurboFrequency = 0xD0000000;           // 3489660928
        public const uint MemoryFrequency = 0xD0000001;                // 3489660929
        public const uint MaxTurboFrequency = 0xD0000002;              // 3489660930
        public const uint QpiDataRate = 0xD0000003;                    // 3489660931
        public const uint MaxGraphicsTurboFrequency = 0xD0000004;      // 3489660932
        public const uint ProcessorCoreRatio = 0xD0000005;             // 3489660933
        public const uint BasicTuningEfficientCoreRatio = 0xD0000006;  // 3489660934
        /// <summary>
        /// This is 10000 above DerivedControlBase.
        /// </summary>
        public const uint DerivedControlMax = 0xD0002710;              // 3489670928

        public const uint SsdControlBase = 0x0F000000;           // 251658240
        /// <summary>
        /// LoadNames names only these three base ids themselves.
        /// </summary>
        public const uint SsdFrequencyBase = 0x01000000;         // 16777216 - [SSD MicroController Frequency]
        public const uint SsdPowerModeBase = 0x02000000;         // 33554432 - [SSD Power Mode]
        public const uint SsdNandFrequencyBase = 0x03000000;     // 50331648 - [SSD NAND Bus Frequency]
        /// <summary>
        /// This has the same value as MaxNonTurboFrequency, and the name table maps it to
        /// "MaxNonTurboFrequency".
        /// </summary>
        public const uint DerivedControlBase = 0xD0000000;       // 3489660928 - [Derived Control] Read-only control in user mode boundary
        public const uint ProgramSignalControlBase = 0xE0000000;  // 3758096384 - [Start of Boundary Markers]

        #endregion

        /// <summary>
        /// The list is built on the first read and reused afterwards. Each set groups one rail's
        /// override, offset and mode ids in that argument order.
        /// </summary>
        private static List<VoltageControlSet> _packageVoltageControls = null;
        public static IReadOnlyList<VoltageControlSet> PackageVoltageControls
        {
            get
            {
                if (_packageVoltageControls == null)
                {
                    _packageVoltageControls = new List<VoltageControlSet>
                    {
                        new VoltageControlSet(CpuVoltageOverride, CpuVoltageOffset, IaCoreVoltageMode),
                        new VoltageControlSet(GraphicsCoreVoltageOverride, GraphicsCoreVoltageOffset, GraphicsCoreVoltageMode),
                        new VoltageControlSet(RingVoltageOverride, RingVoltageOffset, RingVoltageMode),
                        new VoltageControlSet(SystemAgentVoltageOverride, SystemAgentVoltageOffset, SystemAgentVoltageMode),
                        new VoltageControlSet(EfficientCoresCacheVoltageOverride, EfficientCoresCacheVoltageOffset, EfficientCoresCacheVoltageMode),
                        new VoltageControlSet(VccIOVoltageOverride, VccIOVoltageOffset, VccIOVoltageMode),
                        new VoltageControlSet(SAFabricVoltageOverride, SAFabricVoltageOffset, SAFabricVoltageMode)
                    };
                }
                // The list has 7 entries: CPU, graphics, ring, system agent, E-core cache, VCC IO
                // and SA fabric.
                return _packageVoltageControls;
            }
        }

        /// <summary>
        /// There is one set per P-core, built on the first read and cached.
        /// </summary>
        private static List<VoltageControlSet> _performanceCoreVoltageControls = null;
        public static IReadOnlyList<VoltageControlSet> PerformanceCoreVoltageControls
        {
            get
            {
                if (_performanceCoreVoltageControls == null)
                {
                    _performanceCoreVoltageControls = new List<VoltageControlSet>();

                    // The loop runs 60 times, once per P-core offset id.
                    for (int i = 0; i < ProcessorCoreVoltageOffset.Count(); i++)
                    {
                        // The three lists are indexed by core, not by id. Core 0 gives (140, 164,
                        // 232) and core 24 gives (2000, 3000, 5006).
                        _performanceCoreVoltageControls.Add(new VoltageControlSet(ProcessorCoreVoltageOverride[i], ProcessorCoreVoltageOffset[i], ProcessorCoreVoltageMode[i]));
                    }
                }
                return _performanceCoreVoltageControls;
            }
        }

        /// <summary>
        /// There is one set per E-core, built on the first read and cached.
        /// </summary>
        private static List<VoltageControlSet> _efficientCoreVoltageControls = null;
        public static IReadOnlyList<VoltageControlSet> EfficientCoreVoltageControls
        {
            get
            {
                if (_efficientCoreVoltageControls == null)
                {
                    _efficientCoreVoltageControls = new List<VoltageControlSet>();

                    // The loop bound is the P-core offset count (60), which equals the length of
                    // each E-core list.
                    for (int i = 0; i < ProcessorCoreVoltageOffset.Count(); i++)
                    {
                        // E-core i gives (2500 + i, 3500 + i, 5500 + i).
                        _efficientCoreVoltageControls.Add(new VoltageControlSet(EfficientCoreVoltageOverrides[i], EfficientCoreVoltageOffsets[i], EfficientCoreVoltageModes[i]));
                    }
                }
                return _efficientCoreVoltageControls;
            }
        }

        private static IReadOnlyList<uint> _voltageModeControls = null;
        public static IReadOnlyList<uint> VoltageModeControls
        {
            get
            {
                if (_voltageModeControls == null)
                {
                    // The list holds 7 rail mode ids plus 60 P-core and 60 E-core mode ids, 127 in
                    // all.
                    _voltageModeControls = new List<uint>
                    {
                        GraphicsCoreVoltageMode,
                        RingVoltageMode,
                        SystemAgentVoltageMode,
                        IaCoreVoltageMode,
                        EfficientCoresCacheVoltageMode,
                        VccIOVoltageMode,
                        SAFabricVoltageMode
                    }.Concat(ProcessorCoreVoltageMode).Concat(EfficientCoreVoltageModes).ToList();
                }
                return _voltageModeControls;
            }
        }

        private static IReadOnlyList<uint> _undervoltProtectedControls;
        public static IReadOnlyList<uint> UndervoltProtectedControls
        {
            get
            {
                if (_undervoltProtectedControls == null)
                {
                    // Reading VoltageOffsetControls here builds that list if it has not been built
                    // yet. The result is 17 single ids, then 240 per-core override and mode ids,
                    // then the 158 sorted offsets.
                    _undervoltProtectedControls = new List<uint>
                        {
                            CpuVoltageOverride,
                            RingVoltageOverride,
                            RingVoltageMode,
                            GraphicsCoreVoltageOverride,
                            GraphicsCoreVoltageMode,
                            SystemAgentVoltageOverride,
                            SystemAgentVoltageMode,
                            IaCoreVoltageMode,
                            EfficientCoresCacheVoltageOverride,
                            EfficientCoresCacheVoltageMode,
                            VccIOVoltageOverride,
                            VccIOVoltageMode,
                            AVX2ScaleFactor,
                            AVX512ScaleFactor,
                            VccIN,
                            SAFabricVoltageOverride,
                            SAFabricVoltageMode
                        }.Concat(ProcessorCoreVoltageOverride)
                        .Concat(ProcessorCoreVoltageMode)
                        .Concat(EfficientCoreVoltageOverrides)
                        .Concat(EfficientCoreVoltageModes)
                        .Concat(VoltageOffsetControls).ToList();
                }
                return _undervoltProtectedControls;
            }
        }

        private static IReadOnlyList<uint> _voltageOffsetControls = null;
        public static IReadOnlyList<uint> VoltageOffsetControls
        {
            get
            {
                if (_voltageOffsetControls == null)
                {
                    // The sources are 8 rail offsets, 60 P-core, 60 E-core, 15 core VF and 15
                    // cache VF ids, 158 in all.
                    IEnumerable<uint> ids = new List<uint>
                    {
                        CpuVoltageOffset,
                        RingVoltageOffset,
                        GraphicsCoreVoltageOffset,
                        SystemAgentVoltageOffset,
                        EfficientCoresCacheVoltageOffset,
                        VccuVoltageOffset,
                        VccIOVoltageOffset,
                        SAFabricVoltageOffset
                    }.Concat(ProcessorCoreVoltageOffset)
                    .Concat(EfficientCoreVoltageOffsets)
                    .Concat(CoreVFPointVoltageOffset)
                    .Concat(CacheVFPointVoltageOffset);

                    // Magic sauce to return in id-sorted order
                    _voltageOffsetControls = ids.OrderBy(x => x).ToList();
                }
                // After sorting, the list starts 34, 79, 83, 85, 112, 164 and ends with 10003,
                // 10008, 32003.
                return _voltageOffsetControls;
            }
        }

        /// <summary>
        /// These three marker ids are the only ones IsBroadcastControl reports as broadcast.
        /// </summary>
        private static List<uint> broadcastControlIds = new List<uint>
        {
            WriteOperationStartIndicator,
            WriteOperationEndIndicator,
            PerformanceControlBoundary
        };

        #region System and Derived Control Id Bases
        /// <summary>
        /// This public mutable list holds the seven read-only derived ids, 0xD0000000..0xD0000006.
        /// </summary>
        public static List<uint> DerivedControls = new List<uint>
        {
            MaxNonTurboFrequency, // 0xD0000000
            MemoryFrequency,
            MaxTurboFrequency,
            QpiDataRate,
            MaxGraphicsTurboFrequency,
            ProcessorCoreRatio,
            BasicTuningEfficientCoreRatio
        };

        /// <summary>
        /// The flattened list holds 5 single ids plus four 60-entry lists, 245 ids in all.
        /// EfficientCoreMaxTurboRatio is copied here once, at initialization.
        /// </summary>
        private static List<uint> performanceControls = new IEnumerable<uint>[]
        {
            new List<uint>
            {
                HostClockFrequency,
                MaxNonTurboRatio,
                RingRatio,
                TurboGfxCoreRatioLimit,
                SoCReferenceClockFrequency
            },
            CoreMaxTurboRatio,
            EfficientCoreMaxTurboRatio,
            ProcessorCoreRatioLimit,
            EfficientCoreRatioLimits
            
        }.SelectMany(x => x).ToList();
        /// <summary>
        /// The list holds the TVB enable id plus twelve 60-entry lists, 721 ids in all. Both old
        /// and new blocks of each family are included.
        /// </summary>
        private static List<uint> tvbControls = new IEnumerable<uint>[]
        {
            new List<uint>
            {
                TVB
            },
            TVBRatioOffset, /*Old Base = 307, New Base = 24000*/
            TVBTemperature, /*Old Base = 363, New Base = 26000*/          
            TVBRatioOffset2,  /*Old Base = 335, New Base = 25000*/
            TVBTemperature2,  /*Old Base = 391, New Base = 27000*/
            ProcessorCoreTVBRatioOffset, /*Old Base = 9000, New Base = 20000*/
            ProcessorCoreTVBTemperature, /*Old Base = 9056, New Base = 22000*/
            ProcessorCoreTVBRatioOffset2, /*Old Base = 9028, New Base = 21000*/
            ProcessorCoreTVBTemperature2, /*Old Base = 9084, New Base = 23000*/
            ProcessorECoreTVBRatioOffset, /*New Base = 28000*/
            ProcessorECoreTVBTemperature, /*New Base = 30000*/
            ProcessorECoreTVBRatioOffset2, /*New Base = 29000*/
            ProcessorECoreTVBTemperature2  /*New Base = 31000*/
        }.SelectMany(x => x).ToList();

        #endregion

        #region Global Control Index (id/name) store
        /// <summary>
        /// LoadNames fills this on first use. The name lookups read it after calling LoadNames.
        /// </summary>
        private static Dictionary<uint, string> controlNames = new Dictionary<uint, string>();
        /// <summary>
        /// This stays null until the DeprecationStatus getter first runs.
        /// </summary>
        private static Dictionary<uint, DeprecationInfo> __deprecationStatus = null;
        /// <summary>
        /// One shared instance is returned for every id with no deprecation entry.
        /// </summary>
        private static DeprecationInfo NO_INFO = new DeprecationInfo() { Type = DeprecationType.None, Message = "" };

        /// <summary>
        /// Once set, LoadNames returns immediately on every later call.
        /// </summary>
        private static bool loaded = false;
        public static Dictionary<uint, string> GetControlNames()
        {
            LoadNames();
            // This returns the dictionary itself, so changes a caller makes to it are seen by
            // later lookups.
            return controlNames;
        }

        public static string ControlIdToControlName(uint controlId)
        {
            LoadNames();
            // Ids missing from the name table come back as "Unknown" rather than causing an
            // exception.
            string name = "Unknown";
            if (controlNames.ContainsKey(controlId))
            {
                name = controlNames[controlId];
            }
            return name;
        }

        public static bool TryControlNameToId(string name, out uint id)
        {
            id = 0;
            LoadNames();
            try
            {
                // The comparison uppercases both sides, so it ignores case but not spaces. "ring
                // ratio" finds 76, while "RingRatio" finds nothing. Single throws on no match or
                // more than one match, and a null name throws as well.
                KeyValuePair<uint, string> pair = controlNames.Single(p => p.Value.ToUpper() == name.ToUpper());
                id = pair.Key;
                return true;
            }
            catch (Exception e)
            {
                // On failure id stays 0, which is also MaxNonTurboRatio's id, so only the return
                // value shows whether a match was found.
                Log.LogError("Exception in TryControlNameToId : " + e.ToString());
                return false;
            }
        }

        public static string ControlIdToString(uint controlId)
        {
            // The id is formatted as 8 hex digits. For example, 80 gives "[0x00000050|Overclocking
            // Enable]".
            return $"[0x{controlId:X8}|{ControlIdToControlName(controlId)}]";
        }

        /// <summary>
        /// Only public static properties whose type is exactly T are searched. Public fields such
        /// as DerivedControls are never found, and asking for "TVBTemperature" with T =
        /// List&lt;uint&gt; fails because that property is IReadOnlyList&lt;uint&gt;.
        /// </summary>
        public static T GetStaticPropertyByName<T>(string name)
        {
            IEnumerable<PropertyInfo> properties = typeof(ControlIdHelper)
                .GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                .Where(x => x.PropertyType == typeof(T) && x.Name == name);
            // Property names are unique within a type, so the count is 0 or 1, and 0 leads to the
            // exception.
            if (properties.Count() == 1)
            {
                return (T)properties.First().GetValue(null);
            }
            throw new ArgumentException("Could not find a property with the name " + name, "name");
        }

        private static void Name(uint value, string name)
        {
            // The indexer overwrites, so if two calls use the same id, the later name wins.
            controlNames[value] = name;
        }

        private static Dictionary<uint, DeprecationInfo> DeprecationStatus
        {
            get
            {
                if (__deprecationStatus == null)
                {
                    // The table is built once from this type and kept for every later lookup.
                    __deprecationStatus = DeprecationHelpers.LoadDeprecationStatus(typeof(ControlIdHelper));
                }
                return __deprecationStatus;
            }
        }

        public static DeprecationInfo GetDeprecationStatus(uint controlId)
        {
            DeprecationInfo info;
            if (DeprecationStatus.TryGetValue(controlId, out info))
            {
                return info;
            }
            // Ids with no entry get NO_INFO, whose Type is None.
            return NO_INFO;
        }

        /// <summary>
        /// The CODE_ANALYSIS define at the top of the file makes the compiler keep this
        /// SuppressMessage attribute, because that attribute is conditional on the symbol.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Suppressing Code Analyzer issue")]
        private static void LoadNames()
        {
            // The flag is set before the table is filled, so any later or nested call returns at
            // once, even one made before this run has finished.
            if (loaded) { return; }
            loaded = true;

            // Start of Performance
            Name(MaxNonTurboFrequency, "MaxNonTurboFrequency");
            Name(MemoryFrequency, "MemoryFrequency");
            Name(MaxTurboFrequency, "MaxTurboFrequency");
            Name(QpiDataRate, "QpiDataRate");
            Name(MaxNonTurboRatio, "MaxNonTurboRatio");
            Name(HostClockFrequency, "HostClockFrequency");
            Name(SoCReferenceClockFrequency, "SoCReferenceClockFrequency");
            // This display name differs from the constant's name, and TryControlNameToId has to be
            // given the string used here.
            Name(CpuVoltageOverride, "CpuVoltage");
            Name(TurboModeEnable, "TurboModeEnable");
            Name(CpuVoltageOffset, "CpuVoltageOffset");
            Name(EistEnable, "EistEnable");
            Name(TurboModeMaxCpuVoltage, "TurboModeMaxCpuVoltage");
            Name(TurboPackageTdpShort, "TurboPackageTdpShort");
            Name(TurboPackageTdpExtended, "TurboPackageTdpExtended");
            Name(TurboPackageTdpShortEnable, "TurboPackageTdpShortEnable");
            Name(TurboPackageTdpLock, "TurboPackageTdpLock");
            Name(TurboGfxCoreRatioLimit, "TurboGfxCoreRatioLimit");
            Name(TurboGfxCoreCurrentMaximum, "TurboGfxCoreCurrentMaximum");
            Name(TurboExtendedTimeWindow, "TurboExtendedTimeWindow");
            // From here on most names contain spaces, which TryControlNameToId matches literally.
            Name(OverclockingEnable, "Overclocking Enable");
            Name(DynamicSvidControl, "Dynamic SVID Control");
            Name(RingRatio, "Ring Ratio");
            Name(RingVoltageOverride, "Ring Voltage Override");
            Name(RingVoltageMode, "Ring Voltage Mode");
            Name(RingVoltageOffset, "Ring Voltage Offset");
            Name(GraphicsCoreVoltageOverride, "Graphics Core Voltage Override");
            Name(GraphicsCoreVoltageMode, "Graphics Core Voltage Mode");
            Name(GraphicsCoreVoltageOffset, "Graphics Core Voltage Offset");
            Name(PackageCurrentLimit, "Package Current Limit");
            Name(SystemAgentVoltageOverride, "System Agent Voltage Override");
            Name(SystemAgentVoltageOffset, "System Agent Voltage Offset");
            Name(SystemAgentVoltageMode, "System Agent Voltage Mode");
            Name(FIVRFaultEnable, "FIVR Fault Enable");
            Name(FIVREfficiencyManagementEnable, "FIVR Efficiency Management Enable");
            Name(IaCoreVoltageMode, "IA Core Voltage Mode");

            Name(SsdFrequencyBase, "Microcontroller Frequency");
            Name(SsdPowerModeBase, "SSD Power Mode");
            Name(SsdNandFrequencyBase, "NAND Bus Frequency");
            Name(WriteOperationStartIndicator, "SPECIAL-Write Op Start Indicator");
            Name(PerformanceControlBoundary, "SPECIAL-Performance Control Boundary Indicator");
            Name(WriteOperationEndIndicator, "SPECIAL-Write Op End Indicator");
            Name(SystemAgentIccMax, "System Agent Icc Max");
            Name(ProcessorGraphicsSliceIccMax, "Processor Graphics Slice Icc Max");
            Name(ProcessorGraphicsUnsliceIccMax, "Processor Graphics UnSlice Icc Max");
            Name(ProcessorCoreIccMax, "Processor Core Icc Max");
            Name(ProcessorRingCacheIccMax, "Processor Ring Cache Icc Max");
            Name(ProcessorCoreRatio, "Processor Core Ratio");
            Name(RSR, "ReliabilityStressRestrictor");
            Name(EnergyEfficiencyTurbo, "EnergyEfficiencyTurbo");
            Name(VccuVoltageOffset, "VccU Voltage Offset");
            Name(VccIN, "VccIN");
            Name(AVX2NegativeCoreRatioOffset, "AVX2 Negative Core Ratio Offset");
            Name(AVX512NegativeCoreRatioOffset, "AVX-512 Negative Core Ratio Offset");
            Name(AVX2ScaleFactor, "AVX2 Guard band Scale Factor");
            Name(AVX512ScaleFactor, "AVX-512 Guard band Scale Factor");
            Name(VmaxStress, "Vmax Stress");
            Name(SystemISOSupport, "BIOS ISO Support");
            Name(EfficientCoresCacheVoltageOverride, "Efficient Cores Cache Voltage Override");
            Name(EfficientCoresCacheVoltageOffset, "Efficient Cores Cache Voltage Offset");
            Name(EfficientCoresCacheVoltageMode, "Efficient Cores Cache Voltage Mode");
            Name(BasicTuningEfficientCoreRatio, "Basic Tuning Efficient Cores Ratio");

            // eTVB
            Name(ETVBDisable, "eTVB Disable");

            // DDR IO
            Name(VccIOVoltageOverride, "VCC_IO Voltage Override");
            Name(VccIOVoltageOffset, "VCC_IO Voltage Offset");
            Name(VccIOVoltageMode, "VCC_IO Voltage Mode");

            // This loop and the one below index 60 entries in every per-core list, so a list with
            // fewer than 60 entries throws ArgumentOutOfRangeException here.
            for (int i = 0; i < 60; i++)
            {
                // Core numbers in these names start at 0. The active-core max-turbo names below
                // use i+1 instead.
                Name(ProcessorCoreRatioLimit[i], $"Processor Core {i} Ratio Limit");
                Name(ProcessorCoreVoltageOverride[i], $"Processor Core {i} Voltage Override");
                Name(ProcessorCoreVoltageOffset[i], $"Processor Core {i} Voltage Offset");
                Name(ProcessorCoreVoltageMode[i], $"Processor Core {i} Voltage Mode");

                // Core Max Turbo control id updates
                Name(CoreMaxTurboRatio[i], $"Max Turbo for {i + 1} Cores");
                // Efficient Core Max Turbo control IDs
                Name(EfficientCoreMaxTurboRatio[i], $"Efficient Core Max Turbo for {i + 1} Cores");
                Name(EfficientCoreRatioLimits[i], $"Efficient Core Processor Core {i} Ratio Limit");
                Name(EfficientCoreVoltageOverrides[i], $"Efficient Core {i} Voltage Override");
                Name(EfficientCoreVoltageOffsets[i], $"Efficient Core {i} Voltage Offset");
                Name(EfficientCoreVoltageModes[i], $"Efficient Core {i} Voltage Mode");
            }

            // TVB Control Ids
            Name(RealTimeMemoryTuning, "RealTimeMemoryTuning");
            Name(TVB, "Intel(R) Overclocking Thermal Velocity Boost");

            // Active-core TVB names count from 1 active core, while per-core TVB and parking names
            // count cores from 0.
            for (int i = 0; i < 60; i++)
            {
                Name(TVBTemperature[i], $"Intel(R) Overclocking TVB Temperature cutoff for {i + 1} Active Cores");
                Name(TVBTemperature2[i], $"Intel(R) Overclocking TVB Temperature cutoff (#2) for {i + 1} Active Cores");
                Name(TVBRatioOffset[i], $"Intel(R) Overclocking TVB Ratio offset for {i + 1} Active Cores");
                Name(TVBRatioOffset2[i], $"Intel(R) Overclocking TVB Ratio offset (#2) for {i + 1} Active Cores");

                Name(ProcessorCoreTVBTemperature[i], $"Intel(R) Overclocking TVB Temperature cutoff for Processor Core {i}");
                Name(ProcessorCoreTVBTemperature2[i], $"Intel(R) Overclocking TVB Temperature cutoff (#2) for Processor Core {i}");
                Name(ProcessorCoreTVBRatioOffset[i], $"Intel(R) Overclocking TVB Ratio offset for Processor Core {i}");
                Name(ProcessorCoreTVBRatioOffset2[i], $"Intel(R) Overclocking TVB Ratio offset (#2) for Processor Core {i}");

                Name(ProcessorECoreTVBTemperature[i], $"Intel(R) Overclocking TVB Temperature cutoff for E-Core {i}");
                Name(ProcessorECoreTVBTemperature2[i], $"Intel(R) Overclocking TVB Temperature cutoff (#2) for E-Core {i}");
                Name(ProcessorECoreTVBRatioOffset[i], $"Intel(R) Overclocking TVB Ratio offset for E-Core {i}");
                Name(ProcessorECoreTVBRatioOffset2[i], $"Intel(R) Overclocking TVB Ratio offset (#2) for E-Core {i}");
                Name(ProcessorCoreParking[i], $"Processor Core {i} Parking");
                Name(ProcessorECoreParking[i], $"Processor E-Core {i} Parking");
            }

            // VF Points
            for (int i = 0; i < VFPointCount; i++)
            {
                // VF point names are numbered 1..15 for indexes 0..14.
                Name(CoreVFPointVoltageOffset[i], $"Core VF Point {i + 1} Voltage Offset");
                Name(CacheVFPointVoltageOffset[i], $"Cache VF Point {i + 1} Voltage Offset");
                Name(CoreVFPointRatio[i], $"VF Point {i + 1} Ratio");
            }

            // Ring Ratio
            Name(RingToCoreOffsetDisable, "Ring to Core Offset Disable");

            // Set SA Fabric Control Ids
            Name(SAFabricRatio, "SA Fabric Ratio");
            Name(SAFabricVoltageOverride, "SA Fabric Voltage Override");
            Name(SAFabricVoltageMode, "SA Fabric Voltage Mode");
            Name(SAFabricVoltageOffset, "SA Fabric Voltage Offset");
            Name(SAFabricRatioMode, "SA Fabric Ratio Mode");

            //Thermal Throttle Temperature
            Name(ThermalThrottleTemperature, "Thermal Throttle Temperature");

            // XMP Controls
            IEnumerable<XmpControls> allXmpControls = Enum.GetValues(typeof(ControlIdHelper.XmpControls)).Cast<XmpControls>();
            // This names 8 slots × 5 profiles × 25 controls, 1000 XMP ids. Profiles 5..9 stay
            // unnamed.
            for (uint slot = 0; slot < 8; slot++)
            {
                for (uint profile = 0; profile < 5; profile++)
                {
                    foreach (XmpControls control in allXmpControls)
                    {
                        // The profile is shown 1-based. For example, slot 0, profile 0, Speed is
                        // id 100000, named "Slot0Profile1-Speed".
                        Name(GetXmpControlId(control, slot, profile), $"Slot{slot}Profile{profile + 1}-{control}");
                    }
                }

            }
            // end of Xmp Controls
            Name(RTMemoryPointSelection, "RTMemoryPointSelection");

            // This names 37 timing ids per point for 4 points, plus each point's frequency id.
            IEnumerable<RealTimeMemoryControls> allMemoryControls = Enum.GetValues(typeof(ControlIdHelper.RealTimeMemoryControls)).Cast<RealTimeMemoryControls>();
            for (int points = 1; points <= MaxNumRealTimeMemoryPoints; points++)
            {
                // per-point controls
                foreach (RealTimeMemoryControls control in allMemoryControls)
                {
                    // For example, point 2 CL is 35000 + 200 + 27 = 35227, named "Point2CL".
                    Name(GetRTMemoryPointTimingControlId(control, points), $"Point{points}{control}");
                }
                // per-point frequencies
                Name(MemoryPointFrequencies[points - 1], $"Point{points}Frequency");
            }
        }
        #endregion

        #region LockedPart
        // Allow list of controls which can still be tuned or read on a locked part
        private static readonly Dictionary<string, List<uint>> LockedPartControlsAllowlistDict = new Dictionary<string, List<uint>> {
            {"Tunable", new List<uint>(new List<uint>{ ProcessorCoreIccMax, TurboPackageTdpShort, TurboPackageTdpExtended, TurboPackageTdpShortEnable, TurboExtendedTimeWindow, ProcessorRingCacheIccMax, ProcessorGraphicsSliceIccMax, ProcessorGraphicsUnsliceIccMax, SystemAgentIccMax, RTMemoryPointSelection }.Concat(MemoryPointTimingControls)) },
            { "ReadOnly", new List<uint>(new List<uint> { HostClockFrequency, SoCReferenceClockFrequency, IaCoreVoltageMode, CpuVoltageOverride, CpuVoltageOffset, TurboModeEnable, RingVoltageMode, RingVoltageOverride, RingVoltageOffset, GraphicsCoreVoltageMode, GraphicsCoreVoltageOverride, GraphicsCoreVoltageOffset, EfficientCoresCacheVoltageOverride, EfficientCoresCacheVoltageOffset, EfficientCoresCacheVoltageMode, VccIOVoltageOverride, VccIOVoltageOffset, VccIOVoltageMode, SAFabricVoltageOverride, SAFabricVoltageOffset, SAFabricVoltageMode, AVX2NegativeCoreRatioOffset, AVX512NegativeCoreRatioOffset }.Concat(CoreMaxTurboRatio).Concat(EfficientCoreMaxTurboRatio).Concat(ProcessorCoreRatioLimit).Concat(EfficientCoreRatioLimits).Concat(ProcessorCoreVoltageOverride).Concat(ProcessorCoreVoltageOffset).Concat(ProcessorCoreVoltageMode).Concat(EfficientCoreVoltageOverrides).Concat(EfficientCoreVoltageOffsets).Concat(EfficientCoreVoltageModes).Concat(ControlIdHelper.GetXmpControls()).Concat(MemoryPointFrequencies)) },
        };

        /// <summary>
        /// This returns the dictionary itself. Its two keys are "Tunable" (limits plus all 800
        /// memory timing ids) and "ReadOnly" (rail and per-core voltage, ratio, XMP profile 0..4
        /// and memory frequency ids).
        /// </summary>
        public static Dictionary<string, List<uint>> GetLockedPartControlsAllowlist()
        {
            return LockedPartControlsAllowlistDict;
        }
        #endregion

        /// <summary>
        /// There are 8 lists of 60 ids, each indexed by P-core number.
        /// </summary>
        public static IEnumerable<IEnumerable<uint>> PerCorePerformanceCoreControlIdLists = new List<IEnumerable<uint>>
        {
            ProcessorCoreRatioLimit,
            ProcessorCoreVoltageOverride,
            ProcessorCoreVoltageOffset,
            ProcessorCoreVoltageMode,
            ProcessorCoreTVBRatioOffset,
            ProcessorCoreTVBRatioOffset2,
            ProcessorCoreTVBTemperature,
            ProcessorCoreTVBTemperature2
        };

        /// <summary>
        /// There are only 4 lists of 60 ids, indexed by E-core number. The E-core TVB lists are not
        /// included here.
        /// </summary>
        public static IEnumerable<IEnumerable<uint>> PerCoreECoreControlIdLists = new List<IEnumerable<uint>>
        {
            EfficientCoreRatioLimits,
            EfficientCoreVoltageOverrides,
            EfficientCoreVoltageOffsets,
            EfficientCoreVoltageModes
        };

        /// <summary>
        /// MaxNonTurboFrequency (0xD0000000) is one of the graphics ids here, next to the low
        /// graphics controls.
        /// </summary>
        public static List<uint> GraphicsControlsList = new List<uint>()
        {
            MaxNonTurboFrequency,
            TurboGfxCoreRatioLimit,
            TurboGfxCoreCurrentMaximum,
            GraphicsCoreVoltageMode,
            GraphicsCoreVoltageOverride,
            GraphicsCoreVoltageOffset,
            ProcessorGraphicsSliceIccMax,
            ProcessorGraphicsUnsliceIccMax
        };


        /// <summary>
        /// The list has 1 selection id, 800 timing ids and 4 frequency ids, 805 in all.
        /// </summary>
        public static List<uint> RealTimeMemoryControlsList = new IEnumerable<uint>[]
        {
            new List<uint>
            {
                RTMemoryPointSelection
            },
            MemoryPointTimingControls,
            MemoryPointFrequencies
        }.SelectMany(x => x).ToList();

        /// <summary>
        /// This matches only the three write and boundary marker ids.
        /// </summary>
        public static bool IsBroadcastControl(uint controlId)
        {
            return broadcastControlIds.Contains(controlId);
        }

        public static bool IsTurboRatioControl(uint controlId)
        {
            // This covers the 60 P-core active-core ids only. E-core ids are tested by
            // IsEfficientCoreTurboRatioControl.
            return CoreMaxTurboRatio.Contains(controlId);
        }

        /// <summary>
        /// This covers per-core ratio limits for both core types, 120 ids.
        /// </summary>
        public static bool IsPerCoreRatioControl(uint controlId)
        {
            return ProcessorCoreRatioLimit.Contains(controlId) || EfficientCoreRatioLimits.Contains(controlId);
        }

        /// <summary>
        /// Each call builds the 60-entry E-core list before searching it.
        /// </summary>
        public static bool IsEfficientCoreTurboRatioControl(uint controlId)
        {
            return EfficientCoreMaxTurboRatio.Contains(controlId);
        }

        /// <summary>
        /// This covers active-core turbo limits for both core types.
        /// </summary>
        public static bool IsActiveCoreRatioControl(uint controlId)
        {
            return CoreMaxTurboRatio.Contains(controlId) || EfficientCoreMaxTurboRatio.Contains(controlId);
        }
        /// <summary>
        /// This is true for any per-core or active-core ratio id of either core type.
        /// </summary>
        public static bool IsCoreRatioControl(uint controlId)
        {
            return IsPerCoreRatioControl(controlId) || IsActiveCoreRatioControl(controlId);
        }

        /// <summary>
        /// This is a linear search over the 245 ids collected at initialization.
        /// </summary>
        public static bool IsPerformanceControl(uint controlId)
        {
            return performanceControls.Contains(controlId);
        }

        /// <summary>
        /// This is a linear search over 721 ids. The range-based IsTvbRatioOffsetControl and
        /// IsTvbTemperatureControl cover the same ids without the list.
        /// </summary>
        public static bool IsTvbControl(uint controlId)
        {
            return tvbControls.Contains(controlId);
        }

        public static bool IsGraphicsControl(uint controlId)
        {
            return GraphicsControlsList.Contains(controlId);
        }

        /// <summary>
        /// An id counts as memory here if it is the selection id, any of the 800 timing slots, or a
        /// point frequency.
        /// </summary>
        public static bool IsMemoryControl(uint controlId)
        {
            return RealTimeMemoryControlsList.Contains(controlId);
        }

        /// <summary>
        /// This covers P-core offsets only. E-core offsets are not matched.
        /// </summary>
        public static bool IsPerCoreVoltageOffsetControl(uint controlId)
        {
            return ProcessorCoreVoltageOffset.Contains(controlId);
        }

        public static bool IsPerCoreVoltageOverrideControl(uint controlId)
        {
            return ProcessorCoreVoltageOverride.Contains(controlId);
        }

        /// <summary>
        /// The list joins override, offset and mode ids for both core types, 360 ids, and is built
        /// once at initialization.
        /// </summary>
        private static List<uint> PerCoreVoltageControls = 
            new List<uint>()
            .Concat(ProcessorCoreVoltageOverride)
            .Concat(EfficientCoreVoltageOverrides)
            .Concat(ProcessorCoreVoltageOffset)
            .Concat(EfficientCoreVoltageOffsets)
            .Concat(ProcessorCoreVoltageMode)
            .Concat(EfficientCoreVoltageModes)
            .ToList();
        public static bool IsPercoreVoltageControl(uint controlId)
        {
            return PerCoreVoltageControls.Contains(controlId);
        }

        /// <summary>
        /// Checks against a list of voltage override controls that one of them are responsible for
        /// any sanity checking that is done around changing one voltage override.
        /// E.g. If you set cpu voltage override, we do some magic to calculate an offset limit.
        /// We need to check when setting iacore or graphics voltage on the 9900k that
        /// we should also be checking against the cpu's voltage, otherwise you can set artibrary
        /// voltages that cause crashes.
        /// </summary>
        public static bool IsSoloVoltageOverrideControl(uint controlId)
        {
            // This covers only the six rail-wide override ids. Per-core override ids are not
            // included.
            return
                GraphicsCoreVoltageOverride == controlId ||
                RingVoltageOverride == controlId ||
                CpuVoltageOverride == controlId ||
                SystemAgentVoltageOverride == controlId ||
                VccIOVoltageOverride == controlId ||
                SAFabricVoltageOverride == controlId;
        }

        // Control is: BASE + (pointIndex - 1) * 200 + index
        //  BASE is 35000
        //   200 max number of timings in a control enum
        //   index is position of the control in the enum
        public static uint GetRTMemoryPointTimingControlId(RealTimeMemoryControls controlType, int pointIndex)
        {
            // pointIndex is 1-based, so 0 and 5 both throw. controlType is not checked.
            if (pointIndex <= 0 || pointIndex > MaxNumRealTimeMemoryPoints)
            {
                throw new ArgumentException("pointIndex must be > 0 and <= 4");
            }
            uint i = (uint)pointIndex - 1;
            // For example, CL at point 3 is 35000 + 2 × 200 + 27 = 35427.
            return MemoryPointTimingControlsBase + (i * MAX_NUM_REAL_TIME_MEMORY_TIMINGS) + (uint)controlType;
        }

        public static bool IsMemoryPointTimingControl(uint controlId)
        {
            // This accepts the whole 800-id span, including offsets 37..199 of each point that no
            // enum member uses.
            if (controlId >= MemoryPointTimingControlsBase && controlId < MemoryPointTimingControlsBase + (MaxNumRealTimeMemoryPoints * MAX_NUM_REAL_TIME_MEMORY_TIMINGS))
            {
                return true;
            }
            return false;
        }

        public static void ParseMemoryPointTimingControlId(uint controlId, out RealTimeMemoryControls controlType, out uint pointIndex)
        {
            // point index is technically one more than this calculation
            uint index = (controlId - MemoryPointTimingControlsBase);
            // Floor on the decimal quotient gives the same result as integer division here. 35427
            // gives an index of 427 and pi of 2.
            uint pi = (uint)Math.Floor(index / (decimal)MAX_NUM_REAL_TIME_MEMORY_TIMINGS);
            // The result is 1-based: pi 2 becomes point 3.
            pointIndex = pi + 1;
            // 427 - 400 = 27, which is CL. The id must be at least 35000, because the subtraction
            // above is unsigned.
            controlType = (RealTimeMemoryControls)(index - (pi * MAX_NUM_REAL_TIME_MEMORY_TIMINGS));
        }

        // Get XMP return control id
        // Control is: BASE + slot...
        //  BASE is 100000
        //   100 max number of timings in a control profile
        //   slot is profile with offset
        public static uint GetXmpControlId(XmpControls controlType, uint slotIndex, uint profileIndex)
        {
            // For example, tCL in slot 2, profile 3 is 100000 + 2000 + 300 + 5 = 102305. Nothing
            // here checks the slot or profile, so a profile of 10 or more reaches into the next
            // slot.
            return XmpControlsBase + (slotIndex * MAX_NUM_XMP_CONTROLS_PER_SLOT) + (profileIndex * MAX_NUM_XMP_CONTROLS_PER_PROFILE) + (uint)controlType;
        }

        /// <summary>
        /// The id must lie in the range IsXmpControl accepts, because every subtraction here is
        /// unsigned.
        /// </summary>
        public static void ParseXmpControlId(uint controlId, out uint slot, out uint profile, out XmpControls control)
        {
            // The index of each xmp control set for slot.
            slot = (controlId - XmpControlsBase) / MAX_NUM_XMP_CONTROLS_PER_SLOT;
            // The offset for slot profiles.
            profile = (controlId - (XmpControlsBase) - (slot * MAX_NUM_XMP_CONTROLS_PER_SLOT)) / MAX_NUM_XMP_CONTROLS_PER_PROFILE;
            // 102305 parses to slot 2, profile 3 and control 5 (tCL). The profile is 0-based,
            // unlike the names LoadNames gives.
            control = (XmpControls) (controlId - XmpControlsBase - slot * MAX_NUM_XMP_CONTROLS_PER_SLOT - profile * MAX_NUM_XMP_CONTROLS_PER_PROFILE);
        }

        /// <summary>
        /// For example, (102305 - 100000) / 1000 is 2.
        /// </summary>
        public static  uint GetSlotFromXmpControlId(uint controlId)
        {
            return (controlId - XmpControlsBase) / MAX_NUM_XMP_CONTROLS_PER_SLOT;
        }

        public static uint GetProfileFromXmpControlId(uint controlId)
        {
            uint slot = GetSlotFromXmpControlId(controlId);
            // The slot block is removed first, then the rest is divided by 100. For 102305 that
            // gives 305 / 100 = 3.
            return (controlId - (XmpControlsBase) - (slot * MAX_NUM_XMP_CONTROLS_PER_SLOT)) / MAX_NUM_XMP_CONTROLS_PER_PROFILE;
        }

        /// <summary>
        /// What remains after removing the slot and profile blocks is the enum offset: 5 for
        /// 102305.
        /// </summary>
        public static XmpControls GetControlFromXmpControlId(uint controlId)
        {
            uint slot = GetSlotFromXmpControlId(controlId);
            uint profile = GetProfileFromXmpControlId(controlId);
            return (XmpControls)(controlId - XmpControlsBase - slot * MAX_NUM_XMP_CONTROLS_PER_SLOT - profile * MAX_NUM_XMP_CONTROLS_PER_PROFILE);
        }

        /// <summary>
        /// This is a lazy iterator yielding 1000 ids in slot, profile and enum order. Every
        /// enumeration runs the loops again.
        /// </summary>
        public static IEnumerable<uint> GetXmpControls()
        {
            IEnumerable<XmpControls> enumControls = Enum.GetValues(typeof(XmpControls)).Cast<XmpControls>();
            for (uint slot = 0; slot < 8; slot++)
            {
                for (uint profile = 0; profile < 5; profile++)
                {
                    foreach (XmpControls control in enumControls)
                    {
                        yield return GetXmpControlId(control, slot, profile);
                    }
                }
            }
        }

        /// <summary>
        /// This yields the 25 ids of one slot and profile. The indexes are not checked.
        /// </summary>
        public static IEnumerable<uint> GetXmpControls(uint slotIndex, uint profileIndex)
        {
            IEnumerable<XmpControls> enumControls = Enum.GetValues(typeof(XmpControls)).Cast<XmpControls>();
            foreach (XmpControls control in enumControls)
            {
                yield return GetXmpControlId(control, slotIndex, profileIndex);
            }
        }

        public static bool IsXmpControl(uint controlId)
        {
            // This accepts 100000..107999, including profiles 5..9 and offsets 25..99, which no
            // enumeration produces.
            if (controlId >= XmpControlsBase && controlId < XmpControlsBase + MAX_NUM_XMP_CONTROLS)
            {
                return true;
            }
            return false;
        }

        #region Memory Point Frequency Controls

        /// <summary>
        /// Both parking lists are rebuilt on every read.
        /// </summary>
        private static IReadOnlyList<uint> __ProcessorCoreParking => Enumerable.Range(ProcessorCoreParkBase, 60).Select(i => (uint)i).ToList();

        private static IReadOnlyList<uint> __ProcessorECoreParking => Enumerable.Range(ProcessorECoreParkBase, 60).Select(i => (uint)i).ToList();

        /// <summary>
        /// The frequency ids are 32900..32903, and point n is at index n-1.
        /// </summary>
        private static IReadOnlyList<uint> __MemoryPointFrequencies => Enumerable.Range((int)RealTimeMemoryPointFrequenciesBase, MaxNumRealTimeMemoryPoints).Select(i => (uint)i).ToList();

        /// <summary>
        /// Text that does not parse as a uint, such as null, "-1" or "abc", gives false.
        /// </summary>
        public static bool IsMemoryPointFrequencyControl(string controlIdStr)
        {
            bool isMemoryFreqControl = false;
            uint controlId;
            if(UInt32.TryParse(controlIdStr, out controlId))
            {
                isMemoryFreqControl = IsMemoryPointFrequencyControl(controlId);
            }
            return isMemoryFreqControl;
        }

        /// <summary>
        /// This is a search of the 4-entry frequency list, which is rebuilt on every call.
        /// </summary>
        public static bool IsMemoryPointFrequencyControl(uint controlId)
        {
            return MemoryPointFrequencies.Contains(controlId);
        }

        #endregion

        /// <summary>
        /// The list holds every slot of every point, 800 ids from 35000 to 35799, including the
        /// unused offsets.
        /// </summary>
        private static IReadOnlyList<uint> __MemoryPointTimingControls => Enumerable.Range((int)MemoryPointTimingControlsBase, MaxNumRealTimeMemoryPoints * MAX_NUM_REAL_TIME_MEMORY_TIMINGS).Select(i => (uint)i).ToList();
    }
}
