/*
 * Holds the deserialized release file: a string Config map and a Releases map keyed by product
 * name.
 */
using OPI;
using System.Xml.Serialization;

namespace ReleaseAPI {
    /// <summary>
    /// Représente un fichier de release.
    /// </summary>
    [XmlRoot("ReleaseFile", Namespace = "SyviRio", IsNullable = false)]
    public class ReleaseFile {
        public XmlSerializableDictionary<string, string> Config;
        public XmlSerializableDictionary<string, Release> Releases;
    }
}
