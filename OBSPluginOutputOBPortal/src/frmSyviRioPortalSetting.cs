using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using System.Collections.Generic;
using System.Linq;
using DRADEZA.CoreDMS;
using System.ComponentModel;

namespace OBSPluginOutputOBPortal
{
    public partial class frmSyviRioPortalSetting : Form
    {
        /// <summary>
        /// Builds the portal settings dialog. Translation runs after InitializeComponent so the
        /// translated texts replace the resource texts, and the product check runs last so it can
        /// override the port and HTTPS state.
        /// </summary>
        public frmSyviRioPortalSetting()
        {
            InitializeComponent();
            Traduction();
            CustomUI();
            IsZalriRoUI(OBSConst.PRODUCT_STATIC_NAME.ToLower().Equals(OBSConst.ZALRIRO_CONST.ToLower()));
        }

        private void CustomUI()
        {
            Icon = new Icon(OBSConst.ProductIco);
            groupBox2.ForeColor = OBSConst.gbxForeColor;
            cmdValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            cmdAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// When zalriro is true the port is hidden and forced to the HTTPS port, and HTTPS is
        /// checked and locked, so the user can only use HTTPS on that port.
        /// </summary>
        private void IsZalriRoUI(bool zalriro)
        {
            txtport.Visible = !zalriro;
            labelPort.Visible = !zalriro;
            if (zalriro)
            {
                txtport.Text = _portTemphttps;
            }
            checkboxHTTPS.Checked = zalriro;
            checkboxHTTPS.Enabled = !zalriro;
        }

        /// <summary> 
        /// Traduction des termes du formulaire
        /// </summary>
        private void Traduction()
        {
            lblDBUser.Text = I18n._("ftp.user.text");
            cmdValider.Text = I18n._("Valider");
            lblDBIp.Text = I18n._("lblDBIp.Text");
            lblDBPassword.Text = I18n._("ftp.pwd.text");
            cmdAnnuler.Text = I18n._("btnCancel.Text");

            Text = I18n._("frmSyviRioPortalSetting.Text");

            groupBox2.Text = I18n._("groupBox2.Text");
        }

        /// <summary>
        /// Evenement sur le click du bouton d'enregistrement de la configuration
        /// Vérifie que les paramètres saisis permettent d'obtenir une clé Api valide, puis enregistre la configuration.
        /// </summary>
        private void cmdValider_Click(object sender, EventArgs e)
        {
            // Saving happens only when CheckSyviRioPortalSetting returns a non-empty key. On
            // failure the form stays open and only the cursor is reset.
            Cursor = Cursors.WaitCursor;

            if (!string.IsNullOrEmpty(CheckSyviRioPortalSetting()))
            {
                OBPortalManager.LoadOBPSettings();
                // CheckSyviRioPortalSetting is called a second time here, so the key is validated
                // again rather than reused from the test above.
                OBPortalManager.SaveOBPSetting(txtDBIp.Text, txtDBUser.Text, txtDBPwd.Text, CheckSyviRioPortalSetting(), checkboxHTTPS.Checked, txtport.Text, false);
                // This only ever raises the flag and never clears it, so a change recorded earlier
                // survives a later save that changes nothing.
                if (!OBPortalManager.PortalConfigHasChanged && ConfigChanged)
                {
                    OBPortalManager.PortalConfigHasChanged = true;
                }

                bool synchronisedAllTime = false;
                Boolean.TryParse(PreferencesManager.GetValueOfAttribute("SynchronisedAllTime"), out synchronisedAllTime);

                // The sync runs only when the preference is on and the address differs from the
                // one loaded, compared case-insensitively. A missing or unparsable preference
                // counts as false.
                if (synchronisedAllTime)
                    synchronisedAllTime = synchronisedAllTime && txtDBIp.Text.ToLower() != _portalUrl.ToLower();

                // Reloading here overwrites _portalUrl and _portalUser, so the address comparison
                // above has to happen first.
                LoadOBPSetting();

                //on souhaite toujours synchroniser les clients et les indexes (même si pas encore mappé, fonctionnement possible en tant que Manager)
                if (synchronisedAllTime)
                {
                    var bkgSyncListsWithPortal = new BackgroundWorker();
                    bkgSyncListsWithPortal.DoWork += new DoWorkEventHandler(bkgSyncListsWithPortal_DoWork);
                    bkgSyncListsWithPortal.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkgSyncListsWithPortal_RunWorkerCompleted);
                    bkgSyncListsWithPortal.RunWorkerAsync();

                    // ShowDialog blocks until RunWorkerCompleted closes the bar. The worker is
                    // started before the dialog is shown, and completion is raised on the UI
                    // thread.
                    progressbar = new DRADEZA.Forms.PopupProgressBar(true);
                    progressbar.ShowDialog();
                }
                else
                {
                    CloseForm();
                }

            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// True when the address differs from the loaded one, ignoring case, or the user differs
        /// exactly. A password-only change does not count.
        /// </summary>
        private bool ConfigChanged
        {
            get
            {
                return (txtDBIp.Text.ToLower() != _portalUrl.ToLower()) || txtDBUser.Text != _portalUser;
            }
        }

        private void CloseForm()
        {
            Cursor = Cursors.Default;
            Close();
        }

        private void bkgSyncListsWithPortal_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Any exception in the push is logged at Info level and swallowed, so the form
                // still closes as though the sync succeeded.
                var listToPush = LISTDB.GetListsManuelAndSemiAuto();
                var subLists = LISTDB.GetSubLists();
                OBPortalManager.AddListsToDMS(listToPush, subLists);
                LogFileManager.Info("End sync lists with portal", GetType(), null);

            }
            catch (Exception ex)
            {
                LogFileManager.Info("", GetType(), ex);
            }
        }

        private void bkgSyncListsWithPortal_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            CloseForm();
        }
        
        /// <summary>
        /// On vérifie que les settings saisis permettent de générer une clé valid Api pour le DMS
        /// </summary>
        /// <returns>la clé Api</returns>
        private string CheckSyviRioPortalSetting()
        {
            OBPortalManager.LoadOBPSettings();
            try
            {

                // Strips a leading scheme in either case, and the edit shows in the text box. Only
                // the bare host goes to ValidateApiKey, and HTTPS is taken from the checkbox.
                if (txtDBIp.Text.ToLower().StartsWith("http://"))
                    txtDBIp.Text = txtDBIp.Text.Remove(0, "http://".Length);
                if (txtDBIp.Text.ToLower().StartsWith("https://"))
                    txtDBIp.Text = txtDBIp.Text.Remove(0, "https://".Length);

                return DmsHelper.ValidateApiKey(txtDBIp.Text.Trim(), txtDBUser.Text.Trim(), txtDBPwd.Text.Trim(), checkboxHTTPS.Checked, txtport.Text);

            }
            catch (Exception ex)
            {
                // Returns null on any exception, which the caller treats the same as an invalid
                // key.
                LogFileManager.Error("", GetType(), ex);
                return null;
            }
        }

        /// <summary>
        /// Fermeture du formulaire en annulant l'enregistrement
        /// </summary>
        private void cmdAnnuler_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
            Close();
        }

        /// <summary>
        /// Seeds the per-scheme port memory from the saved port, so switching HTTPS on and off
        /// restores that value instead of the default, then re-applies the restricted product's
        /// HTTPS lock.
        /// </summary>
        private void frmSyviRioPortalSetting_Load(object sender, EventArgs e)
        {
            LoadOBPSetting();
            if (!string.IsNullOrEmpty(txtport.Text))
            {
                if (checkboxHTTPS.Checked)
                    _portTemphttps = txtport.Text;
                else
                    _portTemphttp = txtport.Text;
            }
            if (OBSConst.PRODUCT_STATIC_NAME.ToLower().Equals(OBSConst.ZALRIRO_CONST.ToLower()))
                IsZalriRoUI(true);
        }

        /// <summary>
        /// Chargement de la configuration enregistrer dans le fichier
        /// </summary>
        private void LoadOBPSetting()
        {
            try
            {
                // The fields are cleared before the null check, so a missing configuration leaves
                // them empty. The port and HTTPS fields keep their previous values.
                SyviRioPortalSetting syviRioPortalSetting = OBPortalManager.LoadOBPSettings();

                txtDBIp.Text = string.Empty;
                txtDBPwd.Text = string.Empty;
                txtDBUser.Text = string.Empty;

                if (syviRioPortalSetting != null)
                {
                    txtDBIp.Text = _portalUrl = syviRioPortalSetting.DbAdress;
                    txtDBPwd.Text = syviRioPortalSetting.DbPwd;
                    txtDBUser.Text = _portalUser = syviRioPortalSetting.DbUser;
                    txtport.Text = syviRioPortalSetting.Port.ToString();
                    checkboxHTTPS.Checked = syviRioPortalSetting.IsHttps;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void cmdValider_MouseHover(object sender, EventArgs e) { cmdValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover); }
        private void cmdValider_MouseLeave(object sender, EventArgs e) { cmdValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage); }

        private void cmdAnnuler_MouseHover(object sender, EventArgs e) { cmdAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover); }
        private void cmdAnnuler_MouseLeave(object sender, EventArgs e) { cmdAnnuler.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage); }

        private void checkboxHTTPS_CheckedChanged(object sender, EventArgs e)
        {
            if (checkboxHTTPS.Checked)
            {
                // This rewrite is case-sensitive and replaces every occurrence, not just the
                // prefix.
                if (txtDBIp.Text.StartsWith("http://"))
                    txtDBIp.Text = txtDBIp.Text.Replace("http://", "https://");

                // The HTTPS port is applied only on a user click. Programmatic changes made during
                // load keep the loaded port. Unchecking always applies the HTTP port.
                if (checkboxHTTPS.Focused)
                {
                    txtport.Text = _portTemphttps;
                }
            }
            else
            {
                if (txtDBIp.Text.StartsWith("https://"))
                    txtDBIp.Text = txtDBIp.Text.Replace("https://", "http://");

                labelPort.Visible = true;
                txtport.Text = _portTemphttp;
            }
        }
        /// <summary>
        /// on ne peux saisir que des int pour le port, et pas plus de 5 chiffres 
        /// </summary>
        private void IPTextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBox textBox = (TextBox)sender;
                // Normalises the port through Int32, which drops leading zeros ("0080" becomes
                // "80"), then keeps at most 5 digits. Setting Text fires this handler again.
                // Values too large for Int32 throw and are swallowed by the empty catch.
                if (textBox.Text.Length != 0 && Utility.IsNumeric(textBox.Text))
                {
                    string num = textBox.Text;
                    textBox.Text = Convert.ToInt32(num).ToString();
                    num = textBox.Text;
                    textBox.Select(num.Length, 0);
                    if (textBox.Text.Length > 5)
                    {
                        textBox.Text = textBox.Text.Remove(5);
                    }
                    textBox.Select(num.Length, 0);
                }
                else
                {
                    // Empty or non-numeric text is selected for retyping rather than rejected.
                    textBox.Focus();
                    textBox.Select(0, textBox.Text.Length);
                }

            }
            catch
            {
            }

            // Only typing by the user updates the remembered port for the current scheme, so a
            // port written by code never overwrites it.
            if (((TextBox)sender).Focused)
            {
                if (checkboxHTTPS.Checked)
                    _portTemphttps = ((TextBox)sender).Text;
                else
                    _portTemphttp = ((TextBox)sender).Text;

            }
        }
    }
}
