/*
 * Wizard page with an editable rich text box plus back and save buttons; it loads localized texts
 * after layout and exposes controls and title text for a host to fill and wire.
 */
using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    public partial class uctFourthPage : UserControl
    {
        public Button BtnBack { get => btnBack4; set => btnBack4 = value; }
        /// <summary>
        /// The save button is exposed under the name BtnNext.
        /// </summary>
        public Button BtnNext { get => btnSave4; set => btnSave4 = value; }
        public RichTextBox TxtEditList { get => txtEditList; set => txtEditList = value; }
        /// <summary>
        /// Reads and writes the label's Text directly, so a host can override the localized title
        /// after construction.
        /// </summary>
        public String LblWizardFourthPageTitle { get => lblWizardFourthPageTitle.Text; set => lblWizardFourthPageTitle.Text = value; }

        public uctFourthPage()
        {
            InitializeComponent();
            Traduction();
        }

        /// <summary>
        /// Traduction du contenu des objets selon la langue courante sélectionnée
        /// </summary>
        private void Traduction()
        {
            try
            {
                lblWizardFourthPageTitle.Text = OPI.I18n._("lblWizardFourthPageTitle.Text");
                lblWizardFourthPageInformation.Text = OPI.I18n._("lblWizardFourthPageInformation.Text");
                btnBack4.Text = OPI.I18n._("btnBack.Text");
                btnSave4.Text = OPI.I18n._("btnSaveWizard.Text");
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
