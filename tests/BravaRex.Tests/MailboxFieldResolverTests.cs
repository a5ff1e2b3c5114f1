/*
 * Checks the field list that MailboxFieldResolver builds for the ArrowLake S entry on a fake
 * platform of 24 cores, four to a tile. One shared Fields list is resolved once, and every test
 * looks fields up in it by id. The tests cover each field's commands, parameters, offset, length
 * and data format, which per-core and per-tile fields are kept or left unsupported, the real-time
 * memory timings, the family and model support rules, and the error raised for an out-of-range
 * tile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BravaRex.Common;
using BravaRex.Common.DataFormats;
using Xunit;
using RTM = BravaRex.Common.ControlIdHelper.RealTimeMemoryControls;

namespace BravaRex.Tests
{
    /// <summary>
    /// The platform's cores, as a caller of MailboxFieldResolver hands them in.
    /// </summary>
    internal class PlatformCores : IPlatformCores
    {
        private readonly List<CoreInformation> cores;

        /// <summary>
        /// The tile callback maps a core index to its tile number: with i =&gt; i / 4 and 24 cores,
        /// cores 0–3 land on tile 0 and cores 20–23 on tile 5, giving six tiles.
        /// </summary>
        public PlatformCores(int count, Func<int, int> tile)
        {
            cores = Enumerable.Range(0, count).Select(i => new CoreInformation { Tile = tile(i) }).ToList();
        }

        public IEnumerable<CoreInformation> PhysicalCores => cores;

        /// <summary>
        /// No core is reported disabled and every core is listed as a P-core with no E-cores, so
        /// the resolver sees all cores 0 to count-1.
        /// </summary>
        public ulong CoreDisableMask => 0;

        public bool AreInterstitialCoresDisabled => false;

        public IEnumerable<int> AllCoreAffinity => Enumerable.Range(0, cores.Count);

        public IEnumerable<int> AllECoresAffinity => Enumerable.Empty<int>();

        public IEnumerable<int> AllPCoresAffinity => AllCoreAffinity;

        public IEnumerator<CoreInformation> GetEnumerator() => cores.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class MailboxFieldResolverTests
    {
        private static readonly ProcessorInfo.ProcessorInfoEntry ArrowLakeS = ProcessorInfo.Entries[ProcessorFamily.ArrowLake][ProcessorModel.S];
        private static readonly KeyValuePair<ProcessorFamily, ProcessorModel> S = new KeyValuePair<ProcessorFamily, ProcessorModel>(ProcessorFamily.ArrowLake, ProcessorModel.S);
        private static readonly KeyValuePair<ProcessorFamily, ProcessorModel> HX = new KeyValuePair<ProcessorFamily, ProcessorModel>(ProcessorFamily.ArrowLake, ProcessorModel.HX);

        /// <summary>
        /// Resolved once for the whole class with the six-tile platform and a final argument of 0;
        /// the tests only read this list.
        /// </summary>
        private static readonly List<MailboxFieldInfo> Fields = new MailboxFieldResolver(ProcessorFamily.ArrowLake, ArrowLakeS, new PlatformCores(24, i => i / 4), 0).Fields;

        /// <summary>
        /// Single throws if the id is absent or appears twice, so each lookup also checks that the
        /// id occurs exactly once.
        /// </summary>
        private static MailboxFieldInfo Field(uint id) => Fields.Single(f => f.Id == id);

        [Fact]
        public void KnownField_CarriesItsEntry()
        {
            MailboxFieldInfo target = Field(MailboxFieldId.IACoreVoltageTarget);

            Assert.Equal("IA Core Voltage Target", target.Name);
            Assert.Equal((MailboxCommand.VoltageFreqRead, MailboxCommand.VoltageFreqWrite), (target.ReadCommand, target.WriteCommand));
            Assert.Equal((0u, 0u, 8u, 12u), (target.Param1, target.Param2, target.Offset, target.Length));
            Assert.IsType<QDecimalValueFormat>(target.DataFormat);
            Assert.Equal(1.5m, target.DataFormat.BytesToValue(0x600));
            Assert.IsType<RawValueFormat>(Field(MailboxFieldId.IACoreMaxRatio).DataFormat);
            Assert.Equal((4u, 9u), (Field(MailboxFieldId.SAVoltageSupported).Param1, Field(MailboxFieldId.SAVoltageSupported).Offset));
            Assert.DoesNotContain(Fields, f => f.Id == MailboxFieldId.VccIN);

            // Each Icc Max field reaches its own domain: core 0, graphics 1, ring 2, unslice 3, SA 4.
            uint[] iccMax = { MailboxFieldId.UnlimitedIccMax, MailboxFieldId.ProcessorGraphicsSliceUnlimitedIccMax, MailboxFieldId.ProcessorRingCacheUnlimitedIccMax,
                MailboxFieldId.ProcessorGraphicsUnsliceUnlimitedIccMax, MailboxFieldId.SystemAgentUnlimitedIccMax, MailboxFieldId.ProcessorCoreIccMax, MailboxFieldId.ProcessorGraphicsSliceIccMax };
            // The last two, the limited core and graphics Icc Max fields, reuse domains 0 and 1 of
            // their unlimited counterparts.
            Assert.Equal(new uint[] { 0, 1, 2, 3, 4, 0, 1 }, iccMax.Select(id => Field(id).Param2));
        }

        [Fact]
        public void PerCoreAndPerTileFields_FollowTheCoresThereAre()
        {
            // Per-core fields past the supported range stay in the list with no compatible models.
            // ProcessorCoreRatioLimit splits between 39 and 40, FusedMaxCoreLimit between 7 and 8,
            // and ProcessorCoreFusedRatio is unsupported even at index 0.
            Assert.Equal(new[] { S, HX }, Fields.Single(f => f.Id == MailboxFieldId.ProcessorCoreRatioLimit[39]).CompatibleModels);
            Assert.Empty(Fields.Single(f => f.Id == MailboxFieldId.ProcessorCoreRatioLimit[40]).CompatibleModels);
            Assert.Equal(new[] { S, HX }, Fields.Single(f => f.Id == MailboxFieldId.FusedMaxCoreLimit[7]).CompatibleModels);
            Assert.Empty(Fields.Single(f => f.Id == MailboxFieldId.FusedMaxCoreLimit[8]).CompatibleModels);
            Assert.Empty(Fields.Single(f => f.Id == MailboxFieldId.ProcessorCoreFusedRatio[0]).CompatibleModels);

            // Per-tile fields carry the tile in Param2 and stop at the platform's last tile, 5.
            // Index 6 is therefore missing from the list, not kept as unsupported.
            Assert.Equal(5u, Field(MailboxFieldId.PerCCPTVBTemperature[5]).Param2);
            Assert.DoesNotContain(Fields, f => f.Id == MailboxFieldId.PerCCPTVBTemperature[6]);
            Assert.Contains(Fields, f => f.Id == MailboxFieldId.TVBRatioOffset2[7]);
            Assert.DoesNotContain(Fields, f => f.Id == MailboxFieldId.TVBRatioOffset2[8]);
        }

        [Fact]
        public void RealTimeMemoryFields_ForTheTimingsTheFamilyHas()
        {
            MailboxFieldInfo refi = Field(MailboxFieldId.RT_tREFI);
            MailboxFieldInfo point2 = Field(MailboxFieldId.GetRTMemoryPointControl(RTM.RFC, 2));

            // tREFI sits at offset 0 with length 18, and RFC point 2 starts right after it at
            // offset 18; both use Param1 12.
            Assert.Equal((12u, 0u, 0u, 18u), (refi.Param1, refi.Param2, refi.Offset, refi.Length));
            Assert.Equal((12u, 0x20u, 18u, 13u), (point2.Param1, point2.Param2, point2.Offset, point2.Length));
            Assert.DoesNotContain(Fields, f => f.Id == MailboxFieldId.RT_tRP);
            Assert.Equal("Broadcast WRPRE", Field(MailboxFieldId.RT_tWRPRE).Name);
        }

        [Fact]
        public void SupportRules_RecordFamiliesAndModels()
        {
            MailboxFieldInfo all = Field(MailboxFieldId.IACoreMaxRatio);
            // A field supported by every family records that as one ProcessorFamily.None entry,
            // and it still lists S and HX as models.
            Assert.Equal(ProcessorFamily.None, Assert.Single(all.CompatibleFamilies));
            Assert.Equal(new[] { S, HX }, all.CompatibleModels);

            // Family-specific fields list no families and name their supported models instead;
            // SVIDTarget names none.
            Assert.Equal(new[] { S, HX }, Field(MailboxFieldId.GfxVoltageTarget).CompatibleModels);
            Assert.Empty(Field(MailboxFieldId.GfxVoltageTarget).CompatibleFamilies);
            Assert.Equal(new[] { S, HX }, Field(MailboxFieldId.NguRatio).CompatibleModels);
            Assert.Empty(Field(MailboxFieldId.SVIDTarget).CompatibleModels);
            Assert.Equal(new[] { S, HX }, Field(MailboxFieldId.PerCoreVoltageEnable).CompatibleModels);

            MailboxFieldInfo floorOnly = Field(MailboxFieldId.ClrVoltageTargetFloor);
            Assert.Empty(floorOnly.CompatibleFamilies);
            Assert.Equal(new[] { S, HX }, floorOnly.CompatibleModels);

            // Applying SupportedIf to a supported-by-all description replaces the family entry
            // with the models whose processor entry passes the predicate, here both S and HX.
            MailboxFieldInfo filtered = MailboxFieldInfo.DescribedAs.SupportedByAll.SupportedIf(entry => entry.SupportsOCMBVoltageFloorCommand);
            Assert.Empty(filtered.CompatibleFamilies);
            Assert.Equal(new[] { S, HX }, filtered.CompatibleModels);
            Assert.Empty(MailboxFieldInfo.DescribedAs.ArrowLake.SupportedIf(entry => entry.SupportsFIVR).CompatibleModels);
        }

        [Fact]
        public void TileBeyondTheMailboxLimit_Throws()
        {
            // With one tile per core the tiles run from 0 to 23, which is more than the resolver
            // accepts, so the constructor throws.
            Assert.Throws<InvalidOperationException>(() => new MailboxFieldResolver(ProcessorFamily.ArrowLake, ArrowLakeS, new PlatformCores(24, i => i), 0));
        }
    }
}
