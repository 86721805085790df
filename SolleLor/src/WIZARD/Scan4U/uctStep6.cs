using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System;
using System.IO;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// Scan4U and ZalriRoToCloud wizards: the Windows folder the documents are filed in
    /// (required; made if it does not exist). In the ZalriRoToCloud wizard it follows the choice
    /// of the destination, which has no way back, so the page has no Back button there.
    /// </summary>
    public class uctStep6 : uctWizardPage
    {
        private readonly TextBox txtOutputFolder;
        private readonly Button btnBrowse;

        public TextBox TxtOutputFolder { get { return txtOutputFolder; } }

        public uctStep6(WizardConfig wizardConfig) : base(wizardConfig, "Step6", !(wizardConfig != null && wizardConfig.ToWindowsFolder))
        {
            txtOutputFolder = AddTextBox("txtOutputFolder", DataManager.OutputFolder);
            btnBrowse = AddControl(new Button { Name = "btnBrowse", Text = I18n._("btnBrowse.Text"), AutoSize = true, Anchor = AnchorStyles.Left });
            btnBrowse.Click += btnBrowse_Click;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.SelectedPath = txtOutputFolder.Text;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtOutputFolder.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        protected override string CheckValues()
        {
            if (txtOutputFolder.Text.Trim().Length == 0)
            {
                return Required("txtOutputFolder");
            }
            return null;
        }

        protected override string ApplyValues()
        {
            try
            {
                Directory.CreateDirectory(txtOutputFolder.Text.Trim());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return string.Format(I18n._("uctStep6.FolderError"), txtOutputFolder.Text.Trim());
            }
            DataManager.OutputFolder = txtOutputFolder.Text.Trim();
            return null;
        }
    }
}
