/*
 * Wizard page that sets localized title, information and back-button text over the designer
 * layout, and exposes the back button and folder picture box for a host to wire.
 */
using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    public partial class uctFifthPage : UserControl
    {
        public Button BtnBack { get => btnBack5; set => btnBack5 = value; }
        public PictureBox PictureBoxInputFolder { get => pictureBoxInputFolder; set => pictureBoxInputFolder = value; }

        public uctFifthPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the controls written here.
            Traduction();
        }

        private void Traduction()
        {
            try
            {
                lblWizardFifthPageTitle.Text = OPI.I18n._("lblWizardFifthPageTitle.Text");
                lblWizardFifthPageInformation.Text = OPI.I18n._("lblWizardFifthPageInformation.Text");
                btnBack5.Text = OPI.I18n._("btnBack.Text");
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
