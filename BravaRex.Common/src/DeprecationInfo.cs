using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BravaRex.Common
{
    public enum DeprecationType
    {
        None,

        /// <summary>
        /// [Obsolete] as a warning: the id still works.
        /// </summary>
        Warning,

        /// <summary>
        /// [Obsolete] as an error: the id no longer exists.
        /// </summary>
        Error
    }

    public class DeprecationInfo
    {
        public DeprecationType Type { get; set; }

        public string Message { get; set; }
    }

    public static class DeprecationHelpers
    {
        /// <summary>
        /// Maps each id that the type marks [Obsolete] to its deprecation: public static uint and
        /// int constants, and every element of public static IReadOnlyList&lt;uint&gt; properties.
        /// </summary>
        public static Dictionary<uint, DeprecationInfo> LoadDeprecationStatus(Type type)
        {
            Dictionary<uint, DeprecationInfo> status = new Dictionary<uint, DeprecationInfo>();

            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && (f.FieldType == typeof(uint) || f.FieldType == typeof(int))))
            {
                ObsoleteAttribute obsolete = field.GetCustomAttribute<ObsoleteAttribute>();
                if (obsolete != null)
                {
                    status[unchecked((uint)Convert.ToInt64(field.GetRawConstantValue()))] = ToInfo(obsolete);
                }
            }

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(IReadOnlyList<uint>)))
            {
                ObsoleteAttribute obsolete = property.GetCustomAttribute<ObsoleteAttribute>();
                if (obsolete != null)
                {
                    foreach (uint id in (IReadOnlyList<uint>)property.GetValue(null))
                    {
                        status[id] = ToInfo(obsolete);
                    }
                }
            }

            return status;
        }

        private static DeprecationInfo ToInfo(ObsoleteAttribute obsolete)
        {
            return new DeprecationInfo
            {
                Type = obsolete.IsError ? DeprecationType.Error : DeprecationType.Warning,
                Message = obsolete.Message
            };
        }
    }
}
