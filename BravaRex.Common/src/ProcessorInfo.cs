namespace BravaRex.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Static processor capability information and global sizing limits
    /// </summary>
    public static class ProcessorInfo
    {
        /// <summary>
        /// Defines a set of known processor configurations based on family and model
        /// </summary>
        /// <remarks> If OC mailbox commands are unavailable, this should be considered a best-effort, static definition of
        /// board-level processor capabilities that is used ONLY when dynamic determination is not available</remarks>
        public static Dictionary<ProcessorFamily, Dictionary<ProcessorModel, ProcessorInfoEntry>> Entries { get; } = new Dictionary<ProcessorFamily, Dictionary<ProcessorModel, ProcessorInfoEntry>>
        {
            {
                ProcessorFamily.None, new Dictionary<ProcessorModel, ProcessorInfoEntry> {
                    {
                        ProcessorModel.None, new ProcessorInfoEntry {
                            PlatformType = PlatformType.None,
                            MaxPhysicalPCores = 0,
                            MaxPhysicalECores = 0,
                            MaxTurboRatioBuckets = 0,
                            SupportsPCoreBucketing = false,
                            PCoreBucketingStyle = BucketingStyle.NoBuckets,
                            ECoreBucketingStyle = BucketingStyle.NoBuckets,
                            FavoredCores = 0,
                            MemoryFrequencyPointsCount = 0,
                            SupportsFusedMaxCoreLimit = false,
                            SupportsPerCoreRatios = false,
                            SupportsPerCoreVoltage = false,
                            SupportsFIVR = false,
                            SupportsFavoredCoreRatio = false,
                            SupportsSpeedOptimizer = false,
                            SupportsPerCoreFusedValues = false,
                            SupportsPerPointVoltageOffset = false,
                            SupportsThermalVelocityBoost = false,
                            SupportsAVX2Instructions = false,
                            SupportsAVX2ScaleFactor = false,
                            SupportsAVXDisable = false,
                            SupportsAVX512Instructions = false,
                            SupportsAVX512ScaleFactor = false,
                            SupportsAVX512Disable = false,
                            SupportsVFCurve = false,
                            SupportsXMPRead = false,
                            SupportsXMPWrite = false,
                            SupportsOCMBVoltageFloorCommand = false,
                            SupportsGranularRatios = false
                        }
                    }
                }
            },
            {
                ProcessorFamily.ArrowLake,
                new Dictionary<ProcessorModel, ProcessorInfoEntry>()
                {
                    {
                        ProcessorModel.S,
                        new ProcessorInfoEntry {
                            PlatformType = PlatformType.Client,
                            MaxPhysicalPCores = 8,
                            MaxPhysicalECores = 32,
                            MaxTurboRatioBuckets = 8,
                            SupportsPCoreBucketing = false,
                            PCoreBucketingStyle = BucketingStyle.NoBuckets,
                            ECoreBucketingStyle = BucketingStyle.UseBucketsProgramAllTRLs,
                            FavoredCores = 0x02,
                            MemoryFrequencyPointsCount = 0x01,
                            SupportsFusedMaxCoreLimit = true,
                            SupportsPerCoreRatios = true,
                            SupportsPerCoreVoltage = true,
                            SupportsFIVR = false,
                            SupportsFavoredCoreRatio = true,
                            SupportsSpeedOptimizer = true,
                            SupportsPerCoreFusedValues = false,
                            SupportsPerPointVoltageOffset = false,
                            SupportsThermalVelocityBoost = true,
                            SupportsAVX2Instructions = true,
                            SupportsAVX2ScaleFactor = false,
                            SupportsAVXDisable = true,
                            SupportsAVX512Instructions = false,
                            SupportsAVX512ScaleFactor = false,
                            SupportsAVX512Disable = false,
                            SupportsVFCurve = false,
                            SupportsXMPRead = true,
                            SupportsXMPWrite = true,
                            SupportsOCMBVoltageFloorCommand = true,
                            SupportsGranularRatios = true
                        }
                    },
                    {
                        ProcessorModel.HX,
                        new ProcessorInfoEntry {
                            PlatformType = PlatformType.Client,
                            MaxPhysicalPCores = 8,
                            MaxPhysicalECores = 32,
                            MaxTurboRatioBuckets = 8,
                            SupportsPCoreBucketing = false,
                            PCoreBucketingStyle = BucketingStyle.NoBuckets,
                            ECoreBucketingStyle = BucketingStyle.UseBucketsProgramAllTRLs,
                            FavoredCores = 0x02,
                            MemoryFrequencyPointsCount = 0x01,
                            SupportsFusedMaxCoreLimit = true,
                            SupportsPerCoreRatios = true,
                            SupportsPerCoreVoltage = true,
                            SupportsFIVR = false,
                            SupportsFavoredCoreRatio = true,
                            SupportsSpeedOptimizer = true,
                            SupportsPerCoreFusedValues = false,
                            SupportsPerPointVoltageOffset = false,
                            SupportsThermalVelocityBoost = true,
                            SupportsAVX2Instructions = true,
                            SupportsAVX2ScaleFactor = false,
                            SupportsAVXDisable = true,
                            SupportsAVX512Instructions = false,
                            SupportsAVX512ScaleFactor = false,
                            SupportsAVX512Disable = false,
                            SupportsVFCurve = false,
                            SupportsXMPRead = true,
                            SupportsXMPWrite = true,
                            SupportsOCMBVoltageFloorCommand = true,
                            SupportsGranularRatios = true
                        }
                    }
                }
            }
        };
        
        /// <summary>
        /// Die macro maximum number of physical cores across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxPhysicalCores = 60;
        
        /// <summary>
        /// Die macro maximum number of logical cores across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxLogicalCores = 120;

        /// <summary>
        /// Die macro maximum number of turbo ratio bins across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxTurboRatioBins = 10;

        /// <summary>
        /// Die macro maximum number of memory channels across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxMemoryChannels = 4;
        
        /// <summary>
        /// Die macro maximum number of memory slots across all silicon; used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxMemorySlots = GlobalMaxMemoryChannels * 2; // by definition

        /// <summary>
        /// Die macro maximum number of memory frequency points across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxFrequencyPoints = 2;

        /// <summary>
        /// Die macro maximum number of XMP profiles that can be defined based on the XMP specification; used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxXmpProfiles = 5; //// Not arch or model-specific and defined by specification, should not change

        /// <summary>
        /// Die macro maximum number of memory controllers across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxMemoryControllers = 2;

        /// <summary>
        /// Die macro maximum number of memory channels per controller across all silicon - used to allocate wire structures
        /// </summary>
        public const uint GlobalMaxMemoryChannelsPerController = 2;

        /// <summary>
        /// Die macro maximum number of supported processor groups defined in the WDK - used to allocate wire structures
        /// Number is based on the upper bound of the MAXIMUM_PROCESSOR_GROUPS macro in sdk\inc\w32api.h
        /// Natural number, so no UINT32, but int (32-bit signed)
        /// </summary>
        public const int GlobalMaxProcessorGroups = 2;
        
        /// <summary>
        /// Die macro maximum number of supported processor core / thread pairs
        /// Number is based on the upper bound of the MAXIMUM_PROCESSORS_PER_GROUP macro in sdk\inc\w32api.h
        /// Natural number, so no UINT32, but int (32-bit signed)
        /// </summary>
        public const int GlobalMaxProcessorsPerGroup = 64;
        
        /// <summary>
        /// Defines a strongly typed information format for a processor family and model static info 
        /// </summary>
        public class ProcessorInfoEntry
        {
            /// <summary>
            /// Gets or sets the platform type of this processor.
            /// </summary>
            public PlatformType PlatformType { get; set; }

            /// <summary>
            /// Gets or sets the maximum number of PCores in the processor SKU.
            /// </summary>
            public uint MaxPhysicalPCores { get; set; }

            /// <summary>
            /// Gets or sets the maximum number of ECores in the processor SKU.
            /// </summary>
            public uint MaxPhysicalECores { get; set; }

            /// <summary>
            /// Gets or sets the maximum number of turbo ratio buckets for PCores.
            /// </summary>
            public uint MaxTurboRatioBuckets { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports pcore bucketing].
            /// </summary>
            /// <value><c>true</c> if [supports pcore bucketing]; otherwise, <c>false</c>.</value>
            public bool SupportsPCoreBucketing { get; set; }

            /// <summary>
            /// Gets or sets the PCore bucketing style, if applicable.
            /// </summary>
            public BucketingStyle PCoreBucketingStyle { get; set; }

            /// <summary>
            /// Gets or sets the ECore bucketing style, if applicable.
            /// </summary>
            public BucketingStyle ECoreBucketingStyle { get; set; }

            /// <summary>
            /// Gets or sets a value indicating the number of favored cores supported by the processor.
            /// </summary>
            public uint FavoredCores { get; set; }

            /// <summary>
            /// Gets or sets the number of memory frequency points on the platform.
            /// </summary>
            public uint MemoryFrequencyPointsCount { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports per core ratios].
            /// </summary>
            /// <value><c>true</c> if [supports per core ratios]; otherwise, <c>false</c>.</value>
            public bool SupportsPerCoreRatios { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports per core voltage].
            /// </summary>
            /// <value><c>true</c> if [supports per core voltage]; otherwise, <c>false</c>.</value>
            public bool SupportsPerCoreVoltage { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether this processor supports an external FIVR control
            /// </summary>
            public bool SupportsFIVR { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports per core fused values].
            /// </summary>
            /// <value><c>true</c> if [supports per core fused values]; otherwise, <c>false</c>.</value>
            public bool SupportsPerCoreFusedValues { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports favored core ratio].
            /// </summary>
            /// <value><c>true</c> if [supports favored core ratio]; otherwise, <c>false</c>.</value>
            public bool SupportsFavoredCoreRatio { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports speed optimizer].
            /// </summary>
            /// <value><c>true</c> if [supports speed optimizer]; otherwise, <c>false</c>.</value>
            public bool SupportsSpeedOptimizer { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports fused max core limit].
            /// </summary>
            /// <value><c>true</c> if [supports fused max core limit]; otherwise, <c>false</c>.</value>
            public bool SupportsFusedMaxCoreLimit { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports per point voltage offset].
            /// </summary>
            public bool SupportsPerPointVoltageOffset { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports thermal velocity boost].
            /// </summary>
            public bool SupportsThermalVelocityBoost { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports AVX2 instructions].
            /// </summary>
            public bool SupportsAVX2Instructions { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports AVX2 scale factor].
            /// </summary>
            public bool SupportsAVX2ScaleFactor { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports AVX Disable].
            /// </summary>
            public bool SupportsAVXDisable { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports AVX-512 instructions].
            /// </summary>
            public bool SupportsAVX512Instructions { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports AVX-512 scale factor].
            /// </summary>
            public bool SupportsAVX512ScaleFactor { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports AVX-512 Disable].
            /// </summary>
            public bool SupportsAVX512Disable { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports VF curve].
            /// </summary>
            public bool SupportsVFCurve { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether this instance supports XMPRead
            /// </summary>
            public bool SupportsXMPRead { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether this instance supports XMP Write
            /// </summary>
            public bool SupportsXMPWrite { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [supports OC mailbox voltage floor command].
            /// </summary>
            public bool SupportsOCMBVoltageFloorCommand { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether it supports granular ratio control
            /// </summary>
            public bool SupportsGranularRatios { get; set; }

            /// <summary>
            /// Gets a value indicating whether this instance is server.
            /// </summary>
            /// <value><c>true</c> if this instance is server; otherwise, <c>false</c>.</value>
            public bool IsServer => PlatformType == PlatformType.Server;

            /// <summary>
            /// Gets a value indicating whether this instance is client.
            /// </summary>
            /// <value><c>true</c> if this instance is client; otherwise, <c>false</c>.</value>
            public bool IsClient => PlatformType == PlatformType.Client;
        }
    }
}
