/*
 * Each test writes inputs drawn by TestPages into _dir, a temp folder for each instance that
 * Dispose removes, and then checks what the code under test leaves behind. The helpers start the
 * programs the way their callers do, with every argument wrapped in double quotes, and then read
 * the results back: the PDF's text through pdftotext, and the splitters' output as a serialized
 * List<SerializableDocument>. Before a splitter runs, its helper saves a Workflow naming the
 * plugin steps and a SerializableDocument for the input file. The LAD tests also save a model
 * under OBSConst.MODELS_PATH, which lies outside _dir, so each test deletes that model in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using ABBYYEngine;
using DocumentFormat.OpenXml.Packaging;
using DRADEZA;
using OPI;
using Xunit;
using static OBS.Tests.TestPages;

namespace OBS.Tests
{
    /// <summary>
    /// The OCR library (024) and the programs over it: OBSConversionUtility (031), OBSBarCodeSplitter
    /// (026), OBSLADSplitter (019), started as their callers start them
    /// (Utility.ExecuteProcessHiddenAndWaitForExit, through mono), and the Word (011) and Excel
    /// (004) conversion plugins behind their licence check. Inputs are drawn by TestPages: small pages
    /// (tesseract is slow), barcodes with ZXing's writer.
    /// </summary>
    [Collection("workspace")]
    public class ConversionTests : IDisposable
    {
        /// <summary>
        /// xUnit creates an instance for each test, so every test gets its own folder: obs-conv-
        /// plus eight hex digits of a new Guid.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "obs-conv-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public ConversionTests()
        {
            OBSPreferences.init();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Errors while deleting are swallowed, so cleanup never turns a passed test into a
            // failed one.
            try { Directory.Delete(_dir, true); } catch (Exception) { }
        }

        // ---- 031 OBSConversionUtility ----

        [Fact]
        public void ScannedTiffBecomesPdfWithTheWordsUnderTheImage()
        {
            string tif = Tiff("scan.tif", TextPage("INVOICE 4711", "Total 1234"));
            string pdf = Path.Combine(_dir, "scan.pdf");

            // Convert returns true only if the program reports success and the PDF exists. The
            // words are then searched for in the PDF's text, so an image with no OCR text under it
            // fails.
            Assert.True(Convert(tif, pdf, "PDF", "Text/Image", "Standard"));

            string text = PdfText(pdf);
            Assert.Contains("INVOICE", text);
            Assert.Contains("4711", text);
        }

        [Fact]
        public void UnknownOutputTypeWritesNothing()
        {
            string tif = Tiff("scan.tif", TextPage("INVOICE 4711"));
            string output = Path.Combine(_dir, "scan.out");

            // The return value is not checked: with the unknown type HTML, only the absence of an
            // output file matters.
            Convert(tif, output, "HTML", "", "");

            Assert.False(File.Exists(output));
        }

        [Fact]
        public void BlankPageRemovalRewritesTheFileWithoutItsBlankPage()
        {
            // As the workflow runtime asks for it before the plugins run.
            string tif = Tiff("scan.tif", TextPage("INVOICE 4711"), TextPage());
            var doc = new Document(new FileInfo(tif));

            // The returned path must equal tif, which shows the file was rewritten in place. A
            // single remaining TIFF frame shows that the blank second page was dropped, while the
            // document stays not ignored.
            string result = AbbyyUtilities.DeleteBlankPagesAndAutomaticRotation(doc, false, true, "TIF");

            Assert.False(doc.IsIgnored);
            Assert.Equal(tif, result);
            using (var image = Image.FromFile(result))
                Assert.Equal(1, image.GetFrameCount(FrameDimension.Page));
        }

        // ---- 011 and 004 conversion plugins (behind the licence check: the conversion method itself) ----

        [Fact]
        public void WordPluginConvertsAScanToDocxAndItsOcrText()
        {
            string tif = Tiff("letter.tif", TextPage("INVOICE 4711"));
            var plugin = new OBSPluginConversionWordConversion.OBSPluginConversionWordConversion();
            plugin.Config["DocType"] = "WORD 2007";
            plugin.Config["DocQuality"] = "Standard";
            plugin.Config["OCRActivated"] = "True";

            // ConvertToWord is not public, so it is called through reflection. Its second
            // parameter is an out one, which Invoke writes back into args[1]; with OCRActivated
            // True, that text must contain 4711.
            object[] args = { tif, null };
            var docx = (FileInfo)typeof(OBSPluginConversionWordConversion.OBSPluginConversionWordConversion)
                .GetMethod("ConvertToWord", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, args);

            Assert.NotNull(docx);
            Assert.Equal(".docx", docx.Extension);
            using (var word = WordprocessingDocument.Open(docx.FullName, false))
                Assert.Contains("INVOICE", word.MainDocumentPart.Document.InnerText);
            Assert.Contains("4711", (string)args[1]);
        }

        [Fact]
        public void ExcelPluginConvertsAScanToXlsx()
        {
            string tif = Tiff("table.tif", TextPage("INVOICE 4711"));
            var plugin = new OBSPluginConversionExcelConversion.OBSPluginConversionExcelConversion();
            plugin.Config["DocType"] = "Excel 2007";
            plugin.Config["DocQuality"] = "Standard";

            // This method is public. With no OCRActivated entry in Config, the test requires the
            // OCR text to come back empty, not null.
            FileInfo xlsx = plugin.ConvertToExcel(tif, out string ocrText);

            Assert.NotNull(xlsx);
            Assert.Equal(".xlsx", xlsx.Extension);
            using (var excel = SpreadsheetDocument.Open(xlsx.FullName, false))
                Assert.Contains("INVOICE", excel.WorkbookPart.WorksheetParts.First().Worksheet.InnerText);
            Assert.Equal(string.Empty, ocrText);
        }

        [Fact]
        public void UnlicensedWordPluginLeavesTheDocumentUnconvertedAndIgnored()
        {
            // The host's run path: the licence stand-in refuses, so the plugin must not convert.
            string tif = Tiff("letter.tif", TextPage("INVOICE 4711"));
            var plugin = new OBSPluginConversionWordConversion.OBSPluginConversionWordConversion { Name = "OBSPluginConversionWordConversion" };
            plugin.Config["DocType"] = "WORD 2007";
            var doc = new Document(new FileInfo(tif));
            var queue = new DocumentQueue();
            queue.Queue.Enqueue(doc);

            // start takes the queue by reference. Afterwards the queue must still hold exactly the
            // same document, now ignored, and no .docx may exist in _dir.
            plugin.start(ref queue);

            Assert.Same(doc, queue.Queue.Single());
            Assert.True(doc.IsIgnored);
            Assert.Empty(Directory.GetFiles(_dir, "*.docx"));
        }

        // ---- 026 OBSBarCodeSplitter ----

        [Fact]
        public void BarcodeSplitterGivesOneDocumentPerBarcodeWithItsValue()
        {
            // Four pages, with barcodes on the first and third. The split is expected at each
            // barcode page, giving DOC-001 with pages 1–2 and DOC-002 with pages 3–4, in that
            // order.
            string tif = Tiff("batch.tif", BarcodePage("DOC-001"), TextPage("page two"), BarcodePage("DOC-002"), TextPage("page four"));

            List<SerializableDocument> docs = BarcodeSplit(tif);

            Assert.Equal(2, docs.Count);
            Assert.Equal(new[] { "DOC-001", "DOC-002" }, docs.Select(d => d.Indexes.Single(i => i.Type == "barcode").Value));
            Assert.All(docs, d => Assert.False(d.IsIgnored));
            Assert.All(docs, d => Assert.Equal(2, PageCount(d.File)));
        }

        [Fact]
        public void FirstPageWithoutBarcodeGoesOutAsAnIgnoredDocument()
        {
            // Pages before the first barcode still go out, as a document of their own that is
            // ignored and carries an error message; the barcode page then starts DOC-001.
            string tif = Tiff("batch.tif", TextPage("no barcode here"), BarcodePage("DOC-001"));

            List<SerializableDocument> docs = BarcodeSplit(tif);

            Assert.Equal(2, docs.Count);
            Assert.True(docs[0].IsIgnored);
            Assert.False(string.IsNullOrEmpty(docs[0].MSQErrorMsg));
            Assert.False(docs[1].IsIgnored);
            Assert.Equal("DOC-001", docs[1].Indexes.Single(i => i.Type == "barcode").Value);
        }

        // ---- 019 OBSLADSplitter ----

        [Fact]
        public void LadSplitterRecognisesTheModelAndReadsItsIndex()
        {
            string tif = Tiff("invoice.tif", TextPage("INVOICE", "Number 4711"));
            // No mandatory Order index here, so INVOICE identifies the page and Number reads 4711
            // from the line Number 4711.
            Model model = SaveModel(mandatoryOrder: false);
            try
            {
                SerializableDocument doc = LadSplit(tif, model).Single();

                Assert.False(doc.IsIgnored);
                Assert.Equal(model.Id, doc.IdLadModel);
                Assert.Equal("4711", doc.Indexes.Single(i => i.Name == "Number").Value);
            }
            finally
            {
                // MODELS_PATH is shared across the workspace, so the model's folder is removed
                // even when an assertion fails.
                Directory.Delete(Path.Combine(OBSConst.MODELS_PATH, model.Id), true);
            }
        }

        [Fact]
        public void LadSplitIgnoresDocumentsWithoutTheModelsWordOrAMandatoryValue()
        {
            Model model = SaveModel(mandatoryOrder: true);
            try
            {
                // RunSplit is called directly in this process with the same two config entries
                // that the AlveDex step carries in LadSplit, and translations are set up here as
                // well.
                I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
                var splitter = new LADSplitter();
                splitter.Config[OBSConst.TYPE_OF_MODEL] = model.Id;
                splitter.Config["IsModeViewer"] = "False";

                // The model's word is there, the mandatory order number (CMD-nnn) is not.
                string tif = Tiff("invoice.tif", TextPage("INVOICE", "Number 4711"));
                SerializableDocument doc = splitter.RunSplit(new Document(new FileInfo(tif)), "FR-FR").Single();
                Assert.True(doc.IsIgnored);
                // The page matches INVOICE but holds no CMD-nnn text, so the mandatory Order index
                // stays empty and the error message names it.
                Assert.Contains("Order", doc.MSQErrorMsg);

                // No page holds the model's word.
                string other = Tiff("letter.tif", TextPage("Dear customer"));
                // The same splitter is reused. With no INVOICE on the page, no model matches, so
                // IdLadModel stays null and the document is ignored.
                doc = splitter.RunSplit(new Document(new FileInfo(other)), "FR-FR").Single();
                Assert.True(doc.IsIgnored);
                Assert.Null(doc.IdLadModel);
            }
            finally
            {
                Directory.Delete(Path.Combine(OBSConst.MODELS_PATH, model.Id), true);
            }
        }

        // ---- helpers ----

        /// <summary>Runs OBSConversionUtility as the plugins do: eight quoted arguments.</summary>
        private static bool Convert(string src, string dst, string outputType, string docType, string quality)
        {
            // Quoting each argument keeps paths with spaces whole and keeps empty values as
            // arguments: Convert(tif, output, "HTML", "", "") still passes eight arguments, the
            // fourth and fifth of them empty.
            string args = string.Join(" ", new[] { src, dst, outputType, docType, quality, "FR-FR", "False", "False" }.Select(a => "\"" + a + "\""));
            return Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, args) && File.Exists(dst);
        }

        /// <summary>Runs OBSBarCodeSplitter on a document of the file, with a VelvaTec step reading CODE 128 into one barcode index.</summary>
        private List<SerializableDocument> BarcodeSplit(string file)
        {
            var workflow = new Workflow { Name = "Barcode" };
            // Two steps: VelvaTec reading CODE 128 with an empty separator, then
            // OBSPluginOutputWindowsFolder with an empty config.
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin
            {
                Name = "VelvaTec",
                Config = new XmlSerializableDictionary<string, string> { { "CodeBarType", "CODE 128" }, { "CodeBarSeparator", "" } }
            });
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin { Name = "OBSPluginOutputWindowsFolder", Config = new XmlSerializableDictionary<string, string>() });
            // The program reads its preferences two folders above the workflow file, as in the workspace.
            string wf = Path.Combine(_dir, "OBS", "Workflows", "Barcode.wf");
            Directory.CreateDirectory(Path.GetDirectoryName(wf));
            ObjectXMLSerializer<Workflow>.Save(workflow, wf);

            var input = new SerializableDocument(new Document(new FileInfo(file)));
            // An empty index of type barcode on the input; the tests read each output document's
            // value from the index of that type.
            input.Indexes.Add(new Index("Code", "", "barcode"));
            string inXml = Path.Combine(_dir, "in.xml"), outXml = Path.Combine(_dir, "out.xml");
            ObjectXMLSerializer<SerializableDocument>.Save(input, inXml);

            // Eight arguments: input XML, workflow, output XML, two languages, the translations
            // file, the product name and False.
            string args = string.Join(" ", new[] { inXml, wf, outXml, "FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, "False" }.Select(a => "\"" + a + "\""));
            // A successful exit is not enough on its own: the output XML must exist too, and the
            // failure message names the program that wrote none.
            Assert.True(Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSBarCodeSplitterExe, args));
            Assert.True(File.Exists(outXml), "no output from " + OBSConst.OBSBarCodeSplitterExe);
            return ObjectXMLSerializer<List<SerializableDocument>>.Load(outXml);
        }

        /// <summary>Runs OBSLADSplitter with an AlveDex step selecting the model.</summary>
        private List<SerializableDocument> LadSplit(string file, Model model)
        {
            var workflow = new Workflow { Name = "Lad" };
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(new WorkflowPlugin
            {
                Name = "AlveDex",
                Config = new XmlSerializableDictionary<string, string> { { OBSConst.TYPE_OF_MODEL, model.Id }, { "IsModeViewer", "False" } }
            });
            string wf = Path.Combine(_dir, "Lad.wf"), inXml = Path.Combine(_dir, "in.xml"), outXml = Path.Combine(_dir, "out.xml");
            ObjectXMLSerializer<Workflow>.Save(workflow, wf);
            ObjectXMLSerializer<SerializableDocument>.Save(new SerializableDocument(new Document(new FileInfo(file))), inXml);

            // Only four arguments here: input XML, workflow, output XML and the language.
            string args = string.Join(" ", new[] { inXml, wf, outXml, "FR-FR" }.Select(a => "\"" + a + "\""));
            Assert.True(Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSLADSplitterExe, args));
            Assert.True(File.Exists(outXml), "no output from " + OBSConst.OBSLADSplitterExe);
            return ObjectXMLSerializer<List<SerializableDocument>>.Load(outXml);
        }

        /// <summary>
        /// A LAD model in the workspace's model folder: identified by the word INVOICE anywhere on
        /// the page, index Number = the first integer on page 1; with mandatoryOrder, a mandatory
        /// index Order matching CMD-nnn too.
        /// </summary>
        private static Model SaveModel(bool mandatoryOrder)
        {
            // The Id is a Guid without dashes. It serves as both the folder name and the file
            // name, <Id>/<Id>.xml, under MODELS_PATH, so models from different runs never collide.
            var model = new Model(Guid.NewGuid().ToString("N"), "Invoice", "", 150, 150);
            model.Identifiers = new List<Identifier> { new Identifier { SearchMode = EnumModel.SearchMode.ByPage, KeyWord = "INVOICE", SearchZone = new Zone(), ResultZone = new Zone() } };
            model.IndexesLad = new List<IndexLAD> { LadIndex("Number", EnumModel.IndexType.Integer, null, false) };
            if (mandatoryOrder)
                model.IndexesLad.Add(LadIndex("Order", EnumModel.IndexType.Text, @"CMD-\d+", true));
            string folder = Path.Combine(OBSConst.MODELS_PATH, model.Id);
            Directory.CreateDirectory(folder);
            ObjectXMLSerializer<Model>.Save(model, Path.Combine(folder, model.Id + ".xml"));
            return model;
        }

        private static IndexLAD LadIndex(string name, EnumModel.IndexType type, string regex, bool mandatory)
        {
            // NumSelectedPage is a string, here the first page. All zones are left empty, and
            // FullPage searches the whole page.
            return new IndexLAD
            {
                Name = name, Type = type, RegEx = regex, Mandatory = mandatory, NumSelectedPage = "1",
                SearchMode = EnumModel.SearchMode.FullPage,
                SearchZone = new Zone(), KeyWordZone = new Zone(), KeyWordSearchZone = new Zone()
            };
        }

        private string Tiff(string name, params Bitmap[] pages)
        {
            return TestPages.Tiff(_dir, name, pages);
        }

        /// <summary>The PDF's text layer, read by poppler's pdftotext.</summary>
        private static string PdfText(string pdf)
        {
            // Given - as its output file, pdftotext writes to standard output. That stream is read
            // to its end before WaitForExit, so a full pipe cannot block the child.
            var info = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }
    }
}
