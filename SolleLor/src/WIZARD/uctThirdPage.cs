using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    /// <summary>
    /// Xpress wizard, page 3: the business sector, whose list of document types the next page
    /// edits. Each sector button first sets ListNameI18n (the sector's I18n id, "Default" for the
    /// empty list) and ListName (its text, the list's name), then the wizard's own click handler
    /// reads them.
    /// </summary>
    public partial class uctThirdPage : UserControl
    {
        public Button BtnBack { get => btnBack3; set => btnBack3 = value; }
        public Button BtnLEGAL { get => btnLEGAL; set => btnLEGAL = value; }
        public Button BtnLogistic { get => btnLogistic; set => btnLogistic = value; }
        public Button BtnEmployment { get => btnEmployment; set => btnEmployment = value; }
        public Button BtnHealthCare { get => btnHealthCare; set => btnHealthCare = value; }
        public Button BtnInsurance { get => btnInsurance; set => btnInsurance = value; }
        public Button BtnGovernement { get => btnGovernement; set => btnGovernement = value; }
        public Button BtnHomeOffice { get => btnHomeOffice; set => btnHomeOffice = value; }
        public Button BtnFinance { get => btnFinance; set => btnFinance = value; }
        public Button BtnEducation { get => btnEducation; set => btnEducation = value; }
        public Button BtnRetail { get => btnRetail; set => btnRetail = value; }
        public Button BtnAssociation { get => btnAssociation; set => btnAssociation = value; }
        public Button BtnConstruction { get => btnConstruction; set => btnConstruction = value; }
        public Button BtnRealEstate { get => btnRealEstate; set => btnRealEstate = value; }
        public Button BtnDefault { get => btnDefault; set => btnDefault = value; }
        /// <summary>
        /// Name of the list of the chosen sector (its translated name), empty until a sector is
        /// chosen.
        /// </summary>
        public string ListName { get; set; } = "";
        /// <summary>
        /// I18n id of the chosen sector; "&lt;id&gt;.Items" holds its proposed document types.
        /// </summary>
        public string ListNameI18n { get; set; } = "";

        public uctThirdPage()
        {
            InitializeComponent();
            // Attached before the wizard attaches its own handler, so the sector is known when
            // the wizard reads it.
            foreach (Button sector in new[] { btnLEGAL, btnLogistic, btnEmployment, btnHealthCare, btnInsurance, btnGovernement, btnHomeOffice, btnFinance, btnEducation, btnRetail, btnAssociation, btnConstruction, btnRealEstate, btnDefault })
            {
                sector.Click += new EventHandler(Sector_Click);
            }
            Traduction();
        }

        private void Sector_Click(object sender, EventArgs e)
        {
            ListNameI18n = (string)((Button)sender).Tag;
            ListName = OPI.I18n._(ListNameI18n);
        }

        private void Traduction()
        {
            try
            {
                lblWizardThirdPageTitle.Text = OPI.I18n._("lblWizardThirdPageTitle.Text");
                lblWizardThirdPageInformation.Text = OPI.I18n._("lblWizardThirdPageInformation.Text");
                btnBack3.Text = OPI.I18n._("btnBack.Text");
                foreach (Control sector in flowLayoutSectors.Controls)
                {
                    sector.Text = OPI.I18n._((string)sector.Tag);
                }
            }
            catch (Exception ex) { OPI.LogFileManager.Error("", GetType(), ex); }
        }
    }
}
