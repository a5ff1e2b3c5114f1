/*
 * Converts objects to and from XML text with XmlSerializer, and to and from files. SerializeToFile
 * builds the full text with SerializeToXml before opening the file. DeserializeFile reads the
 * whole file and hands it to DeserializeObject. The file and text helpers log failures and return
 * false, an empty string or null instead of throwing; DeserializeObject alone lets exceptions
 * through.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Globalization;

namespace BravaRex.Common
{
    public static class XmlSerializationHelper
    {
        /// <summary>
        /// StringWriter reports UTF-16 by default, and XmlSerializer writes the writer's encoding
        /// into the XML declaration. Overriding Encoding makes the declaration name UTF-8 while the
        /// text is still built in a string.
        /// </summary>
        private class UTF8StringWriter : StringWriter
        {
            private Encoding stringEncoding;

            public UTF8StringWriter(StringBuilder builder, Encoding encoding)
                : base(builder, CultureInfo.InvariantCulture)
            {
                stringEncoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return stringEncoding; }
            }
        }

        public static bool SerializeToFile(string filePath, object itemToSerialize)
        {
            // Checked before anything else so a null item leaves any existing file untouched.
            if (itemToSerialize == null)
            {
                Log.LogError("Item to serialize was null");
                return false;
            }

            SecurityCheck securityCheck = new SecurityCheck();
            securityCheck.RemoveFileIfSymOrHardLink(filePath);                     // removes file if it is a symbolic link or a hardlink

            try
            {
                string xmlFileOutput = SerializeToXml(itemToSerialize);

                // An empty result means the item could not be serialized; the file is left as it is.
                if (string.IsNullOrEmpty(xmlFileOutput))
                {
                    return false;
                }

                // CreateText replaces any existing content of the file.
                using (StreamWriter writer = File.CreateText(filePath))
                {
                    if (writer != null)
                    {
                        // Adjust desired permissions for file
                        File.SetAccessControl(filePath, new FileSecurity(filePath, AccessControlSections.Audit));
                        writer.Write(xmlFileOutput);

                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.LogError(exc + "Exception serialize to filepath: " + filePath);
            }

            return false;
        }

        public static string SerializeToXml(object itemToSerialize)
        {
            if (itemToSerialize == null)
            {
                Log.LogError("Item to serialize was null");

                // An empty string is the failure value; SerializeToFile relies on it to skip
                // writing.
                return string.Empty;
            }

            try
            {
                using (StringWriter textWriter = new UTF8StringWriter(new StringBuilder(), Encoding.UTF8))
                {
                    // Built from the runtime type, so a derived object is serialized with its own
                    // members.
                    XmlSerializer xmlSerializer = new XmlSerializer(itemToSerialize.GetType());
                    xmlSerializer.Serialize(textWriter, itemToSerialize);

                    return textWriter.ToString();
                }
            }
            catch (Exception exc)
            {
                Log.LogError(exc + "Exception serializing object to xml");
            }

            return string.Empty;
        }

        public static T DeserializeFile<T>(string path) where T : class
        {
            // Both checks return null, as does any exception below; T is a class, so default(T) is
            // null.
            if (string.IsNullOrEmpty(path))
            {
                Log.LogError("Empty path passed to DeserializeFile");
                return default(T);
            }

            if (!File.Exists(path))
            {
                Log.LogError("Invalid path passed to DeserializeFile: " + path);
                return default(T);
            }

            try
            {
                Log.LogInformation("Deserializing File: " + path);

                using (StreamReader readerFile = File.OpenText(path))
                {
                    // Adjust desired permissions for file
                    File.SetAccessControl(path, new FileSecurity(path, AccessControlSections.Audit));

                    string xmlFileInput = readerFile.ReadToEnd();
                    // Parse exceptions from DeserializeObject land in the catch below and become
                    // null.
                    return DeserializeObject<T>(xmlFileInput);
                }
            }
            catch(Exception exc)
            {
                Log.LogError(exc + "Exception occurred during file deserialization");
            }

            return default(T);
        }

        public static T DeserializeObject<T>(string xml)
        {
            // No catch here: malformed XML or a null string throws to the caller.
            using (StringReader textReader = new StringReader(xml))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                return (T)xmlSerializer.Deserialize(textReader);
            }
        }
    }
}
