/*
 * Exposes the form's validate and cancel buttons and its checked alias list as public read-write
 * properties, so calling code can reach these private controls.
 */
using DRADEZA;
using OPI;
using System.Windows.Forms;

namespace OBSPluginInputOpenAPI
{
    public partial class FrmOpenAPI : Form
    {
        public Button BtnValidate
        {
            get
            {
                return this.btnValidate;
            }

            set
            {
                this.btnValidate = value;
            }
        }

        /// <summary>
        /// The public name differs from the private field only by the case of its first letter.
        /// </summary>
        public CheckedListBox chListBxMFP
        {
            get
            {
                return this.ChListBxMFP;
            }

            set
            {
                this.ChListBxMFP = value;
            }
        }

        public Button BtnCancel
        {
            get
            {
                return this.btnCancel;
            }

            set
            {
                this.btnCancel = value;
            }
        }
    }
}
