/*
 * Lets the user choose between two ways of building an index format. Validate writes the choice
 * into the static frmEditIndex.formatValue as "Partie" or "Séparateur" and closes the dialog.
 * Cancel closes it without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;
using DRADEZA;
namespace OBSPluginProcessingIndexManagerPro
{
    public partial class frmChoicePartOfIndex : Form
    {
        /// <summary>
        /// Translation and styling run after InitializeComponent because they overwrite the texts
        /// and button images the designer set.
        /// </summary>
        public frmChoicePartOfIndex()
        {
            InitializeComponent();
            Traduction();
            CustomUI();
        }

        private void CustomUI()
        {
            ChoicegroupBox1.ForeColor = OBSConst.gbxForeColor;
            // Image.FromFile throws when the file named in OBSConst is absent, and this code runs
            // inside the constructor.
            this.validateButton.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.cancelButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);

        }

        private void Traduction()
        {
            // A failed lookup is swallowed, so the control that failed and every control after it
            // keep their designer resource text.
            try
            {
                this.Text = I18n._("frmChoicePartOfIndex.Text");
                ChoicegroupBox1.Text = I18n._("ChoicegroupBox1.Text");
                indexPart.Text = I18n._("indexPart.Text");
                indexSeparator.Text = I18n._("indexSeparator.Text");
                validateButton.Text = I18n._("btnValider.Text");
                cancelButton.Text = I18n._("btnCancel.Text");
            }
            catch
            {
            }
        }

        private string formatValue = "";
        public string FormatValue
        {
            get { return formatValue; }
            set { formatValue = value; }
        }

        /// <summary>
        /// Writes the static field on frmEditIndex, not FormatValue. With neither radio button
        /// checked, the static field keeps its previous value.
        /// </summary>
        private void validateButton_Click(object sender, EventArgs e)
        {
            if (indexPart.Checked)
            {
                frmEditIndex.formatValue = "Partie";
            }
            if (indexSeparator.Checked)
            {
                frmEditIndex.formatValue = "Séparateur";
            }
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hover and leave swap between the hover image and the normal image, reading the file from
        /// disk each time.
        /// </summary>
        private void validateButton_MouseHover(object sender, EventArgs e)
        {
            this.validateButton.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void validateButton_MouseLeave(object sender, EventArgs e)
        {
            this.validateButton.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void cancelButton_MouseHover(object sender, EventArgs e)
        {
            this.cancelButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.cancelButton.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }
    }
}
