using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DRADEZA;
using OPI;
using Xunit;
using OpenApiInput = OBSPluginInputOpenAPI.OBSPluginInputOpenAPI;

namespace OBS.Tests
{
    /// <summary>
    /// The printer's world: a list "Pays" (France has the sub-list "Villes"), the printer
    /// 127.0.0.1, an OpenAPI workflow taking scans from it (text, decimal, mandatory list and date
    /// indexes), and the panel service started as the README starts it: under mono-service, on the
    /// port of the preferences. Removed again after the tests.
    /// </summary>
    public sealed class PrinterFixture : IDisposable
    {
        /// <summary>
        /// Names the .wf file on disk and is the name the tests look for in the ticket list and
        /// write into scan control files.
        /// </summary>
        public const string WorkflowName = "PrinterTests";
        /// <summary>
        /// Names the printer's .setting file and is written under MFP0 in the plugin config, which
        /// is what ties the workflow to this printer.
        /// </summary>
        public const string PrinterAlias = "PrinterTestsMfp";
        /// <summary>
        /// Field initializers run before the constructor body, so the port is already chosen when
        /// it is written to OPEN_API_PORT below.
        /// </summary>
        public readonly int ServicePort = FreePort();
        /// <summary>
        /// Database ids read back after each insert; the tests use them to build control IDs and
        /// expected values.
        /// </summary>
        public readonly int PaysList, VillesList, FranceItem;
        private readonly Process _service;
        /// <summary>
        /// A unique path for each run, passed to mono-service with -l and deleted in Dispose.
        /// </summary>
        private readonly string _lockFile = Path.Combine(Path.GetTempPath(), "obsopenapi-tests-" + Guid.NewGuid().ToString("N") + ".lock");

        public PrinterFixture()
        {
            // Preferences must be loaded before the SetAttributeValue calls below change them.
            OBSPreferences.init();
            PreferencesManager.SetAttributeValue("listecentraliser", "false");
            // List indexes as drop-down lists of the lists DB (no typing, no search box).
            PreferencesManager.SetAttributeValue("IsNotListEditable", "false");
            PreferencesManager.SetAttributeValue(OBSConst.PREF_FIND_ITEMLIST_ON_MFP, "false");
            // This is set before the service process starts, and the wait loop below probes the
            // same port.
            PreferencesManager.SetAttributeValue("OPEN_API_PORT", ServicePort.ToString());

            // Six hex characters make the list names distinct on every run, because Dispose does
            // not remove these lists from the DB.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            LISTDB.AddList("Pays" + suffix);
            // MaxId returns the highest id in the table, so this relies on the row just added
            // being the newest one.
            PaysList = LISTDB.MaxId("LIST");
            FranceItem = AddItem(PaysList, "France");
            AddItem(PaysList, "Espagne");
            // The second argument attaches Villes under the France item, so choosing France brings
            // in the Villes control (see ChoosingAListItemAddsItsSubListToTheScreen).
            LISTDB.AddList("Villes" + suffix, FranceItem);
            VillesList = LISTDB.MaxId("LIST");
            AddItem(VillesList, "Paris");
            AddItem(VillesList, "Lyon");

            Directory.CreateDirectory(OBSConst.MFP_FOLDER);
            ObjectXMLSerializer<Mfp>.Save(new Mfp(PrinterAlias, "127.0.0.1", "", Utility.EncryptString("12345678"), "None", Utility.EncryptString("None")),
                                          OBSConst.MFP_FOLDER + PrinterAlias + ".setting");

            Workflow workflow = new Workflow { Name = WorkflowName };
            // PDF, 300x300 and GRAY are reported back on the job ticket as PDF, Resolution300x300
            // and GrayScale (asserted in the first panel test).
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin
            {
                Name = "OBSPluginInputOpenAPI",
                Config = new XmlSerializableDictionary<string, string>
                {
                    { "format", "PDF" }, { "isPDFcompact", "false" }, { "resolution", "300x300" }, { "color", "GRAY" },
                    { "path", "" }, { "MFP0", PrinterAlias }, { "NumberOfCheckedMFP", "1" },
                },
            });
            // Index order matters: the index screen lists Client, Montant, Pays and Reçu le in
            // this order, after the hidden workflow name control.
            workflow.WorkflowConfiguration.ListIndex.Add(NewIndex("Client", "text", false));
            workflow.WorkflowConfiguration.ListIndex.Add(NewIndex("Montant", "decimal", false));
            // Pays is the only mandatory index. LIST_NAME holds the list's numeric id, not its
            // name, and the "-" separator is why a scanned path reads "France-Paris".
            Index pays = NewIndex("Pays", "list", true);
            pays.Properties = new XmlSerializableDictionary<string, string>
            {
                { "LIST_NAME", PaysList.ToString() }, { "INCLUDE_ALL_ITEM", "true" }, { "FIXED_DEPTH", "false" },
                { "INCLUDE_ALL_PATH_INDEX", "true" }, { "INDEX_SEPARATOR", "-" },
            };
            workflow.WorkflowConfiguration.ListIndex.Add(pays);
            Index date = NewIndex("Reçu le", "date", false);
            // With this format, the control file value "2026,03,07,,,," surfaces as the index
            // value 07/03/2026.
            date.Properties = new XmlSerializableDictionary<string, string> { { "INDEX_FORMAT", "DATE (DD/MM/YYYY)" } };
            workflow.WorkflowConfiguration.ListIndex.Add(date);
            Directory.CreateDirectory(OBSConst.WORKFLOWS_FOLDER);
            // An assertion failing here aborts the fixture, so every test in the class fails.
            Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, OBSConst.WORKFLOWS_FOLDER + WorkflowName + ".wf"));

            // mono-service OBSOpenApiService.exe, in the foreground (the script's --debug).
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "mono-service.exe") + "\" -l:" + _lockFile + " OBSOpenApiService.exe")
            {
                // mono-service.exe is taken from the folder of the running core library, while the
                // working directory lets the bare name OBSOpenApiService.exe resolve.
                WorkingDirectory = OBSConst.BIN_FOLDER,
                UseShellExecute = false,
            };
            // MONO_IOMAP=all makes Mono treat file paths case-insensitively and accept
            // backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Starting the process does not mean it is listening yet, hence the polling loop that
            // follows.
            _service = Process.Start(start);
            // Polls every 200 ms for up to 30 s, which is about 150 connection attempts.
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try
                {
                    using (TcpClient probe = new TcpClient())
                    {
                        // A successful connect means the port is listening; the break leaves the
                        // loop and the using block closes the probe.
                        probe.Connect(IPAddress.Loopback, ServicePort);
                        break;
                    }
                }
                catch (SocketException)
                {
                    // If the process has already exited, the test fails at once instead of waiting
                    // out the deadline.
                    Assert.False(_service.HasExited, "the service stopped");
                    Assert.True(DateTime.Now < deadline, "the service did not listen within 30 s");
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            // Kill is only attempted while the process runs, and the wait for exit is capped at 10
            // s.
            if (!_service.HasExited)
            {
                _service.Kill();
                _service.WaitForExit(10000);
            }
            // File.Delete does not throw for a missing file, so cleanup still works if a file was
            // never written.
            File.Delete(_lockFile);
            File.Delete(OBSConst.WORKFLOWS_FOLDER + WorkflowName + ".wf");
            File.Delete(OBSConst.MFP_FOLDER + PrinterAlias + ".setting");
        }

        private static Index NewIndex(string name, string type, bool mandatory)
        {
            // Each index gets an empty Properties dictionary; Pays and the date index replace it
            // with their own.
            return new Index(name, "", type, "Index Manager Pro") { IsMandatory = mandatory, Properties = new XmlSerializableDictionary<string, string>() };
        }

        /// <summary>
        /// Creates the item, reads its id as the newest ITEM row, then links it to the list;
        /// returns the item's id.
        /// </summary>
        private static int AddItem(int list, string name)
        {
            LISTDB.AddItem(name);
            int item = LISTDB.MaxId("ITEM");
            LISTDB.AddListItem(item, list);
            return item;
        }

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port. Stopping the listener releases the port so the
            // caller can bind it, but it is only known to be free at this moment.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// 002 OBSOpenApiService (the panel service under mono-service) and 001
    /// OBSPluginInputOpenAPI (printer settings, scans from the WebDAV folder). Requests sent from
    /// this machine play the printer: from 127.0.0.1, which the test printer's settings name.
    /// </summary>
    [Collection("workspace")]
    public class PrinterTests : IClassFixture<PrinterFixture>
    {
        private const string WorkflowName = PrinterFixture.WorkflowName;
        private readonly PrinterFixture _printer;

        /// <summary>
        /// xUnit builds a new instance for every test, so preferences and French translations are
        /// reloaded each time; the I18n._ lookups in the asserts need them.
        /// </summary>
        public PrinterTests(PrinterFixture printer)
        {
            _printer = printer;
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
        }

        private static int FreePort()
        {
            return PrinterFixture.FreePort();
        }

        /// <summary>Sends one request as the printer at address "from" does and returns the service's answer.</summary>
        private XElement Play(string xml, string from = "127.0.0.1")
        {
            // Binding the local end to "from" sets the source address the service sees; this is
            // how a test poses as the configured printer or as an unknown address such as
            // 127.0.0.2.
            using (TcpClient client = new TcpClient(new IPEndPoint(IPAddress.Parse(from), 0)))
            {
                client.Connect(IPAddress.Loopback, _printer.ServicePort);
                NetworkStream stream = client.GetStream();
                byte[] body = Encoding.UTF8.GetBytes(xml);
                // Content-Length counts UTF-8 bytes, not characters: "Reçu le" is 7 characters but
                // 8 bytes. Connection: close lets ReadToEnd return once the service closes the
                // stream.
                byte[] head = Encoding.ASCII.GetBytes("POST / HTTP/1.1\r\nHost: 127.0.0.1\r\nContent-Type: text/xml\r\nContent-Length: "
                                                      + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
                string answer = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                // Headers end at the first blank line; the XML body starts 4 characters later,
                // after the CRLF CRLF.
                int split = answer.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                Assert.StartsWith("HTTP/1.1 200", answer);
                return XElement.Parse(answer.Substring(split + 4));
            }
        }

        private static string Values(IDictionary<string, string> values)
        {
            // Produces one InputControlValue per entry, in dictionary order. XElement escapes the
            // values, so text like "&" or "<" stays valid XML.
            return "<InputControlValues>" + string.Concat(values.Select(v => new XElement("InputControlValue",
                       new XElement("ControlID", v.Key), new XElement("Value", v.Value)).ToString())) + "</InputControlValues>";
        }

        private static IEnumerable<XElement> Controls(XElement response)
        {
            return response.Element("InputControls").Elements();
        }

        private static string IdOf(XElement response, string name)
        {
            // Single throws unless exactly one control has that name; the control's ID is what the
            // service expects back in the values.
            return Controls(response).Single(c => (string)c.Element("Name") == name).Element("ID").Value;
        }

        /// <summary>Session begin, the workflow's job ticket pressed, its index screen: the screen's answer.</summary>
        private XElement OpenIndexScreen(string session)
        {
            // These four requests have to come in this order: begin the session, list the tickets,
            // press the workflow's ticket (its ID is the event source), then ask for that ticket's
            // index screen.
            Assert.Equal("true", Play("<SessionBegin><SessionID>" + session + "</SessionID></SessionBegin>").Element("Result").Value);
            XElement tickets = Play("<JobTicketScreenItemsRequest><SessionID>" + session + "</SessionID></JobTicketScreenItemsRequest>");
            string ticket = tickets.Element("JobTicketObjects").Elements("JobTicket").Single(t => t.Element("Name").Value == WorkflowName).Element("ID").Value;
            XElement panel = Play("<PanelScreenRequest><SessionID>" + session + "</SessionID><EventSource><ControlID>" + ticket + "</ControlID></EventSource></PanelScreenRequest>");
            Assert.Equal("true", panel.Element("Result").Value);
            return Play("<CustomSettingScreenItemsRequest><SessionID>" + session + "</SessionID></CustomSettingScreenItemsRequest>");
        }

        /// <summary>The screen's values as the panel sends them back: list unselected, others empty.</summary>
        private static Dictionary<string, string> BlankValues(XElement screen)
        {
            // The conditional binds looser than ??, so list controls get "UNSELECTED" and every
            // other control gets its Text, or "" when it has none. The hidden workflow name
            // control therefore keeps its text.
            return Controls(screen).ToDictionary(c => c.Element("ID").Value,
                                                 c => c.Name.LocalName == "DynamicSelectionControl" ? "UNSELECTED" : (string)c.Element("Text") ?? "");
        }

        [Fact]
        public void PanelSessionGetsTheWorkflowTicketItsIndexScreenAndIsValidated()
        {
            // A fresh session id per test keeps the tests' sessions apart inside the shared
            // service.
            string session = "S" + Guid.NewGuid().ToString("N");
            XElement begin = Play("<SessionBegin><SessionID>" + session + "</SessionID></SessionBegin>");
            Assert.Equal("true", begin.Element("Result").Value);
            // The service must echo back the session id it was given.
            Assert.Equal(session, begin.Element("SessionID").Value);

            XElement initial = Play("<InitialPanelScreenRequest><SessionID>" + session + "</SessionID></InitialPanelScreenRequest>");
            Assert.Equal("JobTicketScreen", initial.Element("PanelScreen").Attribute("type").Value);

            XElement tickets = Play("<JobTicketScreenItemsRequest><SessionID>" + session + "</SessionID></JobTicketScreenItemsRequest>");
            XElement ticket = tickets.Element("JobTicketObjects").Elements("JobTicket").Single(t => t.Element("Name").Value == WorkflowName);
            XElement scan = ticket.Element("ScanSetting");
            Assert.Equal("PDF", scan.Element("FileType").Element("Default").Value);
            Assert.Equal("Resolution300x300", scan.Element("Resolution").Element("Default").Value);
            Assert.Equal("GrayScale", scan.Element("Color").Element("Default").Value);

            XElement transfer = Play("<ImageTransferSettingRequest><SessionID>" + session + "</SessionID></ImageTransferSettingRequest>").Element("ImageTransferSetting");
            // The printer is told to upload to this machine's address, on the OPENAPI_PORT
            // preference, into /webdav/MFP2/. That is the folder the scan test reads.
            Assert.Equal(Utility.IpAddress, transfer.Element("Address").Value);
            Assert.Equal(PreferencesManager.GetValueOfAttribute("OPENAPI_PORT"), transfer.Element("PortNo").Value);
            Assert.Equal("/webdav/MFP2/", transfer.Element("Directory").Value);

            Play("<PanelScreenRequest><SessionID>" + session + "</SessionID><EventSource><ControlID>" + ticket.Element("ID").Value + "</ControlID></EventSource></PanelScreenRequest>");
            XElement screen = Play("<CustomSettingScreenItemsRequest><SessionID>" + session + "</SessionID></CustomSettingScreenItemsRequest>");
            // One control per index (after the hidden workflow name); the list's items come from the lists DB.
            Assert.Equal(new[] { "StringControl:WorkflowName", "StringControl:Client", "StringControl:Montant", "DynamicSelectionControl:Pays", "DateAndTimeControl:Reçu le" },
                         Controls(screen).Select(c => c.Name.LocalName + ":" + (c.Element("EditType").Value == "HIDDEN" ? c.Element("ID") : c.Element("Name")).Value));
            XElement list = Controls(screen).Single(c => (string)c.Element("Name") == "Pays");
            Assert.Equal("MANDATORY", list.Element("EditType").Value);
            // Sorting makes the check independent of the service's order. Only the two top-level
            // items and the "Sélectionner" entry appear; Villes is not on the screen until France
            // is chosen.
            Assert.Equal(new[] { "Espagne", "France", "Sélectionner" }, list.Element("Selections").Elements().Select(s => s.Element("Name").Value).OrderBy(n => n));

            Dictionary<string, string> values = BlankValues(screen);
            values[IdOf(screen, "Client")] = "Dupont";
            // A value with a space as thousands separator is expected to pass validation. The date
            // is left empty, which is accepted because it is not mandatory.
            values[IdOf(screen, "Montant")] = "1 234.50";
            values[IdOf(screen, "Pays")] = _printer.FranceItem.ToString();
            XElement validated = Play("<PanelScreenValidate><SessionID>" + session + "</SessionID>" + Values(values) + "</PanelScreenValidate>");
            Assert.Equal("true", validated.Element("Result").Value);

            Play("<SessionEnd><SessionID>" + session + "</SessionID></SessionEnd>");
            XElement afterEnd = Play("<JobTicketScreenItemsRequest><SessionID>" + session + "</SessionID></JobTicketScreenItemsRequest>");
            // After SessionEnd the same session id gets an empty ticket list rather than an error.
            Assert.Empty(afterEnd.Element("JobTicketObjects").Elements());
        }

        [Fact]
        public void CallerWhoseAddressNoWorkflowListsIsRefused()
        {
            XElement begin = Play("<SessionBegin><SessionID>S" + Guid.NewGuid().ToString("N") + "</SessionID></SessionBegin>", "127.0.0.2");
            Assert.Equal("false", begin.Element("Result").Value);
            Assert.Equal(I18n._("SolleLor.msg.NoWorkflowfound"), begin.Element("ErrorMessage").Value);
        }

        [Fact]
        public void MissingMandatoryListValueAndBadDecimalAreRefused()
        {
            string session = "S" + Guid.NewGuid().ToString("N");
            XElement screen = OpenIndexScreen(session);

            Dictionary<string, string> values = BlankValues(screen);
            // Montant is valid here, so the only reason for the refusal is the mandatory Pays list
            // left UNSELECTED.
            values[IdOf(screen, "Montant")] = "12.5";
            XElement missing = Play("<PanelScreenValidate><SessionID>" + session + "</SessionID>" + Values(values) + "</PanelScreenValidate>");
            Assert.Equal("false", missing.Element("Result").Value);
            Assert.Equal(I18n._("SolleLor.msg.FillMandatoryFields"), missing.Element("ErrorMessage").Value);

            values[IdOf(screen, "Pays")] = _printer.FranceItem.ToString();
            values[IdOf(screen, "Montant")] = "12,5x";
            // With the list now filled, only the decimal is wrong. This request wraps the values
            // in CustomSetting, a second validation message besides PanelScreenValidate.
            XElement badDecimal = Play("<CustomSettingValidate><SessionID>" + session + "</SessionID><CustomSetting>" + Values(values) + "</CustomSetting></CustomSettingValidate>");
            Assert.Equal("false", badDecimal.Element("Result").Value);
            // The error message names the index in quotes and ends with the translated decimal
            // message.
            Assert.Contains("\"Montant\"", badDecimal.Element("ErrorMessage").Value);
            Assert.EndsWith(I18n._("SolleLor.msg.VerifyDecimal"), badDecimal.Element("ErrorMessage").Value);
        }

        [Fact]
        public void ChoosingAListItemAddsItsSubListToTheScreen()
        {
            string session = "S" + Guid.NewGuid().ToString("N");
            XElement screen = OpenIndexScreen(session);
            string paysId = IdOf(screen, "Pays");

            Dictionary<string, string> values = BlankValues(screen);
            values[paysId] = _printer.FranceItem.ToString();
            // InputControlValidate carries the ID of the changed control along with all the
            // values, and the answer is the refreshed screen.
            XElement refreshed = Play("<InputControlValidate><SessionID>" + session + "</SessionID><ControlID>" + paysId + "</ControlID>" + Values(values) + "</InputControlValidate>");

            // The sub-list control's ID is IDLIST followed by the Villes list id.
            XElement villes = Controls(refreshed).Single(c => c.Element("ID").Value == OBSConst.IDLIST + _printer.VillesList);
            Assert.Equal("DynamicSelectionControl", villes.Name.LocalName);
            Assert.Equal(new[] { "Lyon", "Paris", "Sélectionner" }, villes.Element("Selections").Elements().Select(s => s.Element("Name").Value).OrderBy(n => n));
            // The hidden value the printer sends back with the scan: the path chosen so far.
            Assert.Equal("France", Controls(refreshed).Single(c => c.Element("ID").Value == OBSConst.VALUELIST + _printer.PaysList).Element("Text").Value);
        }

        /// <summary>
        /// Runs the action; every message box it opens is answered with its first button (Yes/OK
        /// under Mono) and its text kept.
        /// </summary>
        private static List<string> AnsweringMessageBoxes(Action action)
        {
            // Every 100 ms the timer looks for newly opened message boxes. Its ticks run on the UI
            // thread while a modal box runs its own message loop, which is how a box is answered
            // while the action is blocked on it.
            List<string> texts = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The list is copied first, because closing a form changes Application.OpenForms
                // while it is being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || handled.Contains(form) || form.GetType().Name != "MessageBoxForm")
                    {
                        continue;
                    }
                    // A form stays visible for a short time after being answered; recording it
                    // here stops a later tick from answering it twice.
                    handled.Add(form);
                    System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                    // The text and the buttons come from private fields of the message box form,
                    // read by reflection.
                    texts.Add((string)form.GetType().GetField("msgbox_text", flags).GetValue(form));
                    Button first = ((Button[])form.GetType().GetField("buttons", flags).GetValue(form)).FirstOrDefault(b => b != null);
                    // A box without buttons is closed instead. Texts are recorded in the order the
                    // boxes appeared.
                    if (first != null) first.PerformClick(); else form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped and disposed even if the action throws.
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// The printer settings form, on a printer folder of its own: a printer typed in and
        /// validated, as the user does. The licence refusing, the list offers no "New" row and the
        /// fields start empty; the printer saved is then read back from that folder.
        /// </summary>
        private static List<string> AddPrinterInSettings(string alias, string address, out Mfp saved)
        {
            string mfpFolder = OBSConst.MFP_FOLDER;
            // A new empty folder means the form starts with no saved printers; the finally block
            // deletes it and puts the old static path back.
            OBSConst.MFP_FOLDER = Path.Combine(Path.GetTempPath(), "obsmfp" + Guid.NewGuid().ToString("N").Substring(0, 8)) + Path.DirectorySeparatorChar;
            // Sets PREF_NAMECARTE_IP to the first entry returned by Utils.GetInterfacesReseaux.
            PreferencesManager.SetAttributeValue(OBSConst.PREF_NAMECARTE_IP, Utils.GetInterfacesReseaux().First());
            try
            {
                List<string> messages = AnsweringMessageBoxes(() =>
                {
                    using (OBSPluginInputOpenAPI.FrmSetting form = new OBSPluginInputOpenAPI.FrmSetting())
                    {
                        form.Show();
                        // Find searches nested controls, and [0] throws if the named control is
                        // absent.
                        form.Controls.Find("txtMFPAlias", true)[0].Text = alias;
                        ((SolleLor.Controles.uctIpMask)form.Controls.Find("txtMFPAdress", true)[0]).stringIP = address;
                        ((Button)form.Controls.Find("cmdValider", true)[0]).PerformClick();
                        form.Close();
                    }
                });
                string file = OBSConst.MFP_FOLDER + alias + ".setting";
                // saved is null when the form wrote no file for this alias.
                saved = File.Exists(file) ? ObjectXMLSerializer<Mfp>.Load(file) : null;
                return messages;
            }
            finally
            {
                // The folder is deleted with its contents before the original path is restored.
                Directory.Delete(OBSConst.MFP_FOLDER, true);
                OBSConst.MFP_FOLDER = mfpFolder;
            }
        }

        /// <summary>A device answering its description and setup calls on 127.0.0.1; records the calls.</summary>
        private sealed class FakePrinter : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// The variable's prior value, possibly null, is kept so Dispose can restore it;
            /// setting null removes the variable.
            /// </summary>
            private readonly string _previousPort = Environment.GetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT");
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Written on the server thread when SetApplication arrives; the test reads it after
            /// the form has returned.
            /// </summary>
            public XElement Registered;
            public readonly int Port = FreePort();

            public FakePrinter()
            {
                _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                _listener.Start();
                // Points PRINTERSDK_DESCRIPTION_PORT at this listener for code running in this
                // process.
                Environment.SetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT", Port.ToString());
                // A background thread cannot keep the test process alive after the tests end.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is closed, which ends this thread.
                    try { context = _listener.GetContext(); }
                    catch (Exception) { return; }
                    // The operation is the URL path without its slashes, for example
                    // "SetApplication".
                    string operation = context.Request.Url.AbsolutePath.Trim('/');
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    lock (Calls) Calls.Add(operation);
                    // The SetApplication body is kept for the test to inspect.
                    if (operation == "SetApplication") Registered = XElement.Parse(body);
                    // DeviceDescription gets a description that lists an OpenAPI port and a scan
                    // function version; every other operation gets a Success answer with an
                    // application number.
                    string answer = operation == "DeviceDescription"
                        ? "<DeviceDescription><Configuration><OpenApiConfiguration><PortNo>" + Port + "</PortNo><Ssl>false</Ssl><Type>On</Type></OpenApiConfiguration>"
                          + "<DeviceConfiguration><ProductName>KONICA MINOLTA bizhub Test</ProductName></DeviceConfiguration></Configuration>"
                          + "<External><FunctionInfoList><ArraySize>1</ArraySize><FunctionInfo><FunctionInfo><FunctionName>Scan to Application with JobTicket</FunctionName>"
                          + "<FunctionVersion><Major>4</Major><Minor>6</Minor></FunctionVersion></FunctionInfo></FunctionInfo></FunctionInfoList></External></DeviceDescription>"
                        : "<Answer><Result>Success</Result><ApplicationNo>7</ApplicationNo></Answer>";
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "text/xml";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT", _previousPort);
                _listener.Close();
            }
        }

        [Fact]
        public void SettingsAddAPrinterAndRegisterTheApplicationOnIt()
        {
            const string alias = "PrinterTestsFake";
            List<string> messages;
            XElement registered;
            List<string> calls;
            Mfp saved;
            // Disposing the fake device before the asserts restores the environment variable. The
            // calls are copied while the device is still running.
            using (FakePrinter printer = new FakePrinter())
            {
                messages = AddPrinterInSettings(alias, "127.0.0.1", out saved);
                registered = printer.Registered;
                calls = printer.Calls.ToList();
            }

            // No message box means the device was reachable and the registration went through.
            Assert.Empty(messages);
            Assert.Equal("127.0.0.1", saved.IpAdress);
            Assert.Contains("SetApplication", calls);
            // The printer is told to call this machine's panel service.
            Assert.Equal(Utility.IpAddress, registered.Element("Server").Element("Address").Value);
            Assert.Equal(PreferencesManager.GetValueOfAttribute("OPEN_API_PORT"), registered.Element("Server").Element("Port").Value);
        }

        [Fact]
        public void SettingsWithNoDeviceKeepThePrinterAndShowTheRegistrationError()
        {
            const string alias = "PrinterTestsAbsent";
            string previous = Environment.GetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT");
            // A port that was free a moment ago, so the description request finds nothing
            // listening.
            Environment.SetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT", FreePort().ToString());
            List<string> messages;
            Mfp saved;
            try
            {
                messages = AddPrinterInSettings(alias, "127.0.0.1", out saved);
            }
            finally
            {
                // Restored in finally so later tests see the original value.
                Environment.SetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT", previous);
            }

            // "Unavailable, save anyway?" answered Yes, then the registration's error.
            Assert.Equal(2, messages.Count);
            Assert.Equal(I18n._("OpenAPIFrmSetting.msg.MFPindisponible"), messages[0]);
            Assert.StartsWith(I18n._("FrmOpenAPI.msg.MfpNotRegisered") + " : " + alias, messages[1]);
            // Even though registration failed, the printer was still saved after the Yes answer.
            Assert.Equal("127.0.0.1", saved.IpAdress);
        }

        [Fact]
        public void AnEditedPrinterSavedWithoutAnAliasKeepsItsSettings()
        {
            string mfpFolder = OBSConst.MFP_FOLDER;
            OBSConst.MFP_FOLDER = Path.Combine(Path.GetTempPath(), "obsmfp" + Guid.NewGuid().ToString("N").Substring(0, 8)) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(OBSConst.MFP_FOLDER);
            string file = OBSConst.MFP_FOLDER + "PrinterTestsKept.setting";
            ObjectXMLSerializer<Mfp>.Save(new Mfp("PrinterTestsKept", "127.0.0.2", "", "", "None", "None"), file);
            try
            {
                // The saved printer is selected as the form opens; its alias is cleared and saved.
                List<string> messages = AnsweringMessageBoxes(() =>
                {
                    using (OBSPluginInputOpenAPI.FrmSetting form = new OBSPluginInputOpenAPI.FrmSetting())
                    {
                        form.Show();
                        // The form preselects the only saved printer, so its alias is already
                        // filled in when it opens.
                        Assert.Equal("PrinterTestsKept", form.Controls.Find("txtMFPAlias", true)[0].Text);
                        form.Controls.Find("txtMFPAlias", true)[0].Text = "";
                        ((Button)form.Controls.Find("cmdValider", true)[0]).PerformClick();
                        form.Close();
                    }
                });

                Assert.Empty(messages);
                Assert.Equal("127.0.0.2", ObjectXMLSerializer<Mfp>.Load(file).IpAdress);
            }
            finally
            {
                Directory.Delete(OBSConst.MFP_FOLDER, true);
                OBSConst.MFP_FOLDER = mfpFolder;
            }
        }

        [Fact]
        public void ScanDroppedInTheWebDavFolderEntersTheQueueWithItsIndexes()
        {
            // The workflow is read back from the .wf file the fixture wrote, not from the
            // in-memory object.
            Workflow workflow = WorkflowAPI.LoadWorkflows().Single(w => w.Name == WorkflowName);
            // MFP2 is the upload directory the service gave the printer in the first panel test.
            DirectoryInfo folder = new DirectoryInfo(OBSConst.WEBDAV_FOLDER + "MFP2/");
            folder.Create();
            string ours = "SCAN" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string other = "SCAN" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Three scans: one for this workflow, one naming another workflow, and one whose
            // control file has two more values than the workflow has indexes. Only the first is
            // expected in the queue.
            string unread = "SCAN" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // What the printer writes: the scan, its date and index control files, then the .end file.
            // The third scan's control file has more values than the workflow has indexes.
            foreach (string[] scan in new[] { new[] { ours, WorkflowName, "" }, new[] { other, "AutreRegle", "" }, new[] { unread, WorkflowName, "<_9>a</_9><_10>b</_10>" } })
            {
                // Content is kept minimal because the test checks names and indexes, not PDF
                // content.
                File.WriteAllText(Path.Combine(folder.FullName, scan[0] + ".PDF"), "%PDF-1.4");
                File.WriteAllText(Path.Combine(folder.FullName, scan[0] + "_1.kmcf"), "<ControlFile1 />");
                // Traced through the expected indexes: "Dupont" and "12.50" become Client and
                // Montant, the path "France#Paris" becomes "France-Paris", and "2026,03,07,,,,"
                // becomes "07/03/2026".
                File.WriteAllText(Path.Combine(folder.FullName, scan[0] + "_2.kmcf"),
                    "<ControlFile2><CustomValue><ValueListList><ValueList><ArraySize>6</ArraySize>"
                    + "<WorkflowName>" + scan[1] + "</WorkflowName><_5>Dupont</_5><_6>12.50</_6>"
                    + "<ID" + _printer.PaysList + ">" + _printer.FranceItem + "</ID" + _printer.PaysList + "><ValID" + _printer.PaysList + ">France#Paris</ValID" + _printer.PaysList + ">"
                    + "<_8>2026,03,07,,,,</_8>" + scan[2] + "</ValueList></ValueListList></CustomValue></ControlFile2>");
                // The .end file is written last, after the scan and its control files.
                File.WriteAllText(Path.Combine(folder.FullName, scan[0] + ".end"), "");
            }

            // As the workflow runtime starts its input stage.
            OpenApiInput plugin = new OpenApiInput();
            // Sets the plugin up in the same order as the workflow runtime: indexes,
            // finalizePlugin with the workflow, the config, then start with the queue.
            plugin.ListIndex = workflow.WorkflowConfiguration.ListIndex;
            plugin.finalizePlugin(new object[] { workflow });
            plugin.Config = workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
            DocumentQueue queue = new DocumentQueue();
            plugin.start(ref queue);

            // Single also proves that neither the other workflow's scan nor the scan with extra
            // values was queued.
            Document document = queue.Queue.Single();
            Assert.Equal(ours + ".PDF", document.File.Name);
            // The comparison is ordered, and the workflow name shows up as an index of its own.
            Assert.Equal(new[] { "Client=Dupont", "Montant=12.50", "Pays=France-Paris", "Reçu le=07/03/2026", "WorkflowName=" + WorkflowName },
                         document.Indexes.Select(i => i.Name + "=" + i.Value));
            // The .end file stays attached to the document as a related file.
            Assert.Contains(Path.Combine(folder.FullName, ours + ".end"), document.RelatedFiles);
            // Removes every SCAN file, the two that were not queued included, so later runs start
            // from an empty folder.
            foreach (FileInfo file in folder.GetFiles("SCAN*")) file.Delete();
        }
    }
}
