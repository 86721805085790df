using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// Processing plugin that recognises the documents of the batch by their LAD models, cuts a
    /// file holding several documents where a model's first page starts, and fills each
    /// document's LAD indexes. The settings (frmAlveDexSettings) keep the chosen models in
    /// Config["TypeOfModel"] (their ids joined by ';', as Utility.GetSelectedModels reads them)
    /// and give the workflow the models' indexes; at run, each document goes through
    /// OBSLADSplitter.exe, which reads this step from the saved workflow, and the queue takes the
    /// documents it wrote. The host loads it by name (OBSConst.AlveDex): AlveDex.dll, type
    /// AlveDex.AlveDex.
    /// </summary>
    public class AlveDex : PluginProcessing
    {
        /// <summary>Config key of the viewer mode, read by LADSplitter (024).</summary>
        public const string IsModeViewer = "IsModeViewer";

        public frmAlveDexSettings FrmSettingsLad;

        public AlveDex()
        {
            inputTypes = new List<string>();
            outputTypes = new List<string>();
            Config = new XmlSerializableDictionary<string, string>();

            IsConfigured = false;
            isAdministrable = false;
            isFree = false;
            // Documents are cut and recognised before anyone indexes them.
            IsAfterIndexing = false;
            FriendlyName = IndexAPI.PluginProducerLadManager;

            OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
        }

        #region Plugin

        public override List<string> getInputTypes()
        {
            return new List<string>();
        }

        public override List<string> getOutputTypes()
        {
            return new List<string>();
        }

        public override void setInputTypes(List<string> liste) { }

        public override void setOutputTypes(List<string> liste) { }

        public override Index getIndexPro(Index index)
        {
            return new Index(index);
        }

        public override string getInfo()
        {
            return I18n._("AlveDex.PluginInfo");
        }

        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name + ".dll"));
        }

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            return new XmlSerializableDictionary<string, string>();
        }

        public override bool isAdministrated()
        {
            try
            {
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("isAdministrated", GetType(), ex);
            }
            return false;
        }

        public override bool configure()
        {
            return true;
        }

        public override void finalizePlugin(params object[] ParamCollection) { }

        public override void createInfoUI() { }

        public override void createExecutionUI() { }

        public override void start() { }

        public override void stop() { }

        public override void afterActivation() { }

        public override void afterDesactivation() { }

        /// <summary>The portal outputs are checked against the chosen models (Utility).</summary>
        public override void ValidateObsPluginOutputObPortal()
        {
            if (PluginAPI.PluginOutputOBPortal != null)
                Utility.ValidateObsPluginOutputObPortal(PluginAPI.PluginOutputOBPortal, this);
        }

        /// <summary>The Windows folder outputs are checked against the chosen models (Utility).</summary>
        public override void ValidateObsPluginOutputWindows()
        {
            if (PluginAPI.PluginOutputWindows != null)
                Utility.ValidateObsPluginOutputWindows(PluginAPI.PluginOutputWindows, this);
        }

        #endregion

        #region Settings

        public override void createAdminUI()
        {
            try
            {
                FrmSettingsLad = new frmAlveDexSettings();
                AdminUI = FrmSettingsLad;
                FrmSettingsLad.BtnValider.Click += BtnValider_Click;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public override void FillAdminUI()
        {
            if (AdminUI == null)
                createAdminUI();
            try
            {
                if (Config == null)
                    Config = new XmlSerializableDictionary<string, string>();
                string selected;
                Config.TryGetValue(OBSConst.TYPE_OF_MODEL, out selected);
                FrmSettingsLad.FillModels(Utility.GetSelectedModels(selected).Select(m => m.Id));
                string viewer;
                bool isViewer;
                FrmSettingsLad.ChkModeViewer.Checked = Config.TryGetValue(IsModeViewer, out viewer) && bool.TryParse(viewer, out isViewer) && isViewer;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Keeps the checked models and gives the workflow their indexes (produced by "LAD
        /// Manager", one per name).
        /// </summary>
        private void BtnValider_Click(object sender, EventArgs e)
        {
            IsConfigured = false;
            try
            {
                List<ConfiguredModel> models = FrmSettingsLad.SelectedModels;
                if (models.Count == 0)
                {
                    MessageBox.Show(I18n._("AlveDex.msg.NoModel"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                SaveSettings(models.Select(m => m.Id), FrmSettingsLad.ChkModeViewer.Checked);
                IsConfigured = true;
                ValidateObsPluginOutputObPortal();
                ValidateObsPluginOutputWindows();
                AdminUI.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Config["TypeOfModel"] = the model ids joined by ';', Config["IsModeViewer"]; the LAD
        /// indexes of the workflow become those of these models.
        /// </summary>
        public void SaveSettings(IEnumerable<string> modelIds, bool modeViewer)
        {
            List<string> ids = modelIds.ToList();
            if (Config == null)
                Config = new XmlSerializableDictionary<string, string>();
            Config[OBSConst.TYPE_OF_MODEL] = string.Join(";", ids);
            Config[IsModeViewer] = modeViewer.ToString();
            SelectedModelsLad = Config[OBSConst.TYPE_OF_MODEL];

            if (PluginAPI.ListIndex == null)
                PluginAPI.ListIndex = new List<Index>();
            PluginAPI.ListIndex.RemoveAll(index => index.PluginProducer == IndexAPI.PluginProducerLadManager);
            foreach (Model model in Utility.GetSelectedModels(Config[OBSConst.TYPE_OF_MODEL]))
            {
                foreach (IndexLAD indexLad in model.IndexesLad ?? new List<IndexLAD>())
                {
                    if (!PluginAPI.ListIndex.Any(index => index.PluginProducer == IndexAPI.PluginProducerLadManager && index.Name == indexLad.Name))
                        PluginAPI.ListIndex.Add(new Index(indexLad));
                }
            }
        }

        #endregion

        #region Run

        /// <summary>
        /// Runs OBSLADSplitter.exe on each document of the batch: the documents it writes (each
        /// with its model id and LAD index values, and the document's other indexes) take the
        /// place of the source document, whose file is deleted once nothing points at it any
        /// more. A document no chosen model recognises, or one missing a mandatory value, goes to
        /// the Cancel folder beside it and to the message queue under this plugin's name, where
        /// the monitor can send it back.
        /// </summary>
        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("Debut de plugin " + OBSConst.AlveDex, GetType());
                List<Document> documents = new List<Document>(documentQueue.Queue);
                documentQueue.Queue.Clear();
                foreach (Document doc in documents)
                {
                    if (doc.IsIgnored || doc.File == null)
                    {
                        documentQueue.Queue.Enqueue(doc);
                        continue;
                    }
                    foreach (Document split in Split(doc))
                    {
                        if (split.IsIgnored)
                            Reject(split);
                        else
                            documentQueue.Queue.Enqueue(split);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            LogFileManager.Info("Fin de plugin " + OBSConst.AlveDex, GetType());
        }

        private List<Document> Split(Document doc)
        {
            string workDir = Path.Combine(Path.GetTempPath(), OBSConst.AlveDex + "_" + Guid.NewGuid().ToString("N"));
            try
            {
                string workflowFile = OBSConst.WORKFLOWS_FOLDER + (doc.WorkflowName ?? ExecutionUserInterfaceTitle) + ".wf";
                if (!System.IO.File.Exists(workflowFile))
                    return Failed(doc, I18n._("AlveDex.msg.SplitError"));

                Directory.CreateDirectory(workDir);
                string inXml = Path.Combine(workDir, "in.xml");
                string outXml = Path.Combine(workDir, "out.xml");
                ObjectXMLSerializer<SerializableDocument>.Save(new SerializableDocument(doc), inXml);

                string arguments = string.Join(" ", new[] { inXml, workflowFile, outXml, I18n.ApplicationLang }.Select(argument => "\"" + argument + "\""));
                if (!Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSLADSplitterExe, arguments) || !System.IO.File.Exists(outXml))
                    return Failed(doc, I18n._("AlveDex.msg.SplitError"));

                List<Document> documents = new List<Document>();
                foreach (SerializableDocument serialized in ObjectXMLSerializer<List<SerializableDocument>>.Load(outXml) ?? new List<SerializableDocument>())
                {
                    Document split = new Document(serialized);
                    split.RelatedFiles.AddRange(serialized.RelatedFiles);
                    split.WorkflowName = doc.WorkflowName;
                    // The splitter gives the model's indexes; the document keeps the others.
                    foreach (Index index in doc.Indexes)
                    {
                        if (!split.Indexes.Any(i => i.Name == index.Name))
                            split.Indexes.Add(new Index(index));
                    }
                    documents.Add(split);
                }
                if (documents.Count == 0)
                    return Failed(doc, I18n._("AlveDex.msg.SplitError"));

                if (!documents.Any(d => d.File.FullName == doc.File.FullName))
                    Utility.DeleteFile(doc.File);
                return documents;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(doc.File.FullName, GetType(), ex);
                return Failed(doc, I18n._("AlveDex.msg.SplitError"));
            }
            finally
            {
                try
                {
                    if (Directory.Exists(workDir))
                        Directory.Delete(workDir, true);
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(workDir, GetType(), ex);
                }
            }
        }

        private static List<Document> Failed(Document doc, string message)
        {
            doc.IsIgnored = true;
            doc.MSQErrorMsg = message;
            return new List<Document> { doc };
        }

        /// <summary>Moves the document into the Cancel folder beside it and queues its message.</summary>
        private void Reject(Document doc)
        {
            try
            {
                if (doc.File != null && doc.File.Exists)
                {
                    DirectoryInfo cancel = new DirectoryInfo(Path.Combine(doc.File.DirectoryName, "Cancel"));
                    if (!cancel.Exists)
                        cancel.Create();
                    string target = Path.Combine(cancel.FullName, doc.File.Name);
                    for (int n = 1; System.IO.File.Exists(target); n++)
                        target = Path.Combine(cancel.FullName, Path.GetFileNameWithoutExtension(doc.File.Name) + n + doc.File.Extension);
                    doc.File.MoveTo(target);
                }
                new MSMQsender().SendDocumentToMSMQ(doc, OBSConst.AlveDex, doc.MSQErrorMsg);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion
    }
}
