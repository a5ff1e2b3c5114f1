using System;
using System.Collections.Generic;

namespace BravaRex.Common
{
    /// <summary>
    /// Base of every ISO update record that an update manifest lists; the entry version of a
    /// record decides which of the interfaces below it carries.
    /// </summary>
    public class ISOUpdateRecord
    {
    }

    /// <summary>
    /// SKU a record applies to.
    /// </summary>
    public enum SKU_TYPE
    {
        DESKTOP,
        MOBILE,
        WORKSTATION
    }

    /// <summary>
    /// The kind of ISO settings a record holds, read from the record's "w" attribute; the kinds
    /// are those ServiceInfoItems reports support for (IsIsoSupported, IsIsoSupportedExtreme,
    /// IsIsoSupportedAiOptimizer).
    /// </summary>
    public enum IsoType
    {
        Standard,
        Extreme,
        AiOptimizer
    }

    /// <summary>
    /// Fields of entry versions 1 and 2.
    /// </summary>
    public interface IISOUpdateRecord1
    {
        uint EntryVersion { get; set; }
        DateTime Timestamp { get; set; }
        string BrandString { get; set; }
        string ProcessorNumber { get; set; }
        uint PerformanceCoreRatioTarget { get; set; }
        uint EfficientCoreRatioTarget { get; set; }
        uint FusedPL1Max { get; set; }
        uint TargetPL1 { get; set; }
        uint TargetPL2 { get; set; }
        uint FusedIccMax { get; set; }
        uint VoltageOffset { get; set; }
        uint AVX2Offset { get; set; }
        uint AVX512Offset { get; set; }
        bool IsOptimizedProcessor { get; set; }
        SKU_TYPE SkuType { get; set; }
    }

    /// <summary>
    /// Fields added by entry version 3.
    /// </summary>
    public interface IISOUpdateRecord3
    {
        bool ETVBDisable { get; set; }
        bool TVBEnabled { get; set; }
        List<uint> ActivePCoreTargetSet { get; set; }
        List<uint> TvbTargetTemp1Set { get; set; }
        List<uint> TvbTargetOffset1Set { get; set; }
        List<uint> TvbTargetTemp2Set { get; set; }
        List<uint> TvbTargetOffset2Set { get; set; }
    }

    /// <summary>
    /// Fields added by entry version 4.
    /// </summary>
    public interface IISOUpdateRecord4
    {
        IsoType IsoType { get; set; }
        uint TargetRingRatio { get; set; }
        uint TargetFavoredCoreRatio { get; set; }
        uint FavoredCoreTemp1 { get; set; }
        uint FavoredCoreTemp2 { get; set; }
        uint FavoredCoreTVBOffset1 { get; set; }
        uint FavoredCoreTVBOffset2 { get; set; }
    }

    /// <summary>
    /// Fields added by entry version 5.
    /// </summary>
    public interface IISOUpdateRecord5
    {
        List<uint> ActiveECoreTargetSet { get; set; }
        uint PerCoreTvbTargetTemp1 { get; set; }
        uint PerCoreTvbTargetTemp2 { get; set; }
        uint PerCoreTvbTargetOffset1 { get; set; }
        uint PerCoreTvbTargetOffset2 { get; set; }
        uint PerECoreTvbTargetTemp1 { get; set; }
        uint PerECoreTvbTargetTemp2 { get; set; }
        uint PerECoreTvbTargetOffset1 { get; set; }
        uint PerECoreTvbTargetOffset2 { get; set; }
    }
}
