/*
 * Shows the directories of an FTP server as a tree and lets the user pick one. On load the form
 * translates and skins its buttons, checks the connection and lists the server root under the
 * single "Root" node. Each expand then lists one level deeper for the children of the expanded
 * node, so their expand markers appear before the user opens them. Validating writes the selected
 * tree path into the form's own FTPclient instance, which callers read back through the FTPclient
 * property once the dialog closes. Network errors are logged and swallowed, so the tree may stay
 * partly filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms
{
    /// <summary>
    /// Formulaire de connexon au FTP
    /// </summary>
    public partial class frmFtpServerBrowser : Form
    {
        #region Attributes

        private FTPclient _ftpclient;

        #endregion

        #region Properties

        public FTPclient FTPclient
        {
            get { return _ftpclient; }
            set { _ftpclient = value; }
        }

        #endregion

        #region Constructor

        public frmFtpServerBrowser()
        {
            InitializeComponent();
            _ftpclient = new FTPclient();
        }

        public frmFtpServerBrowser(FTPclient ftpclient)
        {
            InitializeComponent();
            // The client passed in goes to the FTPclient constructor and the form keeps the new
            // instance, so the chosen directory is set on that instance and must be read from the
            // FTPclient property, not from the argument.
            _ftpclient = new FTPclient(ftpclient);
        }

        #endregion

        #region Methods

        #region Traduction

        public void Traduction()
        {
            btnCancelWorkflow.Text = I18n._("btnCancel.Text");
            btnValidate.Text = I18n._("Valider");
        }

        #endregion

        #region CustomUI

        /// <summary>
        /// Permet de surchager les composants graphiques
        /// </summary>
        private void CustomUI()
        {
            // Image.FromFile throws when a path is missing; called from Load, that exception skips
            // the connection check and the tree keeps only its root node.
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
            Icon = new System.Drawing.Icon(OBSConst.ProductIco);
        }

        #endregion

        #endregion

        #region Controls Event

        #region Winform

        private void frmFtpServerBrowser_Load(object sender, EventArgs e)
        {
            try
            {
                Traduction();
                CustomUI();

                // The root is listed only when the connection check succeeds; otherwise the dialog
                // opens with an empty Root node.
                if (_ftpclient.CheckFtpConnection())
                {
                    FillFtpDirectory(trvFtp.Nodes[0], "/");
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void FillFtpDirectory(TreeNode Node, string FtpDirectory)
        {
            try
            {
                // Adds one child node per directory entry and never recurses; deeper levels are
                // filled by the expand handler.
                var fieInfos = _ftpclient.ListDirectoryDetail(FtpDirectory);

                foreach (var item in fieInfos.GetDirectories())
                {
                    TreeNode Sub = new TreeNode(item.Filename);
                    Node.Nodes.Add(Sub);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'exploration du serveur FTP.", GetType(), ex);
            }
        }

        /// <summary>
        /// Returns false for the "." and ".." entries, for ".htaccess" and "/" in any letter case,
        /// and for entries typed as files; anything else counts as a directory.
        /// </summary>
        private bool IsFtpDirectory(FTPfileInfo item)
        {
            if (item.Filename == ".")
                return false;
            if (item.Filename == "..")
                return false;
            if (item.Filename.ToLower() == ".htaccess")
                return false;
            if (item.Filename.ToLower() == "/")
                return false;

            if (item.FileType == FTPfileInfo.DirectoryEntryTypes.File)
                return false;

            return true;
        }
        #endregion

        #region Buttons

        #region btnValidate

        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        #endregion

        #region btnCancelWorkflow Events handler

        private void btnCancelWorkflow_MouseHover(object sender, EventArgs e)
        {
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancelWorkflow_MouseLeave(object sender, EventArgs e)
        {
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        #endregion

        #region btnValidate

        /// <summary>
        /// Does nothing when no node is selected. The stored path is the tree path, which keeps the
        /// "Root" prefix and backslash separators.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            if (trvFtp.SelectedNode == null)
                return;
            _ftpclient.CurrentDirectory = trvFtp.SelectedNode.FullPath;
            Close();
        }

        private void btnCancelWorkflow_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #endregion

        #region Treeview

        private void trvFtp_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Lets the wait cursor paint before the blocking FTP calls below.
                Application.DoEvents();


                foreach (TreeNode Node in e.Node.Nodes)
                {
                    // Clearing first keeps a node that is expanded again from gaining duplicate
                    // children. Example: FullPath "Root\in\scans" becomes "\in\scans", then
                    // "/in/scans", then "/in/scans/".
                    Node.Nodes.Clear();
                    FillFtpDirectory(Node, Node.FullPath.Replace("Root", "").Replace("\\", "/") + "/");
                }
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                Cursor = Cursors.Default;
            }
        }

        private void trvFtp_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Passing false also collapses every descendant, so reopening the node shows only
                // its first level.
                e.Node.Collapse(false);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        #endregion

        #endregion
    }
}
