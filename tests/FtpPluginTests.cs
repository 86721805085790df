/*
 * Tests drive the FTP input plugin and the FTP output plugin through the same calls the workflow
 * runtime makes. They run against a local FTP server fixture whose root folder the tests also read
 * and write directly on disk. StartInput configures and finalizes every plugin, then lets the
 * first one, the input, fill a queue. Archive hands each queued document to the output plugin at a
 * given position, after copying that step's saved Config and Outputs onto it. InputConfig and
 * FtpOutput build the saved settings the plugins read, pointing at the fixture's port and
 * credentials. The settings tests open the plugins' admin dialogs and click through them,
 * including the server browser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonControls;
using DRADEZA;
using OPI;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 022 FTP input and 023 FTP output, driven as the desktop runtime drives a workflow's
    /// plugins (013 WorkflowRunTime), against the pyftpdlib server CommonControlsTests starts
    /// (folders scans/in and archive under its root).
    /// </summary>
    [Collection("workspace")]
    public class FtpPluginTests : IDisposable
    {
        /// <summary>
        /// Server fixture for this test; its root, port and credentials are read by OnServer,
        /// InputConfig and FtpOutput.
        /// </summary>
        private readonly CommonControlsTests ftp;

        /// <summary>
        /// xUnit builds a new instance for each Fact, so each test gets its own server fixture, and
        /// Dispose stops it afterwards.
        /// </summary>
        public FtpPluginTests()
        {
            OBSPreferences.init();
            ftp = new CommonControlsTests();
        }

        public void Dispose()
        {
            // 023 shows the product's tray balloon after a run (Utility.DisplayNotifyIcon); nothing
            // pumps its timer on this thread, so it is closed here before other tests look for dialogs.
            foreach (Form balloon in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "BalloonWindow").ToList())
                balloon.Close();
            // The server is stopped only after the balloons are closed, so a failure in closing
            // them still leaves the fixture's disposal as the last step.
            ftp.Dispose();
        }

        /// <summary>
        /// Maps a server path to the fixture's folder on disk, so tests can put files where the
        /// plugin will list them and check what it uploaded; OnServer("scans", "in", "a.pdf") gives
        /// root\scans\in\a.pdf.
        /// </summary>
        private string OnServer(params string[] parts)
        {
            // Path.Combine takes one array here, so the root is put in front of the parts before
            // joining.
            return Path.Combine(new[] { ftp.root }.Concat(parts).ToArray());
        }

        /// <summary>022's Config as its settings form saves it.</summary>
        private XmlSerializableDictionary<string, string> InputConfig(string folder, string format, string password = CommonControlsTests.Password)
        {
            // The password is stored encrypted, as the settings test checks with IsPwdCrypted on
            // the saved value; passing "wrong" gives an encrypted but refused password. Every
            // value is a string, the port included.
            return new XmlSerializableDictionary<string, string>
            {
                { "ipFTPServer", "127.0.0.1" },
                { "loginFTP", CommonControlsTests.User },
                { "passwordFTP", Utility.EncryptString(password) },
                { "folder", folder },
                { "format", format },
                { "ftpEncoding", "UTF-8" },
                { "ftpPort", ftp.port.ToString() },
                { "ftpEnableSSl", "False" },
                { "usePassive", "True" },
            };
        }

        /// <summary>
        /// Step order matters: StartInput treats step 0 as the input, and Archive pairs step i with
        /// plugins[i].
        /// </summary>
        private static Workflow NewWorkflow(params WorkflowPlugin[] plugins)
        {
            // "N" formats the Guid as 32 hex digits without hyphens; the first six give each
            // workflow a distinct name such as FTP followed by six hex characters.
            Workflow workflow = new Workflow { Name = "FTP" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            workflow.WorkflowConfiguration.WorkflowPlugins.AddRange(plugins);
            return workflow;
        }

        /// <summary>The runtime's observer: what an input plugin hands over by sendFilesToRunTime.</summary>
        private class Observer : IObserver
        {
            /// <summary>
            /// Collects the documents of every update call in arrival order; the poll test expects
            /// exactly one.
            /// </summary>
            public readonly List<Document> Received = new List<Document>();
            /// <summary>
            /// timerInput is given a timer here; nothing in these tests starts it.
            /// </summary>
            public Observer() { timerInput = new System.Timers.Timer(); }
            public override void update(List<Document> documents) { Received.AddRange(documents); }
        }

        /// <summary>
        /// WorkflowRunTime.start: every plugin gets the workflow's indexes and finalizePlugin(workflow);
        /// the input plugin is registered, gets its saved Config and fills the queue by start(ref queue).
        /// </summary>
        private static List<Document> StartInput(Workflow workflow, params Plugin[] plugins)
        {
            // Every plugin, outputs included, is configured and finalized with the workflow, not
            // only the input.
            foreach (Plugin plugin in plugins)
            {
                plugin.configure();
                plugin.ExecutionUserInterfaceTitle = workflow.Name;
                plugin.ListIndex = workflow.WorkflowConfiguration.ListIndex;
                plugin.finalizePlugin(new object[] { workflow });
            }
            // plugins[0] must be a PluginInput, or the cast throws InvalidCastException.
            PluginInput input = (PluginInput)plugins[0];
            input.register(new Observer());
            // The input's Config comes from step 0 of the workflow, so the plugin order and the
            // step order must agree.
            input.Config = workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
            input.Culture = Thread.CurrentThread.CurrentCulture;
            DocumentQueue queue = new DocumentQueue();
            // When the connection or the folder fails, the queue comes back empty rather than
            // throwing, as the wrong password test shows.
            input.start(ref queue);
            // Each queued document is tagged with the workflow name once start has returned.
            foreach (Document doc in queue.Queue)
                doc.WorkflowName = workflow.Name;
            // Returns a list snapshot so callers can loop over it while Archive builds its own
            // queues.
            return queue.Queue.ToList();
        }

        /// <summary>
        /// WorkflowRunTime.TraiterDocument for an output plugin at position i: its Config and Outputs
        /// come from the workflow, it runs on a copy of the document (no conversion: the output keeps
        /// the input format with DocType "Default"), after the index keywords are saved.
        /// </summary>
        private static void Archive(Workflow workflow, Plugin[] plugins, int i, Document document)
        {
            // Step i and plugins[i] describe the same plugin; i must be at least 1 because the
            // previous plugin is read below.
            WorkflowPlugin saved = workflow.WorkflowConfiguration.WorkflowPlugins[i];
            plugins[i].Config = saved.Config;
            plugins[i].Outputs = saved.Outputs;
            plugins[i].IsStartable = saved.IsStartable;
            Plugin plugin = plugins[i];
            // The previous plugin's attributes are applied to the output; the plugin is passed by
            // ref, so the call may hand back another object, and the local variable rather than
            // plugins[i] is used from here on.
            PluginAPI.GetPluginAttributes(plugins[i - 1], ref plugin);
            Assert.True(plugin.IsStartable);
            DocumentQueue queue = new DocumentQueue();
            // The output receives a new Document on the same file path; the Indexes list is the
            // same reference as the caller's document.
            queue.Queue.Enqueue(new Document(new FileInfo(document.File.FullName))
            {
                Indexes = document.Indexes,
                WorkflowName = workflow.Name,
                IdLadModel = document.IdLadModel,
            });
            Utility.SaveIndexToKeyWords(queue, plugin);
            plugin.start(ref queue);
        }

        /// <summary>023's output as its settings form saves it (RootFolder is the client's "/a/b/" form).</summary>
        private FTPOutput FtpOutput(string root, Naming folderNaming, Naming documentNaming, string password = CommonControlsTests.Password)
        {
            // Mirrors InputConfig for the output: same server, port and user, with the password
            // encrypted the same way. XMLFtp "True" is what makes the tests find an .xml file
            // beside each upload.
            return new FTPOutput
            {
                FtpServer = "127.0.0.1",
                FtpUser = CommonControlsTests.User,
                FtpUserPwd = Utility.EncryptString(password),
                FtpPort = ftp.port.ToString(),
                EnableSSl = "False",
                UsePassive = true,
                FtpEncoding = "utf-8",
                RootFolder = root,
                DocFormat = "PDF",
                DocType = "Default",
                XMLFtp = "True",
                FolderNaming = folderNaming,
                DocumentNaming = documentNaming,
                IsConfiguredModel = true,
            };
        }

        /// <summary>
        /// The output's settings live in Outputs, so Config is left empty; the Name ties the step
        /// to the FTP output plugin.
        /// </summary>
        private static WorkflowPlugin OutputStep(FTPOutput output)
        {
            return new WorkflowPlugin { Name = "OBSPluginOutputFtp", Config = new XmlSerializableDictionary<string, string>(), Outputs = new List<Output> { output }, IsStartable = true };
        }

        /// <summary>
        /// A unique temporary folder per call, eight hex characters long; each test deletes the
        /// folders it made.
        /// </summary>
        private static string NewLocalFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obsftpin" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // ---------- 022 OBSPluginInputFTPServer ----------

        [Fact]
        public void FilesPutOnTheServerAreWrittenToTheOutputFolder()
        {
            // Only facture.pdf matches the "pdf" filter; other.tif must stay on the server.
            File.WriteAllText(OnServer("scans", "in", "facture.pdf"), "%PDF-1.4 facture");
            File.WriteAllText(OnServer("scans", "in", "other.tif"), "not the format");
            string outputFolder = NewLocalFolder();
            // The local folder output writes the document with its XML index file and does not
            // overwrite; empty namings keep the original file name.
            WindowsOutput folderOutput = new WindowsOutput
            {
                RootFolder = outputFolder,
                DocFormat = "PDF",
                DocType = "Default",
                XMLFileIndex = "True",
                ReplaceExistingFile = "False",
                DocumentNaming = new Naming(),
                FolderNaming = new Naming(),
                IsConfiguredModel = true,
            };
            Workflow workflow = NewWorkflow(
                new WorkflowPlugin { Name = "OBSPluginInputFTPServer", Config = InputConfig("/scans/in", "pdf"), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginOutputWindowsFolder", Config = new XmlSerializableDictionary<string, string>(), Outputs = new List<Output> { folderOutput }, IsStartable = true });
            // Plugin objects in the same order as the workflow steps.
            Plugin[] plugins = { new OBSPluginInputFTPServer.OBSPluginInputFTPServer(), new OBSPluginOutputWindowsFolder.OBSPluginOutputWindowsFolder() };

            // The input downloads the matching file; each downloaded document is then passed to
            // step 1.
            List<Document> queued = StartInput(workflow, plugins);
            foreach (Document doc in queued)
                Archive(workflow, plugins, 1, doc);

            // The content arrives unchanged and, with empty namings, under its original name.
            Assert.Equal("%PDF-1.4 facture", File.ReadAllText(Path.Combine(outputFolder, "facture.pdf")));
            Assert.True(File.Exists(Path.Combine(outputFolder, "facture.xml")));
            // The downloaded file is removed from the server and the filtered-out one is left
            // there.
            Assert.Equal(new[] { "other.tif" }, Directory.GetFiles(OnServer("scans", "in")).Select(Path.GetFileName));
            // The queued documents point at local downloaded copies, which the test removes.
            queued.ForEach(d => d.File.Delete());
            Directory.Delete(outputFolder, true);
        }

        [Fact]
        public void FtpInputWithAWrongPasswordOrAMissingFolderQueuesNothingAndLeavesTheFiles()
        {
            File.WriteAllText(OnServer("scans", "in", "a.pdf"), "A");
            // Neither step sets IsStartable; StartInput does not look at it.
            Workflow wrongPassword = NewWorkflow(new WorkflowPlugin { Name = "OBSPluginInputFTPServer", Config = InputConfig("/scans/in", "pdf", "wrong") });
            Workflow missingFolder = NewWorkflow(new WorkflowPlugin { Name = "OBSPluginInputFTPServer", Config = InputConfig("/scans/gone", "pdf") });

            // Each failure yields an empty queue.
            Assert.Empty(StartInput(wrongPassword, new OBSPluginInputFTPServer.OBSPluginInputFTPServer()));
            Assert.Empty(StartInput(missingFolder, new OBSPluginInputFTPServer.OBSPluginInputFTPServer()));
            // The file is still on the server after both failed attempts.
            Assert.True(File.Exists(OnServer("scans", "in", "a.pdf")));
        }

        [Fact]
        public void FtpInputFilterMatchesWithinTheExtensionAndThePollHandsTheFilesToTheRuntime()
        {
            // The timer's poll (start()) hands the documents to the runtime's update(); the filter
            // "TIF" is contained in ".tiff" too.
            File.WriteAllText(OnServer("scans", "in", "scan.tiff"), "T");
            File.WriteAllText(OnServer("scans", "in", "scan.pdf"), "P");
            // The filter is given in upper case and still picks the lower-case .tiff file;
            // scan.pdf does not match.
            Workflow workflow = NewWorkflow(new WorkflowPlugin { Name = "OBSPluginInputFTPServer", Config = InputConfig("/scans/in", "TIF") });
            OBSPluginInputFTPServer.OBSPluginInputFTPServer plugin = new OBSPluginInputFTPServer.OBSPluginInputFTPServer();
            plugin.configure();
            // Here finalizePlugin is given the workflow directly instead of inside an object
            // array.
            plugin.finalizePlugin(workflow);
            Observer observer = new Observer();
            plugin.register(observer);
            plugin.Config = workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
            // The index template the poll copies onto each document; the NotSame assertion below
            // shows each document gets its own Index objects.
            plugin.ListIndex = new List<Index> { new Index("Client", "", "text") };
            plugin.Culture = Thread.CurrentThread.CurrentCulture;

            // The parameterless start is the poll; its documents reach the observer, not a queue.
            plugin.start();

            Document doc = Assert.Single(observer.Received);
            Assert.Equal("scan.tiff", doc.File.Name);
            Assert.Equal(workflow.Name, doc.WorkflowName);
            Assert.Equal("Client", Assert.Single(doc.Indexes).Name);
            // A value set on a document's index therefore does not change the plugin's template.
            Assert.NotSame(plugin.ListIndex[0], doc.Indexes[0]);
            // The picked file is removed from the server; the unmatched one stays.
            Assert.Equal(new[] { "scan.pdf" }, Directory.GetFiles(OnServer("scans", "in")).Select(Path.GetFileName));
            doc.File.Delete();
        }

        [Fact]
        public void FtpInputSettingsBrowseTheServerAndSaveTheCheckedConnection()
        {
            OBSPluginInputFTPServer.OBSPluginInputFTPServer plugin = new OBSPluginInputFTPServer.OBSPluginInputFTPServer();
            plugin.configure();
            // FillAdminUI builds AdminUI, which ShowDialog then opens.
            plugin.FillAdminUI();
            string[] listed = null;
            // WhenShown runs the first action and calls the callback with the form once it is
            // shown.
            ReleaseApiTests.WhenShown<OBSPluginInputFTPServer.frmFtpServerSettings>(() => plugin.AdminUI.ShowDialog(), form =>
            {
                uctFtpServerSettings settings = form.uctFtpSettings;
                // A new workflow opens on the defaults.
                Assert.Equal("TIF", settings.Filter);
                settings.FtpServer = "127.0.0.1";
                settings.FtpPort = ftp.port.ToString();
                settings.FtpUser = CommonControlsTests.User;
                // The password is typed in clear; the saved Config holds it encrypted.
                settings.FtpUserPwd = CommonControlsTests.Password;
                settings.Filter = "pdf";
                settings.UsePassiveIsChecked = true;
                // The Browse button opens the server browser, which lists the server's root.
                ReleaseApiTests.WhenShown<frmFtpServerBrowser>(settings.BtnBrowse.PerformClick, browser =>
                {
                    TreeView tree = (TreeView)browser.Controls.Find("trvFtp", true)[0];
                    TreeNode top = tree.Nodes[0];
                    // The root's children are read before any expansion and sorted so the
                    // comparison does not depend on listing order.
                    listed = top.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray();
                    top.Expand();
                    // Selecting scans then in and validating makes "/scans/in" the saved folder.
                    tree.SelectedNode = top.Nodes.Cast<TreeNode>().Single(n => n.Text == "scans").Nodes.Cast<TreeNode>().Single(n => n.Text == "in");
                    ((Button)browser.Controls.Find("btnValidate", true)[0]).PerformClick();
                });
                // Validating the settings form saves Config and sets dialogResult.
                form.BtnValidate.PerformClick();
            });

            Assert.Equal(new[] { "archive", "scans" }, listed);
            Assert.True(plugin.dialogResult);
            Assert.True(plugin.IsConfigured);
            Assert.Equal("/scans/in", plugin.Config["folder"]);
            // The typed "pdf" is saved upper-cased.
            Assert.Equal("PDF", plugin.Config["format"]);
            Assert.True(plugin.Config["passwordFTP"].IsPwdCrypted());
            Assert.Equal(CommonControlsTests.Password, plugin.Config["passwordFTP"].DecryptString());
            Assert.Equal(("127.0.0.1,obs," + plugin.Config["passwordFTP"] + ",/scans/in").ToUpper(), plugin.Config["path"]);
        }

        // ---------- 023 OBSPluginOutputFtp ----------

        [Fact]
        public void FilesDroppedInAFolderAreUploadedIntoTheNamedFolderWithTheirXml()
        {
            string dropFolder = NewLocalFolder();
            File.WriteAllText(Path.Combine(dropFolder, "scan1.pdf"), "%PDF-1.4 scan1");
            Workflow workflow = NewWorkflow(
                new WorkflowPlugin { Name = "OBSPluginInputLocalFolder", Config = new XmlSerializableDictionary<string, string> { { "path", dropFolder }, { "format", "pdf" }, { "recursive", "False" } } },
                OutputStep(FtpOutput("/archive/", new Naming("Client", "", ""), new Naming())));
            // The value a processing step would have set.
            workflow.WorkflowConfiguration.ListIndex.Add(new Index("Client", "Dupont", "text"));
            // The local folder input comes first, then the FTP output, matching the two steps.
            Plugin[] plugins = { new OBSPluginInputLocalFolder.OBSPluginInputLocalFolder(), new OBSPluginOutputFtp.OBSPluginOutputFtp() };

            foreach (Document doc in StartInput(workflow, plugins))
                Archive(workflow, plugins, 1, doc);

            // Client is Dupont, so the upload lands in /archive/Dupont/.
            Assert.Equal("%PDF-1.4 scan1", File.ReadAllText(OnServer("archive", "Dupont", "scan1.pdf")));
            // The XML beside the upload is deserialized as a DataIndex whose entries carry the
            // index values.
            DataIndex xml = ObjectXMLSerializer<DataIndex>.Load(OnServer("archive", "Dupont", "scan1.xml"));
            Assert.Equal("Dupont", xml.Data.Single(d => d.Id == "Client").Value);
            // After the upload the source file is gone from the drop folder.
            Assert.False(File.Exists(Path.Combine(dropFolder, "scan1.pdf")));
            Directory.Delete(dropFolder, true);
        }

        [Fact]
        public void ANameTakenOnTheServerByTheDocumentOrItsXmlGivesTheNextFreeNumber()
        {
            // Dupont.pdf is already taken on the server.
            File.WriteAllText(OnServer("archive", "Dupont.pdf"), "first");
            // Only the XML of number 1 is taken, yet the next assertions show number 1 is skipped:
            // a number is free only when both the document and its XML names are free, so Dupont2
            // is chosen.
            File.WriteAllText(OnServer("archive", "Dupont1.xml"), "<left over/>");
            string localFolder = NewLocalFolder();
            string local = Path.Combine(localFolder, "scan.pdf");
            File.WriteAllText(local, "second");
            // Step 0 only gives Archive a previous plugin to read attributes from; its settings
            // are never used here.
            Workflow workflow = NewWorkflow(new WorkflowPlugin { Name = "OBSPluginInputFTPServer" },
                OutputStep(FtpOutput("/archive/", new Naming(), new Naming("Client", "", ""))));
            Plugin[] plugins = { new OBSPluginInputFTPServer.OBSPluginInputFTPServer(), new OBSPluginOutputFtp.OBSPluginOutputFtp() };
            // StartInput is not run in this test, so the output is configured by hand.
            plugins[1].configure();

            // Document naming on Client turns "scan.pdf" into Dupont plus a number when needed.
            Archive(workflow, plugins, 1, new Document(new FileInfo(local)) { Indexes = new List<Index> { new Index("Client", "Dupont", "text") } });

            // The existing file is left untouched.
            Assert.Equal("first", File.ReadAllText(OnServer("archive", "Dupont.pdf")));
            Assert.Equal("second", File.ReadAllText(OnServer("archive", "Dupont2.pdf")));
            Assert.True(File.Exists(OnServer("archive", "Dupont2.xml")));
            // Number 1 was not used for the document even though Dupont1.pdf itself was free.
            Assert.False(File.Exists(OnServer("archive", "Dupont1.pdf")));
            Directory.Delete(localFolder, true);
        }

        [Fact]
        public void AnUploadRefusedForAWrongPasswordOrAMissingFolderKeepsTheFileAndQueuesItForRetry()
        {
            // A private message queue with a unique name, so messages from earlier runs are not
            // read back.
            string queueName = @".\private$\obsftp" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // These preferences are set before any upload; the queue named here is the one read at
            // the end of the test.
            PreferencesManager.SetAttributeValue("OBS_QUEUE", queueName);
            PreferencesManager.SetAttributeValue("MAX_TRY_TIMES", "20");
            string localFolder = NewLocalFolder();
            Plugin[] plugins = { new OBSPluginInputFTPServer.OBSPluginInputFTPServer(), new OBSPluginOutputFtp.OBSPluginOutputFtp() };
            plugins[1].configure();
            // Two refusals: a wrong password on an existing folder, then the right password on a
            // folder the server lacks.
            foreach (FTPOutput refused in new[] { FtpOutput("/archive/", new Naming(), new Naming(), "wrong"), FtpOutput("/gone/", new Naming(), new Naming()) })
            {
                // Both rounds use the same local name; the second parked copy becomes scan1.pdf
                // because scan.pdf is already in OBSOutputFtp.
                string local = Path.Combine(localFolder, "scan.pdf");
                File.WriteAllText(local, "kept");
                Workflow workflow = NewWorkflow(new WorkflowPlugin { Name = "OBSPluginInputFTPServer" }, OutputStep(refused));

                Archive(workflow, plugins, 1, new Document(new FileInfo(local)) { Indexes = new List<Index>() });

                // The source file keeps its content after the refusal.
                Assert.Equal("kept", File.ReadAllText(local));
                File.Delete(local);
            }

            // Neither refused upload reached the archive folder.
            Assert.Empty(Directory.GetFiles(OnServer("archive")));
            // Each refused document waits in OBSOutputFtp and in the retry queue with the code FTP_E1.
            Assert.Equal(new[] { "scan.pdf", "scan1.pdf" }, Directory.GetFiles(Path.Combine(localFolder, "OBSOutputFtp")).Select(Path.GetFileName).OrderBy(n => n));
            // The formatter reads each message body as a string of XML, which is then turned into
            // an MSQDocument.
            System.Messaging.MessageQueue messageQueue = new System.Messaging.MessageQueue(queueName);
            messageQueue.Formatter = new System.Messaging.XmlMessageFormatter(new[] { typeof(string) });
            // One message per refused upload; Receive waits up to five seconds each and throws if
            // none arrives.
            for (int i = 0; i < 2; i++)
            {
                MSQDocument retried = ObjectXMLSerializer<MSQDocument>.XmlToObject(messageQueue.Receive(TimeSpan.FromSeconds(5)).Body.ToString());
                Assert.Equal("OBSPluginOutputFtp", retried.SourceOwner);
                Assert.Equal("FTP_E1", retried.ErrorMsg);
            }
            // Deleting the local folder also removes the parked copies in OBSOutputFtp.
            Directory.Delete(localFolder, true);
        }

        [Fact]
        public void FtpOutputSettingsBrowseTheServerAndSaveTheOutput()
        {
            OBSPluginOutputFtp.OBSPluginOutputFtp plugin = new OBSPluginOutputFtp.OBSPluginOutputFtp();
            plugin.configure();
            // The input type sets the output format; the saved output's DocFormat is checked to be
            // PDF.
            plugin.InputType = "PDF";
            // The index list offers Client to the naming controls used below.
            plugin.ListIndex = new List<Index> { new Index("Client", "", "text") };
            plugin.FillAdminUI();
            string[] listed = null;
            string saved = null, prompt = null;
            ReleaseApiTests.WhenShown<OBSPluginOutputFtp.frmFtpOutPutSetting>(() => plugin.AdminUI.ShowDialog(), form =>
            {
                uctFtpServerSettings settings = form.uctFtpServerSettings;
                // Connection fields are set through the form's own properties, while Browse is
                // reached through its embedded settings control.
                form.FtpServer = "127.0.0.1";
                form.FtpPort = ftp.port.ToString();
                form.FtpUser = CommonControlsTests.User;
                form.FtpUserPwd = CommonControlsTests.Password;
                form.UsePassiveIsChecked = true;
                form.XMLFtp = true;
                ReleaseApiTests.WhenShown<frmFtpServerBrowser>(settings.BtnBrowse.PerformClick, browser =>
                {
                    TreeView tree = (TreeView)browser.Controls.Find("trvFtp", true)[0];
                    listed = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray();
                    tree.Nodes[0].Expand();
                    // The selected archive node is saved as RootFolder "/archive/", in the leading
                    // and trailing slash form.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "archive");
                    ((Button)browser.Controls.Find("btnValidate", true)[0]).PerformClick();
                });
                // Saving shows a modal message whose title is kept; the predicate skips the
                // settings form itself.
                ReleaseApiTests.WhenShown<Form>(form.BtnValider.PerformClick, message =>
                {
                    saved = message.Text;
                    message.Close();
                }, f => f != form && f.Modal); // not the tray balloon an earlier upload may have left
                // Document naming turned on and named (as its dialog does), folder naming off:
                // closing asks to save it, and the box closed keeps the window open.
                string named = form.UctDocFolderNaming.DocNaming;
                // The current naming value is kept so it can be restored after the unsaved change
                // is tested.
                form.UctDocFolderNaming.HasDocNaming = true;
                form.UctDocFolderNaming.DocNaming = "Client";
                ReleaseApiTests.WhenShown<Form>(form.Close, message =>
                {
                    prompt = message.Text;
                    message.Close();
                }, f => f != form && f.Modal);
                // Closing the confirmation box without agreeing leaves the settings window open.
                Assert.True(form.Visible);
                // Restoring the saved naming state lets the next Close go through with no prompt.
                form.UctDocFolderNaming.HasDocNaming = false;
                form.UctDocFolderNaming.DocNaming = named;
                // Saved: closing asks nothing more.
                form.Close();
            });

            Assert.Equal(new[] { "archive", "scans" }, listed);
            Assert.Equal(I18n._("frmMain.msg.Information"), saved);
            Assert.Equal(I18n._("Confirmation"), prompt);
            // Saving marked the plugin configured and stored exactly one FTP output.
            Assert.True(plugin.IsConfigured);
            FTPOutput output = (FTPOutput)Assert.Single(plugin.Outputs);
            Assert.Equal("/archive/", output.RootFolder);
            Assert.Equal(ftp.port.ToString(), output.FtpPort);
            Assert.Equal("True", output.XMLFtp);
            Assert.Equal("PDF", output.DocFormat);
            // The password typed in clear is stored encrypted and decrypts back to it.
            Assert.Equal(CommonControlsTests.Password, output.FtpUserPwd.DecryptString());
        }
    }
}
