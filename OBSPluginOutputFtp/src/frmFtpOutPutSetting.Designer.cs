namespace OBSPluginOutputFtp
{
    partial class frmFtpOutPutSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CommonControls.uctFtpServerSettings uctFtpServerSettings
        {
            get { return this.uctFtpServerSettings1; }
            set { this.uctFtpServerSettings1 = value; }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFtpOutPutSetting));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnValider = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxCheckedModels = new System.Windows.Forms.ComboBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.grBoxConfig = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelConfig = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chbxXMLFileIndex = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.linkLabelPdfKeyWord = new System.Windows.Forms.LinkLabel();
            this.checkBoxPdfKeyWord = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.uctOutputConfig = new DRADEZA.Controls.uctOutputConfig();
            this.uctDocFolderNaming = new DRADEZA.Controls.UctDocFolderNaming();
            this.uctFtpServerSettings1 = new CommonControls.uctFtpServerSettings();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grBoxConfig.SuspendLayout();
            this.tableLayoutPanelConfig.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.BackgroundImage = global::OBSPluginOutputFtp.Properties.Resources.btn_vista_cancel_Off_130_30;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.ForeColor = global::System.Drawing.Color.White;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.BackgroundImage = global::OBSPluginOutputFtp.Properties.Resources.btn_vista_ok_Off_130_30;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = global::System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseLeave += new System.EventHandler(this.btnValider_MouseLeave);
            this.btnValider.MouseHover += new System.EventHandler(this.btnValider_MouseHover);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.grBoxConfig, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnValider, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnClose, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxCheckedModels);
            this.panel1.Controls.Add(this.labelModel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // comboBoxCheckedModels
            // 
            this.comboBoxCheckedModels.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCheckedModels, "comboBoxCheckedModels");
            this.comboBoxCheckedModels.Name = "comboBoxCheckedModels";
            // 
            // labelModel
            // 
            resources.ApplyResources(this.labelModel, "labelModel");
            this.labelModel.Name = "labelModel";
            // 
            // grBoxConfig
            // 
            this.grBoxConfig.Controls.Add(this.tableLayoutPanelConfig);
            this.grBoxConfig.ForeColor = global::System.Drawing.Color.Orange;
            resources.ApplyResources(this.grBoxConfig, "grBoxConfig");
            this.grBoxConfig.Name = "grBoxConfig";
            this.grBoxConfig.TabStop = false;
            this.grBoxConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // tableLayoutPanelConfig
            // 
            resources.ApplyResources(this.tableLayoutPanelConfig, "tableLayoutPanelConfig");
            this.tableLayoutPanelConfig.Controls.Add(this.uctOutputConfig, 0, 0);
            this.tableLayoutPanelConfig.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanelConfig.Controls.Add(this.tableLayoutPanel6, 0, 4);
            this.tableLayoutPanelConfig.Controls.Add(this.uctDocFolderNaming, 0, 3);
            this.tableLayoutPanelConfig.Controls.Add(this.uctFtpServerSettings1, 0, 2);
            this.tableLayoutPanelConfig.Name = "tableLayoutPanelConfig";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chbxXMLFileIndex);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // chbxXMLFileIndex
            // 
            resources.ApplyResources(this.chbxXMLFileIndex, "chbxXMLFileIndex");
            this.chbxXMLFileIndex.ForeColor = global::System.Drawing.Color.Black;
            this.chbxXMLFileIndex.Name = "chbxXMLFileIndex";
            this.chbxXMLFileIndex.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.linkLabelPdfKeyWord, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.checkBoxPdfKeyWord, 0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // linkLabelPdfKeyWord
            // 
            this.linkLabelPdfKeyWord.ActiveLinkColor = global::System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelPdfKeyWord, "linkLabelPdfKeyWord");
            this.linkLabelPdfKeyWord.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelPdfKeyWord.LinkBehavior = global::System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelPdfKeyWord.LinkColor = global::System.Drawing.Color.Black;
            this.linkLabelPdfKeyWord.Name = "linkLabelPdfKeyWord";
            this.linkLabelPdfKeyWord.TabStop = true;
            // 
            // checkBoxPdfKeyWord
            // 
            resources.ApplyResources(this.checkBoxPdfKeyWord, "checkBoxPdfKeyWord");
            this.checkBoxPdfKeyWord.Name = "checkBoxPdfKeyWord";
            this.checkBoxPdfKeyWord.UseVisualStyleBackColor = true;
            this.checkBoxPdfKeyWord.CheckedChanged += new System.EventHandler(this.checkBoxPdfKeyWord_CheckedChanged);
            // 
            // uctOutputConfig
            // 
            resources.ApplyResources(this.uctOutputConfig, "uctOutputConfig");
            this.uctOutputConfig.BackColor = global::System.Drawing.Color.White;
            this.uctOutputConfig.DocQuality = "";
            this.uctOutputConfig.DocType = "";
            this.uctOutputConfig.InputType = "";
            this.uctOutputConfig.Name = "uctOutputConfig";
            this.uctOutputConfig.OutputType = "";
            // 
            // uctDocFolderNaming
            // 
            resources.ApplyResources(this.uctDocFolderNaming, "uctDocFolderNaming");
            this.uctDocFolderNaming.DocNaming = "";
            this.uctDocFolderNaming.FolderNaming = "";
            this.uctDocFolderNaming.HasDocNaming = false;
            this.uctDocFolderNaming.HasFolderNaming = false;
            this.uctDocFolderNaming.Name = "uctDocFolderNaming";
            this.uctDocFolderNaming.RootFolder = "";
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
            // frmFtpOutPutSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFtpOutPutSetting";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmFtpOutPutSetting_Load);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grBoxConfig.ResumeLayout(false);
            this.tableLayoutPanelConfig.ResumeLayout(false);
            this.tableLayoutPanelConfig.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.ResumeLayout(false);
            Width = 640;
        }

        #endregion

        protected System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelModel;
        private DRADEZA.Controls.uctOutputConfig uctOutputConfig;
        private System.Windows.Forms.ComboBox comboBoxCheckedModels;
        private System.Windows.Forms.GroupBox grBoxConfig;
        private DRADEZA.Controls.UctDocFolderNaming uctDocFolderNaming;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelConfig;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.CheckBox checkBoxPdfKeyWord;
        private System.Windows.Forms.LinkLabel linkLabelPdfKeyWord;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chbxXMLFileIndex;
        private CommonControls.uctFtpServerSettings uctFtpServerSettings1;
    }
}
