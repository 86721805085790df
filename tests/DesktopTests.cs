/*
 * Before each test, the constructor runs the start-up calls in a fixed order: preferences, FR-FR
 * translations, PaysManager, LicenceManager and then the MSMQ settings. Tests build the real
 * windows and pages, setting frmMain's static UctListWorkflows and UctWorkflowCreation first. They
 * read private controls by name through Field<T> or invoke private handlers through reflection.
 * State a test changes outside itself, such as the CURRENT_CULTURE preference, a workflow file or
 * processes it starts, is restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using SolleLor;
using TalraZo;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// The desktop program's pages, started as Program.Main starts them (licence refused here).
    /// </summary>
    [Collection("workspace")]
    public class DesktopTests
    {
        public DesktopTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
            PaysManager.init();
            LicenceManager.init();
            MSMQConfigurationManager.LoadSettings();
        }

        private static T Field<T>(object owner, string name)
        {
            // Looks the field up on the owner's runtime type, instance or static, public or not. A
            // private field declared on a base class is not found, and a wrong name makes GetValue
            // throw on null.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void MainWindowOpensOnTheActivationPageWithTheMenusOff()
        {
            using (frmMain mainWindow = new frmMain())
            {
                frmMain.UctListWorkflows = new uctListWorkflows();
                frmMain.UctWorkflowCreation = new uctWorflowCreation();
                mainWindow.Initialise();
                mainWindow.Show();
                // Lets pending window messages run, so the shown window is set up before its
                // controls are read.
                Application.DoEvents();

                // plUCT holds the page on show. With the licence refused, it must hold the
                // activation page, and both menus must be disabled.
                Panel page = Field<Panel>(mainWindow, "plUCT");
                Assert.Contains(page.Controls.Cast<Control>(), c => c is uctProductActivation);
                Assert.False(Field<ToolStripMenuItem>(mainWindow, "menuActions").Enabled);
                Assert.False(Field<ToolStripMenuItem>(mainWindow, "menuToolsPluginManager").Enabled);
                mainWindow.Hide();
            }
        }

        [Fact]
        public void LanguageChoiceIsSavedAndTheProgramRestartsInIt()
        {
            // Not in a using block: ChangeCultureAndRestart disposes the window, as the test
            // asserts.
            frmMain mainWindow = new frmMain();
            frmMain.UctListWorkflows = new uctListWorkflows();
            frmMain.UctWorkflowCreation = new uctWorflowCreation();
            mainWindow.Initialise();
            int[] before = System.Diagnostics.Process.GetProcesses().Select(p => p.Id).ToArray();
            try
            {
                mainWindow.ChangeCultureAndRestart("en-GB");

                Assert.Equal("en-GB", PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"));
                Assert.True(mainWindow.IsDisposed);
                // The new process shows the runner's command line until its exec is done: look again for a while.
                Func<bool> restarted = () => System.Diagnostics.Process.GetProcesses().Where(p => !before.Contains(p.Id)).Any(
                    p => { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("SolleLor.exe\0langue"); } catch (Exception) { return false; } });
                Assert.True(SpinWait.SpinUntil(restarted, 10000));
            }
            finally
            {
                // The new instance started with "langue": stop it, and go back to the default language.
                foreach (System.Diagnostics.Process started in System.Diagnostics.Process.GetProcesses().Where(p => !before.Contains(p.Id)))
                {
                    try { started.Kill(); } catch (Exception) { }
                }
                PreferencesManager.SetAttributeValue("CURRENT_CULTURE", "FR-FR");
            }
        }

        [Fact]
        public void WorkflowListHasARuntimePerSavedWorkflow()
        {
            Workflow workflow = new Workflow { Name = "DesktopListed" };
            // The path is built by plain concatenation, so the file lands inside the folder only
            // if WORKFLOWS_FOLDER ends with a separator.
            string file = OBSConst.WORKFLOWS_FOLDER + workflow.Name + ".wf";
            WorkflowAPI.createXMLFromWorkflow(workflow, file);
            try
            {
                uctListWorkflows list = new uctListWorkflows();
                list.UpdateWorkflows();
                Assert.Contains(list.WfManager.Workflows, w => w.Name == "DesktopListed");
                Assert.Contains(list.WfManager.WorkflowRunTimes, r => r.Workflow.Name == "DesktopListed");
                // The list must pick up the saved file as a workflow with its own runtime, and
                // none of the workflows may be started.
                Assert.Equal(0, list.TestWorkflowsStarted());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void QueueMonitorAndAboutPagesOpen()
        {
            using (uctMSQMonitor monitor = new uctMSQMonitor())
            {
                // The monitor is only built, not shown; its single grid must have six columns.
                Assert.Equal(6, monitor.Controls.OfType<DataGridView>().Single().Columns.Count);
            }
            using (frmAbout about = new frmAbout())
            {
                about.Show();
                Application.DoEvents();
                Label version = Field<Label>(about, "lblSplash");
                // The label must start with the major version, a dot, the minor version and a dot:
                // 3.2.7 passes when VersionMajor is 3 and VersionMinor is 2.
                Assert.StartsWith(ManagerFrmMain.VersionMajor + "." + ManagerFrmMain.VersionMinor + ".", version.Text);
                about.Hide();
            }
        }

        [Fact]
        public void NewWorkflowPageOffersNoConversionAsOutputAndSavingWithoutOutputAsksForOne()
        {
            // Plugins are loaded first, so the output controls and the Plugins[name] lookups below
            // can find them.
            PluginManager.init(false, false);
            frmMain.UctListWorkflows = new uctListWorkflows();
            frmMain.UctWorkflowCreation = new uctWorflowCreation();
            using (Form window = new Form())
            {
                window.Controls.Add(frmMain.UctListWorkflows);
                window.Show();
                // The private New workflow click handler is invoked with a null sender; the
                // creation page must then be placed in this window.
                typeof(uctListWorkflows).GetMethod("btnNewWorkflow_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmMain.UctListWorkflows, new object[] { null, EventArgs.Empty });
                uctWorflowCreation page = frmMain.UctWorkflowCreation;
                Assert.Same(window, page.Parent);

                string[] outputs = Field<GroupBox>(page, "gbxOutputPlugins").Controls.OfType<uctPluginOutput>().Select(c => c.Name).ToArray();
                Assert.Contains("OBSPluginOutputWindowsFolder", outputs);
                // Each output control is named after its plugin, and each such plugin must be a
                // PluginOutput, so no conversion plugin is offered as an output.
                Assert.All(outputs, name => Assert.IsAssignableFrom<PluginOutput>(PluginManager.Plugins[name]));

                Field<GroupBox>(page, "gbxInputPlugins").Controls.OfType<uctPluginInput>().Single(c => c.Name == "OBSPluginInputLocalFolder").RadioButtonPluginInput.Checked = true;
                Field<TextBox>(page, "txtWorkflowName").Text = "SansSortie";
                string message = null;
                // The save is attempted with an input chosen, a name set and no output. The
                // message box is recognised by its class name MessageBoxForm, and its text is read
                // from the private msgbox_text field before the box is closed.
                ReleaseApiTests.WhenShown<Form>(Field<Button>(page, "btnSaveWorkflow").PerformClick, box =>
                {
                    message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }, f => f.GetType().Name == "MessageBoxForm");
                // Output plugins that archive are offered by name: one of them is to be chosen.
                Assert.Contains("-" + I18n._("frmMain.msg.OneOutputToGED") + "\n-" + PluginManager.Plugins["OBSPluginOutputWindowsFolder"].getInfo() + "\n", message);
                window.Hide();
            }
        }
    }
}
