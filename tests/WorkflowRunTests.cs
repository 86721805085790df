/*
 * Runs the first workflow end to end and checks its plugins one by one. Workflows are built from
 * input, file-name and output steps, written to the workspace and read back, then polled once
 * through the desktop runtime; the results are read from per-test input and output folders under a
 * new temp root. Dispose removes that root and the workflow files written into the shared
 * workflows folder. Other tests drive the settings forms, the file-name split, portal output
 * validation, spool keywords, cancel-folder handling of ignored documents, and a hand-written
 * multi-page TIFF converted to PDF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using TalraZo;
using Xunit;
using Index = DRADEZA.Index;

namespace OBS.Tests
{
    /// <summary>
    /// The first workflow that runs: 025 folder input, 016 file name and 015 spool processing, 020
    /// TIFF to PDF, 021 Windows folder output. The runs go through the desktop program's runtime
    /// (013 WorkflowRunTime, not in service mode) with the free plugins loaded from the bin folder;
    /// the paid spool plugin is constructed directly, since the licence refuses it.
    /// </summary>
    [Collection("workspace")]
    public class WorkflowRunTests : IDisposable
    {
        /// <summary>
        /// The producer name the file-name plugin stamps on its indexes. It is used both to build
        /// indexes and to filter PluginAPI.ListIndex.
        /// </summary>
        private const string FileName2Index = "File Name To Index";
        private readonly string root;
        private readonly string input;
        private readonly string output;
        /// <summary>
        /// Workflow files are written to the shared workflows folder, outside root, so Dispose
        /// deletes each one by name.
        /// </summary>
        private readonly List<string> workflowFiles = new List<string>();

        public WorkflowRunTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            // Reset for each test because the settings forms add their indexes to this shared
            // static list, and two tests assert on its content.
            PluginAPI.ListIndex = new List<Index>();
            // For example "obswf" followed by 8 hex digits, giving a root of its own for each test
            // instance.
            root = Path.Combine(Path.GetTempPath(), "obswf" + Guid.NewGuid().ToString("N").Substring(0, 8));
            input = Path.Combine(root, "in");
            output = Path.Combine(root, "out");
            Directory.CreateDirectory(input);
            Directory.CreateDirectory(output);
        }

        /// <summary>
        /// xUnit calls this after each test. The recursive delete also removes any Cancel folder
        /// left in the input folder.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(root, true);
            workflowFiles.ForEach(File.Delete);
        }

        // ---------- the host ----------

        /// <summary>
        /// One poll of the desktop program's runtime (013 WorkflowRunTime) on the saved workflow,
        /// with the plugins PluginManager loads from the bin folder, as the workflow list starts it.
        /// </summary>
        internal static void RunOnce(Workflow workflow)
        {
            // Plugins are loaded again on each run, so the runtime finds them from the bin folder
            // as the desktop program does.
            PluginManager.init(false, false);
            SolleLor.WorkflowRunTime runtime = new SolleLor.WorkflowRunTime { Workflow = workflow };
            runtime.OnStateChanged += (sender, e) => { };
            // start followed at once by stop gives a single poll. The tests then read the folders
            // as that poll left them.
            runtime.start();
            runtime.stop();
        }

        // ---------- workflows as the desktop program saves them ----------

        private static XmlSerializableDictionary<string, string> Dict(params string[] pairs)
        {
            XmlSerializableDictionary<string, string> dict = new XmlSerializableDictionary<string, string>();
            // Values are read in key, value pairs. For example Dict("path", p, "format", "TIF")
            // gives {path: p, format: TIF}; an odd count throws IndexOutOfRangeException on the
            // last key.
            for (int i = 0; i < pairs.Length; i += 2)
                dict.Add(pairs[i], pairs[i + 1]);
            return dict;
        }

        private WorkflowPlugin LocalFolderStep(string format = "TIF", bool recursive = false)
        {
            // bool.ToString() gives "True" or "False". The settings test shows the form reading
            // that text back as a checked box.
            return new WorkflowPlugin { Name = "OBSPluginInputLocalFolder", Config = Dict("path", input, "format", format, "recursive", recursive.ToString()), Outputs = new List<Output>(), IsStartable = true };
        }

        private static WorkflowPlugin FileNameStep(string separator, params string[] names)
        {
            XmlSerializableDictionary<string, string> config = Dict("Separator", separator);
            // Names are numbered from 1. FileNameStep("_", "Client", "Facture") saves Separator
            // "_", IndexName1 Client and IndexName2 Facture.
            for (int i = 0; i < names.Length; i++)
                config.Add("IndexName" + (i + 1), names[i]);
            return new WorkflowPlugin { Name = "OBSPluginProcessingFileName2Index", Config = config, Outputs = new List<Output>(), IsStartable = true };
        }

        private WindowsOutput FolderOutput(string documentNaming, string folderNaming, bool xml = true, bool replace = false)
        {
            // Flags are stored as "True"/"False" strings. The document and folder namings take a
            // pattern of index names, as the naming test shows.
            return new WindowsOutput
            {
                RootFolder = output,
                DocFormat = "TIF",
                DocType = "Default",
                XMLFileIndex = xml.ToString(),
                ReplaceExistingFile = replace.ToString(),
                DocumentNaming = new Naming(documentNaming, "", ""),
                FolderNaming = new Naming(folderNaming, "", ""),
                IsConfiguredModel = true,
            };
        }

        private static WorkflowPlugin WindowsFolderStep(WindowsOutput windowsOutput)
        {
            // The output step keeps its settings in Outputs, and its Config stays empty.
            return new WorkflowPlugin { Name = "OBSPluginOutputWindowsFolder", Config = new XmlSerializableDictionary<string, string>(), Outputs = new List<Output> { windowsOutput }, IsStartable = true };
        }

        /// <summary>
        /// The indexes 016's settings add (type FileToIndex, produced by "File Name To Index"); the
        /// workflow is written to the workspace and read back, as the runtime gets it.
        /// </summary>
        private Workflow SavedWorkflow(string[] fileNameIndexes, params WorkflowPlugin[] steps)
        {
            Workflow workflow = new Workflow { Name = "WF" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            workflow.WorkflowConfiguration.WorkflowPlugins.AddRange(steps);
            foreach (string name in fileNameIndexes)
                workflow.WorkflowConfiguration.ListIndex.Add(new Index { Name = name, Type = "FileToIndex", PluginProducer = FileName2Index, Value = "", IsMandatory = true });
            string file = OBSConst.WORKFLOWS_FOLDER + workflow.Name + ".wf";
            Directory.CreateDirectory(OBSConst.WORKFLOWS_FOLDER);
            // Recorded before saving, so Dispose removes the file even when the save assert fails.
            workflowFiles.Add(file);
            Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, file));
            // The copy read back is returned, so each run works only on what survives
            // serialisation.
            return WorkflowAPI.LoadWorkflowFromXMLWithoutChange(file);
        }

        private string Drop(string name, string content = null)
        {
            string path = Path.Combine(input, name);
            // Content defaults to the file's own name, so every dropped file has distinct bytes.
            File.WriteAllText(path, content ?? name);
            return path;
        }

        private static Dictionary<string, string> XmlIndex(string path)
        {
            // Each Data entry becomes Id → Value; a repeated Id would throw on ToDictionary.
            return ObjectXMLSerializer<DataIndex>.Load(path).Data.ToDictionary(d => d.Id, d => d.Value);
        }

        private static string[] Files(string folder)
        {
            // Paths become relative with forward slashes and are sorted ordinally. "Cancel/…"
            // sorts before "notes.pdf" because 'C' < 'n', and "F043.TIF" before "F043.xml" because
            // 'T' < 'x'.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        // ---------- the plugins in the build ----------

        [Fact]
        public void PluginManagerFindsTheFivePluginsInTheBinFolder()
        {
            PluginManager.init(false, false);

            Assert.IsType<OBSPluginInputLocalFolder.OBSPluginInputLocalFolder>(PluginManager.PluginsInput["OBSPluginInputLocalFolder"]);
            Assert.True(PluginManager.PluginsProcessing.ContainsKey("OBSPluginProcessingFileName2Index"));
            Assert.True(PluginManager.PluginsProcessing.ContainsKey("OBSPluginProcessingSpoolPrint"));
            Assert.True(PluginManager.PluginsConversion.ContainsKey("OBSPluginConversionTIFFtoPDF"));
            Assert.True(PluginManager.PluginsOutput.ContainsKey("OBSPluginOutputWindowsFolder"));
            // A subset check, so more free plugins may be loaded; only these four must be among
            // them.
            Assert.Subset(new HashSet<string>(PluginManager.PluginsFree.Keys), new HashSet<string> { "OBSPluginInputLocalFolder", "OBSPluginProcessingFileName2Index", "OBSPluginConversionTIFFtoPDF", "OBSPluginOutputWindowsFolder" });
            // The spool plugin is listed as not free, which is why the spool tests build it
            // directly.
            Assert.True(PluginManager.PluginsNotFree.ContainsKey("OBSPluginProcessingSpoolPrint"));
            // The runtime's conversion for a TIF input archived as PDF.
            Assert.Equal("OBSPluginConversionTIFFtoPDF", LicenceManager.GetAppropriateConversionPlugin("TIF", "PDF").Name);
        }

        // ---------- the settings ----------

        [Fact]
        public void SettingsFormsShowTheSavedConfigAndSaveWhatIsEntered()
        {
            OBSPluginInputLocalFolder.OBSPluginInputLocalFolder folder = new OBSPluginInputLocalFolder.OBSPluginInputLocalFolder();
            folder.Config = Dict("path", input, "format", "TIF", "recursive", "True");
            folder.FillAdminUI();
            // The saved "True" comes back as a checked recursive box next to the saved path and
            // filter.
            Assert.Equal(new object[] { input, "TIF", true }, new object[] { folder.frmLocalFolder.accessPath, folder.frmLocalFolder.acessFilter, folder.frmLocalFolder.acessRecursive });
            folder.frmLocalFolder.acessFilter = "PDF";
            // The form is shown before Validate is clicked, as a user would see it.
            folder.AdminUI.Show();
            folder.frmLocalFolder.BtnValidate.PerformClick();
            Assert.True(folder.IsConfigured);
            // Only the filter changed, so the rewritten Config differs from the saved one by
            // format alone.
            Assert.Equal(Dict("path", input, "format", "PDF", "recursive", "True"), folder.Config);

            OBSPluginProcessingFileName2Index.OBSPluginProcessingFileName2Index fileName = new OBSPluginProcessingFileName2Index.OBSPluginProcessingFileName2Index();
            fileName.Config = Dict("Separator", "-", "IndexName1", "Client");
            fileName.FillAdminUI();
            OBSPluginProcessingFileName2Index.frmFileNameToIndex form = (OBSPluginProcessingFileName2Index.frmFileNameToIndex)fileName.AdminUI;
            Assert.Equal(new[] { " ", "+", "-", "_" }, form.CmbSeparator.Items.Cast<string>());
            // Only IndexName1 was saved, so slot 2 starts empty.
            Assert.Equal(new[] { "-", "Client", "" }, new[] { form.CmbSeparator.Text, form.GetIndexValue(1), form.GetIndexValue(2) });
            form.FillIndexValueName(2, "Facture");
            form.Show();
            form.BtnValider.PerformClick();
            Assert.True(fileName.IsConfigured);
            // A third slot is saved empty even though only two names were entered.
            Assert.Equal(new[] { "-", "Client", "Facture", "" }, new[] { fileName.Config["Separator"], fileName.Config["IndexName1"], fileName.Config["IndexName2"], fileName.Config["IndexName3"] });
            // PluginAPI.ListIndex gains one file-name index for each name entered, in slot order.
            Assert.Equal(new[] { "Client", "Facture" }, PluginAPI.ListIndex.Where(i => i.Type == "FileToIndex" && i.PluginProducer == FileName2Index).Select(i => i.Name));
        }

        // ---------- the runs ----------

        [Fact]
        public void DroppedFilesComeOutRenamedInTheOutputFolderWithTheirXmlIndex()
        {
            Drop("Dupont_F042.tif", "scan 42");
            Drop("Martin_F043.TIF", "scan 43");
            // Files are split at "_" into Client and Facture; the folder is named after Client and
            // the document after Facture. A file <client>_F042.tif lands at <client>/F042.tif.
            Workflow workflow = SavedWorkflow(new[] { "Client", "Facture" },
                LocalFolderStep(), FileNameStep("_", "Client", "Facture"), WindowsFolderStep(FolderOutput("Facture", "Client")));

            RunOnce(workflow);

            // The extension keeps its case: a .TIF input comes out as F043.TIF, with its index
            // file as F043.xml.
            Assert.Equal(new[] { "Dupont/F042.tif", "Dupont/F042.xml", "Martin/F043.TIF", "Martin/F043.xml" }, Files(output));
            Assert.Equal("scan 42", File.ReadAllText(Path.Combine(output, "Dupont", "F042.tif")));
            Assert.Equal(new Dictionary<string, string> { { "Client", "Dupont" }, { "Facture", "F042" } }, XmlIndex(Path.Combine(output, "Dupont", "F042.xml")));
            // Both documents have left the input folder after the single poll.
            Assert.Empty(Files(input));
        }

        [Fact]
        public void OtherFormatsStayAndNamesWithTooFewPartsGoToCancelOnce()
        {
            Drop("notes.pdf");
            Drop("Dupont.tif");
            Drop("Martin_F043.tif");
            // Recursive input, so the second poll also walks into subfolders, the Cancel folder
            // included. No index files are written.
            Workflow workflow = SavedWorkflow(new[] { "Client", "Facture" },
                LocalFolderStep(recursive: true), FileNameStep("_", "Client", "Facture"), WindowsFolderStep(FolderOutput("Facture", "Client", xml: false)));

            RunOnce(workflow);
            // The next poll, recursive, leaves the Cancel folder alone.
            RunOnce(workflow);

            // The PDF does not match the TIF filter and stays. A name with one part for two
            // indexes is set aside in Cancel, and only once despite the second poll.
            Assert.Equal(new[] { "Cancel/Dupont.tif", "notes.pdf" }, Files(input));
            Assert.Equal(new[] { "Martin/F043.tif" }, Files(output));

            // A file whose name only begins like the Cancel folder is taken.
            Drop("Cancellation_F044.tif");
            // "Cancellation_F044" splits normally, so its folder is named Cancellation, next to
            // the earlier output.
            RunOnce(workflow);

            Assert.Equal(new[] { "Cancellation/F044.tif", "Martin/F043.tif" }, Files(output));
        }

        [Fact]
        public void AnUnreadableTiffOfABatchGoesToCancelOnceAndTheOthersAreConvertedToPdf()
        {
            // A batch of several documents, as a splitting step hands it on; the unreadable one first.
            List<string> files = new List<string> { Drop("Bad_F041.tif", "not an image") };
            // Blank 300x100 bitmaps saved as TIFF give readable images next to the unreadable text
            // file.
            foreach (string name in new[] { "Dupont_F042.tif", "Martin_F043.tif" })
                using (Bitmap page = new Bitmap(300, 100))
                {
                    files.Add(Path.Combine(input, name));
                    page.Save(files.Last(), System.Drawing.Imaging.ImageFormat.Tiff);
                }
            DocumentQueue queue = new DocumentQueue();
            files.ForEach(file => queue.Queue.Enqueue(new Document(new FileInfo(file)) { WorkflowName = "Lot" }));
            // The conversion and its settings as the runtime takes them for a TIF input archived as PDF.
            MSMQConfigurationManager.LoadSettings();
            PluginManager.init(false, false);
            // The conversion is looked up by input and output format, the same way the runtime
            // chooses it.
            PluginConversion conversion = LicenceManager.GetAppropriateConversionPlugin("TIF", "PDF");
            conversion.Config = Dict("DocQuality", "Standard", "DocType", "Text/Image");

            conversion.start(ref queue);
            // The runtime moves ignored documents into a Cancel folder inside the input folder and
            // drops them from the queue. Only the two PDFs remain.
            new SolleLor.WorkflowRunTime().IgnoredDocument(ref queue);

            Assert.Equal(new[] { "Dupont_F042.pdf", "Martin_F043.pdf" }, queue.Queue.Select(d => d.File.Name).OrderBy(n => n));
            Assert.All(queue.Queue, d => Assert.True(d.File.Exists && !d.IsIgnored));
            // Only the unreadable file is in Cancel, although it came first in the batch; the
            // documents after it were still converted.
            Assert.Equal(new[] { "Bad_F041.tif" }, Directory.GetFiles(Path.Combine(input, "Cancel")).Select(Path.GetFileName));

            // The "Default" type, as the scan wizard sets it on a PDF output, converts too.
            string tif = Path.Combine(input, "Durand_F044.tif");
            using (Bitmap page = new Bitmap(300, 100))
                page.Save(tif, System.Drawing.Imaging.ImageFormat.Tiff);
            queue = new DocumentQueue();
            queue.Queue.Enqueue(new Document(new FileInfo(tif)) { WorkflowName = "Lot" });
            // DocType "Default" with no quality setting must still produce a PDF.
            conversion.Config = Dict("DocType", "Default");
            conversion.start(ref queue);
            Assert.Equal("Durand_F044.pdf", queue.Queue.Single().File.Name);
            Assert.False(queue.Queue.Single().IsIgnored);
        }

        [Fact]
        public void AnIgnoredXpsWhosePdfNameIsTakenInCancelGoesThereUnderTheNextName()
        {
            // A PDF of the same name already sits in Cancel, so the ignored document cannot take
            // that name.
            Directory.CreateDirectory(Path.Combine(input, "Cancel"));
            File.WriteAllText(Path.Combine(input, "Cancel", "Scan.pdf"), "earlier");
            DocumentQueue queue = new DocumentQueue();
            queue.Queue.Enqueue(new Document(new FileInfo(Drop("Scan.xps"))) { IsIgnored = true, WorkflowName = "WF" });
            MSMQConfigurationManager.LoadSettings();

            // The XPS document is set aside under a PDF name. Scan.pdf is taken, so it becomes
            // Scan1.pdf and the earlier file keeps its content.
            new SolleLor.WorkflowRunTime().IgnoredDocument(ref queue);

            Assert.Equal(new[] { "Cancel/Scan.pdf", "Cancel/Scan1.pdf" }, Files(input));
            Assert.Equal("earlier", File.ReadAllText(Path.Combine(input, "Cancel", "Scan.pdf")));
        }

        [Fact]
        public void NamingPatternsTakeTheSystemDateAndTheIndexes()
        {
            Drop("Dupont_F042.tif");
            Workflow workflow = SavedWorkflow(new[] { "Client", "Facture" },
                LocalFolderStep(), FileNameStep("_", "Client", "Facture"),
                WindowsFolderStep(FolderOutput("Date SystèmeJJMMAAAA@[-]@Facture@Client", "Année Système/Client#Facture")));
            // Computed before the run, in the same form the pattern's JJMMAAAA yields.
            string day = DateTime.Now.ToString("ddMMyyyy", CultureInfo.InvariantCulture);

            RunOnce(workflow);

            string folder = DateTime.Now.ToString("yyyy") + "/DupontF042/";
            // For a file <client>_F042.tif this gives <year>/<client>F042/<day>-F042<client>, as
            // both the .tif and its .xml.
            Assert.Equal(new[] { folder + day + "-F042Dupont.tif", folder + day + "-F042Dupont.xml" }, Files(output));
        }

        [Fact]
        public void AnExistingOutputFileIsKeptUnlessTheOutputReplacesIt()
        {
            Directory.CreateDirectory(Path.Combine(output, "Dupont"));
            File.WriteAllText(Path.Combine(output, "Dupont", "F042.tif"), "old");
            File.WriteAllText(Path.Combine(output, "Dupont", "F042.xml"), "old");
            Drop("Dupont_F042.tif", "new");
            Workflow keep = SavedWorkflow(new[] { "Client", "Facture" },
                LocalFolderStep(), FileNameStep("_", "Client", "Facture"), WindowsFolderStep(FolderOutput("Facture", "Client")));

            // The output does not replace existing files, and F042.tif and F042.xml are already
            // there.
            RunOnce(keep);

            // The document and its index take the first free numbered name together.
            Assert.Equal(new[] { "Dupont/F042.tif", "Dupont/F042.xml", "Dupont/F0420.tif", "Dupont/F0420.xml" }, Files(output));
            Assert.Equal("old", File.ReadAllText(Path.Combine(output, "Dupont", "F042.tif")));
            // 0 is appended to the base name: F042 becomes F0420 for the document and its index
            // together.
            Assert.Equal("new", File.ReadAllText(Path.Combine(output, "Dupont", "F0420.tif")));

            Drop("Dupont_F042.tif", "newer");
            Workflow replace = SavedWorkflow(new[] { "Client", "Facture" },
                LocalFolderStep(), FileNameStep("_", "Client", "Facture"), WindowsFolderStep(FolderOutput("Facture", "Client", xml: false, replace: true)));

            // This output replaces files and writes no index, so F042.tif is overwritten and no
            // new .xml appears.
            RunOnce(replace);

            Assert.Equal("newer", File.ReadAllText(Path.Combine(output, "Dupont", "F042.tif")));
            // Still four files: the replace added nothing next to the existing ones.
            Assert.Equal(4, Files(output).Length);

            // A document name taken without its index file: both take the next free name.
            Directory.CreateDirectory(Path.Combine(output, "Martin"));
            File.WriteAllText(Path.Combine(output, "Martin", "F043.tif"), "old");
            Drop("Martin_F043.tif", "new");

            // Only F043.tif was taken, yet the index file also moves to the numbered name, so the
            // pair stays F0430.tif and F0430.xml.
            RunOnce(keep);

            Assert.Equal(new[] { "Martin/F043.tif", "Martin/F0430.tif", "Martin/F0430.xml" }, Files(output).Where(f => f.StartsWith("Martin/")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(output, "Martin", "F0430.tif")));
        }

        // ---------- 016: the file name split ----------

        [Fact]
        public void FileNameIsSplitAtTheSavedSeparatorOrAtSpacesWhenItIsEmpty()
        {
            OBSPluginProcessingFileName2Index.OBSPluginProcessingFileName2Index plugin = new OBSPluginProcessingFileName2Index.OBSPluginProcessingFileName2Index();
            Func<string, string, string[]> split = (separator, fileName) =>
            {
                // Two index names, A and B, are configured, while the document also carries an
                // index "Other" that the plugin does not fill.
                plugin.Config = Dict("Separator", separator, "IndexName1", "A", "IndexName2", "B");
                Document doc = new Document(new FileInfo(Path.Combine(input, fileName)))
                {
                    Indexes = new List<Index> { new Index("A", "", "FileToIndex", FileName2Index), new Index("Other", "x", "text"), new Index("B", "", "FileToIndex", FileName2Index) },
                };
                DocumentQueue queue = new DocumentQueue();
                queue.Queue.Enqueue(doc);
                plugin.start(ref queue);
                Document result = Assert.Single(queue.Queue);
                // Only file-name indexes from this producer are filled, in order, so "Other" keeps
                // x. null marks a document set aside.
                return result.IsIgnored ? null : new[] { result.Indexes[0].Value, result.Indexes[1].Value, result.Indexes[2].Value };
            };

            // Split at "-": the empty part between the doubled dashes is skipped and the extension
            // dropped. A takes the first part, B the second, and the extra part is ignored.
            Assert.Equal(new[] { "Dupont", "x", "F042" }, split("-", "Dupont--F042-extra.pdf"));
            // An empty separator splits at spaces instead.
            Assert.Equal(new[] { "Dupont", "x", "F042" }, split("", "Dupont F042.pdf"));
            // A name with no "-" gives one part for two indexes, so the document is set aside.
            Assert.Null(split("-", "Dupont F042.pdf"));
        }

        [Fact]
        public void APortalOutputIsValidOnlyWhenEveryFileNameIndexIsMapped()
        {
            // Both file-name indexes of the workflow must be mapped by the portal output for it to
            // be valid.
            PluginAPI.ListIndex = new List<Index> { new Index("Client", "", "FileToIndex", FileName2Index), new Index("Facture", "", "FileToIndex", FileName2Index) };
            Func<string[], bool> valid = mapped =>
            {
                // The output maps indexes by name, so a mapping on a name the workflow no longer
                // has counts as unmapped.
                PortalOutput portalOutput = new PortalOutput { Indexes = mapped.Select(name => new Index(name, "", "FileToIndex", FileName2Index)).ToList() };
                PluginAPI.PluginOutputOBPortal = new OBSPluginOutputOBPortal.OBSPluginOutputOBPortal { Outputs = new List<Output> { portalOutput } };
                new OBSPluginProcessingFileName2Index.OBSPluginProcessingFileName2Index().ValidateObsPluginOutputObPortal();
                return portalOutput.IsValide;
            };
            try
            {
                Assert.True(valid(new[] { "Client", "Facture" }));
                // "Facture" renamed while the output still maps the old name.
                Assert.False(valid(new[] { "Client", "Ancien" }));
            }
            finally
            {
                // This static is shared by every test, so it is cleared even when an assert fails.
                PluginAPI.PluginOutputOBPortal = null;
            }
        }

        // ---------- 015: the spool keywords ----------

        private static string PdfWithKeywords(string folder, string name, string keywords)
        {
            string path = Path.Combine(folder, name);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                // Keywords go into the PDF's document information. iTextSharp takes metadata only
                // before Open, so AddKeywords comes first.
                iTextSharp.text.Document doc = new iTextSharp.text.Document();
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, stream);
                if (keywords != null)
                    doc.AddKeywords(keywords);
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("spool"));
                doc.Close();
            }
            return path;
        }

        [Fact]
        public void SpoolKeywordsFillTheSpoolIndexesInOrderAndAWrongCountIsIgnored()
        {
            // Ignored documents are reported to the message queue: a queue of this test's own.
            string queue = PreferencesManager.GetValueOfAttribute("OBS_QUEUE");
            // A private queue path with a unique suffix. The saved value is put back at the end of
            // the test.
            PreferencesManager.SetAttributeValue("OBS_QUEUE", @".\private$\obswf" + Guid.NewGuid().ToString("N").Substring(0, 6));
            OBSPluginProcessingSpoolPrint.OBSPluginProcessingSpoolPrint plugin = new OBSPluginProcessingSpoolPrint.OBSPluginProcessingSpoolPrint();
            // The spool type and "#" as separator; the keywords are split at that separator.
            plugin.Config = Dict("SpoolType", "Facture", "SpoolSeparator", "#");
            Func<string, Document> spool = keywords =>
            {
                Document doc = new Document(new FileInfo(PdfWithKeywords(input, Guid.NewGuid().ToString("N") + ".pdf", keywords)))
                {
                    WorkflowName = "WF",
                    Indexes = new List<Index> { new Index("Numero", "", "SpoolPrint", "Spool Manager"), new Index("Lot", "7", "text"), new Index("Client", "", "SpoolPrint", "Spool Manager") },
                };
                DocumentQueue queue = new DocumentQueue();
                queue.Queue.Enqueue(doc);
                plugin.start(ref queue);
                return Assert.Single(queue.Queue);
            };

            // " A12 # Du:pont " is split at #, and each part is trimmed with the colon removed.
            // The filled indexes then come after Lot in the document's list.
            Document filled = spool(" A12 # Du:pont ");
            Assert.False(filled.IsIgnored);
            Assert.Equal(new[] { "Lot=7", "Numero=A12", "Client=Dupont" }, filled.Indexes.Select(i => i.Name + "=" + i.Value));
            // The separator is copied into the document's properties.
            Assert.Equal("#", filled.Properties["SpoolSeparator"]);

            // Three parts for two spool indexes, and no keywords at all, both set the document
            // aside.
            Assert.True(spool("A12#Dupont#extra").IsIgnored);
            Assert.True(spool(null).IsIgnored);
            PreferencesManager.SetAttributeValue("OBS_QUEUE", queue);
        }

        [Fact]
        public void SpoolTypeSavedInTheWorkspaceIsChosenInTheSettings()
        {
            Directory.CreateDirectory(OBSConst.SPOOLPRINT_FOLDER);
            string type = "Facture" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = OBSConst.SPOOLPRINT_FOLDER + type + ".setting";
            // A spool type file with separator "#" and index names Numero and Client; the
            // remaining ten names are empty.
            ObjectXMLSerializer<SpoolType>.Save(new SpoolType(type, "#", "Numero", "Client", "", "", "", "", "", "", "", ""), file);
            try
            {
                OBSPluginProcessingSpoolPrint.OBSPluginProcessingSpoolPrint plugin = new OBSPluginProcessingSpoolPrint.OBSPluginProcessingSpoolPrint();
                // With the type file in place, the plugin reports that it can be administered.
                Assert.True(plugin.isAdministrated());
                plugin.FillAdminUI();

                plugin.AdminUI.Show();
                // The form shows one radio button per saved type, found by its text.
                plugin.frmSpoolPrint.radioBtns.Single(r => r.Text == type).Checked = true;
                plugin.frmSpoolPrint.btnValidate.PerformClick();

                Assert.True(plugin.IsConfigured);
                Assert.Equal(Dict("SpoolType", type, "SpoolSeparator", "#"), plugin.Config);
                // Choosing the type adds its non-empty index names as SpoolPrint indexes, in
                // order.
                Assert.Equal(new[] { "Numero", "Client" }, PluginAPI.ListIndex.Where(i => i.Type == "SpoolPrint").Select(i => i.Name));

                // Opened again and validated with no type chosen: refused, and the saved type stays.
                OBSPluginProcessingSpoolPrint.OBSPluginProcessingSpoolPrint reopened = new OBSPluginProcessingSpoolPrint.OBSPluginProcessingSpoolPrint { Config = plugin.Config };
                reopened.FillAdminUI();
                reopened.AdminUI.Show();
                // The reopened form shows the type already saved in Config as checked.
                Assert.True(reopened.frmSpoolPrint.radioBtns.Single(r => r.Text == type).Checked);
                reopened.frmSpoolPrint.radioBtns.ForEach(r => r.Checked = false);
                // Validating with no type checked opens a modal message, which is closed as soon
                // as it is shown.
                ReleaseApiTests.WhenShown<Form>(reopened.frmSpoolPrint.btnValidate.PerformClick, message => message.Close(), f => f.Modal);
                // The refused validation leaves the saved Config untouched.
                Assert.Equal(Dict("SpoolType", type, "SpoolSeparator", "#"), reopened.Config);
                reopened.AdminUI.Close();
            }
            finally
            {
                File.Delete(file);
            }
        }

        // ---------- 020: TIFF to PDF ----------

        /// <summary>
        /// An uncompressed 8-bit grey TIFF with one page per size, written byte by byte (Mono's
        /// System.Drawing can't add pages to a TIFF).
        /// </summary>
        private static void WriteTiff(string path, params Size[] pages)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // TIFF header: "II" marks little-endian, 42 is the TIFF marker, and 8 is the
                // offset of the first directory, right after this header.
                w.Write(new[] { (byte)'I', (byte)'I' });
                w.Write((short)42);
                w.Write(8);
                for (int p = 0; p < pages.Length; p++)
                {
                    int width = pages[p].Width, height = pages[p].Height;
                    // Each page: its directory (9 entries), then its pixels; the next page follows.
                    int data = (int)w.BaseStream.Position + 2 + 9 * 12 + 4;
                    // Standard TIFF tags: width, height, 8 bits per sample, no compression, grey
                    // with black as zero, strip offset, one sample per pixel, all rows in one
                    // strip, and the strip's byte count.
                    int[][] entries =
                    {
                        new[] { 256, 4, width }, new[] { 257, 4, height }, new[] { 258, 3, 8 }, new[] { 259, 3, 1 },
                        new[] { 262, 3, 1 }, new[] { 273, 4, data }, new[] { 277, 3, 1 }, new[] { 278, 4, height },
                        new[] { 279, 4, width * height },
                    };
                    w.Write((short)entries.Length);
                    foreach (int[] e in entries)
                    {
                        w.Write((short)e[0]);
                        w.Write((short)e[1]);
                        // Each entry is tag, type (3 SHORT, 4 LONG), a count of 1, and then its
                        // value.
                        w.Write(1);
                        // A SHORT value fills only 2 bytes of the 4-byte value field, so 2 zero
                        // bytes pad it; a LONG fills all 4.
                        if (e[1] == 3) { w.Write((short)e[2]); w.Write((short)0); } else w.Write(e[2]);
                    }
                    // The next directory starts right after this page's pixels; 0 ends the chain
                    // on the last page.
                    w.Write(p < pages.Length - 1 ? data + width * height : 0);
                    // Every pixel is the same grey, one byte per pixel, width × height bytes.
                    w.Write(Enumerable.Repeat((byte)200, width * height).ToArray());
                }
            }
        }

        [Fact]
        public void AMultiPageTiffBecomesAPdfWithOnePagePerImage()
        {
            string name = "scan" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string tif = Path.Combine(input, name + ".tif");
            // Portrait, landscape, portrait, so a page given the wrong size or order shows up in
            // the assert.
            WriteTiff(tif, new Size(200, 300), new Size(300, 200), new Size(200, 300));
            string pdf = Path.Combine(input, name + ".pdf");

            // Empty settings, so the conversion runs on its defaults.
            Assert.True(OBSPluginConversionTIFFtoPDF.ConvertToPdfWithItextSharp.ConvertToPdf(tif, pdf, new Dictionary<string, string>()));
            // The page files it leaves in the temp folder.
            File.Delete(Path.Combine(Path.GetTempPath(), name + ".tif"));
            // These page files sit in the shared temp folder and are not removed with the test's
            // root.
            File.Delete(Path.Combine(Path.GetTempPath(), "Temp" + name + ".tif"));

            // Closed, so the keywords step can rewrite it.
            File.Open(pdf, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(pdf);
            // Each PDF page keeps its image's size: a 200x300 image gives a 200 by 300 page, in
            // the same order as the TIFF pages.
            Assert.Equal(new[] { "200x300", "300x200", "200x300" }, Enumerable.Range(1, reader.NumberOfPages).Select(n => reader.GetPageSize(n).Width + "x" + reader.GetPageSize(n).Height));
            reader.Close();
        }
    }
}
