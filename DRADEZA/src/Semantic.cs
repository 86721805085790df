/*
 * Holds plugin rules read from XML as four string-keyed dictionaries: one of attribute maps, and
 * three of plugin lists for requirements, incompatibilities and disabled plugins. The constructor
 * creates all four empty, so a new instance has no null maps.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// The root element must be named Semantic and sit in the DRADEZA XML namespace for a file to
    /// load into this class.
    /// </summary>
    [XmlRootAttribute("Semantic", Namespace = "DRADEZA", IsNullable = false)]
    public class Semantic
    {
        public XmlSerializableDictionary<string, XmlSerializableDictionary<string, string>> PluginAttributes;
        public XmlSerializableDictionary<string, List<string>> PluginRequirePlugins;
        public XmlSerializableDictionary<string, List<string>> PluginIncompatibleWithPlugins;
        public XmlSerializableDictionary<string, List<string>> PluginDisablePlugins;


        public Semantic()
        {
            PluginAttributes = new XmlSerializableDictionary<string, XmlSerializableDictionary<string, string>>();
            PluginRequirePlugins = new XmlSerializableDictionary<string, List<string>>();
            PluginIncompatibleWithPlugins = new XmlSerializableDictionary<string, List<string>>();
            PluginDisablePlugins = new XmlSerializableDictionary<string, List<string>>();
        }
    }
}
