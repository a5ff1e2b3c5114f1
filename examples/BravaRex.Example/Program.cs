/*
 * A console tool that parses an update-manifest file and prints each manifest's version, platform
 * ids and IISOUpdateRecord1 records. It then prints the name and any deprecation notice for each
 * control id given after the file. UpdateManifestParser and ControlIdHelper do the parsing and
 * naming. Main only reads the arguments, formats the output, and returns 1 when no arguments are
 * given and 0 otherwise.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BravaRex.Common;

namespace BravaRex.Example
{
    /// <summary>
    /// Prints the manifests of an update-manifest file and the names of control ids:
    /// BravaRex.Example.exe UPDATE.XML [CONTROL-ID ...]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: BravaRex.Example.exe UPDATE.XML [CONTROL-ID ...]");
                return 1;
            }

            // Sends Trace output to the console, so anything traced during parsing appears beside
            // the report.
            Trace.Listeners.Add(new ConsoleTraceListener());

            // A path that does not exist is parsed as empty text instead of raising an error.
            string text = File.Exists(args[0]) ? File.ReadAllText(args[0]) : string.Empty;
            UpdateManifests container = UpdateManifestParser.ParseManifests(text);
            Console.WriteLine("{0}: {1} manifest(s), dated {2:yyyy-MM-dd}", args[0], container.Manifests.Count(), container.Date);
            foreach (UpdateManifest manifest in container.Manifests)
            {
                Console.WriteLine("Manifest {0}, platforms {1}", manifest.Version, string.Join(", ", manifest.SupportedPlatformIds));
                foreach (IISOUpdateRecord1 record in manifest.IsoUpdateRecords.OfType<IISOUpdateRecord1>())
                {
                    Console.WriteLine("  Record v{0}: {1} | {2} | {3}", record.EntryVersion, record.BrandString, record.ProcessorNumber, record.SkuType);
                }
            }

            foreach (string arg in args.Skip(1))
            {
                // A non-numeric argument is reported and skipped, and it does not change the exit
                // code.
                if (!uint.TryParse(arg, out uint controlId))
                {
                    Console.WriteLine("{0}: not a control id", arg);
                    continue;
                }

                DeprecationInfo deprecation = ControlIdHelper.GetDeprecationStatus(controlId);
                Console.WriteLine(deprecation.Type == DeprecationType.None
                    ? ControlIdHelper.ControlIdToString(controlId)
                    : string.Format("{0} deprecated: {1}", ControlIdHelper.ControlIdToString(controlId), deprecation.Message));
            }

            return 0;
        }
    }
}
