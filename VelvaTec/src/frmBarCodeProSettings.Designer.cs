namespace VelvaTec
{
    partial class frmBarCodeProSettings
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBarCodeProSettings));
            this.tabConfigBarCode = new System.Windows.Forms.TabControl();
            this.tabValueBarCode = new System.Windows.Forms.TabPage();
            this.panelValues = new System.Windows.Forms.Panel();
            this.grpBarCodeProValues = new System.Windows.Forms.GroupBox();
            this.lblValueName8 = new System.Windows.Forms.Label();
            this.txtBarCodeValueName8 = new System.Windows.Forms.TextBox();
            this.lblValueName7 = new System.Windows.Forms.Label();
            this.txtBarCodeValueName7 = new System.Windows.Forms.TextBox();
            this.lblValueName6 = new System.Windows.Forms.Label();
            this.txtBarCodeValueName6 = new System.Windows.Forms.TextBox();
            this.lblValueName5 = new System.Windows.Forms.Label();
            this.txtBarCodeValueName5 = new System.Windows.Forms.TextBox();
            this.lblValueName4 = new System.Windows.Forms.Label();
            this.txtBarCodeValueName4 = new System.Windows.Forms.TextBox();
            this.lblValueSeparator = new System.Windows.Forms.Label();
            this.lblValueName3 = new System.Windows.Forms.Label();
            this.lblValueName2 = new System.Windows.Forms.Label();
            this.lblValueName1 = new System.Windows.Forms.Label();
            this.txtBarCodeValueName3 = new System.Windows.Forms.TextBox();
            this.txtBarCodeValueName2 = new System.Windows.Forms.TextBox();
            this.txtBarCodeValueName1 = new System.Windows.Forms.TextBox();
            this.cmbBarCodeSeparator = new System.Windows.Forms.ComboBox();
            this.tabZones = new System.Windows.Forms.TabPage();
            this.panelZones = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.grpxZones = new System.Windows.Forms.GroupBox();
            this.zone1 = new global::VelvaTec.uctZoneCoordinates();
            this.zone2 = new global::VelvaTec.uctZoneCoordinates();
            this.zone3 = new global::VelvaTec.uctZoneCoordinates();
            this.zone4 = new global::VelvaTec.uctZoneCoordinates();
            this.chkUseZones = new System.Windows.Forms.CheckBox();
            this.tabFilter = new System.Windows.Forms.TabPage();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.grpxFilter = new System.Windows.Forms.GroupBox();
            this.chkBarCodeLength = new System.Windows.Forms.CheckBox();
            this.chkEndBarCode = new System.Windows.Forms.CheckBox();
            this.barCodeLength = new System.Windows.Forms.NumericUpDown();
            this.chkBeginBarCode = new System.Windows.Forms.CheckBox();
            this.chkMotif = new System.Windows.Forms.CheckBox();
            this.txtMotif = new System.Windows.Forms.TextBox();
            this.tabDecoupe = new System.Windows.Forms.TabPage();
            this.panelSplitMethod = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.grpxDecoupe = new System.Windows.Forms.GroupBox();
            this.chkbxDeleteFirstPage = new System.Windows.Forms.CheckBox();
            this.chkbxSameBarcode = new System.Windows.Forms.CheckBox();
            this.rdbPredecoupage = new System.Windows.Forms.RadioButton();
            this.rdbPostDecoupage = new System.Windows.Forms.RadioButton();
            this.tabOptionsBarCode39 = new System.Windows.Forms.TabPage();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.ckHasChecksum = new System.Windows.Forms.CheckBox();
            this.ckIsCode39WithoutAsterisk = new System.Windows.Forms.CheckBox();
            this.tabOptions2DBarCode = new System.Windows.Forms.TabPage();
            this.groupBoxOptions2DBarcode = new System.Windows.Forms.GroupBox();
            this.ckEnableAdvancedExtractionMode = new System.Windows.Forms.CheckBox();
            this.comboBoxCodePage = new System.Windows.Forms.ComboBox();
            this.labelCodePage = new System.Windows.Forms.Label();
            this.ckContainsBinaryData = new System.Windows.Forms.CheckBox();
            this.tabOptionsUANUPCBarCode = new System.Windows.Forms.TabPage();
            this.groupBoxEANUPCBarcode = new System.Windows.Forms.GroupBox();
            this.comboBoxSuppType = new System.Windows.Forms.ComboBox();
            this.labelSuppType = new System.Windows.Forms.Label();
            this.tabOptionsCodabar = new System.Windows.Forms.TabPage();
            this.groupBoxOptionsCodabar = new System.Windows.Forms.GroupBox();
            this.ckStartStopCaracter = new System.Windows.Forms.CheckBox();
            this.AdvancedDetectionOptionTab = new System.Windows.Forms.TabPage();
            this.ProCodeAdvancedSettingsPanel = new System.Windows.Forms.Panel();
            this.editProCodeAdvancedSettings = new System.Windows.Forms.CheckBox();
            this.txtStrechRatio = new System.Windows.Forms.TextBox();
            this.StrechRatiolabel = new System.Windows.Forms.Label();
            this.costumizeProCodeAdvancedSettings = new System.Windows.Forms.CheckBox();
            this.tabAdvancedOptions = new System.Windows.Forms.TabPage();
            this.panelICR = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.grpxAdvanced = new System.Windows.Forms.GroupBox();
            this.barcodeSpace2 = new System.Windows.Forms.NumericUpDown();
            this.lblBarcodeSpace2 = new System.Windows.Forms.Label();
            this.txtBarcodeValue2 = new System.Windows.Forms.TextBox();
            this.lblBarCodeValue2 = new System.Windows.Forms.Label();
            this.barcodeSpace1 = new System.Windows.Forms.NumericUpDown();
            this.lblBarcodeSpace1 = new System.Windows.Forms.Label();
            this.txtBarcodeValue1 = new System.Windows.Forms.TextBox();
            this.lblBarCodeValue1 = new System.Windows.Forms.Label();
            this.chkOCRRecognition = new System.Windows.Forms.CheckBox();
            this.cmbBarCodeType = new System.Windows.Forms.ComboBox();
            this.grpBarCodeProType = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelValidation = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnValider = new System.Windows.Forms.Button();
            this.panelGlobal = new System.Windows.Forms.Panel();
            this.tabConfigBarCode.SuspendLayout();
            this.tabValueBarCode.SuspendLayout();
            this.panelValues.SuspendLayout();
            this.grpBarCodeProValues.SuspendLayout();
            this.tabZones.SuspendLayout();
            this.panelZones.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.grpxZones.SuspendLayout();
            this.tabFilter.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.grpxFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barCodeLength)).BeginInit();
            this.tabDecoupe.SuspendLayout();
            this.panelSplitMethod.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.grpxDecoupe.SuspendLayout();
            this.tabOptionsBarCode39.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.tabOptions2DBarCode.SuspendLayout();
            this.groupBoxOptions2DBarcode.SuspendLayout();
            this.tabOptionsUANUPCBarCode.SuspendLayout();
            this.groupBoxEANUPCBarcode.SuspendLayout();
            this.tabOptionsCodabar.SuspendLayout();
            this.groupBoxOptionsCodabar.SuspendLayout();
            this.AdvancedDetectionOptionTab.SuspendLayout();
            this.ProCodeAdvancedSettingsPanel.SuspendLayout();
            this.tabAdvancedOptions.SuspendLayout();
            this.panelICR.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.grpxAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeSpace2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeSpace1)).BeginInit();
            this.grpBarCodeProType.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelValidation.SuspendLayout();
            this.panelGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabConfigBarCode
            // 
            this.tabConfigBarCode.Controls.Add(this.tabValueBarCode);
            this.tabConfigBarCode.Controls.Add(this.tabZones);
            this.tabConfigBarCode.Controls.Add(this.tabFilter);
            this.tabConfigBarCode.Controls.Add(this.tabDecoupe);
            this.tabConfigBarCode.Controls.Add(this.tabOptionsBarCode39);
            this.tabConfigBarCode.Controls.Add(this.tabOptions2DBarCode);
            this.tabConfigBarCode.Controls.Add(this.tabOptionsUANUPCBarCode);
            this.tabConfigBarCode.Controls.Add(this.tabOptionsCodabar);
            this.tabConfigBarCode.Controls.Add(this.AdvancedDetectionOptionTab);
            resources.ApplyResources(this.tabConfigBarCode, "tabConfigBarCode");
            this.tabConfigBarCode.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabConfigBarCode.Multiline = true;
            this.tabConfigBarCode.Name = "tabConfigBarCode";
            this.tabConfigBarCode.SelectedIndex = 0;
            this.tabConfigBarCode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabConfigBarCode_DrawItem);
            // 
            // tabValueBarCode
            // 
            this.tabValueBarCode.BackColor = System.Drawing.Color.White;
            this.tabValueBarCode.Controls.Add(this.panelValues);
            resources.ApplyResources(this.tabValueBarCode, "tabValueBarCode");
            this.tabValueBarCode.Name = "tabValueBarCode";
            this.tabValueBarCode.UseVisualStyleBackColor = true;
            // 
            // panelValues
            // 
            this.panelValues.Controls.Add(this.grpBarCodeProValues);
            resources.ApplyResources(this.panelValues, "panelValues");
            this.panelValues.Name = "panelValues";
            // 
            // grpBarCodeProValues
            // 
            this.grpBarCodeProValues.Controls.Add(this.lblValueName8);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName8);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName7);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName7);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName6);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName6);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName5);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName5);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName4);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName4);
            this.grpBarCodeProValues.Controls.Add(this.lblValueSeparator);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName3);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName2);
            this.grpBarCodeProValues.Controls.Add(this.lblValueName1);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName3);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName2);
            this.grpBarCodeProValues.Controls.Add(this.txtBarCodeValueName1);
            this.grpBarCodeProValues.Controls.Add(this.cmbBarCodeSeparator);
            resources.ApplyResources(this.grpBarCodeProValues, "grpBarCodeProValues");
            this.grpBarCodeProValues.ForeColor = System.Drawing.Color.Orange;
            this.grpBarCodeProValues.Name = "grpBarCodeProValues";
            this.grpBarCodeProValues.TabStop = false;
            // 
            // lblValueName8
            // 
            resources.ApplyResources(this.lblValueName8, "lblValueName8");
            this.lblValueName8.ForeColor = System.Drawing.Color.Black;
            this.lblValueName8.Name = "lblValueName8";
            // 
            // txtBarCodeValueName8
            // 
            resources.ApplyResources(this.txtBarCodeValueName8, "txtBarCodeValueName8");
            this.txtBarCodeValueName8.Name = "txtBarCodeValueName8";
            // 
            // lblValueName7
            // 
            resources.ApplyResources(this.lblValueName7, "lblValueName7");
            this.lblValueName7.ForeColor = System.Drawing.Color.Black;
            this.lblValueName7.Name = "lblValueName7";
            // 
            // txtBarCodeValueName7
            // 
            resources.ApplyResources(this.txtBarCodeValueName7, "txtBarCodeValueName7");
            this.txtBarCodeValueName7.Name = "txtBarCodeValueName7";
            // 
            // lblValueName6
            // 
            resources.ApplyResources(this.lblValueName6, "lblValueName6");
            this.lblValueName6.ForeColor = System.Drawing.Color.Black;
            this.lblValueName6.Name = "lblValueName6";
            // 
            // txtBarCodeValueName6
            // 
            resources.ApplyResources(this.txtBarCodeValueName6, "txtBarCodeValueName6");
            this.txtBarCodeValueName6.Name = "txtBarCodeValueName6";
            // 
            // lblValueName5
            // 
            resources.ApplyResources(this.lblValueName5, "lblValueName5");
            this.lblValueName5.ForeColor = System.Drawing.Color.Black;
            this.lblValueName5.Name = "lblValueName5";
            // 
            // txtBarCodeValueName5
            // 
            resources.ApplyResources(this.txtBarCodeValueName5, "txtBarCodeValueName5");
            this.txtBarCodeValueName5.Name = "txtBarCodeValueName5";
            // 
            // lblValueName4
            // 
            resources.ApplyResources(this.lblValueName4, "lblValueName4");
            this.lblValueName4.ForeColor = System.Drawing.Color.Black;
            this.lblValueName4.Name = "lblValueName4";
            // 
            // txtBarCodeValueName4
            // 
            resources.ApplyResources(this.txtBarCodeValueName4, "txtBarCodeValueName4");
            this.txtBarCodeValueName4.Name = "txtBarCodeValueName4";
            // 
            // lblValueSeparator
            // 
            resources.ApplyResources(this.lblValueSeparator, "lblValueSeparator");
            this.lblValueSeparator.ForeColor = System.Drawing.Color.Black;
            this.lblValueSeparator.Name = "lblValueSeparator";
            // 
            // lblValueName3
            // 
            resources.ApplyResources(this.lblValueName3, "lblValueName3");
            this.lblValueName3.ForeColor = System.Drawing.Color.Black;
            this.lblValueName3.Name = "lblValueName3";
            // 
            // lblValueName2
            // 
            resources.ApplyResources(this.lblValueName2, "lblValueName2");
            this.lblValueName2.ForeColor = System.Drawing.Color.Black;
            this.lblValueName2.Name = "lblValueName2";
            // 
            // lblValueName1
            // 
            resources.ApplyResources(this.lblValueName1, "lblValueName1");
            this.lblValueName1.ForeColor = System.Drawing.Color.Black;
            this.lblValueName1.Name = "lblValueName1";
            // 
            // txtBarCodeValueName3
            // 
            resources.ApplyResources(this.txtBarCodeValueName3, "txtBarCodeValueName3");
            this.txtBarCodeValueName3.Name = "txtBarCodeValueName3";
            // 
            // txtBarCodeValueName2
            // 
            resources.ApplyResources(this.txtBarCodeValueName2, "txtBarCodeValueName2");
            this.txtBarCodeValueName2.Name = "txtBarCodeValueName2";
            // 
            // txtBarCodeValueName1
            // 
            resources.ApplyResources(this.txtBarCodeValueName1, "txtBarCodeValueName1");
            this.txtBarCodeValueName1.Name = "txtBarCodeValueName1";
            // 
            // cmbBarCodeSeparator
            // 
            this.cmbBarCodeSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarCodeSeparator.FormattingEnabled = true;
            this.cmbBarCodeSeparator.Items.AddRange(new object[] {
            resources.GetString("cmbBarCodeSeparator.Items")});
            resources.ApplyResources(this.cmbBarCodeSeparator, "cmbBarCodeSeparator");
            this.cmbBarCodeSeparator.Name = "cmbBarCodeSeparator";
            // 
            // tabZones
            // 
            this.tabZones.BackColor = System.Drawing.Color.White;
            this.tabZones.Controls.Add(this.panelZones);
            resources.ApplyResources(this.tabZones, "tabZones");
            this.tabZones.Name = "tabZones";
            this.tabZones.UseVisualStyleBackColor = true;
            // 
            // panelZones
            // 
            this.panelZones.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panelZones, "panelZones");
            this.panelZones.Name = "panelZones";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.grpxZones, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkUseZones, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // grpxZones
            // 
            this.grpxZones.Controls.Add(this.zone1);
            this.grpxZones.Controls.Add(this.zone2);
            this.grpxZones.Controls.Add(this.zone3);
            this.grpxZones.Controls.Add(this.zone4);
            resources.ApplyResources(this.grpxZones, "grpxZones");
            this.grpxZones.ForeColor = System.Drawing.Color.Orange;
            this.grpxZones.Name = "grpxZones";
            this.grpxZones.TabStop = false;
            // 
            // zone1
            // 
            this.zone1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.zone1, "zone1");
            this.zone1.ForeColor = System.Drawing.Color.Black;
            this.zone1.Hauteur = 0;
            this.zone1.Largeur = 0;
            this.zone1.Name = "zone1";
            this.zone1.Rank = "1";
            this.zone1.X = 0;
            this.zone1.Y = 0;
            // 
            // zone2
            // 
            this.zone2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.zone2, "zone2");
            this.zone2.ForeColor = System.Drawing.Color.Black;
            this.zone2.Hauteur = 0;
            this.zone2.Largeur = 0;
            this.zone2.Name = "zone2";
            this.zone2.Rank = "2";
            this.zone2.X = 0;
            this.zone2.Y = 0;
            // 
            // zone3
            // 
            this.zone3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.zone3, "zone3");
            this.zone3.ForeColor = System.Drawing.Color.Black;
            this.zone3.Hauteur = 0;
            this.zone3.Largeur = 0;
            this.zone3.Name = "zone3";
            this.zone3.Rank = "3";
            this.zone3.X = 0;
            this.zone3.Y = 0;
            // 
            // zone4
            // 
            this.zone4.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.zone4, "zone4");
            this.zone4.ForeColor = System.Drawing.Color.Black;
            this.zone4.Hauteur = 0;
            this.zone4.Largeur = 0;
            this.zone4.Name = "zone4";
            this.zone4.Rank = "4";
            this.zone4.X = 0;
            this.zone4.Y = 0;
            // 
            // chkUseZones
            // 
            resources.ApplyResources(this.chkUseZones, "chkUseZones");
            this.chkUseZones.Name = "chkUseZones";
            this.chkUseZones.UseVisualStyleBackColor = true;
            this.chkUseZones.CheckedChanged += new System.EventHandler(this.chkUseZones_CheckedChanged);
            // 
            // tabFilter
            // 
            this.tabFilter.BackColor = System.Drawing.Color.White;
            this.tabFilter.Controls.Add(this.panelFilter);
            resources.ApplyResources(this.tabFilter, "tabFilter");
            this.tabFilter.Name = "tabFilter";
            this.tabFilter.UseVisualStyleBackColor = true;
            // 
            // panelFilter
            // 
            this.panelFilter.BackColor = System.Drawing.Color.White;
            this.panelFilter.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.panelFilter, "panelFilter");
            this.panelFilter.Name = "panelFilter";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.grpxFilter, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // grpxFilter
            // 
            this.grpxFilter.Controls.Add(this.chkBarCodeLength);
            this.grpxFilter.Controls.Add(this.chkEndBarCode);
            this.grpxFilter.Controls.Add(this.barCodeLength);
            this.grpxFilter.Controls.Add(this.chkBeginBarCode);
            this.grpxFilter.Controls.Add(this.chkMotif);
            this.grpxFilter.Controls.Add(this.txtMotif);
            resources.ApplyResources(this.grpxFilter, "grpxFilter");
            this.grpxFilter.ForeColor = System.Drawing.Color.Orange;
            this.grpxFilter.Name = "grpxFilter";
            this.grpxFilter.TabStop = false;
            // 
            // chkBarCodeLength
            // 
            resources.ApplyResources(this.chkBarCodeLength, "chkBarCodeLength");
            this.chkBarCodeLength.ForeColor = System.Drawing.Color.Black;
            this.chkBarCodeLength.Name = "chkBarCodeLength";
            this.chkBarCodeLength.UseVisualStyleBackColor = true;
            this.chkBarCodeLength.CheckedChanged += new System.EventHandler(this.chkBarCodeLength_CheckedChanged);
            // 
            // chkEndBarCode
            // 
            resources.ApplyResources(this.chkEndBarCode, "chkEndBarCode");
            this.chkEndBarCode.ForeColor = System.Drawing.Color.Black;
            this.chkEndBarCode.Name = "chkEndBarCode";
            this.chkEndBarCode.UseVisualStyleBackColor = true;
            // 
            // barCodeLength
            // 
            resources.ApplyResources(this.barCodeLength, "barCodeLength");
            this.barCodeLength.ForeColor = System.Drawing.Color.Black;
            this.barCodeLength.Name = "barCodeLength";
            // 
            // chkBeginBarCode
            // 
            resources.ApplyResources(this.chkBeginBarCode, "chkBeginBarCode");
            this.chkBeginBarCode.ForeColor = System.Drawing.Color.Black;
            this.chkBeginBarCode.Name = "chkBeginBarCode";
            this.chkBeginBarCode.UseVisualStyleBackColor = true;
            // 
            // chkMotif
            // 
            resources.ApplyResources(this.chkMotif, "chkMotif");
            this.chkMotif.ForeColor = System.Drawing.Color.Black;
            this.chkMotif.Name = "chkMotif";
            this.chkMotif.UseVisualStyleBackColor = true;
            this.chkMotif.CheckedChanged += new System.EventHandler(this.chkMotif_CheckedChanged);
            // 
            // txtMotif
            // 
            resources.ApplyResources(this.txtMotif, "txtMotif");
            this.txtMotif.ForeColor = System.Drawing.Color.Black;
            this.txtMotif.Name = "txtMotif";
            // 
            // tabDecoupe
            // 
            this.tabDecoupe.BackColor = System.Drawing.Color.White;
            this.tabDecoupe.Controls.Add(this.panelSplitMethod);
            resources.ApplyResources(this.tabDecoupe, "tabDecoupe");
            this.tabDecoupe.Name = "tabDecoupe";
            this.tabDecoupe.UseVisualStyleBackColor = true;
            // 
            // panelSplitMethod
            // 
            this.panelSplitMethod.BackColor = System.Drawing.Color.White;
            this.panelSplitMethod.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panelSplitMethod, "panelSplitMethod");
            this.panelSplitMethod.Name = "panelSplitMethod";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.grpxDecoupe, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // grpxDecoupe
            // 
            this.grpxDecoupe.Controls.Add(this.chkbxDeleteFirstPage);
            this.grpxDecoupe.Controls.Add(this.chkbxSameBarcode);
            this.grpxDecoupe.Controls.Add(this.rdbPredecoupage);
            this.grpxDecoupe.Controls.Add(this.rdbPostDecoupage);
            resources.ApplyResources(this.grpxDecoupe, "grpxDecoupe");
            this.grpxDecoupe.ForeColor = System.Drawing.Color.Orange;
            this.grpxDecoupe.Name = "grpxDecoupe";
            this.grpxDecoupe.TabStop = false;
            // 
            // chkbxDeleteFirstPage
            // 
            resources.ApplyResources(this.chkbxDeleteFirstPage, "chkbxDeleteFirstPage");
            this.chkbxDeleteFirstPage.ForeColor = System.Drawing.Color.Black;
            this.chkbxDeleteFirstPage.Name = "chkbxDeleteFirstPage";
            this.chkbxDeleteFirstPage.UseVisualStyleBackColor = true;
            // 
            // chkbxSameBarcode
            // 
            resources.ApplyResources(this.chkbxSameBarcode, "chkbxSameBarcode");
            this.chkbxSameBarcode.ForeColor = System.Drawing.Color.Black;
            this.chkbxSameBarcode.Name = "chkbxSameBarcode";
            this.chkbxSameBarcode.UseVisualStyleBackColor = true;
            // 
            // rdbPredecoupage
            // 
            resources.ApplyResources(this.rdbPredecoupage, "rdbPredecoupage");
            this.rdbPredecoupage.ForeColor = System.Drawing.Color.Black;
            this.rdbPredecoupage.Name = "rdbPredecoupage";
            this.rdbPredecoupage.TabStop = true;
            this.rdbPredecoupage.UseVisualStyleBackColor = true;
            // 
            // rdbPostDecoupage
            // 
            resources.ApplyResources(this.rdbPostDecoupage, "rdbPostDecoupage");
            this.rdbPostDecoupage.ForeColor = System.Drawing.Color.Black;
            this.rdbPostDecoupage.Name = "rdbPostDecoupage";
            this.rdbPostDecoupage.TabStop = true;
            this.rdbPostDecoupage.UseVisualStyleBackColor = true;
            // 
            // tabOptionsBarCode39
            // 
            this.tabOptionsBarCode39.BackColor = System.Drawing.Color.White;
            this.tabOptionsBarCode39.Controls.Add(this.groupBoxOptions);
            resources.ApplyResources(this.tabOptionsBarCode39, "tabOptionsBarCode39");
            this.tabOptionsBarCode39.Name = "tabOptionsBarCode39";
            this.tabOptionsBarCode39.UseVisualStyleBackColor = true;
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.ckHasChecksum);
            this.groupBoxOptions.Controls.Add(this.ckIsCode39WithoutAsterisk);
            resources.ApplyResources(this.groupBoxOptions, "groupBoxOptions");
            this.groupBoxOptions.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.TabStop = false;
            // 
            // ckHasChecksum
            // 
            resources.ApplyResources(this.ckHasChecksum, "ckHasChecksum");
            this.ckHasChecksum.Checked = true;
            this.ckHasChecksum.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckHasChecksum.ForeColor = System.Drawing.Color.Black;
            this.ckHasChecksum.Name = "ckHasChecksum";
            this.ckHasChecksum.UseVisualStyleBackColor = true;
            // 
            // ckIsCode39WithoutAsterisk
            // 
            resources.ApplyResources(this.ckIsCode39WithoutAsterisk, "ckIsCode39WithoutAsterisk");
            this.ckIsCode39WithoutAsterisk.ForeColor = System.Drawing.Color.Black;
            this.ckIsCode39WithoutAsterisk.Name = "ckIsCode39WithoutAsterisk";
            this.ckIsCode39WithoutAsterisk.UseVisualStyleBackColor = true;
            // 
            // tabOptions2DBarCode
            // 
            this.tabOptions2DBarCode.BackColor = System.Drawing.Color.White;
            this.tabOptions2DBarCode.Controls.Add(this.groupBoxOptions2DBarcode);
            resources.ApplyResources(this.tabOptions2DBarCode, "tabOptions2DBarCode");
            this.tabOptions2DBarCode.Name = "tabOptions2DBarCode";
            this.tabOptions2DBarCode.UseVisualStyleBackColor = true;
            // 
            // groupBoxOptions2DBarcode
            // 
            this.groupBoxOptions2DBarcode.Controls.Add(this.ckEnableAdvancedExtractionMode);
            this.groupBoxOptions2DBarcode.Controls.Add(this.comboBoxCodePage);
            this.groupBoxOptions2DBarcode.Controls.Add(this.labelCodePage);
            this.groupBoxOptions2DBarcode.Controls.Add(this.ckContainsBinaryData);
            resources.ApplyResources(this.groupBoxOptions2DBarcode, "groupBoxOptions2DBarcode");
            this.groupBoxOptions2DBarcode.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxOptions2DBarcode.Name = "groupBoxOptions2DBarcode";
            this.groupBoxOptions2DBarcode.TabStop = false;
            // 
            // ckEnableAdvancedExtractionMode
            // 
            resources.ApplyResources(this.ckEnableAdvancedExtractionMode, "ckEnableAdvancedExtractionMode");
            this.ckEnableAdvancedExtractionMode.ForeColor = System.Drawing.Color.Black;
            this.ckEnableAdvancedExtractionMode.Name = "ckEnableAdvancedExtractionMode";
            this.ckEnableAdvancedExtractionMode.UseVisualStyleBackColor = true;
            // 
            // comboBoxCodePage
            // 
            this.comboBoxCodePage.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCodePage, "comboBoxCodePage");
            this.comboBoxCodePage.Name = "comboBoxCodePage";
            // 
            // labelCodePage
            // 
            resources.ApplyResources(this.labelCodePage, "labelCodePage");
            this.labelCodePage.ForeColor = System.Drawing.Color.Black;
            this.labelCodePage.Name = "labelCodePage";
            // 
            // ckContainsBinaryData
            // 
            resources.ApplyResources(this.ckContainsBinaryData, "ckContainsBinaryData");
            this.ckContainsBinaryData.ForeColor = System.Drawing.Color.Black;
            this.ckContainsBinaryData.Name = "ckContainsBinaryData";
            this.ckContainsBinaryData.UseVisualStyleBackColor = true;
            // 
            // tabOptionsUANUPCBarCode
            // 
            this.tabOptionsUANUPCBarCode.BackColor = System.Drawing.Color.White;
            this.tabOptionsUANUPCBarCode.Controls.Add(this.groupBoxEANUPCBarcode);
            resources.ApplyResources(this.tabOptionsUANUPCBarCode, "tabOptionsUANUPCBarCode");
            this.tabOptionsUANUPCBarCode.Name = "tabOptionsUANUPCBarCode";
            this.tabOptionsUANUPCBarCode.UseVisualStyleBackColor = true;
            // 
            // groupBoxEANUPCBarcode
            // 
            this.groupBoxEANUPCBarcode.Controls.Add(this.comboBoxSuppType);
            this.groupBoxEANUPCBarcode.Controls.Add(this.labelSuppType);
            resources.ApplyResources(this.groupBoxEANUPCBarcode, "groupBoxEANUPCBarcode");
            this.groupBoxEANUPCBarcode.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxEANUPCBarcode.Name = "groupBoxEANUPCBarcode";
            this.groupBoxEANUPCBarcode.TabStop = false;
            // 
            // comboBoxSuppType
            // 
            this.comboBoxSuppType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSuppType, "comboBoxSuppType");
            this.comboBoxSuppType.Name = "comboBoxSuppType";
            // 
            // labelSuppType
            // 
            resources.ApplyResources(this.labelSuppType, "labelSuppType");
            this.labelSuppType.ForeColor = System.Drawing.Color.Black;
            this.labelSuppType.Name = "labelSuppType";
            // 
            // tabOptionsCodabar
            // 
            this.tabOptionsCodabar.BackColor = System.Drawing.Color.White;
            this.tabOptionsCodabar.Controls.Add(this.groupBoxOptionsCodabar);
            resources.ApplyResources(this.tabOptionsCodabar, "tabOptionsCodabar");
            this.tabOptionsCodabar.Name = "tabOptionsCodabar";
            this.tabOptionsCodabar.UseVisualStyleBackColor = true;
            // 
            // groupBoxOptionsCodabar
            // 
            this.groupBoxOptionsCodabar.BackColor = System.Drawing.Color.White;
            this.groupBoxOptionsCodabar.Controls.Add(this.ckStartStopCaracter);
            this.groupBoxOptionsCodabar.ForeColor = System.Drawing.Color.Orange;
            resources.ApplyResources(this.groupBoxOptionsCodabar, "groupBoxOptionsCodabar");
            this.groupBoxOptionsCodabar.Name = "groupBoxOptionsCodabar";
            this.groupBoxOptionsCodabar.TabStop = false;
            // 
            // ckStartStopCaracter
            // 
            resources.ApplyResources(this.ckStartStopCaracter, "ckStartStopCaracter");
            this.ckStartStopCaracter.ForeColor = System.Drawing.Color.Black;
            this.ckStartStopCaracter.Name = "ckStartStopCaracter";
            this.ckStartStopCaracter.UseVisualStyleBackColor = true;
            // 
            // AdvancedDetectionOptionTab
            // 
            this.AdvancedDetectionOptionTab.BackColor = System.Drawing.Color.White;
            this.AdvancedDetectionOptionTab.Controls.Add(this.ProCodeAdvancedSettingsPanel);
            this.AdvancedDetectionOptionTab.Controls.Add(this.costumizeProCodeAdvancedSettings);
            resources.ApplyResources(this.AdvancedDetectionOptionTab, "AdvancedDetectionOptionTab");
            this.AdvancedDetectionOptionTab.Name = "AdvancedDetectionOptionTab";
            // 
            // ProCodeAdvancedSettingsPanel
            // 
            this.ProCodeAdvancedSettingsPanel.Controls.Add(this.editProCodeAdvancedSettings);
            this.ProCodeAdvancedSettingsPanel.Controls.Add(this.txtStrechRatio);
            this.ProCodeAdvancedSettingsPanel.Controls.Add(this.StrechRatiolabel);
            resources.ApplyResources(this.ProCodeAdvancedSettingsPanel, "ProCodeAdvancedSettingsPanel");
            this.ProCodeAdvancedSettingsPanel.Name = "ProCodeAdvancedSettingsPanel";
            // 
            // editProCodeAdvancedSettings
            // 
            resources.ApplyResources(this.editProCodeAdvancedSettings, "editProCodeAdvancedSettings");
            this.editProCodeAdvancedSettings.Name = "editProCodeAdvancedSettings";
            this.editProCodeAdvancedSettings.UseVisualStyleBackColor = true;
            // 
            // txtStrechRatio
            // 
            resources.ApplyResources(this.txtStrechRatio, "txtStrechRatio");
            this.txtStrechRatio.Name = "txtStrechRatio";
            this.txtStrechRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStretchRatio_KeyPress);
            // 
            // StrechRatiolabel
            // 
            resources.ApplyResources(this.StrechRatiolabel, "StrechRatiolabel");
            this.StrechRatiolabel.Name = "StrechRatiolabel";
            // 
            // costumizeProCodeAdvancedSettings
            // 
            resources.ApplyResources(this.costumizeProCodeAdvancedSettings, "costumizeProCodeAdvancedSettings");
            this.costumizeProCodeAdvancedSettings.Name = "costumizeProCodeAdvancedSettings";
            this.costumizeProCodeAdvancedSettings.UseVisualStyleBackColor = true;
            this.costumizeProCodeAdvancedSettings.CheckedChanged += new System.EventHandler(this.CostumizeProCodeAdvancedSettings_CheckedChanged);
            // 
            // tabAdvancedOptions
            // 
            this.tabAdvancedOptions.BackColor = System.Drawing.Color.White;
            this.tabAdvancedOptions.Controls.Add(this.panelICR);
            resources.ApplyResources(this.tabAdvancedOptions, "tabAdvancedOptions");
            this.tabAdvancedOptions.Name = "tabAdvancedOptions";
            this.tabAdvancedOptions.UseVisualStyleBackColor = true;
            // 
            // panelICR
            // 
            this.panelICR.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.panelICR, "panelICR");
            this.panelICR.Name = "panelICR";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.grpxAdvanced, 0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // grpxAdvanced
            // 
            this.grpxAdvanced.Controls.Add(this.barcodeSpace2);
            this.grpxAdvanced.Controls.Add(this.lblBarcodeSpace2);
            this.grpxAdvanced.Controls.Add(this.txtBarcodeValue2);
            this.grpxAdvanced.Controls.Add(this.lblBarCodeValue2);
            this.grpxAdvanced.Controls.Add(this.barcodeSpace1);
            this.grpxAdvanced.Controls.Add(this.lblBarcodeSpace1);
            this.grpxAdvanced.Controls.Add(this.txtBarcodeValue1);
            this.grpxAdvanced.Controls.Add(this.lblBarCodeValue1);
            this.grpxAdvanced.Controls.Add(this.chkOCRRecognition);
            resources.ApplyResources(this.grpxAdvanced, "grpxAdvanced");
            this.grpxAdvanced.ForeColor = System.Drawing.Color.Orange;
            this.grpxAdvanced.Name = "grpxAdvanced";
            this.grpxAdvanced.TabStop = false;
            // 
            // barcodeSpace2
            // 
            resources.ApplyResources(this.barcodeSpace2, "barcodeSpace2");
            this.barcodeSpace2.ForeColor = System.Drawing.Color.Black;
            this.barcodeSpace2.Name = "barcodeSpace2";
            // 
            // lblBarcodeSpace2
            // 
            resources.ApplyResources(this.lblBarcodeSpace2, "lblBarcodeSpace2");
            this.lblBarcodeSpace2.ForeColor = System.Drawing.Color.Black;
            this.lblBarcodeSpace2.Name = "lblBarcodeSpace2";
            // 
            // txtBarcodeValue2
            // 
            resources.ApplyResources(this.txtBarcodeValue2, "txtBarcodeValue2");
            this.txtBarcodeValue2.ForeColor = System.Drawing.Color.Black;
            this.txtBarcodeValue2.Name = "txtBarcodeValue2";
            // 
            // lblBarCodeValue2
            // 
            resources.ApplyResources(this.lblBarCodeValue2, "lblBarCodeValue2");
            this.lblBarCodeValue2.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeValue2.Name = "lblBarCodeValue2";
            // 
            // barcodeSpace1
            // 
            resources.ApplyResources(this.barcodeSpace1, "barcodeSpace1");
            this.barcodeSpace1.ForeColor = System.Drawing.Color.Black;
            this.barcodeSpace1.Name = "barcodeSpace1";
            // 
            // lblBarcodeSpace1
            // 
            resources.ApplyResources(this.lblBarcodeSpace1, "lblBarcodeSpace1");
            this.lblBarcodeSpace1.ForeColor = System.Drawing.Color.Black;
            this.lblBarcodeSpace1.Name = "lblBarcodeSpace1";
            // 
            // txtBarcodeValue1
            // 
            resources.ApplyResources(this.txtBarcodeValue1, "txtBarcodeValue1");
            this.txtBarcodeValue1.ForeColor = System.Drawing.Color.Black;
            this.txtBarcodeValue1.Name = "txtBarcodeValue1";
            // 
            // lblBarCodeValue1
            // 
            resources.ApplyResources(this.lblBarCodeValue1, "lblBarCodeValue1");
            this.lblBarCodeValue1.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeValue1.Name = "lblBarCodeValue1";
            // 
            // chkOCRRecognition
            // 
            resources.ApplyResources(this.chkOCRRecognition, "chkOCRRecognition");
            this.chkOCRRecognition.ForeColor = System.Drawing.Color.Black;
            this.chkOCRRecognition.Name = "chkOCRRecognition";
            this.chkOCRRecognition.UseVisualStyleBackColor = true;
            this.chkOCRRecognition.CheckedChanged += new System.EventHandler(this.chkOCRRecognition_CheckedChanged);
            // 
            // cmbBarCodeType
            // 
            this.cmbBarCodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarCodeType.FormattingEnabled = true;
            this.cmbBarCodeType.Items.AddRange(new object[] {
            resources.GetString("cmbBarCodeType.Items"),
            resources.GetString("cmbBarCodeType.Items1"),
            resources.GetString("cmbBarCodeType.Items2"),
            resources.GetString("cmbBarCodeType.Items3"),
            resources.GetString("cmbBarCodeType.Items4"),
            resources.GetString("cmbBarCodeType.Items5"),
            resources.GetString("cmbBarCodeType.Items6"),
            resources.GetString("cmbBarCodeType.Items7"),
            resources.GetString("cmbBarCodeType.Items8"),
            resources.GetString("cmbBarCodeType.Items9"),
            resources.GetString("cmbBarCodeType.Items10")});
            resources.ApplyResources(this.cmbBarCodeType, "cmbBarCodeType");
            this.cmbBarCodeType.Name = "cmbBarCodeType";
            this.cmbBarCodeType.SelectedIndexChanged += new System.EventHandler(this.cmbBarCodetype_SelectedIndexChanged);
            // 
            // grpBarCodeProType
            // 
            this.grpBarCodeProType.Controls.Add(this.cmbBarCodeType);
            resources.ApplyResources(this.grpBarCodeProType, "grpBarCodeProType");
            this.grpBarCodeProType.ForeColor = System.Drawing.Color.Orange;
            this.grpBarCodeProType.Name = "grpBarCodeProType";
            this.grpBarCodeProType.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.grpBarCodeProType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tabConfigBarCode, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelValidation, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelValidation
            // 
            this.panelValidation.Controls.Add(this.btnCancel);
            this.panelValidation.Controls.Add(this.btnValider);
            resources.ApplyResources(this.panelValidation, "panelValidation");
            this.panelValidation.Name = "panelValidation";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancel_MouseHover);
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.TabStop = false;
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseLeave += new System.EventHandler(this.btnValider_MouseLeave);
            this.btnValider.MouseHover += new System.EventHandler(this.btnValider_MouseHover);
            // 
            // panelGlobal
            // 
            this.panelGlobal.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panelGlobal, "panelGlobal");
            this.panelGlobal.Name = "panelGlobal";
            // 
            // frmBarCodeProSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelGlobal);
            this.Name = "frmBarCodeProSettings";
            this.tabConfigBarCode.ResumeLayout(false);
            this.tabValueBarCode.ResumeLayout(false);
            this.panelValues.ResumeLayout(false);
            this.grpBarCodeProValues.ResumeLayout(false);
            this.grpBarCodeProValues.PerformLayout();
            this.tabZones.ResumeLayout(false);
            this.panelZones.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.grpxZones.ResumeLayout(false);
            this.tabFilter.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.grpxFilter.ResumeLayout(false);
            this.grpxFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barCodeLength)).EndInit();
            this.tabDecoupe.ResumeLayout(false);
            this.panelSplitMethod.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.grpxDecoupe.ResumeLayout(false);
            this.grpxDecoupe.PerformLayout();
            this.tabOptionsBarCode39.ResumeLayout(false);
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.tabOptions2DBarCode.ResumeLayout(false);
            this.groupBoxOptions2DBarcode.ResumeLayout(false);
            this.groupBoxOptions2DBarcode.PerformLayout();
            this.tabOptionsUANUPCBarCode.ResumeLayout(false);
            this.groupBoxEANUPCBarcode.ResumeLayout(false);
            this.groupBoxEANUPCBarcode.PerformLayout();
            this.tabOptionsCodabar.ResumeLayout(false);
            this.groupBoxOptionsCodabar.ResumeLayout(false);
            this.groupBoxOptionsCodabar.PerformLayout();
            this.AdvancedDetectionOptionTab.ResumeLayout(false);
            this.AdvancedDetectionOptionTab.PerformLayout();
            this.ProCodeAdvancedSettingsPanel.ResumeLayout(false);
            this.ProCodeAdvancedSettingsPanel.PerformLayout();
            this.tabAdvancedOptions.ResumeLayout(false);
            this.panelICR.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.grpxAdvanced.ResumeLayout(false);
            this.grpxAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeSpace2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeSpace1)).EndInit();
            this.grpBarCodeProType.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelValidation.ResumeLayout(false);
            this.panelGlobal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabConfigBarCode;
        private System.Windows.Forms.TabPage tabValueBarCode;
        private System.Windows.Forms.TabPage tabZones;
        private System.Windows.Forms.TabPage tabAdvancedOptions;
        private System.Windows.Forms.ComboBox cmbBarCodeType;
        private System.Windows.Forms.GroupBox grpBarCodeProType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox chkUseZones;
        private System.Windows.Forms.Panel panelValidation;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Panel panelZones;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panelICR;
        private System.Windows.Forms.Panel panelValues;
        private System.Windows.Forms.GroupBox grpBarCodeProValues;
        private System.Windows.Forms.Label lblValueName8;
        private System.Windows.Forms.TextBox txtBarCodeValueName8;
        private System.Windows.Forms.Label lblValueName7;
        private System.Windows.Forms.TextBox txtBarCodeValueName7;
        private System.Windows.Forms.Label lblValueName6;
        private System.Windows.Forms.TextBox txtBarCodeValueName6;
        private System.Windows.Forms.Label lblValueName5;
        private System.Windows.Forms.TextBox txtBarCodeValueName5;
        private System.Windows.Forms.Label lblValueName4;
        private System.Windows.Forms.TextBox txtBarCodeValueName4;
        private System.Windows.Forms.Label lblValueSeparator;
        private System.Windows.Forms.Label lblValueName3;
        private System.Windows.Forms.Label lblValueName2;
        private System.Windows.Forms.Label lblValueName1;
        private System.Windows.Forms.TextBox txtBarCodeValueName3;
        private System.Windows.Forms.TextBox txtBarCodeValueName2;
        private System.Windows.Forms.TextBox txtBarCodeValueName1;
        private System.Windows.Forms.ComboBox cmbBarCodeSeparator;
        private System.Windows.Forms.TabPage tabFilter;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.TabPage tabDecoupe;
        private System.Windows.Forms.Panel panelSplitMethod;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.GroupBox grpxFilter;
        private System.Windows.Forms.CheckBox chkBarCodeLength;
        private System.Windows.Forms.CheckBox chkEndBarCode;
        private System.Windows.Forms.NumericUpDown barCodeLength;
        private System.Windows.Forms.CheckBox chkBeginBarCode;
        private System.Windows.Forms.CheckBox chkMotif;
        private System.Windows.Forms.TextBox txtMotif;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox grpxDecoupe;
        private System.Windows.Forms.RadioButton rdbPredecoupage;
        private System.Windows.Forms.RadioButton rdbPostDecoupage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.GroupBox grpxAdvanced;
        private System.Windows.Forms.NumericUpDown barcodeSpace1;
        private System.Windows.Forms.Label lblBarcodeSpace1;
        private System.Windows.Forms.TextBox txtBarcodeValue1;
        private System.Windows.Forms.Label lblBarCodeValue1;
        private System.Windows.Forms.CheckBox chkOCRRecognition;
        private System.Windows.Forms.Panel panelGlobal;
        private System.Windows.Forms.GroupBox grpxZones;
        private uctZoneCoordinates zone1;
        private uctZoneCoordinates zone2;
        private uctZoneCoordinates zone3;
        private uctZoneCoordinates zone4;
        private System.Windows.Forms.TextBox txtBarcodeValue2;
        private System.Windows.Forms.Label lblBarCodeValue2;
        private System.Windows.Forms.NumericUpDown barcodeSpace2;
        private System.Windows.Forms.Label lblBarcodeSpace2;
        private System.Windows.Forms.CheckBox chkbxSameBarcode;
        private System.Windows.Forms.CheckBox chkbxDeleteFirstPage;
        private System.Windows.Forms.TabPage tabOptionsBarCode39;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.CheckBox ckHasChecksum;
        private System.Windows.Forms.CheckBox ckIsCode39WithoutAsterisk;
        private System.Windows.Forms.TabPage tabOptions2DBarCode;
        private System.Windows.Forms.GroupBox groupBoxOptions2DBarcode;
        private System.Windows.Forms.CheckBox ckContainsBinaryData;
        private System.Windows.Forms.TabPage tabOptionsUANUPCBarCode;
        private System.Windows.Forms.ComboBox comboBoxCodePage;
        private System.Windows.Forms.Label labelCodePage;
        private System.Windows.Forms.GroupBox groupBoxEANUPCBarcode;
        private System.Windows.Forms.ComboBox comboBoxSuppType;
        private System.Windows.Forms.Label labelSuppType;
        private System.Windows.Forms.CheckBox ckEnableAdvancedExtractionMode;
        private System.Windows.Forms.TabPage tabOptionsCodabar;
        private System.Windows.Forms.GroupBox groupBoxOptionsCodabar;
        private System.Windows.Forms.CheckBox ckStartStopCaracter;
        private System.Windows.Forms.TabPage AdvancedDetectionOptionTab;
        private System.Windows.Forms.Panel ProCodeAdvancedSettingsPanel;
        private System.Windows.Forms.CheckBox editProCodeAdvancedSettings;
        private System.Windows.Forms.TextBox txtStrechRatio;
        private System.Windows.Forms.Label StrechRatiolabel;
        private System.Windows.Forms.CheckBox costumizeProCodeAdvancedSettings;
    }
}
