/*
 * Maps numeric monitor IDs to readable names, throttle-source labels and deprecation data, and
 * computes IDs for per-core and per-memory-channel monitors. Fixed IDs are constants. Per-core IDs
 * come from eight 60-entry lists built once by static initializers. The memory-timing IDs form one
 * contiguous block of 24 starting at 0x70000000. The name table is filled lazily on the first call
 * to MonitorIdToMonitorName, which MonitorIdToString also goes through, and it is built from those
 * same constants and lists, so names and IDs stay in step. Deprecation data is likewise loaded on
 * first use through DeprecationHelpers and then cached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace BravaRex.Common
{
    public static class MonitorIdHelper
    {
        /// <summary>
        /// The declared order gives each timing its offset inside a channel's block, from tCL at 0
        /// to CommandRate at 5. The member count sets the block size, so inserting or reordering
        /// members shifts every memory-timing ID and name.
        /// </summary>
        public enum RealTimeMemoryMonitors
        {
            tCL,
            tRP,
            tRCD,
            tRAS,
            tRFC,
            CommandRate
        }

        /// <summary>
        /// CPU Utilization is not supported in the XTU SDK 3.0
        /// </summary>
        [Obsolete("CPU Utilization is not supported feature on Intel platforms", true)]
        public const uint CpuUtilization = 0;

        /// <summary>
        /// CPU Thread Utilization is not supported in the XTU SDK 3.0
        /// </summary>
        [Obsolete("CPU Thread Utilization is not supported on Intel platforms", true)]
        public const uint PerThreadCpuUtilization = 1;

        /// <summary>
        /// Memory Utilization is not supported in the XTU SDK 3.0
        /// </summary>
        [Obsolete("Memory Utilization is not supported on Intel platforms", true)]
        public const uint MemoryUtilization = 2;

        /// <summary>
        /// IDs 0, 1 and 2 above are marked Obsolete with error set to true, so code that names them
        /// fails to compile, but their values stay taken. ID 3 is also the key the throttle table
        /// labels "Thermal".
        /// </summary>
        public const uint CpuThrottlePercent = 3;

        public const uint ActiveCoreCount = 4;

        public const uint GraphicsFrequency = 6;

        /// <summary>
        /// IDs 15 through 23 sit in the gap between the two ranges of per-core temperature IDs, so
        /// these constants do not collide with them.
        /// </summary>
        public const uint ReferenceClockFrequency = 15;

        /// <summary>
        /// Config TDP Ratio is not supported in the XTU SDK 3.0
        /// </summary>
        [Obsolete("Config TDP Ratio is no longer a supported feature on Intel platforms", true)]
        public const uint ConfigTdpRatio = 16;

        public const uint MemorySpeed = 17;

        /// <summary>
        /// Turbo Boost Short Power Max is not supported in the XTU SDK on Intel platforms
        /// </summary>
        [Obsolete("Turbo Boost Short Power Max is not supported on Intel platforms", true)]
        public const uint ActiveShortPackageTdp = 18;

        /// <summary>
        /// Turbo Boost Power Max is not supported in the XTU SDK on Intel platforms
        /// </summary>
        [Obsolete("Turbo Boost Power Max is not supported on Intel platforms", true)]
        public const uint ActiveExtendedPackageTdp = 19;

        /// <summary>
        /// Uncore Frequency (MHz)
        /// </summary>
        public const uint UncoreFrequency = 20;

        /// <summary>
        /// eDRAM Frequency (MHz)
        /// </summary>
        [Obsolete("EDRAM is no longer a supported feature on Intel platforms", true)]
        public const uint EDRAMFrequency = 21;

        public const uint PowerThrottlePercent = 22;
        public const uint CurrentThrottlePercent = 23;
        /// <summary>
        /// LoadNames gives PackageEnergy, IACoreEnergy and GfxEnergy names ending in "TDP" rather
        /// than "Energy".
        /// </summary>
        public const uint PackageEnergy = 1000;
        public const uint IACoreEnergy = 1001;
        public const uint GfxEnergy = 1002;
        public const uint ExternalVRThrottlePercent = 1003;
        public const uint GraphicsMediaFrequency = 1004;
        public const uint PMAXThrottlePercent = 1005;
        public const uint VrTdcClipping = 1006;
        public const uint GlobalCpuUtilization = 1008;
        public const uint GlobalMemoryUtilization = 1009;
        public const uint MaxPcoreFrequency = 1010;
        public const uint MaxEcoreFrequency = 1011;
        public const uint SoCReferenceClockFrequency = 1012;
        public const uint GraphicsCurrentLimitThrottling = 1013;
        /// <summary>
        /// ANDing an ID with this mask keeps only its top byte, e.g. 0xa1000001 &amp; 0xff000000 =
        /// 0xa1000000, the temperature base. OtherMonitorsBase shares the top byte 0xa1, while
        /// VoltageMonitorBase has 0xa0.
        /// </summary>
        public const uint MonitorTypeMask = 0xff000000;
        public const uint TemperatureMonitorBase = 0xa1000000;
        /// <summary>
        /// Equals TemperatureMonitorBase + 1.
        /// </summary>
        public const uint CpuCoreTemperature = 0xa1000001;
        public const uint VoltageMonitorBase = 0xa0010000;
        /// <summary>
        /// CpuVoltage is VoltageMonitorBase + 9, and SAVoltage is VoltageMonitorBase + 0x10.
        /// </summary>
        public const uint CpuVoltage = 0xa0010009;
        public const uint SAVoltage = 0xa0010010;
        public const uint OtherMonitorsBase = 0xa1ff0000;
        /// <summary>
        /// GraphicsVoltage and GraphicsTemperature are OtherMonitorsBase plus 0x0C and 0x0D.
        /// </summary>
        public const uint GraphicsVoltage = 0xa1ff000C;
        public const uint GraphicsTemperature = 0xa1ff000D;
        private const uint NewCpuMonitorsBase = 0xa2000000; // This is in anticipation of potentially new CPU monitors so no collision
        /// <summary>
        /// These evaluate to 0xa2000001 and 0xa2000002.
        /// </summary>
        public const uint ActivePerformanceCoreCount = NewCpuMonitorsBase + 1;
        public const uint ActiveEfficientCoreCount = NewCpuMonitorsBase + 2;
        public const uint RealTimeMemoryMonitorsBase = 0x70000000; // This is the first GUID for Mc0Ch0 tCL and will go contiguously until we fill MaxChannel * MaxController * MaxMonitors GUIDs

        /// <summary>
        /// Each list is indexed by core number, so entry i is the ID for core i. The lists are
        /// built as List&lt;uint&gt; but exposed through IReadOnlyList&lt;uint&gt;.
        /// </summary>
        public static IReadOnlyList<uint> CoreTemperature
        {
            get { return _CoreTemperature; }
        }

        public static IReadOnlyList<uint> CoreFrequency
        {
            get { return _CoreFrequency; }
        }

        public static IReadOnlyList<uint> CoreVoltage
        {
            get { return _CoreVoltage; }
        }

        public static IReadOnlyList<uint> CoreUtilization
        {
            get { return _CoreUtilization; }
        }

        public static IReadOnlyList<uint> ECoreTemperature
        {
            get { return _ECoreTemperature; }
        }

        public static IReadOnlyList<uint> ECoreFrequency
        {
            get { return _ECoreFrequency; }
        }

        public static IReadOnlyList<uint> ECoreVoltage
        {
            get { return _ECoreVoltage; }
        }

        public static IReadOnlyList<uint> ECoreUtilization
        {
            get { return _ECoreUtilization; }
        }

        /// <summary>
        /// Range(7, 8) yields 7..14 and Range(24, 52) yields 24..75, which is 60 IDs in all. It
        /// skips 15..23, which hold ReferenceClockFrequency through CurrentThrottlePercent, so core
        /// 7 maps to ID 14 and core 8 to ID 24.
        /// </summary>
        private static IReadOnlyList<uint> _CoreTemperature = Enumerable.Range(7, 8).Concat(Enumerable.Range(24, 52)).Select(i => (uint)i).ToList();
        /// <summary>
        /// Each of these lists holds 60 consecutive IDs from its start value, e.g. core 5 frequency
        /// is 2005 and efficient core 5 voltage is 14005. LoadNames reads indexes 0 to 59 in all
        /// eight lists, so none may be shorter.
        /// </summary>
        private static IReadOnlyList<uint> _CoreFrequency = Enumerable.Range(2000, 60).Select(i => (uint)i).ToList();
        private static IReadOnlyList<uint> _CoreVoltage = Enumerable.Range(3000, 60).Select(i => (uint)i).ToList();
        private static IReadOnlyList<uint> _CoreUtilization = Enumerable.Range(4000, 60).Select(i => (uint)i).ToList();
        private static IReadOnlyList<uint> _ECoreTemperature = Enumerable.Range(12000, 60).Select(i => (uint)i).ToList();
        private static IReadOnlyList<uint> _ECoreFrequency = Enumerable.Range(13000, 60).Select(i => (uint)i).ToList();
        private static IReadOnlyList<uint> _ECoreVoltage = Enumerable.Range(14000, 60).Select(i => (uint)i).ToList();
        private static IReadOnlyList<uint> _ECoreUtilization = Enumerable.Range(15000, 60).Select(i => (uint)i).ToList();

        /// <summary>
        /// Counts the enum's names, six here. Static fields initialize in textual order, so this
        /// line must stay above MaxMemoryMonitors and _MemoryTimingMonitors; otherwise they would
        /// read 0 and the list would be empty.
        /// </summary>
        public static int RealTimeMemoryMonitorsCount = Enum.GetNames(typeof(RealTimeMemoryMonitors)).Count();
        /// <summary>
        /// Two controllers times two channels, matching the layout GetRealTimeMemoryMonitorId uses,
        /// times six timings gives 24.
        /// </summary>
        private static int MaxMemoryMonitors = 4 * RealTimeMemoryMonitorsCount;
        /// <summary>
        /// 0x70000000 cast to int is 1879048192, below int.MaxValue, so the range runs
        /// 0x70000000..0x70000017 without overflow. Index i in this list equals the offset
        /// GetRealTimeMemoryMonitorId computes.
        /// </summary>
        private static IReadOnlyList<uint> _MemoryTimingMonitors = Enumerable.Range((int)RealTimeMemoryMonitorsBase, MaxMemoryMonitors).Select(i => (uint)i).ToList();
        public static IReadOnlyList<uint> MemoryTimingMonitors
        {
            get { return _MemoryTimingMonitors; }
        }

        // Returns the ID in the contiguous set of memory timing monitors, ordered by controller, then channel, then monitor.
        public static uint GetRealTimeMemoryMonitorId(RealTimeMemoryMonitors valueType, int channel, int controller)
        {
            // Only the upper bound is checked here. Channel values 0 and 1 pass this check, the two
            // channels a controller has in the block, and controller is not checked at all.
            if (channel >= 2)
            {
                throw new IndexOutOfRangeException(string.Format("Channel {0} requested, but XTU SDK only supports up to channel {1}. Remember, channels are 0-indexed.", channel, 1));
            }
            // Each controller spans two channel blocks of RealTimeMemoryMonitorsCount IDs. For
            // controller 1, channel 1, tRAS: (2*1 + 1) * 6 + 3 = 21, giving 0x70000015, the ID
            // LoadNames names "Mc1Ch1 tRAS". A controller above 1 gives an ID past the end of
            // MemoryTimingMonitors, which has no name.
            return RealTimeMemoryMonitorsBase + ((uint)((2 * controller + channel) * RealTimeMemoryMonitorsCount + (int)valueType));
        }

        // dictionary of monitors which cause throttling
        // If you extended the throttle monitor set below, please also extend this method
        public static string GetThrottleMonitorName(uint id)
        {
            // Any ID not in throttleMonitors returns "Unknown", even if monitorNames has a name
            // for it. For example, ID 3 gives "Thermal" and ID 6 gives "Unknown".
            string monitorName = "Unknown";
            if (throttleMonitors.ContainsKey(id))
            {
                monitorName = throttleMonitors[id];
            }

            return monitorName;
        }

        /// <summary>
        /// The dictionary is public and mutable, so entries added at runtime are seen by
        /// GetThrottleMonitorName. Keys in this initializer must be distinct, because Add throws on
        /// a duplicate during type initialization.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static Dictionary<uint, string> throttleMonitors = new Dictionary<uint, string>()
            {
                { PowerThrottlePercent, "Power" },
                { CurrentThrottlePercent, "Current" },
                { GraphicsCurrentLimitThrottling, "Graphics Current" },
                { ExternalVRThrottlePercent, "ExternalVR" },
                { PMAXThrottlePercent, "PMAX" },
                { CpuThrottlePercent, "Thermal" },
                { VrTdcClipping, "Voltage Regulator" }
            };

        /// <summary>
        /// Filled only by LoadNames through Name, and empty until the first name lookup.
        /// </summary>
        private static Dictionary<uint, string> monitorNames = new Dictionary<uint, string>();
        private static bool loaded = false;

        public static string MonitorIdToMonitorName(uint monitorId)
        {
            // Fills the table before the lookup. After the first call, LoadNames returns at once.
            LoadNames();
            string monitorName = "Unknown";
            if (monitorNames.ContainsKey(monitorId))
            {
                monitorName = monitorNames[monitorId];
            }

            return monitorName;
        }

        public static string MonitorIdToString(uint monitorId)
        {
            // X8 pads to eight uppercase hex digits, so ID 3 becomes "[0x00000003|CPU Throttle
            // Percent]" and an unnamed ID ends in "|Unknown]".
            return string.Format("[0x{0:X8}|{1}]", monitorId, MonitorIdToMonitorName(monitorId));
        }

        private static void Name(uint value, string name)
        {
            // Uses indexer assignment, so naming an ID twice keeps the last name instead of
            // throwing.
            monitorNames[value] = name;
        }

        public static T GetStaticPropertyByName<T>(string name)
        {
            // Only public static properties are searched, so fields such as throttleMonitors or
            // RealTimeMemoryMonitorsCount cannot be fetched this way.
            var staticProperties = typeof(MonitorIdHelper).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            // The property type must equal T exactly.
            // GetStaticPropertyByName<IReadOnlyList<uint>>("CoreFrequency") returns that list, but
            // asking for IEnumerable<uint> with the same name matches nothing.
            var props = staticProperties.Where(x => x.PropertyType == typeof(T) && x.Name == name);
            if (props.Count() == 1)
            {
                return (T)props.First().GetValue(null);
            }

            // Reached when no property matches, whether the name is unknown or the type differs.
            throw new ArgumentException("Could not find a property with the name " + name, "name");
        }

        private static Dictionary<uint, DeprecationInfo> __deprecationStatus = null;
        private static Dictionary<uint, DeprecationInfo> DeprecationStatus
        {
            get
            {
                // Loaded by DeprecationHelpers from this type on first access and reused on every
                // later call.
                if (__deprecationStatus == null)
                {
                    __deprecationStatus = DeprecationHelpers.LoadDeprecationStatus(typeof(MonitorIdHelper));
                }
                return __deprecationStatus;
            }
        }

        /// <summary>
        /// One shared instance, with Type None and an empty message, stands for "no deprecation
        /// entry".
        /// </summary>
        private static DeprecationInfo NO_INFO = new DeprecationInfo()
        {
            Type = DeprecationType.None,
            Message = ""
        };

        public static DeprecationInfo GetDeprecationStatus(uint monitorId)
        {

            DeprecationInfo deprecationInfo;
            if (DeprecationStatus.TryGetValue(monitorId, out deprecationInfo))
            {
                return deprecationInfo;
            }
            else
            {
                // Every ID without an entry gets this same object, so callers of different IDs
                // receive the same reference.
                return NO_INFO;
            }
        }

        private static void LoadNames()
        {
            if (loaded)
            {
                return;
            }

            // The flag is set before any name is added, so only the first call ever fills the
            // table.
            loaded = true;

            Name(CpuThrottlePercent, "CPU Throttle Percent");
            Name(PowerThrottlePercent, "Power Throttle Percent");
            Name(CurrentThrottlePercent, "Current Throttle Percent");
            Name(GraphicsCurrentLimitThrottling, "Graphics Current Throttle");
            Name(ActiveCoreCount, "Active Core Count");
            Name(ActivePerformanceCoreCount, "Active Performance Core Count");
            Name(ActiveEfficientCoreCount, "Active Efficient Core Count");
            Name(ExternalVRThrottlePercent, "External VR Throttle Percent");
            Name(PMAXThrottlePercent, "PMAX Throttle Percent");
            Name(GraphicsFrequency, "Graphics Frequency");
            Name(GraphicsMediaFrequency, "Processor Graphics Media");
            Name(ReferenceClockFrequency, "Reference Clock Frequency");
            Name(SoCReferenceClockFrequency, "SoC Reference Clock Frequency");
            Name(MemorySpeed, "Memory Speed");
            Name(UncoreFrequency, "Uncore Frequency");
            Name(MaxPcoreFrequency, "Max Performance Core Frequency");
            Name(MaxEcoreFrequency, "Max Efficient Core Frequency");

            // One index drives all eight lists, so performance core i and efficient core i are
            // named together. For example, index 8 names ID 24 "CPU Core 8 Temperature".
            for (int i = 0; i < 60; i++)
            {
                // performance cores
                Name(CoreTemperature[i], String.Format("CPU Core {0} Temperature", i));
                Name(CoreFrequency[i], String.Format("CPU Core {0} Frequency", i));
                Name(CoreVoltage[i], String.Format("CPU Core {0} Voltage", i));
                Name(CoreUtilization[i], String.Format("CPU Core {0} Utilization", i));
                
                // efficient cores
                Name(ECoreTemperature[i], String.Format("CPU Efficient Core {0} Temperature", i));
                Name(ECoreFrequency[i], String.Format("CPU Efficient Core {0} Frequency", i));
                Name(ECoreVoltage[i], String.Format("CPU Efficient Core {0} Voltage", i));
                Name(ECoreUtilization[i], String.Format("CPU Efficient Core {0} Utilization", i));
            }

            Name(CpuCoreTemperature, "CPU Core Temperature");
            Name(GraphicsTemperature, "Graphics Temperature");
            Name(CpuVoltage, "CPU Voltage");
            Name(SAVoltage, "System Agent Voltage");
            Name(GraphicsVoltage, "Graphics Voltage");
            Name(VrTdcClipping, "VR TDC Clipping");
            Name(PackageEnergy, "Package TDP");
            Name(IACoreEnergy, "Core TDP");
            Name(GfxEnergy, "Graphics TDP");

            // Memory monitors
            int controller = 0;
            // controller and channel follow the same order GetRealTimeMemoryMonitorId uses:
            // controller outer, channel inner.
            int channel = 0;
            for (int i = 0; i < MaxMemoryMonitors; i++)
            {
                // Every sixth index after 0 starts a new channel block. When channel reaches 2 it
                // wraps to 0 and controller advances, so i = 6, 12 and 18 start Mc0Ch1, Mc1Ch0 and
                // Mc1Ch1.
                if (((i % RealTimeMemoryMonitorsCount) == 0) && (i != 0))
                {
                    channel++;
                    if (channel >= 2)
                    {
                        channel = 0;
                        controller++;
                    }
                }


                // i % RealTimeMemoryMonitorsCount is the enum's underlying value, so this yields
                // the member name; for example, i = 21 gives 3, which is "tRAS".
                string valueType = Enum.GetName(typeof(RealTimeMemoryMonitors), i % RealTimeMemoryMonitorsCount);
                Name(MemoryTimingMonitors[i], String.Format("Mc{0}Ch{1} {2}", controller, channel, valueType));
            }
        }
    }
}
