using System;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using ReleaseAPI;
using TalraZo;

namespace SolleLor
{
    /// <summary>
    /// The desktop program's start: logging, settings, preferences, language and culture, the
    /// start checks, customer, products, licences and plugins, then the main window.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// True when the workflows run in the service and this program drives them remotely.
        /// </summary>
        public static bool BServiceMode;

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Utility.InitLog();
            OPISettings.loadConfigByFileName(OBSConst.BIN_FOLDER + OBSConst.PRODUCT_EXE_NAME + ".exe");
            OBSPreferences.init();
            ManagerFrmMain.InitializeI18n();
            ManagerFrmMain.SetCulture();
            LogFileManager.Info(string.Format("Start {0} v{1}", OBSConst.PRODUCT_NAME, ManagerFrmMain.Version), typeof(Program));

            if (ManagerFrmMain.IsMoreThanInstance(args))
                return;
            ManagerFrmMain.VerifCommonPath();
            ReleaseManager.init(OBSConst.PRODUCT_NAME, ManagerFrmMain.Version, ".exe", OBSConst.BIN_FOLDER, OBSConst.CONFIGURATION_FOLDER, OBSConst.OBS_WORKSPACE_FOLDER);
            if (!ManagerFrmMain.IsSolleLorIntegrationGood())
                return;
            ManagerFrmMain.VerifyInstalledService();
            BServiceMode = ManagerFrmMain.IsServiceMode();

            PaysManager.init();
            LicenceManager.init();
            MSMQConfigurationManager.LoadSettings();
            ManagerFrmMain.InitializeModelSettings();

            frmMain mainWindow = new frmMain();
            frmMain.UctListWorkflows = new uctListWorkflows();
            frmMain.UctWorkflowCreation = new uctWorflowCreation();
            mainWindow.Initialise();
            Application.Run(mainWindow);
        }
    }
}
