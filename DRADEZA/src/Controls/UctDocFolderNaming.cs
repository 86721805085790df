/*
 * The public properties map straight onto control state, and writing null gives empty text. Each
 * check box's CheckedChanged handler calls UpdateLinks, so a link is enabled only while its check
 * box is checked. The constructor builds the controls before Traduction, because Traduction writes
 * to fields that InitializeComponent creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Controls
{
    /// <summary>
    /// The output settings block shared by the folder outputs (021 Windows folder, 023 FTP, 012):
    /// the root folder with its remote-folder login (row 0, hidden by 023 through
    /// TableLayoutPanel1.RowStyles[0]), then the folder naming and the document naming, each a check box
    /// that turns it on, the name shown and a link that opens its naming dialog (the dialogs are
    /// opened by the plugin, which subscribes to the links' Click).
    /// </summary>
    public class UctDocFolderNaming : UserControl
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblRootFolder;
        private TextBox txtRootFolder;
        private Button btnBrowse;
        private CheckBox chkFolderNaming;
        private TextBox txtFolderNaming;
        private CheckBox chkDocNaming;
        private TextBox txtDocNaming;
        private FolderBrowserDialog folderBrowser;

        /// <summary>Opens the document naming dialog (the plugin handles Click).</summary>
        public LinkLabel linkLabelDocNaming;
        /// <summary>Opens the folder naming dialog (the plugin handles Click).</summary>
        public LinkLabel linkLabelFolderNaming;
        /// <summary>Opens the remote-folder login dialog (the plugin handles Click).</summary>
        public LinkLabel linkLabelRemoteFolder;
        /// <summary>Checked when the root folder is a share reached with a login.</summary>
        public CheckBox RemoteFolder;

        public UctDocFolderNaming()
        {
            InitializeComponent();
            Traduction();
        }

        /// <summary>
        /// The setter only replaces the field. The panel already added to Controls stays in place.
        /// </summary>
        public TableLayoutPanel TableLayoutPanel1
        {
            get { return tableLayoutPanel1; }
            set { tableLayoutPanel1 = value; }
        }

        public string RootFolder
        {
            get { return txtRootFolder.Text; }
            // Null is stored as empty text, so the getter never returns null.
            set { txtRootFolder.Text = value ?? string.Empty; }
        }

        /// <summary>The folder naming as the folder naming dialog shows it.</summary>
        public string FolderNaming
        {
            get { return txtFolderNaming.Text; }
            // The text box is read-only for the user, so only this setter changes the shown
            // naming.
            set { txtFolderNaming.Text = value ?? string.Empty; }
        }

        /// <summary>The document naming as the document naming dialog shows it.</summary>
        public string DocNaming
        {
            get { return txtDocNaming.Text; }
            set { txtDocNaming.Text = value ?? string.Empty; }
        }

        public bool HasFolderNaming
        {
            get { return chkFolderNaming.Checked; }
            set { chkFolderNaming.Checked = value; }
        }

        public bool HasDocNaming
        {
            get { return chkDocNaming.Checked; }
            set { chkDocNaming.Checked = value; }
        }

        private void Traduction()
        {
            lblRootFolder.Text = I18n._("ftp.path.text");
            btnBrowse.Text = I18n._("ftp.Parcourir.text");
            chkFolderNaming.Text = I18n._("frmFolderNaming.Text");
            chkDocNaming.Text = I18n._("frmDocumentNaming.Text");
            RemoteFolder.Text = I18n._("UctDocFolderNaming.RemoteFolder");
            // The links show "..." in every language, so their texts are not translated.
            linkLabelFolderNaming.Text = "...";
            linkLabelDocNaming.Text = "...";
            linkLabelRemoteFolder.Text = "...";
        }

        /// <summary>
        /// Called by each check box's CheckedChanged and once at the end of InitializeComponent.
        /// All boxes start unchecked, so all links start disabled.
        /// </summary>
        private void UpdateLinks()
        {
            linkLabelFolderNaming.Enabled = chkFolderNaming.Checked;
            linkLabelDocNaming.Enabled = chkDocNaming.Checked;
            linkLabelRemoteFolder.Enabled = RemoteFolder.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // The browser opens at the current root folder. Only OK copies the chosen path
                // back, and cancelling leaves the text unchanged.
                folderBrowser.SelectedPath = txtRootFolder.Text;
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {
                    txtRootFolder.Text = folderBrowser.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                // A failure while browsing is logged and leaves the root folder as it was.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Five columns: 200 px for the label or check box, the rest for the text, 90 px for
        /// browse, auto width for the remote check box and 30 px for its link. In the naming rows
        /// the link sits in the browse column. The row heights are 32, 30 and 30, for 92 px in a 95
        /// px control.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblRootFolder = new Label();
            txtRootFolder = new TextBox();
            btnBrowse = new Button();
            RemoteFolder = new CheckBox();
            linkLabelRemoteFolder = new LinkLabel();
            chkFolderNaming = new CheckBox();
            txtFolderNaming = new TextBox();
            linkLabelFolderNaming = new LinkLabel();
            chkDocNaming = new CheckBox();
            txtDocNaming = new TextBox();
            linkLabelDocNaming = new LinkLabel();
            folderBrowser = new FolderBrowserDialog();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel1.ColumnCount = 5;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            lblRootFolder.Name = "lblRootFolder";
            lblRootFolder.Anchor = AnchorStyles.Left;
            lblRootFolder.AutoSize = true;
            lblRootFolder.ForeColor = Color.Black;
            txtRootFolder.Name = "txtRootFolder";
            txtRootFolder.Dock = DockStyle.Fill;
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Dock = DockStyle.Fill;
            btnBrowse.Click += btnBrowse_Click;

            RemoteFolder.Name = "RemoteFolder";
            RemoteFolder.AutoSize = true;
            RemoteFolder.ForeColor = Color.Black;
            RemoteFolder.Anchor = AnchorStyles.Left;
            RemoteFolder.CheckedChanged += (s, e) => UpdateLinks();
            linkLabelRemoteFolder.Name = "linkLabelRemoteFolder";
            linkLabelRemoteFolder.AutoSize = true;
            linkLabelRemoteFolder.Anchor = AnchorStyles.Left;

            chkFolderNaming.Name = "chkFolderNaming";
            chkFolderNaming.AutoSize = true;
            chkFolderNaming.ForeColor = Color.Black;
            chkFolderNaming.Anchor = AnchorStyles.Left;
            chkFolderNaming.CheckedChanged += (s, e) => UpdateLinks();
            txtFolderNaming.Name = "txtFolderNaming";
            txtFolderNaming.ReadOnly = true;
            txtFolderNaming.Dock = DockStyle.Fill;
            linkLabelFolderNaming.Name = "linkLabelFolderNaming";
            linkLabelFolderNaming.AutoSize = true;
            linkLabelFolderNaming.Anchor = AnchorStyles.Left;

            chkDocNaming.Name = "chkDocNaming";
            chkDocNaming.AutoSize = true;
            chkDocNaming.ForeColor = Color.Black;
            chkDocNaming.Anchor = AnchorStyles.Left;
            chkDocNaming.CheckedChanged += (s, e) => UpdateLinks();
            txtDocNaming.Name = "txtDocNaming";
            txtDocNaming.ReadOnly = true;
            txtDocNaming.Dock = DockStyle.Fill;
            linkLabelDocNaming.Name = "linkLabelDocNaming";
            linkLabelDocNaming.AutoSize = true;
            linkLabelDocNaming.Anchor = AnchorStyles.Left;

            tableLayoutPanel1.Controls.Add(lblRootFolder, 0, 0);
            tableLayoutPanel1.Controls.Add(txtRootFolder, 1, 0);
            tableLayoutPanel1.Controls.Add(btnBrowse, 2, 0);
            tableLayoutPanel1.Controls.Add(RemoteFolder, 3, 0);
            tableLayoutPanel1.Controls.Add(linkLabelRemoteFolder, 4, 0);
            tableLayoutPanel1.Controls.Add(chkFolderNaming, 0, 1);
            tableLayoutPanel1.Controls.Add(txtFolderNaming, 1, 1);
            tableLayoutPanel1.Controls.Add(linkLabelFolderNaming, 2, 1);
            tableLayoutPanel1.Controls.Add(chkDocNaming, 0, 2);
            tableLayoutPanel1.Controls.Add(txtDocNaming, 1, 2);
            tableLayoutPanel1.Controls.Add(linkLabelDocNaming, 2, 2);

            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "UctDocFolderNaming";
            Size = new Size(640, 95);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            UpdateLinks();
        }
    }
}
