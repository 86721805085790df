/*
 * Hosts the workflow engine of the service: the constructor prepares the settings folders and file
 * watchers, loads every .wf file from the workflows folder into a new WorkflowManager, then
 * restarts interrupted AUTO workflows. The state is static (WfManager, workflowlist, nameProcess),
 * so the remoting object and the runner thread reach it without a MasterWorker reference. Starting
 * a workflow marks its runtime ON, adds it to StartedWorkflowRuntimes, saves IsStarted to its .wf
 * file and creates the single runner thread on first use. Stopping a workflow removes it from that
 * list. Nearly every method logs and swallows its own exceptions.
 */
using DRADEZA;
using OBSCommunicationInterfaces;
using OPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Security.Principal;
using System.ServiceProcess;

namespace ObsWELDERIAService
{
    /// <summary>
    /// A second instance would replace the static WfManager and workflowlist. Its Listen call would
    /// then fail to register the TCP channel again and only log that failure.
    /// </summary>
    public class MasterWorker
    {
        #region MEMBER
        /// <summary>
        /// Watches the settings folder chosen in InitWorker. Its Path is compared again in
        /// fillToolStripStatusOBPortal to pick which settings loader runs.
        /// </summary>
        private FileSystemWatcher _fileWatcher;
        private FileSystemWatcher fwListeMenu;
        private FileSystemWatcher _fileWorkspaceWatcher;
        private delegate void LoadListD();
        /// <summary>
        /// Holds the workflows read from the .wf files. GetWorkflowsList only appends to it, so the
        /// constructor gives it a fresh list first.
        /// </summary>
        public static List<Workflow> workflowlist;
        /// <summary>
        /// Path of the most recently started workflow's .wf file. StartWf takes the workflow name
        /// from it when the runner thread begins.
        /// </summary>
        public static FileInfo nameProcess;
        #endregion
        #region PROPERTIES

        /// <summary>
        /// Created anew by GetWorkflowsList and null until the first MasterWorker is built, so the
        /// static start and stop methods depend on the constructor having run.
        /// </summary>
        public static WorkflowManager WfManager { get; set; }
        #endregion


        #region Constructor

        public MasterWorker()
        {
            // Order matters: workflowlist must exist before UpdateWorkflows appends to it, and
            // recovery reads WfManager.Workflows, which UpdateWorkflows fills. InitWorker and
            // UpdateWorkflows log their own errors. An exception escaping recovery lands in the
            // catch below, and the object is still constructed.
            try
            {
                this.InitWorker();
                workflowlist = new List<Workflow>();
                UpdateWorkflows();
                recovery();
                
            }
            catch (Exception e)
            {                
                LogFileManager.Error("The licence is not registred", GetType(), e);
            }
            
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialises the Listeners
        /// </summary>
        private void InitWorker()
        {
            try
            {
                // The watched settings folder is created first, because the FileSystemWatcher
                // constructor throws when its path does not exist. The other watched folders are
                // not created here. If one is missing, the catch below ends InitWorker early,
                // LoadListFolder included.
                if (!Directory.Exists(OBSConst.SETTINGS_FOLDER + OBSConst.DMS_NAME))
                    Directory.CreateDirectory(OBSConst.SETTINGS_FOLDER + OBSConst.DMS_NAME);
                // When the DMSV4 setting file exists, the watcher follows the workspace DMSV4
                // folder instead of the DMS settings folder.
                if (File.Exists(OBSConst.DMSV4_SETTING_FILE))
                    _fileWatcher = new FileSystemWatcher(OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME);
                else
                    _fileWatcher = new FileSystemWatcher(OBSConst.SETTINGS_FOLDER + OBSConst.DMS_NAME);
                fwListeMenu = new FileSystemWatcher(OBSConst.BIN_FOLDER);
                _fileWorkspaceWatcher = new FileSystemWatcher(OBSConst.OBS_WORKSPACE_FOLDER);
                _fileWorkspaceWatcher.EnableRaisingEvents = true;
                fwListeMenu.EnableRaisingEvents = true;
                _fileWatcher.EnableRaisingEvents = true;
                // Only the Changed event is subscribed, and the handler filters on the two setting
                // file names.
                _fileWatcher.Changed += new FileSystemEventHandler(_fileWatcher_Changed);
                LoadListFolder();

            }
            catch (Exception e)
            {                
                LogFileManager.Error("InitWorker", GetType(), e);
            }
        }


        /// <summary>
        /// Configure Remote Object
        /// </summary>
        public void Listen()
        {
            // The port comes from the PORT_TCP preference. A missing or non-numeric value makes
            // int.Parse throw, which is only logged, so the service keeps running with no remote
            // endpoint. Singleton mode means one RemoteOperation instance serves every client
            // until its lease expires.
            try
            {
                //Registers TCP Channel for listening
                ChannelServices.RegisterChannel(new TcpChannel(int.Parse(PreferencesManager.GetValueOfAttribute("PORT_TCP"))), false); // Mono's TcpChannel is not securable: true throws

                //Registers Remote Object
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteOperation), "RemoteOperation", System.Runtime.Remoting.WellKnownObjectMode.Singleton);
                LogFileManager.Info("Listenning to orders from SolleLor.exe", GetType());
            }
            catch (Exception e)
            {
                
                LogFileManager.Error("Error Starting listenning", GetType(), e);
            }
        }


        /// <summary>
        /// Filling the workflow runtime using the workflow list
        /// </summary>
        private void GetWorkflowsList()
        {
            try
            {
                // The new WorkflowManager is created before any file is read, so a failure while
                // loading still leaves WfManager non-null for UpdateWorkflows.
                WfManager = new WorkflowManager();
                // GetFiles throws when the workflows folder is missing, which is why
                // ServiceOBS.VerifCommonPath creates it beforehand. A file that fails to
                // deserialize ends the loop, so the files after it are not loaded.
                foreach (FileInfo fileInfo in new DirectoryInfo(OBSConst.WORKFLOWS_FOLDER).GetFiles("*.wf"))
                {
                    Workflow wf = ObjectXMLSerializer<Workflow>.Load(fileInfo.FullName);
                    workflowlist.Add(wf);
                }
            }
            catch (Exception e)
            {                
                LogFileManager.Error("GetWorkflowsList", GetType(), e);
            }
        }


        /// <summary>
        /// Calls the update of Workflow in the workflow Runtime
        /// </summary>
        private void UpdateWorkflows()
        {
            try
            {
                GetWorkflowsList();
                // UpdatePlugins and UpdateWorkflowInformations run only after Workflows has been
                // assigned from the list just loaded.
                WfManager.Workflows = workflowlist;
                WfManager.UpdatePlugins();
                WfManager.UpdateWorkflowInformations();
                LogFileManager.Info("Updating workflows", GetType());
            }
            catch (Exception e)
            {                
                LogFileManager.Error("Error updating workflows", GetType(), e);
            }
        }

        /// <summary>
        /// Starts the workflow
        /// </summary>
        /// <param name="wfname" Name of workflow></param>
        internal static void StartWorkflow(string wfname)
        {
            try
            {
                LogFileManager.Info("StartWorkflow from masterWorker ",typeof(MasterWorker));
                 // Example: wfname "Invoices" gives WORKFLOWS_FOLDER + "Invoices.wf", the same
                 // path that is written back further down.
                 nameProcess = new FileInfo(OBSConst.WORKFLOWS_FOLDER + wfname + ".wf");
                 // Only workflows that have a runtime can start. An unknown name is logged and the
                 // method returns before anything is changed or saved.
                 WorkflowRunTime wfr = WfManager.WorkflowRunTimes.Find(wr => wr.Workflow.Name == wfname);
                 if (wfr == null) { LogFileManager.Info("Workflow runtime not found :" + wfname, typeof(MasterWorker)); return; }
                if (WfManager.StartedWorkflowRuntimes == null) {
                    WfManager.StartedWorkflowRuntimes = new List<WorkflowRunTime>(); }
                // The existence check keeps one entry per name, so repeated start requests do not
                // duplicate it.
                if (!WfManager.StartedWorkflowRuntimes.Exists(wf => wf.Workflow.Name == wfname)) {
                    WfManager.StartedWorkflowRuntimes.Add(wfr);}
                wfr.ExecutionState = "ON";
                 // wf is whichever entry with this name is in the started list, normally wfr
                 // itself. Both are set ON so the runtime list and the started list agree.
                 WorkflowRunTime wf = WfManager.StartedWorkflowRuntimes.Find(wr => wr.Workflow.Name == wfname);
                 wf.ExecutionState = "ON";
                 wf.Workflow.IsStarted = true;
                 // Persisting IsStarted = true in the .wf file is what lets recovery restart the
                 // workflow after the service restarts.
                 WorkflowAPI.createXMLFromWorkflow(wf.Workflow, OBSConst.WORKFLOWS_FOLDER + wfname +".wf");

                // The runner thread is created once per WorkflowManager, and its first name comes
                // from nameProcess. Later starts only add entries to StartedWorkflowRuntimes for
                // the already running thread.
                if (WfManager.StartWorkflowsThread == null) {
                    WfManager.StartWorkflowsThread = new Thread(StartWf); LogFileManager.Info(" WfManager.StartWorkflowsThread.Start ", typeof(MasterWorker)); WfManager.StartWorkflowsThread.Start();}
                
            }
            catch (Exception e)
            {
                LogFileManager.Error("Error Starting workflow :" + wfname, typeof(MasterWorker), e);
            }
        }
        /// <summary>
        /// Starts The workflow if it is in the started Workflow runtimes
        /// </summary>
        public static void StartWf()
        {
            try
            {
                // Example: a nameProcess of WORKFLOWS_FOLDER + "Invoices.wf" passes "Invoices" to
                // WfManager.Start. This runs on the runner thread, so any exception is logged here
                // and never reaches the caller of StartWorkflow.
                WfManager.Start(Path.GetFileNameWithoutExtension(nameProcess.FullName));
            }
            catch (Exception e)
            {
                LogFileManager.Error("ModifyStateLabel", typeof(MasterWorker), e);
            }
        }

        /// <summary>
        /// Updates the Workflow
        /// </summary>
        /// <param name="wf" Workflow instance></param>
        internal static void UpdateWorkflow(Workflow wf)
        {
            try
            {
                // A null workflow is ignored. WfManager.Workflow is assigned before
                // WfManager.UpdateWorkflows is called.
                if (wf != null)
                {
                    WfManager.Workflow = wf;
                    WfManager.UpdateWorkflows();
                }
            }
            catch (Exception)
            {
                // Rethrown so that UpdateWorkflow(string) logs the failure under its own message.
                throw;
            }
        }

        /// <summary>
        ///  Stops the workflow
        /// </summary>
        /// <param name="wfname" Name of workflow></param>
        internal static void StopWorkflow(string wfname)
        {
            try
            {
               
                LogFileManager.Info("StopWorkflow :" + wfname, typeof(MasterWorker));
                // WfManager.Stop runs first. The matching started runtime is then stopped as well
                // and taken out of StartedWorkflowRuntimes.
                WfManager.Stop(wfname);
                LogFileManager.Info("Workflow :" + wfname + " Stopped", typeof(MasterWorker));
                foreach (WorkflowRunTime wr in WfManager.StartedWorkflowRuntimes)
                {
                    if (wr.Workflow.Name == wfname) 
                    {
                        LogFileManager.Info("Stop :" + wfname, typeof(MasterWorker));
                        wr.stop();
                        LogFileManager.Info("Workflow :" + wfname + " Stopped", typeof(MasterWorker));
                        WfManager.StartedWorkflowRuntimes.Remove(wr);
                        // The break is required: after a removal inside this foreach, the next
                        // iteration would throw InvalidOperationException.
                        break;
                         
                    }

                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("Error Stopping workflow :" + wfname, typeof(MasterWorker), e);
            }
        }

        /// <summary>
        /// calls the update of workflow from the workflow runtimes list
        /// </summary>
        /// <param name="wfname"> name of workflow runtime </param>
        internal static void UpdateWorkflow(string wfname)
        {
            try
            {
                // Workflows are reloaded through WorkflowAPI.LoadWorkflows rather than taken from
                // workflowlist. The first one whose name matches is applied, and an unmatched name
                // does nothing.
                List<Workflow> workflows = WorkflowAPI.LoadWorkflows();
                foreach (Workflow wf in workflows)
                {
                    if (wf.Name == wfname)
                    {
                        UpdateWorkflow(wf);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("UpdateWorkflow", typeof(MasterWorker), e);
            }
        }

        /// <summary>
        /// Stops all the workflow runtimes
        /// </summary>
        internal static void stoptAll()
        {
            LogFileManager.Info("stoptAll ", typeof(MasterWorker));
            // Each Stop has its own try, so one failing workflow does not leave the others
            // running. There is no outer try, so an exception outside these calls reaches the
            // caller.
            foreach (WorkflowRunTime wr in WfManager.WorkflowRunTimes)
            {
                try
                {
                    WfManager.Stop(wr.Workflow.Name);
                }
                catch (Exception e)
                {
                    LogFileManager.Error("Error Stopping workflow runtime :" + wr, typeof(MasterWorker), e);
                }
            }
            if (WfManager.StartedWorkflowRuntimes != null)
            foreach (WorkflowRunTime wr in WfManager.StartedWorkflowRuntimes) {
                // Every started runtime is stopped before any removal happens, because removing
                // inside this foreach would throw.
                wr.stop();
            }
            if (WfManager.StartedWorkflowRuntimes != null) { 
            WfManager.StartedWorkflowRuntimes.RemoveAll(wr => wr.ExecutionState == "OFF"); // stop() above set them OFF: those left here would be started again by the runner
        }
        }

        /// <summary>
        /// Gets the status of the workflow
        /// </summary>
        /// <param name="wfname" name of workflow runtime></param>
        /// <returns></returns>
        internal static string GetWorkflowStatus(string wfname)
        {
            try
            {
                // Searches all WorkflowRunTimes, not only the started ones, and returns the
                // ExecutionState of the first name match. An unknown name or an error returns an
                // empty string.
                foreach (WorkflowRunTime wr in WfManager.WorkflowRunTimes)
                {
                    if (wr.Workflow.Name == wfname)
                        return wr.ExecutionState;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("Error Getting workflow Status:" + wfname, typeof(MasterWorker), e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Searches the static workflowlist filled at construction. It returns null when no name
        /// matches, and also when the list is null and the loop throws.
        /// </summary>
        private static Workflow GetWorkflow(string wfname)
        {
            try
            {
                foreach (Workflow workflow in workflowlist)
                {
                    if (workflow.Name == wfname)
                    {
                        return workflow;
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("Error Extracting workflow from name", typeof(MasterWorker), e);

            }
            return null;
        }

        private void _fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
             try
            {
            // Only a file named DMSV4_NAME or DMS_NAME followed by ".setting" triggers a reload.
            // FileSystemWatcher raises this handler on a thread-pool thread, and a single save can
            // raise several Changed events, each causing its own reload.
            if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
            {
                if (e.Name == (OBSConst.DMSV4_NAME + ".setting") || e.Name == (OBSConst.DMS_NAME + ".setting"))
            {
                this.fillToolStripStatusOBPortal();
                    }
            }
        }
            catch (Exception ex)
            {
                LogFileManager.Error("_fileWatcher_Changed", GetType(), ex);
    }
        }

        private void LoadListFolder()
        {
            try {
            // RunApplication has already called OBSPreferences.init before building the worker.
            // Here a failure of the repeated call is only logged.
            OBSPreferences.init();

                }
            catch (Exception ex)
            {
                LogFileManager.Error("LoadListFolder", GetType(), ex);
            }
        }

        private void fillToolStripStatusOBPortal()
        {
            try
            {
            SyviRioPortalSetting syviRioPortalSetting1 = new SyviRioPortalSetting();
            // The loader follows the folder choice made in InitWorker: the workspace DMSV4 folder
            // means OBPortalManager.LoadOBPSettings, and any other path means
            // Utility.LoadSyviRioPortalSetting.
            if (_fileWatcher.Path == OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME)
                OBPortalManager.LoadOBPSettings();
            else
                    Utility.LoadSyviRioPortalSetting();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("fillToolStripStatusOBPortal", GetType(), ex);
            }
        }

        /// <summary>
        /// Ta recoveryMod configuration
        /// </summary>
        internal static void recovery()
        {
            // Runs from the constructor after UpdateWorkflows and goes over WfManager.Workflows.
            // Only workflows whose type is "AUTO" are considered, and each has its own try so one
            // failure does not skip the rest.
            foreach (Workflow workflow in WfManager.Workflows)
            {
                try
                {
                    if (WorkflowAPI.GetWorkflowType(workflow) == "AUTO")
                    {
                        StartStoppedWorkflowBySystemPb(workflow.Name);
                    }
                }
                catch (Exception e)
                {
                    LogFileManager.Error("Error Starting workflow on Recovery mode  :" + workflow.Name, typeof(MasterWorker), e);
                }
            }
            
           
            

        }

        /// <summary>
        /// démarrage d'un wf arrété à cause d'un probléme système
        /// </summary>
        /// <param name="wfname"></param>
        internal static void StartStoppedWorkflowBySystemPb(string wfname)
        {
            try
            {
                foreach (WorkflowRunTime wr in WfManager.WorkflowRunTimes)
                {
                    if (wr.Workflow.Name == wfname)
                    {
                        // A workflow is restarted only when its .wf file kept IsStarted, which
                        // StartWorkflow sets, and its runtime is not already ON.
                        if (wr.Workflow.IsStarted && wr.ExecutionState!= "ON")
                        {
                            // These are the same steps as StartWorkflow, except that the .wf file
                            // is not rewritten, since IsStarted is already true there.
                            nameProcess = new FileInfo(OBSConst.WORKFLOWS_FOLDER + wfname + ".wf");
                           

                            if (WfManager.StartedWorkflowRuntimes == null)
                            {
                                WfManager.StartedWorkflowRuntimes = new List<WorkflowRunTime>();
                            }

                            if (!WfManager.StartedWorkflowRuntimes.Exists(wf => wf.Workflow.Name == wfname))
                            {
                                WfManager.StartedWorkflowRuntimes.Add(WfManager.WorkflowRunTimes.Find(wr1 => wr1.Workflow.Name == wfname));
                            }
                           WfManager.WorkflowRunTimes.Find(wr1 => wr1.Workflow.Name == wfname).ExecutionState = "ON";
                            WfManager.StartedWorkflowRuntimes.Find(wr1 => wr1.Workflow.Name == wfname).ExecutionState = "ON";
                            // As in StartWorkflow, only the first start creates the runner thread.
                            if (WfManager.StartWorkflowsThread == null)
                            {
                                WfManager.StartWorkflowsThread = new Thread(StartWf);

                                WfManager.StartWorkflowsThread.Start();
                            }
                        
                      

                        LogFileManager.Info("Workflow :" + wfname + " Started on recovery mode", typeof(MasterWorker));
                        }
                        // The loop ends at the first runtime with this name, whether or not that
                        // runtime was restarted.
                        break;
                    }

                }

            }
            catch (Exception e)
            {
                LogFileManager.Error("Error Starting workflow en mode Recovery :" + wfname, typeof(MasterWorker), e);
            }
        }
        #endregion
    }
}
