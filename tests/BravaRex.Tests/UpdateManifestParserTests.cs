/*
 * Feeds UpdateManifestParser one XML text and checks which packages and records survive, and how
 * their attributes land on the record interfaces. Only the ManifestVersion 1 package is kept. In
 * it, EntryVersion 1 records use long attribute names and later versions use short ones. Records
 * that lack a value the kept ones have, or carry an SKU, SKU code or entry version outside the
 * kept set, are dropped. Text that is not XML yields an empty container instead of an exception.
 */
using System;
using System.Linq;
using BravaRex.Common;
using Xunit;

namespace BravaRex.Tests
{
    public class UpdateManifestParserTests
    {
        /// <summary>
        /// The kept records are Desktop 9, Mobile 7, Work 5, Extreme 4 and Five. The version 4
        /// record without w is dropped, while the version 5 one with lowercase w='standard' is kept
        /// as Standard.
        /// </summary>
        private const string Manifest = @"<UpdateManifest Date='2025-03-01'>
  <UpgradePackage2 ManifestVersion='2' Version='9.0.0.0'>
    <ProcessorFamilyIds><Id>99</Id></ProcessorFamilyIds>
    <PlatformUpdateInfo><Record EntryVersion='2' l='Newer' m='N1' o='1' /></PlatformUpdateInfo>
  </UpgradePackage2>
  <UpgradePackage2 ManifestVersion='1' Version='2.1.0.7'>
    <ProcessorFamilyIds><Id>23</Id><Id>24</Id></ProcessorFamilyIds>
    <PlatformUpdateInfo>
      <Record EntryVersion='1' BrandString='Desktop 9' ProcessorNumber='X9' SkuType='desktop' TargetPL1='125' FusedIccMax='-1' IsOptimizedProcessor='yes' />
      <Record EntryVersion='1' ProcessorNumber='X8' SkuType='DESKTOP' />
      <Record EntryVersion='2' l='No number' o='1' />
      <Record EntryVersion='1' BrandString='Tablet' ProcessorNumber='T1' SkuType='TABLET' />
      <Record EntryVersion='2' l='Mobile 7' m='M7' o='2' c='52' i='TuningControlUndefinedValue' n='true' />
      <Record EntryVersion='2' l='Odd' m='O1' o='9' />
      <Record EntryVersion='3' l='Work 5' m='W5' o='3' p='true' r='52,51,50' s='1,x' />
      <Record EntryVersion='6' l='Future' m='F1' o='1' />
      <Record EntryVersion='4' l='No type' m='N4' o='1' />
      <Record EntryVersion='4' l='Extreme 4' m='E4' o='1' w='Extreme' x='45' />
      <Record EntryVersion='5' l='Five' m='F5' o='1' w='standard' dd='46,45' ee='90' />
    </PlatformUpdateInfo>
  </UpgradePackage2>
</UpdateManifest>";

        [Fact]
        public void Manifest_GivesEachRecordsFields_AndDropsWhatItCannotUse()
        {
            UpdateManifests container = UpdateManifestParser.ParseManifests(Manifest);

            Assert.Equal(new DateTime(2025, 3, 1), container.Date);
            UpdateManifest manifest = Assert.Single(container.Manifests);
            Assert.Equal(new Version(2, 1, 0, 7), manifest.Version);
            // Platform ids come from the Id elements in document order.
            Assert.Equal(new uint[] { 23, 24 }, manifest.SupportedPlatformIds);

            var records = manifest.IsoUpdateRecords.Cast<IISOUpdateRecord1>().ToList();
            Assert.Equal(new[] { "Desktop 9", "Mobile 7", "Work 5", "Extreme 4", "Five" }, records.Select(r => r.BrandString));
            Assert.Equal(new uint[] { 1, 2, 3, 4, 5 }, records.Select(r => r.EntryVersion));

            // FusedIccMax '-1' reads as 0xFFFFFFFF, and IsOptimizedProcessor 'yes' gives false,
            // whereas 'true' sets it in the next record.
            Assert.Equal((SKU_TYPE.DESKTOP, 125u, 0xFFFFFFFFu, false), (records[0].SkuType, records[0].TargetPL1, records[0].FusedIccMax, records[0].IsOptimizedProcessor));
            // In version 2 records, o=2 gives MOBILE, c fills the performance core ratio target,
            // and the TuningControlUndefinedValue keyword becomes 0xFFFFFFFF.
            Assert.Equal((SKU_TYPE.MOBILE, 52u, 0xFFFFFFFFu, true), (records[1].SkuType, records[1].PerformanceCoreRatioTarget, records[1].VoltageOffset, records[1].IsOptimizedProcessor));

            var v3 = (IISOUpdateRecord3)records[2];
            Assert.Equal(SKU_TYPE.WORKSTATION, records[2].SkuType);
            Assert.True(v3.ETVBDisable);
            Assert.Equal(new uint[] { 52, 51, 50 }, v3.ActivePCoreTargetSet);
            // One unreadable item, the x in '1,x', leaves the whole set empty rather than keeping
            // the 1.
            Assert.Empty(v3.TvbTargetTemp1Set);

            var v4 = (IISOUpdateRecord4)records[3];
            Assert.Equal((IsoType.Extreme, 45u), (v4.IsoType, v4.TargetRingRatio));

            var v5 = (IISOUpdateRecord5)records[4];
            Assert.Equal(new uint[] { 46, 45 }, v5.ActiveECoreTargetSet);
            Assert.Equal(90u, v5.PerCoreTvbTargetTemp1);
            Assert.Equal(IsoType.Standard, ((IISOUpdateRecord4)records[4]).IsoType);
        }

        [Fact]
        public void TextThatIsNotXml_GivesAnEmptyContainer()
        {
            UpdateManifests container = UpdateManifestParser.ParseManifests("not xml");

            Assert.Equal(default(DateTime), container.Date);
            Assert.Empty(container.Manifests);
        }
    }
}
