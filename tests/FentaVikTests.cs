/*
 * Runs the FentaVik output plugin in its two modes. In the post office mode it empties a staging
 * folder named by a pilot file, places the document and an index XML there, and runs a batch file.
 * In the financial mode it files the document and its _fin.xml under a root folder. Each test gets
 * its own temporary root with an input folder; Dispose deletes that root and any workflow files
 * written to the workspace. RunOnce saves and reloads a workflow and then drives the input,
 * processing and output plugins in order, while other tests call start, or the private copy step,
 * directly on a plugin built by NewPlugin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DRADEZA;
using InteractiveStudios.QlmLicenseLib;
using OPI;
using TalraZo;
using Xunit;
using Index = DRADEZA.Index;
using FentaVik = OBSPluginOutputFentaVik.OBSPluginOutputFentaVik;

namespace OBS.Tests
{
    /// <summary>
    /// 012 FentaVik output, called as the desktop runtime (013 WorkflowRunTime) calls an output
    /// plugin. FentaVik is a paid edition: the plugin is constructed directly and given the licence
    /// entry LicenceManager.init gives a loaded paid plugin; that licence refuses every feature.
    /// </summary>
    [Collection("workspace")]
    public class FentaVikTests : IDisposable
    {
        /// <summary>
        /// Per-test temporary folder holding the input, staging and archive folders and the
        /// configuration files.
        /// </summary>
        private readonly string root;
        private readonly string input;
        /// <summary>
        /// Workflow files RunOnce writes into the shared workflows folder, deleted in Dispose.
        /// </summary>
        private readonly List<string> workflowFiles = new List<string>();

        public FentaVikTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            // Eight hex characters of a new Guid keep the roots of separate test instances apart.
            root = Path.Combine(Path.GetTempPath(), "obsfv" + Guid.NewGuid().ToString("N").Substring(0, 8));
            input = Path.Combine(root, "in");
            Directory.CreateDirectory(input);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
            workflowFiles.ForEach(File.Delete);
        }

        /// <summary>The plugin as PluginAPI loads it (named after its file), with its refusing licence.</summary>
        private static FentaVik NewPlugin()
        {
            FentaVik plugin = new FentaVik { Name = "OBSPluginOutputFentaVik" };
            // Licences is shared by every test, so the entry is added only the first time this
            // plugin name is seen.
            if (!LicenceManager.Licences.ContainsKey(plugin.Name))
                LicenceManager.Licences.Add(plugin.Name, new QlmLicense());
            return plugin;
        }

        /// <summary>
        /// Builds the saved output for either mode. True sets PostOffice and OCRActivated and
        /// clears GestionFinanciere, and false does the reverse, each stored as the "True"/"False"
        /// strings bool.ToString() gives. Documents are named by the Facture index and put in
        /// folders named by the Client index.
        /// </summary>
        private static BLOutput Output(bool postOffice, string rootFolder = "", string configXml = "", string configBat = "")
        {
            return new BLOutput
            {
                RootFolder = rootFolder,
                PostOffice = postOffice.ToString(),
                GestionFinanciere = (!postOffice).ToString(),
                OCRActivated = postOffice.ToString(),
                TextConfigXML = configXml,
                TextConfigBAT = configBat,
                TextConfigObjectCourrier = "Relance client",
                DocFormat = "PDF",
                DocType = "Default",
                AddIndexesToKeywords = "False",
                DocumentNaming = new Naming("Facture", "", ""),
                FolderNaming = new Naming("Client", "", ""),
                IsConfiguredModel = true,
            };
        }

        /// <summary>
        /// The post office configuration: an XML file naming the pilot file whose second line gives
        /// the staging folder, and the batch file (run by the cmd.exe stand-in through /bin/sh).
        /// </summary>
        private void PostOfficeFiles(string stage, out string configXml, out string configBat, string pilotLines = null)
        {
            string pilot = Path.Combine(root, "pilote.ini");
            // By default the pilot is a section header followed by dir=<stage>. A caller may pass
            // other lines, as the test that leaves out the header does, so that no second line
            // exists.
            File.WriteAllText(pilot, pilotLines ?? "[pilote]\r\ndir=" + stage + "\r\n");
            configXml = Path.Combine(root, "config.xml");
            // The XML reaches the pilot file through config/sources/pilote/config.
            File.WriteAllText(configXml, "<config><sources><pilote><config>" + pilot + "</config></pilote></sources></config>");
            configBat = Path.Combine(root, "export.bat");
            // The batch lists the staging folder into batch.txt under the root: its content shows
            // what the folder held when the batch ran, and its absence shows that the batch never
            // ran.
            File.WriteAllText(configBat, "ls \"" + stage + "\" > \"" + Path.Combine(root, "batch.txt") + "\"\r\n");
        }

        private Document Scan(string name, params Index[] indexes)
        {
            string path = Path.Combine(input, name);
            File.WriteAllText(path, "scan " + name);
            // Each scan is a small text file in the input folder, carrying the given indexes and
            // the workflow name WF.
            return new Document(new FileInfo(path)) { Indexes = indexes.ToList(), WorkflowName = "WF" };
        }

        private static DocumentQueue Queue(params Document[] documents)
        {
            return new DocumentQueue { Queue = new Queue<Document>(documents) };
        }

        private static string[] Files(string folder)
        {
            // Paths are cut to be relative to the folder (its length plus the separator), use
            // forward slashes and are sorted ordinally, so assertions can compare exact arrays;
            // for example <folder>/A/b.pdf becomes A/b.pdf.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The index file's Index values by name, and the Lot element.</summary>
        private static Dictionary<string, string> FinIndexes(string path, out XElement lot)
        {
            XDocument xml = XDocument.Load(path);
            lot = xml.Descendants("Lot").Single();
            // Single requires exactly one Lot element; ToDictionary throws if two Index elements
            // share a Nom, and every Index needs a String child.
            return xml.Descendants("Index").ToDictionary(i => (string)i.Attribute("Nom"), i => i.Element("String").Value);
        }

        /// <summary>
        /// 013 WorkflowRunTime for one poll of a workflow read back from its .wf: the input fills the
        /// queue, a plugin without outputs runs on the queue, an output plugin (Config, Outputs and
        /// IsStartable reapplied, semantic attributes read) runs on copies after the keywords are
        /// saved.
        /// </summary>
        private void RunOnce(Workflow saved, params Plugin[] plugins)
        {
            string file = OBSConst.WORKFLOWS_FOLDER + saved.Name + ".wf";
            Directory.CreateDirectory(OBSConst.WORKFLOWS_FOLDER);
            workflowFiles.Add(file);
            Assert.True(WorkflowAPI.createXMLFromWorkflow(saved, file));
            // The workflow is written and read back, so the plugins see only what survives the .wf
            // file.
            Workflow workflow = WorkflowAPI.LoadWorkflowFromXMLWithoutChange(file);
            foreach (Plugin plugin in plugins)
            {
                plugin.ExecutionUserInterfaceTitle = workflow.Name;
                plugin.ListIndex = workflow.WorkflowConfiguration.ListIndex;
                // Every plugin gets the workflow's title and index list and is finalised with the
                // reloaded workflow before any plugin starts.
                plugin.finalizePlugin(new object[] { workflow });
            }
            // The first plugin must be a PluginInput: it takes the first step's Config, and its
            // start fills the empty queue from the input folder.
            PluginInput source = (PluginInput)plugins[0];
            source.Config = workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
            source.Culture = Thread.CurrentThread.CurrentCulture;
            DocumentQueue documents = new DocumentQueue();
            source.start(ref documents);
            for (int i = 1; i < plugins.Length; i++)
            {
                // Step i of the saved workflow configures plugins[i], so the plugins must be
                // passed in step order; the attribute lookup also receives the plugin before it.
                WorkflowPlugin step = workflow.WorkflowConfiguration.WorkflowPlugins[i];
                Plugin plugin = plugins[i];
                plugin.Config = step.Config;
                plugin.Outputs = step.Outputs;
                plugin.IsStartable = step.IsStartable;
                PluginAPI.GetPluginAttributes(plugins[i - 1], ref plugin);
                // An output plugin gets a fresh queue of new Document objects on the same files,
                // sharing each original's Indexes list, so the main queue is not consumed;
                // keywords are saved on those copies first.
                if (plugin.Outputs.Count > 0)
                {
                    DocumentQueue copies = new DocumentQueue();
                    foreach (Document doc in documents.Queue)
                        copies.Queue.Enqueue(new Document(new FileInfo(doc.File.FullName)) { Indexes = doc.Indexes, WorkflowName = workflow.Name });
                    Utility.SaveIndexToKeyWords(copies, plugin);
                    plugin.start(ref copies);
                }
                else
                {
                    // A plugin without outputs works on the shared queue in place and hands its
                    // changes to the next step.
                    plugin.start(ref documents);
                }
            }
        }

        // ---------- the jobs ----------

        [Fact]
        public void PostOfficeRunEmptiesTheStagingFolderStagesTheMailAndRunsTheBatch()
        {
            string stage = Path.Combine(root, "stage");
            // A leftover subfolder and file in the staging folder let the test check that the run
            // empties it.
            Directory.CreateDirectory(Path.Combine(stage, "previous"));
            File.WriteAllText(Path.Combine(stage, "previous.pdf"), "old");
            string configXml, configBat;
            PostOfficeFiles(stage, out configXml, out configBat);
            // Split on '_' by the processing step, this file name gives the Client and Facture
            // values.
            File.WriteAllText(Path.Combine(input, "Dupont_F042.pdf"), "scan 42");
            Workflow workflow = new Workflow { Name = "FV" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            workflow.WorkflowConfiguration.WorkflowPlugins.AddRange(new[]
            {
                new WorkflowPlugin { Name = "OBSPluginInputLocalFolder", Config = new XmlSerializableDictionary<string, string> { { "path", input }, { "format", "PDF" }, { "recursive", "False" } }, Outputs = new List<Output>(), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginProcessingFileName2Index", Config = new XmlSerializableDictionary<string, string> { { "Separator", "_" }, { "IndexName1", "Client" }, { "IndexName2", "Facture" } }, Outputs = new List<Output>(), IsStartable = true },
                new WorkflowPlugin { Name = "OBSPluginOutputFentaVik", Config = new XmlSerializableDictionary<string, string>(), Outputs = new List<Output> { Output(true, "", configXml, configBat) }, IsStartable = true },
            });
            // Both indexes are mandatory and come from the file name step, matching the names
            // configured in that step.
            foreach (string name in new[] { "Client", "Facture" })
                workflow.WorkflowConfiguration.ListIndex.Add(new Index { Name = name, Type = "FileToIndex", PluginProducer = "File Name To Index", Value = "", IsMandatory = true });

            RunOnce(workflow,
                new OBSPluginInputLocalFolder.OBSPluginInputLocalFolder { Name = "OBSPluginInputLocalFolder" },
                new OBSPluginProcessingFileName2Index.OBSPluginProcessingFileName2Index { Name = "OBSPluginProcessingFileName2Index" },
                NewPlugin());

            // The staging folder holds only this document and its index (the folder naming applies there too).
            Assert.Equal(new[] { "Dupont/F0420.pdf", "Dupont/F0420_fin.xml" }, Files(stage));
            // The document is copied with the scan's content, under the name the plugin builds
            // from Facture F042 (F0420.pdf).
            Assert.Equal("scan 42", File.ReadAllText(Path.Combine(stage, "Dupont", "F0420.pdf")));
            XElement lot;
            Dictionary<string, string> indexes = FinIndexes(Path.Combine(stage, "Dupont", "F0420_fin.xml"), out lot);
            Assert.Equal(new Dictionary<string, string> { { "Client", "Dupont" }, { "Facture", "F042" } }, indexes);
            // A post office lot's name starts with "Courriers ", its Modeleapp is the mail subject
            // from TextConfigObjectCourrier, and one Dossier with model COURRIER names the PDF.
            Assert.StartsWith("Courriers ", lot.Element("Nom").Value);
            Assert.Equal("Relance client", lot.Element("Modeleapp").Value);
            Assert.Equal("F0420.pdf", (string)lot.Element("Dossier").Attribute("nom"));
            Assert.Equal("COURRIER", (string)lot.Element("Dossier").Attribute("modele"));
            // The batch ran once both files were there.
            Assert.Equal("Dupont", File.ReadAllText(Path.Combine(root, "batch.txt")).Trim());
        }

        [Fact]
        public void FinancialModeFilesTheDocumentAndItsFinXmlInAFolderItCreates()
        {
            // The run starts behind the licence check of SendToFentaVik (the licence refuses the
            // financial mode): the plugin's own copy step with the saved output.
            string archive = Path.Combine(root, "archive", "factures");
            FentaVik plugin = NewPlugin();
            // The client value contains an ampersand, which has to survive both as a folder name
            // and as XML text; 05/03/24 is expected as 05032024 and 12,50 as 12.50.
            Document doc = Scan("scan.pdf", new Index("Client", "Dupont & Fils", "text"), new Index("Facture", "F042", "text"),
                new Index("Date", "05/03/24", "date"), new Index("Montant", "12,50", "numeric"), new Index("Lot", "7", "SYS"));
            // The third slot is the method's out parameter for an error text; reflection writes it
            // back into arguments[2], and the assertion shows it as its message when filing fails.
            object[] arguments = { doc, Output(false, archive), null };

            // UploadDocToWinFoler is private, so it is reached by reflection with non-public
            // instance binding flags.
            bool filed = (bool)typeof(FentaVik).GetMethod("UploadDocToWinFoler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, arguments);

            Assert.True(filed, (string)arguments[2]);
            Assert.Equal(new[] { "Dupont & Fils/F0420.pdf", "Dupont & Fils/F0420_fin.xml" }, Files(archive));
            XElement lot;
            Dictionary<string, string> indexes = FinIndexes(Path.Combine(archive, "Dupont & Fils", "F0420_fin.xml"), out lot);
            // Dates as ddMMyyyy, numbers with a decimal point, SYS indexes left out, the invoice type added.
            Assert.Equal(new Dictionary<string, string> { { "Client", "Dupont & Fils" }, { "Facture", "F042" }, { "Date", "05032024" }, { "Montant", "12.50" }, { "TYPE_DOC", "FACTURE" } }, indexes);
            // A financial lot has Modeleapp FACTURES and lists the file as a Page, where a post
            // office lot uses a Dossier.
            Assert.Equal("FACTURES", lot.Element("Modeleapp").Value);
            Assert.Equal("F0420.pdf", (string)lot.Descendants("Page").Single().Attribute("nom"));
        }

        [Fact]
        public void SettingsFormSavesThePostOfficeConfiguration()
        {
            string configXml, configBat;
            PostOfficeFiles(Path.Combine(root, "stage"), out configXml, out configBat);
            FentaVik plugin = NewPlugin();
            // InputType and ListIndex are set before FillAdminUI builds the admin form.
            plugin.InputType = "PDF";
            plugin.ListIndex = new List<Index> { new Index("Client", "", "text") };
            plugin.FillAdminUI();
            // Both flags start at the opposite of the expected values, so the assertions fail if
            // the callback never runs.
            bool financialBlock = true, postOfficeBlock = false;
            string saved = null;
            // WhenShown receives the action that shows the modal form and a callback that works on
            // the shown form; the nested call does the same for the message box that Valider
            // opens, selected by its type name.
            ReleaseApiTests.WhenShown<OBSPluginOutputFentaVik.frmOBSPluginFentaVik>(() => plugin.AdminUI.ShowDialog(), form =>
            {
                financialBlock = form.TableLayoutPanel4.Enabled;
                postOfficeBlock = form.TableLayoutPanel3.Enabled;
                form.TextConfigXML = configXml;
                form.TextConfigBAT = configBat;
                form.ObjectCourrier = "Relance client";
                ReleaseApiTests.WhenShown<Form>(form.btnValider.PerformClick, message =>
                {
                    // MessageBoxForm keeps its text in the non-public field msgbox_text, which is
                    // read by reflection before the box is closed.
                    saved = (string)message.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(message);
                    message.Close();
                }, f => f.GetType().Name == "MessageBoxForm");
                // Saved: closing asks nothing more.
                form.Close();
            });

            // With no licensed feature only the post office block can be used, and it is preselected.
            Assert.False(financialBlock);
            Assert.True(postOfficeBlock);
            // The confirmation text is looked up through I18n, so the test follows whatever the
            // language file holds.
            Assert.Equal(I18n._("OBSPluginOutputWindowsFolder.Msg.SaveConfiguration"), saved);
            Assert.True(plugin.IsConfigured);
            BLOutput output = Assert.IsType<BLOutput>(Assert.Single(plugin.Outputs));
            // Compared in order: the two config paths, the mail subject, then PostOffice True,
            // GestionFinanciere False, OCRActivated True and DocFormat PDF, the same pattern that
            // Output(true) builds.
            Assert.Equal(new[] { configXml, configBat, "Relance client", "True", "False", "True", "PDF" },
                new[] { output.TextConfigXML, output.TextConfigBAT, output.TextConfigObjectCourrier, output.PostOffice, output.GestionFinanciere, output.OCRActivated, output.DocFormat });
        }

        // ---------- the rules ----------

        [Fact]
        public void FinancialModeStaysShutWhileTheLicenceRefusesIt()
        {
            string archive = Path.Combine(root, "archive");
            FentaVik plugin = NewPlugin();
            plugin.Outputs = new List<Output> { Output(false, archive) };
            DocumentQueue queue = Queue(Scan("scan.pdf", new Index("Client", "Dupont", "text"), new Index("Facture", "F042", "text")));

            // With a financial output and a licence that refuses it, start creates no archive
            // folder and leaves the scan where it was, with no Cancel folder.
            plugin.start(ref queue);

            Assert.False(Directory.Exists(archive));
            Assert.Equal(new[] { "scan.pdf" }, Files(input));
        }

        [Fact]
        public void PostOfficeConfigWithoutItsStagingLineSendsTheDocumentToCancel()
        {
            string stage = Path.Combine(root, "stage");
            Directory.CreateDirectory(stage);
            string configXml, configBat;
            // The header line is left out, so dir= is the only line in the pilot file.
            PostOfficeFiles(stage, out configXml, out configBat, "dir=" + stage + "\r\n");
            FentaVik plugin = NewPlugin();
            plugin.Outputs = new List<Output> { Output(true, "", configXml, configBat) };
            DocumentQueue queue = Queue(Scan("scan.pdf", new Index("Client", "Dupont", "text"), new Index("Facture", "F042", "text")));

            plugin.start(ref queue);

            Assert.Empty(Files(stage));
            Assert.False(File.Exists(Path.Combine(root, "batch.txt")));
            // The scan is copied into a Cancel folder beside it while the original stays, so both
            // paths are listed; nothing is staged and the batch never runs.
            Assert.Equal(new[] { "Cancel/scan.pdf", "scan.pdf" }, Files(input));
        }

        [Fact]
        public void PostOfficeWithoutItsBatchFileSendsTheDocumentToCancel()
        {
            string stage = Path.Combine(root, "stage");
            Directory.CreateDirectory(stage);
            string configXml, configBat;
            PostOfficeFiles(stage, out configXml, out configBat);
            // The XML and pilot stay valid, so only the missing batch file differs; the staging
            // folder stays empty, so nothing is staged without it.
            File.Delete(configBat);
            FentaVik plugin = NewPlugin();
            plugin.Outputs = new List<Output> { Output(true, "", configXml, configBat) };
            DocumentQueue queue = Queue(Scan("scan.pdf", new Index("Client", "Dupont", "text"), new Index("Facture", "F042", "text")));

            plugin.start(ref queue);

            Assert.Empty(Files(stage));
            Assert.Equal(new[] { "Cancel/scan.pdf", "scan.pdf" }, Files(input));
        }
    }
}
