/*
 * Holds one processor's tuning settings as read from an update manifest. The settings sit in a
 * chain of record classes where each later entry version derives from the earlier one and adds
 * fields. Constructors run base first, so a version 5 record starts with the version 1, 3 and 4
 * defaults before its own. There is no version 2 class: the parser fills a version 1 record for
 * entry version 2.
 */
using System;
using System.Collections.Generic;

namespace BravaRex.Common
{
    public class ISOUpdateRecord1 : ISOUpdateRecord, IISOUpdateRecord1
    {
        /// <summary>
        /// Numeric targets start at the shared undefined marker, so a field the manifest never sets
        /// can be told apart from a real value. The AVX offsets start at 0 and the SKU at desktop.
        /// The parser keeps only records whose SKU it could read, so this desktop default never
        /// stands alone in a kept record.
        /// </summary>
        public ISOUpdateRecord1()
        {
            EntryVersion = 0;
            Timestamp = DateTime.MinValue;
            BrandString = string.Empty;
            ProcessorNumber = string.Empty;
            PerformanceCoreRatioTarget = (uint)TuningValueConstants.Global.Undefined;
            EfficientCoreRatioTarget = (uint)TuningValueConstants.Global.Undefined;
            FusedPL1Max = (uint)TuningValueConstants.Global.Undefined;
            TargetPL1 = (uint)TuningValueConstants.Global.Undefined;
            TargetPL2 = (uint)TuningValueConstants.Global.Undefined;
            FusedIccMax = (uint)TuningValueConstants.Global.Undefined;
            VoltageOffset = (uint)TuningValueConstants.Global.Undefined;
            AVX2Offset = 0;
            AVX512Offset = 0;
            IsOptimizedProcessor = false;
            SkuType = SKU_TYPE.DESKTOP;

        }
        public uint EntryVersion { get; set; }
        public DateTime Timestamp { get; set; }
        public string BrandString { get; set; }
        public string ProcessorNumber { get; set; }
        public uint PerformanceCoreRatioTarget { get; set; }
        public uint EfficientCoreRatioTarget { get; set; }
        public uint FusedPL1Max { get; set; }
        public uint TargetPL1 { get; set; }
        public uint TargetPL2 { get; set; }
        public uint FusedIccMax { get; set; }
        public uint VoltageOffset { get; set; }
        public uint AVX2Offset { get; set; }
        public uint AVX512Offset { get; set; }
        public bool IsOptimizedProcessor { get; set; }
        public SKU_TYPE SkuType { get; set; }
    }

    public class ISOUpdateRecord3 : ISOUpdateRecord1, IISOUpdateRecord3, IISOUpdateRecord1
    {       
        public ISOUpdateRecord3()
        {
            // The lists start empty rather than null, so they can be enumerated even before the
            // parser assigns them.
            ETVBDisable = true;
            TVBEnabled = false;

            ActivePCoreTargetSet = new List<uint>();
            TvbTargetOffset1Set = new List<uint>();
            TvbTargetOffset2Set = new List<uint>();
            TvbTargetTemp1Set = new List<uint>();
            TvbTargetTemp2Set = new List<uint>();
        }
        public bool ETVBDisable { get; set; }
        public bool TVBEnabled { get; set; }

        public List<uint> ActivePCoreTargetSet { get; set; }
        public List<uint> TvbTargetTemp1Set { get; set; }
        public List<uint> TvbTargetOffset1Set { get; set; }
        public List<uint> TvbTargetTemp2Set { get; set; }
        public List<uint> TvbTargetOffset2Set { get; set; }
    }


    public class ISOUpdateRecord4 : ISOUpdateRecord3, IISOUpdateRecord4
    {
        /// <summary>
        /// base() runs the version 3 and version 1 constructors first. The ring and favored-core
        /// values stay at 0, not at the undefined marker, until they are parsed.
        /// </summary>
        public ISOUpdateRecord4() : base() 
        {
            IsoType = IsoType.Standard; 
        }

        public IsoType IsoType { get; set; }
        public uint TargetRingRatio { get; set; }
        public uint TargetFavoredCoreRatio { get; set; }
        public uint FavoredCoreTemp1 { get; set; }
        public uint FavoredCoreTemp2 { get; set; }
        public uint FavoredCoreTVBOffset1 { get; set; }
        public uint FavoredCoreTVBOffset2 { get; set; }


    }

    public class ISOUpdateRecord5 : ISOUpdateRecord4, IISOUpdateRecord5
    {
        public ISOUpdateRecord5() : base() { }

        /// <summary>
        /// Unlike the version 3 lists, this one has no initializer and is null until assigned. The
        /// parser always sets it through ParseUintList, which returns an empty list when the
        /// attribute is missing.
        /// </summary>
        public List<uint> ActiveECoreTargetSet { get; set; }
        public uint PerCoreTvbTargetTemp1 { get; set; }
        public uint PerCoreTvbTargetTemp2 { get; set; }
        public uint PerCoreTvbTargetOffset1 { get; set; }
        public uint PerCoreTvbTargetOffset2 { get; set; }
        public uint PerECoreTvbTargetTemp1 { get; set; }
        public uint PerECoreTvbTargetTemp2 { get; set; }
        public uint PerECoreTvbTargetOffset1 { get; set; }
        public uint PerECoreTvbTargetOffset2 { get; set; }
    }
}
