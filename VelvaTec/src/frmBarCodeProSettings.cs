/*
 * Edits the settings of one barcode recognition job: barcode type, value names and separator,
 * zones, filters, split method, per-type options, OCR values and advanced detection. Callers read
 * and write these settings through public properties, most of which wrap a control directly.
 * Choosing a type in cmbBarCodeType resets the four type flags and removes the four per-type
 * option tabs. It then re-adds at most one tab, sets at most one flag, and resets the value names
 * through CleanFields. The constructor binds the two option lists, selects the first type, and
 * then applies the translated texts and colours, in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OPI;
using DRADEZA;
using VelvaTec.Core.EnumClass;
using CodePage = ABBYYEngine.AbbyyUtilities.CodePage;

namespace VelvaTec
{
    /// <summary>
    /// Ecran de configuration du code barre
    /// </summary>
    public partial class frmBarCodeProSettings : Form
    {

        #region Membres privés

        /// <summary>
        /// Type flags written by cmbBarCodetype_SelectedIndexChanged, which clears all four before
        /// setting the one for the chosen type, so after a selection at most one is true; the
        /// public setters can still change them independently.
        /// </summary>
        private bool _isBarcode39;
        private bool _isBarcode2D;
        private bool _isCodabar;
        private bool _isBarcodeEAN_UPC;

        #endregion

        #region Propriétés

        #region BarCode Type

        public string BarCodeType
        {
            // Requires a selected item: SelectedItem is null after the BarCodeTypes setter clears
            // the list, and ToString then throws NullReferenceException.
            get { return cmbBarCodeType.SelectedItem.ToString(); }
            // FindStringExact ignores case and returns -1 when no item matches, which clears the
            // selection. Any index change raises SelectedIndexChanged, which rebuilds the option
            // tabs and runs CleanFields.
            set { cmbBarCodeType.SelectedIndex = cmbBarCodeType.FindStringExact(value); }
        }

        public ComboBox.ObjectCollection BarCodeTypes
        {
            get { return cmbBarCodeType.Items; }
            set
            {
                // Clearing the items also drops the selection, so BarCodeType must be set again
                // before it is read.
                cmbBarCodeType.Items.Clear();
                for (int i = 0; i < value.Count; i++)
                    cmbBarCodeType.Items.Add(value[i]);
            }
        }

        /// <summary>
        /// Fixed data lengths of the EAN/UPC types, returned as strings; "0" means the type has no
        /// fixed length. Example: type "ean 13" becomes "EAN 13" after ToUpper and yields "13".
        /// BarCodeValueName1 parses this value.
        /// </summary>
        public string BarCodeLength
        {
            get
            {
                switch (BarCodeType.ToUpper())
                {
                    case "EAN 8":
                        return "8";
                    case "EAN 13":
                        return "13";
                    case "UPC-A":
                        return "12";
                    case "UPC-E":
                        return "6";
                    default:
                        return "0";
                }
            }
        }

        public string BarCodeSeparator
        {
            get
            {
                // No selected separator is reported as an empty string rather than null, so
                // callers can always compare the result as text.
                if (cmbBarCodeSeparator.SelectedItem == null)
                {
                    return string.Empty;
                }

                return cmbBarCodeSeparator.SelectedItem.ToString(); ;
            }
            // A value missing from the list gives index -1, which clears the selection; the getter
            // then returns an empty string.
            set { cmbBarCodeSeparator.SelectedIndex = cmbBarCodeSeparator.FindStringExact(value); }
        }

        public string BarCodeValueName1
        {
            get
            {
                // Fixed-length types force the first value name to the type name and ignore the
                // text box, which the type handler disables for them. Example: type "UPC-A" makes
                // BarCodeLength "12", which is greater than 0, so "UPC-A" is returned; any other
                // type yields "0" and returns the trimmed box text.
                if (int.Parse(this.BarCodeLength) > 0)
                    return this.BarCodeType;
                return this.txtBarCodeValueName1.Text.Trim();
            }
            // Writes the box even for fixed-length types, where the getter does not read it.
            set { txtBarCodeValueName1.Text = value; }
        }

        public string BarCodeValueName2
        {
            get { return txtBarCodeValueName2.Text.Trim(); }
            set { txtBarCodeValueName2.Text = value; }
        }

        public string BarCodeValueName3
        {
            get { return txtBarCodeValueName3.Text.Trim(); }
            set { txtBarCodeValueName3.Text = value; }
        }

        public string BarCodeValueName4
        {
            get { return txtBarCodeValueName4.Text.Trim(); }
            set { txtBarCodeValueName4.Text = value; }
        }

        public string BarCodeValueName5
        {
            get { return txtBarCodeValueName5.Text.Trim(); }
            set { txtBarCodeValueName5.Text = value; }
        }

        public string BarCodeValueName6
        {
            get { return txtBarCodeValueName6.Text.Trim(); }
            set { txtBarCodeValueName6.Text = value; }
        }

        public string BarCodeValueName7
        {
            get { return txtBarCodeValueName7.Text.Trim(); }
            set { txtBarCodeValueName7.Text = value; }
        }

        public string BarCodeValueName8
        {
            get { return txtBarCodeValueName8.Text.Trim(); }
            set { txtBarCodeValueName8.Text = value; }
        }

        #endregion

        #region Zones

        /// <summary>
        /// The zone setters, like the other control-typed setters below, only replace the field
        /// reference. The control shown in grpxZones stays the one built by InitializeComponent,
        /// while event handlers that use the field see the new object.
        /// </summary>
        public uctZoneCoordinates Zone1
        {
            get { return zone1; }
            set { zone1 = value; }
        }

        public uctZoneCoordinates Zone2
        {
            get { return zone2; }
            set { zone2 = value; }
        }

        public uctZoneCoordinates Zone3
        {
            get { return zone3; }
            set { zone3 = value; }
        }

        public uctZoneCoordinates Zone4
        {
            get { return zone4; }
            set { zone4 = value; }
        }

        /// <summary>
        /// chkUseZones_CheckedChanged enables grpxZones from this checkbox, so its Checked state
        /// decides whether the four zones can be edited.
        /// </summary>
        public CheckBox ChkUseZones
        {
            get { return chkUseZones; }
            set { chkUseZones = value; }
        }

        #endregion

        # region Filtres

        public CheckBox ChkbxDeleteFirstPage
        {
            get { return this.chkbxDeleteFirstPage; }
            set { this.chkbxDeleteFirstPage = value; }
        }

        public CheckBox ChkbxSameBarcode
        {
            get { return this.chkbxSameBarcode; }
            set { this.chkbxSameBarcode = value; }
        }

        public CheckBox ChkMotif
        {
            get { return this.chkMotif; }
            set { this.chkMotif = value; }
        }

        public CheckBox ChkEndBarCode
        {
            get { return this.chkEndBarCode; }
            set { this.chkEndBarCode = value; }
        }

        public CheckBox ChkBeginBarCode
        {
            get { return this.chkBeginBarCode; }
            set { this.chkBeginBarCode = value; }
        }

        /// <summary>
        /// This form attaches only the hover images to the OK button; callers reach the button
        /// through this property.
        /// </summary>
        public Button BtnValider
        {
            get { return btnValider; }
            set { btnValider = value; }
        }

        public CheckBox ChkBarCodeLength
        {
            get { return chkBarCodeLength; }
            set { chkBarCodeLength = value; }
        }

        /// <summary>
        /// The length filter is enabled only when ChkBarCodeLength is checked and the type is not
        /// EAN/UPC; the type handler disables both controls for those types.
        /// </summary>
        public NumericUpDown BarCodeLengthFilter
        {
            get { return barCodeLength; }
            set { barCodeLength = value; }
        }

        public TextBox TxtMotif
        {
            get { return txtMotif; }
            set { txtMotif = value; }
        }
        #endregion

        #region Découpe

        public RadioButton RdbPredecoupage
        {
            get { return rdbPredecoupage; }
            set { rdbPredecoupage = value; }
        }

        public RadioButton RdbPostDecoupage
        {
            get { return rdbPostDecoupage; }
            set { rdbPostDecoupage = value; }
        }

        #endregion

        #region Onglets

        public TabControl TabConfigBarCode
        {
            get { return tabConfigBarCode; }
            set { tabConfigBarCode = value; }
        }

        public TabPage TabAdvancedOptions
        {
            get { return tabAdvancedOptions; }
            set { tabAdvancedOptions = value; }
        }

        public Panel PanelICR
        {
            get { return panelICR; }
            set { panelICR = value; }
        }

        #endregion

        /// <summary>
        /// Stays true only until another type is selected, because the type handler resets it.
        /// </summary>
        public bool IsBarcodeType39
        {
            get { return _isBarcode39; }
            set { _isBarcode39 = value; }
        }

        public bool IsCode39WithoutAsterisk
        {
            get
            {
                return ckIsCode39WithoutAsterisk.Checked;
            }
            set
            {
                ckIsCode39WithoutAsterisk.Checked = value;
            }
        }

        /// <summary>
        /// The designer starts this option checked, so a form that is never given a value reports a
        /// checksum.
        /// </summary>
        public bool Code39HasChecksum
        {
            get
            {
                return ckHasChecksum.Checked;
            }

            set
            {
                ckHasChecksum.Checked = value;
            }
        }

        public bool IsBarcodeType2D
        {
            get { return _isBarcode2D; }
            set
            {
                _isBarcode2D = value;
            }
        }

        public bool IsCodabar
        {
            get { return _isCodabar; }
            set { _isCodabar = value; }
        }

        public string CodePage
        {
            get
            {
                // SelectedValue is the Value member of the bound dictionary entry, as set up in
                // LoadCodePageOption. It is null when the list could not be bound or nothing is
                // selected.
                if (this.comboBoxCodePage.SelectedValue == null)
                {
                    return null;
                }

                return this.comboBoxCodePage.SelectedValue.ToString();
            }
            set
            {
                // Utility.GetValues maps the stored value to a pair whose Value text is searched
                // with FindString. That search is a case-insensitive prefix match on the displayed
                // Key text and returns the first hit, or -1, which clears the selection.
                KeyValuePair<object, string> codepage = Utility.GetValues(typeof(CodePage), value);

                this.comboBoxCodePage.SelectedIndex = this.comboBoxCodePage.FindString(codepage.Value);
            }
        }

        public bool UseStartStopCaracter
        {
            get { return this.ckStartStopCaracter.Checked; }
            set
            {
                this.ckStartStopCaracter.Checked = value;
            }
        }

        public bool ContainsBinaryData
        {
            get { return this.ckContainsBinaryData.Checked; }
            set
            {
                this.ckContainsBinaryData.Checked = value;
            }
        }

        public bool EnableAdvancedExtractionMode
        {
            get { return this.ckEnableAdvancedExtractionMode.Checked; }
            set
            {
                this.ckEnableAdvancedExtractionMode.Checked = value;
            }
        }

        public CheckBox ChkOCRRecognition
        {
            get { return this.chkOCRRecognition; }
            set { this.chkOCRRecognition = value; }
        }

        public TextBox TxtBarcodeValue1
        {
            get { return this.txtBarcodeValue1; }
            set { this.txtBarcodeValue1 = value; }
        }

        public NumericUpDown BarcodeSpace1
        {
            get { return this.barcodeSpace1; }
            set { this.barcodeSpace1 = value; }
        }

        public TextBox TxtBarcodeValue2
        {
            get { return this.txtBarcodeValue2; }
            set { this.txtBarcodeValue2 = value; }
        }

        public NumericUpDown BarcodeSpace2
        {
            get { return this.barcodeSpace2; }
            set { this.barcodeSpace2 = value; }
        }

        public bool IsBarcodeTypeEAN_UPC
        {
            get { return _isBarcodeEAN_UPC; }
            set { _isBarcodeEAN_UPC = value; }
        }

        public string SupplementType
        {
            get
            {
                // Unlike CodePage, this getter has no null guard. It needs the list bound by
                // LoadSupplementTypeOption and an item selected, otherwise ToString throws
                // NullReferenceException.
                return this.comboBoxSuppType.SelectedValue.ToString();
            }
            set
            {
                // Selects the entry the same way as the CodePage setter: a prefix search on the
                // display text, with -1 when nothing matches.
                KeyValuePair<object, string> suppType = Utility.GetValues(typeof(BarcodeSupplementTypeEnum), value);

                this.comboBoxSuppType.SelectedIndex = this.comboBoxSuppType.FindString(suppType.Value);
            }
        }

        public ComboBox CmbBarCodeSeparator
        {
            get { return this.cmbBarCodeSeparator; }
            set { this.cmbBarCodeSeparator = value; }
        }

        #region Advanced detection

        public bool CostumizeProCodeAdvancedSettings
        {
            get
            {
                return this.costumizeProCodeAdvancedSettings.Checked;
            }

            // Assigning Checked raises CheckedChanged only when the value changes, so the panel is
            // enabled here directly to stay in step even when the checkbox already held the value.
            set
            {
                this.costumizeProCodeAdvancedSettings.Checked = value;
                this.ProCodeAdvancedSettingsPanel.Enabled = value;
            }
        }

        public bool ModifyImageDocument
        {
            get
            {
                return this.editProCodeAdvancedSettings.Checked;
            }

            set
            {
                this.editProCodeAdvancedSettings.Checked = value;
            }
        }

        /// <summary>
        /// Returned as raw text. txtStretchRatio_KeyPress limits only typed keys, so callers still
        /// have to parse the value themselves.
        /// </summary>
        public string StrechRatio
        {
            get
            {
                return this.txtStrechRatio.Text;
            }

            set
            {
                this.txtStrechRatio.Text = value;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Constructeur
        /// </summary>
        public frmBarCodeProSettings()
        {
            // All controls must exist before the list bindings and the type selection below use
            // them.
            InitializeComponent();
            // The two lists are bound while every option tab is still in the tab control (Mono
            // binds a list only through its parents).
            this.LoadCodePageOption();
            this.LoadSupplementTypeOption();
            // Selecting the first type runs cmbBarCodetype_SelectedIndexChanged, which strips the
            // option tabs, adds back only the matching one, and fills the first value name through
            // CleanFields.
            cmbBarCodeType.SelectedIndex = 0;
            // Runs after InitializeComponent, so the translated texts replace the texts applied
            // from resources.
            Traduction();
            // Runs last, so the group box colours from OBSConst replace the Orange set in the
            // designer.
            CustomUI();
        }

        private void CustomUI()
        {
            // OBSConst holds file paths here. Icon and Image.FromFile throw when a file is
            // missing, and nothing catches that on the constructor's path.
            this.Icon = new Icon(OBSConst.ProductIco);
            this.grpBarCodeProType.ForeColor = OBSConst.gbxForeColor;
            this.grpBarCodeProValues.ForeColor = OBSConst.gbxForeColor;
            this.grpxZones.ForeColor = OBSConst.gbxForeColor;
            this.grpxFilter.ForeColor = OBSConst.gbxForeColor;
            this.grpxDecoupe.ForeColor = OBSConst.gbxForeColor;
            this.grpxAdvanced.ForeColor = OBSConst.gbxForeColor;
            this.groupBoxOptions.ForeColor = OBSConst.gbxForeColor;
            this.groupBoxOptions2DBarcode.ForeColor = OBSConst.gbxForeColor;
            this.groupBoxEANUPCBarcode.ForeColor = OBSConst.gbxForeColor;
            this.groupBoxOptionsCodabar.ForeColor = OBSConst.gbxForeColor;
            this.btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Charge les options de page de code du code barre
        /// </summary>
        private void LoadCodePageOption()
        {
            try
            {
                // The dictionary entries are key/value pairs, so "Key" is the shown text and
                // "Value" is what SelectedValue returns. On failure the error is logged and the
                // list stays unbound, and the CodePage getter then returns null.
                this.comboBoxCodePage.DataSource = new BindingSource(Utility.GetDictValues(typeof(CodePage)), null);
                this.comboBoxCodePage.DisplayMember = "Key";
                this.comboBoxCodePage.ValueMember = "Value";

            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Charge les options de type de complément de code barre UPC/EAN
        /// </summary>
        private void LoadSupplementTypeOption()
        {
            try
            {
                // A failure here is only logged; the SupplementType getter then throws because it
                // has no selected value.
                this.comboBoxSuppType.DataSource = new BindingSource(Utility.GetDictValues(typeof(BarcodeSupplementTypeEnum)), null);
                this.comboBoxSuppType.DisplayMember = "Key";
                this.comboBoxSuppType.ValueMember = "Value";
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        private void btnValider_MouseHover(object sender, EventArgs e)
        {
            // Each hover and leave loads the image from disk again and assigns a new Image.
            this.btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValider_MouseLeave(object sender, EventArgs e)
        {
            this.btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancel_MouseHover(object sender, EventArgs e)
        {
            this.btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            this.btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The form is closed without setting a DialogResult here.
            this.Close();
        }

        /// <summary>
        /// Si le type de code barre choisi contient des données fixes (chiffre à la fin du code avec la norme EAN 8), on fixe la longueur)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBarCodetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Everything type-specific is reset first, so after the switch only the chosen
                // type's tab and flag are present. The Contains checks remove a tab only when an
                // earlier selection added it.
                this._isBarcode39 = false;
                this._isBarcode2D = false;
                this._isBarcodeEAN_UPC = false;
                this._isCodabar = false;

                if (this.tabConfigBarCode.TabPages.Contains(this.tabOptionsBarCode39))
                {
                    this.tabConfigBarCode.TabPages.Remove(this.tabOptionsBarCode39);
                }

                if (this.tabConfigBarCode.TabPages.Contains(this.tabOptions2DBarCode))
                {
                    this.tabConfigBarCode.TabPages.Remove(this.tabOptions2DBarCode);
                }

                if (this.tabConfigBarCode.TabPages.Contains(this.tabOptionsUANUPCBarCode))
                {
                    this.tabConfigBarCode.TabPages.Remove(this.tabOptionsUANUPCBarCode);
                }

                if (this.tabConfigBarCode.TabPages.Contains(this.tabOptionsCodabar))
                {
                    this.tabConfigBarCode.TabPages.Remove(this.tabOptionsCodabar);
                }

                // With DropDownList style, Text is the selected item's text; ToUpper makes the
                // match ignore case. A text that matches no case leaves every flag false, adds no
                // option tab, and keeps the previous enabled states.
                switch (cmbBarCodeType.Text.ToUpper())
                {
                    case "EAN 8":
                    case "EAN 13":
                    case "UPC-A":
                    case "UPC-E":
                        // For these types the value comes from BarCodeLength and BarCodeValueName1
                        // returns the type name, so the value names and the length filter are
                        // disabled.
                        grpBarCodeProValues.Enabled = false;
                        chkBarCodeLength.Enabled = false;
                        barCodeLength.Enabled = false;
                        this.tabConfigBarCode.TabPages.Add(this.tabOptionsUANUPCBarCode);
                        this.IsBarcodeTypeEAN_UPC = true;
                        break;
                    case "CODE 39":
                    case "CODE 39 EXTENTED":
                        this.tabConfigBarCode.TabPages.Add(this.tabOptionsBarCode39);
                        grpBarCodeProValues.Enabled = true;
                        chkBarCodeLength.Enabled = true;
                        // The length box follows its checkbox, as in
                        // chkBarCodeLength_CheckedChanged, so re-enabling the filter does not
                        // ignore an unchecked box.
                        barCodeLength.Enabled = chkBarCodeLength.Checked;
                        this._isBarcode39 = true;
                        break;
                    case "QR":
                    case "PDF417":
                    case "DATA MATRIX":
                        grpBarCodeProValues.Enabled = true;
                        chkBarCodeLength.Enabled = true;
                        barCodeLength.Enabled = chkBarCodeLength.Checked;
                        this.tabConfigBarCode.TabPages.Add(this.tabOptions2DBarCode);
                        this._isBarcode2D = true;
                        break;
                    // Code 128 and UCC 128 get no option tab and no flag; only the value and
                    // length controls are re-enabled.
                    case "CODE 128":
                    case "UCC 128":
                        grpBarCodeProValues.Enabled = true;
                        chkBarCodeLength.Enabled = true;
                        barCodeLength.Enabled = chkBarCodeLength.Checked;
                        break;
                    case "CODABAR":
                        this.tabConfigBarCode.TabPages.Add(this.tabOptionsCodabar);
                        grpBarCodeProValues.Enabled = true;
                        chkBarCodeLength.Enabled = true;
                        barCodeLength.Enabled = chkBarCodeLength.Checked;
                        this._isCodabar = true;
                        break;
                }

                // Runs on every type change, including a programmatic BarCodeType assignment.
                // Saved value names and the separator must therefore be restored after the type,
                // or this call overwrites them.
                CleanFields();

            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// On réinitialise les noms des valeurs lors du changement de code barre
        /// </summary>
        private void CleanFields()
        {
            try
            {
                // Resets the separator through FindStringExact; if no item matches the empty text,
                // the selection is cleared.
                this.BarCodeSeparator = "";
                // Names 5 to 8 are left as they were; only the separator and the first four names
                // are reset, and the first name becomes the type text.
                this.BarCodeValueName1 = cmbBarCodeType.Text;
                this.BarCodeValueName2 = "";
                this.BarCodeValueName3 = "";
                this.BarCodeValueName4 = "";
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Traductions des messages
        /// </summary>
        public void Traduction()
        {
            #region Onglet 1

            // Each text is looked up by a key that is mostly "control.Text"; I18n._ supplies the
            // translated string.
            this.Text = I18n._("frmBarCodeProSettings.Text");
            this.grpBarCodeProType.Text = I18n._("grpBarCodeProType.Text");


            #endregion

            #region Onglet 2

            this.tabValueBarCode.Text = I18n._("tabValueBarCode.Text");
            this.grpBarCodeProValues.Text = I18n._("grpBarCodeProValues.Text");
            this.lblValueSeparator.Text = I18n._("lblValueSeparator.Text");
            this.lblValueName1.Text = I18n._("lblValueName1.Text");
            this.lblValueName2.Text = I18n._("lblValueName2.Text");
            this.lblValueName3.Text = I18n._("lblValueName3.Text");
            this.lblValueName4.Text = I18n._("lblValueName4.Text");
            this.lblValueName5.Text = I18n._("lblValueName5.Text");
            this.lblValueName6.Text = I18n._("lblValueName6.Text");
            this.lblValueName7.Text = I18n._("lblValueName7.Text");
            this.lblValueName8.Text = I18n._("lblValueName8.Text");

            #endregion

            #region Onglet 3

            this.tabZones.Text = I18n._("tabZones.Text");
            this.chkUseZones.Text = I18n._("chkUseZones.Text");
            this.grpxZones.Text = I18n._("grpxZones.Text");

            #endregion

            #region Onglet 4

            this.tabFilter.Text = I18n._("tabFilter.Text");
            // The group box reuses the tab's key, so both show the same title; the split and
            // advanced groups below do the same.
            this.grpxFilter.Text = I18n._("tabFilter.Text");
            this.chkBarCodeLength.Text = I18n._("chkBarCodeLength.Text");
            this.chkMotif.Text = I18n._("chkMotif.Text");
            this.chkBeginBarCode.Text = I18n._("chkBeginBarCode.Text");
            this.chkEndBarCode.Text = I18n._("chkEndBarCode.Text");

            #endregion

            #region Onglet 5

            this.tabDecoupe.Text = I18n._("tabDecoupe.Text");
            this.grpxDecoupe.Text = I18n._("tabDecoupe.Text");
            this.rdbPredecoupage.Text = I18n._("rdbPredecoupage.Text");
            this.rdbPostDecoupage.Text = I18n._("rdbPostDecoupage.Text");
            this.chkbxSameBarcode.Text = I18n._("chkbxSameBarcode.Text");
            this.chkbxDeleteFirstPage.Text = I18n._("chkbxDeleteFirstPage.Text");

            #endregion

            #region Onglet 6

            this.tabAdvancedOptions.Text = I18n._("tabAdvancedOptions.Text");
            this.grpxAdvanced.Text = I18n._("tabAdvancedOptions.Text");
            this.chkOCRRecognition.Text = I18n._("chkOCRRecognition.Text");
            this.lblBarCodeValue1.Text = I18n._("lblBarCodeValue1.Text");
            this.lblBarcodeSpace1.Text = I18n._("lblBarcodeSpace1.Text");
            this.lblBarCodeValue2.Text = I18n._("lblBarCodeValue2.Text");
            this.lblBarcodeSpace2.Text = I18n._("lblBarcodeSpace2.Text");
            #endregion

            #region Barcode 39
            this.ckIsCode39WithoutAsterisk.Text = I18n._("ckIsCode39WithoutAsterisk.Text");
            this.ckHasChecksum.Text = I18n._("ckHasChecksum.Text");
            #endregion

            #region 2D barcode

            // The chained assignment gives three option tabs the same title. tabOptionsCodabar is
            // not among them and keeps the text applied from resources.
            this.tabOptions2DBarCode.Text = this.tabOptionsUANUPCBarCode.Text = this.tabOptionsBarCode39.Text = I18n._("tabOptions.Text");
            this.groupBoxOptions.Text = I18n._("groupBoxOptions.Text");
            this.groupBoxOptions2DBarcode.Text = I18n._("groupBoxOptions.Text");
            this.groupBoxEANUPCBarcode.Text = I18n._("groupBoxOptions.Text");
            this.groupBoxOptionsCodabar.Text = I18n._("groupBoxOptions.Text");
            this.labelCodePage.Text = I18n._("labelCodePage.Text");
            this.ckContainsBinaryData.Text = I18n._("ckContainsBinaryData.Text");
            this.ckEnableAdvancedExtractionMode.Text = I18n._("ckEnableAdvancedExtractionMode.Text");
            this.labelSuppType.Text = I18n._("labelSuppType.Text");

            #endregion

            #region Advanced detection options
            this.AdvancedDetectionOptionTab.Text = I18n._("AdvancedDetectionOptionTab.Text");
            this.costumizeProCodeAdvancedSettings.Text = I18n._("costumizeProCodeAdvancedSettings.Text");
            this.editProCodeAdvancedSettings.Text = I18n._("editProCodeAdvancedSettings.Text");
            this.StrechRatiolabel.Text = I18n._("StrechRatiolabel.Text");
            #endregion

            this.btnValider.Text = I18n._("btnValider.Text");
            this.btnCancel.Text = I18n._("btnCancel.Text");
            // Each zone control translates its own labels.
            zone1.Traduction();
            zone2.Traduction();
            zone3.Traduction();
            zone4.Traduction();

        }

        private void chkUseZones_CheckedChanged(object sender, EventArgs e)
        {
            // Runs only when Checked changes, so the initial enabled state of the zone group comes
            // from the designer resources.
            grpxZones.Enabled = chkUseZones.Checked;
        }

        private void chkBarCodeLength_CheckedChanged(object sender, EventArgs e)
        {
            barCodeLength.Enabled = chkBarCodeLength.Checked;
        }

        private void chkMotif_CheckedChanged(object sender, EventArgs e)
        {
            // The motif text and the begin and end position options can be edited only while motif
            // filtering is on.
            txtMotif.Enabled = chkMotif.Checked;
            chkBeginBarCode.Enabled = chkMotif.Checked;
            chkEndBarCode.Enabled = chkMotif.Checked;
        }

        /// <summary>
        /// Coloration des onglets
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            try
            {
                // After the base paint, the header rectangle of whichever tab is currently last is
                // filled white. That tab changes as option tabs are added and removed.
                this.BackColor = Color.White;

                // With no tab pages the index is -1 and GetTabRect throws; the catch below logs
                // the error and skips the fill.
                Rectangle rect = this.TabConfigBarCode.GetTabRect(this.TabConfigBarCode.TabPages.Count - 1);
                Brush br = new SolidBrush(Color.White);

                e.Graphics.FillRectangle(br, rect);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Reconnaissance OCR: Activation des champs de configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOCRRecognition_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The two OCR values and their spacings are editable only while OCR recognition is
                // checked.
                this.txtBarcodeValue1.Enabled = this.chkOCRRecognition.Checked;
                this.barcodeSpace1.Enabled = this.chkOCRRecognition.Checked;
                this.txtBarcodeValue2.Enabled = this.chkOCRRecognition.Checked;
                this.barcodeSpace2.Enabled = this.chkOCRRecognition.Checked;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(string.Empty, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Dessin des onglets dans le cas d'une sélection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabConfigBarCode_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl ctrl = (TabControl)sender;

            Brush backgroundBrush, foreGroundBrush;

            // The selected tab is drawn with its page's BackColor, which the designer sets to
            // white, and the others with the system Control colour. Because DrawMode is
            // OwnerDrawFixed, this handler draws every header.
            if (e.Index == ctrl.SelectedIndex)
            {
                backgroundBrush = new SolidBrush(ctrl.TabPages[e.Index].BackColor);
                foreGroundBrush = new SolidBrush(ctrl.TabPages[e.Index].ForeColor);
            }
            else
            {
                backgroundBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control));
                foreGroundBrush = new SolidBrush(ctrl.TabPages[e.Index].ForeColor);
            }

            // Draw the background of the tab
            e.Graphics.FillRectangle(backgroundBrush, e.Bounds.X + 2, e.Bounds.Y, e.Bounds.Width - 2, e.Bounds.Height);

            // Draw the text of the tab
            e.Graphics.DrawString(ctrl.TabPages[e.Index].Text, ctrl.TabPages[e.Index].Font, foreGroundBrush, e.Bounds.X + 3, e.Bounds.Y + 3);

            // New brushes are created on each draw call, so they are released here.
            backgroundBrush.Dispose();
            foreGroundBrush.Dispose();
        }

        private void CostumizeProCodeAdvancedSettings_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as the CostumizeProCodeAdvancedSettings setter: the advanced fields are
            // editable only while customisation is checked.
            this.ProCodeAdvancedSettingsPanel.Enabled = this.costumizeProCodeAdvancedSettings.Checked;
        }

        private void txtStretchRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled stops the rejected character from reaching the text box.
            if (!this.isNumber(e.KeyChar, this.txtStrechRatio.Text))
                e.Handled = true;
        }

        /// <summary>
        /// Controle saise du champ numérique
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool isNumber(char ch, string text)
        {
            bool returnVal = true;
            // Takes the current culture's decimal separator; Convert.ToChar throws FormatException
            // if that separator is longer than one character.
            char decimalCharacter = Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // Only one decimal separator is accepted. Example: with text "1.5" and separator '.',
            // another '.' returns false.
            if (ch == decimalCharacter && text.IndexOf(decimalCharacter) != -1)
            {
                returnVal = false;
                return returnVal;
            }

            // Accepts digits, the decimal separator and 8 (backspace); anything else is rejected.
            // Example: with separator ',', '3' and ',' pass on "12", while 'a' and '-' return
            // false.
            if (!Char.IsDigit(ch) && ch != decimalCharacter && ch != 8)
            {
                returnVal = false;
            }
            return returnVal;
        }
    }
}
