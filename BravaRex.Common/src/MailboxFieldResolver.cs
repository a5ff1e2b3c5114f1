/*
 * Builds, when the object is constructed, a table of mailbox field descriptions. Each entry gives
 * the read and write command, the Param1 and Param2 selectors, the bit offset and length inside
 * the command's data word, an optional value format, and the families, models or platforms that
 * may use it. The constructor stores the processor family, its ProcessorInfo entry and the
 * platform cores, then calls InitializeMailboxFields. That method first fills the real-time memory
 * map through GetMemoryControlParameters. It then appends fixed domain entries, per-core groups
 * for 60 core indices, client-only TVB entries, real-time memory entries and VF-point entries to a
 * local list. Per-core compatibility comes from the static ProcessorInfo.Entries table through
 * AddAppropriatePlatformSupportForPerCoreMailboxFields, and the finished list replaces Fields in
 * one assignment.
 */
namespace BravaRex.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using BravaRex.Common.DataFormats;

/// <summary>
/// The table for one processor context. InitializeMailboxFields is private and called only from the
/// constructor, so Fields is built once per instance and cannot be rebuilt on an existing object.
/// </summary>
public class MailboxFieldResolver
{
    /// <summary>
    /// Processor family read only by GetMemoryControlParameters to choose the real-time memory map.
    /// ArrowLake gets a populated map; any other family leaves the map empty, so no real-time
    /// memory entries are produced for it.
    /// </summary>
    private ProcessorFamily processor;

    /// <summary>
    /// Entry for the current processor. InitializeMailboxFields reads IsClient to decide whether
    /// any TVB entries are built, and MaxTurboRatioBuckets to decide how many active-core TVB
    /// groups are built. Per-core compatibility does not use this entry; it scans the whole
    /// ProcessorInfo.Entries table instead.
    /// </summary>
    private ProcessorInfo.ProcessorInfoEntry processorEntry;

    /// <summary>
    /// Maps each real-time memory control to the Param1 word and bit slice it occupies. It is null
    /// until GetMemoryControlParameters assigns it, which is why InitializeMailboxFields calls that
    /// method before anything else. Controls with no entry in the map get no broadcast or point
    /// fields.
    /// </summary>
    private Dictionary<ControlIdHelper.RealTimeMemoryControls, RealTimeMemoryControlInfo> memoryControlInformation;

    /// <summary>
    /// Platform cores; only their Tile values are read, to check the tile limit and to list which
    /// per-CCP TVB entries to build.
    /// </summary>
    private IPlatformCores _cores;

    /// <summary>
    /// Stores the frequency point given to the constructor, already shifted left by four bits. This
    /// is the same upper-nibble packing used for point numbers in Param2 by the real-time memory
    /// and VF floor entries.
    /// </summary>
    private uint xmp1FrequencyPoint = 0;

    /// <summary>
    /// Stores the processor context and builds the whole field table straight away, so a resolver
    /// obtained from this constructor has Fields filled. An exception raised while building, such
    /// as the CCP tile check, leaves the constructor, and no instance is returned.
    /// </summary>
    public MailboxFieldResolver(ProcessorFamily processor,
                                ProcessorInfo.ProcessorInfoEntry processorEntry,
                                IPlatformCores cores,
                                uint frequencyPoint)
    {
        // Starts as an empty list so the property is not null while the table is being built;
        // InitializeMailboxFields later replaces it as a whole.
        Fields = new List<MailboxFieldInfo>();
        this.processor = processor;
        this.processorEntry = processorEntry;
        _cores = cores;

        // The shift moves the point into bits 4 to 7: 1 becomes 0x10, 3 becomes 0x30 and 15
        // becomes 0xF0. Bits pushed past bit 31 of the uint are dropped, so any value above
        // 0x0FFFFFFF loses its top bits.
        xmp1FrequencyPoint = frequencyPoint << 4;

        // Has to come after the field assignments above, because building reads processor (through
        // GetMemoryControlParameters), processorEntry for the TVB section and _cores for the
        // per-CCP section.
        InitializeMailboxFields();
    }

    public List<MailboxFieldInfo> Fields { get; private set; }

    /// <summary>
    /// Appends every field description to a local list in a fixed sequence and publishes the list
    /// at the end. The order is: memory map load, fixed domain entries, 60 per-core groups, general
    /// entries, client-only TVB entries, AVX entries, real-time memory entries and VF-point
    /// entries. Most entries pin their bit slices by literal offset and length. Where several
    /// entries share one command and Param1, their slices are placed so they do not overlap within
    /// the word.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
                                  "CA1502:AvoidExcessiveComplexity")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
                                                 "CA1505:AvoidUnmaintainableCode",
                                                 Justification = "No other way")]
    private void InitializeMailboxFields()
    {
        Log.LogImportant("Initializing MailboxFields");
        // The lock covers the build and the final assignment to Fields, so two builds running on
        // the same instance could not interleave their assignments of the list.
        lock (this)
        {
            // Built in a local variable, so Fields keeps pointing at its earlier list until every
            // entry has been added.
            List<MailboxFieldInfo> fields = new List<MailboxFieldInfo>();
            // Has to stay ahead of the real-time memory loop near the end, which calls TryGetValue
            // on memoryControlInformation. Moving this call below that loop would leave the map
            // null when it is read.
            GetMemoryControlParameters();

            // Shared by every voltage offset entry in this method. Each of those entries is 11
            // bits wide at offset 21, which in Q notation is one sign bit plus the 10 fraction
            // bits of S0.10.
            var voltageOffsetFormat = new QDecimalValueFormat("S0.10", 1000, 0);

            // This is the default format for most Voltage fields.
            var voltageFormat = new QDecimalValueFormat("S2.10", 1, 3);


            // Scale-based format shared by the two 20-bit real-time reference clock frequency
            // entries, one for the SoC and one for the CPU.
            var realTimeClockFormat = new ScaledDataFormat(0.001m);

            // The first four entries describe one VoltageFreq data word for Param1 0. The ratio is
            // in bits 0–7, the voltage target in bits 8–19, the target mode in bit 20 and the
            // voltage offset in bits 21–31. The widths 8 + 12 + 1 + 11 add up to 32. The same
            // layout repeats below for Param1 1 (graphics), 2 (ring), 3 (unslice), 4 (system
            // agent) and 7 (SA fabric).
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x00).NameIs("IA Core Max OC Ratio")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(0)
                                          .LengthIs(8).SupportedByAll);

            // The 12-bit slice starts right after the 8-bit ratio, so the two never share a bit;
            // it uses the shared voltageFormat.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x01).NameIs("IA Core Voltage Target")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(8)
                                          .LengthIs(12).DataFormatIs(voltageFormat).SupportedByAll);

            // A single bit at offset 20, the only bit between the target (ending at bit 19) and
            // the offset (starting at bit 21).
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x02).NameIs("IA Core Voltage Target Mode")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(20)
                                          .LengthIs(1).SupportedByAll);

            // The top 11 bits of the word. It takes the signed S0.10 offset format rather than the
            // target's format, even though both slices come from the same VoltageFreq read.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x03).NameIs("IA Core Voltage Offset")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(21)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat).SupportedByAll);

            ////Gt Core Start
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x04).NameIs("Graphics Core Max OC Ratio")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(1).OffsetIs(0)
                                          .LengthIs(8)
                                          .DataFormatIs(new ScaledDataFormat(0.5m))
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // Floor entries are read-only: they set VoltageFloorRead and no write command. Each
            // uses Param1 17, and its Param2 equals the Param1 of the matching VoltageFreq entry,
            // here 1 for graphics. Its offset and length copy the slice of that entry. SupportedIf
            // adds a SupportsOCMBVoltageFloorCommand check on top of the SupportedBy restriction.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xD4)
                                          .NameIs("Graphics Core Max OC Ratio Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(0)
                                          .Param2Is(1)
                                          .LengthIs(8)
                                          .DataFormatIs(new ScaledDataFormat(0.5m))
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));


            // Same offset and width as the IA target, with Param1 1. All graphics entries here
            // pass ProcessorFamily.None for both family arguments of SupportedBy, together with
            // PlatformType.Client.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x05).NameIs("Graphics Core Voltage Target")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(1).OffsetIs(8)
                                          .LengthIs(12).DataFormatIs(voltageFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // Maximum voltage limits use a separate read-only command. Its 12-bit value sits at
            // offset 0 instead of offset 8, and Param1 again selects the domain (1 here, 2 for
            // ring, 7 for SA fabric, 0 for per-core entries).
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x7D06).NameIs("Graphics Core Maximum Voltage Target")
                                          .ReadCommandIs(MailboxCommand.MaximumVoltageLimitRead).Param1Is(1)
                                          .OffsetIs(0)
                                          .LengthIs(12).DataFormatIs(voltageFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // Target floor at offset 8 with Param2 1, mirroring the graphics target entry above.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0XBD).NameIs("Graphics Core Voltage Target Floor")
                                           .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                           .Param1Is(17).OffsetIs(8)
                                           .Param2Is(1)
                                           .LengthIs(12).DataFormatIs(voltageFormat)
                                           .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client)
                                           .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x06).NameIs("Graphics Core Voltage Target Mode")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(1).OffsetIs(20)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x07).NameIs("Graphics Core Voltage Offset")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(1).OffsetIs(21)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));



            // Completes the graphics floor set. The ratio, target and offset floors all read
            // Param1 17 with Param2 1, at offsets 0, 8 and 21.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xBE).NameIs("Graphics Core Voltage Offset Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(21).Param2Is(1)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));
            ////Gt Core End                              

            //// SA Start
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC8).NameIs("SA Fabric Max OC Ratio")
                                         .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                         .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(7).OffsetIs(0)
                                         .LengthIs(8).ArrowLake);

            // The SA fabric domain uses Param1 7 with the same word layout. Most fabric entries
            // are marked through the ArrowLake builder member rather than a SupportedBy call.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC9).NameIs("SA Fabric Voltage Target")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(7).OffsetIs(8)
                                          .LengthIs(12).DataFormatIs(voltageFormat).ArrowLake);

            // Floor with Param2 7, matching the fabric domain's Param1. The ArrowLake marking and
            // the SupportedIf floor check are both attached to it.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xCC).NameIs("SA Fabric Voltage Target Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(8).Param2Is(7)
                                          .LengthIs(12).DataFormatIs(voltageFormat).ArrowLake.SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));
    

            // Unlike its neighbours, the fabric maximum-voltage entry is restricted through
            // SupportedBy for client platforms instead of the ArrowLake member.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x7D08).NameIs("SA Fabric Maximum Voltage Target")
                                         .ReadCommandIs(MailboxCommand.MaximumVoltageLimitRead).Param1Is(7)
                                         .OffsetIs(0)
                                         .LengthIs(12).DataFormatIs(voltageFormat)
                                         .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xCA).NameIs("SA Fabric Voltage Target Mode")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(7).OffsetIs(20)
                                          .LengthIs(1).ArrowLake);

            // Offset slice for Param1 7 at bits 21–31, with the shared signed offset format.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xCB).NameIs("SA Fabric Voltage Offset")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(7).OffsetIs(21)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xCD).NameIs("SA Fabric Voltage Offset Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(21).Param2Is(7)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat).ArrowLake.SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            // The capability word for the fabric domain. Bits 0–7 hold the fused ratio limit, and
            // bits 8, 9 and 10 are single-bit flags. The IA, graphics, ring and unslice capability
            // entries further down use the same layout.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xD1).NameIs("SA Fabric Fused Max OC Ratio Limit")
                                     .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(7).OffsetIs(0)
                                     .LengthIs(8).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xD0).NameIs("SA Fabric Ratio OC Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(7).OffsetIs(8)
                                          .LengthIs(1).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xCE).NameIs("SA Fabric Voltage Override Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(7).OffsetIs(9)
                                          .LengthIs(1).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xCF).NameIs("SA Fabric Voltage Offset Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(7).OffsetIs(10)
                                          .LengthIs(1).ArrowLake);

            //// SA End

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x08).NameIs("Ring Max OC Ratio")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(2).OffsetIs(0)
                                          .LengthIs(8).SupportedByAll);

            // The ring domain uses Param1 2; its target, mode and offset entries use
            // SupportedByAll like the IA core entries.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x09).NameIs("Ring Voltage Target")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(2).OffsetIs(8)
                                          .LengthIs(12).DataFormatIs(voltageFormat).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x7D07).NameIs("Ring Maximum Voltage Target")
                                          .ReadCommandIs(MailboxCommand.MaximumVoltageLimitRead).Param1Is(2)
                                          .OffsetIs(0)
                                          .LengthIs(12).DataFormatIs(voltageFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // The ring floors have no SupportedBy call, only the SupportedIf floor check, unlike
            // the graphics and fabric floors.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC2).NameIs("Ring Voltage Target Floor")
                                         .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                         .Param1Is(17).OffsetIs(8).Param2Is(2)
                                         .LengthIs(12).DataFormatIs(voltageFormat).SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x0A).NameIs("Ring Voltage Target Mode")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(2).OffsetIs(20)
                                          .LengthIs(1).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x0B).NameIs("Ring Voltage Offset")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite)
                                          .Param1Is(2).OffsetIs(21).LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedByAll);

            // Offset floor for ring: Param1 17, Param2 2, bits 21–31, read-only.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC3).NameIs("Ring Voltage Offset Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(21).Param2Is(2)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            // The system agent uses Param1 4 but has no ratio entry at offset 0. Only the target,
            // mode and offset slices of its word are described, plus their floors with Param2 4.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x57).NameIs("System Agent Voltage")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(4).OffsetIs(8)
                                          .LengthIs(12).DataFormatIs(voltageFormat).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Floor with Param2 4. The lambda parameter here is named processorInfo, but it is the
            // same SupportsOCMBVoltageFloorCommand check used by the other floors.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xBB).NameIs("System Agent Voltage Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(8).Param2Is(4)
                                          .LengthIs(12).DataFormatIs(voltageFormat)
                                          .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(processorInfo => processorInfo.SupportsOCMBVoltageFloorCommand));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x0C).NameIs("System Agent Voltage Offset")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(4).OffsetIs(21)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xBC).NameIs("System Agent Voltage Offset Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(21)
                                          .Param2Is(4)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(processorInfo => processorInfo.SupportsOCMBVoltageFloorCommand));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x21).NameIs("System Agent Voltage Target Mode")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(4).OffsetIs(20)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Entries 0x12 to 0x1D read the capability word for Param1 0, 1 and 2 in turn. Each
            // domain has four entries at offsets 0, 8, 9 and 10, and the IDs go up by one through
            // the block.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x12).NameIs("IA Core Fused Max OC Ratio Limit")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(0).OffsetIs(0)
                                          .LengthIs(8).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x13).NameIs("IA Core Ratio OC Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(0).OffsetIs(8)
                                          .LengthIs(1).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x14).NameIs("IA Core Voltage Override Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(0).OffsetIs(9)
                                          .LengthIs(1).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x15).NameIs("IA Core Voltage Offset Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(0).OffsetIs(10)
                                          .LengthIs(1).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x16).NameIs("Graphics Core Fused Max OC Ratio Limit")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(1).OffsetIs(0)
                                          .LengthIs(8)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x17).NameIs("Graphics Core Ratio OC Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(1).OffsetIs(8)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x18).NameIs("Graphics Core Voltage Override Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(1).OffsetIs(9)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x19).NameIs("Graphics Core Voltage Offset Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(1).OffsetIs(10)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1A).NameIs("Ring Fused Max OC Ratio Limit")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(2).OffsetIs(0)
                                          .LengthIs(8).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1B).NameIs("Ring Ratio OC Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(2).OffsetIs(8)
                                          .LengthIs(1).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1C).NameIs("Ring Voltage Override Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(2).OffsetIs(9)
                                          .LengthIs(1).SupportedByAll);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1D).NameIs("Ring Voltage Offset Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(2).OffsetIs(10)
                                          .LengthIs(1).SupportedByAll);

            // The system agent capability entries use only bits 9 and 10 of the Param1 4 word. No
            // fused ratio limit or ratio-supported entry exists for that domain.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x56).NameIs("System Agent Voltage Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(4).OffsetIs(9)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));


            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1E).NameIs("System Agent Voltage Offset Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(4).OffsetIs(10)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Per-core capability read with Param1 0 and bits 0–7. The efficient-core variant
            // below differs only by Param2 1.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x5D).NameIs("Fused 1C Turbo Frequency")
                                          .ReadCommandIs(MailboxCommand.PerCoreCapabilityRead)
                                          .Param1Is(0).OffsetIs(0).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xBA).NameIs("Fused 1C Efficient Core Turbo Frequency")
                                          .ReadCommandIs(MailboxCommand.PerCoreCapabilityRead)
                                          .Param1Is(0).Param2Is(1).OffsetIs(0).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // The four SAGV points use DdrInfoRead with Param1 equal to the zero-based point
            // index, so "SAGV Point 1" reads Param1 0. In each word the ratio sits in bits 0–7 and
            // the gear in bits 16–19. The IDs come from MailboxFieldId arrays rather than
            // literals.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointRatio[0]).NameIs("SAGV Point 1")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(0).OffsetIs(0).LengthIs(8).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointRatio[1]).NameIs("SAGV Point 2")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(1).OffsetIs(0).LengthIs(8).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointRatio[2]).NameIs("SAGV Point 3")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(2).OffsetIs(0).LengthIs(8).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointRatio[3]).NameIs("SAGV Point 4")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(3).OffsetIs(0).LengthIs(8).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // The gear slices read the same DdrInfoRead words as the ratio entries above. Point N
            // uses Param1 N − 1 and a 4-bit slice at offset 16.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointGear[0]).NameIs("SAGV Point Gear 1")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(0).OffsetIs(16).LengthIs(4).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointGear[1]).NameIs("SAGV Point Gear 2")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(1).OffsetIs(16).LengthIs(4).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointGear[2]).NameIs("SAGV Point Gear 3")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(2).OffsetIs(16).LengthIs(4).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.SagvPointGear[3]).NameIs("SAGV Point Gear 4")
                                          .ReadCommandIs(MailboxCommand.DdrInfoRead)
                                          .Param1Is(3).OffsetIs(16).LengthIs(4).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // The channel count is read from the Param1 0 DDR word at bits 10–13. That is the same
            // word as SAGV point 1, between its ratio slice (bits 0–7) and its gear slice (bits
            // 16–19).
            fields.Add(
                MailboxFieldInfo.DescribedAs.IdIs(0xB9).NameIs("Number of DDR Channels")
                                .ReadCommandIs(MailboxCommand.DdrInfoRead).Param1Is(0).OffsetIs(10).LengthIs(4)
                                .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Builds one group of per-core entries for every core index from 0 to 59, regardless
            // of how many cores the current processor has. The compatibility lists attached to
            // each entry decide which processors may use it.
            for (int coreIndex = 0; coreIndex < 60; coreIndex++)
            {
                // Worked example: core index 13 gives Param1 3 and offset 8, so it reads bits 8–15
                // of the fourth per-core capability word. Index 59 gives Param1 14 and offset 24.
                var param1 = (uint)coreIndex / 4; // 4 cores are defined using each param1. 
                // coreIndex % 4 is 0 to 3, so the offset is 0, 8, 16 or 24, and each 8-bit slice
                // ends by bit 31.
                var offset = (byte)((coreIndex % 4) * 8); // 4 cores are defined using each param1. 
                // The fused limit name counts cores from one (index 13 gives "Fused Max 14C OC
                // Ratio Limit"), while the other per-core names below use the zero-based index.
                var fieldInfo =
    MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.FusedMaxCoreLimit[coreIndex])
                                   .NameIs(string.Format("Fused Max {0}C OC Ratio Limit", coreIndex + 1))
                                   .ReadCommandIs(MailboxCommand.PerCoreCapabilityRead).Param1Is(param1)
                                   .OffsetIs(offset).LengthIs(8);

                // This field's compatibility is worked out inline rather than through
                // AddAppropriatePlatformSupportForPerCoreMailboxFields. It counts only
                // MaxPhysicalPCores, not P plus E cores, and it also requires
                // SupportsFusedMaxCoreLimit.
                foreach (var family in ProcessorInfo.Entries)
                {
                    foreach (var model in family.Value)
                    {
                        // For an entry with 8 P-cores, indices 0 to 7 pass this test. From index 8
                        // onward the field is not attached to that entry, whatever its E-core
                        // count.
                        if (model.Value.MaxPhysicalPCores > coreIndex && model.Value.SupportsFusedMaxCoreLimit)
                        {
                            // A ProcessorModel.None key is recorded at family level in
                            // CompatibleFamilies. Any other key adds that exact family/model pair
                            // to CompatibleModels.
                            if (model.Key == ProcessorModel.None)
                            {
                                fieldInfo.CompatibleFamilies.Add(family.Key);
                            }
                            else
                            {
                                fieldInfo.CompatibleModels.Add(
                                    new KeyValuePair<ProcessorFamily, ProcessorModel>(family.Key, model.Key));
                            }
                        }
                    }
                }

                // Added even when no entry qualified, in which case its compatibility lists
                // received nothing from the loop above.
                fields.Add(fieldInfo);


                // Per-core ratio entry. Like every per-core entry after it, it fixes Param1 0 (and
                // Param2 0 where set) with a constant offset. Entries for different core indices
                // therefore differ here only in ID, name and compatibility.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreRatioLimit[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Ratio Limit", coreIndex))
                                            .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                            .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(0)
                                            .LengthIs(8);

                // Attaches every family or model whose P plus E core count exceeds this index and
                // whose entry reports SupportsPerCoreRatios.
                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreRatios);

                fields.Add(fieldInfo);

                // Favored core ratio in bits 0–7 of the FavoredCoreRead word, writable through
                // FavoredCoreWrite.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorFavoredCoreRatio[coreIndex])
                                            .NameIs(string.Format("Favored Core {0} Ratio", coreIndex))
                                            .ReadCommandIs(MailboxCommand.FavoredCoreRead)
                                            .WriteCommandIs(MailboxCommand.FavoredCoreWrite).Param1Is(0).OffsetIs(0)
                                            .LengthIs(8);


                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsFavoredCoreRatio);

                fields.Add(fieldInfo);


                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreFusedRatio[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Fused Ratio", coreIndex))
                                            .ReadCommandIs(MailboxCommand.FusedRatioAndVoltageRead)
                                            .Param1Is(0).OffsetIs(0).LengthIs(8);

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreFusedValues);

                fields.Add(fieldInfo);

                // The favored-core fused ratio reads bits 8–15 of the same FavoredCoreRead word as
                // the favored ratio. It has no write command and is attached only where
                // FavoredCores is non-zero.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorFavoredCoreFusedRatio[coreIndex])
                                            .NameIs(string.Format("Favored Core {0} Fused Ratio", coreIndex))
                                            .ReadCommandIs(MailboxCommand.FavoredCoreRead)
                                            .Param1Is(0).OffsetIs(8).LengthIs(8)
                                            ;

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.FavoredCores != 0);

                fields.Add(fieldInfo);

                // The voltage override uses the 12-bit target slice at offset 8 of the Param1 0
                // VoltageFreq word, with the shared voltageFormat.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreVoltageOverride[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Voltage Override",
                                                                  coreIndex))
                                            .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                            .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(8)
                                            .LengthIs(12).DataFormatIs(voltageFormat);


                // The floor repeats the override's slice but reads VoltageFloorRead with Param1 17
                // and Param2 0, following the floor pattern where Param2 carries the domain
                // number.
                var floorFieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreVoltageOverrideFloor[coreIndex])
                                                .NameIs(string.Format("Processor Core {0} Voltage Override Floor", coreIndex))
                                                .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                                .LengthIs(12).DataFormatIs(voltageFormat)
                                                .Param1Is(17).OffsetIs(8)
                                                .Param2Is(0);
                

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreVoltage);

                // Floors require both per-core voltage support and the floor command. A processor
                // with per-core voltage but no floor command gets the override entry from the call
                // above but not this floor.
                AddAppropriatePlatformSupportForPerCoreMailboxFields(floorFieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreVoltage && info.SupportsOCMBVoltageFloorCommand);

                fields.Add(fieldInfo);
                fields.Add(floorFieldInfo);


                // Per-core maximum voltage: 12 bits at offset 0 of the MaximumVoltageLimitRead
                // word with Param1 0, gated by the same per-core voltage check as the override.
                var maximumFieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorVoltageOverrideMaximum[coreIndex])
                                                 .NameIs(string.Format("Processor Core {0} Voltage Override max", coreIndex))
                                                 .ReadCommandIs(MailboxCommand.MaximumVoltageLimitRead)
                                                 .Param1Is(0).OffsetIs(0).LengthIs(12).DataFormatIs(voltageFormat);

                AddAppropriatePlatformSupportForPerCoreMailboxFields(maximumFieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreVoltage);

                fields.Add(maximumFieldInfo);


                // The granular ratio index is a 3-bit read-only value at offset 0. The bins entry
                // below reads 8 bits at offset 8 of the same word and is the only one of the two
                // with a write command.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreGranularRatioIndex[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Granular Ratio Index", coreIndex))
                                            .ReadCommandIs(MailboxCommand.GranularRatioSupportRead)
                                            .Param1Is(0).OffsetIs(0).LengthIs(3);

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsGranularRatios);

                fields.Add(fieldInfo);

                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreGranularRatioBins[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Granular Ratio Bins", coreIndex))
                                            .ReadCommandIs(MailboxCommand.GranularRatioSupportRead)
                                            .WriteCommandIs(MailboxCommand.GranularRatioSupportWrite)
                                            .Param1Is(0).OffsetIs(8).LengthIs(8);

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsGranularRatios);

                fields.Add(fieldInfo);

                // The fused voltage shares its offset and width with the override but sets no data
                // format, and it is read through FusedRatioAndVoltageRead.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreFusedVoltage[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Fused Voltage", coreIndex))
                                            .ReadCommandIs(MailboxCommand.FusedRatioAndVoltageRead)
                                            .Param1Is(0).OffsetIs(8).LengthIs(12);


                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreFusedValues);
                fields.Add(fieldInfo);

                // Per-core offset in bits 21–31 with the signed offset format; its floor below
                // uses the same slice with Param1 17 and Param2 0.
                fieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreVoltageOffset[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Voltage Offset", coreIndex))
                                            .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                            .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(21)
                                            .LengthIs(11).DataFormatIs(voltageOffsetFormat);


                floorFieldInfo = MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreVoltageOffsetFloor[coreIndex])
                                            .NameIs(string.Format("Processor Core {0} Voltage Offset Floor", coreIndex))
                                            .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                            .Param1Is(17).OffsetIs(21)
                                            .Param2Is(0)
                                            .LengthIs(11).DataFormatIs(voltageOffsetFormat);
                

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreVoltage);

                // Same combined check as the override floor: SupportsPerCoreVoltage together with
                // SupportsOCMBVoltageFloorCommand.
                AddAppropriatePlatformSupportForPerCoreMailboxFields(floorFieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreVoltage && info.SupportsOCMBVoltageFloorCommand);

                fields.Add(fieldInfo);
                fields.Add(floorFieldInfo);

                // The per-core mode bit sits at offset 20, completing the same four-slice
                // VoltageFreq layout used by the domain entries.
                fieldInfo =
    MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.ProcessorCoreVoltageMode[coreIndex])
                                   .NameIs(string.Format("Processor Core {0} Voltage Mode", coreIndex))
                                   .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                   .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).OffsetIs(20)
                                   .LengthIs(1);

                AddAppropriatePlatformSupportForPerCoreMailboxFields(fieldInfo, coreIndex,
                                                                   info => info.SupportsPerCoreVoltage);

                fields.Add(fieldInfo);
            }

            ///////////// General Start
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x10).NameIs("SVID Voltage Target")
                                          .ReadCommandIs(MailboxCommand.SVIDConfigRead)
                                          .WriteCommandIs(MailboxCommand.SVIDConfigWrite).Param1Is(0).OffsetIs(0)
                                          .LengthIs(12).DataFormatIs(new QDecimalValueFormat("U2.10", 1, 15))
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Server));

            // The disable flag is bit 31 of the SVIDConfig word whose voltage target occupies bits
            // 0–11 (U2.10, 12 bits). Both entries are limited to server platforms.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x11).NameIs("SVID Disable")
                                          .ReadCommandIs(MailboxCommand.SVIDConfigRead)
                                          .WriteCommandIs(MailboxCommand.SVIDConfigWrite).Param1Is(0).OffsetIs(31)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Server));

            // The FIVR entries are bits 0 and 1 of the Param1 0 MiscGlobalConfig word. Bit 3 of
            // that word is the PerCore Voltage Enable entry further down.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x33).NameIs("Disable FIVR Faults")
                                          .ReadCommandIs(MailboxCommand.MiscGlobalConfigRead)
                                          .WriteCommandIs(MailboxCommand.MiscGlobalConfigWrite).Param1Is(0).OffsetIs(0)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Server));

            fields.Add(
                MailboxFieldInfo.DescribedAs.IdIs(0x34).NameIs("Disable FIVR Efficiency Management")
                                .ReadCommandIs(MailboxCommand.MiscGlobalConfigRead)
                                .WriteCommandIs(MailboxCommand.MiscGlobalConfigWrite).Param1Is(0).OffsetIs(1)
                                .LengthIs(1).SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Server));

            // The ICCMaxVR word packs four slices: the core VR address in bits 8–11, core SVID
            // enabled in bit 12, the graphics VR address in bits 13–16 and graphics SVID enabled
            // in bit 17.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x39).NameIs("Processor Core IccMax SVID Enabled")
                                          .ReadCommandIs(MailboxCommand.ICCMaxVRRead).Param1Is(0).OffsetIs(12)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // The core IccMax entry sets neither Param1 nor Param2; the graphics variant below
            // differs by Param2 1. In Q notation U9.2 is 9 integer plus 2 fraction bits, which
            // gives the 11 bits set by LengthIs.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x43).NameIs("Processor Core Icc Max")
                                          .ReadCommandIs(MailboxCommand.ICCMaxRead)
                                          .WriteCommandIs(MailboxCommand.ICCMaxWrite).OffsetIs(0)
                                          .LengthIs(11).DataFormatIs(new QDecimalValueFormat("U9.2", 1, 15))
                                          .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x37).NameIs("Processor Graphics IccMax SVID Enabled")
                                          .ReadCommandIs(MailboxCommand.ICCMaxVRRead).Param1Is(0).OffsetIs(17)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x3C).NameIs("ProcessorGraphicsIccMaxVRAddress")
                                          .ReadCommandIs(MailboxCommand.ICCMaxVRRead).Param1Is(0).OffsetIs(13)
                                          .LengthIs(4).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Graphics IccMax: same 11-bit slice and format as the core entry, selected with
            // Param2 1.
            fields.Add(
                MailboxFieldInfo.DescribedAs.IdIs(0x41).NameIs("Processor Graphics IccMax")
                                .ReadCommandIs(MailboxCommand.ICCMaxRead).WriteCommandIs(MailboxCommand.ICCMaxWrite)
                                .Param2Is(1).OffsetIs(0).DataFormatIs(new QDecimalValueFormat("U9.2", 1, 15)).LengthIs(11)
                                .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
            fields.Add(
                MailboxFieldInfo.DescribedAs.IdIs(0x3E).NameIs("ProcessorCoreIccMaxVRAddress")
                                .ReadCommandIs(MailboxCommand.ICCMaxVRRead).Param1Is(0).OffsetIs(8).LengthIs(4)
                                .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // The Icc Max commands take the domain in Param2, with the domain numbers above.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1BB).NameIs("Unlimited Icc Max")
                                          .ReadCommandIs(MailboxCommand.ICCMaxRead)
                                          .WriteCommandIs(MailboxCommand.ICCMaxWrite).Param2Is(0).OffsetIs(31)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // The unlimited flags all sit in bit 31 of the ICCMax word, above the 11-bit limit
            // slice. Param2 picks the domain, and the IDs do not follow Param2 order: 0x1BD uses 1
            // while 0x1BE uses 3.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1BC).NameIs("Unlimited Icc Max (SA)")
                                          .ReadCommandIs(MailboxCommand.ICCMaxRead)
                                          .WriteCommandIs(MailboxCommand.ICCMaxWrite).Param2Is(4).OffsetIs(31)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1BE).NameIs("Unlimited Icc Max (GT Unslice)")
                                          .ReadCommandIs(MailboxCommand.ICCMaxRead)
                                          .WriteCommandIs(MailboxCommand.ICCMaxWrite).Param2Is(3).OffsetIs(31)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1BD).NameIs("Unlimited Icc Max (GT)")
                                          .ReadCommandIs(MailboxCommand.ICCMaxRead)
                                          .WriteCommandIs(MailboxCommand.ICCMaxWrite).Param2Is(1).OffsetIs(31)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1BF).NameIs("Unlimited Icc Max (Ring)")
                                          .ReadCommandIs(MailboxCommand.ICCMaxRead)
                                          .WriteCommandIs(MailboxCommand.ICCMaxWrite).Param2Is(2).OffsetIs(31)
                                          .LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Capability entries for Param1 3 follow the four-slice layout. Their names repeat
            // those of the Param1 1 graphics entries, so only IDs 0x49–0x4C tell them apart.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x49).NameIs("Graphics Core Fused Max OC Ratio Limit")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(3).OffsetIs(0)
                                          .LengthIs(8)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x4A).NameIs("Graphics Core Ratio OC Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(3).OffsetIs(8)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x4B).NameIs("Graphics Core Voltage Override Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(3).OffsetIs(9)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x4C).NameIs("Graphics Core Voltage Offset Supported")
                                          .ReadCommandIs(MailboxCommand.OCCapabilityRead).Param1Is(3).OffsetIs(10)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            // The graphics unslice domain uses Param1 3 with the full VoltageFreq layout. Its
            // target and offset floors use Param2 3.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x45).NameIs("Graphics Unslice Max OC Ratio")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(3).OffsetIs(0)
                                          .LengthIs(8)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x46).NameIs("Graphics Unslice Voltage Target")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(3).OffsetIs(8)
                                          .LengthIs(12).DataFormatIs(voltageFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xBF).NameIs("Graphics Unslice Voltage Target Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(8)
                                          .Param2Is(3)
                                          .LengthIs(12).DataFormatIs(voltageFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x47).NameIs("Graphics Unslice Voltage Target Mode")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(3).OffsetIs(20)
                                          .LengthIs(1)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x48).NameIs("Graphics Unslice Voltage Offset")
                                          .ReadCommandIs(MailboxCommand.VoltageFreqRead)
                                          .WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(3).OffsetIs(21)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC0).NameIs("Graphics Unslice Voltage Offset Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(17).OffsetIs(21)
                                          .Param2Is(3)
                                          .LengthIs(11).DataFormatIs(voltageOffsetFormat)
                                          .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            // The clock monitor entries return the whole 32-bit word. Param1 0 to 3 select
            // internal SoC, external SoC, internal CPU and external CPU, in the order of the
            // names.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x4D).NameIs("Internal SoC Bclk Monitor")
                                          .ReadCommandIs(MailboxCommand.ReferenceClkMonitorRead).Param1Is(0)
                                          .OffsetIs(0).LengthIs(32).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x60).NameIs("External SoC Bclk Monitor")
                                          .ReadCommandIs(MailboxCommand.ReferenceClkMonitorRead).Param1Is(1)
                                          .OffsetIs(0).LengthIs(32).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1C0).NameIs("Internal Cpu Bclk Monitor")
                                          .ReadCommandIs(MailboxCommand.ReferenceClkMonitorRead).Param1Is(2)
                                          .OffsetIs(0).LengthIs(32).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1C1).NameIs("External Cpu Bclk Monitor")
                                          .ReadCommandIs(MailboxCommand.ReferenceClkMonitorRead).Param1Is(3)
                                          .OffsetIs(0).LengthIs(32).ArrowLake);

            // The real-time reference clock entries are writable 20-bit values at offset 0 with
            // the 0.001 scale format. Param1 0 is used for the SoC entry and Param1 2 for the CPU
            // entry.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1C2).NameIs("SoC Real time Reference Clock Frequency")
                                          .ReadCommandIs(MailboxCommand.VccINVoltageOverrideReadTGL)
                                          .WriteCommandIs(MailboxCommand.VccINVoltageOverrideWriteTGL).Param1Is(0)
                                          .OffsetIs(0).LengthIs(20).DataFormatIs(realTimeClockFormat).ArrowLake);

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x1BA).NameIs("CPU Real time Reference Clock Frequency")
                                          .ReadCommandIs(MailboxCommand.VccINVoltageOverrideReadTGL)
                                          .WriteCommandIs(MailboxCommand.VccINVoltageOverrideWriteTGL).Param1Is(2)
                                          .OffsetIs(0).LengthIs(20).DataFormatIs(realTimeClockFormat).ArrowLake);

            // Bits 1 and 2 of the Param1 0 ResidencyStateRegulation word hold these two single-bit
            // controls.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x0D).NameIs("Ring to Core Offset Disable")
                                          .ReadCommandIs(MailboxCommand.ResidencyStateRegulationRead)
                                          .WriteCommandIs(MailboxCommand.ResidencyStateRegulationWrite).Param1Is(0)
                                          .OffsetIs(1).LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x4F).NameIs("Thermal Velocity Boost")
                                          .ReadCommandIs(MailboxCommand.ResidencyStateRegulationRead)
                                          .WriteCommandIs(MailboxCommand.ResidencyStateRegulationWrite).Param1Is(0)
                                          .OffsetIs(2).LengthIs(1).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
            ///////////// General End

            ///////////// TVB Start
            if (processorEntry.IsClient)
            {
                // One group of four entries per active-core bucket, so a MaxTurboRatioBuckets of 0
                // adds none. Param2 is the zero-based bucket, but names count from one, so bucket
                // 0 is "1 Active Cores". Param1 1 holds the first temperature/offset pair and
                // Param1 17 the second. Each pair has the temperature in bits 0–7 and the ratio
                // offset in bits 8–15.
                for (int activeCores = 0; activeCores < processorEntry.MaxTurboRatioBuckets; activeCores++)
                {
                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.TVBTemperature[activeCores]).NameIs(
                            string.Format(
                                "TVB Temperature cutoff for {0} Active Cores", activeCores + 1)).ReadCommandIs(
                            MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(1).Param2Is((uint)activeCores).OffsetIs(
                            0).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.TVBRatioOffset[activeCores]).NameIs(
                            string.Format("TVB Ratio offset for {0} Active Cores", activeCores + 1)).ReadCommandIs(
                            MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(1).Param2Is((uint)activeCores).OffsetIs(
                            8).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.TVBTemperature2[activeCores]).NameIs(
                            string.Format(
                                "TVB Temperature cutoff (#2) for {0} Active Cores", activeCores + 1)).ReadCommandIs(
                                MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(17).Param2Is((uint)activeCores).OffsetIs(
                            0).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.TVBRatioOffset2[activeCores]).NameIs(
                            string.Format("TVB Ratio offset (#2) for {0} Active Cores", activeCores + 1)).ReadCommandIs(
                                MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(17).Param2Is((uint)activeCores).OffsetIs(
                            8).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                }

                // Every tile must be below 16 before any per-CCP entry is built, because tiles are
                // used directly as indices into the PerCCP ID arrays and as Param2. A tile of 16
                // or more ends the whole build, and the constructor with it.
                if (_cores.Select(x => x.Tile).Max() >= 16)
                {
                    throw new InvalidOperationException("OCMB 0x24/0x25 v1.2 only supports up to 16 CCP Indices (tiles)");
                }

                // Distinct collapses cores that share a tile, so each tile gets exactly one set of
                // four entries. With tiles 0 and 1 present, eight entries are added. Param1 0 and
                // 16 select the two temperature/offset pairs.
                foreach (var ccp in _cores.Select(x => x.Tile).Distinct())
                {
                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.PerCCPTVBTemperature[ccp]).NameIs(
                            string.Format(
                                "CCP {0} TVB Temperature cutoff", ccp)).ReadCommandIs(
                            MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(0).Param2Is((uint)ccp).OffsetIs(
                            0).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.PerCCPTVBRatioOffset[ccp]).NameIs(
                            string.Format("CCP {0} TVB Ratio offset", ccp)).ReadCommandIs(
                            MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(0).Param2Is((uint)ccp).OffsetIs(
                            8).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.PerCCPTVBTemperature2[ccp]).NameIs(
                            string.Format(
                                "CCP {0} TVB Temperature cutoff (#2)", ccp)).ReadCommandIs(
                                MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(16).Param2Is((uint)ccp).OffsetIs(
                            0).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                    fields.Add(
                        MailboxFieldInfo.DescribedAs.IdIs(MailboxFieldId.PerCCPTVBRatioOffset2[ccp]).NameIs(
                            string.Format("CCP {0} TVB Ratio offset (#2)", ccp)).ReadCommandIs(
                                MailboxCommand.TVBRead).WriteCommandIs(MailboxCommand.TVBWrite).Param1Is(16).Param2Is((uint)ccp).OffsetIs(
                            8).LengthIs(8).SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                }



            }

            ///////////// TVB End

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x59).NameIs("AVX2 Negative Core Ratio Offset")
                                          .ReadCommandIs(MailboxCommand.AVXOffsetControlRead)
                                          .WriteCommandIs(MailboxCommand.AVXOffsetControlWrite).OffsetIs(5)
                                          .LengthIs(5).SupportedByAll);

            // In Q notation U1.7 is 8 bits, matching LengthIs(8). The scale factor has its own
            // read and write commands rather than a slice of the AVX offset word.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0x11C).NameIs("AVX2 Guardband Scale Factor")
                                           .ReadCommandIs(MailboxCommand.AVXScaleFactorRead)
                                           .WriteCommandIs(MailboxCommand.AVXScaleFactorWrite).OffsetIs(0)
                                           .LengthIs(8)
                                           .DataFormatIs(new QDecimalValueFormat("U1.7", 1, 15))
                                           .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // Both guardband floors read one VoltageFloorRead word with Param1 33: AVX2 in bits
            // 0–7 and AVX-512 in bits 8–15. Only the AVX2 floor also has a SupportedBy call.
            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC6).NameIs("AVX2 Guardband Scale Factor Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(33).OffsetIs(0)
                                          .LengthIs(8)
                                          .DataFormatIs(new QDecimalValueFormat("U1.7", 1, 15))
                                          .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client)
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            fields.Add(MailboxFieldInfo.DescribedAs.IdIs(0xC7).NameIs("AVX-512 Guardband Scale Factor Floor")
                                          .ReadCommandIs(MailboxCommand.VoltageFloorRead)
                                          .Param1Is(33).OffsetIs(8)
                                          .LengthIs(8)
                                          .DataFormatIs(new QDecimalValueFormat("U1.7", 1, 15))
                                          .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

            // rtIndex counts enum positions, not entries added. Every RealTimeMemoryControls value
            // advances it, including values missing from the map. A control's broadcast ID is
            // therefore RTMemoryBroadcastControls[0] plus its enum position; a control in third
            // position gets base + 2 even when the first two are absent.
            uint rtIndex = 0;
            // Enum.GetValues returns the values sorted by their underlying numbers, and that order
            // fixes the position, and so the broadcast ID, each control receives.
            var rtValues = Enum.GetValues(typeof(ControlIdHelper.RealTimeMemoryControls));
            foreach (var value in rtValues)
            {
                var control = (ControlIdHelper.RealTimeMemoryControls)value;
                RealTimeMemoryControlInfo realtimeDatum;

                // Controls missing from the map add nothing here. When the family is not ArrowLake
                // every control is missing, so the section adds no entries but still advances
                // rtIndex.
                if (memoryControlInformation.TryGetValue(control, out realtimeDatum))
                {
                    // The broadcast entry takes Param2 0 and copies the Param1, offset and length
                    // from the map unchanged. It is restricted to ArrowLake client platforms.
                    var realtimeDatumParameters = MailboxFieldInfo.DescribedAs.
                                                               IdIs((uint)(MailboxFieldId.RTMemoryBroadcastControls[0] + rtIndex)).
                                                               NameIs(string.Format(
                                                                   "Broadcast {0}",
                                                                   value.ToString())).ReadCommandIs(
                                                     MailboxCommand.RealTimeMemoryRead).WriteCommandIs(
                                                     MailboxCommand.RealTimeMemoryWrite).Param1Is(realtimeDatum.param1).Param2Is(
                                                     0).OffsetIs(realtimeDatum.offset).LengthIs(realtimeDatum.length)
                                                 .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None,
                                                              PlatformType.Client);
                    fields.Add(realtimeDatumParameters);



                    // Four point entries per mapped control, with IDs from
                    // GetRTMemoryPointControl. They share the broadcast entry's slice but call
                    // SupportedBy with ProcessorFamily.None instead of ArrowLake.
                    for (uint point = 1; point <= 4; point++)
                    {
                        realtimeDatumParameters = MailboxFieldInfo.DescribedAs.
                                                                   IdIs(MailboxFieldId.GetRTMemoryPointControl(control, (int)point)).
                                                                   NameIs(string.Format("Point {0} {1}", point, control)).ReadCommandIs(
                                                         MailboxCommand.RealTimeMemoryRead).
                                                                   WriteCommandIs(MailboxCommand.RealTimeMemoryWrite).Param1Is(
                                                         realtimeDatum.param1).
                                                                   Param2Is(point << 4). // BitSlice In An OR'd List for point numbers 0x10.0x20.0x30.0x40
                                                                   OffsetIs(realtimeDatum.offset).LengthIs(realtimeDatum.length).
                                                                   SupportedBy(ProcessorFamily.None, ProcessorFamily.None,
                                                                               PlatformType.Client);
                        fields.Add(realtimeDatumParameters);
                    }
                }

                // Advanced outside the if, so absent controls still take up their position.
                rtIndex++;
            }

            // SupportedBy is chained twice, once for server platforms and once for ArrowLake
            // client platforms. The entry is bit 3 of the MiscGlobalConfig word used by the FIVR
            // entries.
            fields.Add(
                MailboxFieldInfo.DescribedAs.IdIs(0xB7).NameIs("PerCore Voltage Enable")
                                .ReadCommandIs(MailboxCommand.MiscGlobalConfigRead)
                                .WriteCommandIs(MailboxCommand.MiscGlobalConfigWrite).Param1Is(0).OffsetIs(3)
                                .LengthIs(1)
                                .SupportedBy(ProcessorFamily.None, ProcessorFamily.None, PlatformType.Server)
                                .SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

            // The loop index runs from 1 to 15. It is the VF point number passed in Param2 and
            // shown in names, while the ID arrays are indexed by index − 1, so point 1 uses
            // element 0.
            for (var voltageOffsetFrequencyIndex = 1;
                 voltageOffsetFrequencyIndex < 16;
                 voltageOffsetFrequencyIndex++)
            {
                // Core VF point offset: Param1 0 with the plain point number in Param2, using the
                // same bits 21–31 as the domain voltage offsets.
                fields.Add(MailboxFieldInfo.DescribedAs.IdIs(
                               MailboxFieldId.CoreVFPointVoltageOffset[voltageOffsetFrequencyIndex - 1]).NameIs(
                               string.Format("Core VF Point {0} Voltage Offset", voltageOffsetFrequencyIndex)
                           ).ReadCommandIs(MailboxCommand.VoltageFreqRead).
                           WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(0).
                           Param2Is((uint)voltageOffsetFrequencyIndex).
                           OffsetIs(21).LengthIs(11).DataFormatIs(voltageOffsetFormat).
                           SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));

                // The floor's Param2 packs the point into the upper nibble: point 3 gives 0x30.
                // The cache floor below also ORs in 2, the Param1 used by the cache VF entries,
                // giving 0x32 for point 3.
                fields.Add(MailboxFieldInfo.DescribedAs.IdIs(
                               MailboxFieldId.CoreVFPointVoltageOffsetFloor[voltageOffsetFrequencyIndex - 1]).NameIs(
                               string.Format("Core VF Point {0} Voltage Offset Floor",
                                             voltageOffsetFrequencyIndex)
                           ).ReadCommandIs(MailboxCommand.VoltageFloorRead).
                           Param1Is(17).
                           Param2Is((uint)(voltageOffsetFrequencyIndex << 4)).OffsetIs(21).
                           LengthIs(11).DataFormatIs(voltageOffsetFormat).
                           SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client)
                           .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));

                // Cache VF point offset: the same as the core entry except Param1 2.
                fields.Add(MailboxFieldInfo.DescribedAs.IdIs(
                               MailboxFieldId.CacheVFPointVoltageOffset[voltageOffsetFrequencyIndex - 1]).NameIs(
                               string.Format("Cache VF Point {0} Voltage Offset", voltageOffsetFrequencyIndex)
                           ).ReadCommandIs(MailboxCommand.VoltageFreqRead).
                           WriteCommandIs(MailboxCommand.VoltageFreqWrite).Param1Is(2).
                           Param2Is((uint)voltageOffsetFrequencyIndex).
                           OffsetIs(21).LengthIs(11).DataFormatIs(voltageOffsetFormat).
                           SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
                fields.Add(MailboxFieldInfo.DescribedAs.IdIs(
                               MailboxFieldId.CacheVFPointVoltageOffsetFloor[voltageOffsetFrequencyIndex - 1]).NameIs(
                               string.Format("Cache VF Point {0} Voltage Offset Floor",
                                             voltageOffsetFrequencyIndex)
                           ).ReadCommandIs(MailboxCommand.VoltageFloorRead).Param1Is(17).
                           Param2Is((uint)((voltageOffsetFrequencyIndex << 4) | 2)).OffsetIs(21).
                           LengthIs(11).DataFormatIs(voltageOffsetFormat).
                           SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client)
                           .SupportedIf(platformInfo => platformInfo.SupportsOCMBVoltageFloorCommand));
                // The VF point ratio is read-only: bits 0–7 of the Param1 0 word for that point,
                // with no write command.
                fields.Add(MailboxFieldInfo.DescribedAs.IdIs(
                               MailboxFieldId.CoreVFPointRatio[voltageOffsetFrequencyIndex - 1]).NameIs(
                               string.Format("VF Point {0} Ratio", voltageOffsetFrequencyIndex)
                           ).ReadCommandIs(MailboxCommand.VoltageFreqRead).Param1Is(0x00).
                           Param2Is((uint)voltageOffsetFrequencyIndex).OffsetIs(0).LengthIs(8).
                           SupportedBy(ProcessorFamily.ArrowLake, ProcessorFamily.None, PlatformType.Client));
            }

            // A single assignment publishes the complete table. Until this point Fields still
            // refers to the empty list set by the constructor.
            Fields = fields;
        }

        Log.LogImportant("MailboxFields Initialized");
    }

    /// <summary>
    /// Appends to fieldInfo's compatibility lists every family, or family/model pair, in
    /// ProcessorInfo.Entries whose P-core plus E-core count exceeds coreIndex and for which
    /// additionalCheck returns true. An entry with 8 P-cores and 16 E-cores qualifies for indices 0
    /// to 23. If nothing qualifies, the lists receive nothing. It reads only its arguments and the
    /// shared table, which is why it can be static.
    /// </summary>
    private static void AddAppropriatePlatformSupportForPerCoreMailboxFields(MailboxFieldInfo fieldInfo,
                                                                             int coreIndex,
                                                                             Func<ProcessorInfo.ProcessorInfoEntry, bool> additionalCheck)
    {
        foreach (var family in ProcessorInfo.Entries)
        {
            foreach (var model in family.Value)
            {
                // With &&, additionalCheck runs only for entries that pass the core-count test.
                if (model.Value.MaxPhysicalPCores + model.Value.MaxPhysicalECores > coreIndex &&
                    additionalCheck.Invoke(model.Value))
                {
                    // A ProcessorModel.None key is recorded for the whole family; other keys add
                    // the exact family/model pair.
                    if (model.Key == ProcessorModel.None)
                    {
                        fieldInfo.CompatibleFamilies.Add(family.Key);
                    }
                    else
                    {
                        fieldInfo.CompatibleModels.Add(
                            new KeyValuePair<ProcessorFamily, ProcessorModel>(family.Key, model.Key));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds memoryControlInformation from scratch on every call, so entries never accumulate.
    /// Only ArrowLake gets entries; other families leave the map empty. Dictionary.Add throws on a
    /// repeated key, so each control may appear only once in the list below.
    /// </summary>
    private void GetMemoryControlParameters()
    {
        memoryControlInformation = new();
        switch (processor)
        {
            case ProcessorFamily.ArrowLake:
                // Controls that share a Param1 word take non-overlapping slices. REFI uses bits
                // 0–17 and RFC bits 18–30 of the Param1 12 word.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.REFI, new() { offset = 0, length = 18,param1=12 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RFC, new() { offset = 18, length = 13 , param1 = 12 });
                // The Param1 0 word holds RPpb in bits 0–7, RPab in bits 10–17, RDPRE in bits
                // 20–26 and PPD in bits 28–31.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RPpb, new() { offset = 0, length = 8, param1 = 0 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RPab, new() { offset = 10, length = 8, param1 = 0 });
                // The Param1 1 word holds WRPRE in bits 1–10 and RAS in bits 13–21.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RAS, new() { offset = 13, length = 9, param1 = 1 });
                // The Param1 8 word holds FAW in bits 0–8, RRDsg in bits 9–14, RRDdg in bits 15–21
                // and RCD in bits 22–29.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.FAW, new() { offset = 0, length = 9, param1 = 8 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RRDsg, new() { offset = 9, length = 6, param1 = 8 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RRDdg, new() { offset = 15, length = 7, param1 = 8 });
                // The Param1 2 (RDRD) and Param1 3 (RDWR) words each split into four slices
                // starting at 0, 8, 16 and 24.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDRDsg, new() { offset = 0, length = 7, param1 = 2 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDRDdg, new() { offset = 8, length = 7, param1 = 2 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDRDdr, new() { offset = 16, length = 8, param1 = 2 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDRDdd, new() { offset = 24, length = 8, param1 = 2 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDWRsg, new() { offset = 0, length = 8, param1 = 3 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDWRdg, new() { offset = 8, length = 8, param1 = 3 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDWRdr, new() { offset = 16, length = 8, param1 = 3 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDWRdd, new() { offset = 24, length = 8, param1 = 3 });
                // The Param1 4 word holds WRRD in slices at bits 0–8, 9–17, 18–24 and 25–31, using
                // all 32 bits.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRRDsg, new() { offset = 0, length = 9, param1 = 4 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRRDdg, new() { offset = 9, length = 9, param1 = 4 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRRDdr, new() { offset = 18, length = 7, param1 = 4 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRRDdd, new() { offset = 25, length = 7, param1 = 4 });
                // The Param1 5 word holds WRWR in slices starting at 0, 8, 16 and 24, the last one
                // reaching bit 31.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRWRsg, new() { offset = 0, length = 7, param1 = 5 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRWRdg, new() { offset = 8, length = 7, param1 = 5 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRWRdr, new() { offset = 16, length = 7, param1 = 5 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRWRdd, new() { offset = 24, length = 8, param1 = 5 });
                // The Param1 6 word holds CKE in bits 0–6 and XP in bits 7–13.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.CKE, new() { offset = 0, length = 7, param1 = 6 });
                // The Param1 10 word holds CL in bits 16–22 and CWL in bits 24–31.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.CWL, new() { offset = 24, length = 8, param1 = 10 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.CL, new() { offset = 16, length = 7, param1 = 10 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RCD, new() { offset = 22, length = 8, param1 = 8 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.XP, new() { offset = 7, length = 7, param1 = 6 });
                // The Param1 13 word holds REFIx9 in bits 0–7 and RFCpb in bits 8–18.
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.REFIx9, new() { offset = 0, length = 8, param1 = 13 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.PPD, new() { offset = 28, length = 4, param1 = 0 });
                
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RFCpb, new() { offset = 8, length = 11, param1 = 13 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.RDPRE, new() { offset = 20, length = 7, param1 = 00 });
                memoryControlInformation.Add(ControlIdHelper.RealTimeMemoryControls.WRPRE, new() { offset = 1, length = 10, param1 = 01 });
                break;
            // Any other family leaves the map empty, so the real-time memory section adds nothing
            // for it.
            default:
                break;
        }
    }

    /// <summary>
    /// Where one control lives in a RealTimeMemoryRead word: the Param1 selector and the bit offset
    /// and length. These values are passed as they are to both the broadcast entry and the four
    /// point entries.
    /// </summary>
    private struct RealTimeMemoryControlInfo
    {
        public uint param1;
        public byte offset;
        public byte length;
    }
}
