/// <summary>
/// Title      : OBSPluginInputLocalFolder
/// Description: Classe principale pour le plugin INPUT/LOCAL-FOLDER.
///				 Cette classe lit le répertoire passé en paramètre et indexe
///  les fichiers de ce répertoire.
/// </summary>
/// 

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using OPI;
using DRADEZA;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace OBSPluginInputLocalFolder
{
    /// <summary>
    /// Input plugin that scans one configured folder, optionally with subfolders. It turns the
    /// files found into Documents, each carrying its own Index entries from ListIndex. Its settings
    /// live in Config under "path", "format" and "recursive", which are written by
    /// btnValidate_Click and read by the scanning methods and FillAdminUI.
    /// </summary>
    public class OBSPluginInputLocalFolder : PluginInput
    {
        /// <summary>
        /// Rebuilt empty at the start of each scan and filled by FillListDocument, so it holds the
        /// result of the latest scan only.
        /// </summary>
        private List<Document> listDoc;
        public FrmLocalFolder frmLocalFolder;

        /// <summary>
        /// Starts with an empty Config and IsConfigured false, so the admin form must be validated
        /// before a scan has settings. The three version parts come from the file version of this
        /// assembly; getVersion joins them with dots, so parts 3, 2 and 15 give "3.2.15". Any
        /// failure here is only logged.
        /// </summary>
        public OBSPluginInputLocalFolder()
        {
            try
            {
                this.Config = new XmlSerializableDictionary<String, String>();

                Constraints.Add("WorkflowNameLenght", "40");
                this.isAdministrable = false;
                this.isFree = true;
                this.IsConfigured = false;
                this.FriendlyName = "Scan Folder Manager";
                OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
                OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
                OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Only Name is set here; Config and the other settings made by the parameterless
        /// constructor are not.
        /// </summary>
        public OBSPluginInputLocalFolder(String name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Cette méthode sert pour stocker des d'une manière dynamique les attributs du plugin.
        /// </summary>

        public override bool configure()
        {
            try
            {
                // The plugin's Name becomes the assembly's simple name, and the method returns
                // true unless reading it throws.
                Assembly ThisAssembly = Assembly.GetExecutingAssembly();
                Name = ThisAssembly.GetName().Name;
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        public override void createAdminUI()
        {
            try
            {
                // Validate and Cancel are handled by this plugin, not by the form, because the
                // form has no access to Config. The same form is then exposed as AdminUI.
                frmLocalFolder = new FrmLocalFolder();
                frmLocalFolder.BtnValidate.Click += new System.EventHandler(this.btnValidate_Click);
                frmLocalFolder.BtnCancelWorkflow.Click += new System.EventHandler(this.btnCancelWorkflow_Click);
                AdminUI = (Form)frmLocalFolder;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }

        }

        public override void start()
        {
            try
            {
                // The plugin culture is set on the scanning thread so that parsing and messages
                // use it.
                Thread.CurrentThread.CurrentUICulture = Culture;
                Thread.CurrentThread.CurrentCulture = Culture;
                listDoc = new List<Document>();
                // The input timer is stopped before the scan so no tick starts another scan
                // meanwhile. It is restarted here only when nothing was found or the scan threw.
                // When documents are found it is left stopped and they are handed to
                // sendFilesToRunTime.
                this.observer.timerInput.Stop();
                GetFilesFromDirectory();
                if (listDoc.Count > 0)
                {
                    sendFilesToRunTime(listDoc);
                }
                else
                {
                    this.observer.timerInput.Start();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                this.observer.timerInput.Start();
            }

        }


        private void GetFilesFromDirectory()
        {
            try
            {
                // Pipeline: the search depth comes from Config, GetTopFiles picks the candidate
                // files, and FillListDocument appends the usable ones to listDoc. A failure is
                // logged and leaves listDoc with whatever was added before it.
                SearchOption searchOpt = this.GetSearchOption();
                List<FileInfo> files = this.GetTopFiles(searchOpt);
                this.FillListDocument(files);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void FillListDocument(List<FileInfo> files)
        {
            try
            {
                // An empty list returns at once and leaves listDoc unchanged.
                if (files.Count == 0)
                    return;
                foreach (FileInfo ofile in files)
                {
                    if (this.IsValidFile(ofile))
                    {
                        // Each document gets a new Index built from every entry of ListIndex, in
                        // the same order, rather than the ListIndex entries themselves.
                        Document docTemp = new Document(ofile);
                        docTemp.Indexes = new List<Index>();
                        foreach (Index indexTemp in this.ListIndex)
                        {
                            Index index = new Index(indexTemp);
                            docTemp.Indexes.Add(index);
                        }
                        this.listDoc.Add(docTemp);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private bool IsValidFile(FileInfo ofile)
        {
            try
            {
                // A file is rejected when its full path contains the configured path followed by
                // "\Cancel\", or contains "\OBSOutputFtp\".
                DirectoryInfo tempDir = new DirectoryInfo(this.Config["path"] + "\\Temp");
                if (ofile.FullName.Contains(this.Config["path"] + "\\Cancel\\")) { return false; }
                if (ofile.FullName.Contains("\\OBSOutputFtp\\")) { return false; }
                try
                {
                    // Opening for write with FileShare.None fails with an IOException while
                    // another handle is open on the file. A file still being written or used
                    // elsewhere is therefore skipped for this scan and can be picked up by a later
                    // one.
                    using (ofile.Open(System.IO.FileMode.Open, System.IO.FileAccess.Write, System.IO.FileShare.None))
                    {
                        return true;
                    }
                }
                catch (IOException ex)
                {
                    LogFileManager.Error("", this.GetType(), ex);
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        private List<FileInfo> GetTopFiles(SearchOption searchOpt)
        {
            List<FileInfo> files = new List<FileInfo>();
            try
            {
                DirectoryInfo dir = new DirectoryInfo(this.Config["path"]);
                // Config["format"] has no dot; for example "TIF" gives the pattern "*.TIF".
                // Windows matches "*.TIF" without case, and a three-letter extension as a prefix
                // (".tiff" too); Mono's pattern is case-sensitive, so the extension is compared here.
                FileInfo[] allFiles = dir.GetFiles("*", searchOpt).Where(f => f.Extension.StartsWith("." + this.Config["format"], StringComparison.OrdinalIgnoreCase)).ToArray();
                // Sorting by creation time puts the oldest files first, so the cap below keeps the
                // oldest matches.
                Array.Sort(allFiles,
                delegate(FileInfo f1, FileInfo f2)
                {
                    return f1.CreationTime.CompareTo(f2.CreationTime);
                });
                foreach (FileInfo ofile in allFiles)
                {
                    // Files under the Cancel subfolder of the scanned folder are skipped, compared
                    // without case after lowering both strings.
                    if (!((ofile.FullName).ToLower().
                        Contains((Path.Combine(dir.FullName, "Cancel") + Path.DirectorySeparatorChar).ToLower())))
                    {
                        files.Add(ofile);
                        // The cap is read from preferences and parsed for every added file, after
                        // the add. With a cap of 2 and five eligible files, only the two oldest
                        // are kept. A cap of 0 still keeps one file. If parsing fails, the
                        // exception is logged and the files gathered so far are returned.
                        if (files.Count >= Int32.Parse(PreferencesManager.GetValueOfAttribute("NBR_MAX_DOC_TO_INDEX_MANAGER")))
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            return files;
        }

        private SearchOption GetSearchOption()
        {
            SearchOption searchOpt;
            try
            {
                // "recursive" is stored by btnValidate_Click as bool.ToString(), that is "True" or
                // "False". If it is missing or cannot be parsed, only the top folder is searched.
                if (Boolean.Parse(this.Config["recursive"]))
                {
                    searchOpt = SearchOption.AllDirectories;
                }
                else
                {
                    searchOpt = SearchOption.TopDirectoryOnly;
                }
                return searchOpt;
            }
            catch (Exception ex)
            {
                searchOpt = SearchOption.TopDirectoryOnly;
                LogFileManager.Error("", this.GetType(), ex);
                return searchOpt;
            }
        }

        /// <summary>
        /// Runs the same scan as start() but leaves the input timer alone. Each document gets a
        /// "RootPath" property holding the configured folder and is then enqueued. A failure
        /// partway through leaves the documents already enqueued in the queue.
        /// </summary>
        public override void start(ref DRADEZA.DocumentQueue documentQueue)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = Culture;
                Thread.CurrentThread.CurrentCulture = Culture;
                listDoc = new List<Document>();

                GetFilesFromDirectory();
                foreach (Document doc in listDoc)
                {
                    doc.Properties.Add("RootPath", this.Config["path"]);
                    documentQueue.Queue.Enqueue(doc);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public override void stop()
        {
        }

        public override void FillAdminUI()
        {
            // The form is created only if AdminUI is still null, and it is reused after that.
            if (this.AdminUI == null)
            {
                createAdminUI();
            }
            try
            {
                // If reading any key or parsing "recursive" throws, all three fields are reset to
                // an empty path, "TIF" and not recursive.
                frmLocalFolder.accessPath = (Config["path"]);
                frmLocalFolder.acessFilter = (Config["format"]);
                ///On passe une string dans la méthode parse pour recupérer un booléen
                frmLocalFolder.acessRecursive = (Boolean.Parse(Config["recursive"]));
            }
            catch
            {
                frmLocalFolder.accessPath = "";
                frmLocalFolder.acessFilter = "TIF";
                frmLocalFolder.acessRecursive = false;
            }
        }

        public override String getInfo()
        {
            return I18n._("FrmLocalFolder.msg.PluginInfo");
        }

        public override String getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override String getLastModificationDate()
        {
            // The file path is built by plain concatenation, so BIN_FOLDER must end with a
            // directory separator.
            return DRADEZA.Utility.GetLastModificationDate(new System.IO.FileInfo(DRADEZA.OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name.ToString() + ".dll"));
        }

        public void createViewUI()
        {
        }

        public override void finalizePlugin(params object[] ParamCollection)
        {
        }

        public override void createInfoUI()
        {
        }

        public override void createExecutionUI()
        {
        }

        private void btnCancelWorkflow_Click(object sender, EventArgs e)
        {
            // Closes the form and sets dialogResult false, without touching Config or
            // IsConfigured.
            this.dialogResult = false;
            frmLocalFolder.Close();
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // IsConfigured is cleared first, so input that is rejected or throws leaves the
                // plugin marked as not configured.
                IsConfigured = false;
                // A non-empty filter and a path accepted by Utility.IsValidPath are both required.
                // Otherwise a message is shown and the form stays open.
                if ((frmLocalFolder.acessFilter) != "" && DRADEZA.Utility.IsValidPath(frmLocalFolder.accessPath))
                {

                    // A new dictionary replaces the previous Config completely, so only these
                    // three keys remain.
                    this.Config = new XmlSerializableDictionary<String, String>();
                    this.Config.Add("path", (frmLocalFolder.accessPath));
                    this.Config.Add("format", (frmLocalFolder.acessFilter));
                    this.Config.Add("recursive", frmLocalFolder.acessRecursive.ToString());
                    this.IsConfigured = true;
                    frmLocalFolder.Close();

                }
                else
                {
                    MessageBox.Show(I18n._("InputOutputFolder.msg.InvalidDirectory"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                IsConfigured = false;
            }
            this.dialogResult = true;
        }

        public override bool isAdministrated()
        {
            try
            {
                // Delegates to PluginAPI.isAdministrated, and any exception is logged and reported
                // as false.
                return DRADEZA.PluginAPI.isAdministrated(this);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("isAdministrated", this.GetType(), ex);
                return false;
            }
        }

        public override void afterActivation()
        {
        }

        public override void afterDesactivation()
        {
        }

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            // The file format and the folder are returned under the INPUT_TYPE and
            // INPUT_LOCATION_SPEC keys. If reading Config throws, the error is logged and the
            // entries added so far are returned.
            XmlSerializableDictionary<string, string> output = new XmlSerializableDictionary<string, string>();
            try
            {
                output.Add(DRADEZA.OBSConst.INPUT_TYPE, this.Config["format"]);
                output.Add(DRADEZA.OBSConst.INPUT_LOCATION_SPEC, this.Config["path"]);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            return output;
        }

    }
}
