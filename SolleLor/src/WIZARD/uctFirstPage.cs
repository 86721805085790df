/*
 * Wizard page that swaps its three label texts for localized strings and exposes the picture box
 * acting as its next button.
 */
using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    public partial class uctFirstPage : UserControl
    {
        public PictureBox BtnNext1 { get => btnNext1; set => btnNext1 = value; }

        public uctFirstPage()
        {
            InitializeComponent();
            Traduction();
        }

        private void Traduction()
        {
            // An exception from any lookup is logged, and labels not yet assigned keep their
            // resource text.
            try
            {
                lblWizardFirstPageTitle.Text = OPI.I18n._("lblWizardFirstPageTitle.Text");
                lblWizardFirstPageInformation.Text = OPI.I18n._("lblWizardFirstPageInformation.Text");
                lblWizardFirstPageIndication.Text = OPI.I18n._("lblWizardFirstPageIndication.Text");
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
