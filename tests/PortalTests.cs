/*
 * Runs the portal output plugin and its settings code end to end against a portal server process,
 * which each test starts on a free loopback port with a data folder of its own. The constructor
 * loads preferences and translations, keeps the settings file's bytes and makes a temporary
 * folder. Dispose stops every server, restores or deletes the settings file, clears the cached
 * portal settings and removes the folder. A typical test starts a server and connects to it. It
 * then creates a document type with metadata through the manager calls and saves and reloads a
 * workflow mapping. Finally it runs the plugin over a queue and checks the server's portal.json
 * and request log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using DRADEZA;
using DRADEZA.CoreDMS;
using Newtonsoft.Json.Linq;
using OBSPluginOutputOBPortal;
using OpenBeeApi;
using OpenBeeApi.Common.Request;
using OpenBeeApi.WSRestV2Request.DocumentTypes;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using OPI;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 008 portal output and the portal parts of 029, against the portal replacement server
    /// (stubs/PortalServer) that each test starts on a free 127.0.0.1 port over a folder of its
    /// own. The plugin is constructed directly (the licence stand-in refuses every key).
    /// </summary>
    [Collection("workspace")]
    public class PortalTests : IDisposable
    {
        /// <summary>
        /// Passed to the server as its "user:password" argument and used by every connection below,
        /// so the server accepts this pair; the wrong-password test relies on "wrong" differing
        /// from it.
        /// </summary>
        private const string User = "scan";
        private const string Password = "secret";
        /// <summary>
        /// Every server StartServer made, so Dispose can stop those a test leaves running; its
        /// Count also numbers their data folders.
        /// </summary>
        private readonly List<PortalServerProcess> servers = new List<PortalServerProcess>();
        private readonly string folder;
        /// <summary>
        /// The settings file the application itself uses; savedSettings holds its bytes, or null
        /// when it did not exist, so Dispose can put it back as it was.
        /// </summary>
        private readonly string settingsFile = OBSConst.DMSV4_SETTING_FILE;
        private readonly byte[] savedSettings;

        public PortalTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            PreferencesManager.SetAttributeValue("SynchronisedAllTime", "false");
            PreferencesManager.SetAttributeValue("listecentraliser", "false");
            savedSettings = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
            // Eight hex characters of a new GUID give each test instance its own folder, so
            // documents, Cancel copies and server data of one test never meet another's.
            folder = Path.Combine(Path.GetTempPath(), "obsportal" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            foreach (PortalServerProcess server in servers)
                server.Dispose();
            // With no settings file before the test, the one Connect wrote is deleted instead of
            // restored.
            if (savedSettings != null)
                File.WriteAllBytes(settingsFile, savedSettings);
            else if (File.Exists(settingsFile))
                File.Delete(settingsFile);
            // The static cached settings would otherwise carry the port and key of a server
            // already stopped into the next test.
            OBPortalManager.oOBPSetting = null;
            // Recursive, so the server data folders inside go too; the servers were killed and
            // waited for just above.
            Directory.Delete(folder, true);
        }

        /// <summary>The portal server, run as the README says, reporting the given version.</summary>
        private sealed class PortalServerProcess : IDisposable
        {
            private readonly Process process;
            /// <summary>
            /// Filled by the stdout handler on another thread, so every read and write takes the
            /// lock on this list.
            /// </summary>
            private readonly List<string> output = new List<string>();
            public readonly string Port;
            public readonly string DataFolder;

            public PortalServerProcess(string dataFolder, string version)
            {
                DataFolder = dataFolder;
                // Binding port 0 lets the system choose a free port; the probe stops at once so
                // the server can bind that same number.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
                probe.Stop();
                // Arguments are the server executable with backslashes turned to slashes, the
                // port, the quoted data folder and the credentials as "scan:secret".
                ProcessStartInfo start = new ProcessStartInfo("mono",
                    "\"" + Path.Combine(OBSConst.BIN_FOLDER.Replace('\\', '/'), "PortalServer.exe") + "\" " + Port + " \"" + dataFolder + "\" " + User + ":" + Password)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                // The version the server reports; the plugin picks its upload path from it, as the
                // version test checks.
                start.EnvironmentVariables["PORTAL_VERSION"] = version;
                process = Process.Start(start);
                // Null Data marks the end of the stream and is skipped; the handler is attached
                // before BeginOutputReadLine so no early line is lost.
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
                process.BeginOutputReadLine();
                // Polls every 50 ms for a "listening" line; the test fails if 15 seconds pass or
                // the process exits first.
                DateTime deadline = DateTime.Now.AddSeconds(15);
                while (!Lines().Any(l => l.Contains("listening")))
                {
                    Assert.True(DateTime.Now < deadline && !process.HasExited, "the portal server did not start");
                    Thread.Sleep(50);
                }
            }

            /// <summary>The lines the server printed: one per request ("POST /api/v3/documents -> 201").</summary>
            public List<string> Lines()
            {
                // Returns a copy taken under the lock, so callers can enumerate it while the
                // handler keeps adding lines.
                lock (output) return output.ToList();
            }

            /// <summary>What the portal keeps (portal.json).</summary>
            public JObject State()
            {
                // Read fresh on each call, so a state taken before a plugin run does not show what
                // the run changed.
                return JObject.Parse(File.ReadAllText(Path.Combine(DataFolder, "portal.json")));
            }

            private bool stopped;

            public void Dispose()
            {
                // Makes Dispose idempotent: the failed-upload test disposes its server early and
                // the class's Dispose reaches it again through the list.
                if (stopped)
                    return;
                stopped = true;
                // Kills only a live process, then waits up to 5 seconds for it to end before
                // releasing the handle.
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit(5000);
                process.Dispose();
            }
        }

        /// <summary>
        /// The data folder is numbered from the count before adding, so the third server of the
        /// version loop gets "portal2".
        /// </summary>
        private PortalServerProcess StartServer(string version = "6.10.5")
        {
            PortalServerProcess server = new PortalServerProcess(Path.Combine(folder, "portal" + servers.Count), version);
            servers.Add(server);
            return server;
        }

        /// <summary>What the settings form's Valider does once the fields are filled in.</summary>
        private static void Connect(PortalServerProcess server)
        {
            // Obtains the API key for these credentials and port; the false argument is passed to
            // SaveOBPSetting as well.
            string apiKey = DmsHelper.ValidateApiKey("127.0.0.1", User, Password, false, server.Port);
            Assert.True(OBPortalManager.SaveOBPSetting("127.0.0.1", User, Password, apiKey, false, server.Port, false));
            // As the plugin's constructor does; the mapping screen runs inside it.
            OBPortalManager.oOBPSetting = OBPortalManager.LoadOBPSettings();
        }

        /// <summary>
        /// Opens the settings form, fills it in as the user does and clicks Valider; a message box
        /// it raises is read and closed, and then the form too. Returns the message boxes' texts.
        /// </summary>
        private static List<string> ValidateSettingsForm(string address, string user, string password, string port)
        {
            // A Windows Forms timer ticks on the UI thread inside the modal loop of ShowDialog, so
            // each tick can look at the form and its message boxes.
            List<string> messages = new List<string>();
            bool filled = false;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            using (frmSyviRioPortalSetting form = new frmSyviRioPortalSetting())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A box that is closing may still be visible on the next tick; this set keeps it
                // from being read and clicked twice.
                HashSet<Form> answered = new HashSet<Form>();
                timer.Tick += (s, e) =>
                {
                    // Message boxes are found among open forms by their type name and visibility.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        if (answered.Add(box))
                        {
                            // The text and buttons are private fields of the box, read by
                            // reflection; the first non-null button is clicked to close it.
                            System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                            messages.Add((string)box.GetType().GetField("msgbox_text", field).GetValue(box));
                            ((Button[])box.GetType().GetField("buttons", field).GetValue(box)).First(b => b != null).PerformClick();
                        }
                    }
                    else if (messages.Count > 0)
                    {
                        // The form stays open after an error, as for the user: close it.
                        form.Close();
                    }
                    else if (!filled && form.Visible)
                    {
                        // Set before the click is posted, so later ticks never fill the fields
                        // again.
                        filled = true;
                        form.Controls.Find("txtDBIp", true)[0].Text = address;
                        form.Controls.Find("txtDBUser", true)[0].Text = user;
                        form.Controls.Find("txtDBPwd", true)[0].Text = password;
                        form.Controls.Find("txtport", true)[0].Text = port;
                        // Posted: the message box the click may open has to meet the next ticks.
                        Button valider = (Button)form.Controls.Find("cmdValider", true)[0];
                        form.BeginInvoke(new Action(valider.PerformClick));
                    }
                    else if (DateTime.Now > deadline)
                    {
                        // Closes the form when 20 seconds pass with no message box and no message
                        // read.
                        form.Close();
                    }
                };
                timer.Start();
                // Blocks until a branch above or the form itself closes it; the timer does all the
                // work meanwhile.
                form.ShowDialog();
            }
            // False only when the form never became visible before it closed.
            Assert.True(filled, "the settings form was not shown");
            return messages;
        }

        /// <summary>A portal document type with metadata, made by the calls the mapping screen makes.</summary>
        private static DocumentTypeObject AddDocumentType(string name, params OBSIndexModel[] indexes)
        {
            DmsManager dmsManager = new DmsManager();
            // The grammar names a document "<Client>" and files it under a folder named after the
            // Client value, as the upload test checks.
            DocumentTypeObject type = (DocumentTypeObject)dmsManager.AddDocumentType(name, new Grammar { name = "<Client>", tree = "idFolder<1>/<Client>" }, "1");
            foreach (OBSIndexModel index in indexes)
                Assert.IsType<string>(dmsManager.AddDocumentTypeMetadata(index, type.id, null));
            // The type is read back by id so the returned object carries the metadata added after
            // its creation, with their ids.
            return ((List<DocumentType>)dmsManager.GetDocumentTypes()).Single(t => t.type.id == type.id).type;
        }

        /// <summary>
        /// The mapping as the mapping screen saves it: each index of the workflow with the portal
        /// metadata of the same name (type as the portal gives it), saved in a .wf and loaded back
        /// as the host does before it runs the plugin.
        /// </summary>
        private static List<Output> MapAndSaveWorkflow(string workflowName, DocumentTypeObject type, params Index[] indexes)
        {
            // The portal type id is parsed to an int, so a non-numeric id throws here.
            PortalOutput output = new PortalOutput { DocFormat = "PDF", IdDocumentType = int.Parse(type.id), Indexes = new List<Index>() };
            foreach (Index index in indexes)
            {
                Index mapped = new Index { Name = index.Name, Type = index.Type, IsMandatory = index.IsMandatory, PluginProducer = index.PluginProducer };
                // Matched by name only; an index with no portal metadata of that name is added
                // with no DMSIndex.
                Metadata metadata = type.metadatas.Select(m => m.metadata).FirstOrDefault(m => m.name == index.Name);
                if (metadata != null)
                    mapped.DMSIndex = new DMSIndex((DMSType)Enum.Parse(typeof(DMSType), metadata.type, true), metadata.mandatory, metadata.id, metadata.name);
                output.Indexes.Add(mapped);
            }
            Workflow workflow = new Workflow { Name = workflowName };
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin { Name = OBSConst.OBSPluginOutputOBPortal, Outputs = new List<Output> { output } });
            string file = OBSConst.WORKFLOWS_FOLDER + workflowName + ".wf";
            Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, file));
            try
            {
                // Loaded back through LoadWorkflows so the outputs are what the host reads from
                // the file; finally deletes the .wf even when Single throws.
                return WorkflowAPI.LoadWorkflows().Single(w => w.Name == workflowName).WorkflowConfiguration.WorkflowPlugins[0].Outputs;
            }
            finally
            {
                File.Delete(file);
            }
        }

        private Document NewDocument(string name, params Index[] indexes)
        {
            string file = Path.Combine(folder, name);
            // Content starts with "%PDF-1.4 " followed by the name, so each document's bytes and
            // checksum differ.
            File.WriteAllText(file, "%PDF-1.4 " + name);
            // The workflow name matches the queue name "Factures" used in RunPlugin.
            Document document = new Document(new FileInfo(file)) { WorkflowName = "Factures" };
            document.Indexes.AddRange(indexes);
            return document;
        }

        /// <summary>The plugin as the host runs it: its outputs from the workflow, then start.</summary>
        private static void RunPlugin(List<Output> outputs, params Document[] documents)
        {
            OBSPluginOutputOBPortal.OBSPluginOutputOBPortal plugin = new OBSPluginOutputOBPortal.OBSPluginOutputOBPortal();
            plugin.Outputs = outputs;
            DocumentQueue queue = new DocumentQueue("Factures");
            foreach (Document document in documents)
                queue.Queue.Enqueue(document);
            // A new plugin per run, with its outputs set before start, which takes the queue by
            // ref.
            plugin.start(ref queue);
        }

        private static Index DateIndex(string name, string value, string format)
        {
            // The format travels in the index's dictionary under INDEX_FORMAT, e.g. "D(FR:
            // jj/mm/aaaa)" for "15/03/2024".
            return new Index(name, value, "date", new XmlSerializableDictionary<string, string> { { "INDEX_FORMAT", format } });
        }

        private static string Sha256(string file)
        {
            // Lowercase hex of the file's SHA-256, the form compared with the portal's Checksum
            // field.
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(File.ReadAllBytes(file)).Select(b => b.ToString("x2")));
        }

        [Fact]
        public void SettingsFormConnectsCreatesTheApiKeyOnceAndSavesTheSettings()
        {
            PortalServerProcess server = StartServer();
            // The credentials are checked directly before the form tries them.
            Assert.True(OBPortalManager.TestOpenBeeDMSConnexion("127.0.0.1", User, Password, server.Port, false));

            Assert.Empty(ValidateSettingsForm("http://127.0.0.1", User, Password, server.Port));
            Assert.Empty(ValidateSettingsForm("127.0.0.1", User, Password, server.Port));

            // One key described "Scan Xe", made by the first validation and reused by the second.
            JToken key = server.State()["ApiKeys"].Single();
            Assert.Equal("Scan Xe", (string)key["Description"]);
            SyviRioPortalSetting settings = OBPortalManager.LoadOBPSettings();
            Assert.Equal("127.0.0.1", settings.DbAdress);
            Assert.Equal(User, settings.DbUser);
            Assert.Equal(int.Parse(server.Port), settings.Port);
            // Once the key exists the password is saved empty.
            Assert.Equal(string.Empty, settings.DbPwd);
            Assert.Equal((string)key["Key"], settings.DbApiKey);
            // The key's text does not appear as is in the settings file.
            Assert.DoesNotContain((string)key["Key"], File.ReadAllText(settingsFile));
        }

        [Fact]
        public void WrongPasswordFailsTheConnectionAndTheFormSaysSo()
        {
            PortalServerProcess server = StartServer();
            // Rejected by the server, so the connection test returns false.
            Assert.False(OBPortalManager.TestOpenBeeDMSConnexion("127.0.0.1", User, "wrong", server.Port, false));

            List<string> messages = ValidateSettingsForm("127.0.0.1", User, "wrong", server.Port);
            // Exactly one message box, with the translated connection error text.
            Assert.Equal(new[] { I18n._("frmServers.msg.ErrorConnexionDMS") }, messages);
            // The failed validation made no API key.
            Assert.Empty(server.State()["ApiKeys"]);
        }

        [Fact]
        public void WorkflowDocumentLandsInThePortalUnderItsTypeWithItsMetadata()
        {
            PortalServerProcess server = StartServer();
            Connect(server);
            DocumentTypeObject type = AddDocumentType("Factures",
                new OBSIndexModel("Client", "text", true, "", null),
                new OBSIndexModel("DateFacture", "date", false, "", null));
            List<Output> outputs = MapAndSaveWorkflow("PortalRun", type, new Index("Client", "", "text"), new Index("DateFacture", "", "date"));

            // The second "Client" index has type "SYS"; the expected metadata holds only the two
            // mapped ids, so it adds no entry.
            Document document = NewDocument("FAC-001.pdf",
                new Index("Client", "Dupont", "text"),
                DateIndex("DateFacture", "15/03/2024", "D(FR: jj/mm/aaaa)"),
                new Index("Client", "Dupont", "SYS"));
            RunPlugin(outputs, document);

            JObject state = server.State();
            JToken landed = state["Documents"].Single();
            Assert.Equal(type.id, (string)landed["Type"]);
            string idClient = type.metadatas.Single(m => m.metadata.name == "Client").metadata.id;
            string idDate = type.metadatas.Single(m => m.metadata.name == "DateFacture").metadata.id;
            // "15/03/2024" in format jj/mm/aaaa reaches the portal as "2024-03-15"; the message
            // shows the received metadata on failure.
            Assert.True(JToken.DeepEquals(new JObject { [idClient] = "Dupont", [idDate] = "2024-03-15" }, landed["Metadatas"]), landed["Metadatas"].ToString());
            // Named and filed by the type's grammar ("<Client>", "idFolder<1>/<Client>").
            Assert.Equal("Dupont", (string)landed["Name"]);
            // The folder the document was filed in carries the Client value.
            Assert.Equal("Dupont", (string)state["Folders"].Single(f => (string)f["Id"] == (string)landed["IdFolder"])["Name"]);
            Assert.Equal(Sha256(document.File.FullName), (string)landed["Checksum"]);
            Assert.Equal(File.ReadAllBytes(document.File.FullName), File.ReadAllBytes(Path.Combine(server.DataFolder, (string)landed["File"])));
            // No Cancel folder next to the document, so the run reported no failure.
            Assert.False(Directory.Exists(Path.Combine(folder, "Cancel")));
        }

        [Fact]
        public void ListsOfTheListsDatabaseReachThePortalWithTheirSublists()
        {
            PortalServerProcess server = StartServer();
            Connect(server);
            // The suffix keeps these lists apart from others in the shared lists database.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            LISTDB.AddList("Pays" + suffix);
            // The highest list id is read right after AddList to get the id of the new list; items
            // are handled the same way.
            int idPays = LISTDB.MaxId("LIST");
            LISTDB.AddItem("France");
            int idFrance = LISTDB.MaxId("ITEM");
            LISTDB.AddListItem(idFrance, idPays);
            LISTDB.AddItem("Belgique");
            LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idPays);
            // Villes is a sublist hanging from the item France.
            LISTDB.AddList("Villes" + suffix, idFrance);
            int idVilles = LISTDB.MaxId("LIST");
            LISTDB.AddItem("Lyon");
            LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idVilles);
            try
            {
                OBPortalManager.AddListsToDMS(LISTDB.GetListsManuelAndSemiAuto(), LISTDB.GetSubLists());

                JArray lists = (JArray)server.State()["Lists"];
                JToken pays = lists.Single(l => (string)l["Name"] == "Pays" + suffix);
                Assert.Equal(new[] { "Belgique", "France" }, pays["Values"].Select(v => (string)v["Name"]).OrderBy(n => n));
                // The portal value France points by IdSublist to the list created for Villes.
                string idSublist = (string)pays["Values"].Single(v => (string)v["Name"] == "France")["IdSublist"];
                JToken villes = lists.Single(l => (string)l["Id"] == idSublist);
                Assert.Equal("Villes" + suffix, (string)villes["Name"]);
                Assert.Equal(new[] { "Lyon" }, villes["Values"].Select(v => (string)v["Name"]));
            }
            finally
            {
                // Items are removed before their list, the sublist before its parent, even when an
                // assertion failed.
                foreach (int idList in new[] { idVilles, idPays })
                {
                    LISTDB.DeleteItemsOfList(idList);
                    LISTDB.DeleteList(idList);
                }
            }
        }

        [Fact]
        public void BelowVersion661TheUploadIsV2AndANewListValueIsAddedToThePortalList()
        {
            // One server per version: 6.5.0, 6.10.5 and 7.0, each connected in turn, which
            // overwrites the saved settings.
            foreach (string version in new[] { "6.5.0", "6.10.5", "7.0" })
            {
                PortalServerProcess server = StartServer(version);
                Connect(server);
                // The portal list holds only "Dupont" at first.
                string idList = (string)DmsHelper.AddList("Clients", new List<OpenBeeApi.Common.Serialisation.ListValue> { new OpenBeeApi.Common.Serialisation.ListValue { name = "Dupont" } });
                DocumentTypeObject type = AddDocumentType("Factures");
                // The portal's own list field (SIMPLE_LIST), as the portal's administration makes it.
                WSRestV2Facade.AddMetadata(new ObRequestCreateMetadata(new ObWsRequest(User, Password, "127.0.0.1", server.Port, false, null, 10000, null, false),
                    type.id, "Client", DMSType.SIMPLE_LIST.ToString(), idList, string.Empty, "False", "False"));
                // Single holds because each server starts with empty state.
                type = ((List<DocumentType>)new DmsManager().GetDocumentTypes()).Single().type;
                List<Output> outputs = MapAndSaveWorkflow("PortalList", type, new Index("Client", "", "list"));

                // "Martin" is not in the portal list.
                RunPlugin(outputs, NewDocument("FAC-" + version + ".pdf", new Index("Client", "Martin", "list")));

                JObject state = server.State();
                Assert.Equal("Martin", (string)state["Documents"].Single()["Metadatas"].Single().First);
                string[] values = state["Lists"].Single()["Values"].Select(v => (string)v["Name"]).ToArray();
                // Only 6.5.0 goes by V2: its list gains "Martin" and the upload hits /api/v2;
                // 6.10.5 and 7.0 leave the list as is and use /api/v3.
                bool v2 = version == "6.5.0";
                Assert.Equal(v2 ? new[] { "Dupont", "Martin" } : new[] { "Dupont" }, values);
                Assert.Contains(server.Lines(), l => l.Contains("POST /api/" + (v2 ? "v2" : "v3") + "/documents -> 201"));
            }
        }

        [Fact]
        public void DatesAndDecimalsAreSentAsTheCodeFormatsThem()
        {
            PortalServerProcess server = StartServer();
            Connect(server);
            // Typed by 029's DmsHelper: DATE and DECIMAL, the names the run compares with.
            DocumentTypeObject created = (DocumentTypeObject)DmsHelper.AddDocumentType("Factures", new Grammar { name = "<Client>", tree = "" }, "1");
            foreach (Index field in new[] { new Index("Date", "", "date"), new Index("DateSql", "", "date"), new Index("Montant", "", "decimal"), new Index("MontantSql", "", "decimal") })
                Assert.IsType<string>(DmsHelper.AddDocumentTypeMetadata(field, created.id, null));
            DocumentTypeObject type = ((List<DocumentType>)new DmsManager().GetDocumentTypes()).Single().type;
            // The two Sql indexes are of workflow type "IndexFromSql" while their portal metadata
            // stay date and decimal.
            List<Output> outputs = MapAndSaveWorkflow("PortalFormats", type,
                new Index("Date", "", "date"), new Index("DateSql", "", "IndexFromSql"), new Index("Montant", "", "decimal"), new Index("MontantSql", "", "IndexFromSql"));

            // "05/03/24" in jj/mm/aa and "2024-03-05 00:00:00" both become "2024-03-05"; "1
            // 234.50" becomes "1234.50" and the SQL "1 234.5" becomes "1234,5".
            RunPlugin(outputs, NewDocument("FAC-002.pdf",
                DateIndex("Date", "05/03/24", "D(FR: jj/mm/aa)"),
                new Index("DateSql", "2024-03-05 00:00:00", "IndexFromSql"),
                new Index("Montant", "1 234.50", "decimal", "FileName2Index"),
                new Index("MontantSql", "1 234.5", "IndexFromSql")));

            JToken metadatas = server.State()["Documents"].Single()["Metadatas"];
            // Looks up the metadata id by name, then the value sent under that id.
            Func<string, string> sent = name => (string)metadatas[type.metadatas.Single(m => m.metadata.name == name).metadata.id];
            Assert.Equal("2024-03-05", sent("Date"));
            Assert.Equal("2024-03-05", sent("DateSql"));
            // Other decimals lose their spaces; SQL decimals are sent with a comma.
            Assert.Equal("1234.50", sent("Montant"));
            Assert.Equal("1234,5", sent("MontantSql"));
        }

        [Fact]
        public void FailedUploadCopiesTheDocumentToCancelWithTheError()
        {
            PortalServerProcess server = StartServer();
            Connect(server);
            DocumentTypeObject type = AddDocumentType("Factures", new OBSIndexModel("Client", "text", true, "", null));
            List<Output> outputs = MapAndSaveWorkflow("PortalFail", type, new Index("Client", "", "text"));
            // A private message queue with a random name, so messages from other runs are not
            // peeked.
            string queue = @".\private$\obsportal" + Guid.NewGuid().ToString("N").Substring(0, 6);
            PreferencesManager.SetAttributeValue("OBS_QUEUE", queue);
            // The server is stopped before the run, so the upload fails.
            server.Dispose();

            Document document = NewDocument("FAC-003.pdf", new Index("Client", "Dupont", "text"));
            RunPlugin(outputs, document);

            Assert.False(string.IsNullOrEmpty(document.MSQErrorMsg));
            // The copy lands in a Cancel folder next to the document.
            Assert.True(File.Exists(Path.Combine(folder, "Cancel", "FAC-003.pdf")));
            // Queued for the retry, with the cause.
            System.Messaging.MessageQueue messageQueue = new System.Messaging.MessageQueue(queue);
            messageQueue.Formatter = new System.Messaging.XmlMessageFormatter(new[] { typeof(string) });
            // Waits up to 5 seconds for a message and reads its body as XML into an MSQDocument.
            MSQDocument sent = ObjectXMLSerializer<MSQDocument>.XmlToObject(messageQueue.Peek(TimeSpan.FromSeconds(5)).Body.ToString());
            Assert.Equal(OBSConst.OBSPluginOutputOBPortal, sent.SourceOwner);
            Assert.Equal(document.MSQErrorMsg, sent.ErrorMsg);

            // Unmapped (no output for the document's model): the code's own error key.
            Document unmapped = NewDocument("FAC-004.pdf", new Index("Client", "Dupont", "text"));
            // No output matches model-7, so the plugin fails with this before any upload.
            unmapped.IdLadModel = "model-7";
            RunPlugin(outputs, unmapped);
            Assert.Equal("GESCOMCommon.Portal.PortalRest.DocumentTypeNotMapped", unmapped.MSQErrorMsg);
            Assert.True(File.Exists(Path.Combine(folder, "Cancel", "FAC-004.pdf")));
        }

        [Fact]
        public void IndexTypesMapToPortalTypesAndVersionsCompareByNumber()
        {
            DmsManager dmsManager = new DmsManager();
            // The manager's mapping: null gives Other, and both "IndexFromSql" and an unknown name
            // give Text.
            Assert.Equal(DMSType.Other, dmsManager.SwitchTypeIndexToDmsType(null));
            Assert.Equal(DMSType.Text, dmsManager.SwitchTypeIndexToDmsType("IndexFromSql"));
            Assert.Equal(DMSType.Number, dmsManager.SwitchTypeIndexToDmsType("numeric"));
            Assert.Equal(DMSType.Date, dmsManager.SwitchTypeIndexToDmsType("date"));
            Assert.Equal(DMSType.Money, dmsManager.SwitchTypeIndexToDmsType("montant"));
            Assert.Equal(DMSType.Text, dmsManager.SwitchTypeIndexToDmsType("unknown"));

            // The helper's mapping uses the other set of names: an empty name gives None,
            // "barcode" VARCHAR, "montant" DECIMAL.
            Assert.Equal(DMSType.None, DmsHelper.SwitchTypeIndexToDmsType(""));
            Assert.Equal(DMSType.VARCHAR, DmsHelper.SwitchTypeIndexToDmsType("barcode"));
            Assert.Equal(DMSType.INT, DmsHelper.SwitchTypeIndexToDmsType("number"));
            Assert.Equal(DMSType.DATE, DmsHelper.SwitchTypeIndexToDmsType("Date"));
            Assert.Equal(DMSType.DECIMAL, DmsHelper.SwitchTypeIndexToDmsType("montant"));

            // 6.9.9 is below 6.10.4 (by number, not by text): lists go by V2 there.
            Assert.Equal(DmsHelper.VersionComparator.Inferieur, DmsHelper.CompareVersions("6.9.9", OBSConst.dmsSince6104));
            Assert.Equal(DmsHelper.VersionComparator.Egal, DmsHelper.CompareVersions("6.10.4", OBSConst.dmsSince6104));
            Assert.Equal(DmsHelper.VersionComparator.Superieur, DmsHelper.CompareVersions("6.10.5", OBSConst.dmsSince6104));
        }
    }
}
