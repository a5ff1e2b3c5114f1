/*
 * Turns update manifest text into UpdateManifests. ParseManifests loads the XML with DTDs
 * prohibited and size caps in place, reads the root Date and hands each UpgradePackage2 child to
 * ParseManifestNode. ParseManifestNode keeps only packages with the supported ManifestVersion,
 * reads Version and the family ids, and calls ParseUpdateRecords. ParseUpdateRecords picks a
 * record class from each entry's EntryVersion and fills it through the chained
 * UpdateRecordValuesVersion helpers. The small Parse helpers turn missing or unreadable attributes
 * into fallbacks instead of throwing. Failures are logged and shrink the result: a bad document
 * gives an empty container, and a bad package or record is dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;


namespace BravaRex.Common
{
    /// <summary>
    /// container class to hold all platform update manifests
    /// </summary>
    public class UpdateManifests
    {
        /// <summary>
        /// Date of the entire manifest file
        /// </summary>
        public DateTime Date { get; internal set; }

        /// <summary>
        /// All manifests in the update manifest file
        /// </summary>
        public IEnumerable<UpdateManifest> Manifests { get; internal set; }
    }

    /// <summary>
    /// Defines the structure of a manifest in the update.xml file
    /// </summary>
    public class UpdateManifest
    {
        /// <summary>
        /// Manifest version. Lets the Tuning Controller and TCUpdate code know which parsing rules to apply to the update.xml
        /// </summary>
        public int ManifestVersion { get; internal set; }

        /// <summary>
        /// Supported platform IDs in the gieven manifest
        /// </summary>
        public IEnumerable<uint> SupportedPlatformIds { get; internal set; }

        /// <summary>
        /// Verion of the current manifest
        /// </summary>
        public Version Version { get; internal set; }

        /// <summary>
        /// Settings entries for processors in this manifest
        /// </summary>
        public IEnumerable<ISOUpdateRecord> IsoUpdateRecords { get; internal set; }
    }

    /// <summary>
    /// used to parse the update manifest and create local objects corresponding to the update
    /// </summary>
    public static class UpdateManifestParser
    {
        // maximum manifest version the current tuning controller knows how to parse
        private const int SUPPORTED_MANIFEST_VERSION = 1;

        // 1 MB limit to un-expanded entities in the document (such as file attachments)
        // The code will return an error if this threshold is exceeded.
        private const long MAX_CHARACTERS_FROM_ENTITIES = 1048576;

        // 16 MB limit of the total size of the document - The code will return an error if this threshold is exceeded.
        private const long MAX_CHARACTERS_IN_DOCUMENT = 16777216;

        /// <summary>
        /// Exceptions while loading or reading the root are caught, logged and turned into an empty
        /// container with the default date. These include a null text (StringReader throws on it),
        /// a missing UpdateManifest root or Date, and unreadable date text. Packages that
        /// ParseManifestNode rejects are left out, so Manifests can hold fewer entries than there
        /// are UpgradePackage2 elements.
        /// </summary>
        public static UpdateManifests ParseManifests(string fullUpdateText)
        {
            List<UpdateManifest> manifests = new List<UpdateManifest>();

            try
            {
                // limit the contents we're allowed to evaluate in the XML file per XmlReader in .NET for improved safety
                XmlReaderSettings settings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null,
                    MaxCharactersFromEntities = MAX_CHARACTERS_FROM_ENTITIES,
                    MaxCharactersInDocument = MAX_CHARACTERS_IN_DOCUMENT,
                    IgnoreProcessingInstructions = true,
                    CloseInput = true
                };

                XDocument xDoc;
                using (StringReader reader = new StringReader(fullUpdateText))
                {
                    using (XmlReader xreader = XmlReader.Create(reader, settings))
                    {
                        // Loading through the restricted XmlReader applies the DTD ban and
                        // character caps to the whole document. A DOCTYPE or a document over a cap
                        // throws and ends in the empty container.
                        xDoc = XDocument.Load(xreader);
                    }
                }

                // A bare name selected from the document matches only a root element named
                // UpdateManifest. Any other root gives null, and the next line throws into the
                // catch.
                var root = xDoc.XPathSelectElement("UpdateManifest");
                var rawDate = root.Attribute("Date").Value;
                // DateTime.Parse reads the text with the current culture's formats. Text it cannot
                // read throws, and the whole file then yields the empty container.
                var date = DateTime.Parse(rawDate);


                foreach (XElement xmlManifest in root.XPathSelectElements("UpgradePackage2"))
                {
                    UpdateManifest manifest = ParseManifestNode(xmlManifest);

                    // Null means the package had another ManifestVersion or failed to parse. It is
                    // skipped so the remaining packages still load.
                    if (manifest != null)
                    {
                        manifests.Add(manifest);
                    }
                }

                UpdateManifests container = new UpdateManifests()
                {
                    Date = date,
                    Manifests = manifests
                };

                return container;
            }
            catch (Exception ex)
            {
                Log.LogWarning($"Could not parse update manifest: {ex}");
            }

            // The empty container carries a non-null list, so Manifests can be enumerated without
            // a null check.
            UpdateManifests emptyContainer = new UpdateManifests()
            {
                Date = default(DateTime),
                Manifests = new List<UpdateManifest>()
            };

            return emptyContainer;
        }

        /// <summary>
        /// Returns null when the ManifestVersion differs from SUPPORTED_MANIFEST_VERSION or any
        /// required piece is missing or unreadable. A missing attribute or ProcessorFamilyIds
        /// element throws on the null, a bad number throws a parse exception, and the catch below
        /// handles both. Errors inside ParseUpdateRecords never reach this catch, since that method
        /// handles its own.
        /// </summary>
        private static UpdateManifest ParseManifestNode(XElement node)
        {
            try
            {
                Log.LogInformation("Parsing Manifest Node");
                UpdateManifest manifest = new UpdateManifest();

                var rawManifestVersion = node.Attribute("ManifestVersion").Value;
                Log.LogInformation("  Manifest Version: " + rawManifestVersion);

                manifest.ManifestVersion = int.Parse(rawManifestVersion);

                // A higher or lower version is skipped without an error log. For example,
                // ManifestVersion 2 returns null here, with only the version logged above.
                if (manifest.ManifestVersion != SUPPORTED_MANIFEST_VERSION)
                {
                    return null;
                }

                var rawVersion = node.Attribute("Version").Value;
                Log.LogInformation("  Version: " + rawVersion);
                // Version.Parse needs two to four dot-separated numeric parts, as in "1.2.3". A
                // lone "1" throws and drops the package.
                Version version = Version.Parse(rawVersion);
                manifest.Version = version;

                List<uint> platformIds = new List<uint>();
                var rawProc = node.XPathSelectElement("ProcessorFamilyIds");
                // Each Id must be a plain unsigned integer. One bad id, such as "-1" or "0x10",
                // throws and drops the whole package, while an empty ProcessorFamilyIds gives an
                // empty id list.
                foreach (XElement xmlId in rawProc.XPathSelectElements("Id"))
                {
                    platformIds.Add(uint.Parse(xmlId.Value));
                }
                manifest.SupportedPlatformIds = platformIds;

                var settings = ParseUpdateRecords(node);
                manifest.IsoUpdateRecords = settings;
                return manifest;
            }
            catch (Exception e)
            {
                Log.LogError($"Could not parse manifest node: {e}");
            }

            return null;
        }


        // update record keys don't follow a strict convention. 
        // Use a "event-driven" parser instead rely on the XML DOM structure
        // p[n+1]-0 are the keys for all versions out there now, but new ones could be added for new versions
        // per our source architecture
        // note: non-sequential order of attributes cannot be used - XMLLinq will create spurious new nodes in a 
        // sibling order different from that listed in the code
        private static List<ISOUpdateRecord> ParseUpdateRecords(XElement xDoc)
        {
            // Builds one record for each child of the single PlatformUpdateInfo that carries an
            // EntryVersion. The entry version picks the record class and the helpers to run: each
            // later version runs every earlier helper in order and ANDs the results, so a missing
            // key drops only that record. An exception mid-loop stops the walk and returns the
            // records gathered so far.
            List<ISOUpdateRecord> processorSettingsList = new List<ISOUpdateRecord>();

            var rawUpdateData = xDoc.XPathSelectElements("PlatformUpdateInfo");
            // Zero or several PlatformUpdateInfo blocks give an empty list. The package itself
            // still loads, just with no records.
            if (1 != rawUpdateData.Count())
            {
                Log.LogInformation("UpdateProcessing: Incorrect number of PlatformUpdateInfo blocks in the update.xml. Cancelling update");
                return processorSettingsList;
            }

            XElement rawFirst = rawUpdateData.First();

            try
            {
                foreach (var platformBlock in rawFirst.Elements())
                {
                    // Children without EntryVersion are passed over. For the rest, a non-numeric
                    // value such as "v2" makes Int32.Parse throw, which ends the whole loop
                    // through the catch instead of skipping just this entry.
                    if (null != platformBlock.Attribute("EntryVersion"))
                    {
                        // this will grow every time we add a new record - increment this per observed max key used
                        int entryVersion = Int32.Parse(platformBlock.Attribute("EntryVersion").Value);

                        bool allFieldsParsed = false;
                        switch (entryVersion)
                        {
                            // Version 1 reads long descriptive attribute names and repeats the
                            // checks of UpdateRecordValuesVersion2, except that it matches SKU
                            // names where that helper matches digits.
                            case 1:
                                {
                                    var v1ISOUpdateRecord = new ISOUpdateRecord1();
                                    v1ISOUpdateRecord.EntryVersion = (uint)entryVersion;
                                    // ParseDate substitutes the current time when Date is missing
                                    // or unreadable, so a version 1 Timestamp never stays at
                                    // DateTime.MinValue.
                                    v1ISOUpdateRecord.Timestamp = ParseDate(platformBlock.Attribute("Date"));
                                    v1ISOUpdateRecord.PerformanceCoreRatioTarget = ParseValue(platformBlock.Attribute("PerformanceCoreRatioTarget"));
                                    v1ISOUpdateRecord.EfficientCoreRatioTarget = ParseValue(platformBlock.Attribute("EfficientCoreRatioTarget"));
                                    v1ISOUpdateRecord.FusedPL1Max = ParseValue(platformBlock.Attribute("FusedPL1Max"));
                                    v1ISOUpdateRecord.TargetPL1 = ParseValue(platformBlock.Attribute("TargetPL1"));
                                    v1ISOUpdateRecord.TargetPL2 = ParseValue(platformBlock.Attribute("TargetPL2"));
                                    v1ISOUpdateRecord.FusedIccMax = ParseValue(platformBlock.Attribute("FusedIccMax"));
                                    v1ISOUpdateRecord.VoltageOffset = ParseValue(platformBlock.Attribute("VoltageOffset"));
                                    v1ISOUpdateRecord.AVX2Offset = ParseValue(platformBlock.Attribute("AVX2Offset"));
                                    v1ISOUpdateRecord.AVX512Offset = ParseValue(platformBlock.Attribute("AVX512Offset"));
                                    v1ISOUpdateRecord.BrandString = ParseString(platformBlock.Attribute("BrandString"));
                                    v1ISOUpdateRecord.ProcessorNumber = ParseString(platformBlock.Attribute("ProcessorNumber"));

                                    // not thrilled about this, but if the value is nonTBooleanparsable, we want this to be false for the next section parsing logic
                                    if (platformBlock.Attribute("IsOptimizedProcessor") != null)
                                    {
                                        bool optimizedValue = false;
                                        // If the attribute is absent, the constructor's false
                                        // stays. If present, text that bool.TryParse rejects, such
                                        // as "yes" or "1", also gives false.
                                        bool retVal = bool.TryParse(platformBlock.Attribute("IsOptimizedProcessor").Value, out optimizedValue);
                                        if (!retVal)
                                        {
                                            v1ISOUpdateRecord.IsOptimizedProcessor = false;
                                        }
                                        else
                                        {
                                            v1ISOUpdateRecord.IsOptimizedProcessor = optimizedValue;
                                        }
                                    }

                                    // The SKU text is matched by substring, ignoring case, in the
                                    // order desktop, mobile, workstation, so "Mobile Workstation"
                                    // becomes MOBILE. A missing SKU, or one containing none of the
                                    // three words, leaves hasValidSKU false and discards the
                                    // record.
                                    bool hasValidSKU = false;
                                    if (platformBlock.Attribute("SkuType") != null)
                                    {
                                        string skuTypeValue = ParseString(platformBlock.Attribute("SkuType"));
                                        if (skuTypeValue.IndexOf("DESKTOP", StringComparison.OrdinalIgnoreCase) >= 0)
                                        {
                                            v1ISOUpdateRecord.SkuType = SKU_TYPE.DESKTOP;
                                            hasValidSKU = true;
                                        }
                                        else if (skuTypeValue.IndexOf("MOBILE", StringComparison.OrdinalIgnoreCase) >= 0)
                                        {
                                            v1ISOUpdateRecord.SkuType = SKU_TYPE.MOBILE;
                                            hasValidSKU = true;
                                        }
                                        else if (skuTypeValue.IndexOf("WORKSTATION", StringComparison.OrdinalIgnoreCase) >= 0)
                                        {
                                            v1ISOUpdateRecord.SkuType = SKU_TYPE.WORKSTATION;
                                            hasValidSKU = true;
                                        }
                                    }

                                    // Only the brand, processor number and SKU decide whether the
                                    // record is kept. Every numeric field may be undefined and the
                                    // record still passes.
                                    allFieldsParsed = (string.IsNullOrEmpty(v1ISOUpdateRecord.BrandString) == false) && (string.IsNullOrEmpty(v1ISOUpdateRecord.ProcessorNumber) == false) && hasValidSKU == true;

                                    if (allFieldsParsed && (v1ISOUpdateRecord != null))
                                    {
                                        processorSettingsList.Add(v1ISOUpdateRecord);
                                    }
                                    else
                                    {
                                        Log.LogError("LoadUpdateISOValues: Record is missing key information. Discarding update record.");
                                    }

                                    break;
                                }

                            // Version 2 keeps the version 1 record class but reads the short keys
                            // b through o through the shared helper.
                            case 2:
                                {
                                    var v1ISOUpdateRecord = new ISOUpdateRecord1();
                                    allFieldsParsed = UpdateRecordValuesVersion2(platformBlock, entryVersion, v1ISOUpdateRecord);

                                    if (allFieldsParsed && (v1ISOUpdateRecord != null))
                                    {
                                        processorSettingsList.Add(v1ISOUpdateRecord);
                                    }
                                    else
                                    {
                                        Log.LogError("LoadUpdateISOValues: Record is missing key information. Discarding update record.");
                                    }

                                    break;
                                }

                            // Both helpers run, because &= on bools does not short-circuit.
                            // UpdateRecordValuesVersion3 always returns true, so only the version
                            // 2 keys can reject this record.
                            case 3:
                                {
                                    var v3ISOUpdateRecord = new ISOUpdateRecord3();
                                    allFieldsParsed = UpdateRecordValuesVersion2(platformBlock, entryVersion, v3ISOUpdateRecord);
                                    allFieldsParsed &= UpdateRecordValuesVersion3(platformBlock, v3ISOUpdateRecord);

                                    if (allFieldsParsed && (v3ISOUpdateRecord != null))
                                    {
                                        processorSettingsList.Add(v3ISOUpdateRecord);
                                    }
                                    else
                                    {
                                        Log.LogError("LoadUpdateISOValues: Record is missing key information. Discarding update record.");
                                    }
                                    break;
                                }

                            case 4:
                                {
                                    var v4ISOUpdateRecord = new ISOUpdateRecord4();
                                    // Every helper runs even after an earlier one fails, so the
                                    // record is fully filled before it is kept or dropped.
                                    allFieldsParsed = UpdateRecordValuesVersion2(platformBlock, entryVersion, v4ISOUpdateRecord);
                                    allFieldsParsed &= UpdateRecordValuesVersion3(platformBlock, v4ISOUpdateRecord);
                                    // A missing or unreadable w attribute discards this record.
                                    allFieldsParsed &= UpdateRecordValuesVersion4(platformBlock, v4ISOUpdateRecord);

                                    if (allFieldsParsed && (v4ISOUpdateRecord != null))
                                    {
                                        processorSettingsList.Add(v4ISOUpdateRecord);
                                    }
                                    else
                                    {
                                        Log.LogError("LoadUpdateISOValues: Record is missing key information. Discarding update record.");
                                    }

                                    break;
                                }

                            // The version 5 helper always returns true, so dd through ll never
                            // reject a record. The version 2 keys and w still can.
                            case 5:
                                {
                                    var v5ISOUpdateRecord = new ISOUpdateRecord5();
                                    allFieldsParsed = UpdateRecordValuesVersion2(platformBlock, entryVersion, v5ISOUpdateRecord);
                                    allFieldsParsed &= UpdateRecordValuesVersion3(platformBlock, v5ISOUpdateRecord);
                                    allFieldsParsed &= UpdateRecordValuesVersion4(platformBlock, v5ISOUpdateRecord);
                                    allFieldsParsed &= UpdateRecordValuesVersion5(platformBlock, v5ISOUpdateRecord);

                                    if (allFieldsParsed && (v5ISOUpdateRecord != null))
                                    {
                                        processorSettingsList.Add(v5ISOUpdateRecord);
                                    }
                                    else
                                    {
                                        Log.LogError("LoadUpdateISOValues: Record is missing key information. Discarding update record.");
                                    }

                                    break;
                                }

                            // Unknown versions, such as 0 or 6, are logged and skipped, and the
                            // loop moves on to the next child.
                            default:
                                {
                                    Log.LogWarning("UpdateProcessing: Encountered unknown ISO record type: " + entryVersion);
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Records added before the exception stay in the returned list.
                Log.LogError("UpdateStorageManager: cannot parse local update.xml file: " + e.ToString());
            }
            return processorSettingsList;
        }

        /// <summary>
        /// ActiveECoreTargetSet comes from dd. Temperature and offset keys alternate: ee/ff and
        /// gg/hh are the two per-core temperature/offset pairs, and ii/jj and kk/ll the two E-core
        /// pairs. Missing values become the undefined marker or an empty list.
        /// </summary>
        private static bool UpdateRecordValuesVersion5(XElement platformBlock, ISOUpdateRecord5 updateRecord)
        {
            updateRecord.ActiveECoreTargetSet = ParseUintList(platformBlock.Attribute("dd"));
            updateRecord.PerCoreTvbTargetTemp1 = ParseValue(platformBlock.Attribute("ee"));
            updateRecord.PerCoreTvbTargetOffset1 = ParseValue(platformBlock.Attribute("ff"));
            updateRecord.PerCoreTvbTargetTemp2 = ParseValue(platformBlock.Attribute("gg"));
            updateRecord.PerCoreTvbTargetOffset2 = ParseValue(platformBlock.Attribute("hh"));
            updateRecord.PerECoreTvbTargetTemp1 = ParseValue(platformBlock.Attribute("ii"));
            updateRecord.PerECoreTvbTargetOffset1 = ParseValue(platformBlock.Attribute("jj"));
            updateRecord.PerECoreTvbTargetTemp2 = ParseValue(platformBlock.Attribute("kk"));
            updateRecord.PerECoreTvbTargetOffset2 = ParseValue(platformBlock.Attribute("ll"));

            return true;
        }

        private static bool UpdateRecordValuesVersion4(XElement platformBlock, ISOUpdateRecord4 updateRecord)
        {
            // The w attribute is matched ignoring case; a missing or unreadable one makes the caller
            // discard this record alone.
            bool hasIsoType = Enum.TryParse(ParseString(platformBlock.Attribute("w")), true, out IsoType isoType);
            // When parsing fails, isoType holds default(IsoType) and overwrites the constructor's
            // Standard. The false result then makes the caller drop the record, so that value is
            // never kept.
            updateRecord.IsoType = isoType;
            updateRecord.TargetRingRatio = ParseValue(platformBlock.Attribute("x"));
            updateRecord.TargetFavoredCoreRatio = ParseValue(platformBlock.Attribute("y"));
            updateRecord.FavoredCoreTemp1 = ParseValue(platformBlock.Attribute("z"));
            updateRecord.FavoredCoreTemp2 = ParseValue(platformBlock.Attribute("aa"));
            updateRecord.FavoredCoreTVBOffset1 = ParseValue(platformBlock.Attribute("bb"));
            updateRecord.FavoredCoreTVBOffset2 = ParseValue(platformBlock.Attribute("cc"));

            return hasIsoType;
        }

        /// <summary>
        /// Takes the interface so that the version 3, 4 and 5 records share one helper. p and q are
        /// true only for text bool.TryParse reads as true, so a missing p turns ETVBDisable from
        /// its constructor's true to false. Each list replaces the constructor's empty list.
        /// </summary>
        private static bool UpdateRecordValuesVersion3(XElement platformBlock, IISOUpdateRecord3 updateRecord)
        {
            updateRecord.ETVBDisable = ParseBool(platformBlock.Attribute("p"));
            updateRecord.TVBEnabled = ParseBool(platformBlock.Attribute("q"));
            updateRecord.ActivePCoreTargetSet = ParseUintList(platformBlock.Attribute("r"));
            updateRecord.TvbTargetTemp1Set = ParseUintList(platformBlock.Attribute("s"));
            updateRecord.TvbTargetOffset1Set = ParseUintList(platformBlock.Attribute("t"));
            updateRecord.TvbTargetTemp2Set = ParseUintList(platformBlock.Attribute("u"));
            updateRecord.TvbTargetOffset2Set = ParseUintList(platformBlock.Attribute("v"));

            return true;
        }

        /// <summary>
        /// Fills the fields common to entry versions 2 and up from keys b through o. It reports
        /// true only when l and m are non-empty and o holds a recognized SKU.
        /// </summary>
        private static bool UpdateRecordValuesVersion2(XElement platformBlock, Int32 EntryVersion, IISOUpdateRecord1 updateRecord)
        {
            updateRecord.EntryVersion = (uint)EntryVersion;
            updateRecord.Timestamp = ParseDate(platformBlock.Attribute("b"));
            updateRecord.PerformanceCoreRatioTarget = ParseValue(platformBlock.Attribute("c"));
            updateRecord.EfficientCoreRatioTarget = ParseValue(platformBlock.Attribute("d"));
            updateRecord.FusedPL1Max = ParseValue(platformBlock.Attribute("e"));
            updateRecord.TargetPL1 = ParseValue(platformBlock.Attribute("f"));
            updateRecord.TargetPL2 = ParseValue(platformBlock.Attribute("g"));
            updateRecord.FusedIccMax = ParseValue(platformBlock.Attribute("h"));
            updateRecord.VoltageOffset = ParseValue(platformBlock.Attribute("i"));
            updateRecord.AVX2Offset = ParseValue(platformBlock.Attribute("j"));
            updateRecord.AVX512Offset = ParseValue(platformBlock.Attribute("k"));
            updateRecord.BrandString = ParseString(platformBlock.Attribute("l"));
            updateRecord.ProcessorNumber = ParseString(platformBlock.Attribute("m"));

            // if it's there, but unparsable, we want the false value used
            updateRecord.IsOptimizedProcessor = ParseBool(platformBlock.Attribute("n"));

            bool hasSKUType = false;
            // o is matched by substring in the order 1, 2, 3, so "12" and "21" both count as
            // desktop because they contain 1. Text such as "4" leaves hasSKUType false.
            if (platformBlock.Attribute("o") != null)
            {
                string skuType = ParseString(platformBlock.Attribute("o"));
                if (skuType.IndexOf("1", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    updateRecord.SkuType = SKU_TYPE.DESKTOP;
                    hasSKUType = true;
                }
                else if (skuType.IndexOf("2", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    updateRecord.SkuType = SKU_TYPE.MOBILE;
                    hasSKUType = true;
                }
                else if (skuType.IndexOf("3", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    updateRecord.SkuType = SKU_TYPE.WORKSTATION;
                    hasSKUType = true;
                }
            }

            // Numeric and date fields never cause rejection, since their helpers fall back instead
            // of failing.
            bool missingKeys = (string.IsNullOrEmpty(updateRecord.BrandString) || string.IsNullOrEmpty(updateRecord.ProcessorNumber)) || (hasSKUType == false);
            return (!missingKeys);
        }

        /// <summary>
        /// Returns the undefined marker for a missing attribute, empty text,
        /// TuningControlUndefinedValue in any case, or text uint.TryParse rejects, such as "-5",
        /// "1.5" or "4294967296". "42" gives 42.
        /// </summary>
        private static uint ParseValue(XAttribute attributeValue)
        {
            uint val = 0;
            if (attributeValue == null)
            {
                return (uint)TuningValueConstants.Global.Undefined;
            }

            string attributeRawValue = attributeValue.Value;
            if (!string.IsNullOrEmpty(attributeRawValue))
            {
                if (attributeRawValue.Equals("TuningControlUndefinedValue", StringComparison.OrdinalIgnoreCase))
                {
                    return (uint)TuningValueConstants.Global.Undefined;
                }

                if (!uint.TryParse(attributeRawValue, out val))
                {
                    return (uint)TuningValueConstants.Global.Undefined;
                }
            }
            else
            {
                return (uint)TuningValueConstants.Global.Undefined;
            }
            return val;
        }

        /// <summary>
        /// Falls back to the local current time, not DateTime.MinValue, when the attribute is
        /// missing or unreadable. Readable text is parsed with the current culture.
        /// </summary>
        private static DateTime ParseDate(XAttribute attributeValue)
        {
            if (attributeValue == null)
            {
                return DateTime.Now;
            }

            string attributeRawValue = attributeValue.Value;
            DateTime dt;
            if (!DateTime.TryParse(attributeRawValue, out dt))
            {
                return DateTime.Now;
            }

            return dt;
        }

        /// <summary>
        /// Gives true only for text bool.TryParse reads as true, such as "True" or "TRUE". A
        /// missing attribute, "1", "yes" and "false" all give false.
        /// </summary>
        private static bool ParseBool(XAttribute attributeValue)
        {
            if (attributeValue == null)
            {
                return false;
            }

            string attributeRawValue = attributeValue.Value;
            bool parseResult;
            bool parsed = bool.TryParse(attributeRawValue, out parseResult);
            return (parsed && parseResult);
        }

        /// <summary>
        /// Splits on commas and parses each piece as a uint. "10,20,30" gives [10, 20, 30], but
        /// "10,,30" or "10,x" gives [], because one bad piece empties the result. A missing
        /// attribute gives []. An empty value also gives [], since Split yields one empty piece
        /// that fails to parse.
        /// </summary>
        private static List<uint> ParseUintList(XAttribute attributeValue)
        {
            List<uint> returnVal = new List<uint>();
            if (attributeValue != null)
            {
                string[] values = attributeValue.Value.Split(',');

                foreach (var item in values)
                {
                    uint retVal;
                    if (uint.TryParse(item, out retVal))
                    {
                        returnVal.Add(retVal);
                    }
                    else
                    {
                        return new List<uint>(); // an error here voids out the whole add
                    }
                }
            }
            return returnVal;
        }

        /// <summary>
        /// A missing attribute gives string.Empty rather than null. The key checks treat that like
        /// an empty value, and IndexOf can run on it without a null check.
        /// </summary>
        private static string ParseString(XAttribute attributeValue)
        {
            if (attributeValue != null)
            {
                return attributeValue.Value;
            }
            return string.Empty;
        }
    }

}
