/*
 * Builds a white dialog with a fixed single border and no maximize box, and fills the texts and
 * sizes of its controls from the form's resource file through ApplyResources. A root table stacks
 * three rows: a model combo box, a configuration group, and an OK/Cancel button panel. The
 * configuration group nests the output-config and folder-naming user controls with the
 * replace-file, XML-index and PDF-keyword check boxes. Each container's layout is suspended before
 * its children are added and resumed afterwards, so the layout is not recomputed for every
 * addition. Public properties and fields hand selected controls to outside code.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.ComponentModel;

namespace OBSPluginOutputWindowsFolder
{
    public partial class frmWindowsFolder : Form 
    {
        #region Component Designer generated code
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null; 

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components is null unless the designer created a container, so the null check lets
            // Dispose run on a form that has none.
            if(disposing && (components != null))
            {
                // This releases only the components registered in the container; the controls on
                // the form are released through its Controls collection by base.Dispose.
                components.Dispose();
            }
            // Always call the base Dispose last, after our own components, so the Form releases
            // its window handle and child controls.
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(global::OBSPluginOutputWindowsFolder.frmWindowsFolder));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.comboBoxCheckedModels = new System.Windows.Forms.ComboBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.groupBoxConfigurration = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxIndexFileXML = new System.Windows.Forms.CheckBox();
            this.checkBoxReplaceExistingFile = new System.Windows.Forms.CheckBox();
            this.UctOutputConfig = new DRADEZA.Controls.uctOutputConfig();
            this.UctDocFolderNaming = new DRADEZA.Controls.UctDocFolderNaming();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxPdfKeyWord = new System.Windows.Forms.CheckBox();
            this.linkLabelPdfKeyWord = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBoxConfigurration.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxConfigurration, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnValider);
            this.panel2.Controls.Add(this.btnClose);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.BackgroundImage = global::OBSPluginOutputWindowsFolder.Properties.Resources.btn_vista_ok_Off_130_30;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseLeave += new System.EventHandler(this.btnValider_MouseLeave);
            this.btnValider.MouseHover += new System.EventHandler(this.btnValider_MouseHover);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = global::OBSPluginOutputWindowsFolder.Properties.Resources.btn_vista_cancel_Off_130_30;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.comboBoxCheckedModels);
            this.panel4.Controls.Add(this.labelModel);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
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
            this.labelModel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelModel.Name = "labelModel";
            // 
            // groupBoxConfigurration
            // 
            this.groupBoxConfigurration.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBoxConfigurration, "groupBoxConfigurration");
            this.groupBoxConfigurration.Name = "groupBoxConfigurration";
            this.groupBoxConfigurration.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.UctOutputConfig, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.UctDocFolderNaming, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.checkBoxIndexFileXML, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxReplaceExistingFile, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // checkBoxIndexFileXML
            // 
            resources.ApplyResources(this.checkBoxIndexFileXML, "checkBoxIndexFileXML");
            this.checkBoxIndexFileXML.Name = "checkBoxIndexFileXML";
            this.checkBoxIndexFileXML.UseVisualStyleBackColor = true;
            // 
            // checkBoxReplaceExistingFile
            // 
            resources.ApplyResources(this.checkBoxReplaceExistingFile, "checkBoxReplaceExistingFile");
            this.checkBoxReplaceExistingFile.Name = "checkBoxReplaceExistingFile";
            this.checkBoxReplaceExistingFile.UseVisualStyleBackColor = true;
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
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.checkBoxPdfKeyWord, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.linkLabelPdfKeyWord, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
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
            // frmWindowsFolder
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmWindowsFolder";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmWindowsFolder_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.groupBoxConfigurration.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The public setter replaces only the field; the button already placed in panel2 stays on
        /// the form and keeps its handlers.
        /// </summary>
        public Button BtnValider
        {
            get
            {
                return this.btnValider;
            }
            set
            {
                this.btnValider = value;
            }
        }

        /// <summary>
        /// Other code reaches the model combo box through this property, while ShowLadModels
        /// rebinds its DataSource.
        /// </summary>
        public ComboBox ComboBoxCheckedModels
        {
            get
            {
                return this.comboBoxCheckedModels;
            }
            set
            {
                this.comboBoxCheckedModels = value;
            }
        }

        /// <summary>
        /// The CheckedChanged handler reads through this property, so a replaced instance must be
        /// the one on the form.
        /// </summary>
        public CheckBox CheckBoxPdfKeyWord
        {
            get
            {
                return this.checkBoxPdfKeyWord;
            }
            set
            {
                this.checkBoxPdfKeyWord = value;
            }
        }

        /// <summary>
        /// As with the other wrappers, assigning this property swaps only the field reference, and
        /// the label placed in tableLayoutPanel4 stays on the form.
        /// </summary>
        public LinkLabel LinkLabelPdfKeyWord
        {
            get
            {
                return this.linkLabelPdfKeyWord;
            }
            set
            {
                this.linkLabelPdfKeyWord = value;
            }
        }
       
        /// <summary>
        /// This is the root of the layout: panel4 sits in row 0, the configuration group in row 1
        /// and the button panel in row 2.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel4;
        private ComboBox comboBoxCheckedModels;
        private Label labelModel;
        private Panel panel2;
        private Button btnValider;
        private Button btnClose;
        private GroupBox groupBoxConfigurration;
        /// <summary>
        /// This stacks the output config in row 0, the two file check boxes in row 1, the naming
        /// control in row 2 and the keyword row in row 3.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Public because the output-type handler in the other partial file and outside callers
        /// read its combo boxes directly.
        /// </summary>
        public DRADEZA.Controls.uctOutputConfig UctOutputConfig;
        /// <summary>
        /// This starts with empty naming strings and both Has flags set to false, so it holds no
        /// naming until a caller sets these values.
        /// </summary>
        public DRADEZA.Controls.UctDocFolderNaming UctDocFolderNaming;
        private CheckBox checkBoxReplaceExistingFile;
        private CheckBox checkBoxIndexFileXML;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        private CheckBox checkBoxPdfKeyWord;
        private LinkLabel linkLabelPdfKeyWord;
        

        #endregion

    }
}
