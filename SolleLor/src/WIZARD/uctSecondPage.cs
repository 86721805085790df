/*
 * Wizard page with back and next buttons that loads localized title, information and button texts
 * after the designer layout and exposes both buttons for a host to wire.
 */
using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    public partial class uctSecondPage : UserControl
    {
        public Button BtnBack { get => btnBack2; set => btnBack2 = value; }
        public Button BtnNext { get => btnNext2; set => btnNext2 = value; }

        public uctSecondPage()
        {
            InitializeComponent();
            Traduction();
        }

        private void Traduction()
        {
            // A failed lookup is logged with an empty message and stops the remaining assignments.
            try
            {
                lblWizardSecondPageTitle.Text = OPI.I18n._("lblWizardSecondPageTitle.Text");
                lblWizardSecondPageInformation.Text = OPI.I18n._("lblWizardSecondPageInformation.Text");
                btnBack2.Text = OPI.I18n._("btnBack.Text");
                btnNext2.Text = OPI.I18n._("btnNext2.Text");
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
