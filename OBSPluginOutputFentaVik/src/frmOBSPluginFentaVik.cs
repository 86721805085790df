using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using DRADEZA.Controls;
using OPI;

namespace OBSPluginOutputFentaVik
{
    /// <summary>
    /// Settings of the FentaVik output: the output format, then the two modes, each in its own
    /// block so the licence can turn one off (TableLayoutPanel4: financial management, a root
    /// folder; TableLayoutPanel3: post office, the XML and batch configuration files and the mail
    /// object), the folder and document naming and the PDF keywords link. The plugin reads and
    /// writes the values through the properties below and saves them on btnValider.
    /// </summary>
    public partial class frmOBSPluginFentaVik : Form
    {
        public OBSPluginOutputFentaVik ObsPluginOutputFentaVik;

        /// <summary>The output format the settings were opened with.</summary>
        public string Output { get; set; }

        /// <summary>Financial management mode: the document goes to the root folder.</summary>
        public bool GestionFinanciere
        {
            get { return radioButtonGestionFinanciere.Checked; }
            set { radioButtonGestionFinanciere.Checked = value; }
        }

        /// <summary>Post office mode: the document goes to the staging folder and the batch runs.</summary>
        public bool PostOffice
        {
            get { return radioButtonPostOffice.Checked; }
            set { radioButtonPostOffice.Checked = value; }
        }

        /// <summary>Path of the post office XML configuration file.</summary>
        public string TextConfigXML
        {
            get { return textBoxConfigXML.Text; }
            set { textBoxConfigXML.Text = value ?? string.Empty; }
        }

        /// <summary>Path of the batch file run after each document in post office mode.</summary>
        public string TextConfigBAT
        {
            get { return textBoxConfigBAT.Text; }
            set { textBoxConfigBAT.Text = value ?? string.Empty; }
        }

        /// <summary>The mail object written in the index file of a mail.</summary>
        public string ObjectCourrier
        {
            get { return textBoxObjectCourrier.Text; }
            set { textBoxObjectCourrier.Text = value ?? string.Empty; }
        }

        public TableLayoutPanel TableLayoutPanel3
        {
            get { return tableLayoutPanel3; }
        }

        public TableLayoutPanel TableLayoutPanel4
        {
            get { return tableLayoutPanel4; }
        }

        public TextBox TextBoxFolderClassement
        {
            get { return textBoxFolderClassement; }
        }

        public RadioButton RadioButtonPostOffice
        {
            get { return radioButtonPostOffice; }
        }

        public CheckBox CheckBoxPdfKeyWord
        {
            get { return checkBoxPdfKeyWord; }
        }

        public LinkLabel LinkLabelPdfKeyWord
        {
            get { return linkLabelPdfKeyWord; }
        }

        public frmOBSPluginFentaVik()
        {
            try
            {
                InitializeComponent();
                Traduction();
                CustomUI();
                // The root folder of this output is the financial one: the naming block's own
                // root folder row is not used.
                UctDocFolderNaming.TableLayoutPanel1.RowStyles[0].Height = 0;
                UctOutputConfig.cbxOutputType.SelectedIndexChanged += cbxOutputType_SelectedIndexChanged;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("frmOBSPluginFentaVik", GetType(), ex);
            }
        }

        private void CustomUI()
        {
            Icon = new Icon(OBSConst.ProductIco);
            groupBoxConfiguration.ForeColor = OBSConst.gbxForeColor;
            radioButtonGestionFinanciere.ForeColor = Color.Black;
            radioButtonPostOffice.ForeColor = Color.Black;
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnClose.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void Traduction()
        {
            groupBoxConfiguration.Text = I18n._("OBSPluginOutputWindowsFolder.frmWindowsFolder.groupBoxConfigurration");
            linkLabelPdfKeyWord.Text = I18n._("lkblAddIndexesToKeyWords.Text");
            btnBrowseFolder.Text = I18n._("ftp.Parcourir.text");
            btnBrowseXML.Text = I18n._("ftp.Parcourir.text");
            btnBrowseBAT.Text = I18n._("ftp.Parcourir.text");
            btnValider.Text = I18n._("Valider");
            btnClose.Text = I18n._("Fermer");
        }

        /// <summary>
        /// The two modes sit in two blocks, so their radio buttons do not exclude each other by
        /// themselves: checking one clears the other.
        /// </summary>
        private void radioButtonMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton checkedButton = sender as RadioButton;
            if (checkedButton == null || !checkedButton.Checked)
                return;
            if (checkedButton == radioButtonPostOffice)
                radioButtonGestionFinanciere.Checked = false;
            else
                radioButtonPostOffice.Checked = false;
        }

        private void cbxOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string outputType = UctOutputConfig.cbxOutputType.SelectedItem.ToString();
                UctOutputConfig.FillCbxQuality();
                UctOutputConfig.DisplayQualityAndDocType(outputType.ToUpper() != "TIF");
                UctOutputConfig.FillCbxDocType(outputType.ToUpper());
                UctOutputConfig.DisplayCbxQuality(outputType);
                // Keywords can only be written into a PDF.
                checkBoxPdfKeyWord.Enabled = outputType.ToUpper().Contains("PDF");
                if (!checkBoxPdfKeyWord.Enabled)
                    checkBoxPdfKeyWord.Checked = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void checkBoxPdfKeyWord_CheckedChanged(object sender, EventArgs e)
        {
            linkLabelPdfKeyWord.LinkColor = checkBoxPdfKeyWord.Checked ? Color.Blue : Color.Black;
            linkLabelPdfKeyWord.ActiveLinkColor = checkBoxPdfKeyWord.Checked ? Color.Red : Color.Black;
            linkLabelPdfKeyWord.LinkBehavior = checkBoxPdfKeyWord.Checked ? LinkBehavior.SystemDefault : LinkBehavior.NeverUnderline;
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = textBoxFolderClassement.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxFolderClassement.Text = dialog.SelectedPath;
            }
        }

        private void btnBrowseXML_Click(object sender, EventArgs e)
        {
            BrowseFile(textBoxConfigXML, "XML (*.xml)|*.xml|*.*|*.*");
        }

        private void btnBrowseBAT_Click(object sender, EventArgs e)
        {
            BrowseFile(textBoxConfigBAT, "BAT (*.bat;*.cmd)|*.bat;*.cmd|*.*|*.*");
        }

        private void BrowseFile(TextBox target, string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = filter, FileName = target.Text, CheckFileExists = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    target.Text = dialog.FileName;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmOBSPluginFentaVik_Load(object sender, EventArgs e)
        {
            btnValider.Enabled = ObsPluginOutputFentaVik != null && !string.IsNullOrEmpty(ObsPluginOutputFentaVik.InputType);
        }
    }
}
