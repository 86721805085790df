/*
 * Edits the login of a remote root folder. The constructor copies the ObRemoteFolder fields into
 * the text boxes and decrypts the stored password for display. Valider writes the fields back,
 * encrypting the password, to the same object the caller holds, then closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSPluginOutputWindowsFolder
{
    /// <summary>
    /// The login of a remote root folder (a share): user, domain and password. The plugin's
    /// RemoteFolder is created here when it has none yet (it is passed by ref), and is filled on
    /// Valider; the password is stored encrypted, as UploadDocToWinFoler decrypts it.
    /// </summary>
    public class frmRemoteFolder : Form
    {
        private readonly ObRemoteFolder _remoteFolder;
        private readonly string _folderRoot;
        private Label lblFolder;
        private Label lblLogin;
        private Label lblDomain;
        private Label lblPassword;
        private TextBox txtLogin;
        private TextBox txtDomain;
        private TextBox txtPassword;
        private Button btnValider;
        private Button btnCancel;

        public frmRemoteFolder(ref ObRemoteFolder remoteFolder, string folderRoot)
        {
            // Through ref, the new object also replaces the caller's null, so the caller keeps it
            // even when the box is cancelled.
            if (remoteFolder == null)
            {
                remoteFolder = new ObRemoteFolder();
            }
            _remoteFolder = remoteFolder;
            _folderRoot = folderRoot ?? string.Empty;

            InitializeComponent();
            Traduction();

            lblFolder.Text = _folderRoot;
            txtLogin.Text = _remoteFolder.Login ?? string.Empty;
            txtDomain.Text = _remoteFolder.Domain ?? string.Empty;
            // A null or empty Pwd shows an empty box instead of being decrypted.
            txtPassword.Text = string.IsNullOrEmpty(_remoteFolder.Pwd) ? string.Empty : Utility.DecryptString(_remoteFolder.Pwd);
        }

        private void Traduction()
        {
            Text = I18n._("frmWindowsFolder.Text");
            lblLogin.Text = I18n._("ftp.user.text");
            lblDomain.Text = I18n._("OPI.ProxyManager.txtDomain");
            lblPassword.Text = I18n._("ftp.pwd.text");
            btnValider.Text = I18n._("Valider");
            btnCancel.Text = I18n._("btnCancel.Text");
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            try
            {
                // Login and domain are trimmed, but the password is encrypted exactly as typed.
                _remoteFolder.Login = txtLogin.Text.Trim();
                _remoteFolder.Domain = txtDomain.Text.Trim();
                _remoteFolder.Pwd = Utility.EncryptString(txtPassword.Text);
                _remoteFolder.AuthorizedRemoteFolder = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // On failure the box stays open with DialogResult unchanged, and fields already
                // assigned above keep their new values.
                LogFileManager.Error("frmRemoteFolder", GetType(), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            lblFolder = new Label { Location = new Point(12, 12), Size = new Size(360, 20), ForeColor = Color.Black };
            lblLogin = new Label { Location = new Point(12, 45), Size = new Size(120, 20), ForeColor = Color.Black };
            txtLogin = new TextBox { Location = new Point(140, 42), Size = new Size(230, 23) };
            lblDomain = new Label { Location = new Point(12, 75), Size = new Size(120, 20), ForeColor = Color.Black };
            txtDomain = new TextBox { Location = new Point(140, 72), Size = new Size(230, 23) };
            lblPassword = new Label { Location = new Point(12, 105), Size = new Size(120, 20), ForeColor = Color.Black };
            txtPassword = new TextBox { Location = new Point(140, 102), Size = new Size(230, 23), UseSystemPasswordChar = true };
            btnValider = new Button { Location = new Point(100, 140), Size = new Size(130, 30) };
            btnCancel = new Button { Location = new Point(240, 140), Size = new Size(130, 30) };
            btnValider.Click += btnValider_Click;
            btnCancel.Click += btnCancel_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblFolder, lblLogin, txtLogin, lblDomain, txtDomain, lblPassword, txtPassword, btnValider, btnCancel });
            AcceptButton = btnValider;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(384, 182);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmRemoteFolder";
            ResumeLayout(false);
        }
    }
}
