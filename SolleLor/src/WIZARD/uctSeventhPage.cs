/*
 * Code side of the summary page. It translates the labels and buttons built by the designer and
 * exposes the two buttons, the input and output overview controls, and the value text of all four
 * overviews. The wizard uses these to fill in the values and wire up the clicks. The page keeps no
 * state of its own, since every property reads or writes a designer field.
 */
using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    /// <summary>
    /// Xpress wizard, page 7: the overview (input folder, output folder, folder naming, document
    /// naming) and Finish. Clicking the input or output title goes back to the page that chose
    /// that folder.
    /// </summary>
    public partial class uctSeventhPage : UserControl
    {
        public Button BtnBack { get => btnBack7; set => btnBack7 = value; }
        /// <summary>
        /// The Finish button (named "btnFinish", which the wizard's click handler looks for).
        /// </summary>
        public Button BtnNext { get => btnFinish; set => btnFinish = value; }
        public uctOverview UctOverviewInput { get => uctOverviewInput; set => uctOverviewInput = value; }
        public uctOverview UctOverviewOutput { get => uctOverviewOutput; set => uctOverviewOutput = value; }
        /// <summary>
        /// Each value property reads or sets the LblOverViewValue text inside the matching overview
        /// control, so the wizard can show a chosen folder or naming rule without reaching into the
        /// designer fields.
        /// </summary>
        public string OverviewInputValue { get => uctOverviewInput.LblOverViewValue.Text; set => uctOverviewInput.LblOverViewValue.Text = value; }
        public string OverviewOutputValue { get => uctOverviewOutput.LblOverViewValue.Text; set => uctOverviewOutput.LblOverViewValue.Text = value; }
        public string OverviewFolderNamingValue { get => uctOverviewFolderNaming.LblOverViewValue.Text; set => uctOverviewFolderNaming.LblOverViewValue.Text = value; }
        public string OverviewDocumentNamingValue { get => uctOverviewDocumentNaming.LblOverViewValue.Text; set => uctOverviewDocumentNaming.LblOverViewValue.Text = value; }

        public uctSeventhPage()
        {
            // InitializeComponent must run first, because Traduction sets text on the controls it
            // creates.
            InitializeComponent();
            Traduction();
        }

        private void Traduction()
        {
            // If a lookup fails, the error is logged and the remaining texts stay unset instead of
            // stopping construction of the page.
            try
            {
                lblWizardSeventhPageTitle.Text = OPI.I18n._("lblWizardSeventhPageTitle.Text");
                lblWizardSeventhPageInformation.Text = OPI.I18n._("lblWizardSeventhPageInformation.Text");
                uctOverviewInput.LinkLblOverviewDescription.Text = OPI.I18n._("uctSeventhPage.OverviewInput");
                uctOverviewOutput.LinkLblOverviewDescription.Text = OPI.I18n._("uctSeventhPage.OverviewOutput");
                uctOverviewFolderNaming.LinkLblOverviewDescription.Text = OPI.I18n._("uctSeventhPage.OverviewFolderNaming");
                uctOverviewDocumentNaming.LinkLblOverviewDescription.Text = OPI.I18n._("uctSeventhPage.OverviewDocumentNaming");
                btnBack7.Text = OPI.I18n._("btnBack.Text");
                // The Finish button takes its text from the "btnSaveWizard.Text" key.
                btnFinish.Text = OPI.I18n._("btnSaveWizard.Text");
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
