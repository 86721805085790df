/*
 * A Windows Forms panel that edits proxy settings kept in ProxyManager's static fields. Load
 * copies those fields into the check box and text boxes. Each text box's Leave handler validates
 * its value, marks the box, and writes the trimmed value back before calling a ProxyManager update
 * method. The check box stores its state in PROXY_USE and enables or disables every field with it.
 * Validation applies only while PROXY_USE parses as true, and the Verify button repeats the same
 * checks in one message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OPI
{
    /// <summary>
    /// Class for the Proxy composer
    /// </summary>
    public class ProxyUct : UserControl
    {
        /// <summary>
        /// Owns the tooltip component, so Dispose releases it.
        /// </summary>
        private IContainer components;
        public GroupBox gbxProxy;
        private Panel pnlProxy;
        private TextBox txtPassword;
        private Label lblPassword;
        private TextBox txtUserName;
        private Label lblUser;
        private TextBox txtAddress;
        private Label lblAdresse;
        private CheckBox checkbxProxy;
        private ToolTip toolTipProxy;
        private TextBox txtDomain;
        private Label lblDomain;
        private TextBox txtPort;
        private Label lblPort;
        private Button btnVerify;

        /// <summary>
        /// Traduction must follow InitializeComponent, because it assigns controls that
        /// InitializeComponent creates; in the other order it would throw NullReferenceException.
        /// </summary>
        public ProxyUct()
        {
            this.InitializeComponent();
            this.Traduction();
        }


        /// <summary>
        /// Replaces the French default texts with I18n strings, so I18n.Init must have run. It is
        /// public and can be called again; lblDomain and lblPort keep their default text.
        /// </summary>
        public void Traduction()
        {
            this.lblAdresse.Text = I18n._("OPI.ProxyManager.txtDomaine.Text");
            this.lblPassword.Text = I18n._("OPI.ProxyManager.txtPassword.Text");
            this.lblUser.Text = I18n._("OPI.ProxyManager.txtUserName.Text");
            this.gbxProxy.Text = I18n._("OPI.ProxyManager.gbxProxy.Text");
            // These fill the domain and port boxes, not labels. ProxyUct_Load replaces them with
            // stored values unless bool.Parse throws first.
            this.txtDomain.Text = I18n._("OPI.ProxyManager.txtDomain");
            this.txtPort.Text = I18n._("OPI.ProxyManager.txtPort");
            this.btnVerify.Text = I18n._("OPI.ProxyManager.btnVerify");
            this.checkbxProxy.Text = I18n._("OPI.ProxyManager.checkbxProxy.Text");
        }



        /// <summary>
        ///  event checked useProxy or not by the user
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void checkbxProxy_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Stored as "True" or "False", the form that bool.Parse reads back in Load and in
                // the validators.
                ProxyManager.PROXY_USE = checkbxProxy.Checked.ToString();
                // Setting Checked in ProxyUct_Load raises this handler only when the value differs
                // from the unchecked default.
                if (!checkbxProxy.Checked)
                {
                    this.txtAddress.Enabled = false;
                    this.txtDomain.Enabled = false;
                    this.txtPassword.Enabled = false;
                    this.txtPort.Enabled = false;
                    this.txtUserName.Enabled = false;
                    this.btnVerify.Enabled = false;
                    this.lblAdresse.Enabled = false;
                    this.lblDomain.Enabled = false;
                    this.lblPassword.Enabled = false;
                    this.lblPort.Enabled = false;
                    this.lblUser.Enabled = false;
                }
                else
                {
                    this.txtAddress.Enabled = true;
                    this.txtDomain.Enabled = true;
                    this.txtPassword.Enabled = true;
                    this.txtPort.Enabled = true;
                    this.txtUserName.Enabled = true;
                    this.btnVerify.Enabled = true;
                    this.lblUser.Enabled = true;
                    this.lblPort.Enabled = true;
                    this.lblPassword.Enabled = true;
                    this.lblDomain.Enabled = true;
                    this.lblAdresse.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

        }

        /// <summary>
        /// Load the control with last saved values
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void ProxyUct_Load(object sender, EventArgs e)
        {
            try
            {
                // bool.Parse throws on a null or non-boolean PROXY_USE, which skips every
                // assignment after it.
                this.checkbxProxy.Checked = bool.Parse(ProxyManager.PROXY_USE);
                this.txtAddress.Text = ProxyManager.PROXY_ADDRESS;
                this.txtPassword.Text = ProxyManager.PROXY_PWD;
                this.txtUserName.Text = ProxyManager.PROXY_USER;
                this.txtDomain.Text = ProxyManager.PROXY_DOMAIN;
                this.txtPort.Text = ProxyManager.PROXY_PORT;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        /// <summary>
        /// Verify txbox Proxy Values
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // message starts as the header text, and each failed check appends a line.
                string message = I18n._("OPI.ProxyManager.VerifyProxysettings");
             
                // Reads the text boxes rather than ProxyManager, so values the user has not yet
                // left are checked too.
                if (bool.Parse(ProxyManager.PROXY_USE) && !Validator.IsValidateUrl(txtAddress.Text.Trim()))
                {
                    message = message + "\n-" + I18n._("OPI.ProxyManager.VerifyAddress");
                }

                // An empty port passes; only non-empty text goes to Validator.isNumeric.
                if (bool.Parse(ProxyManager.PROXY_USE) && !string.IsNullOrEmpty(txtPort.Text) && !Validator.isNumeric(txtPort.Text.Trim()))
                {
                    message = message + "\n-" + I18n._("OPI.ProxyManager.VerifyPort");
                }
                // An empty or all-blank domain passes.
                if (bool.Parse(ProxyManager.PROXY_USE) && !string.IsNullOrEmpty(txtDomain.Text.Trim()) && !Validator.IsValidateDomainName(txtDomain.Text.Trim()))
                {
                    message = message + "\n-" + I18n._("OPI.ProxyManager.VerifyDomain");
                }

                // Compared with a fresh lookup of the same header, so a valid form shows nothing.
                // For example, a bad port alone gives the header plus one "\n-" line.
                if (message != I18n._("OPI.ProxyManager.VerifyProxysettings"))
                {
                    MessageBox.Show(message, I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        /// <summary>
        /// Runs when focus leaves the box. The value is saved only if it passes, and with PROXY_USE
        /// false any text passes.
        /// </summary>
        private void txtAddress_Leave(object sender, EventArgs e)
        {
            try
            {
                // An invalid value is not written, so PROXY_ADDRESS keeps its previous value.
                if (bool.Parse(ProxyManager.PROXY_USE) && !Validator.IsValidateUrl(txtAddress.Text.Trim()))
                {
                    controlInvalid(txtAddress, I18n._("OPI.ProxyManager.VerifyAddress"));
                }
                else
                {
                    controlValid(txtAddress);
                    ProxyManager.PROXY_ADDRESS = txtAddress.Text.Trim();
                    // Address, port and domain changes call updateProxyParameters; user name and
                    // password call updateProxyCredentials.
                    ProxyManager.updateProxyParameters();
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                // If bool.Parse throws before the check, the box's look is reset and nothing is
                // saved.
                controlValid(txtAddress);
            }
        }
        private void txtUserName_Leave(object sender, EventArgs e)
        {
            try
            {
                // User name and password are saved without validation and regardless of PROXY_USE.
                ProxyManager.PROXY_USER = txtUserName.Text.Trim();
                ProxyManager.updateProxyCredentials();
            }
            catch (Exception ex)
            {

                LogFileManager.Error("", GetType(), ex);
            }
        }
        private void txtPassword_Leave(object sender, EventArgs e)
        {
            try
            {
                // Trim also strips leading and trailing spaces from the password itself.
                ProxyManager.PROXY_PWD = txtPassword.Text.Trim();
                ProxyManager.updateProxyCredentials();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        private void txtPort_Leave(object sender, EventArgs e)
        {
            try
            {
                // Emptiness is tested before Trim, so a box of spaces is not empty and its trimmed
                // empty text goes to isNumeric.
                if (bool.Parse(ProxyManager.PROXY_USE) && !string.IsNullOrEmpty(txtPort.Text) && !Validator.isNumeric(txtPort.Text.Trim()))
                {
                    controlInvalid(txtPort, I18n._("OPI.ProxyManager.VerifyPort"));
                }
                else
                {
                    controlValid(txtPort);
                    ProxyManager.PROXY_PORT = txtPort.Text.Trim();
                    ProxyManager.updateProxyParameters();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                controlValid(txtPort);
            }
        }
        private void txtDomain_Leave(object sender, EventArgs e)
        {
            try
            {
                // Here emptiness is tested after Trim, so blanks count as empty and are saved as
                // an empty string.
                if (bool.Parse(ProxyManager.PROXY_USE) && !string.IsNullOrEmpty(txtDomain.Text.Trim()) && !Validator.IsValidateDomainName(txtDomain.Text.Trim()))
                {
                    controlInvalid(txtDomain, I18n._("OPI.ProxyManager.VerifyDomain"));
                }
                else
                {
                    controlValid(txtDomain);
                    ProxyManager.PROXY_DOMAIN = txtDomain.Text.Trim();
                    ProxyManager.updateProxyParameters();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                controlValid(txtDomain);
            }
        }
        /// <summary>
        /// Marks an invalid control with a WhiteSmoke background and a balloon tooltip holding
        /// message; controlValid undoes both.
        /// </summary>
        private void controlInvalid(Control control, string message)
        {
            try
            {
                control.BackColor = Color.WhiteSmoke;
                toolTipProxy.SetToolTip(control, message);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        private void controlValid(Control control)
        {
            try
            {
                control.BackColor = Color.White;
                // An empty string removes the control's tooltip.
                toolTipProxy.SetToolTip(control, "");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        /// <summary>
        /// initial design
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran. Disposing it also disposes
            // toolTipProxy.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls with French default texts. Wires the Leave, Click, CheckedChanged
        /// and Load handlers, and reads the button image from this control's own resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OPI.ProxyUct));
            this.gbxProxy = new System.Windows.Forms.GroupBox();
            this.pnlProxy = new System.Windows.Forms.Panel();
            this.btnVerify = new System.Windows.Forms.Button();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblAdresse = new System.Windows.Forms.Label();
            this.checkbxProxy = new System.Windows.Forms.CheckBox();
            this.toolTipProxy = new System.Windows.Forms.ToolTip(this.components);
            this.gbxProxy.SuspendLayout();
            this.pnlProxy.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProxy
            // 
            this.gbxProxy.Controls.Add(this.pnlProxy);
            this.gbxProxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxProxy.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxProxy.ForeColor = System.Drawing.Color.Orange;
            this.gbxProxy.Location = new System.Drawing.Point(0, 0);
            this.gbxProxy.Name = "gbxProxy";
            this.gbxProxy.Size = new System.Drawing.Size(545, 156);
            this.gbxProxy.TabIndex = 0;
            this.gbxProxy.TabStop = false;
            this.gbxProxy.Text = "Configurer votre Proxy";
            // 
            // pnlProxy
            // 
            this.pnlProxy.Controls.Add(this.btnVerify);
            this.pnlProxy.Controls.Add(this.txtDomain);
            this.pnlProxy.Controls.Add(this.lblDomain);
            this.pnlProxy.Controls.Add(this.txtPort);
            this.pnlProxy.Controls.Add(this.lblPort);
            this.pnlProxy.Controls.Add(this.txtPassword);
            this.pnlProxy.Controls.Add(this.lblPassword);
            this.pnlProxy.Controls.Add(this.txtUserName);
            this.pnlProxy.Controls.Add(this.lblUser);
            this.pnlProxy.Controls.Add(this.txtAddress);
            this.pnlProxy.Controls.Add(this.lblAdresse);
            this.pnlProxy.Controls.Add(this.checkbxProxy);
            this.pnlProxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProxy.Location = new System.Drawing.Point(3, 19);
            this.pnlProxy.Name = "pnlProxy";
            this.pnlProxy.Size = new System.Drawing.Size(539, 134);
            this.pnlProxy.TabIndex = 0;
            // 
            // btnVerify
            // 
            this.btnVerify.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnVerify.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnVerify.BackColor = System.Drawing.Color.Transparent;
            this.btnVerify.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnVerify.BackgroundImage")));
            this.btnVerify.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnVerify.FlatAppearance.BorderSize = 0;
            this.btnVerify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnVerify.ForeColor = System.Drawing.Color.White;
            this.btnVerify.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnVerify.Location = new System.Drawing.Point(393, 91);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(130, 30);
            this.btnVerify.TabIndex = 62;
            this.btnVerify.Text = "     Vérifier";
            this.btnVerify.UseVisualStyleBackColor = false;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // txtDomain
            // 
            this.txtDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.txtDomain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtDomain.Location = new System.Drawing.Point(393, 62);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(130, 23);
            this.txtDomain.TabIndex = 10;
            this.txtDomain.Leave += new System.EventHandler(this.txtDomain_Leave);
            // 
            // lblDomain
            // 
            this.lblDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblDomain.AutoSize = true;
            this.lblDomain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDomain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDomain.Location = new System.Drawing.Point(304, 65);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(55, 15);
            this.lblDomain.TabIndex = 9;
            this.lblDomain.Text = "Domaine";
            // 
            // txtPort
            // 
            this.txtPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.txtPort.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtPort.Location = new System.Drawing.Point(393, 33);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(53, 23);
            this.txtPort.TabIndex = 8;
            this.txtPort.Leave += new System.EventHandler(this.txtPort_Leave);
            // 
            // lblPort
            // 
            this.lblPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblPort.AutoSize = true;
            this.lblPort.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPort.Location = new System.Drawing.Point(304, 37);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 15);
            this.lblPort.TabIndex = 7;
            this.lblPort.Text = "Port";
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.txtPassword.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtPassword.Location = new System.Drawing.Point(100, 94);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(195, 23);
            this.txtPassword.TabIndex = 6;
            this.txtPassword.Leave += new System.EventHandler(this.txtPassword_Leave);
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPassword.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPassword.Location = new System.Drawing.Point(11, 94);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(77, 15);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "Mot de passe";
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.txtUserName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtUserName.Location = new System.Drawing.Point(100, 65);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(195, 23);
            this.txtUserName.TabIndex = 4;
            this.txtUserName.Leave += new System.EventHandler(this.txtUserName_Leave);
            // 
            // lblUser
            // 
            this.lblUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblUser.AutoSize = true;
            this.lblUser.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblUser.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUser.Location = new System.Drawing.Point(11, 69);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(89, 15);
            this.lblUser.TabIndex = 3;
            this.lblUser.Text = "Nom utilisateur";
            // 
            // txtAddress
            // 
            this.txtAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.txtAddress.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtAddress.Location = new System.Drawing.Point(100, 36);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(195, 23);
            this.txtAddress.TabIndex = 2;
            this.txtAddress.Leave += new System.EventHandler(this.txtAddress_Leave);
            // 
            // lblAdresse
            // 
            this.lblAdresse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblAdresse.AutoSize = true;
            this.lblAdresse.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblAdresse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAdresse.Location = new System.Drawing.Point(11, 40);
            this.lblAdresse.Name = "lblAdresse";
            this.lblAdresse.Size = new System.Drawing.Size(48, 15);
            this.lblAdresse.TabIndex = 1;
            this.lblAdresse.Text = "Adresse";
            // 
            // checkbxProxy
            // 
            this.checkbxProxy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkbxProxy.AutoSize = true;
            this.checkbxProxy.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.checkbxProxy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkbxProxy.Location = new System.Drawing.Point(12, 12);
            this.checkbxProxy.Name = "checkbxProxy";
            this.checkbxProxy.Size = new System.Drawing.Size(111, 19);
            this.checkbxProxy.TabIndex = 0;
            this.checkbxProxy.Text = "Utiliser un Proxy";
            this.checkbxProxy.UseVisualStyleBackColor = true;
            this.checkbxProxy.CheckedChanged += new System.EventHandler(this.checkbxProxy_CheckedChanged);
            // 
            // toolTipProxy
            // 
            this.toolTipProxy.IsBalloon = true;
            // 
            // ProxyUct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProxy);
            this.Name = "ProxyUct";
            this.Size = new System.Drawing.Size(545, 156);
            this.Load += new System.EventHandler(this.ProxyUct_Load);
            this.gbxProxy.ResumeLayout(false);
            this.pnlProxy.ResumeLayout(false);
            this.pnlProxy.PerformLayout();
            this.ResumeLayout(false);

        }
    }

}
