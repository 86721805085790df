namespace OBSPluginInputOpenAPI
{
    public partial class FrmSetting
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyer les ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetting));
            this.grpMFPList = new System.Windows.Forms.GroupBox();
            this.grpMFPSettings = new System.Windows.Forms.GroupBox();
            this.lblPwdOpenAPI = new System.Windows.Forms.Label();
            this.txtPwdOpenAPI = new System.Windows.Forms.TextBox();
            this.lblUserOpenAPI = new System.Windows.Forms.Label();
            this.txtUserOpenAPI = new System.Windows.Forms.TextBox();
            this.lblMFPAlias = new System.Windows.Forms.Label();
            this.lblMFPPassword = new System.Windows.Forms.Label();
            this.lblMFPAdress = new System.Windows.Forms.Label();
            this.txtMFPAdress = new SolleLor.Controles.uctIpMask();
            this.txtMFPPassword = new System.Windows.Forms.TextBox();
            this.txtMFPAlias = new System.Windows.Forms.TextBox();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.lbxMFP = new System.Windows.Forms.ListBox();
            this.cmdValider = new System.Windows.Forms.Button();
            this.cmbMFP = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.uctIpAdresses1 = new global::OBSPluginInputOpenAPI.uctIpAdresses();
            this.uctSSLMFPs1 = new global::OBSPluginInputOpenAPI.uctSSLMFPs();
            this.grpMFPList.SuspendLayout();
            this.grpMFPSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMFPList
            // 
            this.grpMFPList.Controls.Add(this.grpMFPSettings);
            this.grpMFPList.Controls.Add(this.cmdDelete);
            this.grpMFPList.Controls.Add(this.lbxMFP);
            this.grpMFPList.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.grpMFPList.ForeColor = System.Drawing.Color.Orange;
            this.grpMFPList.Location = new System.Drawing.Point(9, 5);
            this.grpMFPList.Name = "grpMFPList";
            this.grpMFPList.Size = new System.Drawing.Size(805, 214);
            this.grpMFPList.TabIndex = 0;
            this.grpMFPList.TabStop = false;
            this.grpMFPList.Text = "Liste des MFP";
            // 
            // grpMFPSettings
            // 
            this.grpMFPSettings.Controls.Add(this.lblPwdOpenAPI);
            this.grpMFPSettings.Controls.Add(this.txtPwdOpenAPI);
            this.grpMFPSettings.Controls.Add(this.lblUserOpenAPI);
            this.grpMFPSettings.Controls.Add(this.txtUserOpenAPI);
            this.grpMFPSettings.Controls.Add(this.lblMFPAlias);
            this.grpMFPSettings.Controls.Add(this.lblMFPPassword);
            this.grpMFPSettings.Controls.Add(this.lblMFPAdress);
            this.grpMFPSettings.Controls.Add(this.txtMFPAdress);
            this.grpMFPSettings.Controls.Add(this.txtMFPPassword);
            this.grpMFPSettings.Controls.Add(this.txtMFPAlias);
            this.grpMFPSettings.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.grpMFPSettings.ForeColor = System.Drawing.Color.Orange;
            this.grpMFPSettings.Location = new System.Drawing.Point(403, 11);
            this.grpMFPSettings.Name = "grpMFPSettings";
            this.grpMFPSettings.Size = new System.Drawing.Size(396, 159);
            this.grpMFPSettings.TabIndex = 6;
            this.grpMFPSettings.TabStop = false;
            this.grpMFPSettings.Text = "Paramètres MFP";
            // 
            // lblPwdOpenAPI
            // 
            this.lblPwdOpenAPI.AutoSize = true;
            this.lblPwdOpenAPI.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblPwdOpenAPI.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPwdOpenAPI.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPwdOpenAPI.Location = new System.Drawing.Point(6, 116);
            this.lblPwdOpenAPI.Name = "lblPwdOpenAPI";
            this.lblPwdOpenAPI.Size = new System.Drawing.Size(124, 13);
            this.lblPwdOpenAPI.TabIndex = 13;
            this.lblPwdOpenAPI.Text = "Mot de passe OpenAPI";
            // 
            // txtPwdOpenAPI
            // 
            this.txtPwdOpenAPI.BackColor = System.Drawing.Color.White;
            this.txtPwdOpenAPI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPwdOpenAPI.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txtPwdOpenAPI.Location = new System.Drawing.Point(173, 111);
            this.txtPwdOpenAPI.MaxLength = 10;
            this.txtPwdOpenAPI.Name = "txtPwdOpenAPI";
            this.txtPwdOpenAPI.PasswordChar = '•';
            this.txtPwdOpenAPI.Size = new System.Drawing.Size(210, 22);
            this.txtPwdOpenAPI.TabIndex = 12;
            this.txtPwdOpenAPI.Text = "None";
            // 
            // lblUserOpenAPI
            // 
            this.lblUserOpenAPI.AutoSize = true;
            this.lblUserOpenAPI.BackColor = System.Drawing.Color.White;
            this.lblUserOpenAPI.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblUserOpenAPI.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUserOpenAPI.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserOpenAPI.Location = new System.Drawing.Point(6, 94);
            this.lblUserOpenAPI.Name = "lblUserOpenAPI";
            this.lblUserOpenAPI.Size = new System.Drawing.Size(108, 13);
            this.lblUserOpenAPI.TabIndex = 11;
            this.lblUserOpenAPI.Text = "Utilisateur OpenAPI";
            // 
            // txtUserOpenAPI
            // 
            this.txtUserOpenAPI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserOpenAPI.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txtUserOpenAPI.Location = new System.Drawing.Point(173, 89);
            this.txtUserOpenAPI.MaxLength = 50;
            this.txtUserOpenAPI.Name = "txtUserOpenAPI";
            this.txtUserOpenAPI.Size = new System.Drawing.Size(210, 22);
            this.txtUserOpenAPI.TabIndex = 10;
            this.txtUserOpenAPI.Text = "None";
            // 
            // lblMFPAlias
            // 
            this.lblMFPAlias.AutoSize = true;
            this.lblMFPAlias.BackColor = System.Drawing.Color.White;
            this.lblMFPAlias.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblMFPAlias.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMFPAlias.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMFPAlias.Location = new System.Drawing.Point(6, 25);
            this.lblMFPAlias.Name = "lblMFPAlias";
            this.lblMFPAlias.Size = new System.Drawing.Size(56, 13);
            this.lblMFPAlias.TabIndex = 9;
            this.lblMFPAlias.Text = "Alias MFP";
            // 
            // lblMFPPassword
            // 
            this.lblMFPPassword.AutoSize = true;
            this.lblMFPPassword.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblMFPPassword.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMFPPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMFPPassword.Location = new System.Drawing.Point(6, 71);
            this.lblMFPPassword.Name = "lblMFPPassword";
            this.lblMFPPassword.Size = new System.Drawing.Size(101, 13);
            this.lblMFPPassword.TabIndex = 6;
            this.lblMFPPassword.Text = "Mot de passe MFP";
            // 
            // lblMFPAdress
            // 
            this.lblMFPAdress.AutoSize = true;
            this.lblMFPAdress.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblMFPAdress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMFPAdress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMFPAdress.Location = new System.Drawing.Point(6, 48);
            this.lblMFPAdress.Name = "lblMFPAdress";
            this.lblMFPAdress.Size = new System.Drawing.Size(72, 13);
            this.lblMFPAdress.TabIndex = 5;
            this.lblMFPAdress.Text = "Adresse MFP";
            // 
            // txtMFPAdress
            // 
            this.txtMFPAdress.BackColor = System.Drawing.Color.White;
            this.txtMFPAdress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMFPAdress.byteIP = new byte[] {
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0)),
        ((byte)(0))};
            this.txtMFPAdress.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txtMFPAdress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtMFPAdress.IPAddress = ((System.Net.IPAddress)(resources.GetObject("txtMFPAdress.IPAddress")));
            this.txtMFPAdress.Location = new System.Drawing.Point(173, 43);
            this.txtMFPAdress.Name = "txtMFPAdress";
            this.txtMFPAdress.Size = new System.Drawing.Size(210, 24);
            this.txtMFPAdress.stringIP = "...";
            this.txtMFPAdress.TabIndex = 1;
            // 
            // txtMFPPassword
            // 
            this.txtMFPPassword.BackColor = System.Drawing.Color.White;
            this.txtMFPPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMFPPassword.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txtMFPPassword.Location = new System.Drawing.Point(173, 67);
            this.txtMFPPassword.Name = "txtMFPPassword";
            this.txtMFPPassword.PasswordChar = '•';
            this.txtMFPPassword.Size = new System.Drawing.Size(210, 22);
            this.txtMFPPassword.TabIndex = 2;
            this.txtMFPPassword.Text = "12345678";
            // 
            // txtMFPAlias
            // 
            this.txtMFPAlias.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMFPAlias.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txtMFPAlias.Location = new System.Drawing.Point(173, 21);
            this.txtMFPAlias.MaxLength = 50;
            this.txtMFPAlias.Name = "txtMFPAlias";
            this.txtMFPAlias.Size = new System.Drawing.Size(210, 22);
            this.txtMFPAlias.TabIndex = 0;
            // 
            // cmdDelete
            // 
            this.cmdDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdDelete.BackgroundImage")));
            this.cmdDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdDelete.FlatAppearance.BorderSize = 0;
            this.cmdDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdDelete.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.cmdDelete.ForeColor = System.Drawing.Color.White;
            this.cmdDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cmdDelete.Location = new System.Drawing.Point(669, 176);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(130, 30);
            this.cmdDelete.TabIndex = 1;
            this.cmdDelete.Text = "  Supprimer";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.MouseLeave += new System.EventHandler(this.cmdDelete_MouseLeave);
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            this.cmdDelete.MouseHover += new System.EventHandler(this.cmdDelete_MouseHover);
            // 
            // lbxMFP
            // 
            this.lbxMFP.FormattingEnabled = true;
            this.lbxMFP.IntegralHeight = false;
            this.lbxMFP.ItemHeight = 15;
            this.lbxMFP.Location = new System.Drawing.Point(3, 19);
            this.lbxMFP.Name = "lbxMFP";
            this.lbxMFP.Size = new System.Drawing.Size(390, 151);
            this.lbxMFP.TabIndex = 1;
            this.lbxMFP.SelectedIndexChanged += new System.EventHandler(this.lbxMFP_SelectedIndexChanged);
            // 
            // cmdValider
            // 
            this.cmdValider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdValider.BackgroundImage")));
            this.cmdValider.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdValider.FlatAppearance.BorderSize = 0;
            this.cmdValider.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdValider.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.cmdValider.ForeColor = System.Drawing.Color.White;
            this.cmdValider.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cmdValider.Location = new System.Drawing.Point(539, 406);
            this.cmdValider.Name = "cmdValider";
            this.cmdValider.Size = new System.Drawing.Size(130, 30);
            this.cmdValider.TabIndex = 0;
            this.cmdValider.Text = "Valider";
            this.cmdValider.UseVisualStyleBackColor = true;
            this.cmdValider.MouseLeave += new System.EventHandler(this.cmdValider_MouseLeave);
            this.cmdValider.Click += new System.EventHandler(this.cmdValider_Click);
            this.cmdValider.MouseHover += new System.EventHandler(this.cmdValider_MouseHover);
            // 
            // cmbMFP
            // 
            this.cmbMFP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMFP.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.cmbMFP.FormattingEnabled = true;
            this.cmbMFP.Location = new System.Drawing.Point(11, 22);
            this.cmbMFP.Name = "cmbMFP";
            this.cmbMFP.Size = new System.Drawing.Size(55, 21);
            this.cmbMFP.TabIndex = 0;
            this.cmbMFP.SelectedIndexChanged += new System.EventHandler(this.lbxMFP_SelectedIndexChanged);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImage = global::OBSPluginInputOpenAPI.Properties.Resources.btn_vista_cancel_Off_130_30;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(675, 406);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(130, 30);
            this.btnClose.TabIndex = 39;
            this.btnClose.Text = "Fermer";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            // 
            // uctIpAdresses1
            // 
            this.uctIpAdresses1.BackColor = System.Drawing.Color.Transparent;
            this.uctIpAdresses1.Location = new System.Drawing.Point(417, 223);
            this.uctIpAdresses1.Name = "uctIpAdresses1";
            this.uctIpAdresses1.Size = new System.Drawing.Size(396, 173);
            this.uctIpAdresses1.TabIndex = 4;
            // 
            // uctSSLMFPs1
            // 
            this.uctSSLMFPs1.BackColor = System.Drawing.Color.White;
            this.uctSSLMFPs1.Location = new System.Drawing.Point(9, 223);
            this.uctSSLMFPs1.Name = "uctSSLMFPs1";
            this.uctSSLMFPs1.Size = new System.Drawing.Size(396, 176);
            this.uctSSLMFPs1.TabIndex = 3;
            // 
            // FrmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(822, 447);
            this.Controls.Add(this.cmdValider);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.uctIpAdresses1);
            this.Controls.Add(this.uctSSLMFPs1);
            this.Controls.Add(this.grpMFPList);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "bEST OpenAPI Manager";
            this.Load += new System.EventHandler(this.frmOpenApiSetting_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSetting_FormClosing);
            this.grpMFPList.ResumeLayout(false);
            this.grpMFPSettings.ResumeLayout(false);
            this.grpMFPSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpMFPList;
        private System.Windows.Forms.ComboBox cmbMFP;
        private System.Windows.Forms.ListBox lbxMFP;
        private uctSSLMFPs uctSSLMFPs1;
        private uctIpAdresses uctIpAdresses1;
        private System.Windows.Forms.GroupBox grpMFPSettings;
        private System.Windows.Forms.Button cmdValider;
        private System.Windows.Forms.Label lblPwdOpenAPI;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.TextBox txtPwdOpenAPI;
        private System.Windows.Forms.Label lblUserOpenAPI;
        private System.Windows.Forms.TextBox txtUserOpenAPI;
        private System.Windows.Forms.Label lblMFPAlias;
        private System.Windows.Forms.Label lblMFPPassword;
        private System.Windows.Forms.Label lblMFPAdress;
        private SolleLor.Controles.uctIpMask txtMFPAdress;
        private System.Windows.Forms.TextBox txtMFPPassword;
        private System.Windows.Forms.TextBox txtMFPAlias;
        private System.Windows.Forms.Button btnClose;
    }
}
