/*
 * Takes documents from a scan queue and copies each one, with an XML index file, into a target
 * folder, and also provides the admin form that edits the single saved output configuration. On
 * the admin side, FillAdminUI loads the first entry of Outputs into CurrentOutput and the form,
 * the link handlers open the naming and keyword dialogs that edit CurrentOutput, and
 * SaveConfiguration writes the form back into CurrentOutput and puts it in Outputs. Closing the
 * form runs Validate, which offers to save when HasModifications finds a difference. At run time
 * start(ref documentQueue) sets IsStarting and calls SendToFentaVik for each document that is not
 * ignored. SendToFentaVik takes either the financial-management path, which uploads into
 * RootFolder, or the post-office path, which empties a staging folder, uploads there and runs a
 * batch file. Documents that fail are copied or moved into a Cancel subfolder by IgnoredDocument.
 */
namespace OBSPluginOutputFentaVik
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;

    using DRADEZA;
    using DRADEZA.Forms.FolderNaming;

    using TalraZo;

    using OPI;

    /// <summary>
    /// Class OBSPluginOutputFentaVik
    /// </summary>
    public class OBSPluginOutputFentaVik : PluginOutput
    {
        // indicate the starting of th plugin
        private bool IsStarting;

        // output element
        private BLOutput CurrentOutput;
        /// <summary>
        /// Built by Utility.GetAllIndexes from pluginListIndex and passed to
        /// Utility.GetDocFormattedName to turn a stored document naming into display text, both
        /// when loading the form and when checking for changes.
        /// </summary>
        private List<Index> _listAllIndex;
        /// <summary>
        /// Set by the keyword dialog handler when the selected index list differs from the one held
        /// before the dialog opened, read by HasModifications, and cleared after a successful save.
        /// </summary>
        private bool _hasChangeIndexesToKeyWords;

        // variable used to save an error message
        /// <summary>
        /// Variable to save an error message
        /// </summary>
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Copy of ListIndex taken in FillAdminUI and handed to the naming and keyword dialogs as
        /// the indexes the user may choose from.
        /// </summary>
        private List<Index> pluginListIndex;
        private NotifyIcon _notifyIcon = new NotifyIcon();

        /// <summary>
        /// Initializes a new instance of the <see cref="OBSPluginOutputFentaVik"/> class.
        /// </summary>
        public OBSPluginOutputFentaVik()
        {
            // Starts empty, so until a configuration is saved Validate leaves IsConfigured false
            // and GetBlOutputObject returns null.
            Outputs = new List<Output>();

            isAdministrable = false;
            isFree = false;
            IsToGED = true;
            IsConfigured = false;

            // Display name of the plugin.
            FriendlyName = "FentaVik";

            OBS_ProductEncryptionKey = "YOUR_PRODUCT_ENCRYPTION_KEY";
            OBS_ProductID = 26;
            OBS_ProductPersistenceKey = "YOUR_PRODUCT_PERSISTENCE_KEY";
            // getVersion joins these three fields with dots, which gives "5.0.0" with the values
            // set here.
            OBS_ProductMajorVersion = 5;
            OBS_ProductMinorVersion = 0;
            OBS_ProductBuildVersion = 0;
        }

        #region configuration et suppression des objets graphiques

        /// <summary>
        /// la fonction fournit une information (en général le nom, la version et l'auteur) concernant le plugin
        /// </summary>
        /// <returns> info text </returns>
        public override string getInfo()
        {
            // The info text is looked up through I18n by key, not built from the version fields.
            return I18n._("FentaVik.PluginInfo");
        }

        /// <summary>
        /// la fonction fournit le numero de version de l'exe plugin
        /// </summary>
        /// <returns> version </returns>
        public override string getVersion()
        {
            // With major 5, minor 0 and build 0 the result is "5.0.0".
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        /// <summary>
        /// la fonction fournit la date de derniere modification du plugin
        /// </summary>
        /// <returns> version </returns>
        public override string getLastModificationDate()
        {
            // No modification date is reported; callers get an empty string.
            return string.Empty;
        }

        /// <summary>
        /// la fonction fournit un XmlSerializableDictionary  d'informations specifiques du plugin
        /// </summary>
        /// <returns> dictionnry </returns>
        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            // A new empty dictionary is returned on each call.
            return new XmlSerializableDictionary<string, string>();
        }

        /// <summary>
        /// le fonction dit si le plugin est administrable
        /// </summary>
        /// <returns> true or false </returns>
        public override bool isAdministrated()
        {
            // Always returns true.
            return true;
        }

        /// <summary>
        /// la fonction appel par le configModule pour configurer le plugin si il est dite adminstrable
        /// </summary>
        /// <returns> true or false </returns>
        public override bool configure()
        {
            // Any exception while reading the assembly name is logged and reported as a failed
            // configuration.
            try
            {
                // Gets the executable file that was used to initialize the application.
                System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();

                // The assembly name.
                Name = currentAssembly.GetName().Name;

                bool result;
                result = true;
                return result;
            }
            catch (Exception ex)
            {
                // The message is logged together with the exception, and false tells the caller
                // configuration failed.
                LogFileManager.Error("configure plugin error :" + ex.Message, this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// The function is called when the program is closing , the finalize function for clearing all objects must be here.
        /// </summary>
        /// <param name="ParamCollection">Un tableau de paramètres.</param>
        public override void finalizePlugin(params object[] ParamCollection)
        {
            // Nothing is released here.
            return;
        }

        /// <summary>
        /// the fonction fills the UI of the plugin
        /// </summary>
        public override void FillAdminUI()
        {
            // The form is created only once per instance, because createAdminUI also subscribes
            // the event handlers and a second call would build a new form.
            if (AdminUI ==null)
            {
                createAdminUI();
            }
            // Because && binds tighter than ||, gesChek is true either in demo mode with FentaVik
            // visible, or when the licence enables the financial-management sub-feature.
            bool gesChek = LicenceManager.isProductDemo && LicenceManager.OBS_IsFentaVikVisible || LicenceManager.Licences[Name].IsFeatureEnabledEx((int)EnumFeature.FentaVik_Active, (int)EnumSubFeature.FentaVik_Active_GestionFinanciere);
            // Same rule as gesChek, but for the post-office sub-feature.
            bool postChek = LicenceManager.isProductDemo && LicenceManager.OBS_IsFentaVikVisible || LicenceManager.Licences[Name].IsFeatureEnabledEx((int)EnumFeature.FentaVik_Active, (int)EnumSubFeature.FentaVik_Active_PostOffice);
            // Four cases: both allowed enables both panels; neither allowed enables panel 3 and
            // disables panel 4; only post office allowed disables panel 3 and sets
            // GestionFinanciere on the form; only financial management allowed disables panel 4,
            // sets PostOffice and keeps panel 3 enabled.
            if (gesChek && postChek)
            {
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel3.Enabled = true;
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel4.Enabled = true;
            }
            else if (!gesChek && !postChek)
            {
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel3.Enabled = true;
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel4.Enabled = false;
            }
            else if (!gesChek)
            {
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel3.Enabled = false;
                ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere = true;
            }
            else if (!postChek)
            {
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel4.Enabled = false;
                ((frmOBSPluginFentaVik)AdminUI).PostOffice = true;
                ((frmOBSPluginFentaVik)AdminUI).TableLayoutPanel3.Enabled = true;
            }
            // Any exception in this block, such as bool.Parse meeting text other than "True" or
            // "False", sends control to the catch, which resets the form to defaults: PDF output,
            // empty folder and naming fields, post office on, financial management off, and the
            // default mail subject.
            try
            {
                // The static change flags of both naming forms are cleared so that the change
                // checks made when the form closes only count edits from this session.
                frmDocumentNaming.HasChanges = false;
                frmFolderNaming.HasChanges = false;
                ((frmOBSPluginFentaVik)AdminUI).ObsPluginOutputFentaVik = this;
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.IsScan4U = LicenceManager.OBS_IsScan4U;
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.InputType = this.InputType;
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.FillCbxOutputItems(LicenceManager.GetConversionTypes(((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.InputType));
                // A fresh list is built from ListIndex on each call, so the dialogs opened later
                // use the indexes known at the time the form was filled.
                pluginListIndex = new List<Index>();
                pluginListIndex.AddRange(ListIndex);
                // When Outputs is null the form keeps whatever it already shows.
                if (Outputs != null)
                {
                    if (Outputs.Count > 0)
                    {
                        // Only the first output is ever loaded; if it is not a BLOutput the cast
                        // gives null and the else branch starts from an empty BLOutput.
                        CurrentOutput = Outputs[0] as BLOutput;
                        if (CurrentOutput != null)
                        {
                            ((frmOBSPluginFentaVik)AdminUI).TextBoxFolderClassement.Text = CurrentOutput.RootFolder;
                            ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputType = CurrentOutput.DocFormat;
                            // The PDF/A subtype is loaded only when the stored format is PDFA,
                            // matching SaveConfiguration, which stores it only for that format.
                            if (CurrentOutput.DocFormat == enOutputFileFormat.PDFA.ToString())
                            {
                                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputPDFAType = CurrentOutput.DocPDFAType;
                            }

                            ((frmOBSPluginFentaVik)AdminUI).Output = CurrentOutput.DocFormat;
                            ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.DocQuality = CurrentOutput.DocQuality;
                            ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.DocType = CurrentOutput.DocType;
                            ((frmOBSPluginFentaVik)AdminUI).TextConfigXML = CurrentOutput.TextConfigXML;
                            ((frmOBSPluginFentaVik)AdminUI).TextConfigBAT = CurrentOutput.TextConfigBAT;
                            ((frmOBSPluginFentaVik)AdminUI).ObjectCourrier = !string.IsNullOrEmpty(CurrentOutput.TextConfigObjectCourrier)
                                                                                       ? CurrentOutput.TextConfigObjectCourrier
                                                                                       : "BL Scan courrier";
                            ((frmOBSPluginFentaVik)AdminUI).PostOffice = !string.IsNullOrEmpty(CurrentOutput.PostOffice) && bool.Parse(CurrentOutput.PostOffice);
                            ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere = !string.IsNullOrEmpty(CurrentOutput.GestionFinanciere)
                                                                                          && bool.Parse(CurrentOutput.GestionFinanciere);
                            // The full index list must be built before GetDocFormattedName, which
                            // uses it to render the stored document naming.
                            _listAllIndex = Utility.GetAllIndexes(pluginListIndex);
                            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming = Utility.GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex);

                            // load folder naming
                            WindowsOutput windowsOutput = new WindowsOutput();
                            // Both namings are wrapped in new Naming objects and passed by ref to
                            // frmFolderNaming only to obtain its NameText for display; the dialog
                            // is not shown here.
                            windowsOutput.DocumentNaming = new Naming(CurrentOutput.DocumentNaming);
                            windowsOutput.FolderNaming = new Naming(CurrentOutput.FolderNaming);
                            frmFolderNaming frmFolderNaming = new frmFolderNaming(ref windowsOutput, pluginListIndex, new List<Index>());
                            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.FolderNaming = frmFolderNaming.NameText;
                            // The namings are read back from windowsOutput, since the form
                            // receives it by ref, and CurrentOutput gets new Naming objects built
                            // from them.
                            CurrentOutput.DocumentNaming = new Naming(windowsOutput.DocumentNaming);
                            CurrentOutput.FolderNaming = new Naming(windowsOutput.FolderNaming);
                            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming = true;
                            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming = true;
                            ((frmOBSPluginFentaVik)AdminUI).CheckBoxPdfKeyWord.Checked = bool.Parse(CurrentOutput.AddIndexesToKeywords);
                        }
                        else
                        {
                            // The first output was not a BLOutput, so an empty one takes its place
                            // in CurrentOutput and the form shows defaults.
                            CurrentOutput = new BLOutput();
                            _listAllIndex = Utility.GetAllIndexes(pluginListIndex);
                            InitUi();
                        }
                    }
                    else
                    {
                        // With no saved output, the new output takes the input type as its
                        // document format.
                        CurrentOutput = new BLOutput { DocFormat = InputType };
                        // The comparison ignores case: for "pdf" the document type is set to
                        // Default, while for "tif" or "TIF" it is left unset.
                        if (!string.IsNullOrEmpty(InputType) && !InputType.ToUpper().Equals("TIF"))
                        {
                            CurrentOutput.DocType = DocType.Default.ToString();
                        }

                        // InitUi reads CurrentOutput, so it must run after CurrentOutput is
                        // assigned.
                        InitUi();
                    }
                }
            }
            catch
            {
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.InputType = this.InputType;
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.FillCbxOutputItems(LicenceManager.GetConversionTypes(((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.InputType));
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputType = enOutputFileFormat.PDF.ToString();
                ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.FillCbxDocType(enOutputFileFormat.PDF.ToString());
                ((frmOBSPluginFentaVik)AdminUI).TextBoxFolderClassement.Text = string.Empty;
                ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming = string.Empty;
                ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.FolderNaming = string.Empty;
                ((frmOBSPluginFentaVik)AdminUI).PostOffice = true;
                ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere = false;
                ((frmOBSPluginFentaVik)AdminUI).TextConfigXML = string.Empty;
                ((frmOBSPluginFentaVik)AdminUI).TextConfigBAT = string.Empty;
                ((frmOBSPluginFentaVik)AdminUI).ObjectCourrier = "BL Scan courrier";
                ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming = true;
                ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming = true;
                ((frmOBSPluginFentaVik)AdminUI).CheckBoxPdfKeyWord.Checked = false;
            }
        }

        /// <summary>
        /// Writes defaults to the form for an output that has not been configured yet; both naming
        /// flags are turned off, so the change checks compare the raw naming values rather than
        /// formatted text.
        /// </summary>
        private void InitUi()
        {
            ((frmOBSPluginFentaVik)AdminUI).TextBoxFolderClassement.Text = CurrentOutput.RootFolder;
            ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputType = CurrentOutput.DocFormat;
            ((frmOBSPluginFentaVik)AdminUI).Output = CurrentOutput.DocFormat;
            ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.InputType = InputType;
            ((frmOBSPluginFentaVik)AdminUI).PostOffice = true;
            ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere = false;
            ((frmOBSPluginFentaVik)AdminUI).TextConfigXML = string.Empty;
            ((frmOBSPluginFentaVik)AdminUI).TextConfigBAT = string.Empty;
            ((frmOBSPluginFentaVik)AdminUI).ObjectCourrier = "BL Scan courrier";
            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming = string.Empty;
            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.FolderNaming = string.Empty;
            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming = false;
            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming = false;
            ((frmOBSPluginFentaVik)AdminUI).CheckBoxPdfKeyWord.Checked = false;
        }

        /// <summary>
        /// Creates the information ui.
        /// </summary>
        public override void createInfoUI()
        {
            // This plugin has no info form.
            return;
        }

        /// <summary>
        /// Creates the admin ui.
        /// </summary>
        public override void createAdminUI()
        {
            // Each call builds a new form and subscribes the validate button, the two naming
            // links, the keyword link and the Closing event, which runs Validate.
            AdminUI = new frmOBSPluginFentaVik();
            ((frmOBSPluginFentaVik)AdminUI).btnValider.Click += this.btnValider_Click;
            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.linkLabelDocNaming.Click += this.linkLabelDocNaming_LinkClicked;
            ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.linkLabelFolderNaming.Click += this.linkLabelFolderNaming_LinkClicked;
            ((frmOBSPluginFentaVik)AdminUI).LinkLabelPdfKeyWord.Click += this.linkLabelPdfKeyWord_LinkClicked;
            ((frmOBSPluginFentaVik)AdminUI).Closing += OBSPluginOutputFentaVik_Closing;
        }
        #endregion

        /// <summary>
        /// Validate may set e.Cancel to keep the form open; any exception it throws is logged here
        /// and the form closes.
        /// </summary>
        void OBSPluginOutputFentaVik_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Validate(e);

            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la fermeture de la fenêtre", GetType(), ex);
            }
        }

        /// <summary>
        /// function to check if modification has occurred at the configuration level.
        /// </summary>
        /// <returns></returns>
        private bool HasModifications()
        {
            // With no CurrentOutput there is nothing to compare, so no change is reported.
            if (CurrentOutput != null)
            {
                // Each test is a "stored value is not null and differs from the form" pair, since
                // && binds tighter than ||; null stored fields are skipped, so a new BLOutput only
                // counts fields already set. For example, a stored RootFolder "D:\Out" against a
                // text box holding "D:\Out2" reports a change. The PDF/A subtype is compared only
                // when the stored format is PDFA, and the two naming checks are only made when the
                // matching stored naming is not null.
                if (CurrentOutput.RootFolder != null && CurrentOutput.RootFolder != ((frmOBSPluginFentaVik)AdminUI).TextBoxFolderClassement.Text
                    || (CurrentOutput.PostOffice != null && bool.Parse(CurrentOutput.PostOffice)
                        != ((frmOBSPluginFentaVik)AdminUI).PostOffice)
                   || (CurrentOutput.GestionFinanciere != null && bool.Parse(CurrentOutput.GestionFinanciere)
                       != ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere)
                   || (CurrentOutput.TextConfigXML != null && CurrentOutput.TextConfigXML != ((frmOBSPluginFentaVik)AdminUI).TextConfigXML)
                   || (CurrentOutput.TextConfigBAT != null && CurrentOutput.TextConfigBAT != ((frmOBSPluginFentaVik)AdminUI).TextConfigBAT)
                   || (CurrentOutput.TextConfigObjectCourrier != null
                       && CurrentOutput.TextConfigObjectCourrier != ((frmOBSPluginFentaVik)AdminUI).ObjectCourrier) || CurrentOutput.FolderNaming != null
                   && HasFolderNamingModification() || CurrentOutput.DocumentNaming != null && HasDocNamingModification()
                   || _hasChangeIndexesToKeyWords

                   || (CurrentOutput.DocFormat != null && !CurrentOutput.DocFormat.Equals(((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputType))
                   || (CurrentOutput.DocFormat == enOutputFileFormat.PDFA.ToString()
                       && !CurrentOutput.DocPDFAType.Equals(((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputPDFAType))
                   || (CurrentOutput.DocType != null && !CurrentOutput.DocType.Equals(((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.DocType))
                   || (CurrentOutput.DocQuality != null && !CurrentOutput.DocQuality.Equals(((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.DocQuality)))
                {
                    // A single differing field is enough to trigger the save prompt in Validate.
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns whether the folder naming shown in the form differs from the stored one; when
        /// the naming flag is set it also reports a change whenever the static
        /// frmFolderNaming.HasChanges flag is set.
        /// </summary>
        private bool HasFolderNamingModification()
        {
            try
            {
                if (((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming)
                {
                    return frmFolderNaming.HasChanges || !Utility.GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex).Equals(((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming);
                }
                else
                {
                    // Without the naming flag, the raw stored Value is compared with the text in
                    // the control.
                    return !CurrentOutput.FolderNaming.Value.Equals(((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.FolderNaming);
                }
            }
            catch (Exception)
            {
                // Any exception, such as a null Value, is read as "no change".
                return false;
            }
        }

        /// <summary>
        /// Same pattern as HasFolderNamingModification, for the document naming and the static
        /// frmDocumentNaming.HasChanges flag.
        /// </summary>
        private bool HasDocNamingModification()
        {
            try
            {
                if (((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming)
                {
                    return frmDocumentNaming.HasChanges || !Utility.GetDocFormattedName(CurrentOutput.DocumentNaming, _listAllIndex).Equals(((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming);
                }
                else
                {
                    // Without the naming flag, the raw stored Value is compared with the document
                    // naming text.
                    return !CurrentOutput.DocumentNaming.Value.Equals(((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming);
                }
            }
            catch (Exception)
            {
                // Any exception is read as "no change", so the user is not prompted for this
                // field.
                return false;
            }
        }

        /// <summary>
        /// Validations the specified <see cref="CancelEventArgs" /> instance containing the event data.
        /// </summary>
        /// <param name="e">The <see cref="CancelEventArgs" /> instance containing the event data.</param>
        public void Validate(System.ComponentModel.CancelEventArgs e)
        {
            //default value
            IsConfigured = false;
            // IsConfigured has already been set to false, so if anything below throws, the plugin
            // stays unconfigured and the error is only logged.
            try
            {
                // The prompt appears only when something changed and an input type is known;
                // otherwise the form closes without asking.
                if (HasModifications() && !string.IsNullOrEmpty(InputType))
                {
                    // Yes saves, No drops the edits and lets the form close, and Cancel keeps the
                    // form open.
                    var messageResult = MessageBox.Show(
                        I18n._("SolleLor.Message.SaveModification"), I18n._("Confirmation"), MessageBoxButtons.YesNoCancel);
                    if (messageResult == DialogResult.Yes)
                    {
                        // A failed save cancels the close so the user can correct the fields shown
                        // in the error message.
                        if (!SaveConfiguration())
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (messageResult == DialogResult.Cancel)
                    {
                        //Remove the focus  from the admin windows to keep it open 
                        e.Cancel = true;
                        // Returning here skips the IsConfigured update; it stays false until a
                        // later close succeeds.
                        return;
                    }
                }

                // IsConfigured follows the first output's IsConfiguredModel, which
                // SaveConfiguration sets to true; if that output is not a BLOutput it stays false.
                if (Outputs.Count == 0)
                {
                    IsConfigured = false;
                }
                else
                {
                    var blOutput = Outputs[0] as BLOutput;

                    if (blOutput != null)
                    {
                        IsConfigured = blOutput.IsConfiguredModel;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the form's close is not cancelled.
                LogFileManager.Error("Validate method", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the linkLabelPdfKeyWord control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs" /> instance containing the event data.</param>
        private void linkLabelPdfKeyWord_LinkClicked(object sender, EventArgs e)
        {
            // The keyword dialog opens only when the check box is both enabled and ticked.
            if (((frmOBSPluginFentaVik)AdminUI).CheckBoxPdfKeyWord.Enabled && ((frmOBSPluginFentaVik)AdminUI).CheckBoxPdfKeyWord.Checked)
            {
                // For an output that is already configured, GetCurrentOutput may swap in a fresh
                // BLOutput when the saved one has a model id.
                if (CurrentOutput.IsConfiguredModel)
                {
                    GetCurrentOutput();
                }

                // The dialog starts from the current selection and offers the plugin's index list.
                DRADEZA.Forms.frmIndexesToKeywords indexesToKeywords = new DRADEZA.Forms.frmIndexesToKeywords(CurrentOutput.SelectedIndexes, pluginListIndex);
                indexesToKeywords.ShowDialog();
                // The flag compares the selection before the dialog with the one after it, using
                // Utility.CompareOrderedLists, so order matters.
                _hasChangeIndexesToKeyWords = !Utility.CompareOrderedLists(CurrentOutput.SelectedIndexes, indexesToKeywords.SelectedIndexes);
                // The old list is emptied and then replaced by the dialog's list, which becomes
                // the selection SaveConfiguration stores.
                CurrentOutput.SelectedIndexes.Clear();
                CurrentOutput.SelectedIndexes = indexesToKeywords.SelectedIndexes;
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the linkLabelFolderNaming control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs" /> instance containing the event data.</param>
        private void linkLabelFolderNaming_LinkClicked(object sender, EventArgs e)
        {
            // The folder naming dialog opens only when folder naming is switched on in the form.
            if (((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming)
            {
                // The static IsConfigured flag of frmFolderNaming decides whether the output is
                // refreshed through GetCurrentOutput before editing.
                if (!DRADEZA.Forms.FolderNaming.frmFolderNaming.IsConfigured && CurrentOutput.IsConfiguredModel)
                {
                    GetCurrentOutput();
                }

                // The index list is rebuilt so later formatting and change checks use the same
                // indexes the dialog showed.
                _listAllIndex = Utility.GetAllIndexes(pluginListIndex);
                // The dialog edits a WindowsOutput passed by ref; both namings are wrapped in new
                // Naming objects going in and coming out, so CurrentOutput receives the edits made
                // in the dialog.
                WindowsOutput windowsOutput = new WindowsOutput();
                windowsOutput.DocumentNaming = new Naming(CurrentOutput.DocumentNaming);
                windowsOutput.FolderNaming = new Naming(CurrentOutput.FolderNaming);
                frmFolderNaming frmFolderNaming = new frmFolderNaming(ref windowsOutput, pluginListIndex, new List<Index>());
                frmFolderNaming.ShowDialog();
                CurrentOutput.DocumentNaming = new Naming(windowsOutput.DocumentNaming);
                CurrentOutput.FolderNaming = new Naming(windowsOutput.FolderNaming);
                ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.FolderNaming = frmFolderNaming.NameText;
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the linkLabelDocNaming control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs" /> instance containing the event data.</param>
        private void linkLabelDocNaming_LinkClicked(object sender, EventArgs e)
        {
            // Same flow as the folder naming handler, using frmDocumentNaming and the document
            // naming text.
            if (((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming)
            {
                // The static IsConfigured flag of frmDocumentNaming decides whether
                // GetCurrentOutput runs first.
                if (!DRADEZA.frmDocumentNaming.IsConfigured && CurrentOutput.IsConfiguredModel)
                {
                    GetCurrentOutput();
                }

                _listAllIndex = Utility.GetAllIndexes(pluginListIndex);
                WindowsOutput windowsOutput = new WindowsOutput();
                windowsOutput.DocumentNaming = new Naming(CurrentOutput.DocumentNaming);
                windowsOutput.FolderNaming = new Naming(CurrentOutput.FolderNaming);
                // Both namings travel through the dialog by ref so edits to either come back into
                // CurrentOutput.
                frmDocumentNaming frmDocumentNaming = new frmDocumentNaming(ref windowsOutput, pluginListIndex, new List<Index>());
                frmDocumentNaming.ShowDialog();
                CurrentOutput.DocumentNaming = new Naming(windowsOutput.DocumentNaming);
                CurrentOutput.FolderNaming = new Naming(windowsOutput.FolderNaming);
                ((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming = frmDocumentNaming.NameText;
            }
        }

        /// <summary>
        /// Acts only when Outputs holds exactly one entry; if that output carries a non-empty
        /// IdModel, Outputs is cleared and editing continues on a new, empty BLOutput that
        /// SaveConfiguration will add back.
        /// </summary>
        private void GetCurrentOutput()
        {
            if (Outputs.Count == 1)
            {
                CurrentOutput = Outputs[0] as BLOutput;

                if (!string.IsNullOrEmpty(CurrentOutput.IdModel))
                {
                    Outputs.Clear();
                    CurrentOutput = new BLOutput();
                }
            }
        }

        /// <summary>
        /// saves the plugin configuration and close the UI
        /// </summary>
        private bool SaveConfiguration()
        {
            // Any exception is logged, shown as a save error, and reported as false, which keeps
            // the form open when called from Validate.
            try
            {
                // Both input and output types must be non-blank; otherwise the generic "fill all
                // parameters" message below is shown.
                if (((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.InputType.Trim() != string.Empty
                    && ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputType.Trim() != string.Empty)
                {
                    // Because && binds tighter than ||, the save goes ahead when financial
                    // management is chosen with a valid folder path, or when the post-office radio
                    // button is checked with a valid XML, batch and subject configuration.
                    // Example: financial management chosen with an invalid path and the radio
                    // unchecked fails both sides and goes to the error messages.
                    if (Utility.IsValidPath(((frmOBSPluginFentaVik)AdminUI).TextBoxFolderClassement.Text.Trim()) && ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere || Utility.IsValidPostOfficeConfig(((frmOBSPluginFentaVik)AdminUI).TextConfigXML, ((frmOBSPluginFentaVik)AdminUI).TextConfigBAT, ((frmOBSPluginFentaVik)AdminUI).ObjectCourrier) && ((frmOBSPluginFentaVik)AdminUI).RadioButtonPostOffice.Checked)
                    {
                        if (CurrentOutput == null)
                        {
                            CurrentOutput = new BLOutput();
                        }

                        // From here the form values are copied into CurrentOutput; booleans are
                        // stored as "True"/"False" strings through bool.ToString, which is the
                        // form bool.Parse reads back elsewhere.
                        CurrentOutput.TextConfigXML = ((frmOBSPluginFentaVik)AdminUI).TextConfigXML.ToString();
                        CurrentOutput.TextConfigBAT = ((frmOBSPluginFentaVik)AdminUI).TextConfigBAT.ToString();
                        CurrentOutput.TextConfigObjectCourrier = ((frmOBSPluginFentaVik)AdminUI).ObjectCourrier.ToString();
                        CurrentOutput.RootFolder = ((frmOBSPluginFentaVik)AdminUI).TextBoxFolderClassement.Text;
                        CurrentOutput.DocFormat = ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputType;
                        // The PDF/A subtype is kept only for the "PDFA" format and set to null for
                        // every other format.
                        CurrentOutput.DocPDFAType = CurrentOutput.DocFormat == "PDFA" ? ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.OutputPDFAType : null;
                        CurrentOutput.DocQuality = ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.DocQuality;
                        CurrentOutput.DocType = ((frmOBSPluginFentaVik)AdminUI).UctOutputConfig.DocType;
                        CurrentOutput.PostOffice = ((frmOBSPluginFentaVik)AdminUI).PostOffice.ToString();
                        CurrentOutput.GestionFinanciere = ((frmOBSPluginFentaVik)AdminUI).GestionFinanciere.ToString();
                        CurrentOutput.AddIndexesToKeywords = ((frmOBSPluginFentaVik)AdminUI).CheckBoxPdfKeyWord.Checked.ToString();
                        // OCRActivated mirrors PostOffice: "True" only in post-office mode.
                        // CreateXMLIndexFile uses it to choose between the mail ("Courriers") and
                        // invoice ("Factures") layouts.
                        CurrentOutput.OCRActivated = bool.FalseString;
                        if (CurrentOutput.PostOffice.ToLower() == bool.TrueString.ToLower())
                        {
                            CurrentOutput.OCRActivated = bool.TrueString;
                        }

                        // When keywords are turned off the stored index selection is emptied so no
                        // indexes are kept for it.
                        if (!bool.Parse(CurrentOutput.AddIndexesToKeywords))
                        {
                            CurrentOutput.SelectedIndexes =new List<string>();
                        }

                        // The condition reduces to "document naming off, or on with empty text",
                        // and either case stores an empty Naming.
                        if (!((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming
                            || (((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasDocNaming
                                && string.IsNullOrEmpty(((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.DocNaming)))
                        {
                            CurrentOutput.DocumentNaming = new Naming();
                        }

                        // Same rule for folder naming: off, or on with empty text, stores an empty
                        // Naming.
                        if (!((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming
                            || (((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.HasFolderNaming
                                && string.IsNullOrEmpty(((frmOBSPluginFentaVik)AdminUI).UctDocFolderNaming.FolderNaming)))
                        {
                            CurrentOutput.FolderNaming = new Naming();
                        }

                        // Marks the output as configured; Validate copies this into IsConfigured
                        // when the form closes.
                        CurrentOutput.IsConfiguredModel = true;
                        // Any output with the same IdModel is removed before adding, so Outputs
                        // keeps one entry per model id; when CurrentOutput is already in the list
                        // it is removed and added back.
                        var oldOutput = Outputs.FirstOrDefault(o => o.IdModel == CurrentOutput.IdModel) as BLOutput;
                        if (oldOutput != null)
                        {
                            Outputs.Remove(oldOutput);
                        }

                        Outputs.Add(CurrentOutput);

                        // The success message is shown before the change flags below are reset.
                        MessageBox.Show(
                            I18n._("OBSPluginOutputWindowsFolder.Msg.SaveConfiguration"), I18n._("frmMain.msg.Information"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The keyword change has been saved, so it no longer counts as a pending
                        // modification.
                        if (_hasChangeIndexesToKeyWords)
                        {
                            _hasChangeIndexesToKeyWords = false;
                        }

                        // reset property HasChanges in order to force us to build new Folder and Doc Naming ...
                        frmDocumentNaming.HasChanges = false;
                        // Clearing both static flags means the next change check compares only the
                        // stored namings against the form.
                        frmFolderNaming.HasChanges = false;
                        return true;
                    }
                    else
                    {
                        // Each selected mode shows its own error, so both messages can appear one
                        // after the other.
                        if (((frmOBSPluginFentaVik)AdminUI).GestionFinanciere)
                        {
                            MessageBox.Show(
                            I18n._("InputOutputFolder.msg.InvalidDirectory"),
                            I18n._("frmMain.msg.Information"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        }
                        if (((frmOBSPluginFentaVik)AdminUI).PostOffice)
                        {
                            MessageBox.Show(
                            I18n._("frmServers.msg.Fillallparameters"),
                            I18n._("frmMain.msg.Information"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        }
                        // Returning false lets Validate cancel the close.
                        return false;
                    }
                }

                // Reached when the input or output type is blank.
                MessageBox.Show(I18n._("frmServers.msg.Fillallparameters"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("SaveConfiguration method ", GetType(), ex);

                MessageBox.Show(I18n._("OBSPluginOutputWindowsFolder.Msg.ErrorSavingConfiguration"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnValider control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnValider_Click(object sender, EventArgs e)
        {
            // The result is not used; the form stays open either way.
            SaveConfiguration();
        }

        /// <summary>
        /// Creates the execution ui.
        /// </summary>
        public override void createExecutionUI()
        {
            // No execution form is built.
            return;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public override void start()
        {
            // The parameterless start does nothing; documents are processed by the overload that
            // takes the queue.
            return;
        }

        #region ==========Fonction de Start==========

        /// <summary>
        /// la fonction s'execute lorsque le plugin est appelé par le moteur
        /// </summary>
        public override void start(ref DocumentQueue documentQueue)
        {
            // Errors outside the per-document loop are logged and the end message is still
            // written.
            try
            {
                LogFileManager.Info("Debut du plugin FentaVik", this.GetType());

                // The thread cultures are set to the application culture; the "/" in the date
                // patterns of CreateXMLIndexFile is matched against the current culture's date
                // separator because ParseExact gets a null provider.
                System.Threading.Thread.CurrentThread.CurrentUICulture
                    = System.Windows.Forms.Application.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture
                    = System.Windows.Forms.Application.CurrentCulture;
                // SendToFentaVik checks this flag first, and stop clears it, so documents still in
                // the loop after stop are skipped.
                IsStarting = true;

                // Send the described document to the cell input per cell input
                Document[] docs = documentQueue.Queue.ToArray();
                // The loop runs over an array copy of the queue, so the queue itself is not
                // enumerated while documents are handled.
                for (int i = 0; i < docs.Length; i++)
                {
                    // Each document has its own try, so one failure is logged and the remaining
                    // documents are still sent.
                    try
                    {
                        // Documents already marked as ignored are skipped.
                        if (!docs[i].IsIgnored)
                        {
                            SendToFentaVik(docs[i]);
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
                LogFileManager.Error("start plugin error :" + ex.Message, this.GetType(), ex);
            }

            LogFileManager.Info("Fin du plugin FentaVik", this.GetType());
        }

        /// <summary>
        /// Sends one document along the path chosen by the stored output and the licence; on
        /// failure the document goes to the Cancel folder, and on the upload-failure paths it is
        /// also sent to MSMQ with the error text.
        /// </summary>
        private void SendToFentaVik(Document document)
        {
            // Filled by UploadDocToWinFoler with a localized error that goes to the notification,
            // the document's MSMQ message and the queue send.
            string ErrCode = "";
            // Nothing is done after stop has cleared the flag.
            if (IsStarting)
            {
                document.FillNullIndexType();
                // Only the first output is used, whatever the document.
                var BLOutput = GetBlOutputObject(document);

                // Without an output the document is set aside and the error logged.
                if (BLOutput != null)
                {
                    // The financial-management path needs GestionFinanciere equal to "true" in any
                    // letter case, plus demo mode with FentaVik visible or a licence that enables
                    // the post-office sub-feature.
                    if (BLOutput.GestionFinanciere.ToLower() == bool.TrueString.ToLower()
                        &&
                        (LicenceManager.isProductDemo && LicenceManager.OBS_IsFentaVikVisible || LicenceManager.Licences[Name].IsFeatureEnabledEx((int)EnumFeature.FentaVik_Active, (int)EnumSubFeature.FentaVik_Active_PostOffice)))
                    {
                        // Uploads into the stored RootFolder; a failure shows a notification while
                        // still started, records the error on the document, sends it to MSMQ and
                        // sets it aside.
                        if (!UploadDocToWinFoler(document, BLOutput, out ErrCode))
                        {
                            if (IsStarting)
                            {
                                Utility.DisplayNotifyIcon("- " + I18n._("OBSPluginOutputFentaVik.msg.WfDocumentNotArchived") + "\n- " + ErrCode, false);
                            }

                            document.MSQErrorMsg = ErrCode;
                            new MSMQsender().SendDocumentToMSMQ(document, "OBSPluginOutputFentaVik", document.MSQErrorMsg);
                            IgnoredDocument(document);
                        }
                        else
                        {
                            // The success notification is shown only when the upload returned
                            // true.
                            Utility.DisplayNotifyIcon(I18n._("OBSPluginOutputFentaVik.msg.GestionFinanciere"), true);
                        }
                    }
                    else if (((LicenceManager.isProductDemo && LicenceManager.OBS_IsFentaVikVisible)
                        && BLOutput.PostOffice.ToLower() == bool.TrueString.ToLower())
                        || (!LicenceManager.Licences[Name].IsFeatureEnabledEx((int)EnumFeature.FentaVik_Active, (int)EnumSubFeature.FentaVik_Active_GestionFinanciere)
                        && !LicenceManager.Licences[Name].IsFeatureEnabledEx((int)EnumFeature.FentaVik_Active, (int)EnumSubFeature.FentaVik_Active_PostOffice)
                        && BLOutput.PostOffice.ToLower() == bool.TrueString.ToLower() || LicenceManager.Licences[Name].IsFeatureEnabledEx((int)EnumFeature.FentaVik_Active, (int)EnumSubFeature.FentaVik_Active_GestionFinanciere)))
                    {
                        // This path runs when demo mode is visible and PostOffice is "true", when
                        // neither sub-feature is licensed and PostOffice is "true", or, because &&
                        // binds tighter than ||, whenever the financial-management sub-feature is
                        // licensed. If neither branch matches, the document is left as it is and
                        // nothing is logged.
                        try
                        {
                            string txtConfigXml = BLOutput.TextConfigXML;
                            string txtConfigBat = BLOutput.TextConfigBAT;
                            // TextConfigXML holds the path of an XML configuration file that must
                            // exist, or the exception at the end sets the document aside.
                            FileInfo xmlFileUri = new FileInfo(txtConfigXml);
                            if (xmlFileUri.Exists)
                            {
                                // Selects every config/sources/pilote element and projects the
                                // text of its child "config" element; the query is lazy, so each
                                // ElementAt(0) call reads and parses the file again, and ElementAt
                                // throws when no such element exists.
                                var configParameter = from conf in
                                                          XDocument.Parse(System.IO.File.ReadAllText(txtConfigXml)).Descendants("config").Descendants("sources").Descendants(
                                                              "pilote")
                                                      select new { emp = conf.Element("config").Value };
                                // The first projected value is the path of a parameter file; an
                                // empty value raises InvalidDataException, which ends in the catch
                                // below.
                                if (!string.IsNullOrEmpty((configParameter.ElementAt(0)).emp))
                                {
                                    // Only the second line of the parameter file is used, split on
                                    // '='; for a line "DIR=D:\Staging", folderPath[1] is
                                    // "D:\Staging". A file with fewer than two lines, or a line
                                    // without '=', throws and ends in the catch.
                                    var batFileParameter = System.IO.File.ReadAllLines((configParameter.ElementAt(0)).emp);
                                    var folderPath = batFileParameter[1].Split(new char[] { '=' });
                                    // The batch file must exist before anything in the staging
                                    // folder is removed.
                                    FileInfo fileBatUri = new FileInfo(txtConfigBat);
                                    if (fileBatUri.Exists)
                                    {
                                        // Every file and every subfolder, recursively, in the
                                        // staging folder is deleted before the upload, so the
                                        // folder holds only this document's output when the batch
                                        // runs.
                                        DirectoryInfo di = new DirectoryInfo(folderPath[1]);
                                        foreach (FileInfo file in di.GetFiles())
                                        {
                                            file.Delete();
                                        }

                                        foreach (DirectoryInfo dir in di.GetDirectories())
                                        {
                                            dir.Delete(true);
                                        }

                                        // RootFolder is overwritten on the object held in Outputs,
                                        // so the staging path stays in that object in memory after
                                        // this document.
                                        BLOutput.RootFolder = folderPath[1];
                                        // The upload failure handling matches the
                                        // financial-management path.
                                        if (!UploadDocToWinFoler(document, BLOutput, out ErrCode))
                                        {
                                            if (IsStarting)
                                            {
                                                Utility.DisplayNotifyIcon("- " + I18n._("OBSPluginOutputFentaVik.msg.WfDocumentNotArchived") + "\n- " + ErrCode, false);
                                            }

                                            document.MSQErrorMsg = ErrCode;
                                            new MSMQsender().SendDocumentToMSMQ(document, "OBSPluginOutputFentaVik", document.MSQErrorMsg);
                                            IgnoredDocument(document);
                                        }
                                        else
                                        {
                                            // The batch file runs through cmd.exe, via Utility,
                                            // only after the document and its XML are in the
                                            // staging folder.
                                            Utility.ExecuteProcessHiddenAndWaitForExitBat("cmd.exe", txtConfigBat);
                                            Utility.DisplayNotifyIcon(I18n._("OBSPluginOutputFentaVik.msg.ArchivedPostOffice"), true);
                                        }
                                    }
                                    else
                                    {
                                        // Thrown to reach the catch below, which sets the document
                                        // aside and logs the error.
                                        throw new FileNotFoundException("Batch file not found", txtConfigBat);
                                    }
                                }
                                else
                                {
                                    throw new InvalidDataException("Staging configuration entry is empty");
                                }
                            }
                            else
                            {
                                throw new FileNotFoundException("Mail configuration file not found", txtConfigXml);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure on this path copies the document to the Cancel folder
                            // and logs the error; nothing is sent to MSMQ here.
                            IgnoredDocument(document);
                            LogFileManager.Error("erreur Zentenia", typeof(OBSPluginOutputFentaVik), ex);
                        }
                    }
                }
                else
                {
                    IgnoredDocument(document);
                    LogFileManager.Error("Erreur Zentenia, objet output nul", typeof(OBSPluginOutputFentaVik));
                }
            }
        }

        /// <summary>
        /// Returns the first output as a BLOutput, or null when Outputs is empty or the first entry
        /// is another type; the document argument does not change the result.
        /// </summary>
        private BLOutput GetBlOutputObject(Document document)
        {
            BLOutput blOutput = null;

            try
            {
                if (Outputs.Count > 0)
                {
                    blOutput = Outputs.FirstOrDefault() as BLOutput;
                }
            }
            catch (Exception ex)
            {
                // An exception while reading Outputs is logged and null is returned, which
                // SendToFentaVik treats as a missing output.
                LogFileManager.Error("Une erreur est survenue lors de la récupération de l'objet bloutput", this.GetType(), ex);
            }

            return blOutput;
        }

        #endregion

        #region fonction METIER

        /// <summary>
        /// Copies the document and its XML index file to the destination folder
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="BLOutput"></param>
        /// <param name="ErrCode"></param>
        /// <returns></returns>
        private bool UploadDocToWinFoler(Document doc, BLOutput BLOutput, out string ErrCode)
        {
            // Returns true only when the folder, the XML file step and the copy all complete; on
            // failure ErrCode carries a localized message.
            ErrCode = string.Empty;
            string winDirDestination = string.Empty;
            try
            {

                // The target file name comes from the document naming rules through
                // Utility.RenameDocument.
                string renamedDocumentPath = Utility.RenameDocument(doc, BLOutput.DocumentNaming);
                // A blank result falls back to the original file name; Replace removes every
                // occurrence of the extension text, so "a.pdf.pdf" becomes "a".
                if (renamedDocumentPath.Trim() == string.Empty)
                {
                    renamedDocumentPath = doc.File.Name.Replace(doc.File.Extension, "");
                }

                // An empty subdirectory result means files go straight into RootFolder.
                string destinationFolderPath = Utility.BuildSubDirectory(doc, BLOutput.FolderNaming);

                // With RootFolder "D:\Out" and subdirectory "Clients\A" the destination is
                // "D:\Out\Clients\A".
                winDirDestination = !string.IsNullOrEmpty(destinationFolderPath)
                       ? BLOutput.RootFolder + "\\"
                           + destinationFolderPath : BLOutput.RootFolder;
                // If the folder cannot be created, the path is logged and an access-denied message
                // is returned without writing anything.
                if (!Utility.CreateDirectoryInfo(winDirDestination))
                {
                    LogFileManager.Error("winDirDestination : " + winDirDestination, this.GetType());
                    ErrCode = I18n._("OBSPluginOutputFentaVik.DirectoryAccessDenied");
                    return false;
                }

                string fileName = string.Empty;
                // GetValidFileName returns an XML path whose name and the matching document name
                // are both free, each carrying a numeric suffix.
                fileName = GetValidFileName(winDirDestination + "\\" + renamedDocumentPath + ".xml", winDirDestination + "\\" + renamedDocumentPath + doc.File.Extension);

                // The extension is cut at the last dot; for "D:\Out\Inv0.xml" fileName becomes
                // "D:\Out\Inv0", the base for both output files.
                fileName = fileName.Substring(0, fileName.LastIndexOf("."));

                //get renamed doc path only because of checking document existence 
                renamedDocumentPath = fileName;

                //create xml file
                CreateXMLIndexFile(fileName, doc, BLOutput);
                // The document is copied to the same base name as the index file; File.Copy
                // without overwrite throws if that file already exists.
                System.IO.File.Copy(doc.File.FullName, renamedDocumentPath + doc.File.Extension);

                // The log names the copied document, the XML name derived from fileName, the
                // workflow and the index values; CreateXMLIndexFile itself writes to fileName plus
                // "_fin.xml".
                LogFileManager.Info(
                    string.Format("OutPutFentaVik-->Document Uploaded : {0} - XML Document Uploaded : {1} - WorkFlowName : {2} - Indexes Values : {3}", new FileInfo(renamedDocumentPath + doc.File.Extension).Name, new FileInfo((fileName + ".xml")).Name, doc.WorkflowName, Utility.GetDocumentIndexeToString(doc.Indexes)), GetType());

                ErrCode = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                // The message includes the destination folder, which is still empty if the failure
                // happened before it was built.
                ErrCode = string.Format(I18n._("frmWindowsFolder.msg.AccessControl"), (winDirDestination + "\n"));

                LogFileManager.Error("Upload Document to Windows Folder", GetType(), ex);

                IsStarting = true;
            }

            // Reached only after the catch above.
            return false;
        }

        /// <summary>
        /// Appends a counter to both names until neither file exists, starting at 0, so a suffix is
        /// always added. Example: for "D:\Out\Inv.xml" and "D:\Out\Inv.pdf", Inv0 is tried first;
        /// if Inv0.xml or Inv0.pdf exists, Inv1 is tried, and so on. Returns the XML path.
        /// </summary>
        private string GetValidFileName(string xmlFile, string docFile)
        {
            string RetString = xmlFile;
            try
            {
                FileInfo xmlInfo = new FileInfo(RetString);
                FileInfo docInfo = new FileInfo(docFile);

                // Makes sure the folder path ends with a backslash before names are appended.
                string outPutPath = xmlInfo.DirectoryName.EndsWith("\\") ? xmlInfo.DirectoryName : xmlInfo.DirectoryName + "\\";
                string RenamedDocumentPath = outPutPath + Path.GetFileNameWithoutExtension(docFile) + 0 + docInfo.Extension;

                RetString = outPutPath + Path.GetFileNameWithoutExtension(RetString) + 0 + xmlInfo.Extension;

                int incr = 1;

                // The loop stops only when both the XML and the document names are free, so the
                // two files always share one suffix.
                while (System.IO.File.Exists(RetString) || System.IO.File.Exists(RenamedDocumentPath))
                {
                    RetString = outPutPath + Path.GetFileNameWithoutExtension(xmlFile) + incr + xmlInfo.Extension;

                    RenamedDocumentPath = outPutPath + Path.GetFileNameWithoutExtension(docFile) + incr + docInfo.Extension;

                    incr++;
                }

                return RetString;
            }
            catch (Exception ex)
            {
                // On an exception the path computed so far is returned, which may still be the
                // original xmlFile.
                LogFileManager.Error(string.Empty, typeof(Utility), ex);
            }

            return RetString;
        }

        /// <summary>
        /// Sets a failed document aside in a Cancel subfolder beside its source file, creating the
        /// folder when needed; errors are only logged.
        /// </summary>
        public void IgnoredDocument(Document doc)
        {
            try
            {
                // The Cancel folder sits in the same directory as the document being processed.
                DirectoryInfo cancelDirectory = new DirectoryInfo(Path.GetDirectoryName(doc.File.FullName) + "\\Cancel\\");
                if (!cancelDirectory.Exists)
                {
                    cancelDirectory.Create();
                }

                // A file ending in ".xps", in any letter case, is moved rather than copied and
                // gets a ".pdf" extension; File.Move throws if that name already exists, and the
                // error is only logged.
                if (doc.File.FullName.ToLower().EndsWith(".xps"))
                {
                    System.IO.File.Move(doc.File.FullName, cancelDirectory.FullName + doc.File.Name.Remove(doc.File.Name.Length - 4, 4) + ".pdf");
                }
                else
                {
                    // For other files, if "a.pdf" is taken in Cancel, "a0.pdf", "a1.pdf" and so on
                    // are tried until a free name is found.
                    string newFilePath = cancelDirectory.FullName + Path.GetFileNameWithoutExtension(doc.File.Name);
                    if (System.IO.File.Exists(newFilePath + doc.File.Extension))
                    {
                        int i = 0;
                        while (System.IO.File.Exists(newFilePath + i + doc.File.Extension))
                        {
                            i++;
                        }

                        newFilePath = newFilePath + i + doc.File.Extension;
                    }
                    else
                    {
                        newFilePath = newFilePath + doc.File.Extension;
                    }

                    // The source document stays in place; only a copy lands in Cancel.
                    System.IO.File.Copy(doc.File.FullName, newFilePath);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("IgnoredDocument", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Clearing the flag makes SendToFentaVik skip every document handled after this call.
        /// </summary>
        public override void stop()
        {
            IsStarting = false;
        }

        /// <summary>
        /// Writes the index file at path plus "_fin.xml": a Head with title, creation date and
        /// comment, then Body, Object, Lot, Dossier, Document and Page. Many elements are written
        /// with WriteRaw, which the writer neither checks nor escapes, so user values are passed
        /// through SecurityElement.Escape first.
        /// </summary>
        private void CreateXMLIndexFile(string path, Document doc, BLOutput BLOutput)
        {
            XmlTextWriter xmlWriter = null;
            try
            {
                // The encoding is taken from code page 28591 through Encoding.GetEncoding.
                xmlWriter = new XmlTextWriter(path + "_fin.xml", Encoding.GetEncoding(28591));
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 2;
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("Exchange");

                xmlWriter.WriteStartElement("Head");

                xmlWriter.WriteStartElement("Title");
                xmlWriter.WriteRaw("<String>FICHIER D'EXPORTATION DES DONNEES DU LOT</String>");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("Creation");
                // The creation date uses the fixed "yyyy-MM-dd" pattern, independent of the
                // culture's date order.
                xmlWriter.WriteRaw(string.Format("<date>{0}</date>", DateTime.Now.ToString("yyyy-MM-dd")));
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Comment");
                xmlWriter.WriteRaw("<String>GENERATION AUTOMATIQUE</String>");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Body");
                xmlWriter.WriteStartElement("Object");
                xmlWriter.WriteStartElement("Lot");

                // Each file describes one folder holding one document with one image, matching the
                // single document copied next to it.
                xmlWriter.WriteAttributeString("nbDossiers", "1");


                // OCRActivated equals the post-office setting as saved, so post-office mode writes
                // mail ("Courriers") entries and the other mode writes invoice ("Factures")
                // entries.
                if (bool.Parse(BLOutput.OCRActivated))
                {
                    // The batch name adds a timestamp; "hh" in the pattern is the 12-hour clock.
                    xmlWriter.WriteRaw(string.Format("\r\n<Nom><String>Courriers {0}</String></Nom>", DateTime.Now.ToString("ddMMyyyyhhmmss")));
                    // The mail subject from the configuration is escaped because it is written
                    // raw.
                    xmlWriter.WriteRaw(string.Format("\r\n<Modeleapp><String>{0}</String></Modeleapp>", SecurityElement.Escape(BLOutput.TextConfigObjectCourrier)));
                }
                else
                {
                    xmlWriter.WriteRaw(string.Format("\r\n<Nom><String>Factures {0}</String></Nom>", DateTime.Now.ToString("ddMMyyyyhhmmss")));
                    xmlWriter.WriteRaw("\r\n<Modeleapp><String>FACTURES</String></Modeleapp>");
                }

                xmlWriter.WriteRaw("\r\n<Idscanner><String>01</String></Idscanner>");
                // The scan date is the creation date of the source file, not the current date.
                xmlWriter.WriteRaw(string.Format("\r\n<Datenum><date>{0}</date></Datenum>", doc.File.CreationTime.ToString("yyyy-MM-dd")));
                // Both operator fields use the Windows account running the plugin.
                xmlWriter.WriteRaw(string.Format("\r\n<Operateurnum><String>{0}</String></Operateurnum>", System.Security.Principal.WindowsIdentity.GetCurrent().Name));
                xmlWriter.WriteRaw(string.Format("\r\n<Datevideo><date>{0}</date></Datevideo>", DateTime.Now.ToString("yyyy-MM-dd")));
                xmlWriter.WriteRaw(string.Format("\r\n<Operateurvideo><String>{0}</String></Operateurvideo>", System.Security.Principal.WindowsIdentity.GetCurrent().Name));
                xmlWriter.WriteRaw("\r\n<Nbimg><number notation=\"integer\">1</number></Nbimg>");

                xmlWriter.WriteRaw("\r\n");

                xmlWriter.WriteStartElement("Dossier");
                xmlWriter.WriteAttributeString("rang", "1");
                // The name is the file name of path plus the document extension; for path
                // "D:\Out\Inv0" and ".pdf" it is "Inv0.pdf", the name the copied document gets.
                xmlWriter.WriteAttributeString("nom", Path.GetFileName(path) + doc.File.Extension);

                if (bool.Parse(BLOutput.OCRActivated))
                {
                    xmlWriter.WriteAttributeString("modele", "COURRIER");
                }
                else
                {
                    xmlWriter.WriteAttributeString("modele", "FACTURE");
                }

                xmlWriter.WriteAttributeString("nbDocuments", "1");


                // Indexes of type SYS and OCR are left out of the normal list; OCR text is written
                // only in post-office mode, under a fixed name.
                foreach (Index index in doc.Indexes)
                {
                    if (index.Type.ToUpper() != "SYS" && index.Type.ToUpper() != "OCR")
                    {
                        if (index.Type.ToUpper().Equals(IndexType.Date.ToString().ToUpper()))
                        {
                            DateTime date = default(DateTime);
                            bool dateVerif = false;
                            try
                            {
                                // "dd/MM/yy" is tried first, then "dd/MM/yyyy"; "05/03/1999" fails
                                // the first pattern and gives "05031999". A value matching neither
                                // is written as an empty string.
                                date = DateTime.ParseExact(index.Value, "dd/MM/yy", null);
                                dateVerif = true;
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    date = DateTime.ParseExact(index.Value, "dd/MM/yyyy", null);
                                    dateVerif = true;
                                }
                                catch (Exception)
                                {
                                }
                            }

                            xmlWriter.WriteRaw(dateVerif
                                                   ? string.Format("\r\n<Index Nom=\"{0}\"><String>{1}</String></Index>", SecurityElement.Escape(index.Name), date.ToString("ddMMyyyy")) : string.Format("\r\n<Index Nom=\"{0}\"><String>{1}</String></Index>", SecurityElement.Escape(index.Name), ""));
                        }
                        else if (index.Type.ToUpper().Equals(IndexType.Numeric.ToString().ToUpper()))
                        {
                            // Decimal commas become dots, so "12,50" is written as "12.50".
                            xmlWriter.WriteRaw(string.Format("\r\n<Index Nom=\"{0}\"><String>{1}</String></Index>", SecurityElement.Escape(index.Name), SecurityElement.Escape(index.Value.Replace(',', '.'))));
                        }
                        else
                        {
                            xmlWriter.WriteRaw(string.Format("\r\n<Index Nom=\"{0}\"><String>{1}</String></Index>", SecurityElement.Escape(index.Name), SecurityElement.Escape(index.Value)));
                        }
                    }
                    else if (index.Type.ToUpper() == "OCR" && bool.Parse(BLOutput.PostOffice))
                    {
                        // OCR text goes into a CDATA section; each "]]>" inside it is split across
                        // two sections so the text cannot end the section early.
                        xmlWriter.WriteRaw(string.Format("\r\n<Index Nom=\"{0}\"><String><![CDATA[{1}]]></String></Index>", "CONTENU_COURRIER", (index.Value ?? string.Empty).Replace("]]>", "]]]]><![CDATA[>")));
                    }
                }

                if (!bool.Parse(BLOutput.OCRActivated))
                {
                    // In invoice mode a fixed TYPE_DOC index with value FACTURE is added after the
                    // document's own indexes.
                    xmlWriter.WriteRaw(string.Format("\r\n<Index Nom=\"{0}\"><String>{1}</String></Index>", "TYPE_DOC", "FACTURE"));
                }

                xmlWriter.WriteRaw("\r\n");

                xmlWriter.WriteStartElement("Document");
                xmlWriter.WriteAttributeString("rang", "1");
                xmlWriter.WriteAttributeString("nbImages", "1");

                xmlWriter.WriteRaw("\r\n");
                xmlWriter.WriteStartElement("Page");
                xmlWriter.WriteAttributeString("rang", "1");
                // The page name repeats the Dossier name, so both refer to the copied document.
                xmlWriter.WriteAttributeString("nom", Path.GetFileName(path) + doc.File.Extension);
                if (bool.Parse(BLOutput.OCRActivated))
                {
                    xmlWriter.WriteAttributeString("modele", "COURRIER");
                }
                else
                {
                    xmlWriter.WriteAttributeString("modele", "FACTURE");
                }

                xmlWriter.WriteRaw("\r\n");
                // Seven elements are still open here: Page, Document, Dossier, Lot, Object, Body
                // and Exchange, closed in that order.
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                // Flushing before Close makes sure the last buffered output reaches the file.
                xmlWriter.Flush();
                xmlWriter.Close();
            }
            catch (Exception ex)
            {
                // The writer is closed so the file handle is released; a partly written file
                // remains, and the error is only logged, so UploadDocToWinFoler still copies the
                // document and returns true.
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }

                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

        #endregion

        /// <summary>
        /// //la fonction appelle par le moteur scan au démarrage de celui ci.
        /// </summary>
        public override void afterActivation()
        {
            // Nothing happens on activation.
            return;
        }

        /// <summary>
        /// //la fonction appelle par le moteur scan à la fermeture de celui ci.
        /// </summary>
        public override void afterDesactivation()
        {
            // Nothing happens on deactivation.
            return;
        }
    }
}
