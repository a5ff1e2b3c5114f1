using System;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex.Common
{
    /// <summary>
    /// A value handed to the initialization methods that declare a parameter of this name. A
    /// parameter with no LibraryName serves every library.
    /// </summary>
    public class ConfigurationParameter
    {
        public string LibraryName { get; set; }

        public string ParameterName { get; set; }

        public object ParameterValue { get; set; }
    }

    /// <summary>
    /// Marks a class whose initialization methods UnityInitialization runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InitializationFixtureAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a public static method that UnityInitialization runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InitializationMethodAttribute : Attribute
    {
    }

    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when any item meets the predicate.
        /// </summary>
        public static bool Contains<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            return items.Any(predicate);
        }
    }
}
