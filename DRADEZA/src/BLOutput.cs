/*
 * Holds XML-serialized output settings: a root folder, folder and document naming, configuration
 * texts read from ConfigXML, ConfigBAT and ObjectCourrier elements, and plain text flags.
 */
using OPI;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace DRADEZA
{
    public class BLOutput : Output
    {
        [XmlIgnore]
        private bool _isConfiguredModel;
        public string RootFolder { get; set; }
        public Naming FolderNaming { get; set; }
        public Naming DocumentNaming { get; set; }
        [XmlElement("ConfigXML")]
        public string TextConfigXML { get; set; }
        [XmlElement("ConfigBAT")]
        public string TextConfigBAT { get; set; }
        [XmlElement("ObjectCourrier")]
        public string TextConfigObjectCourrier { get; set; }
        public string PostOffice { get; set; }
        public string GestionFinanciere { get; set; }
        public string OCRActivated { get; set; }
        [XmlIgnore]
        public bool IsConfiguredModel
        {
            get
            {
                return !string.IsNullOrEmpty(this.RootFolder) || _isConfiguredModel;
            }
            set { _isConfiguredModel = value; } 
        }

        /// <summary>
        /// Sets SelectedIndexes to an empty list so it is non-null even when no XML fills it.
        /// </summary>
        public BLOutput()
        {
            this.SelectedIndexes = new List<string>();
        }
    }

}
