/*
 * Shows a fixed-size prompt to download one file from a URL given by the caller. Unlike
 * DownloadProduct, it takes neither its text nor its URL from ReleaseManager's state. The
 * constructors store the URL and names, and Traduction then picks either the built-in new-version
 * wording or the caller's own title and message. Download starts a process on the URL and disposes
 * the form, while Close only disposes it. Errors are logged and shown in a message box instead of
 * being thrown.
 */
using OPI;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ReleaseAPI {
    public partial class DownloadThisFile : Form {
        private Uri url;
        /// <summary>
        /// These empty defaults keep the first constructor on the default wording in Traduction.
        /// </summary>
        private string titre = string.Empty;
        private string message = string.Empty;
        private string productName;
        private string productFriendlyName;

        /// <summary>
        /// The url is not checked here: a null url only shows up when Download is clicked, as a
        /// caught exception in the error box.
        /// </summary>
        public DownloadThisFile(string productName, string productFriendlyName, Uri url) {
            try {
                InitializeComponent();
                this.url = url;
                this.productName = productName;
                this.productFriendlyName = productFriendlyName;
                Traduction();
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The fields are assigned before Traduction because it reads titre and message to choose
        /// the texts.
        /// </summary>
        public DownloadThisFile(string productName, string productFriendlyName, Uri url, string titre, string message) {
            try {
                InitializeComponent();
                this.url = url;
                this.productName = productName;
                this.productFriendlyName = productFriendlyName;
                this.titre = titre;
                this.message = message;
                Traduction();
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Traduction() {
            try {
                btnDownload.Text = I18n._("ReleaseAPI.download");
                btnFermer.Text = I18n._("ReleaseAPI.Fermer");
                // The default wording is used only when both titre and message are null or empty.
                // If either is given, both are used as they are, so an empty one leaves the title
                // or the body blank.
                if(string.IsNullOrEmpty(titre) && string.IsNullOrEmpty(message)) {
                    Text = I18n._("ReleaseAPI.nouvelleVersion");
                    // The version slot {0} is left empty because no version is known here, and {1}
                    // takes the friendly name.
                    lblDownload.Text = string.Format(I18n._("ReleaseAPI.NewUpdate"), string.Empty, productFriendlyName);
                } else {
                    Text = titre;
                    lblDownload.Text = message;
                }
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDownload_Click(object sender, EventArgs e) {
            try {
                System.Diagnostics.Process.Start(
                        new System.Diagnostics.ProcessStartInfo(url.ToString()));
                // Disposing closes the form right after the process starts; if Process.Start
                // throws, the form stays open.
                Dispose();
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnFermer_Click(object sender, EventArgs e) {
            try {
                Dispose();
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnFermer_MouseHover(object sender, EventArgs e) {
            btnFermer.BackgroundImage = Ressources.btn_vista_del_hover_130_30;
        }

        private void btnDownload_MouseHover(object sender, EventArgs e) {
            btnDownload.BackgroundImage = Ressources.btn_vista_new_hover_130_30;
        }

        private void btnDownload_MouseLeave(object sender, EventArgs e) {
            btnDownload.BackgroundImage = Ressources.btn_vista_new_Off_130_30;
        }

        private void btnFermer_MouseLeave(object sender, EventArgs e) {
            btnFermer.BackgroundImage = Ressources.btn_vista_del_Off_130_30;
        }
    }
}
