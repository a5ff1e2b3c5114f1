/*
 * Adds XML serialization to a dictionary by writing each entry as a KVP element holding a K and a
 * V element. The key and value inside them are written by an XmlSerializer for their type. ReadXml
 * reads the same layout back, so the two methods must change together.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

namespace BravaRex.Common
{
    /// <summary>
    /// This class allows an xml serializable dictionary to be created using xml serializer.
    /// </summary>
    [XmlRoot("Dictionary")]
    public class XmlSerializableDictionary<TKey, TVal> : Dictionary<TKey, TVal>, IXmlSerializable
    {
        private XmlSerializer _kSerializer = new XmlSerializer(typeof(TKey));
        private XmlSerializer _valSerializer = new XmlSerializer(typeof(TVal));

        public XmlSerializableDictionary()
        {
        }

        public XmlSerializableDictionary(IDictionary<TKey, TVal> copy)
        {
            foreach (var key in copy.Keys)
            {
                // Copies through the indexer, so the new dictionary uses the default key comparer,
                // not the source's.
                this[key] = copy[key];
            }
        }

        public void WriteXml(XmlWriter xmlWriter)
        {
            foreach (KeyValuePair<TKey, TVal> pair in this)
            {
                xmlWriter.WriteStartElement("KVP");

                xmlWriter.WriteStartElement("K");
                _kSerializer.Serialize(xmlWriter, pair.Key);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("V");
                _valSerializer.Serialize(xmlWriter, pair.Value);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
        }

        public void ReadXml(XmlReader xmlReader)
        {
            bool isEmptyElement = xmlReader.IsEmptyElement;

            // Moves past the wrapper start tag; for an empty wrapper this consumes the whole
            // element, so returning leaves the reader after it.
            xmlReader.Read();

            if (isEmptyElement)
            {
                return;
            }

            // Runs until the wrapper's end tag; each pass consumes one KVP element, and a repeated
            // key keeps the later value.
            while (xmlReader.NodeType != XmlNodeType.EndElement)
            {
                // Read the first element.
                xmlReader.ReadStartElement("KVP");

                // Read the key.
                xmlReader.ReadStartElement("K");
                TKey key = (TKey)_kSerializer.Deserialize(xmlReader);
                xmlReader.ReadEndElement();

                // Read the value.
                xmlReader.ReadStartElement("V");
                TVal value = (TVal)_valSerializer.Deserialize(xmlReader);
                xmlReader.ReadEndElement();

                // Add the key value pair.
                this[key] = value;

                // Read the element tag and move past whitespace.
                xmlReader.ReadEndElement();
                // Skips whitespace so the loop test sees the next KVP or the closing tag.
                xmlReader.MoveToContent();
            }

            // Consumes the wrapper's end tag so the reader ends after this element.
            xmlReader.ReadEndElement();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
