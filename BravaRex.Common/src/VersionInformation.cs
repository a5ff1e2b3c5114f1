/*
 * Reads the executing assembly's version and build configuration on first access and caches them
 * as strings, with both properties sharing one lock.
 */
using System;
using System.Linq;
using System.Reflection;

namespace BravaRex.Common
{
    /// <summary>
    /// Provides version information for the Xtu software stack.
    /// </summary>
    public static class VersionInformation
    {
        static object synchLock = new object();
        static string versionString = null;
        static string configurationString = null;
        /// <summary>
        /// Separate flag because configurationString stays null when the assembly has no
        /// configuration attribute, so null cannot mean not looked up yet. The version uses an
        /// empty check instead, since a version string is never empty.
        /// </summary>
        static bool configurationCached = false;

        /// <summary>
        /// Returns the current version of the Xtu software.
        /// </summary>
        static public string Version
        {
            get
            {
                lock (synchLock)
                {
                    if (string.IsNullOrEmpty(versionString))
                    {
                        // Version.ToString gives the dotted numeric form, for example 1.2.0.0.
                        versionString = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    }
                    return versionString;
                }
            }
        }

        /// <summary>
        /// Returns the current build configuration of Xtu (e.g. Debug or Release)
        /// </summary>
        static public string Configuration
        {
            get
            {
                lock (synchLock)
                {
                    if (!configurationCached)
                    {
                        // Matches the exact attribute type; with none, the string stays null and
                        // is still marked as cached.
                        AssemblyConfigurationAttribute attrib = Assembly.GetExecutingAssembly().GetCustomAttributes(false).SingleOrDefault(v => v.GetType() == typeof(AssemblyConfigurationAttribute)) as AssemblyConfigurationAttribute;
                        if (attrib != null)
                        {
                            configurationString = attrib.Configuration;
                        }
                        configurationCached = true;
                    }
                    return configurationString;
                }
            }
        }
    }
}
