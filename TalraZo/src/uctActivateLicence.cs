/*
 * A license-activation panel for one Product, optionally owned by a Plugin: the user types a
 * license key, sees a status icon and balloon tooltip, and activates online or manually with a
 * machine key. Construction builds the designer layout, applies themed images, stores Product and
 * Plugin, then runs init, which translates the labels, fills the machine ID and, for a product,
 * loads its stored keys and shows or re-checks its state. Editing the key box validates it on
 * every change; the Activate button picks the demo, manual or online path. Those activation
 * attempts report through activationSucess or activationFailure, which show the message, set the
 * icon, persist the product, notify the plugin and, for the main product, update LicenceManager
 * and move the host UI on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using QlmLicenseLib;

namespace TalraZo
{
    public partial class uctActivateLicence : UserControl
    {
        #region Declaration

        /// <summary>
        /// Product whose keys are validated, activated and saved; init skips key loading when it is
        /// null, but the other methods dereference it directly.
        /// </summary>
        public Product Product;
        /// <summary>
        /// When null, the product is the main application: manual activation then requires a valid
        /// client and offline success saves the client XML. When set, its
        /// afterActivation/afterDesactivation hooks run after each attempt.
        /// </summary>
        public Plugin Plugin;
        /// <summary>
        /// Host activation page; activationSucess uses its Parent and HomePage to swap the visible
        /// content, and skips that navigation when this is null.
        /// </summary>
        public uctProductActivation UctProductActivation;            
        public Control uctListWorkflows = null;

        /// <summary>
        /// Raised after the main product activates in Scan4U mode, or in ZalriRoToCloud mode when
        /// not in Pro.
        /// </summary>
        public event Scan4UActivatedClickHandler InnerButtonClick;
        /// <summary>
        /// Raised when activation flips the ZalriRoPro preference.
        /// </summary>
        public event ZalriRoProActivatedClickHandler InnerButtonClickZalriRoPro;


        /// <summary>
        /// Both delegates share the EventHandler signature; handlers receive this control as sender
        /// and an empty EventArgs.
        /// </summary>
        public delegate void Scan4UActivatedClickHandler(object sender, EventArgs e);
        public delegate void ZalriRoProActivatedClickHandler(object sender, EventArgs e);

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Order matters: InitializeComponent creates the controls CustomUI restyles, and
        /// Product/Plugin are assigned before init because init reads Product. Any exception is
        /// only logged, so the control can be left partly set up.
        /// </summary>
        public uctActivateLicence(Product product, Plugin plugin)
        {
            try
            {
                InitializeComponent();
                CustomUI();

                this.Product = product;
                this.Plugin = plugin;
                init();
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }

        /// <summary>
        /// Product stays null here, so init only translates and fills the machine ID; init is
        /// public and can be called again once Product is assigned.
        /// </summary>
        public uctActivateLicence()
        {
            try
            {
                InitializeComponent();
                CustomUI();
                init();
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }

        #endregion Constructor

        /// <summary>
        /// Replaces the designer's embedded button image with one loaded from the path in OBSConst,
        /// so the file must exist at run time.
        /// </summary>
        private void CustomUI()
        {
            btnActivate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            groupBox.ForeColor = OBSConst.gbxForeColor;
        }

        /// <summary>
        /// Init variable
        /// </summary>
        public void init()
        {
            try
            {
                // Translation runs first so the labels are set even when no product is attached.
                traduction();
                txtMachineID.Text = LicenceManager.MachineID;
                if (Product != null)
                {
                    // Assigning a non-empty key here raises TextChanged, which validates it
                    // through validateLicenseKey before the lines below run.
                    txtActivationKey.Text = Product.ActivationKey;
                    txtMachineKey.Text = Product.ComputerKey;
                    // Starts with the machine key read-only whatever the radio state, since the
                    // online radio is checked by default.
                    setActivationMode(true);

                    // For the main product that is already active or in demo, only the OK icon is
                    // shown; in every other case the stored keys are re-run through
                    // activateOffline, which also saves the product and may change LicenceManager
                    // state.
                    if (Product.Name.Equals(LicenceManager.ProductName))
                    {
                        if (LicenceManager.isProductActif || LicenceManager.isProductDemo)
                        {
                            keyPermanent();
                        }
                        else
                        {
                            activateOffline();
                        }
                    }
                    else
                    {
                        activateOffline();

                    }

                }
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }

        /// <summary>
        /// Methode de modification du mode d'activation 
        /// </summary>
        private void radManual_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only radManual is wired, but it fires on both check and uncheck, so the
                // read-only state follows either radio; manual mode makes the machine key
                // editable.
                setActivationMode(radOnline.Checked);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Methode de verification du LicenseKey
        /// </summary>
        private void txtActivationKey_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Writing the trimmed value re-raises TextChanged once if trimming changed it; on
                // the second pass the text is unchanged, so no further event follows.
                txtActivationKey.Text = txtActivationKey.Text.Trim();
                if (!(String.IsNullOrEmpty(txtActivationKey.Text)))
                {
                    validateLicenseKey();
                }
                else
                {
                    // An empty key clears the icon without calling validate.
                    pictStatus.Image = null;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Methode d"activation
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                // The first test reads the stored ValidationRes from the last validate, not the
                // radio: a VALID_KEY result sends any click down the demo path.
                if(Validator.isTrue(this.Product.ValidationRes, (int)LicenseKeyErrorCode.VALID_KEY))
                {
                    Cursor = Cursors.WaitCursor;
                    ActivateDemoLicense();
                    Cursor = Cursors.Default;
                }
                else if (radManual.Checked)
                {
                    // Plugin activation skips the client check; the main product needs
                    // ClientManager to report a valid client before anything is sent.
                    if (this.Plugin == null && !ClientManager.isClientValid())
                    {
                        MessageBox.Show(OPI.I18n._("customer.invalid"), OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        Cursor = Cursors.WaitCursor;
                        activateOffline();
                        Cursor = Cursors.Default;
                        // After a manual attempt that reports the offline key as not received,
                        // with an empty machine key and a non-empty license key, a PDF request for
                        // offline activation is produced and the client is saved.
                        if (Validator.isTrue(this.Product.ValidationRes, (int)LicenseKeyErrorCode.OFFLINE_ACTIVATION_KEY_NOT_RECEIVED)
                            &&
                           (txtMachineKey.Text.Trim().Equals("") || txtMachineKey.Text.Trim().Equals(string.Empty))
                            &&
                           ((!txtActivationKey.Text.Trim().Equals("") || !txtActivationKey.Text.Trim().Equals(string.Empty)))
                           )
                        {
                            LicenceManager.createPDFOffLineActivation(Product);
                            ClientManager.saveClientInXML(false);
                            
                        }
                    }

                }
                else
                {
                    // Online is the fallback when manual is not checked.
                    Cursor = Cursors.WaitCursor;
                    activateOnline();
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
                // Restores the cursor because the normal reset lines are skipped when an exception
                // escapes.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Starts the demo licence on the product and then binds it through the offline call; the
        /// resulting computer key is copied into the box before activationSucess because
        /// saveProduct reads the box back into Product.
        /// </summary>
        private void ActivateDemoLicense()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Product.ActivateDemoLicense();

                if (Product.activateOffLine())
                {
                    txtMachineKey.Text = Product.ComputerKey;
                    activationSucess(Product.ActivationOfflineMsg);
                }
                else
                {
                    activationFailure(Product.ActivationOfflineMsg);
                }

                Cursor = Cursors.Default;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                Cursor = Cursors.Default;
            }
        }

        private void btnActivate_MouseLeave(object sender, EventArgs e)
        {
            // Hover and leave swap the button background between two files named in OBSConst.
            btnActivate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnActivate_MouseHover(object sender, EventArgs e)
        {
            btnActivate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        /// <summary>
        /// Each status helper looks up an icon by the key name given to imgList in the designer; a
        /// name that is not in the list yields null and leaves the picture blank.
        /// </summary>
        private void keyInvalid()
        {
            pictStatus.Image = imgList.Images["certificate_error.ico"];
        }

        private void keyExpired()
        {
            pictStatus.Image = imgList.Images["certificate_broken.ico"];
        }

        private void keyStillValid()
        {
            pictStatus.Image = imgList.Images["certificate_warning.ico"];
        }

        private void keyPermanent()
        {
            pictStatus.Image = imgList.Images["certificate_ok.ico"];
        }

        private void keyNeedsActivation()
        {
            pictStatus.Image = imgList.Images["certificate_refresh.ico"];
        }

        /// <summary>
        /// The message is passed by ref so Utility.GetMessage can rewrite it before display;
        /// results appear as a balloon tooltip on the Activate button rather than a dialog.
        /// </summary>
        private void focusMe(string message)
        {
            Utility.GetMessage(ref message);
            toolTip.SetToolTip(this.btnActivate, message);
            toolTip.Active = true;
        }

        private void setActivationMode(bool online)
        {
            try
            {
                // Online activation fills the machine key from the server, so the box is only
                // editable in manual mode, where the user types the key received.
                txtMachineKey.ReadOnly = online;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void validateLicenseKey()
        {
            try
            {
                // The trimmed key is written into Product before validate so the check uses what
                // is on screen.
                Product.ActivationKey = txtActivationKey.Text.Trim();
                int result = Product.validate();
                focusMe(Product.ValidationMsg);

                // Error codes are tested first, so any mismatch or signature error shows the error
                // icon even if VALID_KEY is also reported. If no listed code matches, the previous
                // icon stays.
                if (Validator.isTrue(result, (int)LicenseKeyErrorCode.MISMATCH_COMPUTER_KEY) ||
                    Validator.isTrue(result, (int)LicenseKeyErrorCode.INVALID_KEY) ||
                    Validator.isTrue(result, (int)LicenseKeyErrorCode.INVALID_SIGNATURE) ||
                    Validator.isTrue(result, (int)LicenseKeyErrorCode.BAD_SIGNATURE_ALGORITHM) ||
                    Validator.isTrue(result, (int)LicenseKeyErrorCode.MISMATCH_COMPUTER_NAME))
                {
                    keyInvalid();
                }
                else if (Validator.isTrue(result, (int)LicenseKeyErrorCode.VALID_KEY))
                {
                    // A valid key with an expired subscription shows the broken icon; otherwise
                    // the warning icon, which differs from the OK icon shown only for
                    // VALID_COMPUTER_KEY.
                    if (Validator.isTrue(result, (int)LicenseKeyErrorCode.SUBSCRIPTION_EXPIRED))
                    {
                        keyExpired();
                    }
                    else
                    {
                        keyStillValid();
                    }
                }
                else if (Validator.isTrue(result, (int)LicenseKeyErrorCode.VALID_COMPUTER_KEY))
                {
                    keyPermanent();
                }
                else if (Validator.isTrue(result, (int)LicenseKeyErrorCode.OFFLINE_ACTIVATION_KEY_NOT_RECEIVED))
                {
                    keyNeedsActivation();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public void activateOnline()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (Product.activateOnLine())
                {
                    // The computer key from the server goes into the box before activationSucess,
                    // because saveProduct copies the box into Product.ComputerKey and would
                    // otherwise store the old value.
                    txtMachineKey.Text = Product.ActivationOnlineLicenseInfo.ComputerKey;
                    activationSucess(Product.ActivationOnlineMsg);
                }
                else
                {
                    activationFailure(Product.ActivationOnlineMsg);
                }

                Cursor = Cursors.Default;
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
                Cursor = Cursors.Default;
            }
        }

        public void activateOffline()
        {
            try
            {
                // Both boxes are pushed into Product first, since activateOffLine works on the
                // product's own ActivationKey and ComputerKey.
                Product.ActivationKey = txtActivationKey.Text;
                Product.ComputerKey = txtMachineKey.Text;

                if (Product.activateOffLine())
                {
                    activationSucess(Product.ActivationOfflineMsg);
                    if (Plugin == null)
                    {
                        // The client record is saved only for the main product, not for plugins.
                        ClientManager.saveClientInXML(false);
                        
                    }
                }
                else
                {
                    activationFailure(Product.ActivationOfflineMsg);
                }
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }

        private void activationFailure(string msg)
        {
            try
            {
                // An empty message falls back to the translated generic text; a null message
                // throws here, and the rest of the method is skipped and only logged.
                if (msg.Equals("") || msg.Equals(string.Empty))
                {
                    focusMe(I18n._("Res_ActivationFailed"));
                }
                else
                {
                    focusMe(msg);
                }
                keyExpired();
                // The product is saved even on failure, so the typed keys are kept with the
                // broken-icon state.
                saveProduct();

                if (Plugin != null)
                {
                    Plugin.afterDesactivation();
                }
                if (Product.Name.Equals(LicenceManager.ProductName))
                {
                    // Only the main product downgrades LicenceManager's global state; plugin
                    // failures affect only the plugin hook.
                    LicenceManager.solleLorInvalid();
                }

            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }


        /// <summary>
        /// activationSucess
        /// </summary>
        /// <param name="msg"></param>
        private void activationSucess(string msg)
        {
            try
            {
                if (msg.Equals("") || msg.Equals(string.Empty))
                {
                    focusMe(I18n._("Res_ActivationSuccess"));
                }
                else
                {
                    focusMe(msg);
                }
                keyPermanent();
                saveProduct();

                if (Plugin != null)
                {
                    Plugin.afterActivation();
                }
                if (Product.Name.Equals(LicenceManager.ProductName))
                {
                    // The stored main licence decides demo versus full state; this indexer expects
                    // an entry under ProductName.
                    if (LicenceManager.Licences[LicenceManager.ProductName].IsEvaluation())
                    {
                        LicenceManager.solleLorDemo();
                    }
                    else
                    {
                        LicenceManager.solleLorValid();
                    }
                    // Edition flags are tested in order and the first true one decides the
                    // follow-up: Xpress navigates home and opens the wizard, Scan4U raises
                    // InnerButtonClick, and ToCloud toggles or raises events.
                    if (LicenceManager.OBS_isOBSXpress)
                    {
                        if (UctProductActivation != null && UctProductActivation.HomePage != null)
                        {
                            Control c = UctProductActivation.Parent;
                            // Clearing the parent removes the activation page, and this control
                            // with it, before the home page is docked in its place.
                            c.Controls.Clear();
                            c.Controls.Add(UctProductActivation.HomePage);
                            UctProductActivation.HomePage.Dock = DockStyle.Fill;
                            // ShowDialog blocks here until the wizard closes, so the rest of the
                            // success handling waits for it.
                            UctProductActivation.FrmWizard.ShowDialog();
                            
                        }

                    }
                    else if (LicenceManager.OBS_IsScan4U)
                    {
                        if (InnerButtonClick != null)
                        {
                            InnerButtonClick(this, new EventArgs());
                        }
                    }
                    else if (LicenceManager.OBS_IsZalriRoToCloud)
                    {
                        if (OBSConst.IsZalriRoPro)
                        {
                            // In ToCloud mode a successful activation turns the ZalriRoPro
                            // preference off and raises the Pro event; without the Pro preference
                            // the plain event is raised instead.
                            OPI.PreferencesManager.SetAttributeValue("ZalriRoPro", "false");
                            if (InnerButtonClickZalriRoPro != null)
                            {
                                InnerButtonClickZalriRoPro(this, new EventArgs());
                            }
                        }
                        else {
                            if (InnerButtonClick != null)
                            {
                                InnerButtonClick(this, new EventArgs());
                            }
                        }
                    }
                    else if (UctProductActivation != null)
                    {
                        // A Pro licence whose preference is still off sets it on and raises the
                        // Pro event instead of asking the user.
                        if (LicenceManager.OBS_IsZalriRoPro && !OBSConst.IsZalriRoPro)
                        {
                            OPI.PreferencesManager.SetAttributeValue("ZalriRoPro", "true");
                            if (InnerButtonClickZalriRoPro != null)
                            {
                                InnerButtonClickZalriRoPro(this, new EventArgs());
                            }                            
                        }
                        else
                        {
                            // Yes replaces the activation page's contents with the plugins
                            // activation page; No returns the parent to the home page.
                            if (MessageBox.Show(OPI.I18n._("afterActivation"), OPI.I18n._("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                    uctPluginsActivation uctPlugins = new uctPluginsActivation();
                                    UctProductActivation.Controls.Clear();
                                    UctProductActivation.Controls.Add(uctPlugins);
                                    uctPlugins.Dock = DockStyle.Fill;
                            
                            }
                            else
                            {
                                    Control c = UctProductActivation.Parent;
                                    c.Controls.Clear();
                                    c.Controls.Add(UctProductActivation.HomePage);
                                    UctProductActivation.HomePage.Dock = DockStyle.Fill;
                              }
                            }                        
                    }
                }

            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }

        /// <summary>
        /// update the product in Product and store it
        /// </summary>
        private void saveProduct()
        {
            try
            {

                // The activation date is set only once, as DateTime.Now in the current culture's
                // default format, and is kept on later saves.
                if (String.IsNullOrEmpty(Product.ActivationDate))
                {
                    Product.ActivationDate = DateTime.Now.ToString();
                }

                // Keys are always taken from the text boxes, so callers must update the boxes
                // before success or failure handling.
                Product.ActivationKey = txtActivationKey.Text;
                Product.ComputerKey = txtMachineKey.Text;
                // Adds or replaces the entry keyed by the product name before the whole collection
                // is written out.
                ProductManager.Products.Products[Product.Name] = Product;


                ProductManager.saveProducts();
            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }

        public void traduction()
        {
            try
            {
                // Each text comes from an I18n resource key, replacing the designer's hard-coded
                // captions.
                lblLicenceKey.Text = I18n._("lblLicenceKey");
                btnActivate.Text = I18n._("Activer");

                groupBox.Text = I18n._("ActivationMethod");
                radOnline.Text = I18n._("Onlineactivation");
                radManual.Text = I18n._("Manualactivation");
                lblMachineID.Text = I18n._("MachineID");
                lblMachineKey.Text = I18n._("MachineKey");
                groupBox.Text = I18n._("groupBox");



            }
            catch (Exception er)
            {
                LogFileManager.Error("", this.GetType(), er);
            }
        }
    }
}
