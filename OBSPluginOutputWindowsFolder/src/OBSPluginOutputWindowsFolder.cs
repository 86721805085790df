/*
 * Copies processed documents into a configured Windows folder, optionally on a network share
 * reached with stored credentials, and provides the admin form that sets up one WindowsOutput per
 * model. At run time, start(ref DocumentQueue) walks the queue and picks the output whose IdModel
 * matches each document's model id, or the first output. It builds a subfolder and file name from
 * the naming rules, copies the file, and can write an XML file of the document's indexes beside
 * it. On the configuration side, createAdminUI wires the form's events and FillAdminUI loads
 * CurrentOutput into the controls. The model combo box switches CurrentOutput between models, and
 * SaveConfiguration writes the controls back into Outputs, replacing any entry with the same model
 * id. The handlers share CurrentOutput, RemoteFolder, _listAllIndex, pluginListIndex and the
 * static HasChanges flags of the naming forms, so FillAdminUI has to run before the link handlers
 * that read pluginListIndex.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRADEZA;
using DRADEZA.Forms.FolderNaming;
using TalraZo;
using OPI;
using static DRADEZA.Utility;
using static OPI.ObjectXMLSerializer<DRADEZA.DataIndex>;

namespace OBSPluginOutputWindowsFolder
{
    /// <summary>
    /// Class OBSPluginOutputWindowsFolder
    /// </summary>
    public class OBSPluginOutputWindowsFolder : PluginOutput
    {
        /// <summary>
        /// _isStarting
        /// </summary>
        private bool _isStarting;

        /// <summary>
        /// CurrentOutput
        /// </summary>
        private WindowsOutput CurrentOutput;


        /// <summary>
        /// Gets or sets the index of the combo box checked models_old select.
        /// </summary>
        /// <value>
        /// The index of the combo box checked models_old select.
        /// </value>
        private int comboBoxCheckedModels_OldSelectIndex { get; set; }

        /// <summary>
        /// _hasChangeIndexesToKeyWords
        /// </summary>
        private bool _hasChangeIndexesToKeyWords;
        private string ErrorMessage = String.Empty;
        /// <summary>
        /// -1 means no model has been selected yet. The combo box handler uses it to skip the save
        /// prompt on the first selection and to roll the selection back when the user cancels or a
        /// save fails. frmWindowsFolder_Closing resets it to 0.
        /// </summary>
        private int _comboboxSelectedIndex = -1;
        /// <summary>
        /// Merged list of plugin and model indexes, rebuilt by GetAllIndexes before naming texts
        /// are formatted. The naming modification checks compare the form text against names
        /// formatted from this list.
        /// </summary>
        private List<Index> _listAllIndex;
        /// <summary>
        /// Stored output of the model last chosen in the combo box, or null when that model has
        /// none in Outputs. GetCurrentOutput(models, ref) builds CurrentOutput from it when more
        /// than one model is listed.
        /// </summary>
        private WindowsOutput _selectedOutput;
        /// <summary>
        /// Copy of ListIndex made by FillAdminUI. It is passed to the naming and keyword dialogs,
        /// so those link handlers depend on FillAdminUI having run first.
        /// </summary>
        private List<Index> pluginListIndex;
        /// <summary>
        /// Remote share credentials being edited. frmRemoteFolder receives the field by ref.
        /// SaveConfiguration either stores it in CurrentOutput or sets it to null when the remote
        /// option is unchecked.
        /// </summary>
        public ObRemoteFolder RemoteFolder;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public OBSPluginOutputWindowsFolder()

        {
            // Sets the plugin's fixed identity values. An exception here is only logged, so the
            // instance is still created with whatever fields were assigned before the failure.
            try
            {
                // Starts with an empty output list. IsConfigured stays false until Validate finds
                // every model configured.
                Outputs = new List<Output>();
                isAdministrable = false;
                isFree = false;
                IsToGED = true;
                IsConfigured = false;
                FriendlyName = "Windows Folder Manager";
                OBS_ProductMajorVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
                OBS_ProductMinorVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
                OBS_ProductBuildVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
                OBS_ProductID = 8;
                // Uses the assembly's simple name, the same value configure later assigns to Name.
                OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
                OBS_ProductEncryptionKey = "YOUR_PRODUCT_ENCRYPTION_KEY";
                OBS_ProductPersistenceKey = "{440FDA26-DD3B-4222-954A-F325BB8D3616}";
            }
            catch (Exception ex)
            {
                LogFileManager.Error("OBSPluginOutputWindowsFolder: " + ex.Message, this.GetType(), ex);
            }
        }
        /// <summary>
        /// Runs this instance.
        /// </summary>
        public void run()
        {

        }
        /// <summary>
        /// Gets the info.
        /// </summary>
        /// <returns></returns>
        public override string getInfo()
        {
            return I18n._("WindowsFolder.PluginInfo");
        }
        /// <summary>
        /// Permet de retourner la version de notre composant
        /// </summary>
        /// <returns></returns>
        public override string getVersion()
        {
            // Joins the three version parts read in the constructor with dots. The revision part
            // of the file version is not included.
            return
                OBS_ProductMajorVersion + "." +
                OBS_ProductMinorVersion + "." +
                OBS_ProductBuildVersion;
        }
        /// <summary>
        /// Permet de retourner la date de la derniere modification du composant
        /// </summary>
        /// <returns></returns>
        public override string getLastModificationDate()
        {

            return "";
        }
        /// <summary>
        /// Configures this instance.
        /// </summary>
        /// <returns></returns>
        public override bool configure()
        {
            // Sets Name to the executing assembly's simple name. Returns false only if reading the
            // assembly throws, and logs the exception in that case.
            try
            {
                Assembly a = Assembly.GetExecutingAssembly();
                Name = a.GetName().Name;
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("configure plugin error :" + ex.Message, this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Finalizes the plugin.
        /// </summary>
        public override void finalizePlugin(params object[] ParamCollection)
        {
        }
        /// <summary>
        /// Creates the info UI.
        /// </summary>
        public override void createInfoUI()
        {
        }
        /// <summary>
        /// Creates the admin UI.
        /// </summary>
        public override void createAdminUI()
        {
            // Builds a new admin form. Wires its validate button, the document naming, remote
            // folder and folder naming links, the keyword link, the model combo box and the
            // Closing event to handlers in this class. FillAdminUI calls this when AdminUI is
            // still null.
            AdminUI = new frmWindowsFolder();
            ((frmWindowsFolder)AdminUI).BtnValider.Click += btnValider_Click;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.linkLabelDocNaming.Click += linkLabelDocNaming_LinkClicked;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.linkLabelRemoteFolder.Click += linkLabelRemoteFolder_LinkClicked;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.linkLabelFolderNaming.Click += linkLabelFolderNaming_LinkClicked;
            ((frmWindowsFolder)AdminUI).LinkLabelPdfKeyWord.Click += linkLabelPdfKeyWord_LinkClicked;
            ((frmWindowsFolder)AdminUI).ComboBoxCheckedModels.SelectedIndexChanged += comboBoxCheckedModels_SelectedIndexChanged;
            ((frmWindowsFolder)AdminUI).Closing += frmWindowsFolder_Closing;
        }
        private void linkLabelRemoteFolder_LinkClicked(object sender, EventArgs e)
        {
            // The credentials dialog opens only while the remote folder option is checked.
            // RemoteFolder is passed by ref, so the dialog can replace the field that
            // SaveConfiguration later stores.
            if (((frmWindowsFolder)AdminUI).UctDocFolderNaming.RemoteFolder.Checked)
            {
                // Passes the root folder currently typed in the form, so unsaved edits are used
                // rather than CurrentOutput.RootFolder.
                var folderRoot = ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder;
                var frm = new frmRemoteFolder(ref RemoteFolder, folderRoot);
                frm.ShowDialog();
            }
        }
        private void frmWindowsFolder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs the save prompt through Validate, which may set e.Cancel to keep the form open.
            // The remembered combo index is then reset to 0 whether or not the close was
            // cancelled.
            try
            {
                Validate(e);
                if (_comboboxSelectedIndex != 0)
                {
                    _comboboxSelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la fermeture de la fenêtre", GetType(), ex);
            }
        }

        /// <summary>
        ///     Has the modifications.
        /// </summary>
        /// <returns></returns>
        private bool HasModifications()
        {
            // Compares each stored setting of CurrentOutput with its control. A setting that is
            // still null in CurrentOutput is skipped, so a fresh output reports no change for it.
            // With no CurrentOutput the result is false.
            if (CurrentOutput != null)
            {
                // Because && binds tighter than ||, each clause reads "stored value is not null
                // and differs from the control". The keyword flag counts on its own, and the PDF/A
                // type counts only when the stored format is PDFA. bool.Parse throws on a stored
                // flag that is not boolean text, and that exception reaches the caller.
                if (CurrentOutput.RootFolder != null &&
                    CurrentOutput.RootFolder != ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder ||
                    CurrentOutput.ReplaceExistingFile != null &&
                    bool.Parse(CurrentOutput.ReplaceExistingFile) !=
                    ((frmWindowsFolder)AdminUI).ReplaceExistingFile ||
                    CurrentOutput.XMLFileIndex != null &&
                    bool.Parse(CurrentOutput.XMLFileIndex) != ((frmWindowsFolder)AdminUI).XMLFileIndex ||
                    CurrentOutput.FolderNaming != null && HasFolderNamingModification() ||
                    CurrentOutput.DocumentNaming != null && HasDocNamingModification() ||
                    _hasChangeIndexesToKeyWords || CurrentOutput.DocFormat != null &&
                    !CurrentOutput.DocFormat.Equals(((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType) ||
                    CurrentOutput.DocType != null &&
                    !CurrentOutput.DocType.Equals(((frmWindowsFolder)AdminUI).UctOutputConfig.DocType) ||
                    CurrentOutput.DocQuality != null &&
                    !CurrentOutput.DocQuality.Equals(((frmWindowsFolder)AdminUI).UctOutputConfig.DocQuality) ||
                    ((CurrentOutput.DocPDFAType != null) &&
                     (!CurrentOutput.DocPDFAType.Equals(((frmWindowsFolder)AdminUI).UctOutputConfig.OutputPDFAType) &&
                      (CurrentOutput.DocFormat == "PDFA"))))
                    return true;
                return false;
            }

            return false;
        }

        /// <summary>
        ///     Has the folder naming modification.
        /// </summary>
        /// <returns></returns>
        private bool HasFolderNamingModification()
        {
            // With folder naming on, a change is either the static frmFolderNaming.HasChanges flag
            // or a difference between GetDocFormattedName of CurrentOutput.DocumentNaming and the
            // form's DocNaming text. With it off, CurrentOutput.FolderNaming.Value is compared
            // with the FolderNaming text. Any exception, such as a null Value, counts as no
            // change.
            try
            {
                return ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming
                    ? frmFolderNaming.HasChanges || !GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex).Equals(((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming)
                    : !CurrentOutput.FolderNaming.Value.Equals(((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///     Has the document naming modification.
        /// </summary>
        /// <returns></returns>
        private bool HasDocNamingModification()
        {
            // With document naming on, a change is either frmDocumentNaming.HasChanges or a
            // difference between the formatted stored name and the DocNaming text. With it off,
            // the raw stored value is compared with that text. Any exception counts as no change.
            try
            {
                return ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming
                    ? frmDocumentNaming.HasChanges || !GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex).Equals(((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming)
                    : !CurrentOutput.DocumentNaming.Value.Equals(((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the ComboBoxCheckedModels control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void comboBoxCheckedModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Asks whether to save the previous model's edits before CurrentOutput switches to the
            // newly selected model. Yes saves and restores the previous selection if the save
            // fails, Cancel restores it, and No drops the edits. Setting SelectedIndex here raises
            // this event again. That nested call finds the index equal to _comboboxSelectedIndex,
            // skips the prompt and reloads the previous model, and the return then ends the outer
            // call.
            try
            {
                //on avertie que l'on a pas sauvegarder la configuration courante
                if (CurrentOutput != null)
                {
                    // The prompt appears only on a real switch with pending edits. CurrentOutput
                    // must have a model id different from the selected model, the index must have
                    // changed, a model must have been selected before, and HasModifications must
                    // report a difference.
                    if (CurrentOutput.IdModel != null
                        && ((frmWindowsFolder)AdminUI).SelectedModel != null
                        && CurrentOutput.IdModel != ((frmWindowsFolder)AdminUI).SelectedModel.Id
                        && ((ComboBox)sender).SelectedIndex != _comboboxSelectedIndex
                        && _comboboxSelectedIndex != -1
                        && HasModifications())
                    {
                        var result = MessageBox.Show(I18n._("SolleLor.Message.SaveModification"), I18n._("Confirmation"), MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Yes)
                        {
                            if (!SaveConfiguration() && _comboboxSelectedIndex != ((ComboBox)sender).SelectedIndex)
                            {
                                ((ComboBox)sender).SelectedIndex = _comboboxSelectedIndex;
                                return;
                            }
                        }
                        else if (result == DialogResult.Cancel && _comboboxSelectedIndex != ((ComboBox)sender).SelectedIndex)
                        {
                            ((ComboBox)sender).SelectedIndex = _comboboxSelectedIndex;
                            return;
                        }
                    }
                }
                // With nothing selected (-1), the first item is selected. That raises this event
                // again in a nested call, and the outer call then carries on with index 0 as well.
                if (((ComboBox)sender).SelectedIndex.Equals(-1))
                {
                    ((ComboBox)sender).SelectedIndex = 0;
                }
                var element = ((ComboBox)sender).Items[((ComboBox)sender).SelectedIndex];
                // The item is cast to Model and its Id is matched against IdModel. A model without
                // a saved output gives null and takes the else branch below.
                CurrentOutput = (WindowsOutput)Outputs.FirstOrDefault(o => o.IdModel == ((Model)element).Id);
                ((frmWindowsFolder)AdminUI).UctOutputConfig.InputType = InputType;

                if (CurrentOutput != null)
                {
                    ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder = CurrentOutput.RootFolder;
                    ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType = CurrentOutput.DocFormat;
                    ((frmWindowsFolder)AdminUI).Output = CurrentOutput.DocFormat;
                    // The PDF/A subtype is pushed to the control only for PDFA outputs; for other
                    // formats the control keeps its previous value.
                    if (CurrentOutput.DocFormat == "PDFA")
                    {
                        ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputPDFAType = CurrentOutput.DocPDFAType;
                    }
                    ((frmWindowsFolder)AdminUI).UctOutputConfig.DocQuality = CurrentOutput.DocQuality;
                    ((frmWindowsFolder)AdminUI).UctOutputConfig.DocType = CurrentOutput.DocType;
                    ((frmWindowsFolder)AdminUI).XMLFileIndex = !string.IsNullOrEmpty(CurrentOutput.XMLFileIndex) && bool.Parse(CurrentOutput.XMLFileIndex);
                    ((frmWindowsFolder)AdminUI).ReplaceExistingFile = !string.IsNullOrEmpty(CurrentOutput.ReplaceExistingFile) && bool.Parse(CurrentOutput.ReplaceExistingFile);
                    // The indexes are merged before formatting, because both the document and
                    // folder naming texts are rendered from _listAllIndex.
                    _listAllIndex = GetAllIndexes(pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                    ((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming = GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex);
                    ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming = true;
                    ((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming = GetFolderFormattedName(CurrentOutput.FolderNaming, frmFolderNaming.ConctanedIndex, _listAllIndex);
                    ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming = true;
                    ((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Checked = bool.Parse(CurrentOutput.AddIndexesToKeywords);
                    // The credentials are taken from the stored output, so the remote dialog and
                    // SaveConfiguration start from the saved values.
                    RemoteFolder = CurrentOutput.RemoteFolder;
                    ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RemoteFolder.Checked = RemoteFolder != null ? RemoteFolder.AuthorizedRemoteFolder : false;
                }
                else
                {
                    // A model with no saved output gets a new WindowsOutput whose format defaults
                    // to InputType, and the controls are reset. Choosing the same index again does
                    // not reset the form a second time.
                    if (((ComboBox)sender).SelectedIndex != comboBoxCheckedModels_OldSelectIndex)
                    {
                        CurrentOutput = new WindowsOutput { IdModel = ((frmWindowsFolder)AdminUI).SelectedModel.Id, DocFormat = InputType };
                        InitUi();
                    }
                }
                // Remembered so that a later event for the same index does not wipe a new model's
                // form again.
                comboBoxCheckedModels_OldSelectIndex = ((ComboBox)sender).SelectedIndex;
            }

            catch (Exception ex)
            {
                // On a load error, the form is reset from whatever CurrentOutput holds at that
                // point.
                LogFileManager.Error("Une erreur est survenue lors du chargement des informations.", GetType(), ex);
                InitUi();
            }
            // Both fields are updated after the try, so they follow the combo box even when
            // loading failed. _selectedOutput stays null for a model without a saved output,
            // because the new WindowsOutput above is not added to Outputs.
            _comboboxSelectedIndex = ((ComboBox)sender).SelectedIndex;
            _selectedOutput = (WindowsOutput)Outputs.FirstOrDefault(o => o.IdModel == ((Model)((ComboBox)sender).Items[_comboboxSelectedIndex]).Id);

        }
        /// <summary>
        /// Resets the form to an unconfigured state, taking only the root folder, output type and
        /// remote folder from CurrentOutput, which must not be null. Both naming options are turned
        /// off and the keyword box is cleared. FillAdminUI's catch path, by contrast, leaves the
        /// naming options on.
        /// </summary>
        private void InitUi()
        {
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder = CurrentOutput.RootFolder;
            ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType = CurrentOutput.DocFormat;
            ((frmWindowsFolder)AdminUI).Output = CurrentOutput.DocFormat;
            ((frmWindowsFolder)AdminUI).UctOutputConfig.InputType = InputType;
            ((frmWindowsFolder)AdminUI).XMLFileIndex = false;
            ((frmWindowsFolder)AdminUI).ReplaceExistingFile = false;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming = string.Empty;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming = string.Empty;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming = false;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming = false;
            RemoteFolder = CurrentOutput.RemoteFolder;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RemoteFolder.Checked = RemoteFolder != null ? RemoteFolder.AuthorizedRemoteFolder : false;
            ((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Checked = false;
        }

        /// <summary>
        /// Gets the current output.
        /// </summary>
        private void GetCurrentOutput()
        {
            // With models listed, picks the selected model's output, or a new empty one that is
            // not added to Outputs. Without models, a single output that carries a model id is
            // removed and replaced by an empty output. With zero or several outputs and no models,
            // CurrentOutput is left unchanged.
            if (((frmWindowsFolder)AdminUI).ComboBoxCheckedModels.Items.Count > 0)
            {
                CurrentOutput = (WindowsOutput)Outputs.FirstOrDefault(o => o.IdModel == ((frmWindowsFolder)AdminUI).SelectedModel.Id) ?? new WindowsOutput();
            }
            else
            {
                if (Outputs.Count == 1)
                {
                    CurrentOutput = Outputs[0] as WindowsOutput;
                    if (!string.IsNullOrEmpty(CurrentOutput.IdModel))
                    {
                        // The entry is removed from the plugin's Outputs at once, before any save
                        // takes place.
                        Outputs.Clear();
                        CurrentOutput = new WindowsOutput();
                    }
                }
            }

        }

        /// <summary>
        /// Handles the LinkClicked event of the linkLabelPdfKeyWord control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void linkLabelPdfKeyWord_LinkClicked(object sender, EventArgs e)
        {
            // Acts only when the keyword option is both enabled and checked. For a model saved
            // before, CurrentOutput is re-read through GetCurrentOutput before the dialog opens.
            if (((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Enabled &&
                 ((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Checked)
            {
                if (CurrentOutput.IsConfiguredModel)
                {
                    GetCurrentOutput();
                }
                // The dialog receives the current keyword selection and both index lists it can
                // offer.
                var indexKeyWord = new DRADEZA.Forms.frmIndexesToKeywords(CurrentOutput.SelectedIndexes, pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                indexKeyWord.ShowDialog();

                // The change flag has to be computed before the next two lines clear the old list
                // and adopt the dialog's list. HasModifications reads the flag, and it stays set
                // until SaveConfiguration clears it.
                _hasChangeIndexesToKeyWords = !CompareOrderedLists(CurrentOutput.SelectedIndexes,
                    indexKeyWord.SelectedIndexes);
                CurrentOutput.SelectedIndexes.Clear();
                // When CurrentOutput is the same object as an entry in Outputs, the new selection
                // lands in the stored output right away, before any save.
                CurrentOutput.SelectedIndexes = indexKeyWord.SelectedIndexes;
            }
        }



        /// <summary>
        /// Handles the LinkClicked event of the linkLabelFolderNaming control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void linkLabelFolderNaming_LinkClicked(object sender, EventArgs e)
        {
            // The folder naming dialog opens only while that option is on. It receives
            // CurrentOutput by ref, and the text it returns in NameText is shown in the form.
            if (((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming)
            {
                // The stored output is re-read only when the naming form's static IsConfigured
                // flag is false and the model was saved before.
                if (!frmFolderNaming.IsConfigured && CurrentOutput.IsConfiguredModel)
                {
                    GetCurrentOutput();
                }
                // Refreshed here so that HasFolderNamingModification compares against names built
                // from the current index lists.
                _listAllIndex = GetAllIndexes(pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                var folderNamingFrm = new frmFolderNaming(ref CurrentOutput, pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                folderNamingFrm.ShowDialog();
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming = folderNamingFrm.NameText;
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the linkLabelDocNaming control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void linkLabelDocNaming_LinkClicked(object sender, EventArgs e)
        {
            // The document naming dialog opens only while that option is on. It receives
            // CurrentOutput by ref, and its NameText becomes the DocNaming text in the form.
            if (((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming)
            {
                // The stored output is re-read only when frmDocumentNaming.IsConfigured is false
                // and the model was saved before.
                if (!frmDocumentNaming.IsConfigured && CurrentOutput.IsConfiguredModel)
                {
                    GetCurrentOutput();
                }
                // Refreshed so that HasDocNamingModification formats the stored name from the
                // current index lists.
                _listAllIndex = GetAllIndexes(pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                var docNamingFrm = new frmDocumentNaming(ref CurrentOutput, pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                docNamingFrm.ShowDialog();
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming = docNamingFrm.NameText;
            }
        }


        /// <summary>
        /// Creates the execution UI.
        /// </summary>
        public override void createExecutionUI()
        {
        }
        /// <summary>
        /// Démarre le plugin
        /// </summary>
        public override void start()
        {
        }
        /// <summary>
        /// Méthode d'entrée du plugin en tant que ouput
        /// </summary>
        /// <param name="documentQueue">File d'attente des documents à traiter</param>
        public override void start(ref DocumentQueue documentQueue)
        {
            // Processes a snapshot of the queue: ToArray copies the items into an array before the
            // loop. Each document is sent inside its own try, so one failure is logged and the
            // next document still runs. Any other exception is logged, and the end of the run is
            // logged in both cases.
            try
            {

                LogFileManager.Info("Debut de plugin Windows Folder", GetType(), null);
                // Both thread cultures are set to the application culture, so culture-sensitive
                // formatting and resource lookups on this thread match the application.
                System.Threading.Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = Application.CurrentCulture;
                // SendToWinFolder runs only while this flag is true. stop() clears it, so
                // documents still in the loop after a stop are passed over, neither copied nor
                // moved to Cancel.
                _isStarting = true;
                var docs = documentQueue.Queue.ToArray();
                foreach (Document t in docs)
                {
                    try
                    {
                        // Documents marked as ignored are skipped entirely.
                        if (!t.IsIgnored)
                        {
                            SendToWinFolder(t);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("Error Sending document : ", GetType(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("start plugin error :" + ex.Message, GetType(), ex);
            }

            LogFileManager.Info("Fin de plugin Windows Folder", GetType(), null);
        }
        /// <summary>
        /// Arrête le plugin
        /// </summary>
        public override void stop()
        {
            _isStarting = false;
        }


        /// <summary>
        /// Sends to win folder.
        /// </summary>
        /// <param name="document">The document.</param>
        private void SendToWinFolder(Document document)
        {
            // Receives the reason text from UploadDocToWinFoler. It is shown in the notification
            // and stored on the document as MSQErrorMsg.
            var errCode = "";

            if (_isStarting)
            {
                document.FillNullIndexType();
                // On failure, the notification is shown only while the plugin is still running.
                // The document is then handed to MSMQsender with the error text, and
                // IgnoredDocument places it in a Cancel subfolder next to its source file.
                if (!UploadDocToWinFoler(document, out errCode))
                {
                    if (_isStarting)
                    {
                        DisplayNotifyIcon("- " + I18n._("OBSPluginOutputWindowsFolder.msg.WfDocumentNotArchived") + "\n- " + errCode, false);
                    }
                    document.MSQErrorMsg = errCode;
                    new MSMQsender().SendDocumentToMSMQ(document, "OBSPluginOutputWindowsFolder", document.MSQErrorMsg);
                    IgnoredDocument(document);
                }
                else
                {
                    DisplayNotifyIcon(I18n._("OBSPluginOutputWindowsFolder.msg.WfDocumentArchived"), true);
                }
            }
        }
        /// <summary>
        /// Dépose le document dans le dossier Windows configuré
        /// </summary>
        /// <param name="doc">Document à traiter</param>
        /// <param name="ErrCode">Code d'erreur retourné</param>
        /// <returns>true si le Doc a été déposé false sinon</returns>
        private bool UploadDocToWinFoler(Document doc, out string ErrCode)
        {
            // Picks the output whose IdModel equals doc.IdLadModel, or the first output when the
            // document has no model id. When no output exists or none matches, the method returns
            // false with an empty ErrCode.
            ErrCode = string.Empty;


            string msg = string.Empty;
            WindowsOutput windowsOutput = null;
            try
            {
                if (Outputs.Count > 0)
                {
                    if (!string.IsNullOrEmpty(doc.IdLadModel))
                    {
                        windowsOutput =
                            (WindowsOutput)
                            Outputs.FirstOrDefault(o => o.IdModel == doc.IdLadModel);
                    }
                    else
                    {
                        windowsOutput =
                            (WindowsOutput)
                            Outputs.FirstOrDefault();
                    }
                }
                if (windowsOutput != null)
                {
                    // For an authorized remote folder, a connection to RootFolder is opened with
                    // the stored login, domain and decrypted password, and the
                    // UNCAccessWithCredentials object is disposed once UploadDoc returns. If the
                    // connection fails, ErrCode gets the access-control message and nothing is
                    // copied.
                    if (windowsOutput.RemoteFolder != null && windowsOutput.RemoteFolder.AuthorizedRemoteFolder)
                    {
                        using (var impersonation = new UNCAccessWithCredentials())
                        {
                            if (impersonation.NetUseWithCredentials(windowsOutput.RootFolder,
                                windowsOutput.RemoteFolder.Login,
                                windowsOutput.RemoteFolder.Domain, Utility.DecryptString(windowsOutput.RemoteFolder.Pwd)))
                            {
                                return UploadDoc(doc, out ErrCode, windowsOutput);
                            }

                            ErrCode = string.Format(I18n._("frmWindowsFolder.msg.AccessControl"),
                                msg + "\n");
                            return false;
                        }
                    }
                    // Folders without an authorized remote setting are written to directly.
                    return UploadDoc(doc, out ErrCode, windowsOutput);
                }

            }
            catch (Exception ex)
            {
                // Any exception, whether from decryption, folder naming or the file copy in
                // UploadDoc, is logged and turned into the access-control message.
                ErrCode = string.Format(I18n._("frmWindowsFolder.msg.AccessControl"), msg + "\n");
                LogFileManager.Error("Upload Document to Windows Folder", GetType(), ex);
                _isStarting = true;
            }
            return false;
        }

        /// <summary>
        /// Uploads the document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="ErrCode">The error code.</param>
        /// <param name="windowsOutput"></param>
        /// <returns></returns>
        private bool UploadDoc(Document doc, out string ErrCode, WindowsOutput windowsOutput)
        {
            // Builds the destination as RootFolder plus an optional subfolder from FolderNaming,
            // creates it if missing, and copies the source file there under the name from
            // DocumentNaming. For example, root D:\Out, subfolder Clients\North, name INV-7 and
            // extension .pdf give D:\Out\Clients\North\INV-7.pdf.
            var rootFolder = windowsOutput.RootFolder;
            var fileName = RenameDocument(doc, windowsOutput.DocumentNaming);
            if (fileName.Trim() == string.Empty)
            {
                // A blank name falls back to the source file name. Replace removes every
                // occurrence of the extension text, not only the final one, so a.pdf.pdf becomes
                // a.
                fileName = doc.File.Name.Replace(doc.File.Extension, "");
            }
            var folder = BuildSubDirectory(doc, windowsOutput.FolderNaming);
            // A backslash is added only when a subfolder name was built, so an empty subfolder
            // puts files directly in the root.
            var fullDestdName = !String.IsNullOrEmpty(folder) ? rootFolder + @"\" + folder : rootFolder;
            string xmlPath;


            var dir = new DirectoryInfo(fullDestdName);
            // A failure to create the folder is reported as a directory-access error, and the
            // upload stops before any file is written.
            if (!dir.Exists)
            {
                try
                {
                    dir.Create();
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("Une erreur est survenue lors de la crétaion du dossier", GetType(), ex);
                    ErrCode = I18n._("OBSPluginOutputWindowsFolder.DirectoryAccessDenied");
                    return false;
                }
            }
            // With XML index output on, the document and its XML file share one base name. When
            // replacing, both are overwritten. Otherwise GetValidFileName picks a base where
            // neither file exists yet: if INV.xml is taken, INV0.xml and INV0.pdf are used.
            if (!string.IsNullOrEmpty(windowsOutput.XMLFileIndex) && bool.Parse(windowsOutput.XMLFileIndex))
            {
                if (!string.IsNullOrEmpty(windowsOutput.ReplaceExistingFile) && bool.Parse(windowsOutput.ReplaceExistingFile))
                {
                    xmlPath = fullDestdName + @"\" + fileName + ".xml";
                    // Cutting at the last dot removes the .xml just appended and leaves the full
                    // path without an extension. That base is used for the copy and passed to
                    // CreateXMLIndexFile, which appends .xml again.
                    xmlPath = xmlPath.Substring(0, xmlPath.LastIndexOf("."));
                    fileName = xmlPath;
                    // The true argument lets File.Copy overwrite an existing target.
                    System.IO.File.Copy(doc.File.FullName, fileName + doc.File.Extension, true);
                    CreateXMLIndexFile(xmlPath, doc);
                }
                else
                {
                    xmlPath = GetValidFileName(fullDestdName + @"\" + fileName + ".xml", fullDestdName + @"\" + fileName + doc.File.Extension);
                    xmlPath = xmlPath.Substring(0, xmlPath.LastIndexOf("."));
                    fileName = xmlPath;
                    // Without the overwrite flag, File.Copy throws if the target exists. The
                    // exception goes up to the catch in UploadDocToWinFoler.
                    System.IO.File.Copy(doc.File.FullName, fileName + doc.File.Extension);
                    CreateXMLIndexFile(xmlPath, doc);
                }
                // Placeholder {3} is the fourth argument, the XML file name, even though it
                // appears second in the text.
                LogFileManager.Info(string.Format("OutPutWindowFolder-->Document Uploaded : {0} - XML Document Uploaded : {3} - WorkFlowName : {1} - Indexes Values : {2}", new FileInfo(fileName + doc.File.Extension).Name, doc.WorkflowName, GetDocumentIndexeToString(doc.Indexes), new FileInfo(xmlPath + ".xml").Name), this.GetType(), null);
            }
            else
            {
                if (!string.IsNullOrEmpty(windowsOutput.ReplaceExistingFile) && bool.Parse(windowsOutput.ReplaceExistingFile))
                {
                    fileName = fullDestdName + @"\" + fileName + doc.File.Extension;
                    // The same cut at the last dot turns the full path back into a base, so
                    // fileName plus the extension below is the complete target path.
                    fileName = fileName.Substring(0, fileName.LastIndexOf("."));
                    System.IO.File.Copy(doc.File.FullName, fileName + doc.File.Extension, true);
                }
                else
                {
                    // Without XML output, only the document path goes through
                    // Utility.GetValidFileName. The false overwrite flag on the copy below makes
                    // it throw if the target exists.
                    fileName = Utility.GetValidFileName(fullDestdName + @"\" + fileName + doc.File.Extension);
                    fileName = fileName.Substring(0, fileName.LastIndexOf("."));
                    System.IO.File.Copy(doc.File.FullName, fileName + doc.File.Extension, false);
                }
                LogFileManager.Info(string.Format("OutPutWindowFolder-->Document Uploaded : {0} - WorkFlowName : {1} - Indexes Values : {2}", new FileInfo(fileName + doc.File.Extension).Name, doc.WorkflowName, GetDocumentIndexeToString(doc.Indexes)), this.GetType(), null);
            }

            ErrCode = string.Empty;
            return true;
        }
        /// <summary>
        /// Gets the name of the valid file.
        /// </summary>
        /// <param name="xmlFile">The XML file.</param>
        /// <param name="docFile">The document file.</param>
        /// <returns></returns>
        private string GetValidFileName(string xmlFile, string docFile)
        {

            // Returns the first XML path for which both the XML file and the matching document
            // file are absent. A counter starting at 0 is appended to both base names until that
            // holds. On any exception it logs and returns the XML path as it stood. Example:
            // INV.xml is free but INV.pdf is taken, so INV0 is tried next, then INV1, and so on.
            var path = xmlFile;
            try
            {
                var fileExt = new FileInfo(path);
                var fileInfo = new FileInfo(docFile);
                // A backslash is added only when missing, because DirectoryName already ends with
                // one for a file in a drive root such as C:\a.xml.
                var destDir = fileExt.DirectoryName.EndsWith(@"\") ? fileExt.DirectoryName : fileExt.DirectoryName + @"\";
                // The first names probed are the plain XML and document names. The loop therefore
                // stops at the first name whose XML and document are both free.
                var fullDocFilePathName = destDir + Path.GetFileNameWithoutExtension(docFile) + fileInfo.Extension;
                path = destDir + Path.GetFileNameWithoutExtension(path) + fileExt.Extension;
                int i = 0;
                while (System.IO.File.Exists(path) || System.IO.File.Exists(fullDocFilePathName))
                {
                    // The counter is always appended to the original base names, not to the
                    // previous candidate, so the names run INV0, INV1, INV2 and never INV01.
                    path = destDir + Path.GetFileNameWithoutExtension(xmlFile) + i + fileExt.Extension;
                    fullDocFilePathName = destDir + Path.GetFileNameWithoutExtension(docFile) + i + fileInfo.Extension;
                    i++;
                }
                return path;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
            return path;
        }
        /// <summary>
        /// Fills the admin UI.
        /// </summary>
        public override void FillAdminUI()
        {
            // Loads the saved outputs into the admin form, creating the form first if needed. It
            // resets both naming forms' HasChanges flags, asks the form to list the models and
            // fills the output types allowed for the input type. It then copies ListIndex into
            // pluginListIndex before choosing CurrentOutput. If anything throws, the catch resets
            // the form to PDF output with an empty root folder and empty naming texts.
            if (AdminUI == null)
            {
                createAdminUI();
            }
            try
            {
                // The flags are static on the naming form classes, so without this reset they
                // would carry changes over from an earlier session of the form.
                frmDocumentNaming.HasChanges = false;
                frmFolderNaming.HasChanges = false;
                ((frmWindowsFolder)AdminUI).ObsPluginOutputWindowsFolder = this;
                var models = ((frmWindowsFolder)AdminUI).ShowLadModels();
                ((frmWindowsFolder)AdminUI).UctOutputConfig.IsScan4U = LicenceManager.OBS_IsScan4U;
                ((frmWindowsFolder)AdminUI).UctOutputConfig.InputType = InputType;
                ((frmWindowsFolder)AdminUI).UctOutputConfig.FillCbxOutputItems(LicenceManager.GetConversionTypes(((frmWindowsFolder)AdminUI).UctOutputConfig.InputType));


                // A new list is built each time, so adding to or removing from pluginListIndex
                // does not alter the ListIndex list.
                pluginListIndex = new List<Index>();
                pluginListIndex.AddRange(ListIndex);
                // When Outputs is null, nothing below runs and the form keeps the values set
                // above.
                if (Outputs != null)
                {
                    if (Outputs.Count > 0)
                    {
                        // The overload that takes the model list chooses CurrentOutput. A null
                        // result leads to a new output bound to the selected model.
                        GetCurrentOutput(models, ref CurrentOutput);
                        if (CurrentOutput != null)
                        {
                            FillAdminUIWithCurrentOutput();
                        }
                        else
                        {
                            // SelectedModel must not be null here; if it is, the exception sends
                            // control to the catch reset.
                            CurrentOutput = new WindowsOutput { IdModel = ((frmWindowsFolder)AdminUI).SelectedModel.Id };
                            _listAllIndex = GetAllIndexes(pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
                            InitUi();
                        }
                    }
                    else
                    {
                        // With no outputs at all, the new output uses the input type as its
                        // format. Any input other than TIF (compared case-insensitively) also gets
                        // DocType Default, so PDF input gets Default while TIF input keeps a null
                        // DocType.
                        CurrentOutput = new WindowsOutput { DocFormat = InputType };
                        if (!string.IsNullOrEmpty(InputType) && !InputType.ToUpper().Equals("TIF"))
                        {
                            CurrentOutput.DocType = "Default";
                        }
                        InitUi();
                    }
                }
            }
            catch
            {
                ((frmWindowsFolder)AdminUI).UctOutputConfig.InputType = InputType;
                ((frmWindowsFolder)AdminUI).UctOutputConfig.FillCbxOutputItems(LicenceManager.GetConversionTypes(((frmWindowsFolder)AdminUI).UctOutputConfig.InputType));
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder = string.Empty;
                ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType = "PDF";
                ((frmWindowsFolder)AdminUI).UctOutputConfig.FillCbxDocType("PDF");
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming = string.Empty;
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming = string.Empty;
                ((frmWindowsFolder)AdminUI).XMLFileIndex = false;
                ((frmWindowsFolder)AdminUI).ReplaceExistingFile = false;
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming = true;
                ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming = true;
                ((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Checked = false;
            }
        }

        /// <summary>
        /// Copies every setting of CurrentOutput into the form. The folder naming text comes from a
        /// frmFolderNaming built on CurrentOutput but never shown, so it matches what the folder
        /// naming dialog would display. An empty PDF/A type shows the default from OBSConst.
        /// bool.Parse throws on a null AddIndexesToKeywords, which sends FillAdminUI to its catch
        /// reset.
        /// </summary>
        private void FillAdminUIWithCurrentOutput()
        {
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder = CurrentOutput.RootFolder;
            ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType = CurrentOutput.DocFormat;

            ((frmWindowsFolder)AdminUI).Output = CurrentOutput.DocFormat;
            ((frmWindowsFolder)AdminUI).UctOutputConfig.DocQuality = CurrentOutput.DocQuality;
            ((frmWindowsFolder)AdminUI).UctOutputConfig.DocType = CurrentOutput.DocType;
            ((frmWindowsFolder)AdminUI).UctOutputConfig.cbxOutputPDFAType.SelectedItem =
                (string.IsNullOrEmpty(CurrentOutput.DocPDFAType))
                    ? DRADEZA.OBSConst.DEFAULT_DOC_TYPE_PDFA
                    : CurrentOutput.DocPDFAType;
            ((frmWindowsFolder)AdminUI).XMLFileIndex = !string.IsNullOrEmpty(CurrentOutput.XMLFileIndex) && bool.Parse(CurrentOutput.XMLFileIndex);
            ((frmWindowsFolder)AdminUI).ReplaceExistingFile = !string.IsNullOrEmpty(CurrentOutput.ReplaceExistingFile) && bool.Parse(CurrentOutput.ReplaceExistingFile);
            _listAllIndex = GetAllIndexes(pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad);
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming = GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex);
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming = new frmFolderNaming(ref CurrentOutput, pluginListIndex, ((frmWindowsFolder)AdminUI).ListIndexesLad).NameText;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming = true;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming = true;
            ((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Checked = bool.Parse(CurrentOutput.AddIndexesToKeywords);
            RemoteFolder = CurrentOutput.RemoteFolder;
            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RemoteFolder.Checked = RemoteFolder != null ? RemoteFolder.AuthorizedRemoteFolder : false;
        }
        /// <summary>
        /// Assigns the CurrentOutput field directly. With more than one model it is built from
        /// _selectedOutput. With one model or an empty list, the first output is used, but an
        /// invalid output that carries a model id is removed from Outputs and replaced by a fresh
        /// one. A null list also takes the first output.
        /// </summary>
        private void GetCurrentOutput(List<Model> models, ref WindowsOutput currentOutput)
        {
            if (models != null)
            {
                if (models.Count > 1)
                {
                    // Built through the WindowsOutput constructor that takes an existing output,
                    // using the output of the last combo selection.
                    CurrentOutput = new WindowsOutput(_selectedOutput);
                }
                else
                {
                    // FillAdminUI calls this only when Outputs is not empty, so Outputs[0] exists.
                    CurrentOutput = Outputs[0] as WindowsOutput;
                    if (CurrentOutput != null && !CurrentOutput.IsValide && CurrentOutput.IdModel != null)
                    {
                        Outputs.Clear();
                        CurrentOutput = new WindowsOutput { DocFormat = InputType };
                        // Same default as FillAdminUI: any input type other than TIF gets DocType
                        // Default.
                        if (!string.IsNullOrEmpty(InputType) && !InputType.ToUpper().Equals("TIF"))
                        {
                            CurrentOutput.DocType = "Default";
                        }
                    }
                }
            }
            else
            {
                CurrentOutput = Outputs[0] as WindowsOutput;
            }
        }
        /// <summary>
        /// Handles the Click event of the btnValider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnValider_Click(object sender, EventArgs e)
        {
            SaveConfiguration();
        }

        /// <summary>
        ///     Saves the configuration.
        /// </summary>
        /// <returns></returns>
        private bool SaveConfiguration()
        {
            // Writes the form back into CurrentOutput and stores it in Outputs, returning true
            // only after it is stored. Input and output types must not be blank. The root folder
            // must pass IsValidPath and, when the remote option is checked, a connection test with
            // the RemoteFolder credentials. Each failure shows a message and returns false without
            // changing Outputs, and any exception is logged, shown and returns false.
            try
            {
                bool accessToFolderPassed = true;
                if (((frmWindowsFolder)AdminUI).UctOutputConfig.InputType.Trim() != string.Empty &&
                    ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType.Trim() != string.Empty)
                {
                    if (((frmWindowsFolder)AdminUI).UctDocFolderNaming.RemoteFolder.Checked)
                    {
                        using (var impersonation = new UNCAccessWithCredentials())
                        {
                            string login = RemoteFolder != null ? RemoteFolder.Login : string.Empty;
                            // A missing credential object or an empty stored password gives empty
                            // strings, and DecryptString is not called.
                            string password = RemoteFolder != null && !string.IsNullOrEmpty(RemoteFolder.Pwd)
                                ? DecryptString(RemoteFolder.Pwd)
                                : string.Empty;
                            string domain = RemoteFolder != null ? RemoteFolder.Domain : string.Empty;

                            // The connection only serves as a check. The using block disposes it
                            // right after, and at run time UploadDocToWinFoler opens its own
                            // connection.
                            accessToFolderPassed = impersonation.NetUseWithCredentials(((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder.Trim(), login, domain, password);
                        }
                    }
                    if (accessToFolderPassed && IsValidPath(((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder.Trim()))
                    {
                        if (CurrentOutput == null)
                        {
                            CurrentOutput = new WindowsOutput();
                        }
                        // An existing IdModel is kept; only an output without one is bound to the
                        // selected model.
                        if (((frmWindowsFolder)AdminUI).SelectedModel != null && CurrentOutput.IdModel == null)
                        {
                            CurrentOutput.IdModel = ((frmWindowsFolder)AdminUI).SelectedModel.Id;
                        }
                        // Boolean settings are stored as text through ToString (True or False),
                        // which the bool.Parse calls elsewhere read back.
                        CurrentOutput.XMLFileIndex = ((frmWindowsFolder)AdminUI).XMLFileIndex.ToString();
                        CurrentOutput.RootFolder = ((frmWindowsFolder)AdminUI).UctDocFolderNaming.RootFolder;
                        CurrentOutput.DocFormat = ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputType;
                        CurrentOutput.DocQuality = ((frmWindowsFolder)AdminUI).UctOutputConfig.DocQuality;
                        CurrentOutput.DocType = ((frmWindowsFolder)AdminUI).UctOutputConfig.DocType;
                        CurrentOutput.ReplaceExistingFile = ((frmWindowsFolder)AdminUI).ReplaceExistingFile.ToString();
                        CurrentOutput.AddIndexesToKeywords = ((frmWindowsFolder)AdminUI).CheckBoxPdfKeyWord.Checked.ToString();
                        // The PDF/A subtype is kept only for the PDFA format and set to null
                        // otherwise, in line with HasModifications, which ignores it for other
                        // formats.
                        CurrentOutput.DocPDFAType = CurrentOutput.DocFormat == "PDFA"
                            ? ((frmWindowsFolder)AdminUI).UctOutputConfig.OutputPDFAType
                            : null;
                        // Unchecking the remote option also clears the field, so the remote dialog
                        // next receives null.
                        if (!((frmWindowsFolder)AdminUI).UctDocFolderNaming.RemoteFolder.Checked)
                        {
                            RemoteFolder = null;
                        }
                        CurrentOutput.RemoteFolder = RemoteFolder;

                        // Turning the keyword option off also drops any selected keyword indexes.
                        if (!bool.Parse(CurrentOutput.AddIndexesToKeywords))
                        {
                            CurrentOutput.SelectedIndexes = new List<string>();
                        }
                        // A naming option that is off, or on with empty text, gets a new Naming.
                        // Otherwise the Naming already held by CurrentOutput is kept.
                        if (!((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming ||
                            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasDocNaming &&
                            String.IsNullOrEmpty(((frmWindowsFolder)AdminUI).UctDocFolderNaming.DocNaming))
                        {
                            CurrentOutput.DocumentNaming = new Naming();
                        }
                        if (!((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming ||
                            ((frmWindowsFolder)AdminUI).UctDocFolderNaming.HasFolderNaming &&
                            String.IsNullOrEmpty(((frmWindowsFolder)AdminUI).UctDocFolderNaming.FolderNaming))
                        {
                            CurrentOutput.FolderNaming = new Naming();
                        }
                        // Validate reads this flag to decide whether the plugin as a whole is
                        // configured.
                        CurrentOutput.IsConfiguredModel = true;

                        // Keeps one output per model id: a stored entry with the same IdModel is
                        // removed before CurrentOutput is added, so saving twice does not create a
                        // duplicate. If CurrentOutput is that same object, it is removed and then
                        // appended at the end of the list.
                        var output = (WindowsOutput)Outputs.FirstOrDefault(o => o.IdModel == CurrentOutput.IdModel);
                        if (output != null)
                        {
                            Outputs.Remove(output);
                        }
                        Outputs.Add(CurrentOutput);


                        // All change markers are cleared after storing, so the flag-based checks
                        // in HasModifications no longer report these edits.
                        if (_hasChangeIndexesToKeyWords)
                            _hasChangeIndexesToKeyWords = false;
                        frmDocumentNaming.HasChanges = false;
                        frmFolderNaming.HasChanges = false;
                        // Without model selection, the form closes after saving, which runs
                        // Validate through the Closing handler. With models, it stays open so the
                        // next model can be configured.
                        if (!((frmWindowsFolder)AdminUI).hasLadModel)
                        {
                            ((frmWindowsFolder)AdminUI).Close();
                        }
                        else
                        {
                            MessageBox.Show(I18n._("OBSPluginOutputWindowsFolder.Msg.SaveConfiguration"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        return true;
                    }
                    MessageBox.Show(I18n._("InputOutputFolder.msg.InvalidDirectory"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                MessageBox.Show(I18n._("frmServers.msg.Fillallparameters"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("SaveConfiguration method ", GetType(), ex);
                MessageBox.Show(I18n._("OBSPluginOutputWindowsFolder.Msg.ErrorSavingConfiguration"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Validates the specified e.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        public void Validate(System.ComponentModel.CancelEventArgs e)
        {
            // IsConfigured is set to false first, so an exception or a cancelled save leaves the
            // plugin marked as not configured.
            IsConfigured = false;
            try
            {
                // The prompt appears only when there are unsaved changes and InputType is known.
                // Yes keeps the form open if the save fails, Cancel keeps it open, and No lets it
                // close without saving.
                if (HasModifications() && !string.IsNullOrEmpty(InputType))
                {
                    DialogResult result = MessageBox.Show(I18n._("SolleLor.Message.SaveModification"), I18n._("Confirmation"), MessageBoxButtons.YesNoCancel);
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
                // With models listed, the plugin counts as configured only if every stored output
                // is marked configured and there are at least as many outputs as models. For
                // example, 2 saved outputs for 3 models gives false, and an empty Outputs also
                // ends false. Without models, the result depends on the first output alone.
                if (((frmWindowsFolder)AdminUI).ComboBoxCheckedModels.Items.Count > 0)
                {
                    IsConfigured = Outputs.Cast<WindowsOutput>().All(m => m.IsConfiguredModel);
                    if (Outputs.Count < ((frmWindowsFolder)AdminUI).ComboBoxCheckedModels.Items.Count)
                    {
                        IsConfigured = false;
                    }
                }
                else
                {
                    if (Outputs.Count == 0)
                    {
                        IsConfigured = false;
                    }
                    else
                    {
                        IsConfigured = (Outputs[0] as WindowsOutput).IsConfiguredModel;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Validate method", GetType(), ex);
            }



        }

        /// <summary>
        /// Ignoreds the document.
        /// </summary>
        /// <param name="doc">The document.</param>
        public void IgnoredDocument(Document doc)
        {
            // Puts a failed document into a Cancel subfolder beside the source file, creating the
            // folder when needed. Errors are only logged.
            try
            {
                var dir = new DirectoryInfo(Path.GetDirectoryName(doc.File.FullName) + @"\Cancel\");
                if (!dir.Exists)
                {
                    dir.Create();
                }

                // A file ending in .xps (checked case-insensitively) is moved into the folder with
                // the last four characters of its name replaced by .pdf.
                if (doc.File.FullName.ToLower().EndsWith(".xps"))
                {
                    System.IO.File.Move(doc.File.FullName,
                        dir.FullName + doc.File.Name.Remove(doc.File.Name.Length - 4, 4) + ".pdf");
                }
                else
                {
                    // Any other file is copied. If the name is taken, a counter is placed before
                    // the extension: if a.tif exists, a0.tif is tried, then a1.tif.
                    var file = dir.FullName + Path.GetFileNameWithoutExtension(doc.File.Name);
                    if (System.IO.File.Exists(file + doc.File.Extension))
                    {
                        var i = 0;
                        // Counting starts at 0 and stops at the first free name.
                        while (System.IO.File.Exists(file + i + doc.File.Extension))
                        {
                            i++;
                        }
                        file = file + i + doc.File.Extension;
                    }
                    else
                    {
                        file += doc.File.Extension;
                    }
                    System.IO.File.Copy(doc.File.FullName, file);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("IgnoredDocument", GetType(), ex);
            }
        }

        /// <summary>
        /// Notifies that the plugin is administrated
        /// </summary>
        /// <returns>true if administrated</returns>
        public override bool isAdministrated()
        {
            try
            {
                // Defers to PluginAPI.isAdministrated; an exception counts as not administrated.
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }
        /// <summary>
        /// Actions that are done after the plugin has been activated
        /// </summary>
        public override void afterActivation()
        {
        }
        /// <summary>
        /// Actions that are done after the plugin has benn deactivated
        /// </summary>
        public override void afterDesactivation()
        {
        }

        /// <summary>
        /// Récupère les informations émanant du plugin
        /// </summary>
        /// <returns>Information dictionnary</returns>
        public override XmlSerializableDictionary<String, String> GetSpecificInformation()
        {
            // Reports the output format and root folder only when exactly one output exists; with
            // zero or several outputs the dictionary is returned empty.
            var dico = new XmlSerializableDictionary<string, string>();
            try
            {
                if (Outputs.Count == 1)
                {
                    // Also sets the CurrentOutput field as a side effect.
                    CurrentOutput = Outputs[0] as WindowsOutput;
                    if (CurrentOutput != null)
                    {
                        dico.Add(DRADEZA.OBSConst.OUTPUT_TYPE, CurrentOutput.DocFormat);
                        dico.Add(DRADEZA.OBSConst.OUTPUT_LOCATION_SPEC, CurrentOutput.RootFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return dico;
        }


        /// <summary>
        /// Writes the document's indexes as Id/Value pairs, except those of type SYS or OCR
        /// (compared case-insensitively). path is the target base without an extension, as prepared
        /// by UploadDoc. Failures are only logged, so the upload that already copied the document
        /// still counts as a success.
        /// </summary>
        private void CreateXMLIndexFile(string path, Document doc)
        {
            var indexes = new DataIndex();
            try
            {
                foreach (Index t in doc.Indexes)
                {
                    // Type.ToUpper throws on an index whose Type is null. That ends the loop, and
                    // the catch skips the save.
                    if (t.Type.ToUpper() != "SYS" && t.Type.ToUpper() != "OCR")
                    {
                        var e = new DataMelbeRoement { Id = t.Name, Value = t.Value };
                        indexes.Data.Add(e);
                    }
                }
                // Save comes from the static import of ObjectXMLSerializer<DataIndex> and writes
                // to path plus .xml.
                Save(indexes, path + ".xml");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {
                // The list is cleared and released only when it holds entries; an empty list is
                // left as it is.
                if (indexes.Data != null && indexes.Data.Count > 0)
                {
                    indexes.Data.Clear();
                    indexes.Data = null;
                    indexes = null;
                }
            }
        }
    }
}
