/*
 * Loads, saves and inspects workflow definitions kept as XML ".wf" files, read and written through
 * ObjectXMLSerializer, and holds the current workflow in the static Workflow property.
 * LoadWorkflowFromXML and createXMLFromWorkflow set that shared property, while the WithoutChange
 * loader and the folder scans leave it alone. The folder scans read the .wf files in
 * OBSConst.WORKFLOWS_FOLDER. When OBS_ISOBSXPRESS is set, they keep only the file whose name
 * matches a preference value. GetWorkflowType and IsModelUsed walk a workflow's plugin list, whose
 * XML shape WorkflowConfiguration defines. Failures are logged and turned into null, false, an
 * empty string or a partial list rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OPI;
using System.ServiceProcess;
using System.Xml.Serialization;

namespace DRADEZA
{
    /// <summary>
    /// Méthodes de manipulation des workflows
    /// </summary>
    public static class WorkflowAPI
    {
        /// <summary>
        /// Workflow state values; the paused state is stored as the text BUSY.
        /// </summary>
        public const string STATE_OFF = "OFF";
        public const string STATE_ON = "ON";
        public const string STATE_PAUSE = "BUSY";

        /// <summary>
        /// Possible results of GetWorkflowType: SEMI_AUTO marks a workflow with a manual indexing
        /// step, AUTO one without.
        /// </summary>
        public const string TYPE_AUTO = "AUTO";
        public const string TYPE_SEMI_AUTO = "SEMI_AUTO";
        /// <summary>
        /// Created once when the class is first used, and reads total processor time across all
        /// processors.
        /// </summary>
        static PerformanceCounter _cpuCounter = initCpuCounter();

        /// <summary>
        /// Set by CanIProcessNextDocumentEnable and CanIProcessNextDocumentDisable.
        /// </summary>
        static bool _canIProcessNextDocument = true;
        static int _canIProcessNextDocumentCpt = 0;

        public static int TotalDocumentsProcessed = 0;

        #region properties
        /// <summary>
        /// When true, LoadWorkflows and LoadWorkflowsAndCopy keep only the workflow whose file name
        /// matches the WF_FACTURES FOURNISSEURS preference.
        /// </summary>
        public static bool OBS_ISOBSXPRESS = false;



        /// <summary>
        /// Names of the conversion target formats.
        /// </summary>
        public static string CONVERSION_TYPE_PDF = "PDF";
        public static string CONVERSION_TYPE_TIF = "TIF";
        public static string CONVERSION_TYPE_PDFA = "PDFA";
        public static string CONVERSION_TYPE_WORD = "WORD";

        private static PerformanceCounter initCpuCounter()
        {
            return new PerformanceCounter()
            {
                CategoryName = "Processor",
                CounterName = "% Processor Time",
                InstanceName = "_Total"
            };
        }


        public static bool CanIProcessNextDocument
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Enabling also resets the counter to zero, while disabling leaves the counter as it is.
        /// </summary>
        public static void CanIProcessNextDocumentEnable()
        {
            _canIProcessNextDocument = true;
            _canIProcessNextDocumentCpt = 0;
        }

        public static void CanIProcessNextDocumentDisable()
        {
            _canIProcessNextDocument = false;
        }


        /// <summary>
        /// le workflow
        /// </summary>
        public static Workflow Workflow { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Method that loads an Xml file and transforms it in a Object 
        /// </summary>
        /// <returns>Workflow</returns>
        public static Workflow LoadWorkflowFromXML(string fileName)
        {
            Workflow workflow = null;

            try
            {
                if (File.Exists(fileName))
                {
                    workflow = ObjectXMLSerializer<Workflow>.Load(fileName);
                    // Only a successful load replaces the shared Workflow. A missing file or a
                    // parse error leaves the previous one in place, and the method returns null.
                    Workflow = workflow;
                }
                else
                {
                    LogFileManager.Info(string.Format("File {0} not found !", fileName), typeof(WorkflowAPI));
                }
            }
            catch (Exception e)
            {
                // The exception is logged with an empty message, and the caller only sees the null
                // result.
                LogFileManager.Error("", typeof(WorkflowAPI), e);
            }

            return workflow;
        }

        /// <summary>
        /// Method that loads an Xml file and transforms it in a Object without affect the Property Workflow. Use SetupCenter
        /// </summary>
        /// <returns>Workflow</returns>
        public static Workflow LoadWorkflowFromXMLWithoutChange(string fileName)
        {
            Workflow workflow = null;

            try
            {
                if (File.Exists(fileName))
                {
                    // Same steps as LoadWorkflowFromXML, but the shared Workflow is not assigned,
                    // so other workflows can be read without changing the current one.
                    workflow = ObjectXMLSerializer<Workflow>.Load(fileName);
                }
                else
                {
                    LogFileManager.Info(string.Format("File {0} not found !", fileName), typeof(WorkflowAPI));
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), e);
            }

            return workflow;
        }

        /// <summary>
        /// Sets the static Workflow and the plugin index list before writing, so they change even
        /// when the save fails. The old file is deleted first; if the write then fails, the
        /// previous file is gone.
        /// </summary>
        public static bool createXMLFromWorkflow(Workflow workflow, string fileName)
        {
            try
            {
                Workflow = workflow;
                // The index list is copied into a new list, so later adds or removes on
                // PluginAPI.ListIndex do not change the workflow's own list, though both lists
                // hold the same Index objects.
                PluginAPI.ListIndex = new List<Index>(workflow.WorkflowConfiguration.ListIndex);

                FileInfo fileInfo = new FileInfo(fileName);
                // FileInfo.Delete does not throw when the file does not exist, so the first save
                // of a new workflow gets through this step.
                fileInfo.Delete();
                ObjectXMLSerializer<Workflow>.Save(workflow, fileName);
                LogFileManager.Info("Enregistrement avec succès de la règle : '" + fileName + "'!", typeof(WorkflowAPI));

                return true; //reussite de la manipulation.
            }
            catch (Exception e)
            {
                // A failure is shown to the user in a dialog and also written to the log.
                MessageBox.Show(I18n._("WorkflowManager.msg.ControlAccess"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogFileManager.Error("", typeof(WorkflowAPI), e);

                return false; //L'enregistrement a échoué.
            }
        }

        public static bool PluginInWorkflow(Workflow wf, Plugin plugin)
        {
            try
            {
                // Matches by plugin name only. Any exception, such as a null plugin list, is
                // logged and gives false.
                return (wf.WorkflowConfiguration.WorkflowPlugins.Find(wfp => wfp.Name == plugin.Name) != null);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), e);
            }

            return false;
        }

        /// <summary>
        /// Method that load all the Workflow in a folder specified by the user
        /// </summary>
        /// <returns>A List Of Workflow</returns>
        public static List<Workflow> LoadWorkflows()
        {
            Workflow workflow = new Workflow();

            List<Workflow> listWorkflow = new List<Workflow>();

            try
            {
                DirectoryInfo dir = new DirectoryInfo(OBSConst.WORKFLOWS_FOLDER);

                foreach (FileInfo file in dir.GetFiles("*.wf"))
                {
                    // Both sides are trimmed and lowercased before comparing, so a file named
                    // "Factures.wf" matches a preference value of " factures ".
                    if (!OBS_ISOBSXPRESS || (Path.GetFileNameWithoutExtension(file.FullName).Trim().ToLower() == OPI.PreferencesManager.GetValueOfAttribute("WF_FACTURES FOURNISSEURS").Trim().ToLower()))
                    {
                        workflow = LoadWorkflowFromXMLWithoutChange(file.FullName);
                        // Files that failed to load come back as null and are left out of the
                        // list.
                        if (workflow != null)
                            listWorkflow.Add(workflow);
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), e);
            }

            return listWorkflow;
        }

        public static List<Workflow> LoadWorkflowsAndCopy()
        {
            Workflow workflow = new Workflow();

            List<Workflow> listWorkflow = new List<Workflow>();

            try
            {
                DirectoryInfo dir = new DirectoryInfo(OBSConst.WORKFLOWS_FOLDER);

                // Each .wf file is copied to the backup folder before the Xpress filter runs, so
                // in Xpress mode files that are not loaded are still backed up.
                foreach (FileInfo file in dir.GetFiles("*.wf"))
                {
                    //Copie de sauvegarde du Workflow
                    Utility.CopyFileWithOverrite(file, OBSConst.WORKFLOWS_FOLDER_BACKUP);
                    if (!OBS_ISOBSXPRESS || (Path.GetFileNameWithoutExtension(file.FullName).Trim().ToLower() == OPI.PreferencesManager.GetValueOfAttribute("WF_FACTURES FOURNISSEURS").Trim().ToLower()))
                    {
                        workflow = LoadWorkflowFromXMLWithoutChange(file.FullName);
                        listWorkflow.Add(workflow);
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), e);
            }

            return listWorkflow;
        }

        /// <summary>
        /// Retourne le type de regle suivant qu'elle a besoin de l'action humaine
        /// </summary>
        /// <param name="wf"></param>
        /// <returns></returns>
        public static string GetWorkflowType(Workflow wf)
        {
            try
            {
                string type = TYPE_AUTO;
                // A workflow whose first plugin is obsplugininputopenapi is AUTO whatever follows.
                // An empty plugin list makes this index throw, and the method then returns
                // string.Empty.
                if (wf.WorkflowConfiguration.WorkflowPlugins[0].Name.ToLower().Trim() == "obsplugininputopenapi")
                    return type;

                foreach (WorkflowPlugin wp in wf.WorkflowConfiguration.WorkflowPlugins)
                {
                    // The first plugin that is the index manager or asks for manual indexing makes
                    // the workflow SEMI_AUTO. For example, plugins [scanner,
                    // OBSPluginProcessingIndexManagerPro] give SEMI_AUTO.
                    if (wp.Name.ToUpper() == "OBSPLUGINPROCESSINGINDEXMANAGERPRO" || wp.IncludeManualIndexing)
                    {
                        type = TYPE_SEMI_AUTO;
                        break;
                    }
                }
                return type;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills wfName with every workflow that uses the model, joined by commas, for example
        /// "A,B". Returns true if at least one matches.
        /// </summary>
        public static bool IsModelUsed(string idModel, out string wfName)
        {
            wfName = string.Empty;
            try
            {
                // Every call reads all workflows from disk again, under the same Xpress filter,
                // and the shared Workflow is not touched.
                List<Workflow> wfs = WorkflowAPI.LoadWorkflows();
                foreach (Workflow w in wfs)
                {
                    if (w.WorkflowConfiguration == null || w.WorkflowConfiguration.WorkflowPlugins == null)
                        continue;
                    foreach (WorkflowPlugin wp in w.WorkflowConfiguration.WorkflowPlugins)
                    {
                        // Only ALVEDEX plugins are checked, with the name compared
                        // case-insensitively.
                        if (wp != null && wp.Name != null && wp.Name.ToUpper() == "ALVEDEX")
                        {
                            string valueType = null;
                            // If the key is absent, valueType stays null and is still passed on.
                            if (wp.Config != null)
                                wp.Config.TryGetValue(OBSConst.TYPE_OF_MODEL, out valueType);

                            // The models selected for the plugin's model type are searched for the
                            // given id.
                            if (Utility.GetSelectedModels(valueType).Where(m => m.Id == idModel).Count() != 0)
                            {
                                if (string.IsNullOrEmpty(wfName))
                                    wfName = w.Name;
                                else wfName += "," + w.Name;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error stops the scan. Names gathered before it are kept, and they still make
                // the result true.
                LogFileManager.Error("", null, e);
            }

            return !string.IsNullOrEmpty(wfName);
        }

        #endregion
    }
    #region XSD Object Definition

    /// <summary>
    /// Root element for serialization, in the DRADEZA XML namespace.
    /// </summary>
    [XmlRoot("WorkflowConfiguration", Namespace = "DRADEZA", IsNullable = false)]
    public class WorkflowConfiguration
    {
        [XmlArray("WorkflowPlugins")]
        [XmlArrayItem("WorkflowPlugin", typeof(WorkflowPlugin))]
        public List<WorkflowPlugin> WorkflowPlugins;
        [XmlArray("ListIndex")]
        [XmlArrayItem("Index", typeof(Index))]
        public List<Index> ListIndex { get; set; }
        public List<string> SelectedIndexes { get; set; }

        /// <summary>
        /// All three lists start empty, so a new configuration never has null lists. XmlSerializer
        /// calls this constructor before filling the lists from XML.
        /// </summary>
        public WorkflowConfiguration()
        {
            ListIndex = new List<Index>();
            SelectedIndexes = new List<string>();
            WorkflowPlugins = new List<WorkflowPlugin>();
        }
    }
    #endregion
}
