using DRADEZA;
using OPI;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// Classe qui gère l'interface Ftp conçue pour le paramétrage du serveur FTP
    /// </summary>
    public partial class uctFtpServerSettings : UserControl
    {
        /// <summary>
        /// Constructeur de la classe fenêtre
        /// </summary>
        public uctFtpServerSettings()
        {
            // The controls must exist before Traduction and CustomUI set their texts and images.
            InitializeComponent();

            // Traduction des textes
            Traduction();

            CustomUI();
        }

        /// <summary>
        /// L'encoding FTP choisi
        /// </summary>
        public Encoding EncodingFtp
        {
            get
            {
                // When unchecked, Encoding.Default is returned. When checked, the encoding is
                // looked up by the list text, which is "UTF-8" or "ASCII".
                return chkbxEncoding.Checked ? Encoding.GetEncoding(cbxEncoding.Text) : Encoding.Default;
            }
            set
            {
                // The box is checked and the list shown only when the value differs from
                // Encoding.Default. The two are compared by their lowercased ToString names.
                chkbxEncoding.Checked = cbxEncoding.Visible =
                    value.ToString().ToLower() != Encoding.Default.ToString().ToLower();
                if (value.ToString().ToLower() != Encoding.Default.ToString().ToLower())
                {
                    // Only two choices exist. A header name containing "ascii" selects ASCII, and
                    // any other non-default encoding shows as UTF-8.
                    if (value.HeaderName.ToLower().Contains("ascii"))
                        cbxEncoding.Text = "ASCII";
                    else cbxEncoding.Text = "UTF-8";
                }
            }
        }

        /// <summary>
        /// Le répertoire courant pour parametriser le dossier cible sur le serveur FTP
        /// </summary>
        public string CurrentPath
        {
            get
            {
                return txtFtpFolder.Text.Trim();
            }
            set
            {
                txtFtpFolder.Text = value;
            }
        }

        /// <summary>
        /// L'adresse IP du serveur
        /// </summary>
        public string FtpServer
        {
            get
            {
                string server = txtFtpServer.Text.Trim();

                if (server.StartsWith("ftp://"))
                    return server.Replace("ftp://", "");
                if (server.StartsWith("ftps://"))
                    return server.Replace("ftps://", "");

                return server;
            }
            set
            {
                txtFtpServer.Text = value;
            }
        }

        /// <summary>
        /// Le nom d'utilisateur de la session frequente a paramétriser 
        /// </summary>
        public string FtpUser
        {
            set
            {
                txtFtpUser.Text = value;
            }
            get
            {
                return txtFtpUser.Text.Trim();
            }
        }

        /// <summary>
        /// Le mot de passe de la session frequente a paramétriser 
        /// </summary>
        public string FtpUserPwd
        {
            set
            {
                txtFtpUserPwd.Text = value;
            }
            get
            {
                // The password is trimmed like the other fields, so leading or trailing spaces are
                // never kept.
                return txtFtpUserPwd.Text.Trim();
            }
        }

        /// <summary>
        /// Utiliser FTPS
        /// </summary>
        public bool FtpEnableSSl
        {
            set
            {
                checkFTPS.Checked = value;
            }
            get
            {
                return checkFTPS.Checked;
            }
        }

        /// <summary>
        /// Le Port ftp à paramétrer
        /// </summary>
        public string FtpPort
        {
            set
            {
                textBoxPort.Text = value;
            }
            get
            {
                // An empty port falls back to the standard FTP port "21". Any other text is
                // returned untrimmed.
                return string.IsNullOrEmpty(textBoxPort.Text) ? "21" : textBoxPort.Text;
            }
        }

        /// <summary>
        /// Le type de document
        /// </summary>
        public string Filter
        {
            set
            {
                txtFtpFilter.Text = value;
            }
            get
            {
                return txtFtpFilter.Text.Trim();
            }
        }

        /// <summary>
        /// Pour savoir si on utilise le mode passif
        /// </summary>
        public bool UsePassiveIsChecked
        {
            set
            {
                cbxUsePassive.Checked = value;
            }
            get
            {
                return cbxUsePassive.Checked;
            }
        }

        /// <summary>
        /// Traduction des libelles
        /// </summary>
        private void Traduction()
        {
            // Traduction des labels ftp
            lblFtpFolder.Text = I18n._("ftp.path.text");
            lblFtpUserPwd.Text = I18n._("ftp.pwd.text");
            lblFtpUser.Text = I18n._("ftp.user.text");

            // Traduction des filtres
            txtFtpFilter.Items.Clear();
            // The translated items replace the designer's "PDF" and "TIF" entries, because the
            // list is cleared first.
            txtFtpFilter.Items.Add(I18n._("txtFilter.Items"));
            txtFtpFilter.Items.Add(I18n._("txtFilter.Items1"));

            // Type document
            lblDocumentType.Text = I18n._("Model");

            // Traduction du textbox
            lblFtpServer.Text = I18n._("ftp.adresseip.text");

            // Traduction Parcourir
            btnBrowse.Text = I18n._("ftp.Parcourir.text");

            gBxInputLocalFolder.Text = I18n._("gBxInputLocalFolder.Text");

            Text = I18n._("ftp.frmFtpOutPutSetting.text");
            chkbxEncoding.Text = I18n._("chkbxEncoding.Text");
            cbxUsePassive.Text = I18n._("ftp.passivemode.text");
        }

        /// <summary>
        /// Customisation de l'interface
        /// </summary>
        private void CustomUI()
        {
            gBxInputLocalFolder.ForeColor = OBSConst.gbxForeColor;
            btnBrowse.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImage);
        }

        private void btnBrowse_MouseHover(object sender, EventArgs e)
        {
            // The hover image is swapped in here, and MouseLeave restores the normal image.
            btnBrowse.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImageMouseHover);
        }

        private void btnBrowse_MouseLeave(object sender, EventArgs e)
        {
            btnBrowse.BackgroundImage = Image.FromFile(OBSConst.btnSearch130BackgroundImage);
        }

        /// <summary>
        /// Fenêtre ftp pour paramétriser les chemins cible sur le serveur FTP
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The port is only checked to parse as an integer before any connection is tried. Text
            // such as "abc" stops here with an error message.
            if (!int.TryParse(FtpPort, out int portNum))
            {
                MessageBox.Show(I18n._("frmServers.msg.ErrorConnexionFtp"),
                    I18n._("frmMain.msg.Information"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            // The connection is tested first, so the browser opens only with parameters that have
            // already connected once.
            if(TestFtpConnection())
            {
                using (frmFtpServerBrowser frm = new frmFtpServerBrowser(FtpServer, FtpUser, FtpUserPwd, CurrentPath,
                    FtpPort, FtpEnableSSl, UsePassiveIsChecked)
                { FtpEncoding = EncodingFtp })
                {
                    // The target folder changes only when the browser closes with Yes. Any other
                    // result keeps the current folder.
                    if (frm.ShowDialog() == DialogResult.Yes)
                    {
                        // The browser reports its paths from a "Root" node with backslashes, so
                        // they are turned into FTP style paths. "Root" alone becomes "/", and for
                        // example "Root\in\docs" becomes "/in/docs".
                        if (frm.CurrentPath.Trim() == "Root")
                        {
                            txtFtpFolder.Text = "/";
                        }
                        else
                            txtFtpFolder.Text = frm.CurrentPath.Trim().Replace("Root", "").Replace("\\", "/");
                    }
                }
            }
            else
            {
                MessageBox.Show(I18n._("FrmOpenAPI.msg.VerifyFTPParameter"),
                    I18n._("frmMain.msg.Information"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }   
        }

        /// <summary>
        /// Tester la connexion FTP pour savoir si tous les parametres sont correctes
        /// </summary>
        /// <returns>Vrai si la connexion a réussi</returns>
        private bool TestFtpConnection()
        {
            try
            {
                // The client is built from the property values, so the server has its scheme
                // removed, user and password are trimmed, and an empty port becomes "21".
                FTPclient fTPclient = new FTPclient(FtpServer, FtpUser, FtpUserPwd, FtpEnableSSl, FtpPort, EncodingFtp, CurrentPath, UsePassiveIsChecked);
                return fTPclient.CheckFtpConnection();
            }
            catch (Exception ex)
            {
                // Any exception while connecting is logged and reported as a failed test, so the
                // caller only has to handle true or false.
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Choisir l'encodage de la langue FTP
        /// </summary>
        private void chkbxEncoding_CheckedChanged(object sender, EventArgs e)
        {
            cbxEncoding.Visible = chkbxEncoding.Checked;

            // When the box is checked with nothing selected, the first item is chosen so the
            // getter never looks up an empty encoding name. In the designer list that item is
            // UTF-8.
            if (chkbxEncoding.Checked && string.IsNullOrEmpty(cbxEncoding.Text.Trim()))
                cbxEncoding.SelectedIndex = 0;

        }

        private void cbxUsePassive_CheckedChanged(object sender, EventArgs e)
        {
            UsePassiveIsChecked = cbxUsePassive.Checked;
        }
    }
}
