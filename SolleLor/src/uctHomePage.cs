/*
 * Home-page control whose one custom step loads the main photo from disk into the designer's
 * picture box.
 */
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;

namespace SolleLor
{
    public partial class uctHomePage : UserControl
    {
        public uctHomePage()
        {
            InitializeComponent();
            CustomUI();
        }
        private void CustomUI()
        {
            pictureBox1.Image = System.Drawing.Image.FromFile(OBSConst.MainPhoto);
        }
    }
}
