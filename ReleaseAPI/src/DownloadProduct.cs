/*
 * Shows a fixed-size prompt offering the newer release found by ReleaseManager. The constructor
 * builds the package URL and fills the texts from ReleaseManager's shared static state, so
 * ReleaseManager.init and a successful checkForUpdate must run first; otherwise MyRelease is the
 * empty Release made by init. Download starts a process on that URL and closes the form, while
 * Close only closes it. Any exception is logged and shown in an error box instead of being thrown.
 */
using OPI;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ReleaseAPI {
/// <summary>
/// Classe permettant de télécharger un produit.
/// </summary>
    public partial class DownloadProduct : Form {
        /// <summary>
        /// The url.
        /// </summary>
        private Uri url;
        /// <summary>
        /// Initializes a new instance of the <see cref="ReleaseAPI.DownloadProduct"/> class.
        /// </summary>
        /// <param name="productName">Product name.</param>
        public DownloadProduct(String productName) {
            try {
                InitializeComponent();
                // The package path is folder/product/product_version plus the extension. For
                // example, Version 4050102 formats as 4.5.1-2, so product App with extension .zip
                // gives .../App/App_4.5.1-2.zip. If this line throws, url stays null and a later
                // Download click ends in the error box.
                url = new Uri(OPI.OPISettings.get("ServerReleaseFolder") + "/" + ReleaseManager.ProductName + "/" + ReleaseManager.ProductName + "_" + ReleaseManager.formatVersion(ReleaseManager.MyRelease.Version) + ReleaseManager.ExtensionPackage);
                Traduction();
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applique la traduction sur les composants.
        /// </summary>
        private void Traduction() {
            try {
                Text = I18n._("ReleaseAPI.nouvelleVersion");
                btnDownload.Text = I18n._("ReleaseAPI.download");
                btnFermer.Text = I18n._("ReleaseAPI.Fermer");
                // Placeholder {0} of the NewUpdate text receives the formatted version and {1}
                // receives the release name.
                lblDownload.Text = string.Format(I18n._("ReleaseAPI.NewUpdate"), ReleaseManager.formatVersion(ReleaseManager.MyRelease.Version), ReleaseManager.MyRelease.Name);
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
                // Disposing the form closes it, which ends the ShowDialog call in processUpdate;
                // if Process.Start throws, the form stays open.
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
            // The hover and leave handlers swap between the hover image and the Off image set at
            // design time.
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
