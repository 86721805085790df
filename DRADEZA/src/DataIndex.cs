/*
 * Reads a data element whose repeated index children become id-and-text pairs in a list that
 * starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRADEZA
{
    [XmlRoot("data")]
    public class DataIndex
    {
        [XmlElement("index")]
        public List<DataMelbeRoement> Data = new List<DataMelbeRoement>();
    }

    public class DataMelbeRoement
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
