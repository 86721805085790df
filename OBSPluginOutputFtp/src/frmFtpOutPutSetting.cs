/*
 * Dialog for FTP output settings: it hosts an FTP server settings control, an output format
 * control, a document/folder naming control and checkboxes, and exposes their values through
 * properties that a caller reads and writes. The constructor builds the controls, translates the
 * texts, applies images loaded from paths in OBSConst, hides the model picker and reacts to
 * output-type changes by refreshing the quality and document-type lists and the PDF keyword
 * option. ShowLadModels needs ObsPluginOutputFTP to be assigned first; it fills the model combo
 * and shows or collapses its row. The OK button has no click handler here; callers reach it
 * through BtnValider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using DRADEZA.Controls;
using System.Text;
using System.Drawing;
using CommonControls;

namespace OBSPluginOutputFtp
{
    public partial class frmFtpOutPutSetting : Form
    {
        /// <summary>
        /// Output
        /// </summary>
        public string Output { get; set; }

        /// <summary>
        /// True while the form is 40 pixels shorter because the model row is collapsed; starts
        /// false, so the first height change is always a shrink.
        /// </summary>
        bool _isOriginalHeightModified;

        /// <summary>
        /// Read by ShowLadModels for SelectedModelsLad; if it is null there, the exception is
        /// caught, logged and ShowLadModels returns null.
        /// </summary>
        public OBSPluginOutputFtp ObsPluginOutputFTP;


        #region Getters/Setters

        /// <summary>
        /// Document and folder naming control
        /// </summary>
        public UctDocFolderNaming UctDocFolderNaming
        {
            get { return uctDocFolderNaming; }
            set { uctDocFolderNaming = value; }
        }

        /// <summary>
        /// UctOutputConfig
        /// </summary>
        public uctOutputConfig UctOutputConfig
        {
            get { return uctOutputConfig; }
            set { uctOutputConfig = value; }
        }

        /// <summary>
        /// The getter returns the encoding named by the combo text only when the encoding checkbox
        /// is checked, otherwise Encoding.Default.
        /// </summary>
        public Encoding EncodingFtp
        {
            get
            {
                if (uctFtpServerSettings.ChkbxEncoding.Checked)
                {
                    return Encoding.GetEncoding(uctFtpServerSettings.CbxEncoding.Text);
                }
                return Encoding.Default;
            }
            set
            {
                // The assignment to Visible yields its bool, so the combo visibility and the
                // checkbox both become true exactly when the ToString() text of value differs from
                // that of Encoding.Default, compared without case.
                uctFtpServerSettings.ChkbxEncoding.Checked = (uctFtpServerSettings.CbxEncoding.Visible = value.ToString().ToLower() != Encoding.Default.ToString().ToLower());

                if (value.ToString().ToLower() != Encoding.Default.ToString().ToLower())
                {
                    // Any non-default encoding maps to one of two combo entries: a HeaderName such
                    // as "us-ascii" gives "ASCII"; every other one, for example "utf-16", gives
                    // "UTF-8".
                    if (value.HeaderName.ToLower().Contains("ascii"))
                    {
                        uctFtpServerSettings.CbxEncoding.Text = "ASCII";
                    }
                    else
                    {
                        uctFtpServerSettings.CbxEncoding.Text = "UTF-8";
                    }
                }
            }
        }

        public string InputType { get; set; }

        /// <summary>
        /// LkbxPdfKeyWord
        /// </summary>
        public LinkLabel LinkLabelPdfKeyWord
        {
            get { return linkLabelPdfKeyWord; }
            set { linkLabelPdfKeyWord = value; }
        }

        /// <summary>
        /// CkbxPdfKeyWord
        /// </summary>
        public CheckBox CheckBoxPdfKeyWord
        {
            get { return checkBoxPdfKeyWord; }
            set { checkBoxPdfKeyWord = value; }
        }

        /// <summary>
        /// The server name goes through the control's own property, while user, password, port and
        /// folder below read its text boxes directly; those are trimmed on read only, so setters
        /// store the value as given.
        /// </summary>
        public string FtpServer
        {
            get { return uctFtpServerSettings.FtpServer; }
            set { uctFtpServerSettings.FtpServer = value; }
        }

        public string FtpUser
        {
            get { return uctFtpServerSettings.TxtFtpUser.Text.Trim(); }
            set { uctFtpServerSettings.TxtFtpUser.Text = value; }
        }

        public string FtpUserPwd
        {
            get { return uctFtpServerSettings.TxtFtpUserPwd.Text.Trim(); }
            set { uctFtpServerSettings.TxtFtpUserPwd.Text = value; }
        }

        public string FtpPort
        {
            get { return uctFtpServerSettings.TextBoxPort.Text.Trim(); }
            set { uctFtpServerSettings.TextBoxPort.Text = value; }
        }

        public string FtpSelectedPath
        {
            get { return uctFtpServerSettings.TxtFtpFolder.Text.Trim(); }
            set { uctFtpServerSettings.TxtFtpFolder.Text = value; }
        }

        public Button BtnValider
        {
            get { return btnValider; }
            set { btnValider = value; }
        }

        public bool XMLFtp
        {
            get { return chbxXMLFileIndex.Checked; }
            set { chbxXMLFileIndex.Checked = value; }
        }

        public bool EnableSSl
        {
            get { return uctFtpServerSettings.CheckFTPS.Checked; }
            set { uctFtpServerSettings.CheckFTPS.Checked = value; }
        }

        public bool FTPEncoding
        {
            get { return uctFtpServerSettings.ChkbxEncoding.Checked; }
            set { uctFtpServerSettings.ChkbxEncoding.Checked = value; }
        }

        public bool UsePassiveIsChecked
        {
            get { return uctFtpServerSettings.UsePassiveIsChecked; }
            set { uctFtpServerSettings.UsePassiveIsChecked = value; }
        }

        public ComboBox ComboBoxCheckedModels
        {
            get { return comboBoxCheckedModels; }
            set { comboBoxCheckedModels = value; }
        }

        /// <summary>
        /// Null when nothing is selected or the selected item is not a Model.
        /// </summary>
        public Model SelectedModel
        {
            get { return comboBoxCheckedModels.SelectedItem as Model; }
        }

        /// <summary>
        /// Builds a new list on each read, wrapping each IndexLAD of the selected model in an
        /// Index. It returns null rather than an empty list when no model is selected; a model with
        /// no indexes gives an empty list.
        /// </summary>
        public List<Index> ListIndexesLad
        {
            get
            {
                if (SelectedModel != null)
                {
                    List<Index> l_lstIndexesLa = new List<Index>();
                    foreach (IndexLAD l_indexLad in SelectedModel.IndexesLad)
                    {
                        l_lstIndexesLa.Add(new Index(l_indexLad));
                    }

                    return l_lstIndexesLa;
                }
                return null;
            }
        }

        #endregion //Getters/Setters

        public frmFtpOutPutSetting()
        {
            // InitializeComponent must run before Traduction and CustomUI, which both touch the
            // created controls.
            InitializeComponent();
            Traduction();
            CustomUI();

            // Hiding the picker does not collapse its row; ShowLadModels sets the row height.
            comboBoxCheckedModels.Visible = false;
            labelModel.Visible = false;

            UctOutputConfig.cbxOutputType.SelectedIndexChanged += cbxOutputType_SelectedIndexChanged;
        }

        private void cbxOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UctOutputConfig.FillCbxQuality();
                // The type text is upper-cased, so "tif" or "Tif" also hides quality and document
                // type.
                UctOutputConfig.DisplayQualityAndDocType(UctOutputConfig.cbxOutputType.SelectedItem.ToString().ToUpper() != "TIF");
                UctOutputConfig.FillCbxDocType(UctOutputConfig.cbxOutputType.SelectedItem.ToString().ToUpper());
                UctOutputConfig.DisplayCbxQuality(UctOutputConfig.cbxOutputType.SelectedItem.ToString());

                // The PDF keyword option is enabled for any type whose text contains "PDF". For
                // other types it is also unchecked, which through
                // checkBoxPdfKeyWord_CheckedChanged returns the link label to its black style.
                if (UctOutputConfig.cbxOutputType.SelectedItem.ToString().ToUpper().Contains("PDF"))
                {
                    checkBoxPdfKeyWord.Enabled = true;
                }
                else
                {
                    checkBoxPdfKeyWord.Enabled = false;
                    checkBoxPdfKeyWord.Checked = false;
                }
            }
            catch (Exception ex)
            {
                // A null SelectedItem makes ToString throw; that lands here and is only logged.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Customize UI according to config file
        /// </summary>
        private void CustomUI()
        {
            #region Text and Color
            // CustomUI has no try block, so a missing icon or image file throws out of the
            // constructor.
            this.Icon = new Icon(OBSConst.ProductIco);

            // The chained assignment gives both group boxes the same configured color.
            uctFtpServerSettings.GBxInputLocalFolder.ForeColor = grBoxConfig.ForeColor = OBSConst.gbxForeColor;
            
            #endregion

            #region Background Images of Buttons
            uctFtpServerSettings.BtnBrowse.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImage);
            this.btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
            #endregion

            uctFtpServerSettings.LblDocumentType.Visible = false;
            uctFtpServerSettings.TxtFtpFilter.Visible = false;

            //required to display uctDocFolderNaming
            uctDocFolderNaming.TableLayoutPanel1.AutoSize = true;
            // Row 0 of the naming control gets zero height, and AutoSize lets the panel shrink to
            // the remaining rows.
            uctDocFolderNaming.TableLayoutPanel1.RowStyles[0].Height = 0;
            uctDocFolderNaming.Anchor = AnchorStyles.Left;
        }

        /// <summary>
        /// Internationalize labels and other simple texts
        /// </summary>
        private void Traduction()
        {
            // If one lookup throws, the texts after it keep their designer values and the error is
            // only logged.
            try
            {
                this.btnValider.Text = I18n._("Valider");
                this.btnClose.Text = I18n._("Fermer");
                this.chbxXMLFileIndex.Text = I18n._("lblFileIndexXML");
                Text = I18n._("ftp.frmFtpOutPutSetting.text");
                this.grBoxConfig.Text = I18n._("OBSPluginOutputWindowsFolder.frmWindowsFolder.groupBoxConfigurration");
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", GetType(), exp);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The cursor is reset before closing, so a wait cursor set elsewhere does not outlive
            // the dialog.
            this.Cursor = Cursors.Default;
            this.Close();
        }

        private void frmFtpOutPutSetting_Load(object sender, EventArgs e)
        {
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            // Each hover or leave loads the image again from disk with Image.FromFile.
            this.btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            this.btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void btnValider_MouseHover(object sender, EventArgs e)
        {
            this.btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValider_MouseLeave(object sender, EventArgs e)
        {
            this.btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        public List<Model> ShowLadModels()
        {
            List<Model> l_lstModelsLad = null;

            try
            {
                // Clearing DataSource first makes the new binding replace the items rather than
                // merge with them.
                comboBoxCheckedModels.DataSource = null;
                l_lstModelsLad = Utility.GetSelectedModels((ObsPluginOutputFTP.SelectedModelsLad));

                comboBoxCheckedModels.DataSource = l_lstModelsLad;
                comboBoxCheckedModels.DisplayMember = "Name";

                // The flag keeps the height change to one per transition. Starting with the flag
                // false, zero models gives row height 0, Height minus 40 and the flag true.
                // Another call with zero models changes nothing. A call with three models then
                // gives row height 40, Height plus 40 and the flag false.
                if (l_lstModelsLad.Count > 0)
                {
                    tableLayoutPanel3.RowStyles[0].Height = 40;

                    comboBoxCheckedModels.Visible = true;
                    labelModel.Visible = true;

                    if (_isOriginalHeightModified)
                    {
                        Height += 40;
                    }
                    _isOriginalHeightModified = false;

                }
                else
                {
                    tableLayoutPanel3.RowStyles[0].Height = 0;

                    comboBoxCheckedModels.Visible = false;
                    labelModel.Visible = false;
                    if (!_isOriginalHeightModified)
                    {
                        Height -= 40;
                    }
                    _isOriginalHeightModified = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            // Returns the bound list, or null if any step threw before it was assigned or was
            // itself given null.
            return l_lstModelsLad;
        }

        private void checkBoxPdfKeyWord_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, the label looks like a live link (blue, system underline, red when
            // pressed). When unchecked it returns to the designer's black, never-underlined style,
            // so it looks like plain text.
            if (CheckBoxPdfKeyWord.Checked)
            {
                LinkLabelPdfKeyWord.LinkColor = Color.Blue;
                LinkLabelPdfKeyWord.LinkBehavior = LinkBehavior.SystemDefault;
                LinkLabelPdfKeyWord.ActiveLinkColor = Color.Red;
            }
            else
            {
                LinkLabelPdfKeyWord.LinkColor = Color.Black;
                LinkLabelPdfKeyWord.LinkBehavior = LinkBehavior.NeverUnderline;
                LinkLabelPdfKeyWord.ActiveLinkColor = Color.Black;
            }
        }
    }
}
