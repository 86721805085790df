using OPI;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ReleaseAPI {
    /// <summary>
    /// Classe statique permettant de gérer les releases et mises à jour.
    /// </summary>
    public static class ReleaseManager {
        /// <summary>
        /// Release courante.
        /// </summary>
        /// <value>The  current release.</value>
        public static Release MyRelease {
            get;
            private set;
        }
        /// <summary>
        /// Nom du produit cherchant les mises à jour.
        /// </summary>
        /// <value>The name of the product.</value>
        public static string ProductName {
            get;
            private set;
        }
        /// <summary>
        /// Numéro de version actuel du produit.
        /// </summary>
        /// <value>The local version.</value>
        public static int LocalVersion {
            get;
            private set;
        }
        /// <summary>
        /// Extension du package.
        /// </summary>
        /// <value>The extension package.</value>
        public static string ExtensionPackage {
            get;
            private set;
        }
        /// <summary>
        /// Current release file.
        /// </summary>
        /// <value>My release file.</value>
        public static ReleaseFile MyReleaseFile {
            get;
            private set;
        }
        /// <summary>
        /// Gets the path dll.
        /// </summary>
        /// <value>The path dll.</value>
        public static string PathDLL {
            get;
            private set;
        }
        /// <summary>
        /// Gets the path config.
        /// </summary>
        /// <value>The path config.</value>
        public static string PathConfig {
            get;
            private set;
        }
        /// <summary>
        /// Gets the build path.
        /// </summary>
        /// <value>The build path.</value>
        public static string PathWorkspace {
            get;
            private set;
        }

        /// <summary>
        /// Initialisation de la classe ReleaseManager
        /// </summary>
        /// <param name="productName">Nom du produit cherchant les mises à jour.</param>
        /// <param name="localVersion">Numéro de version actuel du produit.</param>
        /// <param name="extensionPackage">Extension du package.</param>
        /// <param name="pathDLL">Chemin où trouver les DLL.</param>
        /// <param name="pathConfig">Chemin où trouver les fichiers de config.</param>
        /// <param name="pathWorkspace">Chemin où trouver les fichiers du projet.</param>
        public static void init(string productName, int localVersion, string extensionPackage, string pathDLL, string pathConfig, string pathWorkspace) {
            try {
                // Resets MyRelease to an empty Release with Version 0 until a successful check
                // replaces it.
                MyRelease = new Release();
                ProductName = productName;
                LocalVersion = localVersion;
                ExtensionPackage = extensionPackage;
                PathDLL = pathDLL;
                PathConfig = pathConfig;
                PathWorkspace = pathWorkspace;
                // A trailing backslash is guaranteed so file names can be appended directly. A
                // null path throws here; the values assigned above then stay in place.
                if(PathDLL.EndsWith("\\") == false) {
                    PathDLL += "\\";
                }
                if(PathConfig.EndsWith("\\") == false) {
                    PathConfig += "\\";
                }
                if(PathWorkspace.EndsWith("\\") == false) {
                    PathWorkspace += "\\";
                }
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Vérifie si une mise à jour est disponible pour le produit en cours.
        /// </summary>
        /// <returns><c>true</c>, s'il y a une mise à jour disponible, <c>false</c> sinon.</returns>
        /// <param name="release">Objet contenant les informations concernant la mise à jour, ou <c>null</c> sinon.</param>
        public static bool checkForUpdate(out Release release) {
            // Shows an information box both when there is no newer version and when the product is
            // missing; download failures are reported inside downloadReleaseFile. release is
            // non-null whenever the product is in the catalogue, even when false is returned.
            try {
                if(downloadReleaseFile()) {
                    if(MyReleaseFile.Releases.ContainsKey(ProductName)) {
                        MyRelease = MyReleaseFile.Releases[ProductName];
                        release = MyRelease;
                        if(MyRelease.Version > LocalVersion) {
                            return true;
                        }
                        MessageBox.Show(I18n._("ReleaseAPI.NoUpdate"), I18n._("ReleaseAPI.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    } else {
                        MessageBox.Show(string.Format(I18n._("ReleaseAPI.productNotFoundInRelease"), ProductName), I18n._("ReleaseAPI.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        release = null;
                        return false;
                    }
                } else {
                    release = null;
                    return false;
                }
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                release = null;
                return false;
            }
        }
        /// <summary>
        /// Vérifie si une mise à jour est disponible pour le produit en cours.
        /// </summary>
        /// <returns><c>true</c>, s'il y a une mise à jour disponible, <c>false</c> sinon.</returns>
        /// <param name="release">Objet contenant les informations concernant la mise à jour, ou <c>null</c> sinon.</param>
        /// <param name="showMsg">Si <c>true</c> affiche les messages d'indisponibilité.</param>
        public static bool checkForUpdate(out Release release, bool showMsg) {
            // With showMsg false, the information and error boxes here are suppressed, but
            // downloadReleaseFile still shows its own. Exceptions are always logged.
            try {
                if(downloadReleaseFile()) {
                    if(MyReleaseFile.Releases.ContainsKey(ProductName)) {
                        MyRelease = MyReleaseFile.Releases[ProductName];
                        release = MyRelease;
                        if(MyRelease.Version > LocalVersion) {
                            return true;
                        }
                        if(showMsg) {
                            MessageBox.Show(I18n._("ReleaseAPI.NoUpdate"), I18n._("ReleaseAPI.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        return false;
                    } else {
                        if(showMsg) {
                            MessageBox.Show(string.Format(I18n._("ReleaseAPI.productNotFoundInRelease"), ProductName), I18n._("ReleaseAPI.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        release = null;
                        return false;
                    }
                } else {
                    release = null;
                    return false;
                }
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                if(showMsg) {
                    MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                release = null;
                return false;
            }
        }

        /// <summary>
        /// Downloads the catalogue named by ReleaseFileName into the temp folder under that same
        /// name, so an existing file there is overwritten. It then deserializes the file into
        /// MyReleaseFile. Only WebException is caught here; a parse failure propagates to
        /// checkForUpdate.
        /// </summary>
        private static bool downloadReleaseFile() {
            var toReturn = false;
            string url = string.Empty;
            string tempPath = string.Empty;
            try {
                url = OPI.OPISettings.get("ServerReleaseFolder") + "/" + OPI.OPISettings.get("ReleaseFileName");
                tempPath = Path.GetTempPath() + OPI.OPISettings.get("ReleaseFileName");
                using(WebClient webClient = new WebClient()) {
                    webClient.DownloadFile(url, tempPath);
                    if(File.Exists(tempPath)) {
                        MyReleaseFile = ObjectXMLSerializer<ReleaseFile>.Load(tempPath);
                        toReturn = true;
                    } else {
                        MessageBox.Show(string.Format(I18n._("ReleaseAPI.FileNotFound"), tempPath), I18n._("ReleaseAPI.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch(WebException webEx) {
                LogFileManager.Error("", typeof(ReleaseManager), webEx);
                MessageBox.Show(webEx.Message + " (" + url + ")", I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // Runs whether or not parsing succeeded, so the downloaded copy does not stay in
                // the temp folder.
                if(File.Exists(tempPath)) {
                    File.Delete(tempPath);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Déclenche le processus de mise à jour du produit courant.
        /// </summary>
        public static void processUpdate() {
            try {
                // Modal: blocks until the user downloads or closes. DownloadProduct builds its
                // address from MyRelease, so call this after checkForUpdate returned true.
                DownloadProduct dp = new DownloadProduct(ProductName);
                dp.ShowDialog();
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Formats the version.
        /// </summary>
        /// <param name="version">Version.</param>
        public static string formatVersion(int version) {
            try {
                // Splits the packed decimal form, e.g. 4050102 gives major 4, minor 5, build 1 and
                // private 2, producing "4.5.1-2". The last part follows a dash, not a dot.
                int major = version / 1000000;
                int minor = (version - (major * 1000000)) / 10000;
                int build = (version - (major * 1000000) - (minor * 10000)) / 100;
                int privateBuild = int.MinValue;
                // The remainder is already below 100, so DivRem by 1000000 leaves it unchanged.
                Math.DivRem(version - (major * 1000000) - (minor * 10000) - (build * 100), 1000000, out privateBuild);
                return major + "." + minor + "." + build + "-" + privateBuild;
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Formats the version.
        /// </summary>
        /// <returns>The version.</returns>
        /// <param name="majorBuild">Major build.</param>
        /// <param name="minorBuild">Minor build.</param>
        /// <param name="build">Build.</param>
        /// <param name="privateBuild">Private build.</param>
        public static int formatVersion(int majorBuild, int minorBuild, int build, int privateBuild) {
            try {
                // Inverse of the split above. Each part below major must be 0–99 or it carries
                // into the next, e.g. (1, 2, 100, 0) gives 1030000, which reads back as 1.3.0-0. A
                // major above 2147 exceeds Int32 and, in an unchecked context, wraps instead of
                // throwing.
                return privateBuild + build * 100 + minorBuild * 10000 + majorBuild * 1000000;
            }
            catch(Exception ex) {
                LogFileManager.Error("", typeof(ReleaseManager), ex);
                MessageBox.Show(ex.Message, I18n._("ReleaseAPI.error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
        }
    }
}
