/*
 * Serializable root object of a workflow, written as the "Workflow" element in the "DRADEZA" XML
 * namespace, with a name, key/value informations and a configuration.
 */
using System.Xml.Serialization;
using OPI;
using System;
using System.Windows.Forms;

namespace DRADEZA
{
    #region BAL'Ouput Object

    [XmlRoot("Workflow", Namespace = "DRADEZA", IsNullable = false)]
    public class Workflow
    {
        /// <summary>
        /// Workflow Name.
        /// </summary>
        public string Name { get; set; }
        public XmlSerializableDictionary<string, string> WorkflowInformations { get; set; }
        public WorkflowConfiguration WorkflowConfiguration { get; set; }
        public bool DeleteBlankPages, ApplyAutomaticRotation, AddIndexesToKeywords, IsStarted;

        /// <summary>
        /// Name starts empty and both objects are created, so none is null on a new workflow; the
        /// four public bool fields start false.
        /// </summary>
        public Workflow()
        {
            Name = "";
            WorkflowConfiguration = new WorkflowConfiguration();
            WorkflowInformations = new XmlSerializableDictionary<string, string>();
        }
    }
    #endregion
}
