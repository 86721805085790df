/*
 * Drives the setup wizards end to end on a dedicated STA thread. Each test turns an edition flag
 * on through the licence class's non-public setter, builds a first page and clicks its buttons by
 * invoking OnClick; when a page raises InnerButtonClick, the Wizard helper records the raised
 * config, and the test builds the next page from it. Afterwards the saved workflow, the database
 * lists and, for the portal case, the JSON state of a local portal server are compared with what
 * was typed. The constructor snapshots the portal settings file and the workflow and printer
 * folders; Dispose turns the flags off, stops the server, restores those files and deletes the
 * temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRADEZA;
using Newtonsoft.Json.Linq;
using OPI;
using SolleLor;
using SolleLor.WIZARD;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using SolleLor.WIZARD.Scan4U;
using SolleLor.WIZARD.ZalriRoToCloud;
using TalraZo;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// 013 setup wizards (Xpress, Scan4U, ZalriRoToCloud). They lie behind the licence, which the
    /// stand-in always refuses: each test sets the edition flag itself, starts on the wizard's
    /// first page and clicks through the pages' own buttons, moving from page to page as FrmMain
    /// does. The printer is 127.0.0.1, where no device answers (the registration fails and the
    /// wizard goes on); the portal is the portal replacement server on a free 127.0.0.1 port.
    /// </summary>
    [Collection("workspace")]
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Passed to the portal server on its command line and typed on the connection page, so the
        /// wizard logs in with exactly what the server was started with.
        /// </summary>
        private const string User = "scan";
        private const string Password = "secret";
        private readonly string folder;
        private readonly string outputFolder;
        /// <summary>
        /// Null when no settings file existed; Dispose then deletes any file the test created
        /// instead of writing one back.
        /// </summary>
        private readonly byte[] savedPortalSettings;
        /// <summary>The workflows and printers of the workspace, put back after the test (the wizards replace them).</summary>
        private readonly Dictionary<string, byte[]> savedFiles = new Dictionary<string, byte[]>();
        /// <summary>
        /// Backslashes in the constants become slashes so the folders resolve under Mono.
        /// </summary>
        private static readonly string[] SavedFolders = { OBSConst.WORKFLOWS_FOLDER.Replace('\\', '/'), OBSConst.MFP_FOLDER.Replace('\\', '/') };
        /// <summary>
        /// Read when the test starts and written back in Dispose, so a value a wizard sets does not
        /// outlast the test.
        /// </summary>
        private readonly bool xpressWorkflowsOnly = WorkflowAPI.OBS_ISOBSXPRESS;
        private Process portal;

        public WizardTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, false);
            PreferencesManager.SetAttributeValue("listecentraliser", "false");
            PreferencesManager.SetAttributeValue("SynchronisedAllTime", "false");
            // Eight hex digits of a Guid make a folder name of its own for each test instance.
            folder = Path.Combine(Path.GetTempPath(), "obswizard" + Guid.NewGuid().ToString("N").Substring(0, 8));
            outputFolder = Path.Combine(folder, "classement");
            Directory.CreateDirectory(folder);
            // Only the top-level files of each folder are snapshot, so subfolders are neither
            // saved nor restored.
            savedPortalSettings = File.Exists(OBSConst.DMSV4_SETTING_FILE) ? File.ReadAllBytes(OBSConst.DMSV4_SETTING_FILE) : null;
            foreach (string saved in SavedFolders)
            {
                Directory.CreateDirectory(saved);
                foreach (string file in Directory.GetFiles(saved))
                    savedFiles[file] = File.ReadAllBytes(file);
            }
        }

        /// <summary>
        /// Undoes the test in turn: flags off, the workflow flag back, the server killed with up to
        /// five seconds to exit, the settings file restored or removed and its cached copy cleared,
        /// then every file in the saved folders deleted and the saved bytes written back, and the
        /// sector list and temporary folder removed.
        /// </summary>
        public void Dispose()
        {
            foreach (string edition in new[] { "OBS_isOBSXpress", "OBS_IsScan4U", "OBS_IsZalriRoToCloud" })
            {
                SetEdition(edition, false);
            }
            WorkflowAPI.OBS_ISOBSXPRESS = xpressWorkflowsOnly;
            if (portal != null && !portal.HasExited)
            {
                portal.Kill();
                portal.WaitForExit(5000);
            }
            if (savedPortalSettings != null)
                File.WriteAllBytes(OBSConst.DMSV4_SETTING_FILE, savedPortalSettings);
            else if (File.Exists(OBSConst.DMSV4_SETTING_FILE))
                File.Delete(OBSConst.DMSV4_SETTING_FILE);
            OBPortalManager.oOBPSetting = null;
            foreach (string saved in SavedFolders)
            {
                foreach (string file in Directory.GetFiles(saved))
                    File.Delete(file);
            }
            foreach (KeyValuePair<string, byte[]> file in savedFiles)
                File.WriteAllBytes(file.Key, file.Value);
            // File.Delete does nothing when the list was never written.
            File.Delete(OBSConst.LISTS_FOLDER.Replace('\\', '/') + "Juridique.lst");
            Directory.Delete(folder, true);
        }

        /// <summary>The edition the licence would have given (its setter is the licence's own).</summary>
        private static void SetEdition(string flag, bool on)
        {
            // GetSetMethod(true) also returns a non-public setter; the target is null because the
            // edition properties are static, and an unknown name makes GetProperty return null and
            // the call throw.
            typeof(LicenceManager).GetProperty(flag).GetSetMethod(true).Invoke(null, new object[] { on });
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a non-public instance field by exact name; a renamed field makes GetField
            // return null and this throw.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>A click on the control, as the user makes it (the pages are not on screen).</summary>
        private static void Click(Control control)
        {
            // Reflection is needed because OnClick is protected; the page's Click handlers run
            // synchronously on the calling thread.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Posts to the thread that made it. Mono's own WindowsFormsSynchronizationContext posts to
        /// the thread of the first control the process ever made (another test's thread).
        /// </summary>
        private sealed class UiThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Hidden control whose handle ties this context to the thread that constructs it.
            /// </summary>
            private readonly Control _control = new Control();

            public UiThreadContext()
            {
                // Reading Handle creates the handle now, on this thread, so BeginInvoke and Invoke
                // later marshal back here.
                IntPtr handle = _control.Handle;
            }

            /// <summary>
            /// Post queues the callback without waiting; Send below blocks until it has run; both
            /// run it on the handle's thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _control.Invoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                // Returns the same instance, so copies taken by workers still post to this thread.
                return this;
            }
        }

        /// <summary>Runs the wizard on a UI thread of its own, where its workers report back.</summary>
        private static void OnUiThread(Action action)
        {
            Exception error = null;
            // AutoInstall is switched off so controls made on the new thread leave the custom
            // context in place; it is restored after the join, even when the join times out.
            bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new UiThreadContext());
                // An exception is caught on the worker and rethrown wrapped on the test thread,
                // since an unhandled exception on a plain thread ends the process rather than
                // failing one test.
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // STA as the folder dialog and forms expect; a background thread cannot keep the
            // process alive if the 90-second Join gives up on it.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            bool finished = thread.Join(90000);
            WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
            Assert.True(finished, "the wizard did not come back");
            if (error != null)
            {
                throw new InvalidOperationException("the wizard failed", error);
            }
        }

        /// <summary>
        /// The Scan4U / ZalriRoToCloud page on screen, and what its last click raised (FrmMain
        /// builds the next page from it).
        /// </summary>
        private sealed class Wizard
        {
            /// <summary>
            /// Sender and Config are written only by InnerButtonClick, so a Sender still null after
            /// a click means the page refused to go on.
            /// </summary>
            public uctWizardPage Page;
            public Button Sender;
            public WizardConfig Config;

            public Wizard(uctWizardPage first)
            {
                Show(first);
            }

            public void Show(uctWizardPage page)
            {
                Page = page;
                Sender = null;
                // Each shown page gets its own handler; pages already left keep theirs but are not
                // clicked again.
                page.InnerButtonClick += (sender, e, wizardConfig) =>
                {
                    Sender = (Button)sender;
                    Config = wizardConfig;
                };
            }

            /// <summary>Next: true when the page let the wizard go on, with the step it names.</summary>
            public bool Next(string step)
            {
                // Cleared first so a Sender from an earlier click cannot pass for this click's
                // answer.
                Sender = null;
                Click(Page.ButtonNext);
                if (Sender == null)
                    return false;
                // The raising button must be the Next button, and the config must name the step of
                // the page being left.
                Assert.Equal("buttonN", Sender.Name);
                Assert.Equal(step, Config.ActualStep);
                return true;
            }

            public void Back(string step)
            {
                // With no null check after the click, a Back that raises nothing fails with a
                // NullReferenceException on Sender.Name.
                Sender = null;
                Click(Page.ButtonBack);
                Assert.Equal("buttonB", Sender.Name);
                Assert.Equal(step, Config.ActualStep);
            }

            /// <summary>Next, then the page FrmMain shows for it.</summary>
            public T Go<T>(string step, Func<WizardConfig, T> next) where T : uctWizardPage
            {
                // The failure message carries the page's ErrorText, so a refusal shows its reason.
                Assert.True(Next(step), step + ": " + Page.ErrorText);
                // The next page is built from the config the click raised, and Show moves the
                // tracking onto it.
                T page = next(Config);
                Show(page);
                return page;
            }

            public T GoBack<T>(string step, Func<WizardConfig, T> previous) where T : uctWizardPage
            {
                Back(step);
                T page = previous(Config);
                Show(page);
                return page;
            }
        }

        private static Workflow LoadWorkflow(string name)
        {
            // SingleOrDefault throws when two workflows share the name; none gives null, and the
            // assert names the missing one.
            Workflow workflow = WorkflowAPI.LoadWorkflows().SingleOrDefault(w => w.Name == name);
            Assert.True(workflow != null, "no workflow " + name);
            return workflow;
        }

        private static List<string> Items(string listName)
        {
            DBLIST list = LISTDB.GetListByName(listName);
            Assert.True(list != null, "no list " + listName);
            // Names are sorted so the asserts do not depend on storage order.
            return LISTDB.GetItemsOfList(list.ID).Select(i => i.NAME).OrderBy(n => n).ToList();
        }

        /// <summary>The printer and scan pages, shared by Scan4U and ZalriRoToCloud.</summary>
        private static void FillPrinterPages(Wizard wizard, string fromStep, string alias)
        {
            uctStep4 printer = wizard.Go(fromStep, c => new uctStep4(c));
            // The alias typed here is what the tests later find under MFP0 in the input plugin's
            // config.
            printer.TxtAlias.Text = alias;
            printer.TxtAddress.Text = "127.0.0.1";
            uctStep5 scan = wizard.Go("Step4", c => new uctStep5(c));
            // COMPACT-PDF is what later shows as isPDFcompact true in that config.
            scan.CbxFormat.SelectedItem = "COMPACT-PDF";
        }

        [Fact]
        public void XpressWalksTheSevenPagesAndSavesTheXpressWorkflow()
        {
            SetEdition("OBS_isOBSXpress", true);
            string input = Path.Combine(folder, "depot");
            Directory.CreateDirectory(input);
            Directory.CreateDirectory(outputFolder);
            // No list saved for the sector yet: the page proposes the sector's document types.
            File.Delete(OBSConst.LISTS_FOLDER.Replace('\\', '/') + "Juridique.lst");
            // Set on the UI thread and read after it has ended, to compare with the sector's
            // default items.
            string editedList = null;
            // Opened from the activation page: no workflow list is open behind it.
            uctListWorkflows workflowList = frmMain.UctListWorkflows;
            frmMain.UctListWorkflows = null;
            // The workflow list is put back in finally, even when the wizard throws.
            try
            {
                OnUiThread(() =>
                {
                    using (frmWizardOBSExpress wizard = new frmWizardOBSExpress())
                    {
                        wizard.Show();
                        // The wizard's own dialog, so the SelectedPath set below is what the
                        // folder pages read once it returns OK.
                        FolderBrowserDialog folders = Field<FolderBrowserDialog>(wizard, "folderBrowserDialog");
                        Click(Field<uctFirstPage>(wizard, "firstPage").BtnNext1);
                        Click(Field<uctSecondPage>(wizard, "secondPage").BtnNext);
                        // The legal-sector button, whose list the test later finds saved as
                        // Juridique.lst.
                        Click(Field<uctThirdPage>(wizard, "thirdPage").BtnLEGAL);
                        uctFourthPage listPage = Field<uctFourthPage>(wizard, "fourthPage");
                        Assert.Contains(listPage, wizard.Controls.Cast<Control>());
                        editedList = listPage.TxtEditList.Text;
                        // Typed with bare newlines in the order Facture, Contrat; the saved list
                        // is expected as Contrat, Facture.
                        listPage.TxtEditList.Text = "Facture\nContrat";
                        Click(listPage.BtnNext);
                        // The folder pages open the folder dialog: the folder is chosen there.
                        foreach (string chosen in new[] { input, outputFolder })
                        {
                            folders.SelectedPath = chosen;
                            // WhenShown is handed the click that opens the dialog, a setter that
                            // puts OK on the form, and a test that recognises the form by Mono's
                            // dialog type name.
                            ReleaseApiTests.WhenShown<Form>(() => Click(chosen == input ? (Control)Field<uctFifthPage>(wizard, "fifthPage").PictureBoxInputFolder : Field<uctSixthPage>(wizard, "sixthPage").PictureBoxOutputFolder),
                                dialog => dialog.DialogResult = DialogResult.OK, f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
                        }
                        uctSeventhPage overview = Field<uctSeventhPage>(wizard, "seventhPage");
                        Assert.Contains(overview, wizard.Controls.Cast<Control>());
                        // Only the last segment of the input folder is checked in the overview
                        // text.
                        Assert.Contains("depot", overview.OverviewInputValue);
                        Click(overview.BtnNext);
                    }
                });
            }
            finally
            {
                frmMain.UctListWorkflows = workflowList;
            }

            // Line endings are made the same on both sides, so the comparison holds whichever
            // ending the box or the strings file uses.
            Assert.Equal(I18n._("Legal.Items").Replace("\r\n", "\n"), editedList.Replace("\r\n", "\n"));
            // The workflow's name is looked up through the preference keyed WF_FACTURES
            // FOURNISSEURS.
            Workflow workflow = LoadWorkflow(PreferencesManager.GetValueOfAttribute("WF_FACTURES FOURNISSEURS"));
            // Five plugins in this order, so index 0 is the local folder input holding path and
            // index 4 the Windows folder output holding RootFolder.
            Assert.Equal(new[] { "OBSPluginInputLocalFolder", "OBSPluginProcessingIndexManagerPro", "OBSPluginOutputDocumentNaming", "OBSPluginOutputFolderNaming", "OBSPluginOutputWindowsFolder" },
                workflow.WorkflowConfiguration.WorkflowPlugins.Select(p => p.Name).ToArray());
            Assert.Equal(input, workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["path"]);
            Assert.Equal(outputFolder, workflow.WorkflowConfiguration.WorkflowPlugins[4].Config["RootFolder"]);
            Assert.Equal("Juridique", workflow.WorkflowConfiguration.ListIndex[0].Properties["LIST_NAME"]);
            Assert.Equal(new[] { "Contrat", "Facture" }, ObjectXMLSerializer<Liste>.Load(OBSConst.LISTS_FOLDER + "Juridique.lst").items.ToArray());
        }

        [Fact]
        public void Scan4UGoesToTheLastPageAndBackKeepingTheValuesThenFinishWritesItsWorkflowAndLists()
        {
            SetEdition("OBS_IsScan4U", true);
            OnUiThread(() =>
            {
                Wizard wizard = new Wizard(new uctStep0());
                // The first move gives uctStep1 a fresh config at Step0 instead of the raised one;
                // later moves pass the raised config on.
                wizard.Go("Step0", c => new uctStep1(new WizardConfig("Step0")));
                uctStep2 clients = wizard.Go("Step1", c => new uctStep2(c));
                // Each line is group;name. The first group repeats on the first two lines, so
                // Groupe gets two entries and that group's own list gets the two names after its
                // semicolon.
                clients.TxtClients.Text = "Martin;Dupont SA\r\nMartin;Durand\r\nLeroy;Petit SARL";
                uctStep3 types = wizard.Go("Step2", c => new uctStep3(c));
                // Same shape for categories: Contrats holds Avenant and Contrat, Factures holds
                // Facture.
                types.TxtDocumentTypes.Text = "Contrats;Contrat\r\nContrats;Avenant\r\nFactures;Facture";
                FillPrinterPages(wizard, "Step3", "Accueil");
                uctStep6 output = wizard.Go("Step5", c => new uctStep6(c));
                output.TxtOutputFolder.Text = outputFolder;
                wizard.Go("Step6", c => new uctStep7(c));

                // Back to the clients page: each page shows again what was typed on it.
                Assert.Equal(outputFolder, wizard.GoBack("Step7", c => new uctStep6(c)).TxtOutputFolder.Text);
                Assert.Equal("COMPACT-PDF", wizard.GoBack("Step6", c => new uctStep5(c)).CbxFormat.SelectedItem);
                Assert.Equal("Accueil", wizard.GoBack("Step5", c => new uctStep4(c)).TxtAlias.Text);
                Assert.Contains("Factures;Facture", wizard.GoBack("Step4", c => new uctStep3(c)).TxtDocumentTypes.Text);
                Assert.Contains("Leroy;Petit SARL", wizard.GoBack("Step3", c => new uctStep2(c)).TxtClients.Text);

                // Forward again through every step; the final Next on Step7 is what saves the
                // workflow and lists.
                wizard.Go("Step2", c => new uctStep3(c));
                wizard.Go("Step3", c => new uctStep4(c));
                wizard.Go("Step4", c => new uctStep5(c));
                wizard.Go("Step5", c => new uctStep6(c));
                wizard.Go("Step6", c => new uctStep7(c));
                Assert.True(wizard.Next("Step7"), wizard.Page.ErrorText);
            });

            Workflow workflow = LoadWorkflow(OBSConst.PREF_Scan4U_WF_Name);
            Assert.Equal(new[] { "OBSPluginInputOpenAPI", "OBSPluginProcessingIndexManagerPro", "OBSPluginOutputWindowsFolder" },
                workflow.WorkflowConfiguration.WorkflowPlugins.Select(p => p.Name).ToArray());
            XmlSerializableDictionary<string, string> input = workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
            Assert.Equal("Accueil", input["MFP0"]);
            Assert.Equal("true", input["isPDFcompact"]);
            Assert.Equal(outputFolder, ((WindowsOutput)workflow.WorkflowConfiguration.WorkflowPlugins[2].Outputs[0]).RootFolder);
            // Five index fields in this order; the first is bound to the Groupe list by its
            // database ID written as text.
            Assert.Equal(new[] { "Groupe", "Nom", "Catégorie", "Type document", "Date" }, workflow.WorkflowConfiguration.ListIndex.Select(i => i.Name).ToArray());
            Assert.Equal(LISTDB.GetListByName("Groupe").ID.ToString(), workflow.WorkflowConfiguration.ListIndex[0].Properties["LIST_NAME"]);
            Assert.Equal(new[] { "Leroy", "Martin" }, Items("Groupe"));
            Assert.Equal(new[] { "Dupont SA", "Durand" }, Items("Martin"));
            Assert.Equal(new[] { "Avenant", "Contrat" }, Items("Contrats"));
        }

        [Fact]
        public void ZalriRoToCloudToAWindowsFolderWritesPrinterInputIndexingAndFolderOutput()
        {
            SetEdition("OBS_IsZalriRoToCloud", true);
            OnUiThread(() =>
            {
                uctZalriRoToCloudStep0 destination = new uctZalriRoToCloudStep0();
                Wizard wizard = new Wizard(destination);
                destination.RbWindowsFolder.Checked = true;
                // Choosing the Windows folder leads straight to the output page, built from a
                // fresh config; the raised config must pick Windows and not the cloud, and Back is
                // hidden on that page.
                uctStep6 output = wizard.Go("ZalriRoToCloudStep0", c => new uctStep6(new WizardConfig("Step6", false)));
                Assert.True(wizard.Config.ToWindowsFolder && !wizard.Config.ToTORNENOCloud);
                Assert.False(output.ButtonBack.Visible);
                output.TxtOutputFolder.Text = outputFolder;
                uctZalriRoToCloudStep2 types = wizard.Go("Step6", c => new uctZalriRoToCloudStep2(c));
                // Typed as Facture then Devis; Items returns them sorted.
                types.TxtDocumentTypes.Text = "Facture\r\nDevis";
                FillPrinterPages(wizard, "ZalriRoToCloudStep2", "Atelier");
                wizard.Go("Step5", c => new uctStep7(c));
                Assert.True(wizard.Next("Step7"), wizard.Page.ErrorText);
            });

            Workflow workflow = LoadWorkflow(OBSConst.PREF_ZalriRo_WF_Name);
            Assert.Equal(new[] { "OBSPluginInputOpenAPI", "OBSPluginProcessingIndexManagerPro", "OBSPluginOutputWindowsFolder" },
                workflow.WorkflowConfiguration.WorkflowPlugins.Select(p => p.Name).ToArray());
            Assert.Equal("Atelier", workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["MFP0"]);
            Assert.Equal(outputFolder, ((WindowsOutput)workflow.WorkflowConfiguration.WorkflowPlugins[2].Outputs[0]).RootFolder);
            Assert.Equal(new[] { "Devis", "Facture" }, Items("Type document"));
        }

        [Fact]
        public void ZalriRoToCloudToThePortalCreatesTheDocumentTypeAndItsMetadataAndWritesThePortalOutput()
        {
            SetEdition("OBS_IsZalriRoToCloud", true);
            string data = Path.Combine(folder, "portal");
            // The server is started before the wizard, which connects to it during the walk.
            string port = StartPortal(data);
            OnUiThread(() =>
            {
                uctZalriRoToCloudStep0 destination = new uctZalriRoToCloudStep0();
                Wizard wizard = new Wizard(destination);
                destination.RbTORNENOCloud.Checked = true;
                uctZalriRoToCloudStep1 connection = wizard.Go("ZalriRoToCloudStep0", c => new uctZalriRoToCloudStep1(new WizardConfig("ZalriRoToCloudStep0", true)));
                // The non-public HTTPS box is cleared so the connection uses plain address and
                // port.
                Field<CheckBox>(connection, "chkHttps").Checked = false;
                connection.TxtAddress.Text = "127.0.0.1";
                connection.TxtPort.Text = port;
                connection.TxtUser.Text = User;
                connection.TxtPassword.Text = Password;
                uctZalriRoToCloudStep2 types = wizard.Go("ZalriRoToCloudStep1", c => new uctZalriRoToCloudStep2(c));
                types.TxtDocumentTypes.Text = "Facture\r\nDevis";
                FillPrinterPages(wizard, "ZalriRoToCloudStep2", "Atelier");
                uctZalriRoToCloudStep5 overview = wizard.Go("Step5", c => new uctZalriRoToCloudStep5(c));
                // Clicked directly rather than through Next, because the answer arrives later from
                // the page's worker.
                Click(overview.ButtonNext);
                // The save runs on the page's worker; its answer comes back to this thread.
                DateTime deadline = DateTime.Now.AddSeconds(30);
                // Polls every 20 ms and pumps messages so the worker's posted callback can run on
                // this thread; it stops on the raised event, an error text or after 30 seconds.
                while (wizard.Sender == null && overview.ErrorText.Length == 0 && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(wizard.Sender != null, "not finished: " + overview.ErrorText);
                Assert.Equal("ZalriRoToCloudStep5", wizard.Config.ActualStep);
            });

            // The server's state is read from portal.json in its data folder; the document type
            // named after the workflow must carry three metadata in this order.
            JObject state = JObject.Parse(File.ReadAllText(Path.Combine(data, "portal.json")));
            JToken type = state["DocumentTypes"].Single(t => (string)t["Name"] == OBSConst.PREF_ZalriRoToCloud_WF_Name);
            Assert.Equal(new[] { "Type de document", "Émetteur", "Date" }, type["Metadatas"].Select(m => (string)m["Name"]).ToArray());
            JToken list = state["Lists"].Single(l => (string)l["Name"] == "Type document");
            Assert.Equal(new[] { "Devis", "Facture" }, list["Values"].Select(v => (string)v["Name"]).OrderBy(n => n).ToArray());

            Workflow workflow = LoadWorkflow(OBSConst.PREF_ZalriRo_WF_Name);
            Assert.Equal(new[] { "OBSPluginInputOpenAPI", "OBSPluginProcessingIndexManagerPro", OBSConst.OBSPluginOutputOBPortal },
                workflow.WorkflowConfiguration.WorkflowPlugins.Select(p => p.Name).ToArray());
            PortalOutput output = (PortalOutput)workflow.WorkflowConfiguration.WorkflowPlugins[2].Outputs[0];
            // The output must point at the created type by its Id and hold one index per metadata,
            // three in all.
            Assert.Equal((string)type["Id"], output.IdDocumentType.ToString());
            Assert.Equal(3, output.Indexes.Count);
        }

        [Fact]
        public void NextIsRefusedWhileARequiredValueIsEmptyAndBackGoesWithoutChecking()
        {
            OnUiThread(() =>
            {
                // No destination chosen.
                Wizard wizard = new Wizard(new uctZalriRoToCloudStep0());
                Assert.False(wizard.Next("ZalriRoToCloudStep0"));
                Assert.NotEmpty(wizard.Page.ErrorText);

                // No output folder, then one.
                uctStep6 output = new uctStep6(new WizardConfig("Step5"));
                wizard = new Wizard(output);
                // A lone space must be refused like an empty value, with the field's label in the
                // error.
                output.TxtOutputFolder.Text = " ";
                Assert.False(wizard.Next("Step6"));
                Assert.Contains(I18n._("uctStep6.txtOutputFolder"), wizard.Page.ErrorText);
                output.TxtOutputFolder.Text = outputFolder;
                Assert.True(wizard.Next("Step6"));
                // A successful Next on the output page leaves the folder created.
                Assert.True(Directory.Exists(outputFolder));

                // A client line without its group is refused on Next, but Back goes and keeps it.
                uctStep2 clients = new uctStep2(new WizardConfig("Step1"));
                wizard = new Wizard(clients);
                // The second entry has no semicolon and so no group; the expected message is
                // formatted with its position, 2.
                clients.TxtClients.Text = "Martin;Durand\r\nPetit SARL";
                Assert.False(wizard.Next("Step2"));
                Assert.Equal(string.Format(I18n._("uctStep2.BadLine"), 2), wizard.Page.ErrorText);
                wizard.Back("Step2");
                // Back raises without checking, and the text survives in the config: a new page
                // built from it shows it again.
                Assert.Equal("Martin;Durand\r\nPetit SARL", new uctStep2(wizard.Config).TxtClients.Text);

                // An empty printer address.
                uctStep4 printer = new uctStep4(new WizardConfig("Step3"));
                wizard = new Wizard(printer);
                printer.TxtAlias.Text = "Accueil";
                printer.TxtAddress.Text = "";
                Assert.False(wizard.Next("Step4"));
                Assert.Contains(I18n._("uctStep4.txtAddress"), wizard.Page.ErrorText);
            });
        }

        /// <summary>The portal replacement server, run as the README says, on a free port.</summary>
        private string StartPortal(string data)
        {
            // Binding port 0 lets the system pick a free port, which is released at once for the
            // server to take.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
            probe.Stop();
            // Arguments are the server path, the port, the data folder and user:password.
            portal = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(OBSConst.BIN_FOLDER.Replace('\\', '/'), "PortalServer.exe") + "\" " + port + " \"" + data + "\" " + User + ":" + Password)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            DateTime deadline = DateTime.Now.AddSeconds(15);
            // Reads the server's output until a line contains listening; a closed stream or a
            // passed 15-second deadline fails, the deadline being checked only after each line
            // arrives.
            while (true)
            {
                string line = portal.StandardOutput.ReadLine();
                Assert.True(line != null && DateTime.Now < deadline, "the portal server did not start");
                if (line.Contains("listening"))
                    break;
            }
            // The rest of the output is drained into Stream.Null, unawaited, so the server does
            // not stall on a full pipe.
            portal.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            return port;
        }
    }
}
