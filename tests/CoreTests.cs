/*
 * Runs the core library's jobs end to end on a shared workspace and asserts on what comes back:
 * preferences, language texts, workflow files, the local list database, the message queue,
 * password encryption, PDF keywords and the naming dialogs. xUnit builds a new instance for each
 * test, so the constructor initialises preferences before every one. Preferences are shared state
 * across the "workspace" collection, so tests that change a setting used elsewhere either restore
 * it or set it themselves before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRADEZA;
using DRADEZA.Forms.FolderNaming;
using OPI;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// The core library's jobs, on the install tree recorded by scripts/install.sh.
    /// </summary>
    [Collection("workspace")]
    public class CoreTests
    {
        public CoreTests()
        {
            OBSPreferences.init();
        }

        [Fact]
        public void PreferencesAreCreatedInTheWorkspaceAndChanged()
        {
            Assert.True(File.Exists(OBSConst.PREFENRENCE_FILE));
            Assert.Equal("FR-FR", PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"));

            // Reloading from the file before the assert proves "8123" was written to disk, not
            // only held in memory.
            PreferencesManager.SetAttributeValue("PORT_TCP", "8123");
            PreferencesManager.init(OBSConst.PREFENRENCE_FILE);
            Assert.Equal("8123", PreferencesManager.GetValueOfAttribute("PORT_TCP"));
        }

        [Fact]
        public void ShippedLanguageFileGivesTextsWithTheProductName()
        {
            // Init must come before any lookup; the assert on the placeholder shows the product
            // name is substituted into the text.
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            string text = I18n._("frmMain.msg.Close");
            Assert.StartsWith("Voulez-vous fermer", text);
            Assert.DoesNotContain("%PRODUCT NAME%", text);
        }

        [Fact]
        public void WorkflowIsSavedAndLoadedBack()
        {
            Workflow workflow = new Workflow { Name = "TestSaveLoad" };
            WorkflowPlugin plugin = new WorkflowPlugin { Name = "OBSPluginOutputWindowsFolder", Config = new XmlSerializableDictionary<string, string> { { "Folder", "/tmp/out" } } };
            plugin.Outputs = new List<Output> { new WindowsOutput { RootFolder = "/tmp/out" } };
            workflow.WorkflowConfiguration.WorkflowPlugins.Add(plugin);
            workflow.WorkflowConfiguration.ListIndex.Add(new Index("Client", "", "text"));
            // The path is the workflows folder plus the name and ".wf", which is what
            // LoadWorkflows finds it by below.
            string file = OBSConst.WORKFLOWS_FOLDER + workflow.Name + ".wf";

            Assert.True(WorkflowAPI.createXMLFromWorkflow(workflow, file));

            // Single throws unless exactly one loaded workflow is named TestSaveLoad, so this file
            // must not survive from an earlier run.
            Workflow back = WorkflowAPI.LoadWorkflows().Single(w => w.Name == "TestSaveLoad");
            Assert.Equal("/tmp/out", back.WorkflowConfiguration.WorkflowPlugins[0].Config["Folder"]);
            // The cast checks that the output comes back as a WindowsOutput, not only that its
            // folder survives.
            Assert.Equal("/tmp/out", ((WindowsOutput)back.WorkflowConfiguration.WorkflowPlugins[0].Outputs[0]).RootFolder);
            Assert.Equal("Client", back.WorkflowConfiguration.ListIndex[0].Name);
            File.Delete(file);
        }

        [Fact]
        public void LocalListDatabaseIsCreatedAndHoldsListsAndItems()
        {
            // Set before the first list call; the test then expects the local SDF file to exist.
            PreferencesManager.SetAttributeValue("listecentraliser", "false");
            // The six-hex-character suffix, for example "Clients3fa2c1", keeps list names from
            // clashing between runs.
            LISTDB.AddList("Clients" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Taking MaxId as the new ID holds only while nothing else inserts a list in between.
            int idList = LISTDB.MaxId("LIST");
            Assert.True(File.Exists(OBSConst.SDF_FILE_PATH));
            // As the list manager does: each insert is followed by MaxId to learn the new ID.
            LISTDB.AddItem("Dupont");
            int idItem = LISTDB.MaxId("ITEM");
            LISTDB.AddListItem(idItem, idList);
            LISTDB.AddItem("Martin");
            LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList);

            // Sorting makes the comparison independent of the order the items are returned in.
            Assert.Equal(new[] { "Dupont", "Martin" }, LISTDB.GetItemsOfList(idList).Select(i => i.NAME).OrderBy(n => n));

            // Deleting "Dupont" must leave "Martin" still linked to the list.
            LISTDB.DeleteItem(idItem);
            Assert.Equal(new[] { "Martin" }, LISTDB.GetItemsOfList(idList).Select(i => i.NAME));
            // The list's items are removed before the list, and GetListById then answers null.
            LISTDB.DeleteItemsOfList(idList);
            LISTDB.DeleteList(idList);
            Assert.Null(LISTDB.GetListById(idList));
        }

        [Fact]
        public void AFixedDepthListWithoutSubLevelsPassesTheLevelCheck()
        {
            // The finally block sets the value back to "false" even if an assert fails, so later
            // tests see the usual setting.
            PreferencesManager.SetAttributeValue("AddItemToFixeDepthList", "true");
            try
            {
                Func<string, bool> check = value => LISTDB.VerifyIfParentLevelIsEmpty(new List<Index>
                {
                    new Index("Pays", value, "list") { Properties = new XmlSerializableDictionary<string, string> { { "FIXED_DEPTH", "true" } } },
                });

                // Both a filled value and an empty one must pass when the only index is a
                // FIXED_DEPTH list with no sub-levels.
                Assert.True(check("France"));
                Assert.True(check(""));
            }
            finally
            {
                PreferencesManager.SetAttributeValue("AddItemToFixeDepthList", "false");
            }
        }

        [Fact]
        public void DocumentIsSentToTheMessageQueue()
        {
            // A per-run name under the local private-queue path keeps messages from earlier runs
            // out of this check.
            string queue = @".\private$\obstest" + Guid.NewGuid().ToString("N").Substring(0, 6);
            PreferencesManager.SetAttributeValue("OBS_QUEUE", queue);
            PreferencesManager.SetAttributeValue("MAX_TRY_TIMES", "20");
            string file = Path.Combine(Path.GetTempPath(), "queued.pdf");
            File.WriteAllText(file, "x");
            Document document = new Document(new FileInfo(file)) { WorkflowName = "WF1" };

            Assert.True(new MSMQsender().SendDocumentToMSMQ(document, "OBSPluginOutputFtp", "FTP_ERROR"));

            // Mono's System.Messaging has no GetAllMessages (the monitor's listing): peek instead.
            System.Messaging.MessageQueue messageQueue = new System.Messaging.MessageQueue(queue);
            // The body is read as a string, because it holds the document as XML that is
            // deserialised next.
            messageQueue.Formatter = new System.Messaging.XmlMessageFormatter(new[] { typeof(string) });
            MSQDocument sent = ObjectXMLSerializer<MSQDocument>.XmlToObject(messageQueue.Peek(TimeSpan.FromSeconds(5)).Body.ToString());
            Assert.Equal("WF1", sent.WorkflowName);
            Assert.Equal("OBSPluginOutputFtp", sent.SourceOwner);
            // After a single send the message carries TryTimes 1.
            Assert.Equal(1, sent.TryTimes);

            // A queue that can't be opened (preferences without its name) falls back to the default one.
            PreferencesManager.DeleteAttribute("OBS_QUEUE", false);
            // Opened before the send, so the message can be taken from the default queue below;
            // Receive, unlike Peek above, removes it.
            System.Messaging.MessageQueue fallback = new System.Messaging.MessageQueue(@".\private$\OBSQueue");
            Assert.True(new MSMQsender().SendDocumentToMSMQ(document, "OBSPluginOutputFtp", "FTP_ERROR"));
            fallback.Formatter = new System.Messaging.XmlMessageFormatter(new[] { typeof(string) });
            Assert.Equal("WF1", ObjectXMLSerializer<MSQDocument>.XmlToObject(fallback.Receive(TimeSpan.FromSeconds(5)).Body.ToString()).WorkflowName);
        }

        [Fact]
        public void PasswordsAreEncryptedAndRecognised()
        {
            // The round trip checks that the encrypted form is recognised, plain text is not, and
            // decryption restores "secret".
            string encrypted = "secret".EncryptString();
            Assert.True(encrypted.IsPwdCrypted());
            Assert.False("secret".IsPwdCrypted());
            Assert.Equal("secret", encrypted.DecryptString());
        }

        [Fact]
        public void IndexValuesAreWrittenAsPdfKeywordsAndReadBack()
        {
            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            // Writes a one-page PDF with iTextSharp so the keywords have a real file to go into.
            using (FileStream stream = new FileStream(pdf, FileMode.Create))
            {
                iTextSharp.text.Document doc = new iTextSharp.text.Document();
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, stream);
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("page"));
                doc.Close();
            }
            // KeyWords is cleared before writing and again before reading, so the value asserted
            // comes only from the file.
            ITextSharpDocumentTools.KeyWords = "";
            ITextSharpDocumentTools.SelectedIndexesToPDFKeywords = new List<Index> { new Index("Client", "A12"), new Index("Numero", "B7") };

            ITextSharpDocumentTools.SetPdfDocumentProperties(new FileInfo(pdf));
            ITextSharpDocumentTools.KeyWords = "";
            ITextSharpDocumentTools.GetPDFDocumentProperties(new FileInfo(pdf));

            // The two index values are joined with '*' in list order: "A12" and "B7" give
            // "A12*B7".
            Assert.Equal("A12*B7", ITextSharpDocumentTools.KeyWords);
            File.Delete(pdf);
        }

        [Fact]
        public void NamingDialogsOpen()
        {
            WindowsOutput output = new WindowsOutput();
            List<Index> indexes = new List<Index> { new Index("Client", "", "text") };
            // Both forms are created with the same output and indexes and disposed by the using
            // blocks; the test passes if neither constructor throws.
            using (Form documentNaming = new frmDocumentNaming(ref output, indexes, new List<Index>()))
            using (Form folderNaming = new frmFolderNaming(ref output, indexes, new List<Index>()))
            {
                Assert.NotNull(documentNaming);
                Assert.NotNull(folderNaming);
            }
        }
    }
}
