/*
 * Runs a setup wizard that builds, saves and starts one document-processing workflow from a few
 * user choices. The form shows seven pages in turn; its handlers store the chosen list text and
 * the input and output folders in DataManager's static fields. On finish, DataManager.SaveWorkflow
 * reads those fields and the XPRESS_* preferences, adds five plugins and three indexes, and writes
 * the result to a .wf file. It then passes the workflow to the main window's workflow manager,
 * which starts it. The handlers must fill the static state before the finish button runs, because
 * SaveWorkflow reads whatever the fields hold at that moment.
 */
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    // First class of the file, so that the build embeds frmWizardOBSExpress.resx under this form's name.
    public partial class frmWizardOBSExpress { }

    /// <summary>
    /// Data manager used by the Wizard model.
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// Set only by SaveInputFolder after the folder dialog returns OK. AddPluginInput and the
        /// overview page read it. It stays empty until a folder is picked.
        /// </summary>
        public static string InputFolder = "";
        public static string OutputFolder = "";
        /// <summary>
        /// Written first by LoadList with the localized name, then by SaveList with the file name.
        /// AddListIndex stores whichever value was written last as LIST_NAME.
        /// </summary>
        private static string ListName = "";
        /// <summary>
        /// Replaced on every SaveWorkflow call. The private Add* methods append to this instance,
        /// so they only work after SaveWorkflow has created it.
        /// </summary>
        private static Workflow Workflow;
        /// <summary>
        /// Line widths for DataManager.Format on the overview page: the first is used for the
        /// folder paths and the second for the naming values.
        /// </summary>
        public const int maxCarsPerLine1 = 47;
        public const int maxCarsPerLine2 = 38;

        /// <summary>
        /// Sets default config if no values are in place
        /// </summary>
        public static void InitializeConfigSettings()
        {
            // Writes only preferences that are missing and never overwrites existing values. The
            // three XPRESS index names get defaults only when WF_FACTURES FOURNISSEURS is also
            // missing, so if the workflow name exists they keep whatever value, or null, they
            // already had.
            try
            {
                // Default values of SGBD if none
                if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized") == null)
                {
                    PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact");
                }
                // Default values of Xpress Workflow properties if none
                if (PreferencesManager.GetValueOfAttribute("WF_FACTURES FOURNISSEURS") == null)
                {
                    PreferencesManager.SetAttributeValue("WF_FACTURES FOURNISSEURS", "XPRESS");
                    if (PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX") == null)
                    {
                        PreferencesManager.SetAttributeValue("XPRESS_DOCUMENT_TYPE_INDEX", "Document type");
                    }
                    if (PreferencesManager.GetValueOfAttribute("XPRESS_DATE_INDEX") == null)
                    {
                        PreferencesManager.SetAttributeValue("XPRESS_DATE_INDEX", "date");
                    }
                    if (PreferencesManager.GetValueOfAttribute("XPRESS_COMMENT_INDEX") == null)
                    {
                        PreferencesManager.SetAttributeValue("XPRESS_COMMENT_INDEX", "comment");
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the wizard still opens with whatever
                // defaults were written before the failure.
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Saves / replaces the editing list into the .lst
        /// </summary>
        /// <param name="listName"></param>
        /// <param name="listItems"></param>
        internal static void SaveList(string listName, string listItems)
        {
            try
            {
                string pathList = OBSConst.LISTS_FOLDER + listName + ".lst";
                Liste list = new Liste();
                // The text is split on '\n' only, so empty lines become empty items and a "\r\n"
                // ending leaves '\r' on each item. The items are then sorted with the default
                // string comparer, so "b\na" is saved as ["a","b"]. An existing file at the same
                // path is replaced.
                list.Name = listName;
                // Split the lines of the edit box
                list.items = new List<string>(listItems.Split('\n'));
                // Sort the lines in ascending alphabetical order
                list.items.Sort();
                // Create list file at the path with the values sorted
                ObjectXMLSerializer<Liste>.Save(list, pathList);
                // Runs only after a successful save; if serialization throws, ListName keeps the
                // localized name that LoadList set.
                ListName = listName;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Creates the file for the edit box of the fourth page
        /// </summary>
        /// <param name="listNameI18n">I18n value</param>
        /// <param name="listName">List path file name</param>
        internal static string LoadList(string listNameI18n, string listName)
        {
            try
            {
                // Set before any file access, so even a failed load leaves the localized name for
                // AddListIndex.
                ListName = listNameI18n;
                string pathList = OBSConst.LISTS_FOLDER + listName + ".lst";
                string listValues = "";
                // The comparison ignores case, so "Default" or "DEFAULT" skips both sources and
                // returns an empty string, which gives the fourth page an empty edit box.
                if (listNameI18n.ToLower() != "default")
                {
                    // A saved .lst file takes priority over the built-in items. Its items are
                    // joined with '\n', the same separator SaveList splits on, so a load and save
                    // round trip keeps the lines.
                    if (File.Exists(pathList))
                    {
                        Liste list = ObjectXMLSerializer<Liste>.Load(pathList);
                        listValues = string.Join("\n", list.items.ToArray());
                    }
                    else
                    {
                        // With no saved file, the localized resource key is the name plus
                        // ".Items"; for example "Finance" looks up "Finance.Items", trimmed of
                        // surrounding whitespace.
                        listValues = I18n._(listNameI18n + ".Items").Trim();
                    }
                }
                return listValues;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
            // Reached only after an exception, so a read or deserialize error shows as an empty
            // edit box.
            return "";
        }

        #region Create the workflow

        /// <summary>
        /// Creates a new workflow
        /// </summary>
        internal static void SaveWorkflow()
        {
            try
            {
                // A new instance, so anything built by an earlier finish is discarded instead of
                // merged.
                Workflow = new Workflow();
                Workflow.WorkflowConfiguration.WorkflowPlugins = new List<WorkflowPlugin>();
                // Create the workflow
                Workflow.Name = PreferencesManager.GetValueOfAttribute("WF_FACTURES FOURNISSEURS"); // "XPRESS"
                // The call order sets the plugin order in the list: input, index manager, document
                // naming, folder naming, output. Each Add* method catches its own exceptions, so a
                // failing one is left out and the rest are still added.
                AddPluginInput();
                AddPluginIndexPro();
                AddPluginDocumentNaming();
                AddPluginFolderNaming();
                AddPluginOutputWinFolder();
                AddListIndex();
                // First write of the .wf file, named after the workflow name from preferences; its
                // boolean result is not checked here.
                WorkflowAPI.createXMLFromWorkflow(Workflow, OBSConst.WORKFLOWS_FOLDER + Workflow.Name + ".wf");
                // Update of the UctListWorkflows and its ListWorkflowManager must be done in uctListWorkflows
                // Because after pressing finish it navigates to uctListWorkflows but we dont have a direct
                // reference there so we have to fill the existing elements from here
                frmMain.UctListWorkflows.WfManager.Workflow = Workflow;
                // The main window's manager receives the same instance, opens it and registers its
                // details before the second write below saves the workflow as the manager now
                // holds it.
                frmMain.UctListWorkflows.WfManager.OpenWorkflow(Workflow);
                frmMain.UctListWorkflows.WfManager.RegisterWorkflowInformations();
                // Save the modified workflow to XML file
                if (WorkflowAPI.createXMLFromWorkflow(frmMain.UctListWorkflows.WfManager.Workflow, OBSConst.WORKFLOWS_FOLDER + frmMain.UctListWorkflows.WfManager.Workflow.Name + ".wf"))
                {
                    // Runs only when the second write reports success. The runtime to start is
                    // looked up by workflow name in the manager's WorkflowRunTimes after the
                    // update.
                    frmMain.UctListWorkflows.WfManager.UpdateWorkflows();
                    frmMain.UctListWorkflows.WfManager.UpdateServiceWorkflows(frmMain.UctListWorkflows.WfManager.Workflow);
                    frmMain.UctListWorkflows.WfManager.start(frmMain.UctListWorkflows.WfManager.WorkflowRunTimes.Find(wf => wf.Workflow.Name == Workflow.Name));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin input to the workflow
        /// </summary>
        private static void AddPluginInput()
        {
            try
            {
                WorkflowPlugin workflowPluginInput = new WorkflowPlugin();
                // The plugin is identified by this name string; every config value is stored as a
                // string, including the "False" flag.
                workflowPluginInput.Name = "OBSPluginInputLocalFolder";
                workflowPluginInput.Config = new XmlSerializableDictionary<string, string>();
                // Holds an empty string if no input folder was chosen before finishing.
                workflowPluginInput.Config.Add("path", InputFolder);
                workflowPluginInput.Config.Add("format", "PDF");
                workflowPluginInput.Config.Add("recursive", "False");
                Workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginInput);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin index pro to the workflow
        /// </summary>
        private static void AddPluginIndexPro()
        {
            try
            {
                WorkflowPlugin workflowPluginIndexManagerPro = new WorkflowPlugin();
                workflowPluginIndexManagerPro.Name = "OBSPluginProcessingIndexManagerPro";
                workflowPluginIndexManagerPro.Config = new XmlSerializableDictionary<string, string>();
                // Adds the plugin with an empty config; the indexes it works with are defined by
                // AddListIndex.
                workflowPluginIndexManagerPro.IncludeManualIndexing = false;
                workflowPluginIndexManagerPro.IsStartable = true;
                Workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginIndexManagerPro);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin doc naming to the workflow
        /// </summary>
        private static void AddPluginDocumentNaming()
        {
            try
            {
                WorkflowPlugin workflowPluginOutputDocumentNaming = new WorkflowPlugin();
                workflowPluginOutputDocumentNaming.Name = "OBSPluginOutputDocumentNaming";
                workflowPluginOutputDocumentNaming.Config = new XmlSerializableDictionary<string, string>();
                workflowPluginOutputDocumentNaming.Config.Add("FormatNaming", "");
                workflowPluginOutputDocumentNaming.Config.Add("Separator", "_");
                // Builds the naming value from the three index names, each followed by "@[_]@".
                // With the default preferences it gives "Document type@[_]@date@[_]@comment@[_]@";
                // a null preference formats as an empty string.
                workflowPluginOutputDocumentNaming.Config.Add("ValueNaming", string.Format("{0}@[_]@{1}@[_]@{2}@[_]@", PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX"), PreferencesManager.GetValueOfAttribute("XPRESS_DATE_INDEX"), PreferencesManager.GetValueOfAttribute("XPRESS_COMMENT_INDEX")));
                workflowPluginOutputDocumentNaming.IncludeManualIndexing = false;
                workflowPluginOutputDocumentNaming.IsStartable = true;
                Workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginOutputDocumentNaming);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin folder naming to the workflow
        /// </summary>
        private static void AddPluginFolderNaming()
        {
            try
            {
                WorkflowPlugin workflowPluginOutputFolderNaming = new WorkflowPlugin();
                workflowPluginOutputFolderNaming.Name = "OBSPluginOutputFolderNaming";
                workflowPluginOutputFolderNaming.Config = new XmlSerializableDictionary<string, string>();
                // A subfolder named after the document type index plus "/", for example "Document
                // type/" with the default preference.
                workflowPluginOutputFolderNaming.Config.Add("SubDirectoryDestination", string.Format("{0}/", PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX")));
                workflowPluginOutputFolderNaming.IncludeManualIndexing = false;
                workflowPluginOutputFolderNaming.IsStartable = true;
                Workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginOutputFolderNaming);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin folder output to the workflow
        /// </summary>
        private static void AddPluginOutputWinFolder()
        {
            try
            {
                WorkflowPlugin workflowPluginOutputWindowsFolder = new WorkflowPlugin();
                workflowPluginOutputWindowsFolder.Name = "OBSPluginOutputWindowsFolder";
                workflowPluginOutputWindowsFolder.Config = new XmlSerializableDictionary<string, string>();
                // Holds an empty string if no output folder was chosen before finishing.
                workflowPluginOutputWindowsFolder.Config.Add("RootFolder", OutputFolder);
                workflowPluginOutputWindowsFolder.Config.Add("InputType", "PDF");
                workflowPluginOutputWindowsFolder.Config.Add("OutputType", "PDF");
                workflowPluginOutputWindowsFolder.Config.Add("XMLFileIndex", "False");
                workflowPluginOutputWindowsFolder.IncludeManualIndexing = false;
                workflowPluginOutputWindowsFolder.IsStartable = true;
                Workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginOutputWindowsFolder);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin list index to the workflow
        /// </summary>
        private static void AddListIndex()
        {
            try
            {
                // Replaces any index list with exactly three indexes. Their names come from the
                // same preferences used for document and folder naming, so those naming patterns
                // refer to these indexes.
                Workflow.WorkflowConfiguration.ListIndex = new List<Index>();
                // A mandatory list index whose LIST_NAME points to the list saved by the wizard.
                Workflow.WorkflowConfiguration.ListIndex.Add(new Index
                {
                    Name = PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX"),
                    PluginProducer = "Index Manager Pro",
                    Type = "list",
                    Properties = new XmlSerializableDictionary<string, string>
                    {
                        { "LIST_NAME", ListName }
                    },
                    IsMandatory = true,
                    IsIncluded = true
                });
                // A mandatory date index whose format depends on the UI language through
                // GetDateFormat.
                Workflow.WorkflowConfiguration.ListIndex.Add(new Index
                {
                    Name = PreferencesManager.GetValueOfAttribute("XPRESS_DATE_INDEX"),
                    PluginProducer = "Index Manager Pro",
                    Type = "date",
                    Properties = new XmlSerializableDictionary<string, string>
                    {
                        { "INDEX_FORMAT", GetDateFormat() },
                        { "LENGHT", "1" }
                    },
                    IsMandatory = true,
                    IsIncluded = true
                });
                // A mandatory free-text index; the "T(100)" format and the LENGHT value of "100"
                // both set 100 characters.
                Workflow.WorkflowConfiguration.ListIndex.Add(new Index
                {
                    Name = PreferencesManager.GetValueOfAttribute("XPRESS_COMMENT_INDEX"),
                    PluginProducer = "Index Manager Pro",
                    Type = "text",
                    Properties = new XmlSerializableDictionary<string, string>
                    {
                        { "INDEX_FORMAT", "T(100)" },
                        { "LENGHT", "100" }
                    },
                    IsMandatory = true,
                    IsIncluded = true
                });
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        #endregion
        #region Internal methods

        /// <summary>
        /// Retrieves the format in the current UI language
        /// </summary>
        /// <returns></returns>
        private static string GetDateFormat()
        {
            try
            {
                // The language code is compared case-sensitively with upper-case codes. Only FR-FR
                // and DE-DE get their own pattern; the other listed codes and any unknown or
                // differently cased code, such as "fr-FR", get the UK pattern.
                string localDateFormat = I18n.ApplicationLang;
                switch (localDateFormat)
                {
                    case "FR-FR":
                        localDateFormat = "D(FR: jj/mm/aaaa)";
                        break;
                    case "EN-GB":
                        localDateFormat = "D(UK: DD/MM/YYYY)";
                        break;
                    case "IT-IT":
                        localDateFormat = "D(UK: DD/MM/YYYY)";
                        break;
                    case "DE-DE":
                        localDateFormat = "D(DE: dd.mm.yyyy)";
                        break;
                    case "ES-ES":
                        localDateFormat = "D(UK: DD/MM/YYYY)";
                        break;
                    case "DA-DK":
                        localDateFormat = "D(UK: DD/MM/YYYY)";
                        break;
                    case "CS-CZ":
                        localDateFormat = "D(UK: DD/MM/YYYY)";
                        break;
                    default:
                        localDateFormat = "D(UK: DD/MM/YYYY)";
                        break;
                }
                return localDateFormat;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
            // After an error, the same UK pattern as the default case is returned.
            return "D(UK: DD/MM/YYYY)";
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Formats the string correctly for the UI
        /// </summary>
        /// <param name="originString"></param>
        /// <param name="maxCarsPerLine"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        internal static string Format(string originString, int maxCarsPerLine, string separator)
        {
            // Wraps text at exactly maxCarsPerLine characters, breaking inside words if needed.
            // For example, "Document type_date_comment" with width 10 and "_" becomes "Document
            // t\nype_date_c\nomment": each overflow cuts the buffer at 10 characters and carries
            // the rest forward. The separator must be a single character: char.Parse throws
            // otherwise, and the catch returns the input unchanged.
            try
            {
                string finalString = "";
                // RemoveEmptyEntries drops empty segments, including the one before a leading
                // separator, so "/Document type" yields only "Document type".
                string[] words = originString.Split(new[] { char.Parse(separator) }, StringSplitOptions.RemoveEmptyEntries);
                string tempString = "";
                for (int i = 0; i < words.Length; i++)
                {
                    // Every word is added back with a trailing separator, so a path such as
                    // "C:\Docs" is measured as "C:\Docs\".
                    if ((tempString + words[i] + separator).Length > maxCarsPerLine)
                    {
                        finalString += (tempString + words[i] + separator).Substring(0, maxCarsPerLine) + "\n";
						// The part past the cut is carried into the next line.
						tempString = (tempString + words[i] + separator).Substring(maxCarsPerLine, (tempString + words[i] + separator).Length - maxCarsPerLine);
					}
                    else
                    {
                        tempString += words[i] + separator;
                    }
                }
                // Puts back the leading slash that the split removed. For example, "/Document
                // type" with width 38 becomes "/Document type/" and then "/Document type" after
                // the trailing slash is removed.
                if (separator == "/") finalString = "/" + finalString;
                // Appends the last partial line. An empty remainder is always contained, so
                // nothing is added when the text ended exactly on a cut.
                if (!finalString.Contains(tempString)) finalString += tempString;
                // Removes at most one trailing newline and then at most one trailing separator
                // character, in that order.
                if (finalString.EndsWith("\n")) finalString = finalString.Remove(finalString.Length - 1);
                if (finalString.EndsWith(separator)) finalString = finalString.Remove(finalString.Length - 1);
                return finalString;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
            // Reached only after an exception, such as a multi-character separator or null input,
            // so the display falls back to the raw text.
            return originString;
        }

        /// <summary>
        /// Retrieves the MFP will be used for the creation of the workflow
        /// </summary>
        /// <returns></returns>
        public static Mfp ConfiguredMFP()
        {
            // Creating the folder first means that GetFiles below finds no files on a first run
            // instead of throwing.
            if (!Directory.Exists(OBSConst.MFP_FOLDER))
            {
                Directory.CreateDirectory(OBSConst.MFP_FOLDER);
            }
            DirectoryInfo mfpDirInfo = new DirectoryInfo(OBSConst.MFP_FOLDER);

            // Stays null when the folder has no *.setting file, so callers must handle a null
            // result. This method does not catch exceptions; a load or decrypt error reaches the
            // caller.
            Mfp MFP = null;
            //Load active MFP
            if (mfpDirInfo.GetFiles("*.setting").Count() > 0)
            {
                // With several setting files, the one GetFiles lists first is used.
                FileInfo mfpFileInfo = mfpDirInfo.GetFiles("*.setting").First();

                if (mfpFileInfo != null)
                {
                    MFP = new Mfp();
                    MFP = ObjectXMLSerializer<Mfp>.Load(mfpFileInfo.FullName);
                    // The returned object holds both password fields as returned by
                    // DRADEZA.Utility.DecryptString, not as stored in the file.
                    MFP.Password = DRADEZA.Utility.DecryptString(MFP.Password);
                    MFP.PwdOpenAPI = DRADEZA.Utility.DecryptString(MFP.PwdOpenAPI);
                }
            }
            
            return MFP;
        }
        #endregion
    }

    /// <summary>
    /// Wizard form hosting the seven pages and the navigation between them
    /// </summary>
    public partial class frmWizardOBSExpress : Form
    {
        /// <summary>
        /// Each page is created once and kept, so values entered on a page are still there when the
        /// user returns to it with back or forward.
        /// </summary>
        private uctFirstPage firstPage;
        private uctSecondPage secondPage;
        private uctThirdPage thirdPage;
        private uctFourthPage fourthPage;
        private uctFifthPage fifthPage;
        private uctSixthPage sixthPage;
        private uctSeventhPage seventhPage;
        /// <summary>
        /// Checked for null in Dispose; InitializeComponent does not assign it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// InitializeComponent must run first because it creates the folder dialog used by the page
        /// handlers. The preference defaults are written when the form is built, before the
        /// overview page reads them.
        /// </summary>
        public frmWizardOBSExpress()
        {
            InitializeComponent();
            InitializeAllPages();
            DataManager.InitializeConfigSettings();
        }

        /// <summary>
        /// Initialize the 7 Pages of the Wizard
        /// </summary>
        private void InitializeAllPages()
        {
            try
            {
                firstPage = new uctFirstPage();
                secondPage = new uctSecondPage();
                thirdPage = new uctThirdPage();
                fourthPage = new uctFourthPage();
                fifthPage = new uctFifthPage();
                sixthPage = new uctSixthPage();
                seventhPage = new uctSeventhPage();
                // Docking fills the form with whichever page Navigate has added.
                firstPage.Dock = DockStyle.Fill;
                secondPage.Dock = DockStyle.Fill;
                thirdPage.Dock = DockStyle.Fill;
                fourthPage.Dock = DockStyle.Fill;
                fifthPage.Dock = DockStyle.Fill;
                sixthPage.Dock = DockStyle.Fill;
                seventhPage.Dock = DockStyle.Fill;
                // Event on page 1 to go to page 2
                firstPage.BtnNext1.Click += new EventHandler(BtnNext_Click);
                // Events on page 2
                secondPage.BtnNext.Click += new EventHandler(BtnNext_Click);
                // Events on page 3
                thirdPage.BtnAssociation.Click += new EventHandler(BtnNext_Click);
                // All sector buttons share one handler, which tells them apart by their control
                // Name.
                thirdPage.BtnConstruction.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnDefault.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnEducation.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnEmployment.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnFinance.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnGovernement.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnHealthCare.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnHomeOffice.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnInsurance.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnLEGAL.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnLogistic.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnRealEstate.Click += new EventHandler(BtnNext_Click);
                thirdPage.BtnRetail.Click += new EventHandler(BtnNext_Click);
                // Events on page 4
                fourthPage.BtnNext.Click += new EventHandler(BtnNext_Click);
                // Events on page 5
                fifthPage.PictureBoxInputFolder.Click += new EventHandler(PictureBoxInputFolder_Click);
                // Events on page 6
                sixthPage.PictureBoxOutputFolder.Click += new EventHandler(PictureBoxOutputFolder_Click);
                // Events on page 7
                seventhPage.BtnNext.Click += new EventHandler(BtnNext_Click);
                // Buttons previous for all pages
                secondPage.BtnBack.Click += new EventHandler(BtnBack_Click);
                // All back buttons share BtnBack_Click, which picks the target page from the
                // button's Name.
                thirdPage.BtnBack.Click += new EventHandler(BtnBack_Click);
                fourthPage.BtnBack.Click += new EventHandler(BtnBack_Click);
                fifthPage.BtnBack.Click += new EventHandler(BtnBack_Click);
                sixthPage.BtnBack.Click += new EventHandler(BtnBack_Click);
                seventhPage.BtnBack.Click += new EventHandler(BtnBack_Click);
                // Events clicked on the the description title.
                seventhPage.UctOverviewInput.LinkLblOverviewDescription.Click += new EventHandler(LinkLblOverviewDescription_Click);
                // Both overview links share one handler, which tells them apart by the Name of the
                // link's grandparent control.
                seventhPage.UctOverviewOutput.LinkLblOverviewDescription.Click += new EventHandler(LinkLblOverviewDescription_Click);
                // Only the first page starts in the form; Navigate adds and removes the others.
                this.Controls.Add(firstPage);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        private void LinkLblOverviewDescription_Click(object sender, EventArgs e)
        {
            try
            {
                // The link's grandparent named "uctOverviewInput" leads back to the input folder
                // page; any other name leads to the output folder page.
                if (((LinkLabel)sender).Parent.Parent.Name == "uctOverviewInput")
                {
                    Navigate(seventhPage, fifthPage);
                }
                else
                {
                    Navigate(seventhPage, sixthPage);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        private void PictureBoxOutputFolder_Click(object sender, EventArgs e)
        {
            try
            {
                SaveOutputFolder();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        private void PictureBoxInputFolder_Click(object sender, EventArgs e)
        {
            try
            {
                SaveInputFolder();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        #region Navigation functions
        /// <summary>
        /// The switch matches control Name values; any name not listed does nothing.
        /// </summary>
        private void BtnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Simple if depending on the name of the button
                switch (((Control)sender).Name)
                {
                    case "btnBack2":
                        Navigate(secondPage, firstPage);
                        break;
                    case "btnBack3":
                        Navigate(thirdPage, secondPage);
                        break;
                    case "btnBack4":
                        Navigate(fourthPage, thirdPage);
                        break;
                    case "btnBack5":
                        Navigate(fifthPage, fourthPage);
                        break;
                    case "btnBack6":
                        Navigate(sixthPage, fifthPage);
                        break;
                    case "btnBack7":
                        Navigate(seventhPage, sixthPage);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        /// <summary>
        /// A single handler for forward moves; the sender's Name selects the step, and names not
        /// listed are ignored.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Simple if depending on the name of the button
                switch (((Control)sender).Name)
                {
                    case "btnNext1":
                        Navigate(firstPage, secondPage);
                        break;
                    case "btnNext2":
                        Navigate(secondPage, thirdPage);
                        break;
                    case "btnLEGAL":
                    case "btnLogistic":
                    case "btnEmployment":
                    case "btnHealthCare":
                    case "btnInsurance":
                    case "btnGovernement":
                    case "btnHomeOffice":
                    case "btnFinance":
                    case "btnEducation":
                    case "btnRetail":
                    case "btnAssociation":
                    case "btnConstruction":
                    case "btnRealEstate":
                    case "btnDefault":
                        // Loads the list text before the page is shown, so the edit box is already
                        // filled when the fourth page appears.
                        fourthPage.TxtEditList.Text = DataManager.LoadList(thirdPage.ListNameI18n, thirdPage.ListName);
                        // The title shows the list name in quotes on a second line.
                        fourthPage.LblWizardFourthPageTitle = I18n._("lblWizardFourthPageTitle.Text") + "\n\"" + thirdPage.ListName + "\"";
                        Navigate(thirdPage, fourthPage);
                        break;
                    case "btnSave4":
                        // The fifth page is shown first; the list is saved afterwards with a wait
                        // cursor.
                        Navigate(fourthPage, fifthPage);
                        Cursor = Cursors.WaitCursor;
                        DataManager.SaveList(thirdPage.ListName, fourthPage.TxtEditList.Text);
                        Cursor = Cursors.Default;
                        break;
                    case "pictureBoxInputFolder":
                        SaveInputFolder();
                        break;
                    case "pictureBoxOutputFolder":
                        SaveOutputFolder();
                        break;
                    case "btnFinish":
                        // Builds and saves the workflow, then closes the wizard.
                        SaveWorkflow();
                        Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Connexion with the browser window and navigation to the next page
        /// </summary>
        private void SaveInputFolder()
        {
            try
            {
                // Cancelling the dialog leaves the stored folder and the current page as they
                // were.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    DataManager.InputFolder = folderBrowserDialog.SelectedPath;
                    Navigate(fifthPage, sixthPage);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Connexion with the browser window and navigation to the next page
        /// </summary>
        private void SaveOutputFolder()
        {
            try
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    DataManager.OutputFolder = folderBrowserDialog.SelectedPath;
                    // The overview is rebuilt only here, after the output folder is chosen. A new
                    // input folder picked later appears only after an output folder is chosen
                    // again.
                    InitializeOverviewPage();
                    Navigate(sixthPage, seventhPage);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Initialize the overview page according to the selected input
        /// </summary>
        private void InitializeOverviewPage()
        {
            try
            {
                // Both folder paths are wrapped on backslashes at 47 characters per line.
                seventhPage.OverviewInputValue = DataManager.Format(DataManager.InputFolder, DataManager.maxCarsPerLine1, @"\");
                seventhPage.OverviewOutputValue = DataManager.Format(DataManager.OutputFolder, DataManager.maxCarsPerLine1, @"\");
                // The folder naming and document naming values are wrapped at 38 characters, on
                // "/" and "_" respectively, matching how the plugins build names from the index
                // preferences.
                seventhPage.OverviewFolderNamingValue = DataManager.Format("/" + PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX"), DataManager.maxCarsPerLine2, @"/");
                seventhPage.OverviewDocumentNamingValue = DataManager.Format(PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX") + "_" + PreferencesManager.GetValueOfAttribute("XPRESS_DATE_INDEX") + "_" + PreferencesManager.GetValueOfAttribute("XPRESS_COMMENT_INDEX"), DataManager.maxCarsPerLine2, "_");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Saves the workflow and redirects to the list of workflows
        /// </summary>
        private void SaveWorkflow()
        {
            try
            {
                // DataManager.SaveWorkflow catches its own errors, so the main window moves to the
                // workflow list even if the save logged an error.
                Cursor = Cursors.WaitCursor;
                DataManager.SaveWorkflow();
                frmMain.GoToListWorkflows();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Simple dynamic removing and adding to navigate
        /// </summary>
        /// <param name="uctToRemove"></param>
        /// <param name="uctToAdd"></param>
        private void Navigate(UserControl uctToRemove, UserControl uctToAdd)
        {
            // Replaces one page with another in the form; the removed page instance keeps its
            // state for later use.
            try
            {
                Controls.Remove(uctToRemove);
                Controls.Add(uctToAdd);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        #endregion
        #region Manually coded
        /// <summary>
        /// Disposes the component container only when called from Dispose(); a finalizer call
        /// passes false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the properties are applied. The fixed border and the hidden
        /// maximize, minimize and size grip keep the wizard at one size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizardOBSExpress));
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // frmWizardOBSExpress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWizardOBSExpress";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
