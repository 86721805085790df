/*
 * Checks ReleaseManager's update check against a release file written into a temporary folder, and
 * the two download dialogs. The constructor sets French texts, writes an .exe.config that
 * OPISettings loads to find the release folder and file name, then initialises ReleaseManager as
 * version 4.5.1.2. PublishRelease writes the file that checkForUpdate reads. WhenShown drives a
 * modal dialog by polling from a WinForms timer while the call that opened it blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using ReleaseAPI;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 006 ReleaseAPI: the release check against a release folder on this machine, and its dialogs.
    /// </summary>
    [Collection("workspace")]
    public class ReleaseApiTests : IDisposable
    {
        private const string Product = "SolleLor";
        private readonly string root;
        private readonly string releaseFolder;

        public ReleaseApiTests()
        {
            // The dialog texts are compared with French strings, so French must be loaded first.
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);

            // The exe .config names the release folder and file, as the program's own does.
            root = Path.Combine(Path.GetTempPath(), "obsrelease" + Guid.NewGuid().ToString("N").Substring(0, 8));
            releaseFolder = Path.Combine(root, "releases");
            Directory.CreateDirectory(releaseFolder);
            string exe = Path.Combine(root, Product + ".exe");
            // The exe is written empty; the settings come from the .config next to it.
            File.WriteAllText(exe, "");
            File.WriteAllText(exe + ".config",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"ServerReleaseFolder\" value=\"" + releaseFolder + "\" />" +
                "<add key=\"ReleaseFileName\" value=\"" + Path.GetFileName(root) + ".xml\" />" +
                "</appSettings></configuration>");
            OPISettings.loadConfigByFileName(exe);

            // The current version packs to 4050102.
            ReleaseManager.init(Product, ReleaseManager.formatVersion(4, 5, 1, 2), ".exe", OBSConst.BIN_FOLDER, OBSConst.CONFIGURATION_FOLDER, root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private void PublishRelease(string product, int version)
        {
            ReleaseFile file = new ReleaseFile
            {
                Config = new XmlSerializableDictionary<string, string>(),
                Releases = new XmlSerializableDictionary<string, Release> { { product, new Release { Name = "Printemps", Version = version, Date = DateTime.Today } } }
            };
            // Each call rewrites the whole file with one product, so only the last published
            // product is listed.
            ObjectXMLSerializer<ReleaseFile>.Save(file, Path.Combine(releaseFolder, OPISettings.get("ReleaseFileName")));
        }

        /// <summary>
        /// Runs the dialog of type T that the call opens: look at it, then close it as the user would
        /// (closes whatever is open after 10 s so that a wrong path cannot hang the run).
        /// </summary>
        internal static void WhenShown<T>(Action open, Action<T> onShown, Func<T, bool> which = null) where T : Form
        {
            // After 10 s the tick closes whatever forms are open, so a dialog that never matches
            // cannot hang the run.
            DateTime deadline = DateTime.Now.AddSeconds(10);
            bool seen = false;
            Timer timer = new Timer { Interval = 100 };
            // A Windows Forms timer ticks on the UI thread, also inside the message loop of the
            // ShowDialog that open starts, so the callback can inspect and close the dialog.
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                // seen makes onShown run once; onShown has to close the dialog, or open() does not
                // return until the deadline closes it.
                if (form != null && !seen)
                {
                    seen = true;
                    timer.Stop();
                    onShown(form);
                }
                else if (DateTime.Now > deadline)
                {
                    timer.Stop();
                    // The open forms are copied with ToList first, because closing a form changes
                    // Application.OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                }
            };
            timer.Start();
            try { open(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Fails when no matching form was ever seen, including when the deadline closed
            // everything.
            Assert.True(seen, typeof(T).Name + " was not shown");
        }

        [Fact]
        public void NewerReleaseIsFoundAndOffered()
        {
            PublishRelease(Product, ReleaseManager.formatVersion(4, 6, 0, 0));

            Release release;
            Assert.True(ReleaseManager.checkForUpdate(out release));
            Assert.Equal(4060000, release.Version);

            string text = null;
            WhenShown<DownloadProduct>(ReleaseManager.processUpdate, dialog =>
            {
                text = dialog.Controls.Find("lblDownload", true)[0].Text;
                ((Button)dialog.Controls.Find("btnFermer", true)[0]).PerformClick();
            });
            // The label shows the version as 4.6.0-0, followed by the release Name in parentheses.
            Assert.Equal("La version 4.6.0-0 (Printemps) est disponible.", text);
        }

        [Fact]
        public void SameVersionOrUnknownProductIsNoUpdate()
        {
            // The desktop program's own version, as Program.Main hands it on; the build's is 6.3.0.0.
            ReleaseManager.init(Product, SolleLor.ManagerFrmMain.Version, ".exe", OBSConst.BIN_FOLDER, OBSConst.CONFIGURATION_FOLDER, root);
            PublishRelease(Product, ReleaseManager.formatVersion(6, 3, 0, 0));
            Release release;
            // The published version equals the current one, so there is no update, but the release
            // is still returned.
            Assert.False(ReleaseManager.checkForUpdate(out release, false));
            Assert.Equal(6030000, release.Version);

            PublishRelease("OtherProduct", ReleaseManager.formatVersion(9, 0, 0, 0));
            // The file now lists only OtherProduct, so nothing is found for Product and release
            // comes back null.
            Assert.False(ReleaseManager.checkForUpdate(out release, false));
            Assert.Null(release);
        }

        [Fact]
        public void VersionsArePackedAndShownWithTheRevisionAfterADash()
        {
            // The assertions expect packing as major×1,000,000 + minor×10,000 + build×100 +
            // revision: 2,1,2,10 gives 2,000,000 + 10,000 + 200 + 10 = 2010210.
            Assert.Equal(4050102, ReleaseManager.formatVersion(4, 5, 1, 2));
            Assert.Equal(2010210, ReleaseManager.formatVersion(2, 1, 2, 10));
            // Unpacking puts the revision after a dash: 4050102 gives "4.5.1-2".
            Assert.Equal("4.5.1-2", ReleaseManager.formatVersion(4050102));
            Assert.Equal("2.1.2-10", ReleaseManager.formatVersion(2010210));
        }

        [Fact]
        public void DownloadThisFileShowsTheCallersTextsOrTheDefaultOnes()
        {
            Uri url = new Uri("file://" + releaseFolder + "/SolleLor_4.6.0-0_Setup.exe");
            string title = null, message = null;
            // The caller's title and message are passed in and expected on the dialog unchanged.
            WhenShown<DownloadThisFile>(() => new DownloadThisFile(Product, "SolleLor", url, "Information", "Installée").ShowDialog(), dialog =>
            {
                title = dialog.Text;
                message = dialog.Controls.Find("lblDownload", true)[0].Text;
                ((Button)dialog.Controls.Find("btnFermer", true)[0]).PerformClick();
            });
            Assert.Equal("Information", title);
            Assert.Equal("Installée", message);

            using (DownloadThisFile byDefault = new DownloadThisFile(Product, "SolleLor", url))
            {
                Assert.Equal("Nouvelle version", byDefault.Text);
                // Without those texts the title is "Nouvelle version" and the message holds an
                // empty version, hence the two spaces, then the second argument in parentheses.
                Assert.Equal("La version  (SolleLor) est disponible.", byDefault.Controls.Find("lblDownload", true)[0].Text);
            }
        }
    }
}
