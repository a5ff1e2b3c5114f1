namespace BravaRex.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Class to serialize and deserialize text in pipe format
    /// </summary>
    /// <typeparam name="T">Type of class to serialize</typeparam>
    public partial class PipeSerializer<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PipeSerializer{T}"/> class.
        /// </summary>
        /// <exception cref="InvalidOperationException">If the type T does not contain a default constructor</exception>
        public PipeSerializer()
        {
            // Value types always have a non-null default and need no constructor; reference types
            // must have a public parameterless constructor for rows to be created.
            if (default(T) == null && typeof(T).GetConstructor(new Type[] { }) == null)
            {
                throw new InvalidOperationException("Type " + typeof(T).Name + " does not contain default constructor or default value");
            }
        }

        /// <summary>
        /// Deserializes data from pipe (or, better, pipe like) format
        /// </summary>
        /// <param name="serializedData">The incoming pipe format string</param>
        /// <exception cref="InvalidOperationException">Thrown if the serialized data does not match the type of this serializer</exception>
        /// <returns>List of strongly typed objects</returns>
        public List<T> DeserializeFromPipes(string serializedData)
        {
            Contract.Assert(serializedData != null, "Input serialization string was null");

            if (serializedData == null)
            {
                 return null;
            }

            // Empty lines are dropped, so blank lines between rows are ignored and a table with
            // only blank lines counts as empty.
            string[] lines = serializedData.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            List<T> items = new List<T>();

            // Nothing in, nothing out
            if (lines.Length <= 1)
            {
                return items;
            }

            // Double check that the class can be serialized
            ConstructorInfo defaultConstructor = typeof(T).GetConstructor(new Type[] { });
            if (default(T) == null && defaultConstructor == null)
            {
                throw new InvalidOperationException("Type " + typeof(T).Name + " does not contain default constructor or default value");
            }

            // Parse the header
            List<MemberInfo> properties = new List<MemberInfo>();
            // Header names are trimmed and matched against public instance fields and properties;
            // an unknown column is stored as null so positions still line up with the data rows.
            foreach (string headerPropertyName in lines[0].Split('|'))
            {
                var members = typeof(T).GetMember(headerPropertyName.Trim(), MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance);
                properties.Add(members.Length > 0 ? members[0] : null);
            }

            // Go through each of the other items
            for (int i = 1; i < lines.Length; i++)
            {
                // For value types the default instance is used as is; only reference types are
                // built through the constructor.
                T newItem = default;

                // If this is an object, then construct it
                if (newItem == null)
                {
                    newItem = (T)defaultConstructor.Invoke(null);
                }

                var elements = lines[i].Split(new char[] { '|' }, StringSplitOptions.None);
                // Split keeps empty entries, so "|a|b|" yields three cells, and each row must have
                // as many cells as the header.
                if (elements.Length != properties.Count)
                {
                    throw new DataMisalignedException(string.Format("Line {0} does not match the header {1}", lines[i], lines[0]));
                }

                // element 0 is special
                // element N is special
                // everything else is normal
                for (int j = 1; j < properties.Count - 1; j++)
                {
                    // A header name that matched no member left a null here: its cells are skipped.
                    if (properties[j] == null)
                    {
                        continue;
                    }

                    if (properties[j].MemberType == MemberTypes.Field)
                    {
                        var fi = typeof(T).GetField(properties[j].Name, BindingFlags.Public | BindingFlags.Instance);
                        SetFieldValue(fi, ref newItem, elements[j]);
                    }
                    else if (properties[j].MemberType == MemberTypes.Property)
                    {
                        var pi = typeof(T).GetProperty(properties[j].Name, BindingFlags.Public | BindingFlags.Instance);
                        SetPropertyValue(pi, ref newItem, elements[j]);
                    }
                    else
                    {
                        throw new InvalidOperationException("Only fields and properties are supported");
                    }
                }

                items.Add(newItem);
            }

            return items;
        }

        /// <summary>
        /// Serializes a queryable object output into a pipe delimited string
        /// </summary>
        /// <param name="data">A list of records to serialize</param>
        /// <returns>A string containing the serialized data</returns>
        /// <exception cref="InvalidOperationException">If the type T does not contain a default constructor</exception>
        public string SerializeToPipes(List<T> data)
        {
            if (data == null)
            {
                return String.Empty;
            }

            StringBuilder sb = new StringBuilder();
            List<PropertyInfo> publicProperties = new List<PropertyInfo>();
            Dictionary<string, int> propertyPadding = new Dictionary<string, int>();

            // Build the header row
            sb.Append('|');
            foreach (PropertyInfo pi in typeof(T).GetProperties())
            {
                if (IsPropertyValid(pi))
                {
                    // Each column is as wide as its longest value or its name, e.g. name "Id" with
                    // values 7 and 1234 gives width 4.
                    propertyPadding[pi.Name] = CalculatePadding(pi, data);

                    sb.Append(pi.Name.PadRight(propertyPadding[pi.Name])).Append('|');
                    publicProperties.Add(pi);
                }
            }

            sb.AppendLine();

            // Build all the records we need
            foreach (T val in data)
            {
                sb.Append('|');

                foreach (PropertyInfo pi in publicProperties)
                {
                    sb.Append(Convert.ToString(GetPropertyValue(pi, val)).PadRight(propertyPadding[pi.Name])).Append('|');
                }

                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets a property value from a string in a type safe manner
        /// </summary>
        /// <param name="pi">PropertyInfo object describing the property to set</param>
        /// <param name="currentObject">Object to have the property set</param>
        /// <param name="value">String containing the new value for the property</param>
        private static void SetPropertyValue(PropertyInfo pi, ref T currentObject, string value)
        {
            object output = null;
            if (pi.PropertyType.IsEnum)
            {
                // Enum cells are not trimmed before parsing, unlike other types, so padding spaces
                // can make Enum.Parse fail.
                output = Enum.Parse(pi.PropertyType, value);
            }
            else
            {
                // Value is trimmed to strip the column padding that SerializeToPipes adds;
                // conversion uses the current culture.
                output = Convert.ChangeType(value.Trim(), pi.PropertyType);
            }

            // The item is boxed once and written back, so a property of a struct T is set on
            // currentObject itself and not on a copy.
            object boxed = currentObject;
            pi.SetValue(boxed, output);
            currentObject = (T)boxed;
        }

        /// <summary>
        /// Retrieves the value of a generic property
        /// </summary>
        /// <param name="pi">PropertyInformation object describing the property to get</param>
        /// <param name="currentObject">Current object to retrieve property from</param>
        /// <returns>Generic object returned from the property (which can be stringifed at this point)</returns>
        private static object GetPropertyValue(PropertyInfo pi, object currentObject)
        {
            return pi.GetValue(currentObject, null);
        }

        /// <summary>
        /// Determines if a property can be serialized/deserialized via this class</summary>
        /// <param name="pi">PropertyInfo describing the property to check</param>
        /// <returns>True if the property can be serialized/deserialized</returns>
        private static bool IsPropertyValid(PropertyInfo pi)
        {
            // Only readable and writable primitive, enum, string and decimal properties become
            // columns; fields are never written.
            return pi.CanRead && pi.CanWrite && (pi.PropertyType.IsPrimitive || pi.PropertyType.IsEnum || pi.PropertyType == typeof(string) || pi.PropertyType == typeof(decimal));
        }

        /// <summary>
        /// Calculates the maximum length of a property for use in aligning the columns
        /// </summary>
        /// <param name="pi">PropertyInfo object describing the property to write</param>
        /// <param name="data">Collection of the data being written</param>
        /// <returns>Returns the width of the column that is to be aligned</returns>
        private static int CalculatePadding(PropertyInfo pi, List<T> data)
        {
            int maxValueSoFar = pi.Name.Length;
            foreach (T val in data)
            {
                // A null value converts to an empty string, so it counts as length 0.
                maxValueSoFar = Math.Max(maxValueSoFar, Convert.ToString(GetPropertyValue(pi, val)).Length);
            }

            return maxValueSoFar;
        }
    }
}
