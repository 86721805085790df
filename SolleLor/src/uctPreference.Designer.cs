namespace SolleLor
{
    partial class uctPreference
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPreference));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.headerInformation = new OPI.HeaderInformation();
            this.gbxConfig = new System.Windows.Forms.GroupBox();
            this.CbxIsIntegratedFolder = new System.Windows.Forms.CheckBox();
            this.CbxIsIntegratedDocs = new System.Windows.Forms.CheckBox();
            this.gbxListe = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxEditableList = new System.Windows.Forms.CheckBox();
            this.chkListeCentralise = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.cmdPath = new System.Windows.Forms.Button();
            this.checkBoxAllowEditLists = new System.Windows.Forms.CheckBox();
            this.labelSelectSGBD = new System.Windows.Forms.Label();
            this.cmbBoxSGBD = new System.Windows.Forms.ComboBox();
            this.checkBoxAddItemEditableFixedepthList = new System.Windows.Forms.CheckBox();
            this.labelListNbItems = new System.Windows.Forms.Label();
            this.numericUpDownNbItems = new System.Windows.Forms.NumericUpDown();
            this.gbxLangueOCR = new System.Windows.Forms.GroupBox();
            this.lvwLangue = new System.Windows.Forms.ListView();
            this.groupBoxMSQConfig = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxReplaceCaracter = new System.Windows.Forms.TextBox();
            this.labelChoiceReplaceIllegalChar = new System.Windows.Forms.Label();
            this.numericUpDownMaxTryTime = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPeriodicity = new System.Windows.Forms.NumericUpDown();
            this.labelMaxTryTimes = new System.Windows.Forms.Label();
            this.labelPeriodicity = new System.Windows.Forms.Label();
            this.chkActivationInfoBulles = new System.Windows.Forms.CheckBox();
            this.chkActivationModeService = new System.Windows.Forms.CheckBox();
            this.emailNotificationUct1 = new OPI.EmailNotificationUct();
            this.groupBoxOrcOptions = new System.Windows.Forms.GroupBox();
            this.linkConfigureAbbyyDictionary = new System.Windows.Forms.LinkLabel();
            this.checkBoxUseAbbyyDictionary = new System.Windows.Forms.CheckBox();
            this.checkBoxActivateProcess = new System.Windows.Forms.CheckBox();
            this.uctProxy1 = new OPI.ProxyUct();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbxConfig.SuspendLayout();
            this.gbxListe.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNbItems)).BeginInit();
            this.gbxLangueOCR.SuspendLayout();
            this.groupBoxMSQConfig.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxTryTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPeriodicity)).BeginInit();
            this.groupBoxOrcOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.headerInformation, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbxConfig, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gbxListe, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.gbxLangueOCR, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxMSQConfig, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.emailNotificationUct1, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxOrcOptions, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.uctProxy1, 0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // headerInformation
            // 
            this.headerInformation.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerInformation, "headerInformation");
            this.headerInformation.ForeColor = System.Drawing.Color.Orange;
            this.headerInformation.Name = "headerInformation";
            // 
            // gbxConfig
            // 
            this.gbxConfig.Controls.Add(this.CbxIsIntegratedFolder);
            this.gbxConfig.Controls.Add(this.CbxIsIntegratedDocs);
            resources.ApplyResources(this.gbxConfig, "gbxConfig");
            this.gbxConfig.ForeColor = System.Drawing.Color.Orange;
            this.gbxConfig.Name = "gbxConfig";
            this.gbxConfig.TabStop = false;
            // 
            // CbxIsIntegratedFolder
            // 
            resources.ApplyResources(this.CbxIsIntegratedFolder, "CbxIsIntegratedFolder");
            this.CbxIsIntegratedFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CbxIsIntegratedFolder.Name = "CbxIsIntegratedFolder";
            this.CbxIsIntegratedFolder.UseVisualStyleBackColor = true;
            this.CbxIsIntegratedFolder.CheckedChanged += new System.EventHandler(this.CbxIsIntegratedFolder_CheckedChanged);
            // 
            // CbxIsIntegratedDocs
            // 
            resources.ApplyResources(this.CbxIsIntegratedDocs, "CbxIsIntegratedDocs");
            this.CbxIsIntegratedDocs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CbxIsIntegratedDocs.Name = "CbxIsIntegratedDocs";
            this.CbxIsIntegratedDocs.UseVisualStyleBackColor = true;
            this.CbxIsIntegratedDocs.CheckedChanged += new System.EventHandler(this.CbxIsIntegratedDocs_CheckedChanged);
            // 
            // gbxListe
            // 
            resources.ApplyResources(this.gbxListe, "gbxListe");
            this.gbxListe.Controls.Add(this.tableLayoutPanel2);
            this.gbxListe.ForeColor = System.Drawing.Color.Orange;
            this.gbxListe.Name = "gbxListe";
            this.gbxListe.TabStop = false;
            this.gbxListe.UseCompatibleTextRendering = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.checkBoxEditableList, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkListeCentralise, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxAllowEditLists, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelSelectSGBD, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.cmbBoxSGBD, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxAddItemEditableFixedepthList, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelListNbItems, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.numericUpDownNbItems, 2, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // checkBoxEditableList
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.checkBoxEditableList, 3);
            resources.ApplyResources(this.checkBoxEditableList, "checkBoxEditableList");
            this.checkBoxEditableList.ForeColor = System.Drawing.Color.Black;
            this.checkBoxEditableList.Name = "checkBoxEditableList";
            this.checkBoxEditableList.UseVisualStyleBackColor = true;
            this.checkBoxEditableList.CheckedChanged += new System.EventHandler(this.checkBoxEditableList_CheckedChanged);
            // 
            // chkListeCentralise
            // 
            resources.ApplyResources(this.chkListeCentralise, "chkListeCentralise");
            this.chkListeCentralise.ForeColor = System.Drawing.Color.Black;
            this.chkListeCentralise.Name = "chkListeCentralise";
            this.chkListeCentralise.UseVisualStyleBackColor = true;
            this.chkListeCentralise.CheckedChanged += new System.EventHandler(this.chkListeCentralise_CheckedChanged);
            // 
            // panel2
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.panel2, 3);
            this.panel2.Controls.Add(this.txtPath);
            this.panel2.Controls.Add(this.cmdPath);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.ForeColor = System.Drawing.Color.Black;
            this.panel2.Name = "panel2";
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            // 
            // cmdPath
            // 
            this.cmdPath.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.cmdPath, "cmdPath");
            this.cmdPath.Name = "cmdPath";
            this.cmdPath.UseVisualStyleBackColor = true;
            this.cmdPath.Click += new System.EventHandler(this.cmdPath_Click);
            // 
            // checkBoxAllowEditLists
            // 
            resources.ApplyResources(this.checkBoxAllowEditLists, "checkBoxAllowEditLists");
            this.tableLayoutPanel2.SetColumnSpan(this.checkBoxAllowEditLists, 2);
            this.checkBoxAllowEditLists.ForeColor = System.Drawing.Color.Black;
            this.checkBoxAllowEditLists.Name = "checkBoxAllowEditLists";
            this.checkBoxAllowEditLists.UseVisualStyleBackColor = true;
            this.checkBoxAllowEditLists.CheckedChanged += new System.EventHandler(this.checkBoxAllowEditLists_CheckedChanged);
            // 
            // labelSelectSGBD
            // 
            resources.ApplyResources(this.labelSelectSGBD, "labelSelectSGBD");
            this.labelSelectSGBD.ForeColor = System.Drawing.Color.Black;
            this.labelSelectSGBD.Name = "labelSelectSGBD";
            // 
            // cmbBoxSGBD
            // 
            resources.ApplyResources(this.cmbBoxSGBD, "cmbBoxSGBD");
            this.cmbBoxSGBD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxSGBD.FormattingEnabled = true;
            this.cmbBoxSGBD.Items.AddRange(new object[] {
            resources.GetString("cmbBoxSGBD.Items"),
            resources.GetString("cmbBoxSGBD.Items1")});
            this.cmbBoxSGBD.Name = "cmbBoxSGBD";
            this.cmbBoxSGBD.SelectedIndexChanged += new System.EventHandler(this.cmbBoxSGBD_SelectedIndexChanged);
            // 
            // checkBoxAddItemEditableFixedepthList
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.checkBoxAddItemEditableFixedepthList, 3);
            resources.ApplyResources(this.checkBoxAddItemEditableFixedepthList, "checkBoxAddItemEditableFixedepthList");
            this.checkBoxAddItemEditableFixedepthList.ForeColor = System.Drawing.Color.Black;
            this.checkBoxAddItemEditableFixedepthList.Name = "checkBoxAddItemEditableFixedepthList";
            this.checkBoxAddItemEditableFixedepthList.UseVisualStyleBackColor = true;
            this.checkBoxAddItemEditableFixedepthList.CheckedChanged += new System.EventHandler(this.checkBoxAddItemEditableFixedepthList_CheckedChanged);
            // 
            // labelListNbItems
            // 
            resources.ApplyResources(this.labelListNbItems, "labelListNbItems");
            this.tableLayoutPanel2.SetColumnSpan(this.labelListNbItems, 2);
            this.labelListNbItems.ForeColor = System.Drawing.Color.Black;
            this.labelListNbItems.Name = "labelListNbItems";
            // 
            // numericUpDownNbItems
            // 
            resources.ApplyResources(this.numericUpDownNbItems, "numericUpDownNbItems");
            this.numericUpDownNbItems.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDownNbItems.Name = "numericUpDownNbItems";
            this.numericUpDownNbItems.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDownNbItems.Leave += new System.EventHandler(this.numericUpDownNbItems_Leave);
            // 
            // gbxLangueOCR
            // 
            resources.ApplyResources(this.gbxLangueOCR, "gbxLangueOCR");
            this.gbxLangueOCR.Controls.Add(this.lvwLangue);
            this.gbxLangueOCR.ForeColor = System.Drawing.Color.Orange;
            this.gbxLangueOCR.Name = "gbxLangueOCR";
            this.gbxLangueOCR.TabStop = false;
            // 
            // lvwLangue
            // 
            this.lvwLangue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvwLangue.CheckBoxes = true;
            resources.ApplyResources(this.lvwLangue, "lvwLangue");
            this.lvwLangue.GridLines = true;
            this.lvwLangue.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("lvwLangue.Groups")))});
            this.lvwLangue.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items8"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items9"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items10"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items11"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items12"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items13"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items14"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items15"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items16"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items17"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items18"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items19"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items20"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items21"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items22"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items23"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items24"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items25"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items26"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items27"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items28"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items29"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items30"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items31"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items32"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items33"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items34"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvwLangue.Items35")))});
            this.lvwLangue.Name = "lvwLangue";
            this.lvwLangue.ShowGroups = false;
            this.lvwLangue.UseCompatibleStateImageBehavior = false;
            this.lvwLangue.View = System.Windows.Forms.View.SmallIcon;
            this.lvwLangue.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwLangue_ItemChecked);
            // 
            // groupBoxMSQConfig
            // 
            this.groupBoxMSQConfig.Controls.Add(this.panel1);
            resources.ApplyResources(this.groupBoxMSQConfig, "groupBoxMSQConfig");
            this.groupBoxMSQConfig.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxMSQConfig.Name = "groupBoxMSQConfig";
            this.groupBoxMSQConfig.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.textBoxReplaceCaracter);
            this.panel1.Controls.Add(this.labelChoiceReplaceIllegalChar);
            this.panel1.Controls.Add(this.numericUpDownMaxTryTime);
            this.panel1.Controls.Add(this.numericUpDownPeriodicity);
            this.panel1.Controls.Add(this.labelMaxTryTimes);
            this.panel1.Controls.Add(this.labelPeriodicity);
            this.panel1.Controls.Add(this.chkActivationInfoBulles);
            this.panel1.Controls.Add(this.chkActivationModeService);
            this.panel1.Name = "panel1";
            // 
            // textBoxReplaceCaracter
            // 
            resources.ApplyResources(this.textBoxReplaceCaracter, "textBoxReplaceCaracter");
            this.textBoxReplaceCaracter.ForeColor = System.Drawing.Color.Black;
            this.textBoxReplaceCaracter.Name = "textBoxReplaceCaracter";
            this.textBoxReplaceCaracter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxReplaceCaracter_KeyPress);
            this.textBoxReplaceCaracter.Leave += new System.EventHandler(this.textBoxReplaceCaracter_Leave);
            // 
            // labelChoiceReplaceIllegalChar
            // 
            resources.ApplyResources(this.labelChoiceReplaceIllegalChar, "labelChoiceReplaceIllegalChar");
            this.labelChoiceReplaceIllegalChar.ForeColor = System.Drawing.Color.Black;
            this.labelChoiceReplaceIllegalChar.Name = "labelChoiceReplaceIllegalChar";
            // 
            // numericUpDownMaxTryTime
            // 
            resources.ApplyResources(this.numericUpDownMaxTryTime, "numericUpDownMaxTryTime");
            this.numericUpDownMaxTryTime.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericUpDownMaxTryTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaxTryTime.Name = "numericUpDownMaxTryTime";
            this.numericUpDownMaxTryTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaxTryTime.Leave += new System.EventHandler(this.numericUpDownMaxTryTime_Leave);
            // 
            // numericUpDownPeriodicity
            // 
            resources.ApplyResources(this.numericUpDownPeriodicity, "numericUpDownPeriodicity");
            this.numericUpDownPeriodicity.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericUpDownPeriodicity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPeriodicity.Name = "numericUpDownPeriodicity";
            this.numericUpDownPeriodicity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPeriodicity.Leave += new System.EventHandler(this.numericUpDownPeriodicity_Leave);
            // 
            // labelMaxTryTimes
            // 
            resources.ApplyResources(this.labelMaxTryTimes, "labelMaxTryTimes");
            this.labelMaxTryTimes.ForeColor = System.Drawing.Color.Black;
            this.labelMaxTryTimes.Name = "labelMaxTryTimes";
            // 
            // labelPeriodicity
            // 
            resources.ApplyResources(this.labelPeriodicity, "labelPeriodicity");
            this.labelPeriodicity.ForeColor = System.Drawing.Color.Black;
            this.labelPeriodicity.Name = "labelPeriodicity";
            // 
            // chkActivationInfoBulles
            // 
            resources.ApplyResources(this.chkActivationInfoBulles, "chkActivationInfoBulles");
            this.chkActivationInfoBulles.ForeColor = System.Drawing.Color.Black;
            this.chkActivationInfoBulles.Name = "chkActivationInfoBulles";
            this.chkActivationInfoBulles.UseVisualStyleBackColor = true;
            this.chkActivationInfoBulles.CheckedChanged += new System.EventHandler(this.chkActivationInfoBulles_CheckedChanged);
            // 
            // chkActivationModeService
            // 
            resources.ApplyResources(this.chkActivationModeService, "chkActivationModeService");
            this.chkActivationModeService.ForeColor = System.Drawing.Color.Black;
            this.chkActivationModeService.Name = "chkActivationModeService";
            this.chkActivationModeService.UseVisualStyleBackColor = true;
            this.chkActivationModeService.CheckedChanged += new System.EventHandler(this.chkActivationModeService_CheckedChanged);
            // 
            // emailNotificationUct1
            // 
            resources.ApplyResources(this.emailNotificationUct1, "emailNotificationUct1");
            this.emailNotificationUct1.Name = "emailNotificationUct1";
            // 
            // groupBoxOrcOptions
            // 
            this.groupBoxOrcOptions.Controls.Add(this.linkConfigureAbbyyDictionary);
            this.groupBoxOrcOptions.Controls.Add(this.checkBoxUseAbbyyDictionary);
            this.groupBoxOrcOptions.Controls.Add(this.checkBoxActivateProcess);
            resources.ApplyResources(this.groupBoxOrcOptions, "groupBoxOrcOptions");
            this.groupBoxOrcOptions.ForeColor = System.Drawing.Color.FromArgb(0, 149, 153);
            this.groupBoxOrcOptions.Name = "groupBoxOrcOptions";
            this.groupBoxOrcOptions.TabStop = false;
            // 
            // linkConfigureAbbyyDictionary
            // 
            this.linkConfigureAbbyyDictionary.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkConfigureAbbyyDictionary, "linkConfigureAbbyyDictionary");
            this.linkConfigureAbbyyDictionary.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkConfigureAbbyyDictionary.ForeColor = System.Drawing.Color.Black;
            this.linkConfigureAbbyyDictionary.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkConfigureAbbyyDictionary.LinkColor = System.Drawing.Color.Black;
            this.linkConfigureAbbyyDictionary.Name = "linkConfigureAbbyyDictionary";
            this.linkConfigureAbbyyDictionary.TabStop = true;
            this.linkConfigureAbbyyDictionary.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkConfigureAbbyyDictionary_LinkClicked);
            // 
            // checkBoxUseAbbyyDictionary
            // 
            resources.ApplyResources(this.checkBoxUseAbbyyDictionary, "checkBoxUseAbbyyDictionary");
            this.checkBoxUseAbbyyDictionary.Name = "checkBoxUseAbbyyDictionary";
            this.checkBoxUseAbbyyDictionary.UseVisualStyleBackColor = true;
            this.checkBoxUseAbbyyDictionary.CheckedChanged += new System.EventHandler(this.checkBoxUseAbbyyDictionary_CheckedChanged);
            // 
            // checkBoxActivateProcess
            // 
            resources.ApplyResources(this.checkBoxActivateProcess, "checkBoxActivateProcess");
            this.checkBoxActivateProcess.ForeColor = System.Drawing.Color.Black;
            this.checkBoxActivateProcess.Name = "checkBoxActivateProcess";
            this.checkBoxActivateProcess.UseVisualStyleBackColor = true;
            this.checkBoxActivateProcess.CheckedChanged += new System.EventHandler(this.checkBoxActivateProcess_CheckedChanged);
            // 
            // uctProxy1
            // 
            resources.ApplyResources(this.uctProxy1, "uctProxy1");
            this.uctProxy1.Name = "uctProxy1";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "configurer.png");
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // uctPreference
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "uctPreference";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbxConfig.ResumeLayout(false);
            this.gbxConfig.PerformLayout();
            this.gbxListe.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNbItems)).EndInit();
            this.gbxLangueOCR.ResumeLayout(false);
            this.groupBoxMSQConfig.ResumeLayout(false);
            this.groupBoxMSQConfig.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxTryTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPeriodicity)).EndInit();
            this.groupBoxOrcOptions.ResumeLayout(false);
            this.groupBoxOrcOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private OPI.HeaderInformation headerInformation;
        private System.Windows.Forms.GroupBox gbxConfig;
        private System.Windows.Forms.CheckBox CbxIsIntegratedFolder;
        private System.Windows.Forms.CheckBox CbxIsIntegratedDocs;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.GroupBox groupBoxMSQConfig;
        private System.Windows.Forms.NumericUpDown numericUpDownPeriodicity;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxTryTime;
        private System.Windows.Forms.Label labelPeriodicity;
        private System.Windows.Forms.Label labelMaxTryTimes;
        private System.Windows.Forms.GroupBox gbxListe;
        private System.Windows.Forms.GroupBox gbxLangueOCR;
        private System.Windows.Forms.CheckBox chkActivationInfoBulles;
        private System.Windows.Forms.ListView lvwLangue;
        private System.Windows.Forms.CheckBox chkListeCentralise;
        private OPI.EmailNotificationUct emailNotificationUct1;
        private System.Windows.Forms.CheckBox chkActivationModeService;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private OPI.ProxyUct uctProxy1;
        private System.Windows.Forms.CheckBox checkBoxAllowEditLists;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label labelSelectSGBD;
        private System.Windows.Forms.ComboBox cmbBoxSGBD;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button cmdPath;
        private System.Windows.Forms.CheckBox checkBoxEditableList;
        private System.Windows.Forms.CheckBox checkBoxAddItemEditableFixedepthList;
        private System.Windows.Forms.Label labelListNbItems;
        private System.Windows.Forms.NumericUpDown numericUpDownNbItems;
        private System.Windows.Forms.TextBox textBoxReplaceCaracter;
        private System.Windows.Forms.Label labelChoiceReplaceIllegalChar;
        private System.Windows.Forms.GroupBox groupBoxOrcOptions;
        private System.Windows.Forms.LinkLabel linkConfigureAbbyyDictionary;
        private System.Windows.Forms.CheckBox checkBoxUseAbbyyDictionary;
        private System.Windows.Forms.CheckBox checkBoxActivateProcess;
    }
}
