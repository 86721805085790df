using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

namespace OBSPluginOutputWindowsFolder
{
    public partial class frmWindowsFolder
    {
        public OBSPluginOutputWindowsFolder ObsPluginOutputWindowsFolder;

        public string Output
        { get; set; }

        public bool XMLFileIndex
        {
            get
            {
                return checkBoxIndexFileXML.Checked;
            }
            set
            {
                checkBoxIndexFileXML.Checked = value;
            }
        }

        public bool ReplaceExistingFile
        {
            get
            {
                return checkBoxReplaceExistingFile.Checked;
            }
            set
            {
                checkBoxReplaceExistingFile.Checked = value;
            }
        }

        public DRADEZA.Model SelectedModel
        {
            get
            {
                return this.comboBoxCheckedModels.SelectedItem as DRADEZA.Model;
            }
        }

        public List<DRADEZA.Index> ListIndexesLad
        {
            get
            {
                if (this.SelectedModel != null)
                {
                    List<DRADEZA.Index> indexes = new List<DRADEZA.Index>();

                    foreach (DRADEZA.IndexLAD indexLAD in this.SelectedModel.IndexesLad)
                    {
                        indexes.Add(new DRADEZA.Index(indexLAD));
                    }
                    return indexes;
                }
                return null;
            }
        }

        public bool hasLadModel
        {
            get; private set;
        }

        /// <summary>
        /// Initialisation de la fenêtre ouverte lors du click sur le bouton "Paramètres"
        /// </summary>
        public frmWindowsFolder()
        {
            try
            {

                InitializeComponent();
                Traduction();
                CustomUI();
                this.comboBoxCheckedModels.Visible = false;
                this.labelModel.Visible = false;
                this.UctOutputConfig.cbxOutputType.SelectedIndexChanged += new EventHandler(cbxOutputType_SelectedIndexChanged);
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("frmWindowsFolder", this.GetType(), ex);
            }
        }

        private void cbxOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UctOutputConfig.FillCbxQuality();
                UctOutputConfig.DisplayQualityAndDocType(UctOutputConfig.cbxOutputType.SelectedItem.ToString().ToUpper() == "TIF" ? false : true);
                UctOutputConfig.FillCbxDocType(UctOutputConfig.cbxOutputType.SelectedItem.ToString().ToUpper());
                UctOutputConfig.DisplayCbxQuality(UctOutputConfig.cbxOutputType.SelectedItem.ToString());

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

                OPI.LogFileManager.Error("", this.GetType(), ex);

            }
        }
        /// <summary>
        /// Personnalisation de l'interface graphique
        /// </summary>
        void CustomUI()
        {

            this.Icon = new Icon(DRADEZA.OBSConst.ProductIco);
            groupBoxConfigurration.ForeColor = DRADEZA.OBSConst.gbxForeColor;
            checkBoxReplaceExistingFile.ForeColor = System.Drawing.Color.Black;
            checkBoxIndexFileXML.ForeColor = System.Drawing.Color.Black;
            btnValider.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
            btnClose.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImage);

        }

        public List<DRADEZA.Model> ShowLadModels()
        {

            List<DRADEZA.Model> ladModels = null;

            try
            {
                this.comboBoxCheckedModels.DataSource = null;

                ladModels = DRADEZA.Utility.GetSelectedModels(this.ObsPluginOutputWindowsFolder.SelectedModelsLad);

                this.comboBoxCheckedModels.DataSource = ladModels;
                this.comboBoxCheckedModels.DisplayMember = "Name";

                if (ladModels.Count > 0)
                {
                    hasLadModel = true;
                    this.tableLayoutPanel1.RowStyles[0].Height = 10f;
                    this.comboBoxCheckedModels.Visible = true;
                    this.labelModel.Visible = true;
                    this.comboBoxCheckedModels.SelectedIndex = 0;
                }
                else
                {
                    hasLadModel = false;
                    this.tableLayoutPanel1.RowStyles[0].Height = 0f;
                    this.comboBoxCheckedModels.Visible = false;
                    this.labelModel.Visible = false;
                }

            }
            catch (Exception ex)
            {

                OPI.LogFileManager.Error("", this.GetType(), ex);

            }

            return ladModels;

        }
        /// <summary>
        /// Traduction de l'interface graphique
        /// </summary>
        private void Traduction()
        {
            this.Text = OPI.I18n._("frmWindowsFolder.Text");
            this.labelModel.Text = OPI.I18n._("OBSPluginOutputWindowsFolder.frmWindowsFolder.labelModel");
            this.groupBoxConfigurration.Text = OPI.I18n._("OBSPluginOutputWindowsFolder.frmWindowsFolder.groupBoxConfigurration");
            this.checkBoxIndexFileXML.Text = OPI.I18n._("lblFileIndexXML");
            this.checkBoxReplaceExistingFile.Text = OPI.I18n._("frmWindowsFolder.checkBoxReplaceExistingFile");
            this.linkLabelPdfKeyWord.Text = OPI.I18n._("lkblAddIndexesToKeyWords.Text");
            this.btnValider.Text = OPI.I18n._("Valider");
            this.btnClose.Text = OPI.I18n._("Fermer");
        }

        private void btnValider_MouseHover(object sender, EventArgs e)
        {

            btnValider.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImageMouseHover);

        }

        private void btnValider_MouseLeave(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImage);
        }

        private void checkBoxPdfKeyWord_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CheckBoxPdfKeyWord.Checked)
            {
                this.LinkLabelPdfKeyWord.LinkColor = System.Drawing.Color.Blue;
                this.LinkLabelPdfKeyWord.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
                this.LinkLabelPdfKeyWord.ActiveLinkColor = System.Drawing.Color.Red;
            }
            else
            {
                this.LinkLabelPdfKeyWord.LinkColor = System.Drawing.Color.Black;
                this.LinkLabelPdfKeyWord.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
                this.LinkLabelPdfKeyWord.ActiveLinkColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// évènement lors du click du bouton "Fermer"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmWindowsFolder_Load(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.ObsPluginOutputWindowsFolder.InputType))
            {
                this.btnValider.Enabled = false;
            }
            else
            {
                this.btnValider.Enabled = true;
            }
        }
    }
}
