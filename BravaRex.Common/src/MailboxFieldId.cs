/*
 * Defines numeric mailbox field ids, both as single constants and as lists of consecutive ids.
 * Each list is built once during type initialization with Enumerable.Range from a base and a
 * count, so position n in a list holds base + n. Real-time memory ids come in two forms: a
 * broadcast block indexed by enum value, and per-point blocks computed by GetRTMemoryPointControl
 * from the enum member count and a 1-based point index. AllIds uses reflection to gather the
 * public uint constants, adds several of the lists and every per-point memory id, and caches the
 * result in a set. Static initializers run in textual order, so each base or count must stay above
 * the list built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex.Common
{
    /// <summary>
    /// Has no instance state; every list below is created once when the type is initialized and
    /// shared by all callers.
    /// </summary>
    public static class MailboxFieldId
    {
        // PLATFORM MGMT GROUP DATABALL IDs /////////////////////////////////////
        public const uint IACoreMaxRatio = 0x00;
        public const uint IACoreVoltageTarget = 0x01;
        public const uint IACoreVoltageMode = 0x02;
        public const uint IACoreVoltageOffset = 0x03;
        public const uint GfxMaxRatio = 0x04;
        public const uint GfxVoltageTarget = 0x05;
        public const uint GfxVoltageMode = 0x06;
        public const uint GfxVoltageOffset = 0x07;
        public const uint ClrMaxRatio = 0x08;
        public const uint ClrVoltageTarget = 0x09;
        public const uint ClrVoltageMode = 0x0A;
        public const uint ClrVoltageOffset = 0x0B;
        public const uint SAVoltageOffset = 0x0C;
        public const uint RingToCoreOffsetDisable = 0x0D;
        public const uint SVIDTarget = 0x10;
        public const uint SVIDDisable = 0x11;
        public const uint IAFusedMaxOCRatioLimit = 0x12;
        public const uint IARatioOCSupported = 0x13;
        public const uint IAVoltageOverrideSupported = 0x14;
        public const uint IAVoltageOffsetSupported = 0x15;
        public const uint GfxFusedMaxOCRatioLimit = 0x16;
        public const uint GfxRatioOCSupported = 0x17;
        public const uint GfxVoltageOverrideSupported = 0x18;
        public const uint GfxVoltageOffsetSupported = 0x19;
        public const uint ClrFusedMaxOCRatioLimit = 0x1A;
        public const uint ClrRatioOCSupported = 0x1B;
        public const uint ClrVoltageOverrideSupported = 0x1C;
        public const uint ClrVoltageOffsetSupported = 0x1D;
        public const uint SAVoltageOffsetSupported = 0x1E;
        public const uint SAVoltageMode = 0x21;
        public const uint EfficientCoresCacheVoltageOverrideSupported = 0x22;
        public const uint EfficientCoresCacheVoltageOffsetSupported = 0x23;
        public const uint EfficientCoresCacheVoltageTarget = 0x24;
        public const uint EfficientCoresCacheVoltageMode = 0x25;
        public const uint EfficientCoresCacheVoltageOffset = 0x26;
        public const uint FIVRFaultEnable = 0x33;
        public const uint FIVREfficiencyMgmtEnable = 0x34;
        public const uint SystemAgentIccMaxSVIDEnabled = 0x36;
        public const uint ProcessorGraphicsSliceIccMaxSVIDEnabled = 0x37;
        public const uint ProcessorGraphicsUnsliceIccMaxSVIDEnabled = 0x38;
        public const uint ProcessorCoreIccMaxSVIDEnabled = 0x39;
        public const uint ProcessorRingCacheIccMaxSVIDEnabled = 0x3A;
        public const uint SystemAgentIccMaxVRAddress = 0x3B;
        public const uint ProcessorGraphicsSliceIccMaxVRAddress = 0x3C;
        public const uint ProcessorGraphicsUnsliceIccMaxVRAddress = 0x3D;
        public const uint ProcessorCoreIccMaxVRAddress = 0x3E;
        public const uint ProcessorRingCacheIccMaxVRAddress = 0x3F;
        public const uint SystemAgentIccMax = 0x40;
        public const uint ProcessorGraphicsSliceIccMax = 0x41;
        public const uint ProcessorGraphicsUnsliceIccMax = 0x42;
        public const uint ProcessorCoreIccMax = 0x43;
        public const uint ProcessorRingCacheIccMax = 0x44;
        public const uint GfxUnsliceMaxRatio = 0x45;
        public const uint GfxUnsliceVoltageTarget = 0x46;
        public const uint GfxUnsliceVoltageMode = 0x47;
        public const uint GfxUnsliceVoltageOffset = 0x48;
        public const uint GfxUnsliceFusedMaxOcRatioLimit = 0x49;
        public const uint GfxUnsliceRatioOcSupported = 0x4A;
        public const uint GfxUnsliceVoltageOverrideSupported = 0x4B;
        public const uint GfxUnsliceVoltageOffsetSupported = 0x4C;
        public const uint InternalSocBclkMonitor = 0x4D;
        public const uint ResidencyStateRegulation = 0x4E;
        public const uint ThermalVelocityBoost = 0x4F;
        public const uint VccUVoltageOffsetSupported = 0x50;
        public const uint VccUVoltageOffset = 0x51;
        public const uint VccIN = 0x55;
        public const uint SAVoltageSupported = 0x56;
        public const uint SAVoltageTarget = 0x57;
        public const uint AVX2NegativeCoreRatioOffset = 0x59;
        public const uint AVX512NegativeCoreRatioOffset = 0x5A;
        public const uint FavoredCoreRatioLimit = 0x5C;
        public const uint Fused1CTurboFrequency = 0x5D;
        public const uint ExternalSocBclkMonitor = 0x60;
        /// <summary>
        /// The single ids jump here from 0x60 to 0xB7.
        /// </summary>
        public const uint PerCoreVoltageEnable = 0xB7;
        public const uint NumDDRChannels = 0xB9;
        public const uint Fused1CEfficientTurboFrequency = 0xBA;
        public const uint SAVoltageTargetFloor = 0xBB;
        public const uint SAVoltageOffsetFloor = 0xBC;
        public const uint GfxVoltageTargetFloor = 0xBD;
        public const uint GfxVoltageOffsetFloor = 0xBE;
        public const uint GfxUnsliceVoltageTargetFloor = 0xBF;
        public const uint GfxUnsliceVoltageOffsetFloor = 0xC0;
        public const uint ClrVoltageTargetFloor = 0xC2;
        public const uint ClrVoltageOffsetFloor = 0xC3;
        public const uint EfficientCoresCacheVoltageTargetFloor = 0xC4;
        public const uint EfficientCoresCacheVoltageOffsetFloor = 0xC5;
        public const uint AVX2ScaleFactorFloor = 0xC6;
        public const uint AVX512ScaleFactorFloor = 0xC7;
        public const uint NguRatio = 0xC8;
        public const uint NguVoltageOverride = 0xC9;
        public const uint NguVoltageMode = 0xCA;
        public const uint NguVoltageOffset = 0xCB;
        public const uint NguVoltageTargetFloor = 0xCC;
        public const uint NguVoltageOffsetFloor = 0xCD;
        public const uint NguVoltageOverrideSupported = 0xCE;
        public const uint NguVoltageOffsetSupported = 0xCF;
        public const uint NguRatioOCSupported = 0xD0;
        public const uint NguFusedMaxOCRatioLimit = 0xD1;
        /// <summary>
        /// Has the same value, 0xC8, as NguRatio.
        /// </summary>
        public const uint ClrFusedVoltageTarget = 0xC8;
        public const uint OcPkgCurrentLimitMgmtActiveAndTrlUnlock = 0xD2;
        public const uint CoreCurrentLimitMgmtDisable = 0xD3;
        public const uint GfxMaxRatioFloor = 0xD4;

        // VF Point Per Core Voltage Offsets. Formula: Base + zero-based VF pt index (0 - 14) /////////////////////
        private const uint CoreVFPointVoltageOffsetBase = 0xFD;
        /// <summary>
        /// All five VF point lists share this count. The core offset block (0xFD..0x10B) is
        /// followed directly by the core ratio block at 0x10C, so a larger count would make the two
        /// blocks overlap.
        /// </summary>
        private const int VFPointCount = 15;
        /// <summary>
        /// Holds 0xFD through 0x10B. An index above 14 makes the list's indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static IReadOnlyList<uint> _CoreVFPointVoltageOffset =
            Enumerable.Range((int)CoreVFPointVoltageOffsetBase, VFPointCount).Select(i => (uint)i).ToList();
        /// <summary>
        /// Every read returns the same list instance that was built at type initialization.
        /// </summary>
        public static IReadOnlyList<uint> CoreVFPointVoltageOffset
        {
            get { return _CoreVFPointVoltageOffset; }
        }

        /// <summary>
        /// 0x10C is 0xFD + 15, so this block starts right after the core offset block and ends at
        /// 0x11A, just below VmaxStress at 0x11B.
        /// </summary>
        private const uint CoreVFPointRatioBase = 0x10C;
        private static IReadOnlyList<uint> _CoreVFPointRatio =
            Enumerable.Range((int)CoreVFPointRatioBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CoreVFPointRatio
        {
            get { return _CoreVFPointRatio; }
        }

        public const uint VmaxStress = 0x11B;
        public const uint AVX2ScaleFactor = 0x11C;
        public const uint AVX512ScaleFactor = 0x11D;
        /// <summary>
        /// Covers 0x11E..0x12C, which lies between AVX512ScaleFactor (0x11D) and ETVBDisable
        /// (0x131).
        /// </summary>
        private const uint CacheVFPointVoltageOffsetBase = 0x11E;
        private static IReadOnlyList<uint> _CacheVFPointVoltageOffset =
            Enumerable.Range((int)CacheVFPointVoltageOffsetBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CacheVFPointVoltageOffset
        {
            get { return _CacheVFPointVoltageOffset; }
        }

        public const uint ETVBDisable = 0x131;
        public const uint VccIOVoltageOverrideSupported = 0x132;
        public const uint VccIOVoltageOffsetSupported = 0x133;
        public const uint VccIOVoltageOverride = 0x134;
        public const uint VccIOVoltageMode = 0x135;
        public const uint VccIOVoltageOffset = 0x136;
        public const uint AmxNegativeCoreRatioOffset = 0x137;


        /// <summary>
        /// Covers 0x138..0x146.
        /// </summary>
        private const uint CacheVFPointVoltageOffsetFloorBase = 0x138;
        private static IReadOnlyList<uint> _CacheVFPointVoltageOffsetFloor =
            Enumerable.Range((int)CacheVFPointVoltageOffsetFloorBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CacheVFPointVoltageOffsetFloor
        {
            get { return _CacheVFPointVoltageOffsetFloor; }
        }

        /// <summary>
        /// Covers 0x178..0x186.
        /// </summary>
        private const uint CoreVFPointVoltageOffsetFloorBase = 0x178;
        private static IReadOnlyList<uint> _CoreVFPointVoltageOffsetFloor =
            Enumerable.Range((int)CoreVFPointVoltageOffsetFloorBase, VFPointCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> CoreVFPointVoltageOffsetFloor
        {
            get { return _CoreVFPointVoltageOffsetFloor; }
        }

        /// <summary>
        /// The ids from CpuBclk through SocBclk run contiguously from 0x1BA to 0x1C2.
        /// </summary>
        public const uint CpuBclk = 0x1BA;
        public const uint UnlimitedIccMax = 0x1BB;
        public const uint SystemAgentUnlimitedIccMax = 0x1BC;
        public const uint ProcessorGraphicsSliceUnlimitedIccMax = 0x1BD;
        public const uint ProcessorGraphicsUnsliceUnlimitedIccMax = 0x1BE;
        public const uint ProcessorRingCacheUnlimitedIccMax = 0x1BF;
        public const uint InternalCpuBclkMonitor = 0x1C0;
        public const uint ExternalCpuBclkMonitor = 0x1C1;
        public const uint SocBclk = 0x1C2;

        // SAGV Data
        public static int NUM_SAGV_POINTS = 4;

        // SAGV Point Ratios    0x384 - ((0x384 + OcMailboxConstants.COMMAND_3_MAX_SAGV_POINTS) - 1)
        private static IReadOnlyList<uint> _SagvPointRatio = Enumerable.Range(0x384, NUM_SAGV_POINTS).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> SagvPointRatio 
        { 
            get { return _SagvPointRatio; }
        }

        // SAGV Point Gears     0x3B6 - ((0x3B6 + OcMailboxConstants.COMMAND_3_MAX_SAGV_POINTS) - 1) 
        private static IReadOnlyList<uint> _SagvPointGear = Enumerable.Range(0x3B6, NUM_SAGV_POINTS).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> SagvPointGear 
        {
            get { return _SagvPointGear; }
        }

        // TVB DATA //////////////////////////////////////////////
        public const uint TVBRatioOffsetBase = 0x3E8;

        /// <summary>
        /// Holds 60 ids, 0x3E8..0x423.
        /// </summary>
        private static IReadOnlyList<uint> _TVBRatioOffset = Enumerable.Range((int)TVBRatioOffsetBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> TVBRatioOffset
        {
            get { return _TVBRatioOffset; }
        }

        /// <summary>
        /// Starts at base + Count + 1 = 0x3E8 + 60 + 1 = 0x425 and runs to 0x460, so 0x424 belongs
        /// to neither list. It reads TVBRatioOffset, which only works because _TVBRatioOffset is
        /// initialized first in textual order. If this line were moved above that field, Count
        /// would run on a null list, and type initialization would fail.
        /// </summary>
        private static IReadOnlyList<uint> _TVBRatioOffset2 = Enumerable.Range((int)TVBRatioOffsetBase + TVBRatioOffset.Count + 1, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> TVBRatioOffset2
        {
            get { return _TVBRatioOffset2; }
        }

        /// <summary>
        /// As a public const uint, 0x7D0 is also collected by AllIds.
        /// </summary>
        public const uint TVBTemperatureBase = 0x7D0;

        /// <summary>
        /// Holds 0x7D0..0x80B.
        /// </summary>
        private static IReadOnlyList<uint> _TVBTemperature = Enumerable.Range((int)TVBTemperatureBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> TVBTemperature
        {
            get { return _TVBTemperature; }
        }

        /// <summary>
        /// Starts at 0x7D0 + 60 + 1 = 0x80D and runs to 0x848, leaving out 0x80C. It has the same
        /// order dependency on _TVBTemperature as the second ratio list has on the first.
        /// </summary>
        private static IReadOnlyList<uint> _TVBTemperature2 = Enumerable.Range((int)TVBTemperatureBase + TVBTemperature.Count + 1, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> TVBTemperature2
        {
            get { return _TVBTemperature2; }
        }
        //////////////////////////////////////////////////////////

        //PER COMPUTE CORE DATA //////////////////////////////////////////////

        private const uint CoreBasedControlIdBase = 0xBB8;
        /// <summary>
        /// Each per-core block holds 60 ids, and the base offsets step by 0x3C (60), so the blocks
        /// sit back to back starting at 0xBB8. The block at offset k * 0x3C covers 0xBB8 + 60k
        /// through 0xBB8 + 60k + 59. This first block covers 0xBB8..0xBF3.
        /// </summary>
        private const uint FusedMaxCoreLimitBase = (CoreBasedControlIdBase + 0);
        private static IReadOnlyList<uint> _FusedMaxCoreLimit = Enumerable.Range((int)FusedMaxCoreLimitBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> FusedMaxCoreLimit
        {
            get { return _FusedMaxCoreLimit; }
        }

        /// <summary>
        /// Offset 0x3C gives 0xBF4..0xC2F, directly after FusedMaxCoreLimit.
        /// </summary>
        private const uint ProcessorCoreRatioLimitBase = (CoreBasedControlIdBase + 0x3C);
        private static IReadOnlyList<uint> _ProcessorCoreRatioLimit = Enumerable.Range((int)ProcessorCoreRatioLimitBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreRatioLimit
        {
            get { return _ProcessorCoreRatioLimit; }
        }

        private const uint ProcessorFavoredCoreRatioBase = (CoreBasedControlIdBase + 0x78);
        private static IReadOnlyList<uint> _ProcessorFavoredCoreRatio = Enumerable.Range((int)ProcessorFavoredCoreRatioBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorFavoredCoreRatio
        {
            get { return _ProcessorFavoredCoreRatio; }
        }

        /// <summary>
        /// Offset 0xB4 is 180, so this block covers 0xC6C..0xCA7.
        /// </summary>
        private const uint ProcessorCoreVoltageOverrideBase = (CoreBasedControlIdBase + 0xB4);
        private static IReadOnlyList<uint> _ProcessorCoreVoltageOverride = Enumerable.Range((int)ProcessorCoreVoltageOverrideBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreVoltageOverride
        {
            get { return _ProcessorCoreVoltageOverride; }
        }

        private const uint ProcessorCoreVoltageOffsetBase = (CoreBasedControlIdBase + 0xF0);
        private static IReadOnlyList<uint> _ProcessorCoreVoltageOffset = Enumerable.Range((int)ProcessorCoreVoltageOffsetBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreVoltageOffset
        {
            get { return _ProcessorCoreVoltageOffset; }
        }

        private const uint ProcessorCoreVoltageModeBase = (CoreBasedControlIdBase + 0x12C);
        private static IReadOnlyList<uint> _ProcessorCoreVoltageMode = Enumerable.Range((int)ProcessorCoreVoltageModeBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreVoltageMode
        {
            get { return _ProcessorCoreVoltageMode; }
        }

        private const uint ProcessorCoreFusedVoltageBase = (CoreBasedControlIdBase + 0x168);
        private static IReadOnlyList<uint> _ProcessorCoreFusedVoltage = Enumerable.Range((int)ProcessorCoreFusedVoltageBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreFusedVoltage
        {
            get { return _ProcessorCoreFusedVoltage; }
        }

        private const uint ProcessorFavoredCoreFusedRatioBase = (CoreBasedControlIdBase + 0x1A4);
        private static IReadOnlyList<uint> _ProcessorFavoredCoreFusedRatio = Enumerable.Range((int)ProcessorFavoredCoreFusedRatioBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorFavoredCoreFusedRatio
        {
            get { return _ProcessorFavoredCoreFusedRatio; }
        }

        private const uint ProcessorCoreFusedRatioBase = (CoreBasedControlIdBase + 0x1E0);
        private static IReadOnlyList<uint> _ProcessorCoreFusedRatio = Enumerable.Range((int)ProcessorCoreFusedRatioBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreFusedRatio
        {
            get { return _ProcessorCoreFusedRatio; }
        }

        /// <summary>
        /// These four blocks follow each other with no gap (0x21C + 0x3C = 0x258, and so on). That
        /// differs from the global TVB lists, where one id is skipped between the first and second
        /// list.
        /// </summary>
        private const uint PerCCPTVBRatioOffsetBase = (CoreBasedControlIdBase + 0x21C);
        private static IReadOnlyList<uint> _PerCCPTVBRatioOffset = Enumerable.Range((int)PerCCPTVBRatioOffsetBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> PerCCPTVBRatioOffset
        {
            get { return _PerCCPTVBRatioOffset; }
        }

        private const uint PerCCPTVBRatioOffset2Base = (CoreBasedControlIdBase + 0x258);
        private static IReadOnlyList<uint> _PerCCPTVBRatioOffset2 = Enumerable.Range((int)PerCCPTVBRatioOffset2Base, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> PerCCPTVBRatioOffset2
        {
            get { return _PerCCPTVBRatioOffset2; }
        }

        private const uint PerCCPTVBTemperatureBase = (CoreBasedControlIdBase + 0x294);
        private static IReadOnlyList<uint> _PerCCPTVBTemperature = Enumerable.Range((int)PerCCPTVBTemperatureBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> PerCCPTVBTemperature
        {
            get { return _PerCCPTVBTemperature; }
        }

        private const uint PerCCPTVBTemperature2Base = (CoreBasedControlIdBase + 0x2D0);
        private static IReadOnlyList<uint> _PerCCPTVBTemperature2 = Enumerable.Range((int)PerCCPTVBTemperature2Base, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> PerCCPTVBTemperature2
        {
            get { return _PerCCPTVBTemperature2; }
        }

        /// <summary>
        /// Offset 0x30C gives 0xEC4..0xEFF.
        /// </summary>
        private const uint ProcessorCoreVoltageOverrideFloorBase = (CoreBasedControlIdBase + 0x30C);
        private static IReadOnlyList<uint> _ProcessorCoreVoltageOverrideFloor = Enumerable.Range((int)ProcessorCoreVoltageOverrideFloorBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreVoltageOverrideFloor
        {
            get { return _ProcessorCoreVoltageOverrideFloor; }
        }

        private const uint ProcessorCoreVoltageOffsetFloorBase = (CoreBasedControlIdBase + 0x348);
        private static IReadOnlyList<uint> _ProcessorCoreVoltageOffsetFloor = Enumerable.Range((int)ProcessorCoreVoltageOffsetFloorBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreVoltageOffsetFloor
        {
            get { return _ProcessorCoreVoltageOffsetFloor; }
        }

        /// <summary>
        /// This base and the two after it are static fields, not consts, so each must be declared
        /// before its list. Otherwise the list's initializer would see the default 0 and the list
        /// would start at 0. This base is 0xBB8 + 0x384 = 0xF3C.
        /// </summary>
        private static uint ProcessorCoreGranularRatioIndexBase = (CoreBasedControlIdBase + 0x384);
        private static IReadOnlyList<uint> _ProcessorCoreGranularRatioIndex = Enumerable.Range((int)ProcessorCoreGranularRatioIndexBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreGranularRatioIndex
        {
            get { return _ProcessorCoreGranularRatioIndex; }
        }

        /// <summary>
        /// This base is 0xF78, right after the granular ratio index block ends at 0xFB3.
        /// </summary>
        private static uint ProcessorCoreGranularRatioBinsBase = (CoreBasedControlIdBase + 0x3C0);
        private static IReadOnlyList<uint> _ProcessorCoreGranularRatioBins = Enumerable.Range((int)ProcessorCoreGranularRatioBinsBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorCoreGranularRatioBins
        {
            get { return _ProcessorCoreGranularRatioBins; }
        }

        /// <summary>
        /// The last per-core block: it covers 0xFB4..0xFEF.
        /// </summary>
        private static uint ProcessorVoltageOverrideMaximumBase = (CoreBasedControlIdBase + 0x3FC);
        private static IReadOnlyList<uint> _ProcessorVoltageOverrideMaximum = Enumerable.Range((int)ProcessorVoltageOverrideMaximumBase, 60).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> ProcessorVoltageOverrideMaximum
        {
            get { return _ProcessorVoltageOverrideMaximum; }
        }

        //REAL TIME MEMORY
        public const uint RT_tREFI = 0x1770;
        /// <summary>
        /// The RT_ constants run contiguously from 0x1770 to 0x1794.
        /// </summary>
        public const uint RT_tRFC = 0x1771;
        public const uint RT_tRP = 0x1772;
        public const uint RT_tRAS = 0x1773;
        public const uint RT_tFAW = 0x1774;
        public const uint RT_tRRD_sg = 0x1775;
        public const uint RT_tRRD_dg = 0x1776;
        public const uint RT_tRDRD_sg = 0x1777;
        public const uint RT_tRDRD_dg = 0x1778;
        public const uint RT_tRDRD_dr = 0x1779;
        public const uint RT_tRDRD_dd = 0x177A;
        public const uint RT_tRDWR_sg = 0x177B;
        public const uint RT_tRDWR_dg = 0x177C;
        public const uint RT_tRDWR_dr = 0x177D;
        public const uint RT_tRDWR_dd = 0x177E;
        public const uint RT_tWRRD_sg = 0x177F;
        public const uint RT_tWRRD_dg = 0x1780;
        public const uint RT_tWRRD_dr = 0x1781;
        public const uint RT_tWRRD_dd = 0x1782;
        public const uint RT_tWRWR_sg = 0x1783;
        public const uint RT_tWRWR_dg = 0x1784;
        public const uint RT_tWRWR_dr = 0x1785;
        public const uint RT_tWRWR_dd = 0x1786;
        public const uint RT_tCKE = 0x1787;
        public const uint RT_tCWL = 0x1788;
        public const uint RT_tMRR = 0x1789;
        public const uint RT_tPreMRR = 0x178A;
        public const uint RT_tCL = 0x178B;
        public const uint RT_tRCD = 0x178C;
        public const uint RT_tXP = 0x178D;
        public const uint RT_tREFIx9 = 0x178E;
        public const uint RT_tRPpb = 0x178F;
        public const uint RT_tRPab = 0x1790;
        public const uint RT_tPPD = 0x1791;
        public const uint RT_tRFCpb = 0x1792;
        public const uint RT_tRDPRE = 0x1793;
        public const uint RT_tWRPRE = 0x1794;

        /// <summary>
        /// This is the number of names in the enum, and it sets the length of the broadcast list.
        /// It is a static field initialized above _RTMemoryBroadcastControls, so its value is ready
        /// when that list is built.
        /// </summary>
        public static int RealTimeMemoryControlsCount = Enum.GetNames(typeof(ControlIdHelper.RealTimeMemoryControls)).Length;

        /// <summary>
        /// This is an int const, so the uint filter in AllIds skips it. Its value equals RT_tREFI,
        /// which is collected.
        /// </summary>
        public const int RTMemoryBroadcastBase = 0x1770;
        /// <summary>
        /// Holds 0x1770 through 0x1770 + count - 1, one id per enum member.
        /// </summary>
        private static IReadOnlyList<uint> _RTMemoryBroadcastControls = Enumerable.Range(RTMemoryBroadcastBase, RealTimeMemoryControlsCount).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> RTMemoryBroadcastControls
        {
            get { return _RTMemoryBroadcastControls; }
        }

        /// <summary>
        /// Uses the enum's numeric value as the list position. A member with value v gives 0x1770 +
        /// v when v is below the list's count. Any other value makes ElementAt throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static uint GetRTMemoryBroadcastControl(ControlIdHelper.RealTimeMemoryControls controlType)
        {
            return RTMemoryBroadcastControls.ElementAt((int)controlType);
        }


        /// <summary>
        /// Per-point blocks start here and each one is _numRtmControls ids long. As a public const
        /// uint, 0x1B58 is also collected by AllIds.
        /// </summary>
        public const uint RTMemoryPointBase = 0x1B58;
        /// <summary>
        /// This is the stride between consecutive point blocks.
        /// </summary>
        private static int _numRtmControls = Enum.GetValues(typeof(ControlIdHelper.RealTimeMemoryControls)).Length;
        /// <summary>
        /// Point indexes are 1-based. Index 1 maps to the block that starts at 0x1B58. With N enum
        /// members, point 3 of the control whose value is 2 gives 0x1B58 + 2N + 2.
        /// </summary>
        public static uint GetRTMemoryPointControl(ControlIdHelper.RealTimeMemoryControls controlType, int index)
        {
            // Rejects zero, negative values and anything above
            // ControlIdHelper.MaxNumRealTimeMemoryPoints before any arithmetic runs. The message
            // calls the argument pointIndex.
            if (index <= 0 || index > ControlIdHelper.MaxNumRealTimeMemoryPoints)
                throw new ArgumentException(string.Format("pointIndex must be > 0 and <= {0}", ControlIdHelper.MaxNumRealTimeMemoryPoints));

            // uint plus int promotes to long, so the sum is computed in long and then cast to
            // uint. The control value is not range-checked here.
            return (uint)(RTMemoryPointBase + (_numRtmControls * (index - 1)) + (uint)controlType);
        }

        //ETC.
        public const uint GfxVoltageTargetMax = 0x7D06;
        public const uint ClrVoltageTargetMax = 0x7D07;
        public const uint NguVoltageTargetMax = 0x7D08;

        /// <summary>
        /// Stays null until AllIds is first read, and is then reused.
        /// </summary>
        private static HashSet<uint> allIds;
        public static IEnumerable<uint> AllIds
        {
            get
            {
                // The first read pays for the reflection and set building. Reflection picks up
                // only public const fields of type uint. It skips private bases,
                // RTMemoryBroadcastBase (an int), static int fields and every list. Of the lists,
                // only those concatenated below contribute. The SAGV, TVB, per-core TVB, floor,
                // granular and maximum lists add nothing unless one of their values equals a
                // collected constant. A new list shows up here only if it is added to this chain.
                if (allIds == null)
                {
                    // The HashSet collapses values that appear more than once, such as 0xC8. It is
                    // filled completely before it is published in allIds.
                    var ids = new HashSet<uint>(
                        typeof(MailboxFieldId)
                        .GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy)
                        .Where(fi => fi.IsLiteral && !fi.IsInitOnly && fi.FieldType == typeof(uint))
                        .Select(fi => (uint)fi.GetRawConstantValue())
                        .Concat(FusedMaxCoreLimit)
                        .Concat(ProcessorCoreRatioLimit)
                        .Concat(ProcessorFavoredCoreRatio)
                        .Concat(ProcessorCoreVoltageOverride )
                        .Concat(ProcessorCoreVoltageMode)
                        .Concat(ProcessorCoreVoltageOffset)
                        .Concat(ProcessorCoreFusedVoltage)
                        .Concat(ProcessorFavoredCoreFusedRatio)
                        .Concat(ProcessorCoreFusedRatio)
                        .Concat(CoreVFPointVoltageOffset)
                        .Concat(CacheVFPointVoltageOffset)
                        .Concat(CoreVFPointRatio)
                        .Concat(RTMemoryBroadcastControls)
                    );
                    // Adds every per-point memory id for points 1 through
                    // MaxNumRealTimeMemoryPoints. The loop stays inside the range
                    // GetRTMemoryPointControl accepts, so that call does not throw here. If the
                    // maximum is zero or less, no point ids are added.
                    for (var pointIndex = 1; pointIndex <= ControlIdHelper.MaxNumRealTimeMemoryPoints; pointIndex++)
                    {
                        foreach (var item in (ControlIdHelper.RealTimeMemoryControls[])Enum.GetValues(typeof(ControlIdHelper.RealTimeMemoryControls)))
                        {
                            ids.Add(GetRTMemoryPointControl(item, pointIndex));
                        }
                    }
                    // Assigned only after the per-point ids are added, so a reader never sees a
                    // partly filled set through this field.
                    allIds = ids;
                }
                // Every later read returns this same set.
                return allIds;
            }
        }
    }
}
