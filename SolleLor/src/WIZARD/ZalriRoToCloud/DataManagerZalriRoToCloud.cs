/*
 * Builds the scan-to-cloud workflow and saves it as a .wf file. SaveWorkflow creates a fresh
 * workflow, adds the input and indexing plugins and three indexes, then optionally adds a
 * Windows-folder output and a cloud portal output. The cloud output runs two chained
 * BackgroundWorkers: docType creates a document type on the portal, and its completion handler
 * starts metadata, which finds or creates one metadata entry per index. The metadata completion
 * handler then appends the portal output plugin. All state is static and shared between these
 * steps (the workflow, document type, metadata list, portal output and error text), and
 * SaveWorkflow spins on a busy flag until the worker chain clears it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DRADEZA;
using OpenBeeApi.Common;
using log4net;
using OPI;
using SolleLor.WIZARD.Common.Core;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using DRADEZA.CoreDMS;
using DRADEZA.ExceptionsOBS;
using Metadata = OpenBeeApi.WSRestV2Response.DocumentTypes.Metadata;

namespace SolleLor.WIZARD.ZalriRoToCloud
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    public class DataManagerZalriRoToCloud : DataManager
    {
        /// <summary>
        /// Set after the docType worker starts, and cleared by the docType completion handler on
        /// failure or by the metadata completion handler; SaveWorkflow loops until it is false.
        /// </summary>
        static bool BackgroundWorkerIsBusy = false;

        /// <summary>
        /// Static workers are reused by every call, so their event handlers are removed before they
        /// are added again to keep a single subscription each.
        /// </summary>
        private static BackgroundWorker docType = new BackgroundWorker();
        private static BackgroundWorker metadata = new BackgroundWorker();

        /// <summary>
        /// Filled by metadata_DoWork with one record per index whose metadata id was resolved, and
        /// read by metadata_RunWorkerCompleted to map workflow indexes to DMS indexes.
        /// </summary>
        private static List<Metadata> _metadatas = new List<Metadata>();
        /// <summary>
        /// The workflow being built; every Add* helper and worker appends to it, so SaveWorkflow
        /// must create it before calling them.
        /// </summary>
        private static Workflow _workflow;
        /// <summary>
        /// Document type returned by docType_DoWork; its id becomes the output's IdDocumentType,
        /// and whether its metadatas list is empty decides how metadata_DoWork creates entries.
        /// </summary>
        private static DocumentTypeObject _documentTypeObject;
        /// <summary>
        /// Kept across calls; metadata_RunWorkerCompleted replaces its Indexes list before filling
        /// it, so indexes from an earlier run do not remain.
        /// </summary>
        private static PortalOutput currentOutput = new PortalOutput();
        /// <summary>
        /// Null or empty means success; any handler that fails sets it, and SaveWorkflow then
        /// returns false without writing the file.
        /// </summary>
        private static string _error;

        /// <summary>
        /// Fills defaults only for attributes that are missing, except the three index-name
        /// preferences, which are overwritten with localized strings on every call so that later
        /// naming uses the current language.
        /// </summary>
        public static void InitializeConfigSettings()
        {
            try
            {
                if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized") == null)
                {
                    PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact");
                }

                if (PreferencesManager.GetValueOfAttribute("WF_TORNENO SCAN TO CLOUD") == null)
                {
                    PreferencesManager.SetAttributeValue("WF_TORNENO SCAN TO CLOUD", OBSConst.PREF_ZalriRoToCloud_WF_Name);
                }

                PreferencesManager.SetAttributeValue("ZalriRoToCloud_TYPE_DOCUMENT", I18n._("ZalriRoIndexTypedocument"));
                PreferencesManager.SetAttributeValue("ZalriRoToCloud_EMETTEUR", I18n._("ZalriRoIndexEmetteur"));
                PreferencesManager.SetAttributeValue("ZalriRoToCloud_DATE", I18n._("ZalriRoIndexDate"));

                if (PreferencesManager.GetValueOfAttribute("WF_TORNENO SCAN TO CLOUD") == null)
                {
                    if (PreferencesManager.GetValueOfAttribute("IsNotListEditable") == null)
                    {
                        PreferencesManager.SetAttributeValue("IsNotListEditable", "True");
                    }

                    if (PreferencesManager.GetValueOfAttribute(OBSConst.PREF_FIND_ITEMLIST_ON_MFP) == null)
                    {
                        PreferencesManager.SetAttributeValue(OBSConst.PREF_FIND_ITEMLIST_ON_MFP, "False");
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so callers get no failure signal.
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// The order of steps matters: ListIndex must exist before the cloud output starts, because
        /// the metadata worker iterates over it. Returns false when an exception occurs or when a
        /// worker handler has set _error.
        /// </summary>
        internal static bool SaveWorkflow(WizardConfig wizardConfig)
        {
            try
            {
                //Delete old workflow
                Utility.DeleteOldConfigFiles(OBSConst.WORKFLOWS_FOLDER);

                // Create and Define workflow
                _error = null;
                // A new workflow with an empty plugin list, so that each Add* helper can append
                // its plugin.
                _workflow = new Workflow();
                _workflow.WorkflowConfiguration.WorkflowPlugins = new List<WorkflowPlugin>();
                _workflow.Name = OBSConst.PREF_ZalriRo_WF_Name;
                // Records the workflow name in the preference that InitializeConfigSettings only
                // fills when it is missing.
                PreferencesManager.SetAttributeValue("WF_TORNENO SCAN TO CLOUD", _workflow.Name);
                _workflow.IsStarted = true;
                AddPluginInputOpenAPI(ref _workflow);
                AddPluginIndexPro(ref _workflow);
                // Must run before the cloud output is added, because the metadata worker and its
                // completion handler read ListIndex.
                AddListIndex();

                if (wizardConfig.ToTORNENOCloud)
                {
                    AddPluginOutputTORNENOCloud();
                }
                if (wizardConfig.ToWindowsFolder)
                {
                    BackgroundWorkerIsBusy = false;
                    AddPluginOutputWinFolder();
                    Utility.DeleteOldConfigFiles(OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME);
                }
                // Busy-waits until the cloud worker chain clears the flag; without a cloud output
                // and with the flag already false, the loop exits after one pass.
                do
                {
                    //Wait for BackgroundWorker.
                } while (BackgroundWorkerIsBusy);

                // Any error recorded by the worker handlers prevents the workflow file from being
                // written.
                if (!string.IsNullOrEmpty(_error))
                {
                    return false;
                }
                // The file path is WORKFLOWS_FOLDER + workflow name + ".wf".
                WorkflowAPI.createXMLFromWorkflow(_workflow, OBSConst.WORKFLOWS_FOLDER + _workflow.Name + ".wf");
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
                return false;
            }
        }

        private static void AddPluginOutputTORNENOCloud()
        {
            try
            {
                docType.DoWork -= new DoWorkEventHandler(docType_DoWork);
                docType.DoWork += new DoWorkEventHandler(docType_DoWork);
                docType.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(docType_RunWorkerCompleted);
                docType.RunWorkerCompleted += new RunWorkerCompletedEventHandler(docType_RunWorkerCompleted);

                metadata.DoWork -= new DoWorkEventHandler(metadata_DoWork);
                metadata.DoWork += new DoWorkEventHandler(metadata_DoWork);
                metadata.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(metadata_RunWorkerCompleted);
                metadata.RunWorkerCompleted += new RunWorkerCompletedEventHandler(metadata_RunWorkerCompleted);

                // Only the docType worker is started here; metadata is started from
                // docType_RunWorkerCompleted once a document type exists.
                docType.RunWorkerAsync();
                BackgroundWorkerIsBusy = true;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// A non-null Result means failure, because metadata_DoWork sets Result only on an error or
        /// exception. The error text is chosen with this precedence: a WebException gives a generic
        /// server error, any other Exception gives its message, and a non-empty DmsHelper.LastError
        /// overrides both. A string Result matches neither exception check, so its text comes only
        /// from LastError.
        /// </summary>
        private static void metadata_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                _error = null; ;
                if (e.Result != null)
                {
                    if (e.Result.GetType() == typeof(WebException))
                    {
                        _error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                    }
                    if (string.IsNullOrEmpty(_error) && e.Result is Exception)
                    {
                        _error = ((Exception)e.Result).Message;
                    }
                    if (!string.IsNullOrEmpty(DmsHelper.LastError))
                    {
                        _error = ObExceptionManager.AddMetadataError(DmsHelper.LastError);
                    }
                    MessageBox.Show(I18n._("SolleLor.WIZARD.ZalriRoToCloud.AddMetadataError") + Environment.NewLine + _error, I18n._("frmSharePointSettings.msg.error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BackgroundWorkerIsBusy = false;
                    return;
                }
                // Rebuilt on every run so that indexes from an earlier call on the shared static
                // output are not kept.
                currentOutput.Indexes = new List<Index>();
                // Throws if the document type id is not numeric; the catch below then sets a
                // generic metadata error.
                currentOutput.IdDocumentType = int.Parse(_documentTypeObject.id);
                foreach (var obsIndex in _workflow.WorkflowConfiguration.ListIndex)
                {
                    // LastOrDefault means that when several metadata records share a name, the
                    // last one added wins; an index with no matching record is left out of the
                    // output.
                    var iNX = _metadatas.LastOrDefault(m => m.name == obsIndex.Name);
                    if (iNX != null)
                    {
                        // DMSType is parsed case-insensitively from the type string that
                        // metadata_DoWork stored; an unknown name throws and is handled by the
                        // catch.
                        Index newIndex = new Index
                        {
                            DMSIndex = new DMSIndex
                            {
                                DMSType = (DMSType)Enum.Parse(typeof(DMSType), iNX.type, true),
                                ID = iNX.id,
                                Mandatory = iNX.mandatory,
                                Name = iNX.name
                            },
                            IsMandatory = obsIndex.IsMandatory,
                            Name = obsIndex.Name,
                            Type = obsIndex.Type
                        };
                        currentOutput.Indexes.Add(newIndex);
                    }
                }
                // The portal output plugin is appended only after all indexes have been mapped, so
                // a failure above leaves the workflow without it.
                WorkflowPlugin wfPlugint = new WorkflowPlugin();
                wfPlugint.Name = OBSConst.OBSPluginOutputOBPortal;
                currentOutput.DocFormat = "PDF";
                currentOutput.DocType = "Default";
                wfPlugint.Outputs = new List<Output>() { currentOutput };
                wfPlugint.IncludeManualIndexing = false;
                wfPlugint.IsStartable = true;
                _workflow.WorkflowConfiguration.WorkflowPlugins.Add(wfPlugint);
            }
            catch (Exception ex)
            {
                _error = I18n._("SolleLor.WIZARD.ZalriRoToCloud.AddMetadataError");
                LogFileManager.Error("", typeof(DataManagerZalriRoToCloud), ex);
            }
            // Reached on success and after a caught exception, so SaveWorkflow's wait loop ends in
            // both cases.
            BackgroundWorkerIsBusy = false;
        }

        /// <summary>
        /// For each workflow index, resolves a metadata id on the document type. If the type has no
        /// metadatas yet, every index is created, and list indexes get a list built from LIST_NAME
        /// parsed as an int. Otherwise an existing entry with the same name is reused, and only
        /// missing entries are created, with a list added by name. Any failure stores an error or
        /// exception in Result and stops the loop.
        /// </summary>
        private static void metadata_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The static list keeps records from previous runs unless it is cleared here.
                _metadatas.Clear();
                string metaId = string.Empty;
                Metadatas metadatas = null;
                string listId = string.Empty;
                List<string> listWorkflow = new List<string>();
                foreach (var obsIndexModel in _workflow.WorkflowConfiguration.ListIndex)
                {
                    listId = string.Empty;
                    listWorkflow.Clear();
                    if (_documentTypeObject != null && !_documentTypeObject.metadatas.Any())
                    {
                        if (obsIndexModel.Type == "list")
                        {
                            // LIST_NAME holds the list id string set by AddListIndex; if it is
                            // empty, int.Parse throws and the exception becomes the Result.
                            listId = OBPortalManager.AddListDMS(int.Parse(obsIndexModel.Properties["LIST_NAME"]));
                            if (string.IsNullOrEmpty(listId))
                            {
                                e.Result = DmsHelper.LastError;
                                break;
                            }
                        }
                        // The response is either a WebException, an ObException, or a value whose
                        // ToString() is the new metadata id.
                        object response = DmsHelper.AddDocumentTypeMetadata(obsIndexModel, _documentTypeObject.id, listId);
                        // On a WebException or ObException the loop stops and passes the
                        // exception to the completion handler as the result.
                        if ((response.GetType() == typeof(WebException)) || (response.GetType() == typeof(ObException)))
                        {
                            e.Result = response;
                            break;
                        }
                        metaId = response.ToString();
                    }
                    else if (_documentTypeObject != null)
                    {
                        // Matching is by exact metadata name against the index Name.
                        metadatas = _documentTypeObject.metadatas.FirstOrDefault(z => z.metadata.name == obsIndexModel.Name);

                        if (metadatas == null)
                        {
                            if (obsIndexModel.Type == "list")
                            {
                                // Called with an empty item list and the LIST_NAME value as the
                                // list name.
                                listId = DmsHelper.AddListToPortal(listWorkflow, null, obsIndexModel.Properties["LIST_NAME"]);
                                if (string.IsNullOrEmpty(listId))
                                {
                                    e.Result = DmsHelper.LastError;
                                    break;
                                }
                            }
                            object response = DmsHelper.AddDocumentTypeMetadata(obsIndexModel, _documentTypeObject.id, listId);
                            if ((response.GetType() == typeof(WebException)) || (response.GetType() == typeof(ObException)))
                            {
                                e.Result = response;
                                break;
                            }
                            metaId = response.ToString();
                        }
                        else
                        {
                            metaId = metadatas.metadata.id;
                        }
                    }

                    if (!string.IsNullOrEmpty(metaId))
                    {
                        // Stores the DMS type as a string produced by SwitchTypeIndexToDmsType,
                        // which metadata_RunWorkerCompleted parses back with Enum.Parse.
                        _metadatas.Add(new Metadata() { id = metaId, name = obsIndexModel.Name, mandatory = obsIndexModel.IsMandatory, type = DmsHelper.SwitchTypeIndexToDmsType(obsIndexModel.Type).ToString() });
                    }
                    // When no id was obtained, an existing metadata record found by name is used
                    // as it is; with no record, the last DMS error becomes the Result and
                    // processing stops.
                    if (string.IsNullOrEmpty(metaId))
                    {
                        if (metadatas != null)
                        {
                            _metadatas.Add(metadatas.metadata);
                        }
                        else
                        {
                            e.Result = DmsHelper.LastError;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Passing the exception as the Result lets the completion handler show its
                // message.
                e.Result = ex;
                LogFileManager.Error("", typeof(DataManagerZalriRoToCloud), ex);
            }
        }

        /// <summary>
        /// Success requires a Result whose exact runtime type is DocumentTypeObject (a subclass
        /// would not match); the metadata worker is then started and the busy flag stays set. On
        /// failure, a WebException gives a server error, an ObException gives a document-type
        /// error, and any other exception gives its message. The handler then shows a message box
        /// and clears the flag.
        /// </summary>
        private static void docType_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                _error = null;
                if ((e.Result != null) && (e.Result.GetType() == typeof(DocumentTypeObject)))
                {
                    _documentTypeObject = (DocumentTypeObject)e.Result;
                    metadata.RunWorkerAsync();
                }
                else
                {
                    if (e.Result != null)
                    {
                        if (e.Result.GetType() == typeof(WebException))
                        {
                            _error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                        }
                        if (e.Result.GetType() == typeof(ObException))
                        {
                            _error = ObExceptionManager.AddDocTypeError((ObException)e.Result);
                        }
                        if (string.IsNullOrEmpty(_error) && e.Result is Exception)
                        {
                            _error = ((Exception)e.Result).Message;
                        }
                    }
                    MessageBox.Show(I18n._("SolleLor.WIZARD.ZalriRoToCloud.AddDocTypeError") + Environment.NewLine + _error, I18n._("LADManager.error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BackgroundWorkerIsBusy = false;
                }
            }
            catch (Exception ex)
            {
                // The flag is cleared only when the metadata worker is not running, so a metadata
                // run that has already started still owns it.
                if (!metadata.IsBusy)
                {
                    BackgroundWorkerIsBusy = false;
                }
                LogFileManager.Error("", typeof(DataManagerZalriRoToCloud), ex);
                _error = I18n._("SolleLor.WIZARD.ZalriRoToCloud.AddDocTypeError");
            }
        }

        /// <summary>
        /// Builds the document type grammar from the index-name preferences. For example, with type
        /// "A", emitter "B" and date "C", the name is "&lt;A&gt;_&lt;B&gt;_&lt;C&gt;" and the tree
        /// is "/&lt;B&gt;/&lt;A&gt;". Whatever AddDocumentType returns, or a thrown exception,
        /// becomes the Result that docType_RunWorkerCompleted inspects.
        /// </summary>
        private static void docType_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string grammarName = string.Format("<{0}>_<{1}>_<{2}>",
                PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"),
                PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_DATE"));

                string grammarTree = string.Format("/<{0}>/<{1}>", PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                                                                    PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"));

                Grammar grammar = new Grammar();
                grammar.name = grammarName;
                grammar.tree = grammarTree;

                e.Result = DmsHelper.AddDocumentType(OBSConst.PREF_ZalriRoToCloud_WF_Name, grammar, "1");
            }
            catch (Exception ex)
            {
                e.Result = ex;
                LogFileManager.Error("", typeof(DataManagerZalriRoToCloud), ex);
            }
        }

        private static void AddPluginOutputWinFolder()
        {
            try
            {
                // We define the windows output folder
                WorkflowPlugin wfPluging = new WorkflowPlugin();
                wfPluging.Name = "OBSPluginOutputWindowsFolder";
                WindowsOutput output = new WindowsOutput();

                output.RootFolder = DataManager.OutputFolder;
                // The flag is a string, "False", not a bool.
                output.XMLFileIndex = "False";
                output.DocFormat = "PDF";
                output.DocType = "Default";

                // Command of regular expressions for generating the naming of the document
                string subString = string.Empty;
                string regex = "_";
                string naming = string.Format("{0}@[{3}]@{1}@[{3}]@{2}@",
                                        PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"),
                                        PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                                        PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_DATE"),
                                        regex);

                output.DocumentNaming = new Naming(naming, regex, subString);

                // Command of regular expressions to generate the naming of the folder tree.

                string folderPath = string.Format("{0}/{1}/",
                                                    PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                                                    PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"));

                regex = string.Empty;
                output.FolderNaming = new Naming(folderPath, regex, subString);

                wfPluging.Outputs = new List<Output>() { output };
                wfPluging.IncludeManualIndexing = false;
                wfPluging.IsStartable = true;

                _workflow.WorkflowConfiguration.WorkflowPlugins.Add(wfPluging);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }

        }

        /// <summary>
        /// Replaces ListIndex with three mandatory, included indexes in a fixed order: a list index
        /// named from the TYPE_DOCUMENT preference, a text index from EMETTEUR, and a date index
        /// from DATE that uses DataManager's date format.
        /// </summary>
        private static void AddListIndex()
        {
            try
            {
                // LIST_NAME receives this list's ID as a string, or an empty string when no list
                // named "Type document" exists.
                DBLIST list = LISTDB.GetListByName("Type document");
                string listId = string.Empty;
                if (list != null)
                {
                    listId = list.ID.ToString();
                }

                _workflow.WorkflowConfiguration.ListIndex = new List<Index>();

                _workflow.WorkflowConfiguration.ListIndex.Add(new Index()
                {
                    Name = PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"),
                    PluginProducer = "Index Manager Pro",
                    Type = "list",
                    Properties = new XmlSerializableDictionary<string, string>()
                    {
                       { "LIST_NAME", listId},
                       { "INCLUDE_ALL_ITEM", "true" },
                       { "INCLUDE_ALL_PATH_INDEX", "false" },
                       { "FIXED_DEPTH", "false" },
                       {"PARENT_LIST_NAME","Type document"}
                    },
                    IsMandatory = true,
                    IsIncluded = true
                });

                _workflow.WorkflowConfiguration.ListIndex.Add(
                    new Index()
                    {
                        Name = PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                        PluginProducer = "Index Manager Pro",
                        Type = "text",
                        IsMandatory = true,
                        IsIncluded = true
                    }
                );

                _workflow.WorkflowConfiguration.ListIndex.Add(
                    new Index()
                    {
                        Name = PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_DATE"),
                        PluginProducer = "Index Manager Pro",
                        Type = "date",
                        Properties = new XmlSerializableDictionary<string, string>()
                        {
                            {"INDEX_FORMAT", DataManager.GetDateFormat()}
                        },
                        IsMandatory = true,
                        IsIncluded = true
                    }
                );
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }

        }

        /// <summary>
        /// Collects list names from the subdirectory names of WIZARD_FOLDER + "ZalriRo\" + the
        /// application language, and passes them to AddListZalriRoToCloud. Returns false after
        /// showing an error if that call fails, and also returns false when an exception occurs,
        /// such as a missing directory.
        /// </summary>
        public static bool SaveListDB()
        {
            List<string> lists = new List<string>();
            try
            {
                DirectoryInfo dtListFile = new DirectoryInfo(OBSConst.WIZARD_FOLDER + "ZalriRo\\" + I18n.ApplicationLang);
                foreach (DirectoryInfo type in dtListFile.GetDirectories())
                {
                    lists.Add(type.Name);
                }

                if (!LISTDB.AddListZalriRoToCloud(lists))
                {
                    MessageBox.Show(I18n._("uctStep7.ErrorCreateLists"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManagerZalriRoToCloud), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives "/EMETTEUR/TYPE/" upper-cased; for example, the values "x" and "y" give "/Y/X/".
        /// </summary>
        public static string FolderNaming()
        {
            string subString = string.Format("/{0}/{1}/",
                         PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                         PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"));

            return subString.ToUpper();
        }

        /// <summary>
        /// Joins type, emitter and date with underscores, adds ".pdf" and upper-cases the whole
        /// string; for example, "inv", "acme" and "d" give "INV_ACME_D.PDF".
        /// </summary>
        public static string DocNaming()
        {
            string subString = string.Format("{0}_{1}_{2}{3}",
                         PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_TYPE_DOCUMENT"),
                         PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_EMETTEUR"),
                         PreferencesManager.GetValueOfAttribute("ZalriRoToCloud_DATE"),
                         ".pdf");

            return subString.ToUpper();
        }

    }
}
