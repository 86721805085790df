/*
 * Uploads queued documents to an FTP server and provides the admin form where FTP settings are
 * kept per model. FillAdminUI builds the form, picks `_currentOutput` from `Outputs` and loads it
 * into the controls. Switching models in the combobox, or closing the form, offers to save pending
 * edits. SaveConfiguration checks the connection, writes the form into `_currentOutput` and puts
 * it in `Outputs` with the password encrypted. At run time start walks the document queue, and
 * SendToFtp picks an output by the document's model id and uploads the file under a free name. A
 * document that is not sent is copied into an "OBSOutputFtp" subfolder and re-sent to MSMQ with an
 * error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Threading;
using DRADEZA;
using CommonControls;
using OPI;
using System.ComponentModel;
using DRADEZA.Forms;
using TalraZo;
using DRADEZA.Forms.FolderNaming;

namespace OBSPluginOutputFtp
{
    /// <summary>
    /// FTP output plugin. `_currentOutput` is shared by the admin handlers and holds the settings
    /// being edited. `_isStarting` is shared by the run-time methods and decides whether a failure
    /// notification is shown.
    /// </summary>
    public class OBSPluginOutputFtp : PluginOutput
    {
        #region Attributes

        public frmFtpOutPutSetting frmFtpSettings = null;
        /// <summary>
        /// Set true by start and by an upload exception, and set false by stop and by each
        /// successful upload. start shows a failure notification only while it is true.
        /// </summary>
        private bool _isStarting = false;
        /// <summary>
        /// Output being edited in the admin form. SaveConfiguration copies the form into it and
        /// stores it in `Outputs`. The naming dialogs receive this field by ref and may replace the
        /// instance.
        /// </summary>
        private FTPOutput _currentOutput = null;
        /// <summary>
        /// Stored output of the model last accepted in the combobox, or null if that model has
        /// none. GetCurrentOutput(models, ...) copies it when more than one model is listed.
        /// </summary>
        private FTPOutput _selectedOutput = null;
        /// <summary>
        /// Combobox index last accepted, -1 before the first selection. The selection handler sets
        /// the box back to this index when a save fails or the user cancels.
        /// </summary>
        private int _comboboxSelectedIndex = -1;
        /// <summary>
        /// Set by the keyword dialog when the chosen index list changed. HasModifications counts it
        /// as an edit, and a successful save clears it.
        /// </summary>
        private bool _hasChangeIndexesToKeyWords;
        /// <summary>
        /// Plugin indexes merged with the model's indexes by Utility.GetAllIndexes. Used to render
        /// a stored document naming as text so it can be compared with the form.
        /// </summary>
        private List<Index> _listAllIndex;
        /// <summary>
        /// Copy of ListIndex taken in FillAdminUI, passed to the naming and keyword dialogs.
        /// </summary>
        private List<Index> pluginListIndex;

        /// <summary>
        /// A null or empty name gives Encoding.Default. Any other name goes to
        /// Encoding.GetEncoding, which throws for an unknown name. Callers pass an Encoding.WebName
        /// or a stored copy of one, so the same lookup serves both saving and sending.
        /// </summary>
        private Encoding GetFtpEncoding(string fTPEncoding)
        {
            if (string.IsNullOrEmpty(fTPEncoding))
            {
                return Encoding.Default;
            }
            return Encoding.GetEncoding(fTPEncoding);
        }

        #endregion Attributes

        #region Constructeur

        /// <summary>
        /// Sets the plugin's fixed metadata. `Outputs` starts empty and `IsConfigured` starts false
        /// until SaveConfiguration or Validate sets them.
        /// </summary>
        public OBSPluginOutputFtp()
        {
            Outputs = new List<Output>();
            isAdministrable = false;
            isFree = false;
            IsToGED = true;
            IsConfigured = false;
            FriendlyName = "FTP Output";
            OBS_ProductID = 12;
            OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
            // The major, minor and build parts come from the file version resource of this
            // assembly's file, not from the assembly version.
            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
            OBS_ProductEncryptionKey = "YOUR_PRODUCT_ENCRYPTION_KEY";
            OBS_ProductPersistenceKey = "{DBE719DD-1C6D-4011-829F-FBF1C4A143DE}";
        }

        public void run()
        {
        }

        #endregion Constructeur

        #region Methods

        public override string getInfo()
        {
            return OPI.I18n._("FtpOutput.PluginInfo");
        }

        public override string getVersion()
        {
            // Joins the three file version parts with dots, e.g. major 3, minor 1, build 7 gives
            // "3.1.7".
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            return "";
        }

        public override bool configure()
        {
            // Only names the plugin after its assembly. It returns false, after logging, only if
            // reading the assembly name throws.
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                Name = assembly.GetName().Name;
                return true;
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("configure plugin error :" + e.Message, this.GetType(), e);
                return false;
            }
        }

        public override void finalizePlugin(params object[] ParamCollection)
        {
        }

        public override void createInfoUI()
        {
        }

        public override void createAdminUI()
        {
            // Every handler below casts AdminUI back to frmFtpOutPutSetting, so AdminUI must stay
            // this form type. FillAdminUI calls this method only when AdminUI is still null.
            AdminUI = new frmFtpOutPutSetting();
            ((frmFtpOutPutSetting)AdminUI).BtnValider.Click += btnValider_Click;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.linkLabelDocNaming.Click += linkLabelDocNaming_LinkClicked;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.linkLabelFolderNaming.Click += linkLabelFolderNaming_LinkClicked;
            ((frmFtpOutPutSetting)AdminUI).LinkLabelPdfKeyWord.Click += linkLabelPdfKeyWord_LinkClicked;
            ((frmFtpOutPutSetting)AdminUI).ComboBoxCheckedModels.SelectedIndexChanged += comboBoxCheckedModels_SelectedIndexChanged;
            ((frmFtpOutPutSetting)AdminUI).Closing += frmFtpOutPutSetting_Closing;
        }

        private void frmFtpOutPutSetting_Closing(object sender, CancelEventArgs e)
        {
            // Validate may set e.Cancel to keep the form open. An exception here is logged and
            // does not block the close.
            try
            {
                Validate(e);
            }
            catch (Exception exception)
            {
                LogFileManager.Error("Une erreur est survenue lors de la fermeture de la fenêtre", GetType(), exception);
            }
        }

        /// <summary>
        /// Asks to save only when HasModifications reports an edit and InputType is set. Yes saves,
        /// and a failed save keeps the form open. Cancel keeps the form open. No drops the edits.
        /// Whichever way the user answers, IsConfigured is then recomputed from what `Outputs`
        /// holds.
        /// </summary>
        private void Validate(CancelEventArgs e)
        {
            try
            {
                if (HasModifications() && (!string.IsNullOrEmpty(InputType)))
                {
                    var result = MessageBox.Show(I18n._("SolleLor.Message.SaveModification"), I18n._("Confirmation"), MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        if (!SaveConfiguration())
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // When models are listed, the plugin counts as configured only if every stored
                // output is a configured model and there are at least as many outputs as combobox
                // items. For example, 3 models with 2 configured outputs gives false.
                if ((((frmFtpOutPutSetting)AdminUI).ComboBoxCheckedModels.Items.Count > 0))
                {
                    IsConfigured = Outputs.Cast<FTPOutput>().All(m => m.IsConfiguredModel);
                    if (Outputs.Count < ((frmFtpOutPutSetting)AdminUI).ComboBoxCheckedModels.Items.Count)
                    {
                        IsConfigured = false;
                    }
                }
                else
                {
                    // Without models, only the first stored output decides the result, and an
                    // empty list means not configured.
                    if (Outputs.Count == 0)
                    {
                        IsConfigured = false;
                    }
                    else
                    {
                        IsConfigured = ((FTPOutput)Outputs[0]).IsConfiguredModel;
                    }
                }
            }
            catch (Exception exception)
            {
                LogFileManager.Error("Validate method", GetType(), exception);
            }
        }

        /// <summary>
        /// Returns true only on the path that passes every check and stores the output.
        /// `IsConfigured` is cleared first, so any rejection or exception leaves the plugin
        /// unconfigured.
        /// </summary>
        private bool SaveConfiguration()
        {
            FTPclient ftpClient = null;
            IsConfigured = false;

            try
            {
                int port;
                // An empty port is accepted. A non-numeric port is rejected with the connection
                // error message before any network call.
                if (!string.IsNullOrEmpty(((frmFtpOutPutSetting)AdminUI).FtpPort) && !int.TryParse(((frmFtpOutPutSetting)AdminUI).FtpPort, out port))
                {
                    MessageBox.Show(OPI.I18n._("frmServers.msg.ErrorConnexionFtp"), OPI.I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The client is built straight from the form values. The encoding goes through its
                // WebName and GetFtpEncoding, the same path used at send time.
                ftpClient = new FTPclient(((frmFtpOutPutSetting)AdminUI).FtpServer,
                                          ((frmFtpOutPutSetting)AdminUI).FtpUser,
                                          ((frmFtpOutPutSetting)AdminUI).FtpUserPwd,
                                          ((frmFtpOutPutSetting)AdminUI).EnableSSl,
                                          ((frmFtpOutPutSetting)AdminUI).FtpPort,
                                          GetFtpEncoding(((frmFtpOutPutSetting)AdminUI).EncodingFtp.WebName),
                                          ((frmFtpOutPutSetting)AdminUI).FtpSelectedPath, 
                                          ((frmFtpOutPutSetting)AdminUI).UsePassiveIsChecked);

                // Both the input type and the output type must be non-blank, and
                // Utility.IsValidFtpServer must accept the client. Otherwise the "fill all
                // parameters" message is shown.
                if (((frmFtpOutPutSetting)AdminUI).UctOutputConfig.InputType.Trim() != string.Empty && ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputType.Trim() != string.Empty && Utility.IsValidFtpServer(ftpClient))
                {
                    // Nothing is written to `_currentOutput` or `Outputs` unless this live
                    // connection check succeeds.
                    if (ftpClient.CheckFtpConnection())
                    {
                        if (_currentOutput == null)
                        {
                            _currentOutput = new FTPOutput();
                        }

                        // The model id is assigned only once. An output already bound to a model
                        // keeps its id even if the combobox now shows another model.
                        if (((frmFtpOutPutSetting)AdminUI).SelectedModel != null && _currentOutput.IdModel == null)
                        {
                            _currentOutput.IdModel = ((frmFtpOutPutSetting)AdminUI).SelectedModel.Id;
                        }
                        _currentOutput.XMLFileIndex = ((frmFtpOutPutSetting)AdminUI).XMLFtp.ToString();
                        // The stored root is what the client reports as its current directory, not
                        // the raw form path. HasModifications compares it with the form path after
                        // adding a trailing "/".
                        _currentOutput.RootFolder = ftpClient.CurrentDirectory;
                        _currentOutput.DocFormat = ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputType;
                        // The PDF/A subtype is kept only when the format is exactly "PDFA", and is
                        // reset to null for any other format.
                        _currentOutput.DocPDFAType = _currentOutput.DocFormat == "PDFA" ? ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputPDFAType : null;
                        _currentOutput.DocQuality = ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.DocQuality;
                        _currentOutput.DocType = ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.DocType;
                        _currentOutput.FtpEncoding = ((frmFtpOutPutSetting)AdminUI).EncodingFtp.WebName;
                        _currentOutput.FtpPort = ((frmFtpOutPutSetting)AdminUI).FtpPort;
                        // Booleans are stored as the strings "True" or "False". Readers turn them
                        // back with bool.Parse, so these fields must keep that form.
                        _currentOutput.EnableSSl = ((frmFtpOutPutSetting)AdminUI).EnableSSl.ToString();
                        _currentOutput.FtpServer = ((frmFtpOutPutSetting)AdminUI).FtpServer;
                        _currentOutput.FtpUser = ((frmFtpOutPutSetting)AdminUI).FtpUser;
                        _currentOutput.FtpUserPwd = ((frmFtpOutPutSetting)AdminUI).FtpUserPwd;
                        _currentOutput.XMLFtp = ((frmFtpOutPutSetting)AdminUI).XMLFtp.ToString();
                        _currentOutput.AddIndexesToKeywords = ((frmFtpOutPutSetting)AdminUI).CheckBoxPdfKeyWord.Checked.ToString();
                        _currentOutput.UsePassive = ((frmFtpOutPutSetting)AdminUI).UsePassiveIsChecked;
                        // When keywords are turned off, the index selection is emptied so an old
                        // selection is not saved with the output.
                        if (!bool.Parse(_currentOutput.AddIndexesToKeywords))
                        {
                            _currentOutput.SelectedIndexes = new List<string>();
                        }

                        // The document naming is reset to an empty Naming when naming is off or
                        // its text is empty. The long condition reduces to: not HasDocNaming, or
                        // DocNaming empty.
                        if (!((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasDocNaming || (((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasDocNaming && string.IsNullOrEmpty(((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming)))
                        {
                            _currentOutput.DocumentNaming = new Naming();
                        }

                        // Same rule for the folder naming: off, or empty text, resets it to an
                        // empty Naming.
                        if (!((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasFolderNaming || (((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasFolderNaming && string.IsNullOrEmpty(((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.FolderNaming)))
                        {
                            _currentOutput.FolderNaming = new Naming();
                        }

                        // Before adding, the first stored output with the same IdModel is removed,
                        // so saving a model again replaces its entry. A null IdModel matches
                        // another null IdModel.
                        _currentOutput.IsConfiguredModel = true;
                        FTPOutput currentModelOutput = (FTPOutput)Outputs.FirstOrDefault(o => o.IdModel == _currentOutput.IdModel);
                        if (currentModelOutput != null)
                        {
                            Outputs.Remove(currentModelOutput);
                        }
                        // The password is encrypted only at this point, so the instance in
                        // `Outputs` and `_currentOutput` both keep the encrypted text.
                        // HasModifications therefore encrypts the form value before comparing.
                        _currentOutput.FtpUserPwd = Utility.EncryptString(_currentOutput.FtpUserPwd);
                        Outputs.Add(_currentOutput);
                        MessageBox.Show(OPI.I18n._("OBSPluginOutputWindowsFolder.Msg.SaveConfiguration"), OPI.I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The change flags are reset after a save so later checks see only edits
                        // made after it.
                        if (_hasChangeIndexesToKeyWords)
                        {
                            _hasChangeIndexesToKeyWords = false;
                        }
                        frmDocumentNaming.HasChanges = false;
                        frmFolderNaming.HasChanges = false;
                        IsConfigured = true;
                        return true;
                    }
                    else
                    {
                        ftpClient = null;
                        MessageBox.Show(OPI.I18n._("frmServers.msg.ErrorConnexionFtp"), OPI.I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(OPI.I18n._("frmServers.msg.Fillallparameters"), OPI.I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ftpClient = null;
                    return false;
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged and reported in a message box. The method returns false
                // and IsConfigured stays false.
                ftpClient = null;
                LogFileManager.Error("SaveConfiguration method ", GetType(), exception);
                MessageBox.Show(OPI.I18n._("OBSPluginOutputWindowsFolder.Msg.ErrorSavingConfiguration"), OPI.I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns false when there is no current output. Each stored field is compared only when
        /// it is non-null, so a new output with unset fields does not report those fields as
        /// changed.
        /// </summary>
        private bool HasModifications()
        {
            if (_currentOutput != null)
            {
                var ftpEncoding = ((frmFtpOutPutSetting)AdminUI).FTPEncoding;
                var rootFolder = ((frmFtpOutPutSetting)AdminUI).FtpSelectedPath;
                // The form path is given a trailing "/" before comparing, e.g. "/in" becomes
                // "/in/", to match the stored root.
                if (!string.IsNullOrEmpty(((frmFtpOutPutSetting)AdminUI).FtpSelectedPath) && !((frmFtpOutPutSetting)AdminUI).FtpSelectedPath.EndsWith("/"))
                {
                    rootFolder = ((frmFtpOutPutSetting)AdminUI).FtpSelectedPath + "/";
                }
                if (
                       _currentOutput.FtpServer != null && _currentOutput.FtpServer != ((frmFtpOutPutSetting)AdminUI).FtpServer
                    || _currentOutput.FtpUser != null && _currentOutput.FtpUser != ((frmFtpOutPutSetting)AdminUI).FtpUser
                    || (!string.IsNullOrEmpty(_currentOutput.FtpUserPwd) && _currentOutput.FtpUserPwd != Utility.EncryptString(((frmFtpOutPutSetting)AdminUI).FtpUserPwd))
                    || (_currentOutput.RootFolder != null && _currentOutput.RootFolder != rootFolder)
                    || (_currentOutput.FtpPort != null && _currentOutput.FtpPort != ((frmFtpOutPutSetting)AdminUI).FtpPort)
                    || (_currentOutput.EnableSSl != null && bool.Parse(_currentOutput.EnableSSl) != ((frmFtpOutPutSetting)AdminUI).EnableSSl)
                    || (_currentOutput.UsePassive != ((frmFtpOutPutSetting)AdminUI).UsePassiveIsChecked)
                    || (_currentOutput.XMLFtp != null && bool.Parse(_currentOutput.XMLFtp) != ((frmFtpOutPutSetting)AdminUI).XMLFtp)
                    || (_currentOutput.FtpEncoding != null && _currentOutput.FtpEncoding != ((frmFtpOutPutSetting)AdminUI).EncodingFtp.WebName)
                    || (_currentOutput.FolderNaming != null && HasFolderNamingModification())
                    || (_currentOutput.DocumentNaming != null && HasDocNamingModification())
                    || _hasChangeIndexesToKeyWords
                    || (_currentOutput.DocFormat != null && !_currentOutput.DocFormat.Equals(((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputType))
                    || _currentOutput.DocType != null && !_currentOutput.DocType.Equals(((frmFtpOutPutSetting)AdminUI).UctOutputConfig.DocType)
                    || _currentOutput.DocQuality != null && !_currentOutput.DocQuality.Equals(((frmFtpOutPutSetting)AdminUI).UctOutputConfig.DocQuality)
                    || _currentOutput.DocFormat == "PDFA"
                        && _currentOutput.DocPDFAType != null
                        && !_currentOutput.DocPDFAType.Equals(((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputPDFAType))
                {
                    return true;
                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// With naming on, it reports a change when the naming dialog's static flag is set or the
        /// stored naming, rendered with `_listAllIndex`, differs from the form text. With naming
        /// off, it compares the stored raw Value instead. Any exception, such as a null naming,
        /// counts as no change.
        /// </summary>
        private bool HasDocNamingModification()
        {
            try
            {
                if (((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasDocNaming)
                {
                    return frmDocumentNaming.HasChanges || !Utility.GetDocFormattedName(_currentOutput.DocumentNaming, this._listAllIndex).Equals(((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming);
                }

                return !_currentOutput.DocumentNaming.Value.Equals(((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// With folder naming on, the result comes from the folder dialog's static flag and the
        /// comparison on the next line. Otherwise the stored FolderNaming Value is compared with
        /// the form's folder text. Any exception counts as no change.
        /// </summary>
        private bool HasFolderNamingModification()
        {
            try
            {
                if (((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasFolderNaming)
                {
                    return frmFolderNaming.HasChanges || !Utility.GetDocFormattedName(_currentOutput.DocumentNaming, this._listAllIndex).Equals(((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming);
                }

                return !_currentOutput.FolderNaming.Value.Equals(((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.FolderNaming);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs only while the keyword checkbox is both enabled and checked. For a configured
        /// model, `_currentOutput` is reloaded from `Outputs` first, so the dialog opens on the
        /// saved selection.
        /// </summary>
        private void linkLabelPdfKeyWord_LinkClicked(object sender, EventArgs e)
        {
            if (((frmFtpOutPutSetting)AdminUI).CheckBoxPdfKeyWord.Enabled && ((frmFtpOutPutSetting)AdminUI).CheckBoxPdfKeyWord.Checked)
            {
                if (this._currentOutput.IsConfiguredModel)
                {
                    this.GetCurrentOutput();
                }
                frmIndexesToKeywords frmIndexesToKeywords = new frmIndexesToKeywords(this._currentOutput.SelectedIndexes,
                                                                                     this.pluginListIndex,
                                                                                     ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
                frmIndexesToKeywords.ShowDialog();
                // The ordered comparison must run before the list is replaced below. Otherwise the
                // change flag would compare the new list with itself.
                this._hasChangeIndexesToKeyWords = !Utility.CompareOrderedLists(this._currentOutput.SelectedIndexes, frmIndexesToKeywords.SelectedIndexes);
                this._currentOutput.SelectedIndexes.Clear();
                this._currentOutput.SelectedIndexes = frmIndexesToKeywords.SelectedIndexes;
            }
        }

        /// <summary>
        /// Opens the folder naming dialog only when folder naming is on. When the dialog is not yet
        /// configured and the model is, the saved output is reloaded first. The index list is
        /// rebuilt because the form's model indexes may have changed.
        /// </summary>
        private void linkLabelFolderNaming_LinkClicked(object sender, EventArgs e)
        {
            if (((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasFolderNaming)
            {
                if (!frmFolderNaming.IsConfigured && this._currentOutput.IsConfiguredModel)
                {
                    this.GetCurrentOutput();
                }
                this._listAllIndex = Utility.GetAllIndexes(this.pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
                // Keeps the current FolderNaming reference in a throwaway WindowsOutput before the
                // dialog receives `_currentOutput` by ref.
                WindowsOutput tmpFNaming = new WindowsOutput() { FolderNaming = this._currentOutput.FolderNaming };
                frmFolderNaming folderNamingForm = new frmFolderNaming(ref _currentOutput, pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
                // Puts back on `_currentOutput` the FolderNaming held before the constructor ran.
                // The constructor gets the field by ref and so may have replaced the instance or
                // its naming.
                this._currentOutput.FolderNaming = tmpFNaming.FolderNaming;
                // The dialog is modal. Its NameText, read after it closes, becomes the folder
                // naming text shown in the form.
                folderNamingForm.ShowDialog();
                ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.FolderNaming = folderNamingForm.NameText;
            }
        }

        /// <summary>
        /// Same flow as the folder naming link, for the document naming: optional reload, index
        /// rebuild, a snapshot around the by-ref constructor, then a modal dialog whose NameText
        /// fills the form.
        /// </summary>
        private void linkLabelDocNaming_LinkClicked(object sender, EventArgs e)
        {
            if (((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasDocNaming)
            {
                if (!frmDocumentNaming.IsConfigured && this._currentOutput.IsConfiguredModel)
                {
                    this.GetCurrentOutput();
                }
                this._listAllIndex = Utility.GetAllIndexes(this.pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
                // Keeps the DocumentNaming reference before the constructor, which receives
                // `_currentOutput` by ref.
                WindowsOutput tmpDName = new WindowsOutput() { DocumentNaming = this._currentOutput.DocumentNaming };
                frmDocumentNaming documentNamingForm = new frmDocumentNaming(ref _currentOutput, pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
                this._currentOutput.DocumentNaming = tmpDName.DocumentNaming;
                documentNamingForm.ShowDialog();
                ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming = documentNamingForm.NameText;
            }
        }

        /// <summary>
        /// Loads the selected model's output into the form. The save prompt appears only when
        /// leaving a model-bound output for a different model, after a first selection exists, and
        /// with unsaved edits.
        /// </summary>
        private void comboBoxCheckedModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_currentOutput != null && _currentOutput.IdModel != null && ((frmFtpOutPutSetting)AdminUI).SelectedModel != null && (_currentOutput.IdModel != ((frmFtpOutPutSetting)AdminUI).SelectedModel.Id))
                {
                    if ((((ComboBox)sender).SelectedIndex != this._comboboxSelectedIndex) && this._comboboxSelectedIndex != -1 && HasModifications())
                    {
                        var result = MessageBox.Show(I18n._("SolleLor.Message.SaveModification"), I18n._("Confirmation"), MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Yes)
                        {
                            // If the save fails, the previous index is set back. In WinForms this
                            // raises SelectedIndexChanged again, so the nested call reloads the
                            // old model, and this call returns.
                            if (!SaveConfiguration() && this._comboboxSelectedIndex != ((ComboBox)sender).SelectedIndex)
                            {
                                ((ComboBox)sender).SelectedIndex = this._comboboxSelectedIndex;
                                return;
                            }
                        }
                        else
                        {
                            // Cancel also sets the previous index back. Answering No keeps the new
                            // selection and drops the edits.
                            if (result == DialogResult.Cancel && (this._comboboxSelectedIndex != ((ComboBox)sender).SelectedIndex))
                            {
                                ((ComboBox)sender).SelectedIndex = this._comboboxSelectedIndex;
                                return;
                            }
                        }
                    }
                }

                // With no selection (-1), `_currentOutput` is cleared before forcing index 0. The
                // nested event raised by that assignment then skips the save prompt.
                if (((ComboBox)sender).SelectedIndex.Equals(-1))
                {
                    _currentOutput = null;
                    ((ComboBox)sender).SelectedIndex = 0;
                }
                // Looks up the stored output whose IdModel equals the Id of the selected Model
                // item. A model with no saved output gives null.
                _currentOutput = (FTPOutput)Outputs.FirstOrDefault(o => o.IdModel == (((Model)((ComboBox)sender).Items[((ComboBox)sender).SelectedIndex])).Id);
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.InputType = InputType;

                if (_currentOutput != null)
                {
                    FillAdminUIWithCurrentOutput();
                }
                else
                {
                    // A model with no saved output gets a fresh output bound to it, with InputType
                    // as its format, and the form is reset around it.
                    _currentOutput = new FTPOutput { IdModel = ((frmFtpOutPutSetting)AdminUI).SelectedModel.Id, DocFormat = InputType };
                    InitUi(false);
                }
            }
            catch (Exception exception)
            {
                LogFileManager.Error("Une erreur est survenue lors du chargement des informations.", GetType(), exception);
                // If loading fails, the form is cleared entirely.
                InitUi(true);
            }
            // Runs after every path except the two early returns, so the accepted index and that
            // model's stored output stay current.
            _comboboxSelectedIndex = ((ComboBox)sender).SelectedIndex;
            _selectedOutput = (FTPOutput)Outputs.FirstOrDefault(o => o.IdModel == (((Model)((ComboBox)sender).Items[_comboboxSelectedIndex])).Id);
        }

        public override void createExecutionUI()
        {
        }

        public override void start()
        {
        }

        /// <summary>
        /// Sends each queued document that is not ignored. The thread's cultures are set to the
        /// application culture before the loop. The queue itself is not changed here. Unsent
        /// documents go back to MSMQ as copies.
        /// </summary>
        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("Debut de plugin FTP Output", this.GetType());
                _isStarting = true;
                Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = Application.CurrentCulture;

                // Iterates over a snapshot array, so changes to the queue during the loop do not
                // affect this pass.
                Document[] documents = documentQueue.Queue.ToArray();
                for (int i = 0; i < documents.Length; i++)
                {
                    if (documents[i].IsIgnored == false)
                    {
                        if (IsDocumentToSend(documents[i]))
                        {
                            var errCode = string.Empty;
                            // SendToFtp returns true on success, so the failure branch is the
                            // negated call (as 021 does): the notification and re-queue carry the
                            // error code of a document that was not sent.
                            if (!SendToFtp(documents[i], out errCode))
                            {
                                // A successful upload sets `_isStarting` to false. After one
                                // success in a run, later failures are not shown unless an upload
                                // exception set the flag back to true.
                                if (this._isStarting)
                                {
                                    Utility.DisplayNotifyIcon("- " + I18n._("OBSPluginOutputFtp.msg.WfDocumentNotArchived") + "\n- " + errCode, false);
                                }
                                // The re-sent document points at the copy in the "OBSOutputFtp"
                                // subfolder, or at the original file if the copy failed. Its
                                // workflow name is carried over.
                                var movedDoc = MoveDocumentInSpecificFolder(documents[i]);
                                movedDoc.WorkflowName = documents[i].WorkflowName;
                                var msmq = new MSMQsender();
                                msmq.ResendDocumentToMSMQ(movedDoc, "OBSPluginOutputFtp", false, errCode);
                            }
                        }
                        else
                        {
                            // A file that is missing, or already sits in the "OBSOutputFtp"
                            // folder, is re-sent without a transfer attempt and with an empty
                            // error code.
                            var movedDoc = MoveDocumentInSpecificFolder(documents[i]);
                            movedDoc.WorkflowName = documents[i].WorkflowName;
                            var msmq = new MSMQsender();
                            msmq.ResendDocumentToMSMQ(movedDoc, "OBSPluginOutputFtp", false, string.Empty);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogFileManager.Error("start plugin error :" + exception.Message, this.GetType(), exception);
            }
            OPI.LogFileManager.Info("Fin de plugin FTP Output", this.GetType());
        }

        public override void stop()
        {
            // Clears the flag so start stops showing failure notifications.
            _isStarting = false;
        }

        private bool IsDocumentToSend(Document doc)
        {
            // A document is sent only if its file exists and its folder name does not end with
            // "OBSOutputFtp". For example, a file in "C:\scan\OBSOutputFtp" gives false.
            return doc.File.Exists && !doc.File.DirectoryName.EndsWith("OBSOutputFtp");
        }

        /// <summary>
        /// Send Document to FTP
        /// </summary>
        /// <param name="doc"> OBS document</param>
        /// <returns>true for success </returns>
        private bool SendToFtp(Document doc, out string errCode)
        {
            // The error code starts as "FTP_E2" and stays that way if the upload fails or throws.
            // "FTP_E1" means no matching output or a failed connection. An empty code means the
            // document was sent.
            errCode = "FTP_E2";
            FTPOutput currentOutput = null;
            try
            {
                // A document with a model id uses that model's output, and one without uses the
                // first output. A model id with no matching output yields null and ends with
                // "FTP_E1".
                if (Outputs.Count > 0)
                {
                    if (!string.IsNullOrEmpty(doc.IdLadModel))
                    {
                        currentOutput = (FTPOutput)Outputs.FirstOrDefault(o => (o.IdModel == doc.IdLadModel));
                    }
                    else
                    {
                        currentOutput = (FTPOutput)Outputs.FirstOrDefault();
                    }
                }

                if (currentOutput != null)
                {
                    LogFileManager.Info(string.Format("OutPutFtp-->Document/WorkFlow : {0}/{1} - FTPServer/FTPUser/ErrorCode : {2}/{3}/{4}", doc.File.Name, doc.WorkflowName, currentOutput.FtpServer, currentOutput.FtpUser, errCode), this.GetType());

                    // An empty SSL string means SSL is off. The stored password is decrypted here
                    // because SaveConfiguration stored it encrypted.
                    var ftpEnableSsl = (!string.IsNullOrEmpty(currentOutput.EnableSSl) && bool.Parse(currentOutput.EnableSSl));
                    var ftpPwd = Utility.DecryptString(currentOutput.FtpUserPwd);
                    FTPclient ftpClient = new FTPclient(currentOutput.FtpServer, currentOutput.FtpUser, ftpPwd, ftpEnableSsl, currentOutput.FtpPort, GetFtpEncoding(currentOutput.FtpEncoding), currentOutput.RootFolder, currentOutput.UsePassive);

                    if (ftpClient.CheckFtpConnection())
                    {
                        if (!UploadDocumentToFtpServer(doc, ftpClient, currentOutput))
                        {
                            return false;
                        }

                        errCode = string.Empty;
                        // The local file is deleted only after a successful upload, so a failed
                        // send leaves it in place for the copy and re-send.
                        Utility.DeleteFile(doc.File);
                        return true;
                    }
                }
                errCode = "FTP_E1";
                return false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors du upload du document", this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// move document in specific folder OBS
        /// </summary>
        /// <param name="document">OBS Document</param>
        private Document MoveDocumentInSpecificFolder(Document document)
        {
            if (!document.File.DirectoryName.EndsWith("OBSOutputFtp"))
            {
                var tmpDoc = new Document(document);

                string subFolder = document.File.DirectoryName + @"\OBSOutputFtp\";

                if (Directory.Exists(subFolder) == false)
                {
                    Directory.CreateDirectory(subFolder);
                }

                string fileToMove = subFolder + document.File.Name;

                // A taken name gets a number before the extension. If "a.pdf" exists, "a1.pdf" is
                // tried, then "a2.pdf", and so on until a free name is found.
                int i = 1;
                while (System.IO.File.Exists(fileToMove))
                {
                    fileToMove = subFolder + Path.GetFileNameWithoutExtension(document.File.FullName) + i + document.File.Extension;
                    i++;
                }

                tmpDoc.File = new FileInfo(fileToMove);
                try
                {
                    var file = new FileInfo(document.File.FullName);
                    // Overwrite is allowed, but the loop above already picked a name that does not
                    // exist yet.
                    file.CopyTo(fileToMove, true);
                }
                catch (Exception)
                {
                    return document;
                }
                return tmpDoc;
            }
            return document;
        }

        /// <summary>
        /// Get max indice from specified FTP directory
        /// </summary>
        /// <param name="docExtension"> document extension to move</param>
        /// <param name="docName">Document Name to move </param>
        /// <param name="xmlFTP">Moving document with xml file index </param>
        /// <param name="ftpClient">Object to connect to FTP server</param>
        /// <returns> Max indice from ftp directory</returns>
        private int GetMaxIndiceFromFTPDirectory(string docExtension, string docName, string xmlFTP, FTPclient ftpClient)
        {
            int maxIndice;
            try
            {
                maxIndice = 0;
                while (true)
                {
                    // Suffix 0 means the bare name. Other values go between the name and the
                    // extension, matching the names Upload writes.
                    var fileDoc = maxIndice == 0 ? (docName + docExtension) : (docName + maxIndice + docExtension);
                    if (ftpClient.FtpFileExists(fileDoc))
                    {
                        maxIndice++;
                        continue;
                    }
                    var fileXml = maxIndice == 0 ? (docName + ".xml") : (docName + maxIndice + ".xml");
                    // The XML check runs only when the flag string is non-empty and parses as
                    // true. A taken "name.xml" also moves the suffix on, so a document and its
                    // index always share one base name.
                    if (!string.IsNullOrEmpty(xmlFTP) && bool.Parse(xmlFTP) && ftpClient.FtpFileExists(fileXml))
                    {
                        maxIndice++;
                        continue;
                    }
                    return maxIndice;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, GetType(), ex);
                maxIndice = 0;
            }
            return maxIndice;
        }

        /// <summary>
        /// Upload OBS document to FTPServer
        /// </summary>
        /// <param name="document">Document to upload in ftp server </param>
        /// <param name="ftpClient">Object to connect to FTP server</param>
        /// <param name="ftpOutput">Ftp output settings</param>
        private bool UploadDocumentToFtpServer(Document document, FTPclient ftpClient, FTPOutput ftpOutput)
        {
            try
            {
                if (!Upload(document, ftpClient, ftpOutput))
                {
                    return false;
                }
                Utility.DisplayNotifyIcon(OPI.I18n._("OBSPluginOutputFtp.msg.FTPDocumentArchived"), true);
                _isStarting = false;
                return true;
            }
            catch (Exception ex)
            {
                _isStarting = true;
                OPI.LogFileManager.Error(string.Empty, GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Create FTP sub-directory
        /// </summary>
        private bool CreationSubFtpDirectory(string directory, FTPclient ftpClient)
        {
            try
            {
                if (!string.IsNullOrEmpty(directory))
                {
                    foreach (var dir in directory.Split('/'))
                    {
                        ftpClient.FtpCreateDirectory(ftpClient.CurrentDirectory + dir);
                        ftpClient.CurrentDirectory = ftpClient.CurrentDirectory + dir;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error(string.Empty, GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the form if needed, resets both naming dialogs' static flags and loads the
        /// models. It then picks the output to edit. If outputs exist, it loads the one chosen by
        /// GetCurrentOutput, or starts a fresh one for the selected model. If no outputs exist, it
        /// prepares a new one. Any exception clears the form.
        /// </summary>
        public override void FillAdminUI()
        {
            if (AdminUI == null)
            {
                createAdminUI();
            }

            try
            {
                frmDocumentNaming.HasChanges = false;
                frmFolderNaming.HasChanges = false;
                ((frmFtpOutPutSetting)AdminUI).ObsPluginOutputFTP = this;
                List<Model> models = ((frmFtpOutPutSetting)AdminUI).ShowLadModels();
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.IsScan4U = LicenceManager.OBS_IsScan4U;
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.InputType = InputType;
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.FillCbxOutputItems(LicenceManager.GetConversionTypes(((frmFtpOutPutSetting)AdminUI).UctOutputConfig.InputType));
                // A new list is built so later changes to ListIndex do not reach the dialogs
                // through this field.
                pluginListIndex = new List<Index>();
                pluginListIndex.AddRange(ListIndex);
                if (Outputs != null)
                {
                    if (Outputs.Count > 0)
                    {
                        GetCurrentOutput(models, ref _currentOutput);
                        if (_currentOutput != null)
                        {
                            FillAdminUIWithCurrentOutput();
                        }
                        else
                        {
                            this._currentOutput = new FTPOutput { IdModel = ((frmFtpOutPutSetting)AdminUI).SelectedModel.Id };
                            _listAllIndex = Utility.GetAllIndexes(this.pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
                            InitUi(false);
                        }
                    }
                    else
                    {
                        this._currentOutput = new FTPOutput { DocFormat = InputType };
                        // The check is case-insensitive through ToUpper: "tif" or "TIF" leaves
                        // DocType unset, and any other non-empty input type gets "Default".
                        if (!string.IsNullOrEmpty(InputType) && !InputType.ToUpper().Equals("TIF"))
                        {
                            _currentOutput.DocType = "Default";
                        }
                        // The first model is bound only when more than one model is listed. With
                        // zero or one model, IdModel stays null.
                        _currentOutput.IdModel = (models != null && models.Count > 1) ? models[0].Id : null;
                        InitUi(false);
                    }
                }
            }
            catch (Exception exception)
            {
                LogFileManager.Error("", typeof(OBSPluginOutputFtp), exception);
                InitUi(true);
            }
        }

        /// <summary>
        /// Copies the stored output into the form: the password decrypted, the boolean strings
        /// parsed, and the encoding set only when one was saved. Both naming texts are rendered and
        /// both naming options are turned on. bool.Parse on AddIndexesToKeywords throws if that
        /// field is not "True" or "False", and both callers catch it.
        /// </summary>
        private void FillAdminUIWithCurrentOutput()
        {
            ((frmFtpOutPutSetting)AdminUI).FtpSelectedPath = _currentOutput.RootFolder;
            ((frmFtpOutPutSetting)AdminUI).FtpServer = _currentOutput.FtpServer;
            ((frmFtpOutPutSetting)AdminUI).FtpUser = _currentOutput.FtpUser;
            ((frmFtpOutPutSetting)AdminUI).FtpUserPwd = Utility.DecryptString(_currentOutput.FtpUserPwd);
            ((frmFtpOutPutSetting)AdminUI).FtpPort = _currentOutput.FtpPort;
            ((frmFtpOutPutSetting)AdminUI).EnableSSl = (!string.IsNullOrEmpty(_currentOutput.EnableSSl) && (bool.Parse(_currentOutput.EnableSSl)));
            ((frmFtpOutPutSetting)AdminUI).UsePassiveIsChecked = _currentOutput.UsePassive;
            ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputType = _currentOutput.DocFormat;
            ((frmFtpOutPutSetting)AdminUI).Output = _currentOutput.DocFormat;
            ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.DocQuality = _currentOutput.DocQuality;
            ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.DocType = _currentOutput.DocType;
            ((frmFtpOutPutSetting)AdminUI).XMLFtp = !string.IsNullOrEmpty(_currentOutput.XMLFtp) && bool.Parse(_currentOutput.XMLFtp);

            if (!string.IsNullOrEmpty(_currentOutput.FtpEncoding))
            {
                ((frmFtpOutPutSetting)AdminUI).EncodingFtp = Encoding.GetEncoding(_currentOutput.FtpEncoding);
            }

            _listAllIndex = Utility.GetAllIndexes(this.pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad);
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming = Utility.GetDocFormattedName(_currentOutput.DocumentNaming, this._listAllIndex);
            // The folder naming text is obtained by building an frmFolderNaming on a throwaway
            // WindowsOutput passed by ref, without showing the dialog.
            WindowsOutput tmpFNaming = new WindowsOutput() { FolderNaming = _currentOutput.FolderNaming };
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.FolderNaming = new frmFolderNaming(ref tmpFNaming, this.pluginListIndex, ((frmFtpOutPutSetting)AdminUI).ListIndexesLad).NameText;
            // Takes the FolderNaming back from the wrapper, which the by-ref constructor may have
            // replaced.
            _currentOutput.FolderNaming = tmpFNaming.FolderNaming;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasDocNaming = true;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasFolderNaming = true;
            ((frmFtpOutPutSetting)AdminUI).CheckBoxPdfKeyWord.Checked = bool.Parse(_currentOutput.AddIndexesToKeywords);
            // The PDF/A subtype is shown only for the "PDFA" format.
            if (_currentOutput.DocFormat == "PDFA")
            {
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputPDFAType = _currentOutput.DocPDFAType;
            }
        }

        /// <summary>
        /// When models are listed, it loads the selected model's stored output, or a fresh one if
        /// that model has none. Without models and with exactly one output, an output bound to a
        /// model id makes it clear `Outputs` and start a fresh output. Any other count leaves
        /// `_currentOutput` as it was.
        /// </summary>
        private void GetCurrentOutput()
        {
            if ((((frmFtpOutPutSetting)AdminUI).ComboBoxCheckedModels.Items.Count > 0))
            {
                _currentOutput = (FTPOutput)Outputs.FirstOrDefault(o => o.IdModel == ((frmFtpOutPutSetting)AdminUI).SelectedModel.Id) ?? new FTPOutput();
                return;
            }
            else
            {
                if (Outputs.Count == 1)
                {
                    _currentOutput = Outputs[0] as FTPOutput;
                    if (!string.IsNullOrEmpty(_currentOutput.IdModel))
                    {
                        Outputs.Clear();
                        _currentOutput = new FTPOutput();
                    }
                }
            }
        }

        /// <summary>
        /// With more than one model, it edits a copy of `_selectedOutput`. With one or no model, or
        /// a null models list, it takes `Outputs[0]`, so `Outputs` must not be empty. FillAdminUI
        /// calls it only when Count &gt; 0.
        /// </summary>
        private void GetCurrentOutput(List<Model> models, ref FTPOutput currentOutput)
        {
            if (models != null)
            {
                if (models.Count > 1)
                {
                    _currentOutput = new FTPOutput(_selectedOutput);
                    return;
                }

                _currentOutput = Outputs[0] as FTPOutput;
                if (_currentOutput != null)
                {
                    ((FTPOutput)_currentOutput).FtpUserPwd = ((FTPOutput)Outputs[0]).FtpUserPwd;
                    // An output that is not valid but is bound to a model makes it drop all
                    // outputs and start a fresh one. That fresh output gets InputType as its
                    // format and DocType "Default" for non-TIF inputs.
                    if (!_currentOutput.IsValide && _currentOutput.IdModel != null)
                    {
                        Outputs.Clear();
                        _currentOutput = new FTPOutput { DocFormat = InputType };
                        if (!string.IsNullOrEmpty(InputType) && !InputType.ToUpper().Equals("TIF"))
                        {
                            _currentOutput.DocType = "Default";
                        }
                    }
                }
            }
            else
            {
                _currentOutput = Outputs[0] as FTPOutput;
            }
        }

        /// <summary>
        /// With isEmpty true, every field is blanked, the output type falls back to "PDF" and the
        /// output lists are refilled. `_currentOutput` is never read in that case, so it may be
        /// null. With isEmpty false, the connection fields and format come from `_currentOutput`.
        /// In both cases the XML, encoding, naming and keyword options are reset.
        /// </summary>
        private void InitUi(bool isEmpty)
        {
            ((frmFtpOutPutSetting)AdminUI).FtpSelectedPath = isEmpty ? string.Empty : _currentOutput.RootFolder;
            ((frmFtpOutPutSetting)AdminUI).FtpServer = isEmpty ? string.Empty : _currentOutput.FtpServer;
            ((frmFtpOutPutSetting)AdminUI).FtpUser = isEmpty ? string.Empty : _currentOutput.FtpUser;
            ((frmFtpOutPutSetting)AdminUI).FtpUserPwd = isEmpty ? string.Empty : _currentOutput.FtpUserPwd;
            ((frmFtpOutPutSetting)AdminUI).FtpPort = isEmpty ? string.Empty : _currentOutput.FtpPort;
            ((frmFtpOutPutSetting)AdminUI).EnableSSl = (!isEmpty && bool.Parse(_currentOutput.EnableSSl));
            ((frmFtpOutPutSetting)AdminUI).UsePassiveIsChecked = !isEmpty && _currentOutput.UsePassive;
            ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.OutputType = isEmpty ? "PDF" : _currentOutput.DocFormat;
            ((frmFtpOutPutSetting)AdminUI).Output = isEmpty ? string.Empty : _currentOutput.DocFormat;
            ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.InputType = InputType;
            ((frmFtpOutPutSetting)AdminUI).XMLFtp = false;
            ((frmFtpOutPutSetting)AdminUI).FTPEncoding = false;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.DocNaming = string.Empty;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.FolderNaming = string.Empty;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasFolderNaming = false;
            ((frmFtpOutPutSetting)AdminUI).UctDocFolderNaming.HasDocNaming = false;
            ((frmFtpOutPutSetting)AdminUI).CheckBoxPdfKeyWord.Checked = false;
            // Only a full reset rebuilds the output type list and sets the document type list to
            // the "PDF" entries.
            if (isEmpty)
            {
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.FillCbxOutputItems(
                    LicenceManager.GetConversionTypes(((frmFtpOutPutSetting)AdminUI).UctOutputConfig.InputType));
                ((frmFtpOutPutSetting)AdminUI).UctOutputConfig.FillCbxDocType("PDF");
            }
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // Saves directly. Unlike closing the form, it does not recompute IsConfigured across
            // all models afterwards.
            SaveConfiguration();
        }

        public override bool isAdministrated()
        {
            return true;
        }

        public override void afterActivation()
        {
        }

        public override void afterDesactivation()
        {
        }

        /// <summary>
        /// Returns the format and root folder only when exactly one output is stored. Otherwise, or
        /// on error, the dictionary is empty. As a side effect, `_currentOutput` is replaced by
        /// that stored output.
        /// </summary>
        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            XmlSerializableDictionary<string, string> specifInfo = new XmlSerializableDictionary<string, string>();
            try
            {
                if (Outputs.Count == 1)
                {
                    _currentOutput = Outputs[0] as FTPOutput;
                    if (_currentOutput != null)
                    {
                        specifInfo.Add(OBSConst.OUTPUT_TYPE, _currentOutput.DocFormat);
                        specifInfo.Add(OBSConst.OUTPUT_LOCATION_SPEC, _currentOutput.RootFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error(string.Empty, GetType(), ex);
            }
            return specifInfo;
        }

        /// <summary>
        /// Upload a document to an FTP directory
        /// </summary>
        /// <param name="document"> Document to upload</param>
        /// <param name="ftpClient"> Object to connect to FTP server</param>
        /// <param name="ftpOutput"> Plugin information</param>
        /// <returns>True for success</returns>
        private bool Upload(Document document, FTPclient ftpClient, FTPOutput ftpOutput)
        {
            string rename = Utility.RenameDocument(document, ftpOutput.DocumentNaming);
            // A blank naming result falls back to the file name without its extension, e.g.
            // "scan.pdf" gives "scan".
            if (rename.Trim() == string.Empty)
            {
                rename = document.File.Name.Replace(document.File.Extension, "");
            }
            string subDirectory = Utility.BuildSubDirectory(document, ftpOutput.FolderNaming);
            CreationSubFtpDirectory(subDirectory, ftpClient);
            // The directory is set explicitly after creating the folders, so the suffix check and
            // the upload run in the target folder. For example, root "/out" with subfolder "A"
            // gives "/out\A". Only "//" is collapsed to "/".
            ftpClient.CurrentDirectory = ((!string.IsNullOrEmpty(subDirectory)) ? ftpOutput.RootFolder + "\\" + subDirectory : ftpOutput.RootFolder).Replace("//", "/");
            int maxIndice = this.GetMaxIndiceFromFTPDirectory(document.File.Extension, rename, ftpOutput.XMLFtp, ftpClient);
            // For example, rename "inv" with suffix 2 gives "inv2" for both "inv2.pdf" and
            // "inv2.xml".
            var renameWithIndice = maxIndice == 0 ? rename : rename + maxIndice;
            var ftpDocName = renameWithIndice + document.File.Extension;
            if (ftpClient.Upload(document.File.FullName, ftpDocName))
            {
                if (!string.IsNullOrEmpty(ftpOutput.XMLFtp) && bool.Parse(ftpOutput.XMLFtp))
                {
                    // The index file is written under the temp folder from this base path, and the
                    // upload reads that path with ".xml" appended.
                    string tempXmlFile = Path.GetTempPath() + "\\" + renameWithIndice;
                    Utility.CreateXMLIndexFile(tempXmlFile, document);
                    return ftpClient.Upload($"{tempXmlFile}.xml", $"{renameWithIndice}.xml");
                }
                return true;
            }
            // A failed document upload returns false without trying the XML file.
            return false;
        }

        #endregion Methods
    }
}
