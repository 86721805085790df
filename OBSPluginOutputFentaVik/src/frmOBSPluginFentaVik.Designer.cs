using System.ComponentModel;
using System.Windows.Forms;

namespace OBSPluginOutputFentaVik
{
    public partial class frmOBSPluginFentaVik
    {
        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout values (location, size, dock, texts no Traduction sets) come from
        /// frmOBSPluginFentaVik.resx; the table rows and columns are set here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(global::OBSPluginOutputFentaVik.frmOBSPluginFentaVik));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxConfiguration = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.UctOutputConfig = new DRADEZA.Controls.uctOutputConfig();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonGestionFinanciere = new System.Windows.Forms.RadioButton();
            this.labelFolderClassement = new System.Windows.Forms.Label();
            this.textBoxFolderClassement = new System.Windows.Forms.TextBox();
            this.btnBrowseFolder = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonPostOffice = new System.Windows.Forms.RadioButton();
            this.labelConfigXML = new System.Windows.Forms.Label();
            this.textBoxConfigXML = new System.Windows.Forms.TextBox();
            this.btnBrowseXML = new System.Windows.Forms.Button();
            this.labelConfigBAT = new System.Windows.Forms.Label();
            this.textBoxConfigBAT = new System.Windows.Forms.TextBox();
            this.btnBrowseBAT = new System.Windows.Forms.Button();
            this.labelObjectCourrier = new System.Windows.Forms.Label();
            this.textBoxObjectCourrier = new System.Windows.Forms.TextBox();
            this.UctDocFolderNaming = new DRADEZA.Controls.UctDocFolderNaming();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxPdfKeyWord = new System.Windows.Forms.CheckBox();
            this.linkLabelPdfKeyWord = new System.Windows.Forms.LinkLabel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxConfiguration.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxConfiguration, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelButtons, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBoxConfiguration
            // 
            resources.ApplyResources(this.groupBoxConfiguration, "groupBoxConfiguration");
            this.groupBoxConfiguration.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxConfiguration.Name = "groupBoxConfiguration";
            this.groupBoxConfiguration.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.UctOutputConfig, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.UctDocFolderNaming, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel5, 0, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // UctOutputConfig
            // 
            resources.ApplyResources(this.UctOutputConfig, "UctOutputConfig");
            ((System.Windows.Forms.Control)(this.UctOutputConfig)).BackColor = System.Drawing.Color.White;
            this.UctOutputConfig.DocQuality = "";
            this.UctOutputConfig.DocType = "";
            this.UctOutputConfig.InputType = "";
            ((System.Windows.Forms.Control)(this.UctOutputConfig)).Name = "UctOutputConfig";
            this.UctOutputConfig.OutputPDFAType = "";
            this.UctOutputConfig.OutputType = "";
            // 
            // tableLayoutPanel4 (financial management)
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel4.Controls.Add(this.radioButtonGestionFinanciere, 0, 0);
            this.tableLayoutPanel4.SetColumnSpan(this.radioButtonGestionFinanciere, 3);
            this.tableLayoutPanel4.Controls.Add(this.labelFolderClassement, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.textBoxFolderClassement, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.btnBrowseFolder, 2, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // radioButtonGestionFinanciere
            // 
            resources.ApplyResources(this.radioButtonGestionFinanciere, "radioButtonGestionFinanciere");
            this.radioButtonGestionFinanciere.Name = "radioButtonGestionFinanciere";
            this.radioButtonGestionFinanciere.UseVisualStyleBackColor = true;
            this.radioButtonGestionFinanciere.CheckedChanged += new System.EventHandler(this.radioButtonMode_CheckedChanged);
            // 
            // labelFolderClassement
            // 
            resources.ApplyResources(this.labelFolderClassement, "labelFolderClassement");
            this.labelFolderClassement.ForeColor = System.Drawing.Color.Black;
            this.labelFolderClassement.Name = "labelFolderClassement";
            // 
            // textBoxFolderClassement
            // 
            resources.ApplyResources(this.textBoxFolderClassement, "textBoxFolderClassement");
            this.textBoxFolderClassement.Name = "textBoxFolderClassement";
            // 
            // btnBrowseFolder
            // 
            resources.ApplyResources(this.btnBrowseFolder, "btnBrowseFolder");
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.UseVisualStyleBackColor = true;
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            // 
            // tableLayoutPanel3 (post office)
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.Controls.Add(this.radioButtonPostOffice, 0, 0);
            this.tableLayoutPanel3.SetColumnSpan(this.radioButtonPostOffice, 3);
            this.tableLayoutPanel3.Controls.Add(this.labelConfigXML, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.textBoxConfigXML, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.btnBrowseXML, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.labelConfigBAT, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.textBoxConfigBAT, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.btnBrowseBAT, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.labelObjectCourrier, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.textBoxObjectCourrier, 1, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // radioButtonPostOffice
            // 
            resources.ApplyResources(this.radioButtonPostOffice, "radioButtonPostOffice");
            this.radioButtonPostOffice.Name = "radioButtonPostOffice";
            this.radioButtonPostOffice.UseVisualStyleBackColor = true;
            this.radioButtonPostOffice.CheckedChanged += new System.EventHandler(this.radioButtonMode_CheckedChanged);
            // 
            // labelConfigXML
            // 
            resources.ApplyResources(this.labelConfigXML, "labelConfigXML");
            this.labelConfigXML.ForeColor = System.Drawing.Color.Black;
            this.labelConfigXML.Name = "labelConfigXML";
            // 
            // textBoxConfigXML
            // 
            resources.ApplyResources(this.textBoxConfigXML, "textBoxConfigXML");
            this.textBoxConfigXML.Name = "textBoxConfigXML";
            // 
            // btnBrowseXML
            // 
            resources.ApplyResources(this.btnBrowseXML, "btnBrowseXML");
            this.btnBrowseXML.Name = "btnBrowseXML";
            this.btnBrowseXML.UseVisualStyleBackColor = true;
            this.btnBrowseXML.Click += new System.EventHandler(this.btnBrowseXML_Click);
            // 
            // labelConfigBAT
            // 
            resources.ApplyResources(this.labelConfigBAT, "labelConfigBAT");
            this.labelConfigBAT.ForeColor = System.Drawing.Color.Black;
            this.labelConfigBAT.Name = "labelConfigBAT";
            // 
            // textBoxConfigBAT
            // 
            resources.ApplyResources(this.textBoxConfigBAT, "textBoxConfigBAT");
            this.textBoxConfigBAT.Name = "textBoxConfigBAT";
            // 
            // btnBrowseBAT
            // 
            resources.ApplyResources(this.btnBrowseBAT, "btnBrowseBAT");
            this.btnBrowseBAT.Name = "btnBrowseBAT";
            this.btnBrowseBAT.UseVisualStyleBackColor = true;
            this.btnBrowseBAT.Click += new System.EventHandler(this.btnBrowseBAT_Click);
            // 
            // labelObjectCourrier
            // 
            resources.ApplyResources(this.labelObjectCourrier, "labelObjectCourrier");
            this.labelObjectCourrier.ForeColor = System.Drawing.Color.Black;
            this.labelObjectCourrier.Name = "labelObjectCourrier";
            // 
            // textBoxObjectCourrier
            // 
            resources.ApplyResources(this.textBoxObjectCourrier, "textBoxObjectCourrier");
            this.textBoxObjectCourrier.Name = "textBoxObjectCourrier";
            // 
            // UctDocFolderNaming
            // 
            resources.ApplyResources(this.UctDocFolderNaming, "UctDocFolderNaming");
            this.UctDocFolderNaming.DocNaming = "";
            this.UctDocFolderNaming.FolderNaming = "";
            this.UctDocFolderNaming.HasDocNaming = false;
            this.UctDocFolderNaming.HasFolderNaming = false;
            ((System.Windows.Forms.Control)(this.UctDocFolderNaming)).Name = "UctDocFolderNaming";
            this.UctDocFolderNaming.RootFolder = "";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.checkBoxPdfKeyWord, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.linkLabelPdfKeyWord, 1, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // checkBoxPdfKeyWord
            // 
            resources.ApplyResources(this.checkBoxPdfKeyWord, "checkBoxPdfKeyWord");
            this.checkBoxPdfKeyWord.Name = "checkBoxPdfKeyWord";
            this.checkBoxPdfKeyWord.UseVisualStyleBackColor = true;
            this.checkBoxPdfKeyWord.CheckedChanged += new System.EventHandler(this.checkBoxPdfKeyWord_CheckedChanged);
            // 
            // linkLabelPdfKeyWord
            // 
            this.linkLabelPdfKeyWord.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelPdfKeyWord, "linkLabelPdfKeyWord");
            this.linkLabelPdfKeyWord.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelPdfKeyWord.LinkColor = System.Drawing.Color.Black;
            this.linkLabelPdfKeyWord.Name = "linkLabelPdfKeyWord";
            this.linkLabelPdfKeyWord.TabStop = true;
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.btnValider);
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Name = "panelButtons";
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.UseVisualStyleBackColor = false;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmOBSPluginFentaVik
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmOBSPluginFentaVik";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmOBSPluginFentaVik_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxConfiguration.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBoxConfiguration;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>Output format, quality and document type (read and set by the plugin).</summary>
        public DRADEZA.Controls.uctOutputConfig UctOutputConfig;
        private TableLayoutPanel tableLayoutPanel4;
        private RadioButton radioButtonGestionFinanciere;
        private Label labelFolderClassement;
        private TextBox textBoxFolderClassement;
        private Button btnBrowseFolder;
        private TableLayoutPanel tableLayoutPanel3;
        private RadioButton radioButtonPostOffice;
        private Label labelConfigXML;
        private TextBox textBoxConfigXML;
        private Button btnBrowseXML;
        private Label labelConfigBAT;
        private TextBox textBoxConfigBAT;
        private Button btnBrowseBAT;
        private Label labelObjectCourrier;
        private TextBox textBoxObjectCourrier;
        /// <summary>Folder and document naming (the plugin opens the naming dialogs from its links).</summary>
        public DRADEZA.Controls.UctDocFolderNaming UctDocFolderNaming;
        private TableLayoutPanel tableLayoutPanel5;
        private CheckBox checkBoxPdfKeyWord;
        private LinkLabel linkLabelPdfKeyWord;
        private Panel panelButtons;
        /// <summary>Saves the settings (the plugin handles Click).</summary>
        public Button btnValider;
        private Button btnClose;

        #endregion
    }
}
