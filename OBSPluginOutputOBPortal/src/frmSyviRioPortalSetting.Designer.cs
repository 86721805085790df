namespace OBSPluginOutputOBPortal
{
    partial class frmSyviRioPortalSetting
    {
        private DRADEZA.Forms.PopupProgressBar progressbar;

        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSyviRioPortalSetting));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.txtport = new System.Windows.Forms.TextBox();
            this.txtDBIp = new System.Windows.Forms.TextBox();
            this.checkboxHTTPS = new System.Windows.Forms.CheckBox();
            this.lblDBPassword = new System.Windows.Forms.Label();
            this.lblDBUser = new System.Windows.Forms.Label();
            this.lblDBIp = new System.Windows.Forms.Label();
            this.txtDBPwd = new System.Windows.Forms.TextBox();
            this.txtDBUser = new System.Windows.Forms.TextBox();
            this.cmdValider = new System.Windows.Forms.Button();
            this.cmdAnnuler = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelPort);
            this.groupBox2.Controls.Add(this.txtport);
            this.groupBox2.Controls.Add(this.txtDBIp);
            this.groupBox2.Controls.Add(this.checkboxHTTPS);
            this.groupBox2.Controls.Add(this.lblDBPassword);
            this.groupBox2.Controls.Add(this.lblDBUser);
            this.groupBox2.Controls.Add(this.lblDBIp);
            this.groupBox2.Controls.Add(this.txtDBPwd);
            this.groupBox2.Controls.Add(this.txtDBUser);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.ForeColor = System.Drawing.Color.Orange;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.ForeColor = System.Drawing.Color.Black;
            this.labelPort.Name = "labelPort";
            // 
            // txtport
            // 
            this.txtport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtport, "txtport");
            this.txtport.Name = "txtport";
            this.txtport.TextChanged += new System.EventHandler(this.IPTextBoxTextChanged);
            // 
            // txtDBIp
            // 
            this.txtDBIp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtDBIp, "txtDBIp");
            this.txtDBIp.Name = "txtDBIp";
            // 
            // checkboxHTTPS
            // 
            resources.ApplyResources(this.checkboxHTTPS, "checkboxHTTPS");
            this.checkboxHTTPS.ForeColor = System.Drawing.Color.Black;
            this.checkboxHTTPS.Name = "checkboxHTTPS";
            this.checkboxHTTPS.UseVisualStyleBackColor = true;
            this.checkboxHTTPS.CheckedChanged += new System.EventHandler(this.checkboxHTTPS_CheckedChanged);
            // 
            // lblDBPassword
            // 
            resources.ApplyResources(this.lblDBPassword, "lblDBPassword");
            this.lblDBPassword.ForeColor = System.Drawing.Color.Black;
            this.lblDBPassword.Name = "lblDBPassword";
            // 
            // lblDBUser
            // 
            resources.ApplyResources(this.lblDBUser, "lblDBUser");
            this.lblDBUser.ForeColor = System.Drawing.Color.Black;
            this.lblDBUser.Name = "lblDBUser";
            // 
            // lblDBIp
            // 
            resources.ApplyResources(this.lblDBIp, "lblDBIp");
            this.lblDBIp.ForeColor = System.Drawing.Color.Black;
            this.lblDBIp.Name = "lblDBIp";
            this.toolTip1.SetToolTip(this.lblDBIp, resources.GetString("lblDBIp.ToolTip"));
            // 
            // txtDBPwd
            // 
            this.txtDBPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtDBPwd, "txtDBPwd");
            this.txtDBPwd.Name = "txtDBPwd";
            // 
            // txtDBUser
            // 
            this.txtDBUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtDBUser, "txtDBUser");
            this.txtDBUser.Name = "txtDBUser";
            // 
            // cmdValider
            // 
            this.cmdValider.BackColor = System.Drawing.Color.White;
            this.cmdValider.BackgroundImage = global::OBSPluginOutputOBPortal.Properties.Resources.btn_vista_ok_Off_130_30;
            resources.ApplyResources(this.cmdValider, "cmdValider");
            this.cmdValider.FlatAppearance.BorderSize = 0;
            this.cmdValider.ForeColor = System.Drawing.Color.Transparent;
            this.cmdValider.Name = "cmdValider";
            this.cmdValider.UseVisualStyleBackColor = false;
            this.cmdValider.MouseLeave += new System.EventHandler(this.cmdValider_MouseLeave);
            this.cmdValider.Click += new System.EventHandler(this.cmdValider_Click);
            this.cmdValider.MouseHover += new System.EventHandler(this.cmdValider_MouseHover);
            // 
            // cmdAnnuler
            // 
            this.cmdAnnuler.BackColor = System.Drawing.Color.White;
            this.cmdAnnuler.BackgroundImage = global::OBSPluginOutputOBPortal.Properties.Resources.btn_vista_cancel_Off_130_30;
            resources.ApplyResources(this.cmdAnnuler, "cmdAnnuler");
            this.cmdAnnuler.FlatAppearance.BorderSize = 0;
            this.cmdAnnuler.ForeColor = System.Drawing.Color.Transparent;
            this.cmdAnnuler.Name = "cmdAnnuler";
            this.cmdAnnuler.UseVisualStyleBackColor = false;
            this.cmdAnnuler.MouseLeave += new System.EventHandler(this.cmdAnnuler_MouseLeave);
            this.cmdAnnuler.Click += new System.EventHandler(this.cmdAnnuler_Click);
            this.cmdAnnuler.MouseHover += new System.EventHandler(this.cmdAnnuler_MouseHover);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // frmSyviRioPortalSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cmdAnnuler);
            this.Controls.Add(this.cmdValider);
            this.Controls.Add(this.groupBox2);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSyviRioPortalSetting";
            this.Load += new System.EventHandler(this.frmSyviRioPortalSetting_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtDBPwd;
        private System.Windows.Forms.TextBox txtDBUser;
        private System.Windows.Forms.Label lblDBPassword;
        private System.Windows.Forms.Label lblDBUser;
        private System.Windows.Forms.Label lblDBIp;
        private System.Windows.Forms.Button cmdValider;
        private System.Windows.Forms.Button cmdAnnuler;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkboxHTTPS;
        private System.Windows.Forms.TextBox txtDBIp;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox txtport;
        private string _portTemphttp = DRADEZA.OBSConst.HttpDefaultPort;
        private string _portTemphttps = "443";

        private string _portalUrl = string.Empty;
        private string _portalUser = string.Empty;
    }
}
