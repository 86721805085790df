/*
 * Backs a preferences panel. The constructor reads each setting from the preference store, the
 * MSMQ settings file, plugin attributes and the OCR language map into the controls the designer
 * builds, then translates the captions and applies theme colours and images. After that, each
 * control's event handler writes its change straight back to its store, so there is no separate
 * save step. Handlers guarded by IsLoaded skip the write while the controls are being filled,
 * which relies on the owner setting IsLoaded only after construction. Unguarded handlers also run
 * during loading whenever a loader changes a value. The centralised-list section swaps panel2
 * between a path picker for SQL Compact and a server connection control for SQL Server, and keeps
 * the related preferences in line with that choice.
 */
#region System
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Linq;
#endregion System

#region Dependancy
using log4net;
using OPI;
using log4net.Config;
using ABBYYEngine;
#endregion Dependancy

namespace SolleLor
{
    /// <summary>
    /// Class defining the code-end of the Preferences tab.
    /// </summary>
    public partial class uctPreference : UserControl
    {
        #region Fields
        /// <summary>
        /// Indicates whether the preferences have been loaded.
        /// </summary>
        public bool IsLoaded;

        /// <summary>
        /// Server connection editor shown in panel2 when SQL Server is chosen. Only
        /// LoadSQlServerControls assigns it, and it builds a new instance on each call.
        /// IsSqlConfigurationChanged therefore needs that method to have run first.
        /// </summary>
        private DRADEZA.Controls.UctServerConnexion _uctServerConnexion;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Construtor
        /// </summary>
        public uctPreference()
        {
            // One try wraps all the loading. Any exception here logs and skips every step after
            // it, leaving those controls at their designer defaults and their captions
            // untranslated. For example, a stored MSMQ value outside the 1 to 99 range of the spin
            // boxes throws on assignment.
            try
            {
                InitializeComponent();

                // LoadTag must come before LoadLangueOCR and Traduction. It assigns the Tag of
                // each language item, which both of them read, and it removes the items that do
                // not apply to the licence.
                LoadTag();

                //Load MSMQ setting file
                DRADEZA.MSMQConfigurationManager.LoadSettings();

                // These values come from the settings loaded just above. Assigning them saves
                // nothing, because the Leave handlers run only when focus leaves a box.
                this.numericUpDownMaxTryTime.Value = DRADEZA.MSMQConfigurationManager.oMSMQSettings.MaxTryTimes;
                this.numericUpDownPeriodicity.Value = DRADEZA.MSMQConfigurationManager.oMSMQSettings.Periodicity;

                // Loads output folder naming and Output document naming check boxes from xml configuration file
                LoadOutputFolderAndDocument();

                // While IsLoaded is still false, each loader below raises CheckedChanged or
                // ItemChecked when it changes a value. Guarded handlers ignore these events. The
                // list centralisation, edit permission, invalid font and dictionary handlers have
                // no guard, so they write the value back to the store at once.
                LoadInfoBulle();
                LoadLangueOCR();
                LoadListFolder();
                LoadEditableListe();
                LoadIsServiceMode();
                LoadActivateProcessForInvalidFont();
                LoadAddItemToFixeDepthEditableListe();
                LoadMaxDropDownItemsForIndexList();
                LoadCaracterToReplaceIllegalCaracters();
                LoadUseAbbyyDictionary();

                // Runs after the loaders, and after LoadTag in particular, because each language
                // caption is looked up by its item's Tag.
                Traduction();
                CustomUI();
            }
            catch (Exception ex)
            { OPI.LogFileManager.Error("", this.GetType(), ex); }

        }
        #endregion Constructor

        #region Properties
        public bool CentralizeLists
        {
            get 
            {
               // Returns the live checkbox state, not a fresh read of the stored preference.
               return chkListeCentralise.Checked;
            }            
        }

        public string ListsPath
        {
            get 
            {
                // LoadSQlCompactControls refills this box from listecentraliser_folder, and
                // cmdPath_Click replaces it with the UNC path of the chosen file.
                return txtPath.Text;
            }
        }
        #endregion Properties

        #region Events

        public event ReloadOutputPluginsEventHandler ReloadOutputPlugins;
        #endregion Events

        #region Event's Delegate
        public delegate void ReloadOutputPluginsEventHandler(object sender, EventArgs e);
        #endregion Event's Delegate

        #region Method

        private void LoadEditableListe()
        {
            try
            {
                // A missing or non-boolean stored value makes bool.Parse throw, and the catch
                // falls back to unchecked. Setting Checked raises CheckedChanged only when the
                // state actually changes.
                this.checkBoxEditableList.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute("IsNotListEditable"));
            }
            catch (Exception ex)
            {
                this.checkBoxEditableList.Checked = false;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }


        private void LoadAddItemToFixeDepthEditableListe()
        {
            try
            {
                // Falls back to unchecked on a missing or unparsable value, like the other boolean
                // loaders.
                this.checkBoxAddItemEditableFixedepthList.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute("AddItemToFixeDepthList"));
            }
            catch (Exception ex)
            {
                this.checkBoxAddItemEditableFixedepthList.Checked = false;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadActivateProcessForInvalidFont()
        {
            try
            {
                // A true value raises checkBoxActivateProcess_CheckedChanged, which has no
                // IsLoaded check, so the value is written back to the store during loading.
                this.checkBoxActivateProcess.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT));
            }
            catch (Exception ex)
            {
                this.checkBoxActivateProcess.Checked = false;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadMaxDropDownItemsForIndexList()
        {
            try
            {
                // decimal.Parse uses the current culture. A value that fails to parse, or that
                // lies below the box's minimum of 8, throws, and the catch shows 8 instead.
                this.numericUpDownNbItems.Value = decimal.Parse(OPI.PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.PREF_OBS_MaxDropDownItems_IndexList));
            }
            catch (Exception ex)
            {
                this.numericUpDownNbItems.Value = 8;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadCaracterToReplaceIllegalCaracters()
        {
            try
            {
                // Reads the current replacement character from DRADEZA.Utility, not from the
                // preference key that textBoxReplaceCaracter_Leave writes.
                this.textBoxReplaceCaracter.Text = DRADEZA.Utility.CaracterToReplaceIllegalChar;
            }
            catch (Exception ex)
            {
                this.textBoxReplaceCaracter.Text = string.Empty;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadUseAbbyyDictionary()
        {
            try
            {
                // A true value raises checkBoxUseAbbyyDictionary_CheckedChanged, which has no
                // IsLoaded check. That handler styles the link as active and rewrites the value to
                // the store.
                this.checkBoxUseAbbyyDictionary.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.PREF_OBS_OCR_USE_DICTIONARY));
            }
            catch (Exception ex)
            {
                this.checkBoxUseAbbyyDictionary.Checked = false;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }
        
        public bool IsSqlConfigurationChanged()
        {
            // Delegates to the server connection control. It works only after SQL Server has been
            // selected at least once; before that the field is null.
            return _uctServerConnexion.IsConfigurationChanged();
        }

        private void LoadIsServiceMode()
        {
            try
            {
                // Setting Checked here neither starts nor stops the service, because
                // chkActivationModeService_CheckedChanged acts only once IsLoaded is true.
                this.chkActivationModeService.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute("IsServiceMode"));
            }
            catch (Exception ex)
            {
                this.chkActivationModeService.Checked = false;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadListFolder()
        {
            try
            {
                
                // A true value raises chkListeCentralise_CheckedChanged, which has no IsLoaded
                // check. That handler already sets the combo and swaps panel2 from the stored DBMS
                // before the lines below run.
                this.chkListeCentralise.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute("listecentraliser"));
                this.checkBoxAllowEditLists.Enabled = this.chkListeCentralise.Checked;
                
                if (this.chkListeCentralise.Checked)
                {
                    this.cmbBoxSGBD.Enabled = true;
                    // Setting SelectedItem raises cmbBoxSGBD_SelectedIndexChanged when the
                    // selection changes, and that handler rebuilds panel2 and stores the DBMS.
                    // These literals must equal the combo items loaded from resources to match
                    // one.
                    if (OPI.PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized").Equals("SQL Server"))
                    {
                        this.cmbBoxSGBD.SelectedItem = "SQL Server";
                    }
                    else if (OPI.PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized").Equals("SQL Compact"))
                    {
                        this.cmbBoxSGBD.SelectedItem = "SQL Compact";
                        this.cmdPath.Enabled = true;
                    }
                }
                else
                {
                    // With centralisation off, the combo still shows SQL Compact but is disabled,
                    // together with the browse button. If the selection changes, its handler
                    // stores SQL Compact as the DBMS.
                    this.cmbBoxSGBD.SelectedItem = "SQL Compact";
                    this.cmbBoxSGBD.Enabled = false;
                    this.cmdPath.Enabled = false;
                }
            }
            catch (Exception ex)
            { OPI.LogFileManager.Error("", this.GetType(), ex); }
        }

        private void LoadInfoBulle()
        {
            try
            {
                // A true value is only shown here. chkActivationInfoBulles_CheckedChanged saves
                // nothing until IsLoaded is set.
                this.chkActivationInfoBulles.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute("ActivationInfoBulles"));
            }
            catch (Exception ex)
            {
                this.chkActivationInfoBulles.Checked = false;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadLangueOCR()
        {
            try
            {
                // The map is refreshed before EnabledLang is read below, so the checks reflect its
                // current contents.
                ABBYYEngine.AbbyyLanguageMap.Refresh();

                // A default is picked from the application culture only when no language is
                // enabled. For example, ApplicationLang "FR-fr" lowers to "fr-fr" and selects
                // LANG_FRE. Any culture not listed leaves AbbyyLang empty, so no item matches it.
                string lang = OPI.I18n.ApplicationLang.ToLower();
                string AbbyyLang = "";

                // Default language
                if (ABBYYEngine.AbbyyLanguageMap.EnabledLang.Count == 0)
                {
                    switch (lang)
                    {
                        case "fr-fr":
                            AbbyyLang = "LANG_FRE";
                            break;
                        case "en-gb":
                            AbbyyLang = "LANG_ENG";
                            break;
                        case "de-de":
                            AbbyyLang = "LANG_GER";
                            break;
                        case "it-it":
                            AbbyyLang = "LANG_ITA";
                            break;
                        case "es-es":
                            AbbyyLang = "LANG_SPA";
                            break;
                        case "cs-cz":
                            AbbyyLang = "LANG_CZH";
                            break;
                        case "pl-pl":
                            AbbyyLang = "LANG_POL";
                            break;
                        case "pt-pt":
                            AbbyyLang = "LANG_POR";
                            break;
                        default:
                            break;
                    }
                }

                foreach (ListViewItem item in this.lvwLangue.Items)
                {
                    // An item is checked if its tag is enabled, or if it equals the default after
                    // lowering and trimming; in the French example that is item 9. Checking raises
                    // ItemChecked, which saves nothing before IsLoaded is set, so a default stays
                    // unsaved until the user changes a language.
                    if (ABBYYEngine.AbbyyLanguageMap.EnabledLang.Contains(item.Tag.ToString()) || item.Tag.ToString().ToLower().Trim() == AbbyyLang.ToLower().Trim())
                    {
                        item.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            { OPI.LogFileManager.Error("", this.GetType(), ex); }
        }

        private void LoadOutputFolderAndDocument()
        {
            try
            {
                // If there are results rendered by Plugin outputs result

                if (DRADEZA.PluginManager.PluginsOutput.Count > 0)
                {
                    // Folder naming integration
                    if (DRADEZA.PluginAttributesManager.IsAttributeHasValue("OBSPluginOutputFolderNaming", "FOLDERISINCLUDE", "true"))
                    {
                        // These boxes are only ever set to checked here, never cleared. With no
                        // output plugins, or with attributes other than "true", they keep their
                        // designer default. IsLoaded is false at this point, so their handlers do
                        // not write back.
                        this.CbxIsIntegratedFolder.Checked = true;
                    }

                    // Document naming integration
                    if (DRADEZA.PluginAttributesManager.IsAttributeHasValue("OBSPluginOutputDocumentNaming", "DOCSISINCLUDE", "true"))
                    {
                        this.CbxIsIntegratedDocs.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Log
                OPI.LogFileManager.Error(ex.Message, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Traduction
        /// </summary>
        public void Traduction()
        {
            // Each caption is replaced by the OPI.I18n lookup for its key, overwriting the text
            // applied from resources. The method is public, so it can be run again after
            // construction.
            this.headerInformation.myTitle.Text = OPI.I18n._("uctPreference.text");
            this.headerInformation.myDescription.Text = OPI.I18n._("uctPreference.description");
            CbxIsIntegratedFolder.Text = OPI.I18n._("CbxIsIntegratedFolder.description");
            CbxIsIntegratedDocs.Text = OPI.I18n._("CbxIsIntegratedDocs.description");
            this.gbxConfig.Text = OPI.I18n._("uctPreference.gbxConfig.Description");
            this.groupBoxMSQConfig.Text = OPI.I18n._("uctPreference.gbxMSQConfig.Text");
            this.labelMaxTryTimes.Text = OPI.I18n._("uctPreference.LabelMaxtrytime.Text");
            this.labelPeriodicity.Text = OPI.I18n._("uctPreference.LabelPeriodicity.Text");
            this.chkActivationInfoBulles.Text = OPI.I18n._("uctPreference.ActivationInfoBulles.Text");
            this.chkListeCentralise.Text = OPI.I18n._("uctPreference.ListeCentralise.Text");
            this.labelSelectSGBD.Text = OPI.I18n._("uctPreference.labelSelectSGBD.Text");
            this.checkBoxAllowEditLists.Text = OPI.I18n._("uctPreference.AllowEditSharedListe.Text");
            this.gbxLangueOCR.Text = OPI.I18n._("uctPreference.gbxLangueOCR.Text");
            this.gbxListe.Text = OPI.I18n._("uctPreference.gbxListe.Text");
            this.chkActivationModeService.Text = OPI.I18n._("uctPrefernce.ActivationModeService.Text");

            for (int i = 0; i < lvwLangue.Items.Count; i++)
            {
                // Language captions are keyed by tag; for example, the item tagged LANG_GER uses
                // the key "prefrence.langue.LANG_GER". LoadTag must therefore have run first.
                lvwLangue.Items[i].Text = OPI.I18n._("prefrence.langue." + lvwLangue.Items[i].Tag);
            }

            this.checkBoxEditableList.Text = OPI.I18n._("uctPreference.checkBoxEditableList.Text");
            this.checkBoxAddItemEditableFixedepthList.Text = OPI.I18n._("uctPreference.checkBoxAddItemEditableFixedepthList.Text");
            this.checkBoxActivateProcess.Text = OPI.I18n._("uctPreference.checkBoxActivateProcess.Text");
            this.labelListNbItems.Text = OPI.I18n._("uctPreference.labelListNbItems.Text");
            this.labelChoiceReplaceIllegalChar.Text = OPI.I18n._("uctPreference.labelReplaceIllegalChar.Text");
            this.groupBoxOrcOptions.Text = OPI.I18n._("uctPreference.groupBoxOrcOptions.Text");
            this.linkConfigureAbbyyDictionary.Text = OPI.I18n._("uctPreference.linkConfigureAbbyyDictionary.Text");
        }

        private void CustomUI()
        {
            try
            {
                // The theme colour replaces the orange and teal colours the designer set on every
                // group box, including those inside the header, proxy and e-mail controls.
                this.headerInformation.myGroupBox.ForeColor = DRADEZA.OBSConst.gbxForeColor;

                gbxConfig.ForeColor = DRADEZA.OBSConst.gbxForeColor;
                gbxLangueOCR.ForeColor = DRADEZA.OBSConst.gbxForeColor;
                gbxListe.ForeColor = DRADEZA.OBSConst.gbxForeColor;
                groupBoxMSQConfig.ForeColor = DRADEZA.OBSConst.gbxForeColor;
                groupBoxOrcOptions.ForeColor = DRADEZA.OBSConst.gbxForeColor;
                this.uctProxy1.gbxProxy.ForeColor = DRADEZA.OBSConst.gbxForeColor;
                this.emailNotificationUct1.gbxMail.ForeColor = DRADEZA.OBSConst.gbxForeColor;

                // Image.FromFile reads from the path held in OBSConst. A missing file throws, and
                // the catch then skips the remaining lines, including the hover wiring and the
                // header image.
                this.emailNotificationUct1.btnVerify.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
                // Hover and leave swap between the normal and hover background images, loading the
                // file again on every event.
                this.emailNotificationUct1.btnVerify.MouseHover += new EventHandler(this.btnVerify_MouseHover);
                this.emailNotificationUct1.btnVerify.MouseLeave += new EventHandler(this.btnVerify_MouseLeave);

                this.headerInformation.myImage.Image = Image.FromFile(DRADEZA.OBSConst.lblConfigure90BackgroundImage);
            }
            catch (Exception e)
            { OPI.LogFileManager.Error("", this.GetType(), e); }
        }

        private void btnVerify_MouseLeave(object sender, EventArgs e)
        { this.emailNotificationUct1.btnVerify.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage); }

        private void btnVerify_MouseHover(object sender, EventArgs e)
        { this.emailNotificationUct1.btnVerify.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImageMouseHover); }

        #endregion Method
        #region Control's Event
        private void CbxIsIntegratedDocs_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Writes only once IsLoaded is set, so the check made by
                // LoadOutputFolderAndDocument is not saved again.
                if (IsLoaded)
                {
                    // Loaded
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // Set the flag value
                    DRADEZA.PluginAttributesManager.SetAttribute("OBSPluginOutputDocumentNaming", "DOCSISINCLUDE", CbxIsIntegratedDocs.Checked.ToString(), true);

                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                // The cursor is reset here as well, because an exception skips the reset inside
                // the try.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void CbxIsIntegratedFolder_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsLoaded)
                {
                    // Loaded
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // Set the flag value
                    DRADEZA.PluginAttributesManager.SetAttribute("OBSPluginOutputFolderNaming", "FOLDERISINCLUDE", CbxIsIntegratedFolder.Checked.ToString(), true);

                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void numericUpDownMaxTryTime_Leave(object sender, EventArgs e)
        {
            try
            {
                // The settings are reloaded from file before saving, so the other MSMQ values are
                // written back as currently stored and only the retry count changes.
                DRADEZA.MSMQConfigurationManager.LoadSettings();
                DRADEZA.MSMQConfigurationManager.oMSMQSettings.MaxTryTimes = int.Parse(numericUpDownMaxTryTime.Value.ToString());
                DRADEZA.MSMQConfigurationManager.SaveSettings();
            }
            catch (Exception ex)
            { OPI.LogFileManager.Error("", this.GetType(), ex); }
        }

        private void numericUpDownPeriodicity_Leave(object sender, EventArgs e)
        {
            try
            {
                // Same reload, change and save sequence as the retry count, applied to the
                // periodicity.
                DRADEZA.MSMQConfigurationManager.LoadSettings();
                DRADEZA.MSMQConfigurationManager.oMSMQSettings.Periodicity = int.Parse(numericUpDownPeriodicity.Value.ToString());
                DRADEZA.MSMQConfigurationManager.SaveSettings();
            }
            catch (Exception ex)
            { OPI.LogFileManager.Error("", this.GetType(), ex); }
        }

        private void chkActivationInfoBulles_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsLoaded)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // The sender is cast to CheckBox, so this handler must stay attached only to
                    // checkboxes.
                    OPI.PreferencesManager.SetAttributeValue("ActivationInfoBulles", ((CheckBox)sender).Checked.ToString());
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void chkListeCentralise_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // There is no IsLoaded check, so this also runs during loading and writes the
                // value just read back to listecentraliser.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                OPI.PreferencesManager.SetAttributeValue("listecentraliser", chkListeCentralise.Checked.ToString());
                // The chained assignment enables or disables panel2, the DBMS combo and the edit
                // permission box together.
                this.checkBoxAllowEditLists.Enabled = this.cmbBoxSGBD.Enabled = this.panel2.Enabled = this.chkListeCentralise.Checked;
                
                if (this.chkListeCentralise.Checked)
                {
                    // With centralisation on, the stored DBMS decides which editor panel2 shows.
                    // Choosing SQL Server also clears the SQL Compact folder preference.
                    if (OPI.PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized").Equals("SQL Compact"))
                    {
                        // Setting Text raises cmbBoxSGBD_SelectedIndexChanged when it changes the
                        // selection. That handler loads the same controls again and stores the
                        // DBMS.
                        this.cmbBoxSGBD.Text = "SQL Compact";
                        this.LoadSQlCompactControls();
                    }
                    else if (OPI.PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized").Equals("SQL Server"))
                    {
                        OPI.PreferencesManager.SetAttributeValue("listecentraliser_folder", string.Empty);
                        this.cmbBoxSGBD.Text = "SQL Server";
                        this.LoadSQlServerControls();
                    }
                }
                else
                {
                    this.checkBoxAllowEditLists.Enabled = false;

                    this.cmbBoxSGBD.Enabled = false;

                    
                    // panel2 holds the server control only after SQL Server was loaded; otherwise
                    // it holds the path box, which is cleared instead.
                    if (this.panel2.Controls.Contains(this._uctServerConnexion))
                    {
                        this._uctServerConnexion.ClearControls();
                    }
                    else
                    {
                        this.txtPath.Text = string.Empty;
                    }

                    // Turning centralisation off blanks the server instance, login, password,
                    // connection string and folder. It also resets to Windows authentication and
                    // forbids editing shared lists.
                    OPI.PreferencesManager.SetAttributeValue("SQL_Server_Instance", string.Empty);
                    OPI.PreferencesManager.SetAttributeValue("SQL_Server_UserLogin", string.Empty);
                    OPI.PreferencesManager.SetAttributeValue("SQL_Server_UserPwd", string.Empty);
                    OPI.PreferencesManager.SetAttributeValue("CENTRALIZED_DATABASE_CONNECTION_STRING", string.Empty);

                    OPI.PreferencesManager.SetAttributeValue("listecentraliser_folder", string.Empty);

                    OPI.PreferencesManager.SetAttributeValue("SQL_Server_UseWindowsAuthentication", "true");
                    OPI.PreferencesManager.SetAttributeValue("autoriser_edition_listecentraliser", "false");
                }
                // Syncs the edit permission box from the store; in the unchecked case this reads
                // the "false" just written. A change raises checkBoxAllowEditLists_CheckedChanged,
                // which writes the value again. A missing value makes bool.Parse throw into the
                // catch.
                this.checkBoxAllowEditLists.Checked = bool.Parse(OPI.PreferencesManager.GetValueOfAttribute("autoriser_edition_listecentraliser"));
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex) 
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void cmdPath_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the dialog leaves the path and the stored preferences unchanged.
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The chosen file path is rewritten with the host name and converted to a UNC
                    // path before it is shown and stored.
                    txtPath.Text = DRADEZA.Utility.GetUNCPath(DRADEZA.Utility.FormatPathWithHostName(openFileDialog1.FileName));

                    OPI.PreferencesManager.SetAttributeValue(
                    "listecentraliser_folder",
                    txtPath.Text);

                    // For a path P, the string becomes "Data Source=P;Persist Security
                    // Info=False;", the same form that cmbBoxSGBD_SelectedIndexChanged builds.
                    string connectionStringValue = "Data Source=" + txtPath.Text + ";Persist Security Info=False;";

                    OPI.PreferencesManager.SetAttributeValue("CENTRALIZED_DATABASE_CONNECTION_STRING", connectionStringValue);

                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadTag()
        {
            try
            {
                // The designer creates 36 language items from resources. The first 29 get fixed
                // tags here, and the last seven are settled below according to the licence.
                this.DefineCommonOcrLanguages();

                bool arabicLicense;

                // TryParse leaves arabicLicense false when the value is missing or not a boolean,
                // which selects the non-Arabic list.
                bool.TryParse(OPI.PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.PREF_OBS_ABBYY_ARABIC_LICENSE), out arabicLicense);

                if (arabicLicense)
                {
                    // Removing index 29 six times drops the items originally at 29 to 34. The
                    // former item 35 then moves to index 29 and becomes the only extra language,
                    // leaving 30 items.
                    for (int i = 1; i <= 6; i++)
                    {
                        this.lvwLangue.Items[29].Remove();
                    }

                    this.lvwLangue.Items[29].Tag = "LANG_ARAB";
                }
                else
                {
                    // Without the licence, items 29 to 34 receive the six tags below and item 35
                    // is removed, leaving 35 items.
                    this.lvwLangue.Items[29].Tag = "LANG_JAP";
                    this.lvwLangue.Items[30].Tag = "LANG_THA";
                    this.lvwLangue.Items[31].Tag = "LANG_KOR";
                    this.lvwLangue.Items[32].Tag = "LANG_VIT";
                    this.lvwLangue.Items[33].Tag = "LANG_CHI_T";
                    this.lvwLangue.Items[34].Tag = "LANG_CHI_S";

                    this.lvwLangue.Items[35].Remove();
                }
            }
            catch (Exception ex)
            {
                // Log
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void DefineCommonOcrLanguages()
        {
            try
            {
                // Tags are assigned by position, so the order of the designer's resource items
                // must match this list.
                this.lvwLangue.Items[0].Tag = "LANG_GER";
                this.lvwLangue.Items[1].Tag = "LANG_ENG";
                this.lvwLangue.Items[2].Tag = "LANG_BEL";
                this.lvwLangue.Items[3].Tag = "LANG_BUL";
                this.lvwLangue.Items[4].Tag = "LANG_CRO";
                this.lvwLangue.Items[5].Tag = "LANG_DAN";
                this.lvwLangue.Items[6].Tag = "LANG_SPA";
                this.lvwLangue.Items[7].Tag = "LANG_EST";
                this.lvwLangue.Items[8].Tag = "LANG_FIN";
                this.lvwLangue.Items[9].Tag = "LANG_FRE";
                this.lvwLangue.Items[10].Tag = "LANG_GRE";
                this.lvwLangue.Items[11].Tag = "LANG_HUN";
                this.lvwLangue.Items[12].Tag = "LANG_ICE";
                this.lvwLangue.Items[13].Tag = "LANG_ITA";
                this.lvwLangue.Items[14].Tag = "LANG_LAT";
                this.lvwLangue.Items[15].Tag = "LANG_LIT";
                this.lvwLangue.Items[16].Tag = "LANG_DUT";
                this.lvwLangue.Items[17].Tag = "LANG_NOR";
                this.lvwLangue.Items[18].Tag = "LANG_POL";
                this.lvwLangue.Items[19].Tag = "LANG_POR";
                this.lvwLangue.Items[20].Tag = "LANG_LTN";
                this.lvwLangue.Items[21].Tag = "LANG_RUS";
                this.lvwLangue.Items[22].Tag = "LANG_SRL";
                this.lvwLangue.Items[23].Tag = "LANG_SLK";
                this.lvwLangue.Items[24].Tag = "LANG_SLN";
                this.lvwLangue.Items[25].Tag = "LANG_SWE";
                this.lvwLangue.Items[26].Tag = "LANG_CZH";
                this.lvwLangue.Items[27].Tag = "LANG_TUR";
                this.lvwLangue.Items[28].Tag = "LANG_UKR";
            }
            catch (Exception ex)
            {
                // Log
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void lvwLangue_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Ignored during loading, so the checks made by LoadLangueOCR are not saved.
                if (IsLoaded)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    string value = string.Empty;
                    // ItemChecked fires once per changed item, and each time the whole value is
                    // rebuilt from every checked item in display order. With LANG_GER and LANG_FRE
                    // checked, the value is "LANG_GER;LANG_FRE;"; with none checked, it is empty.
                    foreach (ListViewItem item in this.lvwLangue.Items)
                    {
                        if (item != null)
                        {
                            if (item.Checked)
                            {
                                value = value + item.Tag + ';';
                            }
                        }
                    }
                    // After storing, the language map is refreshed so that EnabledLang reflects
                    // the new selection.
                    OPI.PreferencesManager.SetAttributeValue("langueocr", value);

                    //Reload Enabled Languages
                    ABBYYEngine.AbbyyLanguageMap.Refresh();

                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void chkActivationModeService_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsLoaded)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // The preference is saved before the service is touched. The service is
                    // started only when the box is checked and the service is installed; every
                    // other case calls CanStopService.
                    OPI.PreferencesManager.SetAttributeValue("IsServiceMode", ((CheckBox)sender).Checked.ToString());
                    if (((CheckBox)sender).Checked && OPI.Utils.IsServiceInstalled(DRADEZA.OBSConst.OBS_SESSION_SERVICE))
                    {
                        OPI.Utils.CanStartService(DRADEZA.OBSConst.OBS_SESSION_SERVICE);
                    }
                    else
                    {
                        OPI.Utils.CanStopService(DRADEZA.OBSConst.OBS_SESSION_SERVICE);
                    }
                    // Program.BServiceMode is recomputed through ManagerFrmMain.IsServiceMode
                    // after the change.
                    Program.BServiceMode = ManagerFrmMain.IsServiceMode();

                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void checkBoxEditableList_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs even during loading. The add-item option is enabled only while lists are
                // editable. Unchecking this box also unchecks the add-item box, whose own handler
                // saves false once IsLoaded is set.
                this.checkBoxAddItemEditableFixedepthList.Enabled = this.checkBoxEditableList.Checked;

                if (!this.checkBoxAddItemEditableFixedepthList.Enabled)
                {
                    this.checkBoxAddItemEditableFixedepthList.Checked = false;
                }

                if (IsLoaded)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    OPI.PreferencesManager.SetAttributeValue("IsNotListEditable", ((CheckBox)sender).Checked.ToString());
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void checkBoxAllowEditLists_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // There is no IsLoaded check. The value is written first and then forced to
                // "false" when centralisation is off, so the stored permission can be true only
                // with centralised lists.
                OPI.PreferencesManager.SetAttributeValue("autoriser_edition_listecentraliser", ((CheckBox)sender).Checked.ToString());
                if (!this.chkListeCentralise.Checked)
                {
                    OPI.PreferencesManager.SetAttributeValue("autoriser_edition_listecentraliser", "false");
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// There is no try block, so an exception here reaches whoever changed the selection, such
        /// as the catch in LoadListFolder or in chkListeCentralise_CheckedChanged.
        /// </summary>
        private void cmbBoxSGBD_SelectedIndexChanged(object sender, EventArgs e)
        {
            string connectionStringValue = string.Empty;

            // Choosing a DBMS different from the stored one blanks the connection string before
            // the new editor is loaded.
            if (cmbBoxSGBD.Text != OPI.PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized"))
            {
                OPI.PreferencesManager.SetAttributeValue("CENTRALIZED_DATABASE_CONNECTION_STRING", connectionStringValue);
            }

            // Selecting SQL Compact shows the path controls and, if a path is already known,
            // rebuilds the connection string from it. Selecting SQL Server shows a new server
            // control and leaves the connection string as it is.
            switch (cmbBoxSGBD.Text)
            {
                case "SQL Compact":

                    this.LoadSQlCompactControls();

                    if (!string.IsNullOrEmpty(txtPath.Text))
                    {
                        connectionStringValue = "Data Source=" + this.txtPath.Text + ";Persist Security Info=False;";
                        OPI.PreferencesManager.SetAttributeValue("CENTRALIZED_DATABASE_CONNECTION_STRING", connectionStringValue);
                    }


                    OPI.PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact");
                    break;

                case "SQL Server":

                    this.LoadSQlServerControls();

                    OPI.PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Server");
                    break;
            }

        }

        private void LoadSQlServerControls()
        {
            // Clear only detaches txtPath and cmdPath; the fields keep them, so
            // LoadSQlCompactControls can add them back. Each call builds a new server control and
            // replaces the field.
            this.panel2.Controls.Clear();
            _uctServerConnexion = new DRADEZA.Controls.UctServerConnexion();
            this.panel2.Controls.Add(_uctServerConnexion);
        }

        private void LoadSQlCompactControls()
        {
            this.panel2.Controls.Clear();
            this.panel2.Controls.Add(this.txtPath);
            this.panel2.Controls.Add(this.cmdPath);

            // The browse button is enabled only while centralisation is on. The path is refilled
            // from the stored folder, which is empty after switching to SQL Server or after
            // turning centralisation off.
            this.cmdPath.Enabled = this.chkListeCentralise.Checked;

            this.txtPath.Text = OPI.PreferencesManager.GetValueOfAttribute("listecentraliser_folder");
        }

        private void checkBoxActivateProcess_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Saved on every change, including the one raised by
                // LoadActivateProcessForInvalidFont.
                OPI.PreferencesManager.SetAttributeValue(DRADEZA.OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT, ((CheckBox)sender).Checked.ToString());
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void checkBoxAddItemEditableFixedepthList_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsLoaded)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    OPI.PreferencesManager.SetAttributeValue("AddItemToFixeDepthList", ((CheckBox)sender).Checked.ToString());
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void numericUpDownNbItems_Leave(object sender, EventArgs e)
        {
            try
            {
                // The cast drops any fraction, and the value is stored as an integer string such
                // as "8".
                int value = (int)this.numericUpDownNbItems.Value;

                OPI.PreferencesManager.SetAttributeValue(DRADEZA.OBSConst.PREF_OBS_MaxDropDownItems_IndexList, value.ToString());
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Blocks typing of the characters " / \ : * ? &lt; &gt; |. Setting Handled stops the
        /// character from reaching the box; other keys, such as Backspace, pass through.
        /// </summary>
        private void textBoxReplaceCaracter_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Regex used to block special characters.
                if (System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), @"[""/\\:*?<>|]"))
                {
                    // Consume this invalid key and cancel the KeyPress event. 
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void textBoxReplaceCaracter_Leave(object sender, EventArgs e)
        {
            // Whatever the box holds when focus leaves is stored, including an empty string.
            string value = this.textBoxReplaceCaracter.Text;

            OPI.PreferencesManager.SetAttributeValue(DRADEZA.OBSConst.PREF_OBS_INDEXVALUE_CARACTER_TOREPLACE_ILLEGALCARACTERS, value);
        }

        private void checkBoxUseAbbyyDictionary_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                OPI.PreferencesManager.SetAttributeValue(DRADEZA.OBSConst.PREF_OBS_OCR_USE_DICTIONARY, this.checkBoxUseAbbyyDictionary.Checked.ToString());

                // When the dictionary is in use, the link gets normal link colours and underline.
                // Otherwise it is styled black with no underline. It can still be clicked, and
                // linkConfigureAbbyyDictionary_LinkClicked checks the box again.
                if (this.checkBoxUseAbbyyDictionary.Checked)
                {
                    this.linkConfigureAbbyyDictionary.LinkColor = System.Drawing.Color.Blue;
                    this.linkConfigureAbbyyDictionary.LinkBehavior = LinkBehavior.SystemDefault;
                    this.linkConfigureAbbyyDictionary.ActiveLinkColor = System.Drawing.Color.Red;
                }
                else
                {
                    this.linkConfigureAbbyyDictionary.LinkColor = System.Drawing.Color.Black;
                    this.linkConfigureAbbyyDictionary.LinkBehavior = LinkBehavior.NeverUnderline;
                    this.linkConfigureAbbyyDictionary.ActiveLinkColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void linkConfigureAbbyyDictionary_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.checkBoxUseAbbyyDictionary.Checked)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Passes this control's Location, which is relative to its parent, to
                // AbbyyUtilities.LoadDictionary.
                AbbyyUtilities.LoadDictionary(this.Location);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion Control's Event
    }
}
