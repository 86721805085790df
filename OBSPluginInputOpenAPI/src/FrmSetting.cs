/*
 * Keeps a list of devices and registers or removes this application on them through MFPManager.
 * Each device is saved as one XML .setting file in OBSConst.MFP_FOLDER, with its two passwords
 * encrypted. LoadListMfp reads every file into listMfp with the passwords decrypted, and
 * LoadMfpsInListBox shows the aliases followed by placeholder lines up to the licensed device
 * count. Picking a line fills the edit fields through LoadUniqueMfp. Valider first saves the two
 * embedded configuration controls; SaveMfp then validates, writes the file and registers the
 * application unless the device reports OpenAPI authentication. Delete cleans the application off
 * the device and removes its file, and closing is refused while a device is configured but no IP
 * address is selected.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;
using DRADEZA;
using TalraZo;
using OPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace OBSPluginInputOpenAPI
{
    public partial class FrmSetting : Form
    {
        /// <summary>
        /// Entries read from the .setting files, with passwords decrypted. LoadListMfp replaces it
        /// with a new list on each call, so changes made to it, such as the RemoveAll in SaveMfp,
        /// last only until the next reload. The alias and address duplicate checks read it as it
        /// stands at that moment.
        /// </summary>
        List<Mfp> listMfp;
        KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManager gSetupMainControlManager;

        public FrmSetting()
        {
            // InitializeComponent must run first because Traduction and CustomUI set properties on
            // the controls it creates. Traduction also overwrites the designer's default texts,
            // including the starting values of the OpenAPI and device password boxes.
            InitializeComponent();
            Traduction();
            CustomUI();
        }
        /// <summary>
        /// Entry being shown or saved. Load and Delete set it to null. LoadUniqueMfp sets it to a
        /// copy taken from listMfp, or to null when the alias is not found. SaveMfp replaces it
        /// with a new entry built from the fields.
        /// </summary>
        private Mfp CurrentMfp = new Mfp();

        private void CustomUI()
        {
            // These lines replace the designer's icon, group colours and button images with ones
            // read from the paths in OBSConst. No exception is caught here, so a missing file
            // makes the constructor fail.
            this.Icon = new System.Drawing.Icon(OBSConst.ProductIco);
            grpMFPList.ForeColor = OBSConst.gbxForeColor;
            grpMFPSettings.ForeColor = OBSConst.gbxForeColor;
            cmdValider.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnClose.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
            cmdDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDelete130BackgroundImage);
        }

        /// <summary>
        /// Fonction qui sert à traduire les messages dans les langues prévues
        /// </summary>
        private void Traduction()
        {
            this.lblPwdOpenAPI.Text = I18n._("lblPwdOpenAPI");
            this.lblMFPPassword.Text = I18n._("lblpwd");
            this.lblMFPAdress.Text = I18n._("lblMfpAlias");
            this.Text = I18n._("FrmSetting.Text");
            this.lblUserOpenAPI.Text = I18n._("lblUserOpenAPI");
            this.txtUserOpenAPI.Text = I18n._("txtUserOpenAPI.Text");
            this.cmdDelete.Text = I18n._("btnDelete.Text");
            this.btnClose.Text = I18n._("Fermer");
            this.txtMFPPassword.Text = I18n._("txtMFPPassword.Text");
            this.cmdValider.Text = I18n._("Valider");
            this.lblMFPAlias.Text = I18n._("lblMFPAlias.Text");
            this.txtPwdOpenAPI.Text = I18n._("txtPwdOpenAPI.Text");
            this.grpMFPSettings.Text = I18n._("grpMFPSettings.Text");
            this.grpMFPList.Text = I18n._("grpMFPList.Text");
        }

        #region [Events]

        /// <summary>
        /// Load the form    
        /// </summary>
        private void frmOpenApiSetting_Load(object sender, EventArgs e)
        {
            try
            {

                //for sample application,mfp profile folder . 
                if (!System.IO.Directory.Exists(OBSConst.MFP_FOLDER))
                {
                    // Creating the folder up front means LoadListMfp finds it and later saves have
                    // somewhere to write.
                    System.IO.Directory.CreateDirectory(OBSConst.MFP_FOLDER);

                }
                // Start with no current entry and an empty list; LoadMfpsInListBox then reloads
                // listMfp from disk.
                CurrentMfp = null;
                listMfp = new List<Mfp>();

                

                LoadMfpsInListBox();
                // Setting index 0 fires lbxMFP_SelectedIndexChanged, which fills the fields for
                // the first line. If there are no saved entries and no placeholder lines, the list
                // is empty; the assignment then throws, and the catch below logs the exception.
                lbxMFP.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // On success DeleteSelectedMfp already reloads the list. This second reload also
                // covers the cases where the user answered No or the selected line was a
                // placeholder.
                DeleteSelectedMfp();
                LoadMfpsInListBox();
                CurrentMfp = null;
                lbxMFP.SelectedValue = I18n._("FrmSetting.msg.New");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdValider_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The && short-circuits. If the SSL configuration fails to save, the IP
                // configuration is not saved either. SaveMfp runs only when both report success.
                if (uctSSLMFPs1.SaveSslMfpsConfiguration() && uctIpAdresses1.SaveConfig())
                {
                    SaveMfp();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            finally
            {
                // The finally block restores the cursor even when an exception has been logged.
                this.Cursor = Cursors.Default;
            }
        }

        private void lbxMFP_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Fields are cleared first, so a placeholder line shows blank defaults. Only a
                // real alias is then loaded, from listMfp, which must already be filled by
                // LoadMfpsInListBox. The selection change of cmbMFP is wired to this handler too,
                // but the handler reads only lbxMFP.
                ClearFields();
                if (lbxMFP.Text != I18n._("FrmSetting.msg.New"))
                {
                    LoadUniqueMfp(lbxMFP.Text);
                }
                txtMFPAlias.Focus();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        #endregion    

        #region [Methods]

        private void DeleteSelectedMfp()
        {
            try
            {
                // Placeholder lines have no file or device behind them, so they are skipped
                // without a prompt. SelectedItem is null when nothing is selected, and the
                // resulting exception goes to the catch below.
                if (lbxMFP.SelectedItem.ToString() != I18n._("FrmSetting.msg.New"))
                {
                    if (MessageBox.Show(string.Format(I18n._("FrmSettings.msg.DeleteMFP"), CurrentMfp.Alias),
                        I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        // The cleanup call is built from the edit fields. After LoadUniqueMfp,
                        // these hold the selected entry's address and decrypted passwords. The
                        // alias and the third argument are passed empty.
                        if (!MFPManager.CleanAppOnMFP(new Mfp("", (string)txtMFPAdress.stringIP, "", txtMFPPassword.Text, txtUserOpenAPI.Text, txtPwdOpenAPI.Text)))
                        {
                            // A failed cleanup is only reported; the local file is still deleted
                            // below.
                            MessageBox.Show(string.Format(I18n._("FrmOpenAPI.msg.MFPIndisponible"), CurrentMfp.Alias),
                                I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // The file name comes from CurrentMfp.Alias, so a prior selection must
                        // have set CurrentMfp. If it is null, the exception lands in the catch,
                        // which still reloads the list and restores the cursor.
                        Utility.DeleteFile(OBSConst.MFP_FOLDER + @"\" + CurrentMfp.Alias + ".setting");
                        this.LoadMfpsInListBox();
                        this.ClearFields();
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                this.LoadMfpsInListBox();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Save mfp informations locally        
        /// </summary>
        private void SaveMfp()
        {
            try
            {
                // Start from a new entry that is filled only after validation passes. An early
                // return leaves CurrentMfp as this empty entry.
                CurrentMfp = new Mfp();

                if (lbxMFP.Text != I18n._("FrmSetting.msg.New"))
                {
                    // The edited entry is left out of listMfp, so CheckMfpData does not find its
                    // own alias. Its file is replaced only when the new settings are saved.
                    LoadListMfp();
                    listMfp.RemoveAll(mfp => mfp.Alias == lbxMFP.Text);
                }
                else
                {
                    // For a placeholder line only, reject an address that a saved entry already
                    // uses. For example, if a saved entry uses the same address string the user
                    // typed, a message is shown and nothing is written.
                    if (IsExistMfpByIpAdress(txtMFPAdress.stringIP))
                    {
                        MessageBox.Show(I18n._("FrmSetting.msg.ExistentMFPAdress"),
                            I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // CheckMfpData returns false without showing a message. An empty alias, a
                // duplicate alias or an unset address therefore ends the save silently.
                if (!CheckMfpData())
                {
                    return;
                }

                CurrentMfp.Alias = txtMFPAlias.Text;
                CurrentMfp.IpAdress = txtMFPAdress.stringIP; 
                CurrentMfp.UserOpenAPI = txtUserOpenAPI.Text;
                // Only the copy written to disk is encrypted. The text boxes keep the plain
                // values, which the registration call below uses.
                CurrentMfp.PwdOpenAPI = Utility.EncryptString(txtPwdOpenAPI.Text);
                CurrentMfp.Password = Utility.EncryptString(txtMFPPassword.Text);

                // If the device cannot be reached, the user can still keep the settings. Answering
                // No leaves an edited entry as it was saved.
                if (!MFPManager.MfpExist(txtMFPAdress.stringIP))
                {
                    if (MessageBox.Show(I18n._("OpenAPIFrmSetting.msg.MFPindisponible"),
                        I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        // The file named after the list line is removed before saving under the
                        // current alias. A renamed entry therefore replaces its old file instead
                        // of leaving both.
                        Utility.DeleteFile(OBSConst.MFP_FOLDER + @"\" + lbxMFP.Text + ".setting");
                        ObjectXMLSerializer<Mfp>.Save(CurrentMfp, OBSConst.MFP_FOLDER + @"\" + CurrentMfp.Alias + ".setting");
                    }
                    else
                    {
                        return;
                    }
                }

                else
                {
                    // This is the same replace-then-save as above, for the case where the device
                    // answers.
                    Utility.DeleteFile(OBSConst.MFP_FOLDER + @"\" + lbxMFP.Text + ".setting");
                    ObjectXMLSerializer<Mfp>.Save(CurrentMfp, OBSConst.MFP_FOLDER + @"\" + CurrentMfp.Alias + ".setting");
                }

                // When the device reports OpenAPI authentication, the user is told and
                // registration is skipped. The file has already been saved at this point.
                if (this.IsMFPusingOpenAPIauthentication(CurrentMfp.IpAdress))
                {
                    MessageBox.Show(I18n._("OpenAPIFrmSetting.msg.OpenAPIauthentication"),
                           I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {

                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // DoEvents lets the wait cursor appear before the blocking registration call.
                    Application.DoEvents();

                    // The register call fills exceptionMessage; it is appended to the error text
                    // only when it is not empty.
                    String exceptionMessage = string.Empty;
                    //register the application on the MFP
                    if (!MFPManager.RegisterApplicationOnMFP(new Mfp("", txtMFPAdress.stringIP, "", txtMFPPassword.Text, txtUserOpenAPI.Text, txtPwdOpenAPI.Text), out exceptionMessage))
                    {
                        string strMsg = I18n._("FrmOpenAPI.msg.MfpNotRegisered") + " : " + CurrentMfp.Alias;
                        if (!String.IsNullOrEmpty(exceptionMessage))
                        {
                            strMsg = strMsg + Environment.NewLine + exceptionMessage;
                        }
                        MessageBox.Show(strMsg, I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    // This DoEvents lets the restored cursor repaint at once.
                    Application.DoEvents();
                }
                // Reload so the saved alias appears and a placeholder slot is used up, then select
                // that alias. FindStringExact returns -1 when the alias is absent, which clears
                // the selection. Setting the index fires lbxMFP_SelectedIndexChanged, which
                // refills the fields from listMfp.
                LoadMfpsInListBox();               
                lbxMFP.SelectedIndex = lbxMFP.FindStringExact(CurrentMfp.Alias);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadMfpsInListBox()
        {
            try
            {
                // Rebuilds the list from disk: one line per saved alias, in the order the files
                // are read, then placeholder lines up to the licensed count.
                lbxMFP.Items.Clear();
                LoadListMfp();
                foreach (Mfp mfp in listMfp)
                {
                    lbxMFP.Items.Add(mfp.Alias);
                }

                // For example, a licence count of 3 with one saved file gives the alias plus two
                // placeholders. With four saved files and a count of 3, the loop adds none, and
                // all four aliases are still shown.
                for (int i = 0; i < LicenceManager.OBS_Nbr_MFP_KM - listMfp.Count; i++)
                {
                    lbxMFP.Items.Add(I18n._("FrmSetting.msg.New"));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private bool CheckMfpData()
        {
            try
            {
                // Special characters are removed and spaces trimmed. The cleaned alias is written
                // back so the saved file name matches what the user sees.
                string strMfpAlias = Utils.DeleteSpecialCaracters(txtMFPAlias.Text).Trim();
                txtMFPAlias.Text = strMfpAlias;
                if (String.IsNullOrEmpty(strMfpAlias))
                {
                    return false;
                }
                if (IsExistMfpByAlias(strMfpAlias))
                {
                    return false;
                }
                // "..." is the address control's value when no octet is set; ClearFields also
                // assigns it.
                if ((string)txtMFPAdress.stringIP == "...")
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        private void LoadUniqueMfp(string MfpAlias)
        {
            try
            {
                // Fields are cleared before filling. If the alias is not found in listMfp, they
                // stay blank and CurrentMfp ends up null.
                CurrentMfp = new Mfp();
                ClearFields();
                CurrentMfp = GetMfpByName(MfpAlias);
                if (CurrentMfp != null)
                {
                    txtMFPAdress.stringIP = CurrentMfp.IpAdress;
                    txtMFPAlias.Text = CurrentMfp.Alias;
                    // Passwords arrive decrypted from LoadListMfp and are shown masked.
                    txtMFPPassword.Text = CurrentMfp.Password;                    
                    txtUserOpenAPI.Text = CurrentMfp.UserOpenAPI;                     
                    txtPwdOpenAPI.Text = CurrentMfp.PwdOpenAPI;                   

                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private Mfp GetMfpByName(string MfpAlias)
        {
            try
            {
                // Searches by exact, case-sensitive alias. The first match is returned as a new
                // Mfp built from its fields, so changes to CurrentMfp do not alter listMfp.
                // Returns null when nothing matches.
                foreach (Mfp mfp in listMfp)
                {
                    if (mfp.Alias == MfpAlias)
                    {
                        return new Mfp(mfp.Alias, mfp.IpAdress, "", mfp.Password, mfp.UserOpenAPI, mfp.PwdOpenAPI);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return null;
            }
        }

        private bool IsExistMfpByAlias(string MfpAlias)
        {
            try
            {
                foreach (Mfp mfp in listMfp)
                {
                    // The comparison is exact and case-sensitive, so aliases that differ only in
                    // case count as distinct.
                    if (mfp.Alias == MfpAlias)
                    {
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }
        private bool IsExistMfpByIpAdress(string IpAdress)
        {
            try
            {
                foreach (Mfp mfp in listMfp)
                {
                    // The address strings are compared exactly as stored.
                    if (mfp.IpAdress== IpAdress)
                    {
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        private void ClearFields()
        {
            try
            { 
                // Resets the address to the unset form that CheckMfpData rejects, and the OpenAPI
                // credentials to "None". The device password box keeps its current text.
                txtMFPAdress.stringIP = "...";
                txtMFPAlias.Text = ""; 
                txtUserOpenAPI.Text = "None";
                txtPwdOpenAPI.Text = "None";              

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void LoadListMfp()
        {
            try
            {
                // A new list is made on each call, so entries whose files were deleted disappear.
                // A missing folder yields an empty list.
                listMfp = new List<Mfp>();
                if (!Directory.Exists(OBSConst.MFP_FOLDER))
                {
                    return;
                }

                DirectoryInfo dirInfo = new DirectoryInfo(OBSConst.MFP_FOLDER);
                List<FileInfo> fileLst = dirInfo.GetFiles("*.setting").ToList();
                Mfp mfpInFile;
                foreach (FileInfo file in fileLst)
                {
                    // Each file has its own try, so a file that fails to load or decrypt is logged
                    // and skipped while the rest still load.
                    try
                    {
                        mfpInFile = new Mfp();
                        mfpInFile = ObjectXMLSerializer<Mfp>.Load(file.FullName);
                        // SaveMfp stores both passwords encrypted with Utility.EncryptString; the
                        // list holds them decrypted.
                        mfpInFile.Password = Utility.DecryptString(mfpInFile.Password);
                        mfpInFile.PwdOpenAPI = Utility.DecryptString(mfpInFile.PwdOpenAPI);
                        listMfp.Add(mfpInFile);
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", this.GetType(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public bool IsMFPusingOpenAPIauthentication(String IpMFP)
        {
            try
            {
                // Asks the device at the given address for its description. The method returns
                // true only when the call reports status "1" and OpenApiConfiguration.Type is
                // anything but "On". It returns false when the type is "On", when the status
                // differs, or when an exception is thrown and logged.
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.DeviceDescriptionSetting deviceDescriptionSetting = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.DeviceDescriptionSetting();
                deviceDescriptionSetting.IPAddress =  IpMFP;

                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.DeviceDescriptionManager DDinfo = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.DeviceDescriptionManager();
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription deviceDescription = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription();
                 
                if (DDinfo.GetDeviceDescription(deviceDescriptionSetting, ref deviceDescription).ResultStatusInfo == "1")
                 {
                     if (deviceDescription.Configuration.OpenApiConfiguration.Type=="On")
                     {                          
                         return false;
                     }
                         return true;
                 }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(ex.Message, this.GetType(), ex);
                
            }
            return false;
        }
        public void returnSSLandPort(String IpMFP, ref bool SSL, ref UInt16 port)
        {
            try
            {
                // Reads the port and SSL flag from the same device description query. The ref
                // values change only when the status is "1", so on failure or on an exception the
                // caller's values stay as they were passed in.
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.DeviceDescriptionSetting deviceDescriptionSetting = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.DeviceDescriptionSetting();
                deviceDescriptionSetting.IPAddress =  IpMFP;

                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.DeviceDescriptionManager DDinfo = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.DeviceDescriptionManager();
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription deviceDescription = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription();
                 
                 if (DDinfo.GetDeviceDescription(deviceDescriptionSetting, ref deviceDescription).ResultStatusInfo == "1")
                 {
                     port = deviceDescription.Configuration.OpenApiConfiguration.PortNo;
                     SSL = deviceDescription.Configuration.OpenApiConfiguration.Ssl;                   
                 }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(ex.Message, this.GetType(), ex);
                
            }            
        }
                    

        #endregion

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            // Each hover and leave event loads a new Image from disk. The paired handlers swap the
            // button between its normal and hover pictures.
            btnClose.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void cmdValider_MouseHover(object sender, EventArgs e)
        {
            cmdValider.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void cmdValider_MouseLeave(object sender, EventArgs e)
        {
            cmdValider.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void cmdDelete_MouseHover(object sender, EventArgs e)
        {
            cmdDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDelete130BackgroundImageMouseHover);
        }

        private void cmdDelete_MouseLeave(object sender, EventArgs e)
        {
            cmdDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDelete130BackgroundImage);
        }

        private void FrmSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing is cancelled, with a message, when at least one device is configured and
                // no IP address is checked in uctIpAdresses1. Otherwise the close goes ahead,
                // including when this check throws.
                if (Utility.ExistsConfiguredMfp() && !uctIpAdresses1.CheckedNameCarteIp())
                {
                    MessageBox.Show(I18n._("uctIpAdresses.msg.SelectIpAdress"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);                
            }
        }
    }
}
