/*
 * Holds the settings of an output written to a Windows folder: root folder, folder and document
 * naming, a remote folder, and string flags for an XML index file and for replacing existing
 * files. IsConfiguredModel is derived and never serialized. The copy constructor builds new Naming
 * objects and a new index list from the source.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DRADEZA
{
    /// <summary>
    /// Classe de liaison avec l'output windows
    /// </summary>
    public class WindowsOutput : Output
    {
        [XmlIgnore]
        private string _xmlFileIndex;
        [XmlIgnore]
        private string _replaceExistingFile;
        [XmlIgnore]
        private bool _isConfiguredModel = false;
        public string RootFolder { get; set; }
        public Naming FolderNaming { get; set; }
        public Naming DocumentNaming { get; set; }
        public ObRemoteFolder RemoteFolder { get; set; }
        public string XMLFileIndex
        {
            // Null or empty reads as "false", so a value loaded from XML without this element
            // still yields a usable flag; ReplaceExistingFile behaves the same way.
            get { return string.IsNullOrEmpty(_xmlFileIndex) ? "false" : _xmlFileIndex; }
            set { _xmlFileIndex = value; }
        }
        public string ReplaceExistingFile
        {
            get { return string.IsNullOrEmpty(_replaceExistingFile) ? "false" : _replaceExistingFile; }
            set { _replaceExistingFile = value; }
        }

        [XmlIgnore]
        public bool IsConfiguredModel
        {
            // A non-empty RootFolder makes this true whatever was set; a stored false only counts
            // while RootFolder is empty.
            get { return !string.IsNullOrEmpty(RootFolder) || _isConfiguredModel; }
            set { _isConfiguredModel = value; }
        }

        public WindowsOutput()
        {
            RootFolder = string.Empty;
            FolderNaming = new Naming(string.Empty, string.Empty, string.Empty);
            DocumentNaming = new Naming(string.Empty, string.Empty, string.Empty);
            XMLFileIndex = "false";
            ReplaceExistingFile = "false";
            DocQuality = string.Empty;
            DocFormat = string.Empty;
            DocType = "Default";
            AddIndexesToKeywords = "false";
            SelectedIndexes = new List<string>();
        }

        public WindowsOutput(WindowsOutput windowsOutput)
        {
            RootFolder = windowsOutput.RootFolder;
            FolderNaming = new Naming(windowsOutput.FolderNaming);
            DocumentNaming = new Naming(windowsOutput.DocumentNaming);
            XMLFileIndex = windowsOutput.XMLFileIndex;
            ReplaceExistingFile = windowsOutput.ReplaceExistingFile;
            DocQuality = windowsOutput.DocQuality;
            DocFormat = windowsOutput.DocFormat;
            // DocPDFAType is copied only for the "PDFA" format and otherwise keeps the value the
            // base constructor leaves. The source's IsConfiguredModel flag is not copied, so the
            // copy reports configured only through RootFolder.
            if (DocFormat == "PDFA")
                DocPDFAType = windowsOutput.DocPDFAType;
            DocType = windowsOutput.DocType;
            AddIndexesToKeywords = windowsOutput.AddIndexesToKeywords;
            SelectedIndexes = new List<string>(windowsOutput.SelectedIndexes);
            RemoteFolder = windowsOutput.RemoteFolder;
        }
    }
}
