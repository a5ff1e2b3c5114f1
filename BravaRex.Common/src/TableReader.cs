namespace BravaRex.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Static wrapper to allow for users to specify the type via the method rather than the class itself
    /// </summary>
    /// <typeparam name="T">Type to convert the data to</typeparam>
    public static class TableReader<T>
    {
        /// <summary>
        /// Read data from a string that is pipe delimited and return a list of objects
        /// </summary>
        /// <param name="data">Input text in pipe format</param>
        /// <returns>List of requested objects</returns>
        public static List<T> ReadItems(string data)
        {
            PipeSerializer<T> serializer = new PipeSerializer<T>();

            return serializer.DeserializeFromPipes(data);
        }

        /// <summary>
        /// Write a list of type T objects into pipe format
        /// </summary>
        /// <param name="items">The list of objects to write</param>
        /// <returns>String containing the pipe formatted data</returns>
        public static string WriteItems(List<T> items)
        {
            PipeSerializer<T> serializer = new PipeSerializer<T>();

            return serializer.SerializeToPipes(items);
        }

        /// <summary>
        /// Read a file embedded in an assembly and return it as a list of objects
        /// </summary>
        /// <param name="assembly">Assembly the file should be read from</param>
        /// <param name="file">File to read from the assembly</param>
        /// <returns>List of requested objects</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times",
            Justification = "Double Disposal is not an issue")]
        public static List<T> ReadItems(Assembly assembly, string file)
        {
            Contract.Assert(assembly != null, "Input assembly to tableReader was null");
            if (assembly == null)
            {
               Log.LogError("Assembly passed to TableReader ReadItems was null");
               return null;
            }

            try
            {
                // A missing resource gives a null stream, and the StreamReader constructor then
                // throws, which ends in the catch below.
                using (Stream stream = assembly.GetManifestResourceStream(file))
                using (TextReader reader = new StreamReader(stream))
                {
                    string data = reader.ReadToEnd(); 

                    return ReadItems(data);
                }
            }
            catch (Exception ex)
            {
                // Failures are written to the console and reported as a null result.
                Console.WriteLine(ex.ToString());
            }

            return null;
        }
    }
}
