/*
 * Each test gets its own FTP server over its own folder tree. The constructor creates scans/in,
 * archive and a plain readme.txt under a temp root, takes a free loopback port by binding a
 * TcpListener to port 0 and releasing it, starts pyftpdlib on that port and polls until it accepts
 * connections; Dispose kills the server and deletes the tree. xUnit builds a new instance for each
 * test, so nothing carries over between tests. The tests drive uctFtpServerSettings and use
 * ReleaseApiTests.WhenShown to act inside the window that its browse button opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonControls;
using DRADEZA;
using OPI;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 009 CommonControls: the FTP settings control and its folder browser against Debian's
    /// pyftpdlib, started on a free 127.0.0.1 port over a temp folder for each test.
    /// </summary>
    [Collection("workspace")]
    public class CommonControlsTests : IDisposable
    {
        // Internal: FtpPluginTests runs its plugins against this class's server.
        internal const string User = "obs";
        internal const string Password = "secret";
        internal readonly string root;
        internal readonly int port;
        private readonly Process server;

        public CommonControlsTests()
        {
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);

            // The root name is obsftp plus the first eight hex digits of a new Guid, so each
            // instance writes to its own folder.
            root = Path.Combine(Path.GetTempPath(), "obsftp" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(root, "scans", "in"));
            Directory.CreateDirectory(Path.Combine(root, "archive"));
            // A plain file at the root: the browse test expects only archive and scans in the
            // tree, so files must not be listed as folders.
            File.WriteAllText(Path.Combine(root, "readme.txt"), "not a folder");

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // -w: the user may also write (FtpPluginTests downloads-and-deletes and uploads).
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -w -i 127.0.0.1 -p {0} -d \"{1}\" -u {2} -P {3}", port, root, User, Password))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            // The output is redirected, so it is drained asynchronously and dropped; an unread
            // pipe could fill up and stall the server.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();

            // Tries a plain TCP connect every 100 ms. A refused connect is retried until ten
            // seconds have passed, and a server that has already exited fails the test at once
            // instead of waiting for the deadline.
            DateTime deadline = DateTime.Now.AddSeconds(10);
            while (true)
            {
                try
                {
                    using (TcpClient client = new TcpClient()) { client.Connect(IPAddress.Loopback, port); }
                    break;
                }
                catch (SocketException)
                {
                    if (DateTime.Now > deadline || server.HasExited)
                        throw new InvalidOperationException("pyftpdlib did not start on port " + port);
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // The server is killed only if it is still running, then awaited for up to five
            // seconds so it is gone before its root folder is deleted recursively.
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit(5000);
            }
            server.Dispose();
            Directory.Delete(root, true);
        }

        /// <summary>The settings control on a shown form, filled as the user does.</summary>
        private uctFtpServerSettings ShowSettings(Form host, string password)
        {
            uctFtpServerSettings settings = new uctFtpServerSettings
            {
                FtpServer = "ftp://127.0.0.1",
                FtpPort = port.ToString(),
                FtpUser = User,
                FtpUserPwd = password,
                UsePassiveIsChecked = true,
            };
            host.Controls.Add(settings);
            host.Show();
            return settings;
        }

        [Fact]
        public void BrowseListsTheServerFoldersAndThePickedOneFillsThePath()
        {
            using (Form host = new Form())
            {
                uctFtpServerSettings settings = ShowSettings(host, Password);
                string[] listed = null;
                ReleaseApiTests.WhenShown<frmFtpServerBrowser>(settings.BtnBrowse.PerformClick, browser =>
                {
                    TreeView tree = (TreeView)browser.Controls.Find("trvFtp", true)[0];
                    TreeNode top = tree.Nodes[0];
                    // Sorted so the check does not depend on the order in which the server lists
                    // entries.
                    listed = top.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray();
                    top.Expand();
                    // scans is found among the root's children and in among its own, so the tree
                    // already holds the second level; validating with in selected must give
                    // /scans/in.
                    tree.SelectedNode = top.Nodes.Cast<TreeNode>().Single(n => n.Text == "scans").Nodes.Cast<TreeNode>().Single(n => n.Text == "in");
                    ((Button)browser.Controls.Find("btnValidate", true)[0]).PerformClick();
                });

                Assert.Equal(new[] { "archive", "scans" }, listed);
                Assert.Equal("/scans/in", settings.CurrentPath);
            }
        }

        [Fact]
        public void WrongPasswordOpensNoBrowserAndKeepsThePath()
        {
            using (Form host = new Form())
            {
                uctFtpServerSettings settings = ShowSettings(host, "wrong");
                // Set first, so the test can show that a refused login leaves a path chosen
                // earlier untouched.
                settings.CurrentPath = "/archive";
                bool browserShown = false;
                // Catches the first window other than the host that the click opens. If that
                // window is the browser the test fails, and closing whatever opened lets the click
                // return.
                ReleaseApiTests.WhenShown<Form>(settings.BtnBrowse.PerformClick, message =>
                {
                    browserShown = message is frmFtpServerBrowser;
                    message.Close();
                }, form => form != host);

                Assert.False(browserShown);
                Assert.Equal("/archive", settings.CurrentPath);
            }
        }

        [Fact]
        public void ChosenEncodingIsKeptAndDefaultMeansUnchecked()
        {
            using (uctFtpServerSettings settings = new uctFtpServerSettings())
            {
                // No host form is needed here, only the setter's effect on the checkbox. ASCII
                // checks it and is compared by WebName; Encoding.Default clears it and must come
                // back as the same instance.
                settings.EncodingFtp = Encoding.ASCII;
                Assert.True(settings.ChkbxEncoding.Checked);
                Assert.Equal(Encoding.ASCII.WebName, settings.EncodingFtp.WebName);

                settings.EncodingFtp = Encoding.Default;
                Assert.False(settings.ChkbxEncoding.Checked);
                Assert.Equal(Encoding.Default, settings.EncodingFtp);
            }
        }
    }
}
