/*
 * Builds the fixed table of BIOS mailbox fields when the resolver is constructed and exposes it
 * through Fields. Each entry is chained from a fresh BiosMailboxFieldInfo. The chain sets an id, a
 * display name, a read command and parameters, and, for writable fields, a write command and
 * parameters. SupportedBy then tags the entry with the processor families and platform type it
 * applies to. Entries that skip WriteCommandIs keep the default write command and zero write
 * parameters.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BravaRex.Common
{
    public class BiosMailboxFieldResolver
    {
        public BiosMailboxFieldResolver()
        {
            // Fields starts as an empty list so it is never null while the table is being built.
            Fields = new List<BiosMailboxFieldInfo>();
            InitializeBiosMailboxFields();
        }

        /// <summary>
        /// Only the resolver can replace the list, but callers receive the list object itself and
        /// can add or remove entries.
        /// </summary>
        public List<BiosMailboxFieldInfo> Fields { get; private set; }

        /// <summary>
        /// Some commands are shared by several fields, which are then told apart by their
        /// parameters. The two RocketLake fields use one command for both reading and writing, and
        /// they differ in WriteParam1: 0x01 for VR PS4 Policy and 0x00 for Edram Frequency. The two
        /// AlderLake fields share OC_INTERFACE and differ only in ReadParam1: 0x0E for the core
        /// disable mask and 0x02 for FLL_OC_MODE.
        /// </summary>
        void InitializeBiosMailboxFields()
        {
            Log.LogImportant("Initializing BiosMailboxFields");

            // Locks on the instance itself for the whole build, so other code that locks the same
            // object waits until the finished table is in place.
            lock (this)
            {
                // The list is assembled in a local variable first, so Fields never points to a
                // half-filled table.
                var retVal = new List<BiosMailboxFieldInfo>
                {
                    BiosMailboxFieldInfo.DescribedAs.IdIs(BiosMailboxId.SAGV_CONFIG_HANDLER)
                        .NameIs("VR PS4 Policy")
                        .ReadCommandIs(BiosMailboxCommand.CMD_SAGV_CONFIG_HANDLER)
                        .WriteCommandIs(BiosMailboxCommand.CMD_SAGV_CONFIG_HANDLER)
                        .ReadParam1Is(0x00)
                        .ReadParam2Is(0)
                        .WriteParam1Is(0x01)
                        .WriteParam2Is(0)
                        .SupportedBy
                            (
                                ProcessorFamily.RocketLake
                                , ProcessorFamily.None
                                , PlatformType.Client
                            ),

                    BiosMailboxFieldInfo.DescribedAs.IdIs(BiosMailboxId.EDRAM_RATIO)
                        .NameIs("Edram Frequency")
                        .ReadCommandIs(BiosMailboxCommand.CMD_EDRAM_RATIO)
                        .WriteCommandIs(BiosMailboxCommand.CMD_EDRAM_RATIO)
                        .ReadParam1Is(0x00)
                        .ReadParam2Is(0)
                        .WriteParam1Is(0x00)
                        .WriteParam2Is(0)
                        .SupportedBy
                            (
                                ProcessorFamily.RocketLake
                                , ProcessorFamily.None
                                , PlatformType.Client
                            ),

                    BiosMailboxFieldInfo.DescribedAs.IdIs(BiosMailboxId.DISABLED_IA_CORES_MASK)
                        .NameIs("Per-Core Disable Mask")
                        .ReadCommandIs(BiosMailboxCommand.OC_INTERFACE)
                        .ReadParam1Is(0x0E)
                        .ReadParam2Is(0)
                        .SupportedBy
                            (
                                ProcessorFamily.AlderLake
                                , ProcessorFamily.None
                                , PlatformType.Client
                            ),

                    BiosMailboxFieldInfo.DescribedAs.IdIs(BiosMailboxId.FLL_OC_MODE)
                        .NameIs("FLL_OC_MODE")
                        .ReadCommandIs(BiosMailboxCommand.OC_INTERFACE)
                        .ReadParam1Is(0x02)
                        .ReadParam2Is(0)
                        .SupportedBy
                            (
                                ProcessorFamily.AlderLake
                                , ProcessorFamily.None
                                , PlatformType.Client
                            ),

                        BiosMailboxFieldInfo.DescribedAs.IdIs(BiosMailboxId.IS_RPL_REFRESH)
                        .NameIs("IS_RPL_REFRESH")
                        .ReadCommandIs(BiosMailboxCommand.MAILBOX_BIOS_CMD_PROJECT_SPECIFIC_INTERFACE)
                        .ReadParam1Is(0x03)
                        .ReadParam2Is(0)
                                .RaptorLakeS
                                .RaptorLakeP
                };

                // A single reference swap, so Fields moves straight from the empty list to the
                // complete table.
                Fields = retVal;
            }

            // Logged after the lock is released; together with the opening log entry, it brackets
            // the table construction in the log.
            Log.LogImportant("BiosMailboxFields Initialized");
        }
    }
}
