/*
 * Overview tile of a picture, a link label and a value label inside a panel with a background
 * image; it sets no text in code, leaving a host to fill the four exposed controls.
 */
using System.Windows.Forms;

namespace SolleLor.WIZARD
{
    public partial class uctOverview : UserControl
    {
        public PictureBox PictureBoxOverView { get => pictureBoxOverView; set => pictureBoxOverView = value; }
        public LinkLabel LinkLblOverviewDescription { get => linkLblOverviewDescription; set => linkLblOverviewDescription = value; }
        public Label LblOverViewValue { get => lblOverViewValue; set => lblOverViewValue = value; }
        public Panel PnlOverView { get => pnlOverView; set => pnlOverView = value; }

        public uctOverview()
        {
            InitializeComponent();
        }
    }
}
