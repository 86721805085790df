using DRADEZA;
using OPI;
using SolleLor.WIZARD.Common.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SolleLor.WIZARD.Scan4U
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// Data manager of the Scan4U wizard: the "Scan For You" workflow (printer input, Index
    /// Manager Pro, Windows folder output) and its lists: "Groupe" (client groups, each with the
    /// sub-list of its clients) and "Catégorie" (categories, each with the sub-list of its
    /// document types, kept as one CSV file per category in the wizard folder).
    /// </summary>
    public class DataManagerScan4U : DataManager
    {
        /// <summary>
        /// Clients by group, from the clients page.
        /// </summary>
        public static Dictionary<string, List<string>> Groups = new Dictionary<string, List<string>>();

        private static Workflow _workflow;

        /// <summary>
        /// Folder of the category files (one "&lt;category&gt;.csv" a category, one document type a
        /// line), for the current language.
        /// </summary>
        public static string CategoriesFolder
        {
            get { return OBSConst.WIZARD_FOLDER + @"Scan4U\" + I18n.ApplicationLang + @"\"; }
        }

        public static string IndexName(string preference, string defaultName)
        {
            string name = PreferencesManager.GetValueOfAttribute(preference);
            return string.IsNullOrEmpty(name) ? defaultName : name;
        }

        public static string TypeClientIndex { get { return IndexName(OBSConst.PREF_SCAN4U_TYPE_CLIENT_INDEX, OBSConst.PREF_SCAN4U_TYPE_CLIENT_DEFAULT); } }
        public static string NomClientIndex { get { return IndexName(OBSConst.PREF_SCAN4U_NOM_CLIENT_INDEX, OBSConst.PREF_SCAN4U_NOM_CLIENT_DEFAULT); } }
        public static string TypeContratIndex { get { return IndexName(OBSConst.PREF_SCAN4U_TYPE_CONTRAT_INDEX, OBSConst.PREF_SCAN4U_TYPE_CONTRAT_DEFAULT); } }
        public static string TypeDocumentIndex { get { return IndexName(OBSConst.PREF_SCAN4U_TYPE_DOCUMENT_INDEX, OBSConst.PREF_SCAN4U_TYPE_DOCUMENT_DEFAULT); } }
        public static string DateIndex { get { return IndexName(OBSConst.PREF_SCAN4U_DATE_INDEX, OBSConst.PREF_SCAN4U_DATE_DEFAULT); } }

        /// <summary>
        /// Sets default config if no values are in place
        /// </summary>
        public static new void InitializeConfigSettings()
        {
            try
            {
                DataManager.InitializeConfigSettings();
                if (PreferencesManager.GetValueOfAttribute(OBSConst.PREF_Scan4U_WF) == null)
                {
                    PreferencesManager.SetAttributeValue(OBSConst.PREF_Scan4U_WF, OBSConst.PREF_Scan4U_WF_Name);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManagerScan4U), ex);
            }
        }

        /// <summary>
        /// Writes the category files: the files written before are replaced.
        /// </summary>
        public static bool SaveCategories(Dictionary<string, List<string>> categories)
        {
            try
            {
                Directory.CreateDirectory(CategoriesFolder);
                foreach (FileInfo old in new DirectoryInfo(CategoriesFolder).GetFiles("*.csv"))
                {
                    old.Delete();
                }
                foreach (KeyValuePair<string, List<string>> category in categories)
                {
                    File.WriteAllLines(CategoriesFolder + category.Key + ".csv", category.Value.ToArray(), new UTF8Encoding(true));
                }
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManagerScan4U), ex);
                return false;
            }
        }

        /// <summary>
        /// Replaces the lists of the lists database by "Groupe" (from Groups) and "Catégorie"
        /// (from the category files).
        /// </summary>
        public static bool SaveListDB()
        {
            try
            {
                FileInfo[] categoriesFiles = Directory.Exists(CategoriesFolder) ? new DirectoryInfo(CategoriesFolder).GetFiles("*.csv") : new FileInfo[0];
                return LISTDB.AddListScan4U(Groups, categoriesFiles);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManagerScan4U), ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the "Scan For You" workflow: printer input, Index Manager Pro, Windows folder
        /// output into OutputFolder, with the five indexes (group and client, category and
        /// document type as lists with their sub-lists, then the date).
        /// </summary>
        internal static bool SaveWorkflow(WizardConfig wizardConfig)
        {
            try
            {
                _workflow = new Workflow();
                _workflow.WorkflowConfiguration.WorkflowPlugins = new List<WorkflowPlugin>();
                _workflow.Name = IndexName(OBSConst.PREF_Scan4U_WF, OBSConst.PREF_Scan4U_WF_Name);
                _workflow.IsStarted = true;
                AddPluginInputOpenAPI(ref _workflow);
                AddPluginIndexPro(ref _workflow);
                AddListIndex();
                AddPluginOutputWinFolder();
                return WorkflowAPI.createXMLFromWorkflow(_workflow, OBSConst.WORKFLOWS_FOLDER + _workflow.Name + ".wf");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManagerScan4U), ex);
                return false;
            }
        }

        /// <summary>
        /// Preview of the folder tree, for example "/Groupe/Nom/Catégorie".
        /// </summary>
        public static string FolderNaming()
        {
            return string.Format("/{0}/{1}/{2}", TypeClientIndex, NomClientIndex, TypeContratIndex);
        }

        /// <summary>
        /// Preview of the file name, for example "Type document_Date.pdf".
        /// </summary>
        public static string DocNaming()
        {
            return string.Format("{0}_{1}.pdf", TypeDocumentIndex, DateIndex);
        }

        private static void AddListIndex()
        {
            _workflow.WorkflowConfiguration.ListIndex = new List<Index>();
            AddListWithSubList(TypeClientIndex, "Groupe", NomClientIndex);
            AddListWithSubList(TypeContratIndex, "Catégorie", TypeDocumentIndex);
            _workflow.WorkflowConfiguration.ListIndex.Add(new Index()
            {
                Name = DateIndex,
                PluginProducer = "Index Manager Pro",
                Type = "date",
                Properties = new XmlSerializableDictionary<string, string>()
                {
                    { "INDEX_FORMAT", GetDateFormat() }
                },
                IsMandatory = true,
                IsIncluded = true
            });
        }

        /// <summary>
        /// A fixed-depth list index on the list listName, followed by the index of its sub-lists
        /// (level 1), as Index Manager Pro writes them.
        /// </summary>
        private static void AddListWithSubList(string indexName, string listName, string subIndexName)
        {
            DBLIST list = LISTDB.GetListByName(listName);
            _workflow.WorkflowConfiguration.ListIndex.Add(new Index()
            {
                Name = indexName,
                PluginProducer = "Index Manager Pro",
                Type = "list",
                Properties = new XmlSerializableDictionary<string, string>()
                {
                    { "LIST_NAME", list != null ? list.ID.ToString() : string.Empty },
                    { "INCLUDE_ALL_ITEM", "true" },
                    { "INCLUDE_ALL_PATH_INDEX", "false" },
                    { "FIXED_DEPTH", "true" },
                    { "PARENT_LIST_NAME", indexName }
                },
                IsMandatory = true,
                IsIncluded = true
            });
            _workflow.WorkflowConfiguration.ListIndex.Add(new Index()
            {
                Name = subIndexName,
                PluginProducer = "Index Manager Pro",
                Type = "SubListIndex",
                Properties = new XmlSerializableDictionary<string, string>()
                {
                    { "PARENT_LIST_NAME", indexName },
                    { "LEVEL", "1" }
                },
                IsMandatory = true,
                IsIncluded = true
            });
        }

        private static void AddPluginOutputWinFolder()
        {
            WorkflowPlugin wfPlugin = new WorkflowPlugin();
            wfPlugin.Name = "OBSPluginOutputWindowsFolder";
            WindowsOutput output = new WindowsOutput();
            output.RootFolder = OutputFolder;
            output.XMLFileIndex = "False";
            output.DocFormat = "PDF";
            output.DocType = "Default";
            // As the ZalriRoToCloud wizard names them: "T@[_]@D@" gives the file T_D, and the
            // folder path's "/" makes the subfolders.
            output.DocumentNaming = new Naming(string.Format("{0}@[_]@{1}@", TypeDocumentIndex, DateIndex), "_", string.Empty);
            output.FolderNaming = new Naming(string.Format("{0}/{1}/{2}/", TypeClientIndex, NomClientIndex, TypeContratIndex), string.Empty, string.Empty);
            wfPlugin.Outputs = new List<Output>() { output };
            wfPlugin.IncludeManualIndexing = false;
            wfPlugin.IsStartable = true;
            _workflow.WorkflowConfiguration.WorkflowPlugins.Add(wfPlugin);
        }

        /// <summary>
        /// "A;B" lines as a dictionary of the B values by A, in the order typed. The number of the
        /// first line that is not "A;B" (from 1) is given in badLine, 0 when all are.
        /// </summary>
        public static Dictionary<string, List<string>> ParsePairs(string text, out int badLine)
        {
            Dictionary<string, List<string>> pairs = new Dictionary<string, List<string>>();
            badLine = 0;
            string[] lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] parts = lines[i].Split(';');
                if (parts.Length != 2 || parts[0].Trim().Length == 0 || parts[1].Trim().Length == 0)
                {
                    badLine = i + 1;
                    return pairs;
                }
                string key = parts[0].Trim();
                if (!pairs.ContainsKey(key))
                {
                    pairs.Add(key, new List<string>());
                }
                if (!pairs[key].Contains(parts[1].Trim()))
                {
                    pairs[key].Add(parts[1].Trim());
                }
            }
            return pairs;
        }
    }
}
