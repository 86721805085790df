/*
 * Hosts the uctIndex control in a fixed-size dialog, closes the dialog from the control's cancel
 * button, and sets the title, icon and visibility choices from translated strings and product
 * constants.
 */
using DRADEZA;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBSPluginProcessingIndexManagerPro
{
    public partial class frmIndexManager : Form
    {
        #region A_[Get and set properties]
        public uctIndex indexManagerControl
        {
            get { return this.uctIndex1; }
            set { this.uctIndex1 = value; }
        }
        #endregion

        #region B_[Constructor / destructor]
        public frmIndexManager()
        {
            InitializeComponent();
            // Wiring the embedded control's cancel button to this form lets that button close the
            // whole dialog.
            this.uctIndex1.BtnCancel.Click += new EventHandler(btnCancel_Click);

            this.CustomUI();
            this.Traduction();
        }
        #endregion

        #region C_[WinForm Methods]

        private void Traduction()
        {
            try
            {

                this.Text = OPI.I18n._("frmIndexManager.Text");
                // Clearing first leaves exactly the two translated entries; any exception in this
                // block is ignored.
                this.uctIndex1.CbxIndexVisibility.Items.Clear();
                this.uctIndex1.CbxIndexVisibility.Items.Add(OPI.I18n._("cbxIndexVisibility.Item1"));
                this.uctIndex1.CbxIndexVisibility.Items.Add(OPI.I18n._("cbxIndexVisibility.Item2"));
            }
            catch
            { }

        }

        private void CustomUI()
        {
            this.Icon = new Icon(OBSConst.ProductIco);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion



    }
}
