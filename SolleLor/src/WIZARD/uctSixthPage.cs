using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    /// <summary>
    /// Xpress wizard, page 6: the output folder. Clicking the folder picture opens the wizard's
    /// folder dialog; the wizard moves on once a folder is chosen.
    /// </summary>
    public partial class uctSixthPage : UserControl
    {
        public Button BtnBack { get => btnBack6; set => btnBack6 = value; }
        public PictureBox PictureBoxOutputFolder { get => pictureBoxOutputFolder; set => pictureBoxOutputFolder = value; }

        public uctSixthPage()
        {
            InitializeComponent();
            Traduction();
        }

        private void Traduction()
        {
            try
            {
                lblWizardSixthPageTitle.Text = OPI.I18n._("lblWizardSixthPageTitle.Text");
                lblWizardSixthPageInformation.Text = OPI.I18n._("lblWizardSixthPageInformation.Text");
                btnBack6.Text = OPI.I18n._("btnBack.Text");
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
