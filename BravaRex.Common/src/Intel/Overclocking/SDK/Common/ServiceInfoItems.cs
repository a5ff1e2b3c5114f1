/*
 * Holds the string keys under which service information items are named, such as CPU core counts,
 * processor identity, feature and enablement states, watchdog status, and version strings for the
 * service, client, IPF and drivers. Every member is a const string, so its value is compiled into
 * each referencing assembly, and changing a value means rebuilding those assemblies too.
 */
namespace Intel.Overclocking.SDK.Common
{
    public static class ServiceInfoItems
    {
        public const string IsEngineeringSample = "IsEngineeringSample";

        /// <summary>
        /// Property name for whether the chip supports higher multiplies than the factory ratio limits.
        /// No emphasis is put here on unlocked representing the absence of core ratio limits via fused ratio limits.
        /// Any existing restrictions will be encoded elsewhere in the system as ratio limits or voltage control limits.
        /// </summary>
        public const string IsUnlockedPart = "IsUnlockedPart";
        /// <summary>
        /// Physical P-core and E-core counts have separate keys, while NumLogicalCpuCores holds the
        /// logical count.
        /// </summary>
        public const string NumPhysicalCpuPCores = "NumPhysicalCpuPCores";
        public const string NumPhysicalCpuECores = "NumPhysicalCpuECores";
        public const string IsIsoSupported = "IsIsoSupported";
        public const string IsIsoSupportedExtreme = "IsIsoSupportedExtreme";
        public const string IsIsoSupportedAiOptimizer = "IsIsoSupportedAiOptimizer";
        /// <summary>
        /// Fused core ratio offset has a separate key for the Extreme variant, as ISO support does
        /// above.
        /// </summary>
        public const string FusedCoreRatioOffset = "FusedCoreRatioOffset";
        public const string FusedCoreRatioOffsetExtreme = "FusedCoreRatioOffsetExtreme";
        public const string IsOptimizedProcessor = "IsOptimizedProcessor";
        public const string NumLogicalCpuCores = "NumLogicalCpuCores";
        public const string NumMemoryChannels = "NumMemoryChannels";
        public const string NumFrequencyPoints = "NumFrequencyPoints";
        public const string ProcessorFamily = "ProcessorFamily";
        public const string ProcessorModel = "ProcessorModel";
        public const string NumAllowedOCTurboBins = "NumAllowedOCTurboBins";
        public const string WatchdogPresent = "WatchdogPresent";
        public const string WatchdogRunning = "WatchdogRunning";
        public const string WatchdogFailed = "WatchdogFailed";
        public const string TurboOverclockable = "TurboOverclockable";
        public const string IsIntegratedGraphicsPresent = "IsIntegratedGraphicsPresent";

        public const string FeatureFlags = "FeatureFlags";
        public const string InstructionSets = "InstructionSets";
        public const string BrandString = "BrandString";
        public const string MicrocodeUpdate = "MicrocodeUpdate";
        public const string ServiceSessionId = "ServiceSessionId";
        /// <summary>
        /// ServiceVersion, ServiceInterfaceLevel and ClientVersion are separate keys for the
        /// service and client sides.
        /// </summary>
        public const string ServiceVersion = "ServiceVersion";
        public const string ServiceInterfaceLevel = "ServiceInterfaceLevel";
        public const string ClientVersion = "ClientVersion";

        /// <summary>
        /// Installed and minimum supported IPF versions sit under two separate keys.
        /// </summary>
        public const string InstalledIpfVersion = "InstalledIpfVersion";
        public const string MinSupportedIpfVersion = "MinSupportedIpfVersion";

        public const string ProviderVersion = "ProviderVersion";
        public const string WdtDriverVersion = "WdtDriverVersion";

        /// <summary>
        /// These four keys differ from their member names, so code matching on the raw string must
        /// use the value, for example ProcessorIsHybrid rather than IsHybridArchitecture; every
        /// other key equals its member name.
        /// </summary>
        public const string IsHybridArchitecture = "ProcessorIsHybrid";
        public const string IsAVXDisabled = "AVXIsDisabled";
        public const string IsAVX512Disabled = "AVX512IsDisabled";
        public const string IsUnderVoltProtectionEnabled = "UnderVoltProtectionIsEnabled";

        public const string SystemCompatibilityFlags = "SystemCompatibilityFlags";

        /// <summary>
        /// Enablement states for EIST, Turbo, overclocking and the per-domain OC switches each have
        /// their own key.
        /// </summary>
        public const string EistIsEnabled = "EistIsEnabled";
        public const string TurboIsEnabled = "TurboIsEnabled";
        public const string OverclockingIsEnabled = "OverclockingIsEnabled";
        public const string ProcessorGfxOCEnabled = "ProcessorGfxOCEnabled";
        public const string ProcessorIACoreOCEnabled = "ProcessorIACoreOCEnabled";
        public const string ProcessorClrOCEnabled = "ProcessorClrOCEnabled";
        public const string FavoredCoreSupported = "FavoredCoreSupported";
        public const string HwpEnabled = "HwpEnabled";
        public const string FIVRSupported = "FIVRSupported";
        /// <summary>
        /// This key names serialized SPD data, and SerializedPlatformCores below does the same for
        /// platform cores.
        /// </summary>
        public const string SerializedSpd = "SerializedSpd";
        public const string IsClient = "IsClient";
        public const string MaxMemoryFrequencyPoints = "MaxMemoryFrequencyPoints";
        public const string MaxMemoryChannels = "MaxMemoryChannels";
        public const string IsVFCurveSupported = "IsVFCurveSupported";

        public const string SerializedPlatformCores = "SerializedPlatformCores";
    }
}
