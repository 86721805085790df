/*
 * Collects a folder path, a file-type choice and a recursive-search flag for the local-folder
 * input plugin, with labels translated at construction and button images loaded from files. The
 * plugin reads and writes these values only through the acessRecursive, accessPath and acessFilter
 * properties, which go straight to the controls. The Validate and Cancel clicks are wired by the
 * plugin. The Browse click and all mouse hover and leave image swaps are handled here.
 */
using System;
using System.Windows.Forms;
using OPI;

namespace OBSPluginInputLocalFolder
{
    public partial class FrmLocalFolder : Form
    {
        public String path;

        public string filter;

        public bool recursive;

        /// <summary>
        /// Order matters: InitializeComponent must create the controls first. Traduction then
        /// overwrites the text the designer set from resources, and CustomUI replaces the
        /// designer's embedded button images.
        /// </summary>
        public FrmLocalFolder()
        {
            InitializeComponent();
            Traduction();
            CustomUI();
        }

        void Traduction()
        {
            chckBxRecursive.Text = I18n._("localfolder.SubDirectory.Text");
            this.btnCancelWorkflow.Text = I18n._("btnCancel.Text");
            // The designer's two filter items are cleared and replaced by their translations, so
            // item 0 becomes the translated "txtFilter.Items" entry that acessFilter falls back
            // to.
            this.txtFilter.Items.Clear();
            txtFilter.Items.Add(I18n._("txtFilter.Items"));
            txtFilter.Items.Add(I18n._("txtFilter.Items1"));
            this.lbfilter.Text = I18n._("Model");
            this.lbFolder.Text = I18n._("ftp.path.text");
            this.btnBrowse.Text = I18n._("ftp.Parcourir.text");
            this.btnValidate.Text = I18n._("Valider");
            this.gBxInputLocalFolder.Text = I18n._("gBxInputLocalFolder.Text");
            this.Text = I18n._("FrmLocalFolder.Text");
        }

        private void CustomUI()
        {
            // Images come from file paths in OBSConst, so those files must exist when the form is
            // built.
            this.gBxInputLocalFolder.ForeColor = DRADEZA.OBSConst.gbxForeColor;
            this.btnValidate.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
            this.btnCancelWorkflow.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImage);
            this.btnBrowse.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnSearch130BackgroundImage);
        }

        public bool acessRecursive
        {
            get
            {
                return this.chckBxRecursive.Checked;
            }

            set
            {
                this.chckBxRecursive.Checked = value;
            }
        }

        public String accessPath
        {
            get
            {
                return this.txtpath.Text;
            }

            set
            {
                this.txtpath.Text = value;
            }
        }

        public string acessFilter
        { get { return txtFilter.Text; }

            set
            {
              // An empty value selects the text of the first filter item. Any other value is
              // assigned as given.
              this.  txtFilter.Text = ((value != "") ? value : txtFilter.Items[(0)].ToString()) ;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowser.Description = I18n._("FrmLocalFolder.msg.folderBrowserDescription");
                DialogResult resultat = folderBrowser.ShowDialog();
                if (resultat == DialogResult.OK)
                {
                    // The chosen folder is first rewritten with the host name and then turned into
                    // a UNC path, and that result is what the text box shows.
                    txtpath.Text = DRADEZA.Utility.GetUNCPath(DRADEZA.Utility.FormatPathWithHostName(folderBrowser.SelectedPath));
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the path text box keeps its previous content.
                LogFileManager.Error("browse folder plugin Local Folder error :" + ex.Message, this.GetType(), ex);
            }
        }
        /// <summary>
        /// Each hover or leave event loads its image from disk again. The hover image is paired
        /// with the normal image restored on leave.
        /// </summary>
        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            this.btnValidate.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImageMouseHover);
        }
        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            this.btnValidate.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
        }
        private void btnCancelWorkflow_MouseHover(object sender, EventArgs e)
        {
            this.btnCancelWorkflow.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImageMouseHover);
        }
        private void btnCancelWorkflow_MouseLeave(object sender, EventArgs e)
        {
            this.btnCancelWorkflow.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImage);
        }

        private void btnBrowse_MouseHover(object sender, EventArgs e)
        {
            this.btnBrowse.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnSearch130BackgroundImageMouseHover);
        }
        private void btnBrowse_MouseLeave(object sender, EventArgs e)
        {
            this.btnBrowse.BackgroundImage = System.Drawing.Image.FromFile(DRADEZA.OBSConst.btnSearch130BackgroundImage);
        }
    }
}
