/*
 * Lets the user pick a directory on an FTP server from a tree view and hands it back through
 * CurrentPath. The caller supplies the connection settings through the constructor or properties
 * and shows the form. On load, the form checks that server and user are non-blank and that a test
 * connection succeeds, then lists the root directories under the "Root" node. Each expansion lists
 * the directories one level below the expanded node's children, so the tree is always filled one
 * level ahead of what is visible. Validate copies the selected node's path into CurrentPath;
 * Cancel leaves it as it was.
 */
using DRADEZA;
using OPI;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CommonControls
{
    public partial class frmFtpServerBrowser : Form
    {
        /// <summary>
        /// Connection settings are passed unchanged to each FTPclient the form creates.
        /// </summary>
        private string _ftpServer;
        private string _ftpUser;
        private string _ftpUserPwd;
        private string _ftpPort;
        private bool _ftpEnableSSl;
        private bool _usePassive;
        /// <summary>
        /// Holds the starting path for each FTPclient and, after Validate, the chosen node's path.
        /// </summary>
        private string _currentPath = "/";

        #region Constructor
        public frmFtpServerBrowser()
        {
            InitializeComponent();
            // Translation needs the controls that InitializeComponent has just created.
            Translate();
            CustomUI();
        }

        public frmFtpServerBrowser(string ftpServer, string ftpUser, string ftpUserPwd, string selectedPath
            , string port, bool ftpEnableSSl, bool usePassive)
        {
            InitializeComponent();
            Translate();

            FtpServer = ftpServer;
            FtpUser = ftpUser;
            FtpUserPwd = ftpUserPwd;
            FtpEnableSSl = ftpEnableSSl;
            FtpPort = port;
            UsePassive = usePassive;

            // A blank or whitespace-only path falls back to the server root.
            if (selectedPath.Trim() != "")
            {
                CurrentPath = selectedPath;
            }
            else
            {
                CurrentPath = "/";
            }

            CustomUI();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Neither constructor assigns this, so it stays null unless the caller sets it before the
        /// form loads.
        /// </summary>
        public System.Text.Encoding FtpEncoding { get; set; }

        public string CurrentPath
        {
            get { return _currentPath; }
            set
            {
                _currentPath = value;
            }
        }

        public string FtpServer
        {
            get { return _ftpServer; }
            set { _ftpServer = value; }
        }

        public string FtpUser
        {
            get { return _ftpUser; }
            set { _ftpUser = value; }
        }

        public string FtpUserPwd
        {
            get { return _ftpUserPwd; }
            set { _ftpUserPwd = value; }
        }

        public string FtpPort
        {
            get { return _ftpPort; }
            set { _ftpPort = value; }
        }

        public bool FtpEnableSSl
        {
            get { return _ftpEnableSSl; }
            set { _ftpEnableSSl = value; }
        }

        public bool UsePassive
        {
            get { return _usePassive; }
            set { _usePassive = value; }
        }
        #endregion

        #region Functions

        #region Public Functions

        /// <summary>
        /// Translate controls content.
        /// </summary>		
        public void Translate()
        {

            btnCancelWorkflow.Text = I18n._("btnCancel.Text");
            btnValidate.Text = I18n._("Valider");
        }

        private void CustomUI()
        {
            // Icon and button images are read from the file paths in OBSConst; a missing file
            // throws out of the constructor.
            this.Icon = new System.Drawing.Icon(OBSConst.ProductIco);

            btnValidate.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancelWorkflow.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        #endregion

        #region Primary Functions

        private void frmFtpServerBrowser_Load(object sender, EventArgs e)
        {
            try
            {

                // A failed check shows an error message and closes the form from its own Load
                // handler. An exception is only logged, and the form then stays open with an empty
                // tree.
                if (IsValidFtpServer())
                {

                    // Remplir le premier Node
                    this.FillFtpDirectory(this.trvFtp.Nodes[0], "/");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(OPI.I18n._("FrmOpenAPI.msg.VerifyFTPParameter"), OPI.I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    Close();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("frmFtpServerBrowser_Load", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Runs the cheap blank-field checks before the network test. A null server or user makes
        /// Trim throw, and the catch turns that into false.
        /// </summary>
        private bool IsValidFtpServer()
        {
            try
            {
                if (FtpServer.Trim() == "")
                {
                    return false;
                }

                if (FtpUser.Trim() == "")
                {
                    return false;
                }

                if (!TestFtpConnection())
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("IsValidFtpServer", this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Any exception while building the client or checking the connection is logged and
        /// reported as false.
        /// </summary>
        private bool TestFtpConnection()
        {
            try
            {
                FTPclient ftp = new DRADEZA.FTPclient(FtpServer, FtpUser, FtpUserPwd, FtpEnableSSl, FtpPort, FtpEncoding, CurrentPath, UsePassive);

                return ftp.CheckFtpConnection();
            }
            catch (Exception error)
            {
                OPI.LogFileManager.Error("", this.GetType(), error);
                return false;
            }
        }

        /// <summary>
        /// Each call opens a new FTPclient and adds one child node per entry returned by
        /// GetDirectories. If listing fails, the error is logged and the node keeps any children
        /// added before the failure.
        /// </summary>
        private void FillFtpDirectory(TreeNode Node, string FtpDirectory)
        {
            try
            {
                System.Collections.Generic.List<DRADEZA.FTPfileInfo> DireList;
                TreeNode SubNode;
                FTPclient ftp = new DRADEZA.FTPclient(FtpServer, FtpUser, FtpUserPwd, FtpEnableSSl, FtpPort, FtpEncoding, CurrentPath, UsePassive);

                DireList = ftp.ListDirectoryDetail(FtpDirectory).GetDirectories();
                foreach (FTPfileInfo item in DireList)
                {
                    SubNode = new TreeNode(item.Filename);
                    Node.Nodes.Add(SubNode);
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private bool IsFtpDirectory(FTPfileInfo item)
        {
            if (item.Filename == ".")
            {
                return false;
            }

            if (item.Filename == "..")
            {
                return false;
            }

            if (item.Filename.ToLower() == ".htaccess")
            {
                return false;
            }

            if (item.Filename.ToLower() == "/")
            {
                return false;
            }

            if (item.FileType == DRADEZA.FTPfileInfo.DirectoryEntryTypes.File)
            {
                return false;
            }

            return true;
        }

        private void btnValidate_MouseHover(object sender, EventArgs e)
        {
            // The image is loaded from disk again on every hover and leave.
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValidate_MouseLeave(object sender, EventArgs e)
        {
            btnValidate.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancelWorkflow_MouseHover(object sender, EventArgs e)
        {
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancelWorkflow_MouseLeave(object sender, EventArgs e)
        {
            btnCancelWorkflow.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// The designer gives this button DialogResult.Yes, so the caller can tell Validate from
        /// Cancel. FullPath is stored as the TreeView builds it, for example "Root\pub\data", with
        /// no conversion to an FTP path.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            if (trvFtp.SelectedNode != null)
            {
                CurrentPath = trvFtp.SelectedNode.FullPath;
            }
            Close();
        }

        private void btnCancelWorkflow_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void trvFtp_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Lets the wait cursor be drawn before the blocking FTP calls begin.
                Application.DoEvents();

                // The children of the expanded node are already listed, so their own subfolders
                // are fetched here. This lets each child show an expand glyph before it is opened.
                // Clearing first prevents duplicate nodes when the same node is expanded again.
                foreach (TreeNode child in e.Node.Nodes)
                {
                    child.Nodes.Clear();
                    // Turns a tree path into an FTP path: "Root\pub\docs" becomes "\pub\docs" once
                    // Root is removed, then "/pub/docs" after the separators are swapped, and
                    // "/pub/docs/" with the trailing slash.
                    FillFtpDirectory(child, child.FullPath.Replace("Root", "").Replace(@"\", @"/") + @"/");
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
                this.Cursor = Cursors.Default;
            }
        }

        private void trvFtp_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Passing false also collapses every descendant, so expanding the node again shows
                // only one level.
                e.Node.Collapse(false);
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }
        #endregion

        #endregion
    }
}
