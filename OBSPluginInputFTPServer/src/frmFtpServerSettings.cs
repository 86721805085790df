/*
 * Settings dialog for the FTP input. It translates its texts, loads its icon and button images
 * from files named in OBSConst, and swaps each button's image on hover and leave. The buttons and
 * the settings control are exposed so the plugin can attach its click handlers and read or fill
 * the fields.
 */
using System;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSPluginInputFTPServer
{
    public partial class frmFtpServerSettings : Form
    {
        public frmFtpServerSettings()
        {
            // InitializeComponent must run first because Traduction and CustomUI set properties on
            // the controls it creates; CustomUI then replaces the designer's resource images with
            // images loaded from files.
            InitializeComponent();
            Traduction();
            CustomUI();
        }

        /// <summary>
        /// traduction de tous les champs de la forme
        /// </summary>
        private void Traduction()
        {
            btnCancel.Text = I18n._("btnCancel.Text");
            btnValidate.Text = I18n._("Valider");
            Text = I18n._("ftp.frmFtpOutPutSetting.text");
        }

        /// <summary>
        /// Personnalisation de l'interface utilisateur
        /// </summary>
        private void CustomUI()
        {
            Icon = new System.Drawing.Icon(OBSConst.ProductIco);
            btnValidate.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// These accessors expose the designer's private fields; a setter only replaces the field
        /// and leaves the control already on the form in place.
        /// </summary>
        public Button BtnValidate { get => btnValidate; set => btnValidate = value; }
        public Button BtnCancel { get => btnCancel; set => btnCancel = value; }
        public CommonControls.uctFtpServerSettings uctFtpSettings { get => uctFtpServerSettings1; set => uctFtpServerSettings1 = value; }

        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancelWorkflow_MouseHover(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancelWorkflow_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }
    }
}
