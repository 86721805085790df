using OPI;

namespace OBSPluginInputFTPServer
{
    partial class frmFtpServerSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnValidate;
        private CommonControls.uctFtpServerSettings uctFtpServerSettings1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFtpServerSettings));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.uctFtpServerSettings1 = new CommonControls.uctFtpServerSettings();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImage = global::OBSPluginInputFTPServer.Properties.Resources.btn_vista_cancel_Off_130_30;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancelWorkflow_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancelWorkflow_MouseHover);
            // 
            // btnValidate
            // 
            this.btnValidate.BackColor = System.Drawing.Color.White;
            this.btnValidate.BackgroundImage = global::OBSPluginInputFTPServer.Properties.Resources.btn_vista_ok_Off_130_30;
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.MouseLeave += new System.EventHandler(this.btnValidate_MouseLeave);
            this.btnValidate.MouseHover += new System.EventHandler(this.btnValidate_MouseHover);
            // 
            // uctFtpServerSettings1
            // 
            this.uctFtpServerSettings1.CurrentPath = "";
            this.uctFtpServerSettings1.EncodingFtp = ((System.Text.Encoding)(resources.GetObject("uctFtpServerSettings1.EncodingFtp")));
            this.uctFtpServerSettings1.Filter = "";
            this.uctFtpServerSettings1.FtpEnableSSl = false;
            this.uctFtpServerSettings1.FtpPort = "21";
            this.uctFtpServerSettings1.FtpServer = "";
            this.uctFtpServerSettings1.FtpUser = "";
            this.uctFtpServerSettings1.FtpUserPwd = "";
            resources.ApplyResources(this.uctFtpServerSettings1, "uctFtpServerSettings1");
            this.uctFtpServerSettings1.Name = "uctFtpServerSettings1";
            // 
            // frmFtpServerSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.uctFtpServerSettings1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnValidate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFtpServerSettings";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
