/*
 * Lets XmlSerializer write and read a Dictionary through IXmlSerializable. WriteXml emits item,
 * key and value elements inside the element the serializer has already opened, and ReadXml walks
 * that same layout back, so the two methods must change together. Keys and values are each handled
 * by an XmlSerializer for their own type, which nests its own element, such as a string element,
 * inside key and value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace OPI
{
    /// <summary>
    /// Dictionary that the XmlSerializer can write and read: each entry is an "item" element
    /// holding a "key" and a "value" element, each serialized with the serializer of its type.
    /// </summary>
    [XmlRoot("dictionary")]
    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects when no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // An empty dictionary element has no end tag. Reading past it and returning early
            // keeps the loop and the final ReadEndElement from consuming the next sibling.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty) return;
            reader.MoveToContent();
            // Each pass reads one item, and the loop stops at the wrapper's end tag or at the end
            // of input.
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                TValue value = default(TValue);
                // A missing or empty value element, as written for a null value, leaves the
                // default of TValue.
                if (reader.IsStartElement("value"))
                {
                    if (reader.IsEmptyElement) reader.Read();
                    else
                    {
                        reader.ReadStartElement("value");
                        reader.MoveToContent();
                        if (reader.NodeType != XmlNodeType.EndElement) value = (TValue)valueSerializer.Deserialize(reader);
                        reader.ReadEndElement();
                    }
                }
                // The indexer is used rather than Add, so a repeated key keeps the last value
                // instead of throwing.
                this[key] = value;
                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, entry.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                // A null value is written as an empty value element, which ReadXml reads back as
                // the default.
                if (entry.Value != null) valueSerializer.Serialize(writer, entry.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
