namespace BravaRex.Common
{
    using System;
    using System.Reflection;

    /// <summary>
    /// The field half of PipeSerializer: header columns that name public fields are set here.
    /// </summary>
    public partial class PipeSerializer<T>
    {
        /// <summary>
        /// Sets a field value from a string in a type safe manner
        /// </summary>
        /// <param name="fi">FieldInfo object describing the field to set</param>
        /// <param name="currentObject">Object to have the field set</param>
        /// <param name="value">String containing the new value for the field</param>
        private static void SetFieldValue(FieldInfo fi, ref T currentObject, string value)
        {
            object output = null;
            if (fi.FieldType.IsEnum)
            {
                output = Enum.Parse(fi.FieldType, value.Trim());
            }
            else
            {
                output = Convert.ChangeType(value.Trim(), fi.FieldType);
            }

            // The item is boxed once and written back, so a field of a struct T is set on
            // currentObject itself and not on a copy.
            object boxed = currentObject;
            fi.SetValue(boxed, output);
            currentObject = (T)boxed;
        }
    }
}
