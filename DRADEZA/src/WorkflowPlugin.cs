/*
 * Serializable description of a workflow plugin: its name, a key/value configuration, the list of
 * outputs it feeds, and two flags.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// Classe de liaison avec le plugin
    /// </summary>
    [XmlRoot("WorkflowPlugin", Namespace = "DRADEZA", IsNullable = false)]
    public class WorkflowPlugin
    {
        /// <summary>
        /// Plugin Name
        /// </summary>
        public string Name;
        public XmlSerializableDictionary<string, string> Config;
        /// <summary>
        /// Each attribute ties an element name to an Output subclass, so the serializer writes and
        /// reads every output under its concrete type; a subclass not listed here cannot be
        /// serialized in this list.
        /// </summary>
        [XmlArrayItem("WindowsOutput", Type = typeof(WindowsOutput))]
        [XmlArrayItem("PortalOutput", Type = typeof(PortalOutput))]
        [XmlArrayItem("FTPOutput", Type = typeof(FTPOutput))]
        [XmlArrayItem("BLOutput", Type = typeof(BLOutput))]
        public List<Output> Outputs;
        public bool IncludeManualIndexing { get; set; }
        /// <summary>
        /// true si pas d'output 
        /// </summary>
        public bool IsStartable { get; set; }

        /// <summary>
        /// Config and Outputs are not created here and stay null until assigned or deserialized.
        /// </summary>
        public WorkflowPlugin()
        {
            IncludeManualIndexing = false;
        }
    }
}
