/*
 * Tests of the id helpers: ControlIdHelper names, string forms, XMP and memory-point id encoding,
 * range checks and deprecation; MonitorIdHelper names and real-time memory monitor ids; and
 * MailboxFieldId per-point ids. Most expected values are fixed numbers, so a change to an id
 * layout fails an equality check, not just a round trip.
 */
using System;
using BravaRex.Common;
using Xunit;
using RTM = BravaRex.Common.ControlIdHelper.RealTimeMemoryControls;
using Xmp = BravaRex.Common.ControlIdHelper.XmpControls;

namespace BravaRex.Tests
{
    public class ControlIdHelperTests
    {
        [Fact]
        public void IdToNameAndBack()
        {
            Assert.Equal("TurboModeEnable", ControlIdHelper.ControlIdToControlName(ControlIdHelper.TurboModeEnable));
            // The string form is the id as eight hex digits, a bar and the name, so 26 shows
            // TurboModeEnable and an id with no name shows Unknown.
            Assert.Equal("[0x0000001A|TurboModeEnable]", ControlIdHelper.ControlIdToString(26));
            Assert.Equal("[0x000F423F|Unknown]", ControlIdHelper.ControlIdToString(999999));

            // A name in lower case with spaces resolves, here to the core 3 entry of
            // ProcessorCoreRatioLimit.
            Assert.True(ControlIdHelper.TryControlNameToId("processor core 3 ratio limit", out uint id));
            Assert.Equal(ControlIdHelper.ProcessorCoreRatioLimit[3], id);
            Assert.False(ControlIdHelper.TryControlNameToId("No Such Control", out id));
            // A failed lookup leaves the out value at 0.
            Assert.Equal(0u, id);
        }

        [Fact]
        public void XmpAndMemoryPointIds_AreEncodedAndParsedBack()
        {
            // Slot 2 with profile index 1 of tCL must encode to exactly 102105 and parse back into
            // the same three parts.
            uint xmpId = ControlIdHelper.GetXmpControlId(Xmp.tCL, 2, 1);
            ControlIdHelper.ParseXmpControlId(xmpId, out uint slot, out uint profile, out Xmp control);

            Assert.Equal(102105u, xmpId);
            Assert.Equal((2u, 1u, Xmp.tCL), (slot, profile, control));
            // The name counts the profile from one but the slot as given: profile index 1 becomes
            // Profile2, while slot 2 stays Slot2.
            Assert.Equal("Slot2Profile2-tCL", ControlIdHelper.ControlIdToControlName(xmpId));

            // Point 2 of RAS encodes to 35203, which lies inside the memory-point timing range
            // probed below.
            uint pointId = ControlIdHelper.GetRTMemoryPointTimingControlId(RTM.RAS, 2);
            ControlIdHelper.ParseMemoryPointTimingControlId(pointId, out RTM timing, out uint point);

            Assert.Equal(35203u, pointId);
            Assert.Equal((RTM.RAS, 2u), (timing, point));
            Assert.Equal("Point2RAS", ControlIdHelper.ControlIdToControlName(pointId));
            // GetRTMControlName gives only the timing part, without the Point2 prefix that
            // ControlIdToControlName adds.
            Assert.Equal("RAS", ControlIdHelper.GetRTMControlName(pointId));
            // Points are one-based, so 0 is rejected, and 5 is rejected too.
            Assert.Throws<ArgumentException>(() => ControlIdHelper.GetRTMemoryPointTimingControlId(RTM.RAS, 0));
            Assert.Throws<ArgumentException>(() => ControlIdHelper.GetRTMemoryPointTimingControlId(RTM.RAS, 5));
        }

        [Fact]
        public void Classifications_HoldInsideTheirRangesAndNotJustOutside()
        {
            // Each range is probed at both ends and one step outside each, so an off-by-one in a
            // bound fails here.
            Assert.True(ControlIdHelper.IsXmpControl(100000));
            Assert.True(ControlIdHelper.IsXmpControl(107999));
            Assert.False(ControlIdHelper.IsXmpControl(99999));
            Assert.False(ControlIdHelper.IsXmpControl(108000));

            Assert.True(ControlIdHelper.IsMemoryPointTimingControl(35000));
            Assert.True(ControlIdHelper.IsMemoryPointTimingControl(35799));
            Assert.False(ControlIdHelper.IsMemoryPointTimingControl(34999));
            Assert.False(ControlIdHelper.IsMemoryPointTimingControl(35800));

            // This check takes the id as a string, and text that is not a number gives false
            // instead of an exception.
            Assert.True(ControlIdHelper.IsMemoryPointFrequencyControl("32903"));
            Assert.False(ControlIdHelper.IsMemoryPointFrequencyControl("32904"));
            Assert.False(ControlIdHelper.IsMemoryPointFrequencyControl("not a number"));

            // Ratio-offset ids are 307 to 362 plus the single id 24031, and the temperature range
            // starts right after, at 363, running to 418.
            Assert.True(ControlIdHelper.IsTvbRatioOffsetControl(307));
            Assert.True(ControlIdHelper.IsTvbRatioOffsetControl(362));
            Assert.True(ControlIdHelper.IsTvbRatioOffsetControl(24031));
            Assert.False(ControlIdHelper.IsTvbRatioOffsetControl(306));
            Assert.False(ControlIdHelper.IsTvbRatioOffsetControl(363));
            Assert.False(ControlIdHelper.IsTvbRatioOffsetControl(24032));
            Assert.True(ControlIdHelper.IsTvbTemperatureControl(363));
            Assert.True(ControlIdHelper.IsTvbTemperatureControl(418));
            Assert.False(ControlIdHelper.IsTvbTemperatureControl(362));
            Assert.False(ControlIdHelper.IsTvbTemperatureControl(419));
            Assert.True(ControlIdHelper.IsTvbControl(24031));
            Assert.False(ControlIdHelper.IsTvbControl(24032));

            // Per-CCP lookups return a core index and its architecture: 9058 and 21005 give
            // P-cores 2 and 33, 30005 gives E-core 5, and the ratio-offset id 307 is not per-CCP.
            Assert.True(ControlIdHelper.TryGetPerCCPTvbControlInformation(9058, out int core, out CoreArchitecture arch));
            Assert.Equal((2, CoreArchitecture.PCore), (core, arch));
            // Tuple elements are evaluated left to right, so core and arch are read after the call
            // has written them.
            Assert.Equal((true, 33, CoreArchitecture.PCore), (ControlIdHelper.TryGetPerCCPTvbControlInformation(21005, out core, out arch), core, arch));
            Assert.True(ControlIdHelper.TryGetPerCCPTvbControlInformation(30005, out core, out arch));
            Assert.Equal((5, CoreArchitecture.ECore), (core, arch));
            Assert.False(ControlIdHelper.TryGetPerCCPTvbControlInformation(307, out core, out arch));

            Assert.True(ControlIdHelper.IsPerCoreRatioControl(116));
            Assert.True(ControlIdHelper.IsPerCoreRatioControl(1035));
            Assert.False(ControlIdHelper.IsPerCoreRatioControl(115));
            Assert.False(ControlIdHelper.IsPerCoreRatioControl(1036));
            Assert.True(ControlIdHelper.IsActiveCoreRatioControl(4559));
            Assert.False(ControlIdHelper.IsActiveCoreRatioControl(4560));
            // WriteOperationStartIndicator is a broadcast control but ProgramSignalControlBase is
            // not, and RingVoltageOverride is a solo voltage override while core 0's override is
            // not.
            Assert.True(ControlIdHelper.IsBroadcastControl(ControlIdHelper.WriteOperationStartIndicator));
            Assert.False(ControlIdHelper.IsBroadcastControl(ControlIdHelper.ProgramSignalControlBase));
            Assert.True(ControlIdHelper.IsSoloVoltageOverrideControl(ControlIdHelper.RingVoltageOverride));
            Assert.False(ControlIdHelper.IsSoloVoltageOverrideControl(ControlIdHelper.ProcessorCoreVoltageOverride[0]));
        }

        [Fact]
        public void DeprecationStatus_ComesFromObsoleteIds()
        {
            // 2 is CpuVoltageOverride (a warning), 69 ReferenceClockRatio and 192 the first of
            // RTMemoryBroadcastControls (errors).
            DeprecationInfo warning = ControlIdHelper.GetDeprecationStatus(2);
            Assert.Equal(DeprecationType.Warning, warning.Type);
            // The test fixes only the opening of the message.
            Assert.StartsWith("CpuVoltageOverride will be removed", warning.Message);
            Assert.Equal(DeprecationType.Error, ControlIdHelper.GetDeprecationStatus(69).Type);
            Assert.Equal(DeprecationType.Error, ControlIdHelper.GetDeprecationStatus(192).Type);
            Assert.Equal(DeprecationType.None, ControlIdHelper.GetDeprecationStatus(ControlIdHelper.TurboModeEnable).Type);
        }
    }

    public class MonitorIdHelperTests
    {
        [Fact]
        public void NamesAndStrings()
        {
            // Monitor strings use the same hex-and-name form as control strings.
            Assert.Equal("[0x00000003|CPU Throttle Percent]", MonitorIdHelper.MonitorIdToString(MonitorIdHelper.CpuThrottlePercent));
            Assert.Equal("CPU Efficient Core 59 Utilization", MonitorIdHelper.MonitorIdToMonitorName(MonitorIdHelper.ECoreUtilization[59]));
            Assert.Equal("Unknown", MonitorIdHelper.MonitorIdToMonitorName(5));
            Assert.Equal("Thermal", MonitorIdHelper.GetThrottleMonitorName(MonitorIdHelper.CpuThrottlePercent));
            Assert.Equal("Unknown", MonitorIdHelper.GetThrottleMonitorName(MonitorIdHelper.GraphicsFrequency));
        }

        [Fact]
        public void RealTimeMemoryMonitorIds_FollowControllerThenChannel()
        {
            // Arguments 0 and 1 come out as Mc1Ch0, so the name shows the third argument as the
            // controller and the second as the channel.
            uint tRas = MonitorIdHelper.GetRealTimeMemoryMonitorId(MonitorIdHelper.RealTimeMemoryMonitors.tRAS, 0, 1);
            uint tCl = MonitorIdHelper.GetRealTimeMemoryMonitorId(MonitorIdHelper.RealTimeMemoryMonitors.tCL, 1, 1);

            Assert.Equal(0x7000000Fu, tRas);
            Assert.Equal("Mc1Ch0 tRAS", MonitorIdHelper.MonitorIdToMonitorName(tRas));
            Assert.Equal("Mc1Ch1 tCL", MonitorIdHelper.MonitorIdToMonitorName(tCl));
            // A second argument of 2 is out of range and surfaces as IndexOutOfRangeException, not
            // ArgumentException.
            Assert.Throws<IndexOutOfRangeException>(() => MonitorIdHelper.GetRealTimeMemoryMonitorId(MonitorIdHelper.RealTimeMemoryMonitors.tCL, 2, 0));
        }

        [Fact]
        public void DeprecatedMonitor_HasItsStatus()
        {
            // 21 is EDRAMFrequency, marked obsolete as an error.
            DeprecationInfo info = MonitorIdHelper.GetDeprecationStatus(21);

            Assert.Equal(DeprecationType.Error, info.Type);
            Assert.StartsWith("EDRAM is no longer a supported feature", info.Message);
            Assert.Equal(DeprecationType.None, MonitorIdHelper.GetDeprecationStatus(MonitorIdHelper.MemorySpeed).Type);
        }
    }

    public class MailboxFieldIdTests
    {
        [Fact]
        public void RealTimeMemoryPointControls()
        {
            // The member count of RTM is the size of one point's block of mailbox ids in the
            // expected value below.
            int controls = Enum.GetValues(typeof(RTM)).Length;

            // Point 1 of REFI maps to RTMemoryPointBase itself.
            Assert.Equal(MailboxFieldId.RTMemoryPointBase, MailboxFieldId.GetRTMemoryPointControl(RTM.REFI, 1));
            // The last point is expected three whole blocks past the base, offset by the control's
            // enum value.
            Assert.Equal(MailboxFieldId.RTMemoryPointBase + (uint)(controls * 3) + (uint)RTM.WRPRE, MailboxFieldId.GetRTMemoryPointControl(RTM.WRPRE, ControlIdHelper.MaxNumRealTimeMemoryPoints));
            Assert.Throws<ArgumentException>(() => MailboxFieldId.GetRTMemoryPointControl(RTM.REFI, 0));
            Assert.Throws<ArgumentException>(() => MailboxFieldId.GetRTMemoryPointControl(RTM.REFI, ControlIdHelper.MaxNumRealTimeMemoryPoints + 1));
        }

        [Fact]
        public void AllIds_HoldsThePerPointIdsWithoutRepeats()
        {
            var ids = new System.Collections.Generic.List<uint>(MailboxFieldId.AllIds);

            // The list and a set built from the same ids have equal counts, which shows that no id
            // repeats.
            Assert.Equal(ids.Count, new System.Collections.Generic.HashSet<uint>(ids).Count);
            Assert.Contains(MailboxFieldId.GetRTMemoryPointControl(RTM.REFI, 1), ids);
            Assert.Contains(MailboxFieldId.GetRTMemoryPointControl(RTM.WRPRE, ControlIdHelper.MaxNumRealTimeMemoryPoints), ids);
            Assert.Contains(MailboxFieldId.NguRatio, ids);
            Assert.Contains(MailboxFieldId.ProcessorCoreRatioLimit[59], ids);
        }
    }
}
