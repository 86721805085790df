using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using log4net;
using TalraZo;
using SolleLor.WIZARD.Common.UI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Scan4U;
using SolleLor.WIZARD.ZalriRoToCloud;

using ReleaseAPI;
using OPI;
using DRADEZA;
using OBSListeManager;
using SolleLor.Properties;
using Viewer.Control;

namespace SolleLor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the controls, then reads settings paths to create the two file watchers. The
        /// steps inside the try run in order, and any exception is logged and swallowed, so the
        /// form is still returned with whatever steps had finished before the failure.
        /// </summary>
        public frmMain()
        {
            try
            {
                // Must come first: Traduction and CustomUI below set Text, Image and colour on
                // controls that exist only after InitializeComponent has created them.
                InitializeComponent();
                this.Load += new EventHandler(frmMain_Load);
                
                // Sets the menu and button captions from I18n keys. It runs before CustomUI, so a
                // missing image file in CustomUI cannot stop the captions from being set.
                Traduction();
                // The watcher at 565 is built on this folder, and the FileSystemWatcher
                // constructor throws when its directory does not exist, so the folder is created
                // first on a fresh machine.
                if (!Directory.Exists(OBSConst.SETTINGS_FOLDER + OBSConst.DMS_NAME))
                {
                    Directory.CreateDirectory(OBSConst.SETTINGS_FOLDER + OBSConst.DMS_NAME);
                }

                // The watched folder depends on which settings file is present.
                // fillToolStripStatusOBPortal later compares _fileWatcher.Path against the v4
                // folder to choose its settings loader, so this choice also decides how the portal
                // address is read. The watcher is not enabled here; Initialise enables it and
                // attaches its handler.
                if (File.Exists(OBSConst.DMSV4_SETTING_FILE))
                {
                    _fileWatcher = new FileSystemWatcher(OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME);
                }
                else
                {
                    _fileWatcher = new FileSystemWatcher(OBSConst.SETTINGS_FOLDER + OBSConst.DMS_NAME);
                }
                // Watches the whole workspace folder and starts raising events at once.
                // ConfigFilechanged keeps only Preferences.xml. Events come on a thread-pool
                // thread, which is why LoadListFolder marshals itself to the UI thread with
                // Invoke.
                fwListeMenu = new FileSystemWatcher(OBSConst.OBS_WORKSPACE_FOLDER);
                fwListeMenu.EnableRaisingEvents = true;
                fwListeMenu.Changed += new FileSystemEventHandler(ConfigFilechanged);
                // Loads the logo, the icon and every menu image from files. A missing file throws
                // there and lands in the catch below, so the steps after it in CustomUI are
                // skipped.
                CustomUI();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("La licence n'est pas enregistrée", this.GetType(), ex);
            }
        }

        #region ProprietesExternes
        /// <summary>
        /// The page that plays the home role: the plain home page or the current wizard page. The
        /// wizard handler replaces it at each step, and plUCT_ControlAdded resets the header to the
        /// home title whenever the panel holds this control.
        /// </summary>
        private static System.Windows.Forms.UserControl _uctHomePage;

        /// <summary>
        /// Static, so code outside the form can read or replace the current home page. A
        /// replacement is not parented here; it shows only when a handler next puts _uctHomePage
        /// into plUCT.
        /// </summary>
        public static System.Windows.Forms.UserControl UctHomePage
        {
            get { return _uctHomePage; }
            set { _uctHomePage = value; }
        }

        /// <summary>
        /// Created once in Initialise and reused by btnList_Click, which calls InitializeControle
        /// again each time the page is put into the panel.
        /// </summary>
        private static uctList _uctList;

        public static uctList UctList
        {
            get { return _uctList; }
            set { _uctList = value; }
        }

        private static uctWorflowCreation _uctWorkflowCreation;

        public static uctWorflowCreation UctWorkflowCreation
        {
            get { return _uctWorkflowCreation; }
            set { _uctWorkflowCreation = value; }
        }

        /// <summary>
        /// Shared workflow-list page. FormClosing, the culture change, the wizard menu, the end of
        /// the wizard and the file watchers all call into it, so it has to be set through
        /// UctListWorkflows before those handlers run.
        /// </summary>
        private static uctListWorkflows _uctListWorkflows;

        public static uctListWorkflows UctListWorkflows
        {
            get { return _uctListWorkflows; }
            set { _uctListWorkflows = value; }
        }

        /// <summary>
        /// Pages created on first use and kept afterwards. The monitor is rebuilt each time its
        /// menu item is used while it is not on screen, and the activation page is rebuilt when it
        /// holds a plugin-activation child.
        /// </summary>
        private static uctProductActivation _uctProductActivation;
        private static uctMSQMonitor _uctMSQMonitor;
        private static uctPreference _uctPreference;
        private static uctPluginsActivation _uctPluginsActivation;

        /// <summary>
        /// Created by the constructor and enabled in Initialise. Its Path doubles as the marker
        /// that fillToolStripStatusOBPortal reads to tell the v4 settings layout from the older
        /// one.
        /// </summary>
        private static FileSystemWatcher _fileWatcher;

        public static FileSystemWatcher FileWatcher
        {
            get { return frmMain._fileWatcher; }
            set { frmMain._fileWatcher = value; }
        }
        #endregion

        /// <summary>
        /// Chooses the first page from the licence edition. For Scan4U and ZalriRoToCloud the setup
        /// counts as done when the edition's workflow exists: then the plain home page is shown,
        /// otherwise the wizard's first page with all menus off. Any other edition gets the home
        /// page and no wizard menu item. The rest sets up the list page, the status label, the
        /// panel hook, the watcher and the close handlers.
        /// </summary>
        public void Initialise()
        {
            if (LicenceManager.OBS_IsScan4U)
            {
                // Forcer le mode de stockage des listes en SQLCompact
                if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized") != null)
                {
                    // The value is forced whenever GetValueOfAttribute returns anything other than
                    // null, an empty string included; when the attribute is absent it is left
                    // absent.
                    PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact");
                }
                // The workflow test is an exact, case-sensitive name match. A workflow saved under
                // a different spelling counts as no setup, and the wizard opens again.
                if (DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You"))) _uctHomePage = new uctHomePage();
                else
                {
                    _uctHomePage = new uctStep0();
                    ((uctStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                    // Menus stay off until the wizard ends. plUCT.ControlAdded is not hooked yet,
                    // so parenting this page at 667 does not recompute them and this state stays
                    // in place.
                    DisableOrEnableAllMenus(false);
                }
            }
            else if (LicenceManager.OBS_IsZalriRoToCloud)
            {
                // Forcer le mode de stockage des listes en SQLCompact
                if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized") != null)
                {
                    PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact");
                }
                // For ZalriRoToCloud, either the configured workflow name or "TORNENO Scan to
                // Windows" counts as a finished setup.
                if (DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows"))) _uctHomePage = new uctHomePage();
                else
                {
                    // ZalriRoToCloud without either accepted workflow name starts at its own first
                    // wizard page, which routes its buttons back through the same InnerButtonClick
                    // handler.
                    _uctHomePage = new uctZalriRoToCloudStep0();
                    ((uctZalriRoToCloudStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                    DisableOrEnableAllMenus(false);
                }
            }
            else
            {
                // Only editions other than Scan4U and ZalriRoToCloud reach here; they hide the
                // wizard menu item, which EnableLicenceXpress may set visible again from the
                // licence flags.
                _uctHomePage = new uctHomePage();
                toolStripMenuItemWizard.Visible = false;
            }
            _uctList = new uctList();
            // Reads _fileWatcher.Path, so it depends on the constructor having created the
            // watcher.
            fillToolStripStatusOBPortal();
            // The panel holds one page at a time; each page switch in this class clears it before
            // the new page is parented.
            plUCT.Controls.Clear();
            // Setting Parent adds the page to plUCT.Controls; Dock Fill then sizes it to the
            // panel.
            _uctHomePage.Parent = plUCT;
            _uctHomePage.Dock = DockStyle.Fill;
            lblHeader.Text = I18n._("frmMain.msg.HomePage");
            // Hooked after the first page is already parented, so that first add does not
            // recompute the menus and the state from 639 stays. Every later add, from any handler
            // or from GoToListWorkflows, runs plUCT_ControlAdded.
            plUCT.ControlAdded += new ControlEventHandler(plUCT_ControlAdded);

            // From here each change under the watched settings folder calls _fileWatcher_Changed
            // on a worker thread.
            _fileWatcher.EnableRaisingEvents = true;
            _fileWatcher.Changed += new FileSystemEventHandler(_fileWatcher_Changed);

            // Sets the list button and list menu from the list preferences on the UI thread;
            // ConfigFilechanged runs the same method again when Preferences.xml changes.
            LoadListFolder();
            // The closing checks are attached here and not in the constructor, so they apply only
            // to a form that Initialise has set up.
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += frmMain_FormClosed;

        }

        #region Interactions

        /// <summary>
        /// Drives the setup wizard. The page shown is chosen from wizardConfig.ActualStep and, for
        /// most steps, from the sender button's Name, where buttonN moves forward and buttonB moves
        /// back. Scan4U runs Step0, Step1, Step2, Step3, Step4, Step5, Step6, Step7, then the
        /// workflow list. ZalriRoToCloud to the cloud runs its Step0, Step1, Step2, then Step4,
        /// Step5, its Step5, then the list; to a Windows folder it runs its Step0, Step6, its
        /// Step2, Step4, Step5, Step7, then the list. Each new page is subscribed here again so its
        /// buttons come back to this method. A step and button pair that matches no branch changes
        /// nothing.
        /// </summary>
        private void _uctHomePage_InnerButtonClick(object sender, EventArgs e, WizardConfig wizardConfig)
        {
            // Step0 needs no button test: its event means go forward. The next page gets a new
            // WizardConfig("Step0") and not the incoming object.
            if (wizardConfig.ActualStep.Equals("Step0"))
            {
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep1(new WizardConfig("Step0"));
                ((uctStep1)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("ZalriRoToCloudStep0"))
            {
                // ZalriRoToCloud's first page branches on the chosen destination; the next pages
                // are built from new WizardConfig objects, not from the incoming one.
                plUCT.Controls.Clear();
                // ToWindowsFolder and ToTORNENOCloud are tested one after the other, not as
                // if/else. If both are true, the cloud page wins. If neither is true, _uctHomePage
                // still holds the Step0 control, which Controls.Clear has just removed, and that
                // control is put back.
                if (wizardConfig.ToWindowsFolder)
                {
                    _uctHomePage = new uctStep6(new WizardConfig("Step6", false));
                    ((uctStep6)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                if (wizardConfig.ToTORNENOCloud)
                {
                    _uctHomePage = new uctZalriRoToCloudStep1(new WizardConfig("ZalriRoToCloudStep0", true));
                    ((uctZalriRoToCloudStep1)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("Step1"))
            {
                // Step1 moves forward without reading the sender, so any button on that page leads
                // to Step2.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep2(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep2)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("ZalriRoToCloudStep1") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Cloud setup forward: ZalriRoToCloudStep1 to ZalriRoToCloudStep2, passing the
                // same config on.
                plUCT.Controls.Clear();
                _uctHomePage = new uctZalriRoToCloudStep2(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctZalriRoToCloudStep2)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("ZalriRoToCloudStep2") && ((Button)sender).Name.Equals("buttonN"))
            {
                // ZalriRoToCloudStep2 forward joins the shared Scan4U pages at uctStep4, so Step4
                // and Step5 serve both editions and test the licence when they branch.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep4(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep4)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step2") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Scan4U forward: Step2 to Step3. The buttonN checks for ZalriRoToCloudStep2 above
                // cannot catch this, as the step names differ.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep3(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep3)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("ZalriRoToCloudStep2") && ((Button)sender).Name.Equals("buttonB"))
            {
                plUCT.Controls.Clear();
                // Same as for ZalriRoToCloudStep0: the cloud page replaces the folder page when
                // both flags are set, and the old control is reused when neither flag is set.
                if (wizardConfig.ToWindowsFolder)
                {
                    _uctHomePage = new uctStep6(wizardConfig);
                    ((uctStep6)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                if (wizardConfig.ToTORNENOCloud)
                {
                    _uctHomePage = new uctZalriRoToCloudStep1(wizardConfig);
                    ((uctZalriRoToCloudStep1)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("Step2") && ((Button)sender).Name.Equals("buttonB"))
            {
                // Step2 back goes to Step1 with the same config, so choices already made travel
                // back with it.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep1(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep1)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step3") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Step3 forward leads to Step4, the first page shared with ZalriRoToCloud.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep4(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep4)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step3") && ((Button)sender).Name.Equals("buttonB"))
            {
                // Step3 back returns to Step2.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep2(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep2)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step4") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Step4 forward leads to Step5 for both editions.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep5(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep5)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step4") && ((Button)sender).Name.Equals("buttonB"))
            {
                plUCT.Controls.Clear();
                // The Scan4U and ZalriRoToCloud tests are separate ifs. Under any other licence
                // neither runs, and the cleared Step4 control is parented again.
                if (LicenceManager.OBS_IsScan4U)
                {
                    _uctHomePage = new uctStep3(wizardConfig);
                    ((uctStep3)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    _uctHomePage = new uctZalriRoToCloudStep2(wizardConfig);
                    ((uctZalriRoToCloudStep2)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("Step5") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Step5 forward splits by edition. For ZalriRoToCloud with both destination flags
                // set, the cloud page wins because it is assigned last.
                plUCT.Controls.Clear();
                if (LicenceManager.OBS_IsScan4U)
                {
                    _uctHomePage = new uctStep6(wizardConfig);
                    ((uctStep6)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                // For ZalriRoToCloud the next page depends on the destination. A Windows folder
                // continues with uctStep7, and the cloud goes to uctZalriRoToCloudStep5.
                if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    if (wizardConfig.ToWindowsFolder)
                    {
                        _uctHomePage = new uctStep7(wizardConfig);
                        ((uctStep7)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                    }
                    if (wizardConfig.ToTORNENOCloud)
                    {
                        _uctHomePage = new uctZalriRoToCloudStep5(wizardConfig);
                        ((uctZalriRoToCloudStep5)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                    }
                }
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("Step5") && ((Button)sender).Name.Equals("buttonB"))
            {
                plUCT.Controls.Clear();
                // Step5 back returns to Step4 for both editions, whatever the destination.
                _uctHomePage = new uctStep4(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep4)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step6") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Step6 forward. Scan4U goes on to Step7; a ZalriRoToCloud setup to a Windows
                // folder reaches Step6 straight from its Step0, so forward leads to
                // ZalriRoToCloudStep2.
                plUCT.Controls.Clear();
                if (LicenceManager.OBS_IsScan4U)
                {
                    _uctHomePage = new uctStep7(wizardConfig);
                    ((uctStep7)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                // A ZalriRoToCloud setup that targets the cloud creates no new page here.
                if (LicenceManager.OBS_IsZalriRoToCloud && wizardConfig.ToWindowsFolder)
                {
                    _uctHomePage = new uctZalriRoToCloudStep2(wizardConfig);
                    ((uctZalriRoToCloudStep2)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("Step6") && ((Button)sender).Name.Equals("buttonB"))
            {
                plUCT.Controls.Clear();
                // Step6 back returns to Step5 for both editions; a ZalriRoToCloud setup that came
                // straight from its Step0 also lands on Step5 here.
                _uctHomePage = new uctStep5(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep5)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (wizardConfig.ActualStep.Equals("Step7") && ((Button)sender).Name.Equals("buttonN"))
            {
                // Last Scan4U or folder step. The wizard page leaves the panel, its own children
                // are cleared, and the refreshed workflow list is shown under the workflow header.
                plUCT.Controls.Clear();
                _uctHomePage.Controls.Clear();
                this.Cursor = Cursors.WaitCursor;
                // Reloads the workflows before the list is shown, with the wait cursor on, so the
                // list reflects what the wizard saved.
                _uctListWorkflows.UpdateWorkflows();

                plUCT.Controls.Clear();
                _uctListWorkflows.Parent = plUCT;

                plUCT.Controls.Clear();
                _uctListWorkflows.Parent = plUCT;
                _uctListWorkflows.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("frmMain.msg.WorkflowPage");
                this.Cursor = Cursors.Default;
                _uctListWorkflows.Focus();
                // Looks for a PictureBox named start in the list group box and raises its Click
                // through InvokeOnClick, then returns. The three button enables below run only
                // when no such PictureBox is found, but adding the list to plUCT has already run
                // plUCT_ControlAdded, which sets those buttons from the licence.
                foreach (Control c in _uctListWorkflows.GbxListWorkflows.Controls)
                {
                    if (c is PictureBox && c.Name.Equals("start"))
                    {
                        ((PictureBox) c).Focus();
                        InvokeOnClick(c, new EventArgs());
                        return;
                    }
                }
                btnAcceuil.Enabled = true;
                btnWorkflows.Enabled = true;
                btnList.Enabled = true;
            }
            else if (wizardConfig.ActualStep.Equals("Step7") && ((Button) sender).Name.Equals("buttonB"))
            {
                // Step7 back: Scan4U returns to Step6, and a ZalriRoToCloud folder setup returns
                // to Step5, the page it came from.
                plUCT.Controls.Clear();
                if (LicenceManager.OBS_IsScan4U)
                {
                    _uctHomePage = new uctStep6(wizardConfig);
                    ((uctStep6)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                if (LicenceManager.OBS_IsZalriRoToCloud && wizardConfig.ToWindowsFolder)
                {
                    _uctHomePage = new uctStep5(wizardConfig);
                    ((uctStep5)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                }
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
            }
            else if (wizardConfig.ActualStep.Equals("ZalriRoToCloudStep5") && ((Button) sender).Name.Equals("buttonN"))
            {
                // Cloud setup finish, with the same sequence as Step7 forward: reload and show the
                // workflow list, then click its start PictureBox if one is present.
                plUCT.Controls.Clear();
                _uctHomePage.Controls.Clear();
                this.Cursor = Cursors.WaitCursor;
                _uctListWorkflows.UpdateWorkflows();
                plUCT.Controls.Clear();
                _uctListWorkflows.Parent = plUCT;
                plUCT.Controls.Clear();
                _uctListWorkflows.Parent = plUCT;
                _uctListWorkflows.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("frmMain.msg.WorkflowPage");
                this.Cursor = Cursors.Default;
                _uctListWorkflows.Focus();
                foreach (Control c in _uctListWorkflows.GbxListWorkflows.Controls)
                {
                    if (c is PictureBox && c.Name.Equals("start"))
                    {
                        c.Focus();
                        InvokeOnClick(c, new EventArgs());
                        return;
                    }
                }
                btnAcceuil.Enabled = true;
                btnWorkflows.Enabled = true;
                btnList.Enabled = true;
            }
            else if (wizardConfig.ActualStep.Equals("ZalriRoToCloudStep5") && ((Button) sender).Name.Equals("buttonB"))
            {
                // Going back from the cloud's last page returns to Step5, the page it came from.
                plUCT.Controls.Clear();
                _uctHomePage = new uctStep5(wizardConfig);
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                _uctHomePage.Refresh();
                this.Refresh();
                ((uctStep5)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
        }

        #endregion Interactions

        /// <summary>
        /// Sets every menu, button and window caption from I18n keys. The help item's key is the
        /// OBSConst.UrlHelpI18nId constant and not a fixed string. lblHeader gets a generic text
        /// here that each page switch later replaces.
        /// </summary>
        private void Traduction()
        {
            menuActionsAccueil.Text = I18n._("menuActionsAccueil.Text");
            menuActionsListes.Text = I18n._("menuActionsListes.Text");
            menuActionsRegles.Text = I18n._("menuActionsRegles.Text");
            menuActionsClose.Text = I18n._("menuActionsClose.Text");
            menuActions.Text = I18n._("frmMain.menuActions");        //Actions

            menuToolsProductActivation.Text = I18n._("frmMain.menuToolsProductActivation");     //Activation            
            menuToolsPluginManager.Text = I18n._("lblHeaderText.Description.PluginManager");     //plugin Manager           
            frenchToolStripMenuItem.Text = I18n._("prefrence.langue.LANG_FRE");     //Français           
            englishToolStripMenuItem.Text = I18n._("prefrence.langue.LANG_ENG");     //Anglais            
            espagnolToolStripMenuItem.Text = I18n._("prefrence.langue.LANG_SPA");     //Espagnol            
            italienToolStripMenuItem.Text = I18n._("prefrence.langue.LANG_ITA");     //Italien            
            allemandToolStripMenuItem.Text =I18n._("prefrence.langue.LANG_GER");     //Allemand
            PortugaisToolStripMenuItem.Text = I18n._("prefrence.langue.LANG_Pt");
            menuToolsPreferences.Text = I18n._("frmMain.menuToolsPreferences");     //Langues du programme
            // The preferences item gets the uctPreference.text key here, while the public
            // traduction method gives it frmMain.Preference.Description; the caption depends on
            // which ran last.
            ToolStripMenupreference.Text = I18n._("uctPreference.text"); //preferences
            moniteurToolStripMenuItem.Text = I18n._("frmMain.menuMonitor");

            btnMenuTools.Text = I18n._("btnMenuTools.Text");               //Outils

            menuHelpAide.Text = I18n._(OBSConst.UrlHelpI18nId);       //Aide
            toolstripMenuItemSupport.Text = I18n._("toolstripMenuItemSupport.Text"); //support            
            menuHelpAideAbout.Text = I18n._("menuHelpAideAbout.Text");     //à propos
            menuHelp.Text = I18n._("menuHelp.Text");               //Aide

            btnAcceuil.Text = I18n._("btnAcceuil.Text");          //Accueil
            btnList.Text = I18n._("btnList.Text");             //Listes
            btnWorkflows.Text = I18n._("btnWorkflows.Text");        //Règles/Wokflows

            lblHeader.Text = I18n._("lblHeader.Text");          //Message de context, pas la peine e tl'affichee premier demarage
            statusStripOBPortal.Text = I18n._("statusStripOBPortal.Text");  //Serveur dms
            this.Text = I18n._("frmMain.Text");

            toolStripMenuItemWizard.Text = I18n._("RestartWizardMenu");
        }

        /// <summary>
        /// Runs once the form has closed. It stops every plugin of every workflow runtime, skipping
        /// null plugin lists and null entries, then kills every local process named
        /// PRODUCT_EXE_NAME or that name plus .vshost, whoever started it. The first exception,
        /// including a null UctListWorkflows, is logged and skips all the steps after it, the kills
        /// included.
        /// </summary>
        void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                //Si le component OBS Quick est en arrêt brutal
                for (int i = 0; i < UctListWorkflows.WfManager.WorkflowRunTimes.Count; i++)
                {
                    if (UctListWorkflows.WfManager.WorkflowRunTimes[i].Plugins != null)
                    {
                        foreach (Plugin plugin in UctListWorkflows.WfManager.WorkflowRunTimes[i].Plugins)
                        {
                            if (plugin != null)
                            {
                                plugin.stop(); //pour kiil les kill les process bg avant de quitter application
                            }
                        }
                    }
                }
                foreach (Process proc in Process.GetProcessesByName(OBSConst.PRODUCT_EXE_NAME))
                {
                    proc.Kill();
                }
                foreach (Process proc in Process.GetProcessesByName(OBSConst.PRODUCT_EXE_NAME + ".vshost"))
                {
                    proc.Kill();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Aborts the thread that starts workflows and waits on Join until it has ended, then kills
        /// every local process named OBSConversionUtility. Only the last branch of
        /// frmMain_FormClosing calls it, when no prompt was needed.
        /// </summary>
        private void TerminateStartedProcesses()
        {
            try
            {
                if (UctListWorkflows.WfManager.StartWorkflowsThread != null)
                {
                    UctListWorkflows.WfManager.StartWorkflowsThread.Abort();
                    UctListWorkflows.WfManager.StartWorkflowsThread.Join();
                }
                foreach (Process proc in Process.GetProcessesByName("OBSConversionUtility"))
                {
                    proc.Kill();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Order matters: pending preference errors cancel first without any prompt. Then
        /// TestWorkflowsStarted returns a code: 1 shows an error and cancels; 2 in service mode
        /// asks and cancels on No; 0 during wizard setup asks and cancels on No. Every other case,
        /// for example code 2 outside service mode, kills the started processes and lets the form
        /// close. A Yes in the two asking branches closes without TerminateStartedProcesses. An
        /// exception leaves e.Cancel as set so far, so a failure before any cancel lets the close
        /// go on.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
               
                if (!ValidatePreferences())
                {
                    e.Cancel = true;
                    return;
                }

                var testWorkflowsStarted = _uctListWorkflows.TestWorkflowsStarted();

                if (testWorkflowsStarted == 1)
                {
                    MessageBox.Show(I18n._("workflow.starting"), I18n._("Information"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else if (testWorkflowsStarted == 2 && ManagerFrmMain.IsServiceMode())
                {
                    if (MessageBox.Show(string.Format("{0}\n{1}", I18n._("workflow.startingAuto"), I18n._("workflow.startingAuto1")),
                        I18n._("Information"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        e.Cancel = true;
                }
                else if (testWorkflowsStarted == 0 && ConfiguringWizard)
                {
                    if (MessageBox.Show(I18n._("frmMain.msg.Close"), I18n._("Information"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        e.Cancel = true;
                }
                else TerminateStartedProcesses();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Delegate types for Control.Invoke, used when a watcher thread has to update controls
        /// that belong to the UI thread.
        /// </summary>
        private delegate void LoadListD();

        private delegate void ChangeText(string str);

        /// <summary>
        /// Sets whether the lists can be opened. Initialise calls it on the UI thread, and
        /// ConfigFilechanged calls it on a watcher thread; in that case it calls itself again
        /// through Invoke, which blocks until the UI thread has run it.
        /// </summary>
        private void LoadListFolder()
        {
            
            try
            {
                if (this.InvokeRequired)
                {
                    LoadListD d = LoadListFolder;
                    this.Invoke(d, new object[] { });
                }
                else
                {                    
                    bool ListeCentralise = false;                    
                    bool autoriserListeEdition = false;                   
                    // Only the empty string counts as unset, giving false. Any other value goes to
                    // bool.Parse, which accepts true or false in any letter case and throws on
                    // anything else, sending control to the catch.
                    if (PreferencesManager.GetValueOfAttribute("listecentraliser") != "")
                    {
                        ListeCentralise = bool.Parse(PreferencesManager.GetValueOfAttribute("listecentraliser").ToString());
                    }
                    if (PreferencesManager.GetValueOfAttribute("autoriser_edition_listecentraliser") != "")
                    {
                        autoriserListeEdition = bool.Parse(PreferencesManager.GetValueOfAttribute("autoriser_edition_listecentraliser").ToString());
                    }

                    // Lists stay usable unless they are centralized without edit rights. Worked:
                    // centralized false gives enabled; true with edit true gives enabled; true
                    // with edit false gives disabled.
                    menuActionsListes.Enabled = !ListeCentralise || autoriserListeEdition;
                
                    // The second if, for ZalriRoToCloud, overwrites btnList.Enabled from the first
                    // if. For a Scan4U licence without its workflow, the else of the second if
                    // enables the button again.
                    if (LicenceManager.OBS_IsScan4U && !DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You")))
                    {
                        btnList.Enabled = false;
                    }
                    else btnList.Enabled = !ListeCentralise || autoriserListeEdition;
                    if (LicenceManager.OBS_IsZalriRoToCloud && !DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))
                    {
                        btnList.Enabled = false;
                    }
                    else btnList.Enabled = !ListeCentralise || autoriserListeEdition;
                }
            }
            catch (Exception ex)
            {
                // After a failure, btnList is turned back on only for an edition whose workflow
                // exists; in every other case it keeps the state it had before the call.
                OPI.LogFileManager.Error("", this.GetType(), ex);
                if (LicenceManager.OBS_IsScan4U)
                {
                    if (DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You")))
                    {
                        btnList.Enabled = true;
                    }
                }
                if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    if (DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))
                    {
                        btnList.Enabled = true;
                    }
                }
            }

        }

        /// <summary>
        /// Public and lighter than Traduction: it refreshes only the preferences and monitor
        /// captions, and it uses a different key for the preferences item.
        /// </summary>
        public void traduction()
        {
            try
            {                
                ToolStripMenupreference.Text = I18n._("frmMain.Preference.Description");
                moniteurToolStripMenuItem.Text = I18n._("frmMain.menuMonitor");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Applies the licence to the menus when the form loads. When the product is neither active
        /// nor demo, the menus are set, the activation page is shown, and the edition branch below
        /// then sets them again. Worked for Scan4U, inactive, with its workflow: 1205 enables
        /// through the workflow term, then 1212 disables because its activation test is false.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            if (!Security.isActifOrDemoProduct())
            {
                // Inside this branch the first term repeats the activation test that just failed,
                // so the value comes only from the edition-with-workflow terms.
                DisableOrEnableAllMenus((Security.isActifOrDemoProduct() && !LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud) || (LicenceManager.OBS_IsScan4U && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You"))) || (LicenceManager.OBS_IsZalriRoToCloud && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows"))));
                ShowProductActivation();
            }


            // These edition branches overwrite whatever 1205 set, because DisableOrEnableAllMenus
            // assigns every item again.
            if (LicenceManager.OBS_IsScan4U)
            {
                DisableOrEnableAllMenus(Security.isActifOrDemoProduct() && LicenceManager.OBS_IsScan4U && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You")));
            }
            else if (LicenceManager.OBS_IsZalriRoToCloud)
            {
                DisableOrEnableAllMenus(Security.isActifOrDemoProduct() && LicenceManager.OBS_IsZalriRoToCloud && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")));
            }
            else
            {
                // Other editions skip the general enable here and only apply the Xpress and
                // edition rules.
                EnableLicenceXpress();
            }
        }

        /// <summary>
        /// Turns the navigation buttons and the menus on or off together. The language menu, help
        /// and wizard items follow edition rules and not only enable. It ends with
        /// EnableLicenceXpress, which for an active licence sets the plugin manager, preferences
        /// and monitor items to the opposite of the Xpress flag. Worked: an active licence that is
        /// not Xpress, called with false, ends with those three items enabled.
        /// </summary>
        void DisableOrEnableAllMenus(bool enable)
        {
            try
            {
                btnAcceuil.Enabled = enable;
                btnWorkflows.Enabled = enable;
                menuActions.Enabled = enable;
                menuToolsPluginManager.Enabled = enable;
                moniteurToolStripMenuItem.Enabled = enable;
                ToolStripMenupreference.Enabled = enable;

                if (LicenceManager.OBS_IsScan4U)
                {
                    // Scan4U always disables the language menu, and ZalriRoToCloud always enables
                    // it, whatever the value of enable.
                    menuToolsPreferences.Enabled = false;
                }
                else if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    menuToolsPreferences.Enabled = true;
                }
                else
                {
                    menuToolsPreferences.Enabled = enable;
                }

                // For an active or demo Scan4U or ZalriRoToCloud licence, help and the wizard stay
                // reachable even while the other menus are off, so the user can finish or restart
                // setup.
                if (Security.isActifOrDemoProduct() && (LicenceManager.OBS_IsScan4U || LicenceManager.OBS_IsZalriRoToCloud))
                {
                    menuHelp.Enabled = true;
                    toolStripMenuItemWizard.Enabled = true;
                }
                else
                {
                    toolStripMenuItemWizard.Enabled = false;
                    menuHelp.Enabled = enable;
                }
                
                // The list button needs both the general enable and the list menu state that
                // LoadListFolder set from the list preferences.
                btnList.Enabled = enable && menuActionsListes.Enabled;

                //LicenceXpress
                EnableLicenceXpress();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("fillToolStripStatusOBPortal", this.GetType(), ex);
            }

        }

        /// <summary>
        /// Hides the items that do not apply to the Scan4U and ZalriRoToCloud editions. For an
        /// active licence it also disables them for the Xpress edition. A product that is neither
        /// active nor demo is left unchanged.
        /// </summary>
        private void EnableLicenceXpress()
        {
            // Both licence blocks set the same visibility values, so a product that is active and
            // demo at once gets the same result twice. Worked for Scan4U: plugin manager, monitor,
            // list button, preferences item, list menu and home button are hidden, and the wizard
            // item is shown.
            try
            {
                if (LicenceManager.isProductActif)
                {
                    // Set from the Xpress flag alone, so for an active licence these lines also
                    // switch the items back on after DisableOrEnableAllMenus turned them off.
                    menuToolsPluginManager.Enabled = !LicenceManager.OBS_isOBSXpress;
                    ToolStripMenupreference.Enabled = !LicenceManager.OBS_isOBSXpress;
                    moniteurToolStripMenuItem.Enabled = !LicenceManager.OBS_isOBSXpress;

                    menuToolsPluginManager.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver les plugins pour Scan4U et ZalriRoToCloud
                    moniteurToolStripMenuItem.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver la fenetre des evennements localdb pour Scan4U et ZalriRoToCloud
                    toolStripMenuItemWizard.Visible = (LicenceManager.OBS_IsScan4U || LicenceManager.OBS_IsZalriRoToCloud); // Afficher le wizard uniquement pour Scan4U et ZalriRoToCloud
                    btnList.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver la liste pour Scan4U et ZalriRoToCloud
                    ToolStripMenupreference.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver les préferences pour Scan4U et ZalriRoToCloud
                    menuActionsListes.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver les listes pour Scan4U et ZalriRoToCloud
                    btnAcceuil.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver l'accueil pour Scan4U et ZalriRoToCloud
                }
                if (LicenceManager.isProductDemo)
                {
                    menuToolsPluginManager.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver les plugins pour Scan4U et ZalriRoToCloud
                    moniteurToolStripMenuItem.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver la fenetre des evennements localdb pour Scan4U et ZalriRoToCloud
                    toolStripMenuItemWizard.Visible = (LicenceManager.OBS_IsScan4U || LicenceManager.OBS_IsZalriRoToCloud); // Afficher le wizard uniquement pour Scan4U et ZalriRoToCloud
                    btnList.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver la liste pour Scan4U et ZalriRoToCloud
                    ToolStripMenupreference.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver les préferences pour Scan4U et ZalriRoToCloud
                    menuActionsListes.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver les listes pour Scan4U et ZalriRoToCloud   
                    btnAcceuil.Visible = (!LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud); //Désactiver l'accueil pour Scan4U et ZalriRoToCloud
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("fillToolStripStatusOBPortal", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Writes the portal server address into the status bar. The settings loader is chosen by
        /// the watcher's folder, the same test the constructor used to pick that folder. When the
        /// address is empty the label keeps its earlier text. Initialise calls this on the UI
        /// thread, and _fileWatcher_Changed calls it on a watcher thread, hence the Invoke branch.
        /// </summary>
        private void fillToolStripStatusOBPortal()
        {
            try
            {
                SyviRioPortalSetting obps = new SyviRioPortalSetting();
                if (_fileWatcher.Path == OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME)
                {
                    obps = OBPortalManager.LoadOBPSettings();
                }
                else
                {
                    obps = Utility.LoadSyviRioPortalSetting();
                }
                if (obps.DbAdress != string.Empty)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new ChangeText(ChangeCtrlText), new object[] { I18n._("frmMain.msg.OPortalServer") + obps.DbAdress });
                    }
                    else
                    {
                        toolStripStatusLabelOBPortal.Text = I18n._("frmMain.msg.OPortalServer") + obps.DbAdress;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("fillToolStripStatusOBPortal", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Invoke target that sets the status label on the UI thread.
        /// </summary>
        private void ChangeCtrlText(string str)
        {
            toolStripStatusLabelOBPortal.Text = str;
        }

        /// <summary>
        /// Each language item passes a culture name to ChangeCultureAndRestart and logs any
        /// exception instead of letting it escape the click.
        /// </summary>
        private void frenchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("fr-FR");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("en-GB");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void espagnolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("es-ES");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }

        }

        private void italienToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("it-IT");

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void allemandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("de-DE");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void TchèqueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("cs-CZ");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void PolonaisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("pl-PL");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void PortugaisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeCultureAndRestart("pt-PT");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }




        /// <summary>
        /// Reads the saved culture name; the false argument makes CultureInfo ignore the user's
        /// overrides from the control panel. Any failure, such as a name CultureInfo does not know,
        /// is logged, and French is returned.
        /// </summary>
        public CultureInfo GetCulture()
        {
            try
            {
                return new CultureInfo(PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"), false);
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
            return new CultureInfo("fr-FR");
        }

        /// <summary>
        /// Saves a new UI culture and hands over to a new instance of the program. Picking the
        /// culture already saved does nothing; for example de-DE while de-DE is saved returns at
        /// once. Pending preference errors or TestWorkflowsStarted code 1 also stop it. The
        /// preference is written before the new process starts, so the value is already saved when
        /// that process launches; this form is then disposed.
        /// </summary>
        public void ChangeCultureAndRestart(string culture)
        {
            if (culture == GetCulture().Name) return;
            if (!ValidatePreferences())
                return;
            var testWorkflowsStarted = _uctListWorkflows.TestWorkflowsStarted();
            if (testWorkflowsStarted == 1)
            {
                MessageBox.Show(I18n._("workflow.starting"), I18n._("Information"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PreferencesManager.SetAttributeValue("CURRENT_CULTURE", culture);
            Process.Start(new ProcessStartInfo(OBSConst.OBS_BIN_FILE, "langue"));
            this.Dispose();
        }



        /// <summary>
        /// Opens the list page after three gates: activation, valid preferences and a working list
        /// database. When the database test fails, the error is shown and the preferences page
        /// opens instead so the connection can be set. A Scan4U or ZalriRoToCloud setup without its
        /// workflow is sent to the wizard's first page.
        /// </summary>
        private void btnList_Click(object sender, EventArgs e)
        {
            try
            {
                if(!isProductActivated())
                {
                    ShowProductActivation();
                    return;
                }
                if (!ValidatePreferences())
                {
                    return;
                }
                if(!DRADEZA.LISTDB.TestDBConnection())
                {
                    //Afficher le message d'erruer sur le test de connection
                    DRADEZA.LISTDB.DisplayErrorMessage();

                    //Si uctPerferences est pas null, on verifie s'il est deja affiche
                    if (_uctPreference == null)
                    {
                        _uctPreference = new uctPreference();
                    }
                    // The preferences page is only rebuilt when it is not already on screen, so
                    // settings being typed there are kept.
                    if (plUCT.Controls.Contains(_uctPreference))
                    {
                        return;
                    }

                    //Afficher le formulaire des prefrences
                    _uctPreference.Traduction();
                    // Horizontal scrolling is turned off on both the panel and the page before
                    // docking. The same steps appear in préférenceToolStripMenuItem_Click.
                    plUCT.HorizontalScroll.Enabled = false;
                    _uctPreference.HorizontalScroll.Enabled = false;
                    plUCT.Controls.Clear();
                    _uctPreference.Parent = plUCT;
                    _uctPreference.Dock = DockStyle.Fill;

                    lblHeader.Text =  I18n._("uctPreference.text");
                    // IsLoaded is set only after the page is parented and translated.
                    _uctPreference.IsLoaded = true;
                    _uctPreference.Focus();
                    
                    return;
                }

                // Scan4U and ZalriRoToCloud without a finished setup are sent to the wizard
                // instead of the lists.
                if (LicenceManager.OBS_IsScan4U)
                {
                    if (!DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You")))
                    {
                        plUCT.Controls.Clear();
                        _uctHomePage = new uctStep0();
                        ((uctStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                        _uctHomePage.Parent = plUCT;
                        _uctHomePage.Dock = DockStyle.Fill;
                        _uctHomePage.Refresh();
                        this.Refresh();
                        return;
                    }
                }
                if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    if (!DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))
                    {
                        plUCT.Controls.Clear();
                        _uctHomePage = new uctZalriRoToCloudStep0();
                        ((uctZalriRoToCloudStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                        _uctHomePage.Parent = plUCT;
                        _uctHomePage.Dock = DockStyle.Fill;
                        _uctHomePage.Refresh();
                        this.Refresh();
                        return;
                    }
                }
                // A list page already on screen is left as it is; InitializeControle below is
                // skipped, so a second click does not reload it.
                if (plUCT.Controls.Contains(_uctList))
                {
                    return;
                }

                this.Cursor = Cursors.WaitCursor;                                
                // The sync checkbox shows only when DMS REST is configured, and synchronised is
                // reset to true on each fresh display.
                _uctList.InitializeControle();
                _uctList.checkBoxSync.Visible = DRADEZA.OBPortalManager.IsDmsRESTConfigured();
                _uctList.IsChekedSynchronised(true);
                plUCT.Controls.Clear();
                _uctList.Parent = plUCT;
                _uctList.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("frmMain.msg.ListPage");
                this.Cursor = Cursors.Default;
                // Runs after the page is docked and the cursor restored, so the tutorial opens
                // over the visible list page.
                _uctList.showdidacticiel();
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }

        }

        /// <summary>
        /// Home needs valid preferences but, unlike lists and workflows, no activation check. A
        /// Scan4U or ZalriRoToCloud setup with its workflow gets a new home page each click; the
        /// same edition without it goes to the wizard's first page. Other editions reuse the home
        /// page already held.
        /// </summary>
        private void btnAcceuil_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidatePreferences())
                {
                    return;
                }
                if ((LicenceManager.OBS_IsScan4U && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You"))) || ((LicenceManager.OBS_IsZalriRoToCloud && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))))
                {
                    // The header is not set in this branch: parenting adds the page, and
                    // plUCT_ControlAdded sets the home header because _uctHomePage is already that
                    // page. Control then falls through to 1621, finds it in the panel and returns.
                    _uctHomePage = new uctHomePage();
                    plUCT.Controls.Clear();
                    _uctHomePage.Parent = plUCT;
                    _uctHomePage.Dock = DockStyle.Fill;
                    _uctHomePage.Refresh();
                    this.Refresh();
                }
                else
                {
                    if (LicenceManager.OBS_IsScan4U)
                    {
                        plUCT.Controls.Clear();
                        _uctHomePage = new uctStep0();
                        ((uctStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                        _uctHomePage.Parent = plUCT;
                        _uctHomePage.Dock = DockStyle.Fill;
                        _uctHomePage.Refresh();
                        this.Refresh();
                        return;
                    }
                    if (LicenceManager.OBS_IsZalriRoToCloud)
                    {
                        plUCT.Controls.Clear();
                        _uctHomePage = new uctZalriRoToCloudStep0();
                        ((uctZalriRoToCloudStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                        _uctHomePage.Parent = plUCT;
                        _uctHomePage.Dock = DockStyle.Fill;
                        _uctHomePage.Refresh();
                        this.Refresh();
                        return;
                    }
                }
                // For other editions _uctHomePage is the page created in Initialise, so it is
                // re-parented and not rebuilt.
                if (plUCT.Controls.Contains(_uctHomePage))
                {
                    return;
                }
                plUCT.Controls.Clear();
                _uctHomePage.Parent = plUCT;
                _uctHomePage.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("frmMain.msg.HomePage");
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Opens the workflow list. Activation is checked first, then an already-displayed list
        /// returns before preferences are validated, unlike btnList_Click. A Scan4U or
        /// ZalriRoToCloud setup without its workflow is sent to the wizard's first page.
        /// </summary>
        private void btnWorkflows_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isProductActivated())
                {
                    ShowProductActivation();
                    return;
                }                
                if (plUCT.Controls.Contains(_uctListWorkflows))
                {
                    return;
                }
                if (!ValidatePreferences())
                {
                    return;
                }

                if (LicenceManager.OBS_IsScan4U)
                {
                    if (!DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You")))
                    {
                        _uctHomePage = new uctStep0();
                        ((uctStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                        plUCT.Controls.Clear();
                        _uctHomePage.Parent = plUCT;
                        _uctHomePage.Dock = DockStyle.Fill;
                        _uctHomePage.Refresh();
                        this.Refresh();
                        return;
                    }
                }
                if (LicenceManager.OBS_IsZalriRoToCloud)
                {
                    if (!DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))
                    {
                        _uctHomePage = new uctZalriRoToCloudStep0();
                        ((uctZalriRoToCloudStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
                        plUCT.Controls.Clear();
                        _uctHomePage.Parent = plUCT;
                        _uctHomePage.Dock = DockStyle.Fill;
                        _uctHomePage.Refresh();
                        this.Refresh();
                        return;
                    }
                }
                this.Cursor = Cursors.WaitCursor;
                // Workflows are reloaded before the list is shown, with the wait cursor on during
                // the reload; the catch restores the cursor on failure.
                _uctListWorkflows.UpdateWorkflows();
                plUCT.Controls.Clear();
                
                _uctListWorkflows.Parent = plUCT;
                plUCT.Controls.Clear();
                _uctListWorkflows.Parent = plUCT;
                _uctListWorkflows.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("frmMain.msg.WorkflowPage");
                this.Cursor = Cursors.Default;
                _uctListWorkflows.Focus();
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Runs for every control added to plUCT after Initialise. The home header is set whenever
        /// _uctHomePage is in the panel, wizard pages included, since they are stored there. The
        /// menu flag is true for an active or demo licence of another edition, or for Scan4U or
        /// ZalriRoToCloud whose workflow exists. Worked: Scan4U without its workflow gives false;
        /// ZalriRoToCloud with its workflow gives true.
        /// </summary>
        private void plUCT_ControlAdded(object sender, ControlEventArgs e)
        {
            try
            {
                if (plUCT.Controls.Contains(_uctHomePage))
                {
                    lblHeader.Text = I18n._("frmMain.msg.HomePage");
                }

                DisableOrEnableAllMenus((Security.isActifOrDemoProduct() && !LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud) || (LicenceManager.OBS_IsScan4U && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You"))) || (LicenceManager.OBS_IsZalriRoToCloud && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows"))));
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Asks for confirmation first; Close then runs frmMain_FormClosing, which can still cancel
        /// the close.
        /// </summary>
        private void menuActionsClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(I18n._("frmMain.msg.Close"), I18n._("Information"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    this.Close();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Opens the About form modally and returns once it is closed.
        /// </summary>
        private void menuHelpAideAbout_Click(object sender, EventArgs e)
        {
            try
            {
                frmAbout about = new frmAbout();
                about.ShowDialog();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void menuHelpAide_Click(object sender, EventArgs e)
        {
            try
            {
                // The help page is looked up before the wait cursor is set; only the first branch
                // below uses it.
                string languePageHelp = ManagerFrmMain.GetUrlHelp();
                this.Cursor = Cursors.WaitCursor;
                // Scan4U uses the HelpScan4U app setting. Xpress, and ZalriRoToCloud when it is
                // not Xpress, build the help address from HelpUrl, OBSXpress, the language and
                // ".pdf".
                if (!LicenceManager.OBS_isOBSXpress && !LicenceManager.OBS_IsScan4U)
                {
                    HelpManager.ShowOnlineHelp(languePageHelp, string.Empty, string.Empty, string.Empty);
                }
                else if (LicenceManager.OBS_IsScan4U)
                {
                    HelpManager.ShowOnlineHelp(System.Configuration.ConfigurationManager.AppSettings["HelpScan4U"], string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    HelpManager.ShowOnlineHelp(System.Configuration.ConfigurationManager.AppSettings["HelpUrl"], System.Configuration.ConfigurationManager.AppSettings["OBSXpress"], I18n.ApplicationLang, ".pdf");
                }                
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogFileManager.Error("menuHelpAide_Click", this.GetType(), ex);
            }
        }
       
        /// <summary>
        /// Unlike the other menu handlers, there is no activation check, since this item is the way
        /// to activate. Preferences must be valid, and any runtime in the ON state blocks the
        /// switch.
        /// </summary>
        private void menuToolsProductActivation_Click(object sender, EventArgs e)
        {
            if (!ValidatePreferences())
            {
                return;
            }
            if (IsStartedWorkflow())
            {
                MessageBox.Show(I18n._("frmMainActivationMenu.msg.IsStartableWorkflow"), I18n._("Information"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ShowProductActivation();
        }

        /// <summary>
        /// The activation page is cached. It is created again when it holds a plugin activation
        /// child, and that new instance gets the same three handlers attached here.
        /// </summary>
        private void ShowProductActivation()
        {
            try
            {
                // The event handlers are attached when the page is created, so the page's button
                // clicks reach this form.
                if (_uctProductActivation == null)
                {
                    _uctProductActivation = new uctProductActivation();
                    _uctProductActivation.ControlAdded += _uctProductActivation_ControlAdded;
                    _uctProductActivation.InnerButtonClick += _uctProductActivation_InnerButtonClick;
                    _uctProductActivation.InnerButtonClickZalriRoPro += _uctProductActivation_InnerButtonClickZalriRoPro;
                }
                // ContainsKey matches a child's Name. A cached page holding a plugin-activation
                // child is replaced by a fresh one; the old page keeps its handlers but is no
                // longer shown.
                if (_uctProductActivation.Controls.ContainsKey("uctPluginsActivation"))
                {
                    _uctProductActivation = new uctProductActivation();
                    _uctProductActivation.ControlAdded += _uctProductActivation_ControlAdded;
                    _uctProductActivation.InnerButtonClick += _uctProductActivation_InnerButtonClick;
                    _uctProductActivation.InnerButtonClickZalriRoPro += _uctProductActivation_InnerButtonClickZalriRoPro;
                }
                // An activation page already on screen is left as it is, so HomePage and FrmWizard
                // are not reset while it is shown.
                if (plUCT.Controls.Contains(_uctProductActivation))
                {
                    return;
                }

                // The activation page gets the current home page, wizard pages included, together
                // with a new wizard form each time it is shown.
                _uctProductActivation.HomePage = _uctHomePage;
                _uctProductActivation.FrmWizard = new WIZARD.frmWizardOBSExpress(); // shown by the activation once an Xpress licence is activated
                plUCT.Controls.Clear();
                _uctProductActivation.Parent = plUCT;
                _uctProductActivation.Dock = DockStyle.Fill;

                lblHeader.Text = I18n._("frmMain.msg.LicencePage");
                _uctProductActivation.Focus();

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
                
            }
        }

        /// <summary>
        /// Restarts the program with the same start argument as a culture change, then disposes
        /// this form; it saves no preference and checks no running workflow.
        /// </summary>
        void _uctProductActivation_InnerButtonClickZalriRoPro(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo(OBSConst.OBS_BIN_FILE, "langue"));
            this.Dispose();
        }

        /// <summary>
        /// This term tests OBS_IsFentaVikVisible where the other menu refreshes test
        /// OBS_IsZalriRoToCloud.
        /// </summary>
        void _uctProductActivation_InnerButtonClick(object sender, EventArgs e)
        {
            // Recomputes the menus once the activation page reports its button click, before the
            // next page is chosen.
            DisableOrEnableAllMenus((Security.isActifOrDemoProduct() && !LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsFentaVikVisible) || (LicenceManager.OBS_IsScan4U && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You"))) || (LicenceManager.OBS_IsZalriRoToCloud && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows"))));

            // The panel is cleared first; the branches below decide the page that replaces the
            // activation page.
            plUCT.Controls.Clear();
            // A ZalriRoToCloud licence with its workflow goes to the workflow list and returns.
            // Without it, the licence goes to its wizard. Other editions reuse the current
            // _uctHomePage.
            if (LicenceManager.OBS_IsScan4U)
            {
                _uctHomePage = new uctStep0();
                ((uctStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;

            }
            if(LicenceManager.OBS_IsZalriRoToCloud)
            {
                if(DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))
                {
                    this.Cursor = Cursors.WaitCursor;
                    _uctListWorkflows.UpdateWorkflows();
                    plUCT.Controls.Clear();
                    _uctListWorkflows.Parent = plUCT;
                    plUCT.Controls.Clear();
                    _uctListWorkflows.Parent = plUCT;
                    _uctListWorkflows.Dock = DockStyle.Fill;
                    lblHeader.Text = I18n._("frmMain.msg.WorkflowPage");
                    this.Cursor = Cursors.Default;
                    _uctListWorkflows.Focus();
                    return;
                }
                _uctHomePage = new uctZalriRoToCloudStep0();
                ((uctZalriRoToCloudStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            // Scan4U arrives here with a new Step0 page even when its workflow already exists;
            // other editions re-parent whatever _uctHomePage already held.
            _uctHomePage.Parent = plUCT;
            _uctHomePage.Dock = DockStyle.Fill;
            _uctHomePage.Refresh();
            this.Refresh();
        }

        /// <summary>
        /// Recomputes the menus with the same flag as plUCT_ControlAdded each time the activation
        /// page gets a new child control, for example a page shown inside it.
        /// </summary>
        void _uctProductActivation_ControlAdded(object sender, ControlEventArgs e)
        {
            try
            {
                DisableOrEnableAllMenus((Security.isActifOrDemoProduct() && !LicenceManager.OBS_IsScan4U && !LicenceManager.OBS_IsZalriRoToCloud) || (LicenceManager.OBS_IsScan4U && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals("Scan For You"))) || ((LicenceManager.OBS_IsZalriRoToCloud && DRADEZA.WorkflowAPI.LoadWorkflows().Exists(id => id.Name.Equals(OBSConst.PREF_ZalriRoToCloud_WF_Name) || id.Name.Equals("TORNENO Scan to Windows")))));
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Looks for an update only on an activated product; otherwise it shows the activation
        /// page. processUpdate runs only when checkForUpdate reports one; the release it outputs is
        /// not read here.
        /// </summary>
        private void menuToolsUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (isProductActivated())
                {
                    this.Cursor = Cursors.WaitCursor;
                    Release release;
                    if (ReleaseManager.checkForUpdate(out release))
                    {
                        ReleaseManager.processUpdate();
                    }
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    ShowProductActivation();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The hover and leave handlers below swap each navigation button's background between its
        /// hover and normal image files, reading the file again on each event.
        /// </summary>
        private void btnAcceuil_MouseHover(object sender, EventArgs e)
        {
            btnAcceuil.BackgroundImage = Image.FromFile(OBSConst.btnHomeBackgroundImageMouseHover);
        }

        private void btnAcceuil_MouseLeave(object sender, EventArgs e)
        {
            btnAcceuil.BackgroundImage = Image.FromFile(OBSConst.btnHomeBackgroundImage);
        }

        private void btnList_MouseHover(object sender, EventArgs e)
        {
            btnList.BackgroundImage = Image.FromFile(OBSConst.btnListBackgroundImageMouseHover);
        }

        private void btnList_MouseLeave(object sender, EventArgs e)
        {
            btnList.BackgroundImage = Image.FromFile(OBSConst.btnListBackgroundImage);
        }

        private void btnWorkflows_MouseHover(object sender, EventArgs e)
        {
            btnWorkflows.BackgroundImage = Image.FromFile(OBSConst.btnWorkflowsBackgroundImageMouseHover);
        }

        private void btnWorkflows_MouseLeave(object sender, EventArgs e)
        {
            btnWorkflows.BackgroundImage = Image.FromFile(OBSConst.btnWorkflowsBackgroundImage);
        }

        /// <summary>
        /// True only when Security.getAuthorisation succeeds. On failure the authorisation message
        /// is shown unless the activation page is already on screen, and false is returned; callers
        /// then open that page. An exception is logged and also gives false.
        /// </summary>
        private bool isProductActivated()
        {
            try
            {
                string authorisations = "";
                if (!Security.getAuthorisation(ref authorisations))
                {
                    if(!plUCT.Controls.Contains(_uctProductActivation))
                    {
                        Security.onAuthorisationFailure(authorisations);
                    }
                    
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("isProductActivated", this.GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// Opens the plugin manager after activation and preference checks, creating its page once
        /// and reusing it afterwards.
        /// </summary>
        private void menuToolsPluginManager_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isProductActivated())
                {
                    ShowProductActivation();
                    return;
                }
                if (!ValidatePreferences())
                {
                    return;
                }
                if (_uctPluginsActivation == null)
                {
                    _uctPluginsActivation = new uctPluginsActivation();
                }
                if (plUCT.Controls.Contains(_uctPluginsActivation))
                {
                    return;
                }
                plUCT.Controls.Clear();
                _uctPluginsActivation.Parent = plUCT;
                _uctPluginsActivation.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("lblHeaderText.Description.PluginManager");

                _uctPluginsActivation.Focus();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Runs on a watcher thread for each change under the settings folder. e.Name is the path
        /// relative to the watched folder. A change to either settings file refreshes the status
        /// bar, and a change to the products or plugins file reloads the plugins of the workflow
        /// manager.
        /// </summary>
        void _fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
                {
                    if (e.Name == OBSConst.DMSV4_NAME + ".setting" || e.Name == OBSConst.DMS_NAME + ".setting")
                    {
                        fillToolStripStatusOBPortal();
                    }
                    if (e.Name == OBSConst.PRODUCTS_FILE   || e.Name == OBSConst.PLUGINS_FILE)
                    {
                        _uctListWorkflows.WfManager.UpdatePlugins();   
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Same check as _fileWatcher_Changed, except that the full path is compared with the
        /// products and plugins files.
        /// </summary>
        void _fileWorkspaceWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
                {                    
                    if (e.FullPath == OBSConst.PRODUCTS_FILE || e.FullPath == OBSConst.PLUGINS_FILE)
                    {
                        _uctListWorkflows.WfManager.UpdatePlugins();
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Only Preferences.xml matters. A single save can raise several Changed events; each one
        /// reruns LoadListFolder, and since it sets the same states again, repeats do no harm.
        /// </summary>
        private void ConfigFilechanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.Name == "Preferences.xml")
                {
                    if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
                    {
                        LoadListFolder();
                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// When the support program is an executable, it is started from the workspace folder;
        /// ShowOnlineHelp then runs in every case, after that start when there is one.
        /// </summary>
        private void toolstripMenuItemSupport_Click(object sender, EventArgs e)
        {
            try
            {
                if (OBSConst.IS_EXE_SUPPORT)
                {
                    Process.Start(new ProcessStartInfo(OBSConst.OB_WORKSPACE_FOLDER + OBSConst.SUPPORT));
                }
                HelpManager.ShowOnlineHelp(OBSConst.SUPPORT, string.Empty, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(ex.Message, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Preferences open without activation or ValidatePreferences checks, so that a faulty
        /// setting can be fixed; any runtime in the ON state blocks the switch. The display steps
        /// match the database-failure path in btnList_Click.
        /// </summary>
        private void préférenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsStartedWorkflow())
                {
                    MessageBox.Show(I18n._("frmMain.msg.IsStartableWorkflow"), I18n._("Information"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (_uctPreference == null)
                {
                    _uctPreference = new uctPreference();
                }
                if (plUCT.Controls.Contains(_uctPreference))
                {
                    return;
                }
                _uctPreference.Traduction();
                plUCT.HorizontalScroll.Enabled = false;
                _uctPreference.HorizontalScroll.Enabled = false ;
                plUCT.Controls.Clear();
                _uctPreference.Parent = plUCT;
                _uctPreference.Dock = DockStyle.Fill;
                lblHeader.Text = I18n._("uctPreference.text");
                _uctPreference.IsLoaded = true;
                _uctPreference.Focus();

            }
            catch (Exception ex)
            {
                LogFileManager.Error(ex.Message, this.GetType(), ex);
            }
        }

        /// <summary>
        /// True as soon as one runtime's ExecutionState equals ON exactly, case included. An empty
        /// list, or a failure such as a null UctListWorkflows, gives false after logging.
        /// </summary>
        private bool IsStartedWorkflow()
        {
            try
            {
                foreach (WorkflowRunTime workflowRunTime in UctListWorkflows.WfManager.WorkflowRunTimes)
                {
                    if (workflowRunTime.ExecutionState == "ON")
                    {
                        return true;
                    }      
                }
            }
            catch (Exception ex)
            {                
                LogFileManager.Error(ex.Message, this.GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// A monitor already on screen is only refreshed. Otherwise a new monitor replaces the
        /// earlier instance, so each new display starts from fresh data.
        /// </summary>
        private void moniteurToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!isProductActivated())
                {
                    ShowProductActivation();
                    return;
                }
                if (!ValidatePreferences())
                {
                    return;
                }
                if (plUCT.Controls.Contains(_uctMSQMonitor))
                {
                    _uctMSQMonitor.RefrechMonitor();
                    return;
                }
                _uctMSQMonitor = new uctMSQMonitor();
                this.Cursor = Cursors.WaitCursor;
                plUCT.Controls.Clear();
                _uctMSQMonitor.Parent = plUCT;
                _uctMSQMonitor.Dock = DockStyle.Fill;
                this.Cursor = Cursors.Default;
                _uctMSQMonitor.Focus();
            }
            catch (Exception ex)
            {
                LogFileManager.Error(ex.Message, this.GetType(), ex);

            }
        }

        /// <summary>
        /// Static, so the status label can be reached through ToolStripStatusLabelOBPortal without
        /// a form reference; InitializeComponent creates it.
        /// </summary>
        private static System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelOBPortal;

        public static System.Windows.Forms.ToolStripStatusLabel ToolStripStatusLabelOBPortal
        {
            get { return toolStripStatusLabelOBPortal; }
            set { toolStripStatusLabelOBPortal = value; }
        }

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control. F5 refreshes the monitor
        /// whenever one has been created, even while another page is shown.
        /// </summary>
        private void FrmMain_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F5 && _uctMSQMonitor != null)
                {
                    _uctMSQMonitor.RefrechMonitor();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(ex.Message, this.GetType(), ex);
            }
        }

        /// <summary>
        /// Static, so other code can show the workflow list without a form reference. Parenting
        /// runs plUCT_ControlAdded; the header is not changed, and the list is reloaded after it is
        /// parented.
        /// </summary>
        internal static void GoToListWorkflows()
        {
            try
            {
                plUCT.Controls.Clear();
                UctListWorkflows.Parent = plUCT;
                UctListWorkflows.Dock = DockStyle.Fill;
                UctListWorkflows.UpdateWorkflows();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(frmMain), ex);
            }
        }

        /// <summary>
        /// Restarts the wizard. The flag is set before the test and reset only when
        /// TestWorkflowsStarted returns 1; in every other case it stays set, so closing with code 0
        /// then asks for confirmation. For ZalriRoToCloud the old configuration files are deleted
        /// before its first page is shown.
        /// </summary>
        private void toolStripMenuItemWizard_Click(object sender, EventArgs e)
        {
            ConfiguringWizard = true;
            var testWorkflowsStarted = _uctListWorkflows.TestWorkflowsStarted();
            if (testWorkflowsStarted == 1)
            {
                ConfiguringWizard = false;
                MessageBox.Show(I18n._("workflow.startedNoWizard"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Other editions match neither branch and re-parent the current _uctHomePage;
            // Initialise hides this item for them.
            plUCT.Controls.Clear();
            if (LicenceManager.OBS_IsScan4U)
            {
                _uctHomePage = new uctStep0();
                ((uctStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            else if (LicenceManager.OBS_IsZalriRoToCloud)
            {
                // ZalriRoToCloud clears the old configuration files before the new setup begins.
                Utility.DeleteOldConfigFiles(OBSConst.WORKFLOWS_FOLDER);
                _uctHomePage = new uctZalriRoToCloudStep0();
                ((uctZalriRoToCloudStep0)_uctHomePage).InnerButtonClick += _uctHomePage_InnerButtonClick;
            }
            _uctHomePage.Parent = plUCT;
            _uctHomePage.Dock = DockStyle.Fill;
            _uctHomePage.Refresh();
            this.Refresh();
        }

        /// <summary>
        /// Set by the wizard menu and read by frmMain_FormClosing to decide whether closing needs a
        /// confirmation.
        /// </summary>
        public static bool ConfiguringWizard;

        /// <summary>
        /// Applies the product theme. Every image is loaded from a file path in OBSConst, and
        /// Image.FromFile throws when a file is missing, which the constructor's catch logs while
        /// skipping the rest. Colours come from names through Color.FromName, which gives a colour
        /// with all ARGB parts zero for an unknown name.
        /// </summary>
        void CustomUI()
        {
            pictureBox1.Image = Image.FromFile(OBSConst.ProductLogo);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.Icon = new Icon(OBSConst.ProductIco);

            mainMenu.Renderer = new MyRenderer();
            

            menuActionsAccueil.Image = Image.FromFile(OBSConst.menuActionHome);
            menuActionsListes.Image = Image.FromFile(OBSConst.menuActionLists);
            menuActionsRegles.Image = Image.FromFile(OBSConst.menuActionWf);
            menuActionsClose.Image = Image.FromFile(OBSConst.menuActionQuit);
            
            menuToolsProductActivation.Image = Image.FromFile(OBSConst.menuToolsActivate);
            menuToolsPluginManager.Image = Image.FromFile(OBSConst.menuToolsPluginManager);
            menuToolsPreferences.Image = Image.FromFile(OBSConst.menuToolsLanguages);
            menuHelpAide.Image = Image.FromFile(OBSConst.menuHelpAide);
            menuHelpAideAbout.Image = Image.FromFile(OBSConst.menuHelpAbout);
            ToolStripMenupreference.Image = Image.FromFile(OBSConst.menuToolsPluginManager);
            toolstripMenuItemSupport.Image = Image.FromFile(OBSConst.menuHelpSupport);
            moniteurToolStripMenuItem.Image = Image.FromFile(OBSConst.menuToolsEventManager);
           
            mainMenu.BackColor = System.Drawing.Color.FromName(OBSConst.mainMenuBackColor);

            // A chained assignment gives every drop-down item the same background colour.
            menuActionsAccueil.BackColor = menuActionsListes.BackColor = menuActionsRegles.BackColor = menuActionsClose.BackColor =
                menuToolsProductActivation.BackColor = menuToolsPluginManager.BackColor =
                menuToolsPreferences.BackColor = ToolStripMenupreference.BackColor = moniteurToolStripMenuItem.BackColor =
                toolStripMenuItemWizard.BackColor = 
                menuHelpAide.BackColor = menuHelpAideAbout.BackColor = 
                toolstripMenuItemSupport.BackColor = 
                frenchToolStripMenuItem.BackColor = englishToolStripMenuItem.BackColor = espagnolToolStripMenuItem.BackColor =
                italienToolStripMenuItem.BackColor = allemandToolStripMenuItem.BackColor = PortugaisToolStripMenuItem.BackColor = System.Drawing.Color.FromName(OBSConst.mainMenuBackColor);

            menuActionsAccueil.ForeColor = menuActionsListes.ForeColor = menuActionsRegles.ForeColor = menuActionsClose.ForeColor =
                menuToolsProductActivation.ForeColor = menuToolsPluginManager.ForeColor =
                menuToolsPreferences.ForeColor = ToolStripMenupreference.ForeColor = moniteurToolStripMenuItem.ForeColor =
                toolStripMenuItemWizard.ForeColor = 
                menuHelpAide.ForeColor = menuHelpAideAbout.ForeColor = 
                toolstripMenuItemSupport.ForeColor = 
                frenchToolStripMenuItem.ForeColor = englishToolStripMenuItem.ForeColor = espagnolToolStripMenuItem.ForeColor =
                italienToolStripMenuItem.ForeColor = allemandToolStripMenuItem.ForeColor = PortugaisToolStripMenuItem.ForeColor = System.Drawing.Color.FromName(OBSConst.menuItemForeColor);

            // The top-level menu entries are not in the chain above, so their text colour is set
            // here.
            foreach (object menu in mainMenu.Items)
            {
                ((ToolStripItem)menu).ForeColor = System.Drawing.Color.FromName(OBSConst.menuItemForeColor);
            }            
            btnWorkflows.BackgroundImage = Image.FromFile(OBSConst.btnWorkflowsBackgroundImage);            
            btnAcceuil.BackgroundImage = Image.FromFile(OBSConst.btnHomeBackgroundImage);           
            btnList.BackgroundImage = Image.FromFile(OBSConst.btnListBackgroundImage);
            
            // The header colours are Color values taken directly from OBSConst, not colour names.
            plHeader.BackColor = OBSConst.headerBackColor;
            lblHeader.ForeColor = OBSConst.headerForeColor;
        }

        /// <summary>
        /// Blocks navigation while centralized list settings are incomplete. It checks only when
        /// the preferences page has been created and CentralizeLists is on. SQL Server fails on
        /// unsaved connection changes or an empty connection string; SQL Compact fails on an empty
        /// list path; any other value passes. Worked: a page never opened gives true. FormClosing,
        /// the culture change and most navigation handlers call it first.
        /// </summary>
        private bool ValidatePreferences()
        {
            if (_uctPreference != null && _uctPreference.CentralizeLists)
            {
                // Recuperer l'info SQL Server actuelle 
                if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized").Equals("SQL Server"))
                {
                    if (_uctPreference.IsSqlConfigurationChanged() || string.IsNullOrEmpty(PreferencesManager.GetValueOfAttribute("CENTRALIZED_DATABASE_CONNECTION_STRING")))
                    {
                        MessageBox.Show(I18n._("frmMain.msg.SaveSQLServerConfiguration"), I18n._("Information"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized").Equals("SQL Compact"))
                {
                    if (string.IsNullOrEmpty(_uctPreference.ListsPath))
                    {
                        MessageBox.Show(I18n._("frmMain.msg.SpecifyCentralizedListPath"), I18n._("Information"),
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }            
            return true;
        }
    }
}
