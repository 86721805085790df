/*
 * Windows service host. OnStart runs RunApplication, which loads the configuration, preferences,
 * translations and culture, makes sure the workflows and lists folders exist, and initializes the
 * country, licence and message-queue managers. It then builds the MasterWorker, which loads and
 * recovers the workflows, and opens its remoting listener. Any startup exception is logged and
 * rethrown, so the start fails. OnStop releases the worker and marks the runner thread as
 * background.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;
using TalraZo;
using DRADEZA;
using OPI;
using System.IO;
using System.Timers;
using ABBYYEngine;

namespace ObsWELDERIAService
{
    public partial class ServiceOBS : ServiceBase
    {
        System.Timers.Timer timer;
        /// <summary>
        /// Static so the static RunApplication can keep the worker, and with it the file watchers,
        /// referenced for the lifetime of the service.
        /// </summary>
        static MasterWorker oMasterWorker;
        public ServiceOBS()
        {
            InitializeComponent();
            this.timer = new System.Timers.Timer();
            // The interval is in milliseconds, so the timer fires every second once OnStart starts
            // it.
            this.timer.Interval = 1000;
            this.timer.Stop();
            this.timer.Elapsed += new ElapsedEventHandler(this.timer_Elapsed);
        }

        /// <summary>
        /// Start the initialization of application
        /// </summary>
        static void RunApplication()
        {
            
            try
            {
                 
                OPISettings.loadConfigByFileName(OBSConst.BIN_FOLDER + OBSConst.PRODUCT_EXE_NAME + ".exe");
                OBSPreferences.init();
                I18n.Init(PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"), "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
                LogFileManager.Info(string.Format("Start SolleLor v{0}", "OBS_Service"), typeof(Program));
                SetCulture();
                // VerifCommonPath must run before the MasterWorker is built, because
                // GetWorkflowsList lists the workflows folder and GetFiles throws when that folder
                // is missing.
                VerifCommonPath();
                PaysManager.init();
                LicenceManager.init();
                MSMQConfigurationManager.LoadSettings();
                oMasterWorker = new MasterWorker();
                oMasterWorker.Listen();
            }
            catch (Exception e)
            {                
                LogFileManager.Error("RunApplication", typeof(ServiceOBS), e);
                // Rethrowing makes OnStart fail, so the service controller reports a failed start
                // instead of leaving a running service with no worker.
                throw;
            }
           
        }
        protected override void OnStart(string[] args)
        {
            RunApplication();
            this.timer.Start();
        }

        protected override void OnStop()
        {
            oMasterWorker = null;
            // The runner loops while its thread is a plain running one: marked background it ends after its pass and no longer holds the process (the .wf files keep IsStarted for the recovery).
            if (MasterWorker.WfManager != null && MasterWorker.WfManager.StartWorkflowsThread != null) MasterWorker.WfManager.StartWorkflowsThread.IsBackground = true;
            this.timer.Stop();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            
        }

        /// <summary>
        /// Permit to set the working Culture FR or EN
        /// </summary>
        public static void SetCulture()
        {
            try
            {
                I18n.ApplicationLang = PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE");
                // The culture is set on the calling thread only, so the runner thread and the
                // remoting threads keep their own. Passing useUserOverride as false ignores the
                // user's regional overrides.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(I18n.ApplicationLang, false);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(I18n.ApplicationLang, false);
                LogFileManager.Info(string.Format("Setting culture to {0}", System.Threading.Thread.CurrentThread.CurrentCulture.EnglishName), typeof(Program));
            }
            catch (Exception e)
            {
                // An unknown or missing CURRENT_CULTURE makes CultureInfo throw, and both cultures
                // then fall back to FR-FR.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("FR-FR", false);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("FR-FR", false);
                LogFileManager.Error(string.Format("Error of Setting culture, the default culture is {0} : ", System.Threading.Thread.CurrentThread.CurrentCulture.EnglishName), typeof(ServiceOBS), e);
            }

        }

        /// <summary>
        /// Checks That Workflow and list Folders Exists
        /// </summary>
        public static void VerifCommonPath()
        {
            try
            {
                // Directory.CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(OBSConst.WORKFLOWS_FOLDER))
                    Directory.CreateDirectory(OBSConst.WORKFLOWS_FOLDER);

                if (!Directory.Exists(OBSConst.LISTS_FOLDER))
                    Directory.CreateDirectory(OBSConst.LISTS_FOLDER);
                LogFileManager.Info("Verify common path --> OK", typeof(Program));
            }
            catch (Exception e)
            {
                LogFileManager.Info("Fail Verifing common path", typeof(Program), e);
            }
        }
        
    }
}
