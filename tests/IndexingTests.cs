/*
 * Tests the manual indexing screen, the barcode split plugin and its settings form, and the LAD
 * plugin with its model configuration. Each instance works in a temporary folder; paths it creates
 * in the workspace go into _cleanup, and Dispose removes them while ignoring errors so that one
 * failure does not stop the rest. The screen tests run a real message loop: RunIndexingScreen
 * starts the plugin on a worker thread once a hidden main form is shown, and a WinForms timer on
 * the UI thread answers message boxes and plays the test's steps on the indexing form one at a
 * time. Workflows are saved before a splitter runs, because the splitter reads its step from the
 * saved file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ABBYYEngine;
using AlveDex;
using DRADEZA;
using OBSPluginProcessingIndexManagerPro;
using OPI;
using VelvaTec;
using Xunit;
using static OBS.Tests.TestPages;
using Index = DRADEZA.Index;

namespace OBS.Tests
{
    /// <summary>
    /// The manual indexing screen (030), the barcode split plugin and its settings
    /// (017), the LAD plugin and the LAD model configuration's view model (014). The plugins are
    /// constructed directly (the licence refuses the paid ones), except in the barcode workflow the desktop
    /// runtime runs on the plugins the plugin manager loads; the splitters run as the plugins
    /// start them (OBSBarCodeSplitter.exe / OBSLADSplitter.exe under mono). Pages are drawn by TestPages,
    /// small (tesseract is slow).
    /// </summary>
    [Collection("workspace")]
    public class IndexingTests : IDisposable
    {
        /// <summary>
        /// Per-instance folder holding the drawn TIFFs and the Cancel folder the splitter creates
        /// next to them.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "obs-idx-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Model folders and .wf files created in the shared workspace, deleted in Dispose.
        /// </summary>
        private readonly List<string> _cleanup = new List<string>();

        public IndexingTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            // PluginAPI.ListIndex is static and saving settings adds indexes to it, so it is reset
            // for each test; the assertions that filter it then see only this test's indexes.
            PluginAPI.ListIndex = new List<Index>();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            foreach (string path in _cleanup)
            {
                try
                {
                    // An entry may be a model folder or a .wf file, so each path is tried as a
                    // directory first.
                    if (Directory.Exists(path)) Directory.Delete(path, true);
                    else if (File.Exists(path)) File.Delete(path);
                }
                catch (Exception) { }
            }
            try { Directory.Delete(_dir, true); } catch (Exception) { }
        }

        [Fact]
        public void HostLoadsTheThreePluginsByTheirNames()
        {
            Plugin lad = PluginAPI.loadPluginByName(OBSConst.AlveDex);
            Plugin barcode = PluginAPI.loadPluginByName(OBSConst.VelvaTec);
            Plugin manual = PluginAPI.loadPluginByName(OBSConst.ObsPluginProcessingIndexManagerPro);

            // loadPluginByName maps the three constant names to these concrete types.
            Assert.Equal(new[] { "AlveDex.AlveDex", "VelvaTec.VelvaTec", "OBSPluginProcessingIndexManagerPro.OBSPluginProcessingIndexManagerPro" }, new[] { lad, barcode, manual }.Select(p => p.GetType().FullName));
            Assert.Equal(new[] { OBSConst.AlveDex, OBSConst.VelvaTec }, new[] { lad.Name, barcode.Name });
            // Both splitters cut the batch before anyone indexes it; the LAD indexes are "LAD Manager"'s.
            Assert.False(((PluginProcessing)lad).IsAfterIndexing || ((PluginProcessing)barcode).IsAfterIndexing);
            // The LAD plugin's FriendlyName is IndexAPI.PluginProducerLadManager, the producer
            // name later used to find its indexes in PluginAPI.ListIndex.
            Assert.Equal(IndexAPI.PluginProducerLadManager, lad.FriendlyName);
            Assert.True(manual.isFree);
        }

        // ---------- 030 manual indexing ----------

        private static List<Index> ManualIndexes()
        {
            // Client is mandatory text, Date carries a French day/month/year INDEX_FORMAT and
            // Montant is decimal; these names are the MaskedTextBox names Type looks for on the
            // screen.
            return new List<Index>
            {
                new Index { Name = "Client", Type = "text", IsMandatory = true, PluginProducer = "Index Manager Pro", Value = "", Properties = new XmlSerializableDictionary<string, string>() },
                new Index { Name = "Date", Type = "date", IsMandatory = false, PluginProducer = "Index Manager Pro", Value = "", Properties = new XmlSerializableDictionary<string, string> { { "INDEX_FORMAT", "D(FR: jj/mm/aaaa)" } } },
                new Index { Name = "Montant", Type = "decimal", IsMandatory = false, PluginProducer = "Index Manager Pro", Value = "", Properties = new XmlSerializableDictionary<string, string>() },
            };
        }

        /// <summary>
        /// Runs the index manager as the runtime does (start on the workflow's thread, the screen
        /// shown through the main window "frmMain"), does each step on the screen in turn, answers
        /// every message box with its first button, and returns the queue it hands on and the
        /// messages shown.
        /// </summary>
        private DocumentQueue RunIndexingScreen(List<string> messages, params Action<frmDisplayDocument>[] steps)
        {
            return RunIndexingScreen(messages, ManualIndexes(), steps);
        }

        private DocumentQueue RunIndexingScreen(List<string> messages, List<Index> indexes, params Action<frmDisplayDocument>[] steps)
        {
            var plugin = new OBSPluginProcessingIndexManagerPro.OBSPluginProcessingIndexManagerPro { ExecutionUserInterfaceTitle = "WF" };
            // The execution UI is created before the index list is set and before start runs; it
            // is disposed when the loop ends.
            plugin.createExecutionUI();
            plugin.ListIndex = indexes;
            var doc = new Document(new FileInfo(Tiff("scan.tif", TextPage("INVOICE 4711")))) { WorkflowName = "WF" };
            // The document gets new Index objects copied from the list, so it does not share index
            // objects with the plugin's ListIndex.
            doc.Indexes.AddRange(indexes.Select(i => new Index(i)));
            var queue = new DocumentQueue();
            queue.Queue.Enqueue(doc);

            // The screen is shown through a main window named frmMain, so a form with that name
            // drives the loop; ShowInTaskbar false keeps it out of the taskbar.
            var main = new Form { Name = "frmMain", ShowInTaskbar = false };
            // start waits for the operator on this worker thread, which leaves the UI thread free
            // to run the timer and the screen.
            Thread worker = new Thread(() => plugin.start(ref queue));
            int next = 0;
            bool busy = false;
            // Sixty seconds bound the whole run; after that the loop closes even if steps remain.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Message boxes are handled first on every tick, and the tick returns after
                // answering one, so a box opened by a step is answered before any further step or
                // shutdown.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    messages.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
                    // The text and buttons are non-public fields of MessageBoxForm; the first
                    // non-null button is clicked, or the box is closed if it has none.
                    Button first = ((Button[])box.GetType().GetField("buttons", flags).GetValue(box)).FirstOrDefault(b => b != null);
                    if (first != null) first.PerformClick(); else box.Close();
                    return;
                }
                if (busy)
                    return;
                frmDisplayDocument screen = Application.OpenForms.OfType<frmDisplayDocument>().FirstOrDefault(f => f.Visible);
                // The loop ends once the worker has finished and no screen is visible, or at the
                // deadline; the timer is stopped first so no tick runs during shutdown.
                if ((!worker.IsAlive && screen == null) || DateTime.Now > deadline)
                {
                    timer.Stop();
                    plugin.ExecutionView.Dispose();
                    main.Close();
                    return;
                }
                // One step is taken per tick while a screen is visible; once the steps run out,
                // the timer keeps answering boxes until the worker ends.
                if (screen != null && next < steps.Length)
                {
                    Action<frmDisplayDocument> step = steps[next++];
                    // busy is set before the step is queued and cleared in its finally, so a step
                    // that throws does not block later ticks.
                    busy = true;
                    // Run outside the tick, so the message boxes a step opens are answered here.
                    main.BeginInvoke(new Action(() => { try { step(screen); } finally { busy = false; } }));
                }
            };
            // The worker and the timer start only once the main form is shown; Application.Run
            // returns when the main form is closed.
            main.Shown += (s, e) => { worker.Start(); timer.Start(); };
            Application.Run(main);
            timer.Dispose();
            // The test fails with this message, instead of hanging, if start has not returned
            // within ten seconds after the loop.
            Assert.True(worker.Join(10000), "the index manager is still waiting for the operator");
            return queue;
        }

        private static void Type(frmDisplayDocument screen, string index, string value)
        {
            // Looks for the one MaskedTextBox on the left panel whose Name is the index name;
            // Single throws if none or several match.
            screen.UctPictureView.panelLeft.Controls.Cast<Control>().Single(c => c is MaskedTextBox && c.Name == index).Text = value;
        }

        private static void Next(frmDisplayDocument screen)
        {
            // Clicking BtnNext starts the checks whose messages the tests collect, and hands the
            // document on when they pass.
            screen.UctPictureView.BtnNext.PerformClick();
        }

        [Fact]
        public void IndexingScreenShowsTheDocumentAndSendsItWithTheValuesTyped()
        {
            var messages = new List<string>();
            string[] fields = null;
            int pages = 0;
            DocumentQueue sent = RunIndexingScreen(messages, screen =>
            {
                // Field names and page count are read inside the step, on the UI thread, while the
                // screen is open.
                fields = screen.UctPictureView.panelLeft.Controls.OfType<MaskedTextBox>().Select(c => c.Name).ToArray();
                pages = screen.UctPictureView.ImagePreview.Synchronizer.Document.Pages.Count;
                Type(screen, "Client", "Dupont");
                Type(screen, "Date", "12/03/2024");
                Type(screen, "Montant", "12,50");
                Next(screen);
            });

            Assert.Equal(new[] { "Client", "Date", "Montant" }, fields);
            Assert.Equal(1, pages);
            Document doc = sent.Queue.Single();
            Assert.False(doc.IsIgnored);
            // Values come back exactly as typed, in the index order Client, Date, Montant.
            Assert.Equal(new[] { "Dupont", "12/03/2024", "12,50" }, doc.Indexes.Select(i => i.Value));
        }

        [Fact]
        public void AnIndexWithoutAFieldKeepsTheTypedValuesOnTheirOwnIndexes()
        {
            var messages = new List<string>();
            List<Index> indexes = ManualIndexes();
            // Ref comes from another producer and has a value but no field on the screen; placed
            // first, it shows the typed values are not shifted onto the index before them.
            indexes.Insert(0, new Index { Name = "Ref", Type = "alphanumeric", PluginProducer = "LAD Manager", Value = "X1", Properties = new XmlSerializableDictionary<string, string>() });
            DocumentQueue sent = RunIndexingScreen(messages, indexes, screen =>
            {
                Type(screen, "Client", "Dupont");
                Type(screen, "Date", "12/03/2024");
                Type(screen, "Montant", "12,50");
                Next(screen);
            });

            // Only messages without a question mark are counted as errors; questions are answered
            // with their first button and left out of the check.
            Assert.Empty(messages.Where(m => !m.Contains("?")));
            Assert.Equal(new[] { "X1", "Dupont", "12/03/2024", "12,50" }, sent.Queue.Single().Indexes.Select(i => i.Value));
        }

        [Fact]
        public void EmptyMandatoryIndexInvalidDateOrDecimalKeepTheDocumentOnScreen()
        {
            var messages = new List<string>();
            // Each step fixes one fault and brings up the next: an empty Client, then 31/02/2024
            // (no such date), then 1.2.3 (not a decimal), then 7, which passes; the fields keep
            // what earlier steps typed.
            DocumentQueue sent = RunIndexingScreen(messages,
                screen => { Type(screen, "Client", ""); Next(screen); },
                screen => { Type(screen, "Client", "Dupont"); Type(screen, "Date", "31/02/2024"); Next(screen); },
                screen => { Type(screen, "Date", "12/03/2024"); Type(screen, "Montant", "1.2.3"); Next(screen); },
                screen => { Type(screen, "Montant", "7"); Next(screen); });

            Assert.Equal(3, messages.Count(m => !m.Contains("?")));
            Assert.Contains("Client", messages[0]);
            Assert.Contains("Date", messages[1]);
            Assert.Contains("Montant", messages[2]);
            Assert.Equal(new[] { "Dupont", "12/03/2024", "7" }, sent.Queue.Single().Indexes.Select(i => i.Value));
        }

        // ---------- 017 barcode settings and split ----------

        [Fact]
        public void BarcodeSettingsFormSavesTheKeysTheSplitterReadsAndTheBarcodeIndexes()
        {
            var plugin = new VelvaTec.VelvaTec();
            plugin.FillAdminUI();
            frmBarCodeProSettings form = plugin.FrmBarCodeProSettings;
            form.BarCodeType = "CODE 128";
            form.BarCodeValueName1 = "Code";
            form.BarCodeValueName2 = "Lot";
            form.BarCodeSeparator = ";";
            // With zones on, only zone 2 is filled, so the saved Config holds X2, Y2, L2 and H2
            // and no X1.
            form.ChkUseZones.Checked = true;
            form.Zone2.X = 10; form.Zone2.Y = 20; form.Zone2.Largeur = 80; form.Zone2.Hauteur = 30;
            form.ChkBarCodeLength.Checked = true;
            // The length filter 7 is saved as BarLengthFilter, and the post-split choice as the
            // RdbPostDecoupage key.
            form.BarCodeLengthFilter.Value = 7;
            form.RdbPostDecoupage.Checked = true;

            form.Show();
            form.BtnValider.PerformClick();

            Assert.True(plugin.IsConfigured);
            Assert.Equal("CODE 128", plugin.Config["CodeBarType"]);
            Assert.Equal(";", plugin.Config["CodeBarSeparator"]);
            Assert.Equal(new[] { "10", "20", "80", "30" }, new[] { "X2", "Y2", "L2", "H2" }.Select(k => plugin.Config[k]));
            Assert.False(plugin.Config.ContainsKey("X1"));
            Assert.Equal("7", plugin.Config["BarLengthFilter"]);
            Assert.True(plugin.Config.ContainsKey("RdbPostDecoupage"));
            // Saving adds one barcode index per value name to the static PluginAPI.ListIndex, with
            // the plugin's FriendlyName as producer.
            Assert.Equal(new[] { "Code", "Lot" }, PluginAPI.ListIndex.Where(i => i.Type == "barcode" && i.PluginProducer == plugin.FriendlyName).Select(i => i.Name));
        }

        [Fact]
        public void SavedBarcodeSettingsComeBackInTheFormAndAFixedLengthTypeIndexesItsOwnName()
        {
            var saved = new VelvaTec.VelvaTec();
            saved.FillAdminUI();
            saved.FrmBarCodeProSettings.Show();
            // Show and DoEvents let the form process its pending messages before its fields are
            // set.
            Application.DoEvents();
            saved.FrmBarCodeProSettings.BarCodeType = "QR";
            saved.FrmBarCodeProSettings.BarCodeValueName1 = "Dossier";
            saved.FrmBarCodeProSettings.CodePage = "CP_Cyrillic";
            saved.FrmBarCodeProSettings.ChkMotif.Checked = true;
            saved.FrmBarCodeProSettings.TxtMotif.Text = "DOS-";
            saved.FrmBarCodeProSettings.ChkBeginBarCode.Checked = true;
            saved.FrmBarCodeProSettings.BtnValider.PerformClick();

            // A second plugin receives the same Config object and builds a new form, which must
            // show the saved choices.
            var reopened = new VelvaTec.VelvaTec { Config = saved.Config };
            reopened.FillAdminUI();
            frmBarCodeProSettings form = reopened.FrmBarCodeProSettings;
            form.Show();
            Application.DoEvents();
            Assert.Equal("QR", form.BarCodeType);
            Assert.Equal("Dossier", form.BarCodeValueName1);
            Assert.Equal("CP_Cyrillic", form.CodePage);
            Assert.Equal("CP_Cyrillic", saved.Config[OBSConst.CodePage]);
            Assert.True(form.ChkMotif.Checked && form.ChkBeginBarCode.Checked && !form.ChkEndBarCode.Checked);
            Assert.Equal("DOS-", form.TxtMotif.Text);
            // No split timing was chosen in the first form, and the reopened form has
            // RdbPredecoupage checked.
            Assert.True(form.RdbPredecoupage.Checked);

            // EAN 13 has a fixed length: its one barcode index is named after the type.
            form.BarCodeType = "EAN 13";
            // The supplement type is saved under the OBSConst.SupplementType key.
            form.SupplementType = "BST_FiveDigits";
            form.BtnValider.PerformClick();
            Assert.Equal("BST_FiveDigits", reopened.Config[OBSConst.SupplementType]);
            // Filtering the static list by producer checks that it now holds the single EAN 13
            // index, not the value name typed earlier.
            Assert.Equal(new[] { "EAN 13" }, PluginAPI.ListIndex.Where(i => i.PluginProducer == reopened.FriendlyName).Select(i => i.Name));
        }

        [Fact]
        public void BarcodeWorkflowSplitsAScanIntoOneOutputFilePerBarcode()
        {
            string input = Path.Combine(_dir, "in"), output = Path.Combine(_dir, "out");
            Directory.CreateDirectory(input);
            Directory.CreateDirectory(output);
            // Barcodes sit on pages one and four, so the batch splits into pages one to three and
            // four to five; nocode.tif has no barcode on its first page.
            Tiff(Path.Combine("in", "batch.tif"), BarcodePage("DOC-001"), TextPage("page two"), TextPage("page three"), BarcodePage("DOC-002"), TextPage("page five"));
            Tiff(Path.Combine("in", "nocode.tif"), TextPage("no barcode"));
            var barcode = new Index { Name = "Code", Type = "barcode", PluginProducer = "Bar Code Manager Pro", Value = "", IsMandatory = true };
            // The mandatory Code index matches BarCodeValueName1 in the splitter step and the
            // output's DocumentNaming, so each file is named by its barcode.
            Workflow workflow = SaveWorkflow(new List<Index> { barcode },
                new WorkflowPlugin { Name = "OBSPluginInputLocalFolder", Config = Dict("path", input, "format", "TIF", "recursive", "False"), Outputs = new List<Output>(), IsStartable = true },
                new WorkflowPlugin { Name = OBSConst.VelvaTec, Config = Dict("CodeBarType", "CODE 128", "CodeBarSeparator", "", "BarCodeValueName1", "Code"), Outputs = new List<Output>(), IsStartable = true },
                new WorkflowPlugin
                {
                    Name = "OBSPluginOutputWindowsFolder", Config = new XmlSerializableDictionary<string, string>(), IsStartable = true,
                    Outputs = new List<Output> { new WindowsOutput { RootFolder = output, DocFormat = "TIF", DocType = "Default", XMLFileIndex = "False", ReplaceExistingFile = "False", DocumentNaming = new Naming("Code", "", ""), FolderNaming = new Naming("", "", ""), IsConfiguredModel = true } }
                });

            WorkflowRunTests.RunOnce(workflow);

            Assert.Equal(new[] { "DOC-001.tif", "DOC-002.tif" }, Directory.GetFiles(output, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
            // Three and two pages follow from the split: DOC-001 takes pages one to three and
            // DOC-002 pages four and five.
            Assert.Equal(new[] { 3, 2 }, new[] { "DOC-001.tif", "DOC-002.tif" }.Select(n => PageCount(Path.Combine(output, n))));
            // The scan with no barcode on its first page is the only file left, in Cancel.
            Assert.Equal(Path.Combine(input, "Cancel"), Path.GetDirectoryName(Assert.Single(Directory.GetFiles(input, "*.tif", SearchOption.AllDirectories))));
        }

        // ---------- 014 LAD model configuration and the LAD plugin ----------

        /// <summary>
        /// A LAD model made as the model configuration makes it: named (ModelNameViewModel), its
        /// sample document chosen (the view model's LoadFileForModel, which the file dialog calls),
        /// an identifier and an index added as their windows add them, then saved
        /// (ModelConfigurationViewModel.SaveCommand, whose confirmation is answered).
        /// </summary>
        private string MakeModel(string name, string keyWord, string sample, out List<string> messages)
        {
            var window = new frmModel();
            ModelConfigurationViewModel viewModel = window.ViewModel;
            var naming = new frmModelName(null, viewModel);
            // IsNewModel is set before the name is saved, so the saved name becomes a new model
            // whose Id names its folder.
            viewModel.IsNewModel = true;
            naming.ViewModel.ConfiguredModel.DisplayName = name;
            naming.ViewModel.SaveCommand.Execute(null);
            string id = viewModel.SelectedConfiguredModel.Id;
            // The model folder is queued for cleanup as soon as its Id is known, so Dispose
            // removes it even if a later step fails.
            _cleanup.Add(Path.Combine(OBSConst.MODELS_PATH, id));
            typeof(ModelConfigurationViewModel).GetMethod("LoadFileForModel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewModel, new object[] { sample });
            // What the preview reads from the sample when it loads it.
            viewModel.CurrentModel.XResolution = 150;
            viewModel.CurrentModel.YResolution = 150;
            // The identifier looks for the keyword on the page; the index reads an integer named
            // Number over the full page of page 1.
            viewModel.CurrentModel.Identificateurs.Add(new IdentifierModel { SearchMode = EnumModel.SearchMode.SearchModePage, KeyWord = keyWord, ResultZone = new Zone(40, 30, 300, 40) });
            viewModel.CurrentModel.Indexes.Add(new IndexModel { Nom = "Number", TypeIndex = EnumModel.IndexType.Integer, SearchMode = EnumModel.SearchMode.FullPage, SelectedPage = "1" });

            var shown = new List<string>();
            // Saving asks for confirmation; the first button is clicked, and the texts shown are
            // returned to the caller.
            AnsweringMessageBoxes(shown, () => viewModel.SaveCommand.Execute(null));
            messages = shown;
            window.Dispose();
            return id;
        }

        [Fact]
        public void ModelConfigurationSavesTheModelFileBesideItsSampleDocument()
        {
            string sample = Tiff("facture.tif", TextPage("BORDEREAU", "Number 4711"));

            List<string> messages;
            string id = MakeModel("Bordereau", "BORDEREAU", sample, out messages);

            // Only one message, the save confirmation, is expected.
            Assert.Single(messages);
            string folder = Path.Combine(OBSConst.MODELS_PATH, id);
            // The model is saved as <DisplayName>.xml inside the folder named by its Id.
            Model model = Model.LoadModel(Path.Combine(folder, "Bordereau.xml"));
            Assert.Equal(id, model.Id);
            Assert.Equal("BORDEREAU", model.Identifiers.Single().KeyWord);
            Assert.Equal("Number", model.IndexesLad.Single().Name);
            Assert.Equal(EnumModel.IndexType.Integer, model.IndexesLad.Single().Type);
            // DocmentPath is relative to the model folder, and the sample copy must exist there.
            Assert.True(File.Exists(Path.Combine(folder, model.DocmentPath)));
            Assert.Equal(id, Utility.GetSelectedModels(id).Single().Id);
        }

        [Fact]
        public void LadWorkflowRecognisesTheDocumentByItsModelAndReadsItsIndex()
        {
            List<string> messages;
            // The sample reads 1234 and the scan reads 4711 under the same keyword, so a result of
            // 4711 shows that the index is read from the scan and not from the sample.
            string id = MakeModel("Bordereau", "BORDEREAU", Tiff("sample.tif", TextPage("BORDEREAU", "Number 1234")), out messages);
            var plugin = new AlveDex.AlveDex();
            // SaveSettings with this one Id stores it under TYPE_OF_MODEL and adds the model's
            // Number index to PluginAPI.ListIndex under LAD Manager.
            plugin.SaveSettings(new[] { id }, false);
            Assert.Equal(id, plugin.Config[OBSConst.TYPE_OF_MODEL]);
            Assert.Equal("Number", PluginAPI.ListIndex.Single(i => i.PluginProducer == IndexAPI.PluginProducerLadManager).Name);
            // The workflow gets a copy of the list, so its index list includes the LAD index.
            Workflow workflow = SaveWorkflow(new List<Index>(PluginAPI.ListIndex),
                new WorkflowPlugin { Name = OBSConst.AlveDex, Config = plugin.Config, Outputs = new List<Output>(), IsStartable = true });

            var doc = new Document(new FileInfo(Tiff("scan.tif", TextPage("BORDEREAU", "Number 4711")))) { WorkflowName = workflow.Name };
            // An index from another producer must come through unchanged next to Number.
            doc.Indexes.Add(new Index { Name = "Client", Type = "FileToIndex", PluginProducer = "File Name To Index", Value = "Dupont" });
            var queue = new DocumentQueue();
            queue.Queue.Enqueue(doc);
            plugin.start(ref queue);

            Document recognised = queue.Queue.Single();
            Assert.False(recognised.IsIgnored);
            Assert.Equal(id, recognised.IdLadModel);
            Assert.Equal("4711", recognised.Indexes.Single(i => i.Name == "Number").Value);
            Assert.Equal("Dupont", recognised.Indexes.Single(i => i.Name == "Client").Value);
        }

        [Fact]
        public void DocumentTheSplitterCannotTakeGoesToCancelAndLeavesTheBatch()
        {
            // No saved workflow of that name: the splitter has no settings to read.
            string scan = Tiff("scan.tif", TextPage("BORDEREAU"));
            // This document is already ignored; it must come out as the very same object, the only
            // one left in the queue.
            var kept = new Document(new FileInfo(Tiff("done.tif", TextPage("x")))) { IsIgnored = true };
            var queue = new DocumentQueue();
            queue.Queue.Enqueue(new Document(new FileInfo(scan)) { WorkflowName = "NoSuchWorkflow" + Guid.NewGuid().ToString("N") });
            queue.Queue.Enqueue(kept);

            new VelvaTec.VelvaTec().start(ref queue);

            Assert.Same(kept, queue.Queue.Single());
            // The rejected scan is moved out of _dir into a Cancel folder beside it.
            Assert.False(File.Exists(scan));
            Assert.True(File.Exists(Path.Combine(_dir, "Cancel", "scan.tif")));
        }

        // ---------- the host ----------

        private static XmlSerializableDictionary<string, string> Dict(params string[] pairs)
        {
            // Arguments alternate key and value, so their count must be even; for example ("path",
            // p, "format", "TIF") gives two entries.
            var dict = new XmlSerializableDictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2)
                dict.Add(pairs[i], pairs[i + 1]);
            return dict;
        }

        /// <summary>The workflow written to the workspace (the splitters read their step there) and read back.</summary>
        private Workflow SaveWorkflow(List<Index> indexes, params WorkflowPlugin[] steps)
        {
            // A random name keeps runs from sharing a .wf, and the file is queued for cleanup
            // before it is written.
            var workflow = new Workflow { Name = "WF" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            workflow.WorkflowConfiguration.WorkflowPlugins.AddRange(steps);
            workflow.WorkflowConfiguration.ListIndex.AddRange(indexes);
            string file = OBSConst.WORKFLOWS_FOLDER + workflow.Name + ".wf";
            Directory.CreateDirectory(OBSConst.WORKFLOWS_FOLDER);
            _cleanup.Add(file);
            Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, file));
            return WorkflowAPI.LoadWorkflowFromXMLWithoutChange(file);
        }

        /// <summary>Runs the action; every message box it opens is answered with its first button and its text kept.</summary>
        private static void AnsweringMessageBoxes(List<string> texts, Action action)
        {
            // The timer ticks on the UI thread's message loop, so it fires only while the action
            // pumps messages, such as inside a modal box; ToList copies the boxes because
            // answering one changes OpenForms.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    texts.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
                    Button first = ((Button[])box.GetType().GetField("buttons", flags).GetValue(box)).FirstOrDefault(b => b != null);
                    if (first != null) first.PerformClick(); else box.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        // ---------- pages ----------

        private string Tiff(string name, params Bitmap[] pages)
        {
            // Pages are written into _dir, so every drawn file goes when the folder is deleted in
            // Dispose.
            return TestPages.Tiff(_dir, name, pages);
        }
    }
}
