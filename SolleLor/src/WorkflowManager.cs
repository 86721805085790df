/*
 * Maintains the workflows loaded from disk, one runtime wrapper per workflow, the plugin catalogue
 * and the plugins chosen for the workflow being edited. Editing flows from OpenWorkflow and
 * LoadWorkflow, which turn a stored configuration into configured plugin instances in
 * ChoosenPlugins, back to SaveWorkflow, which turns those plugins into configuration, writes the
 * .wf file and merges the result into Workflows and WorkflowRunTimes by name. When
 * Program.BServiceMode is set, start, stop and status of AUTO workflows go through a .NET Remoting
 * proxy to a local service over TCP; InitRemoteCall rebuilds that proxy before each remote call.
 * Otherwise runtimes are started in-process by a round-robin loop. State changes raised by
 * runtimes come back through OnStateChanged and are pushed into the workflow list UI on its own
 * thread, and most methods log their exceptions instead of throwing, so callers see false, null or
 * no change.
 */
namespace SolleLor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using log4net;
    using DRADEZA;
    using TalraZo;
    using OPI;
    using OBSCommunicationInterfaces;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.ServiceProcess;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Two constructors exist: the parameterless one builds the whole state, while the one taking a
    /// name sets only Name and leaves every list null.
    /// </summary>
    public class WorkflowManager
    {
        /// <summary>
        /// Order matters here: workflows are loaded before runtimes are built from them, and
        /// runtimes exist before SetEventsChangeState subscribes to them. StartedWorkflowRuntimes
        /// and RuntimeThreads are not assigned here. An exception is logged and leaves the members
        /// assigned so far.
        /// </summary>
        public WorkflowManager()
        {
            try
            {
                Plugins = new List<Plugin>();
                ChoosenPlugins = new List<Plugin>();
                Workflow = new Workflow();
                WorkflowAPI.OBS_ISOBSXPRESS = LicenceManager.OBS_isOBSXpress;
                Workflows = new List<Workflow>();
                // Replaces the empty list assigned above; if LoadWorkflows throws, Workflows stays
                // that empty list.
                Workflows = WorkflowAPI.LoadWorkflows();
                WorkflowRunTimes = new List<WorkflowRunTime>();
                // Because the list passed in is empty, no runtime is found for reuse, so every
                // loaded workflow gets a new WorkflowRunTime.
                WorkflowRunTimes = getWorkflowRuntimes(Workflows, WorkflowRunTimes);
                SetEventsChangeState();
                if (Program.BServiceMode)
                {
                    InitRemoteCall();
                    // Marks as running the AUTO workflows that the service already reports as
                    // "ON"; nothing is launched in this process.
                    UpdateWorkflowStatusFromService();
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("WorkflowManager (Constructeur)", GetType(), e);
            }
        }
        /// <summary>
        /// For each runtime, asks the service for the workflow's status by name and hands those
        /// reported as "ON" to StartVirtualWorkflow. Runtimes reported otherwise are left as they
        /// are, not set to "OFF". Any exception ends the loop for the remaining runtimes.
        /// </summary>
        public void UpdateWorkflowStatusFromService()
        {
            try
            {
                if (Program.BServiceMode)
                {
                    InitRemoteCall();
                    foreach (WorkflowRunTime wfr in this.WorkflowRunTimes)
                    {
                        string status = string.Empty;
                        // If InitRemoteCall left remoteOperation unset, this call throws and the
                        // general handler below logs it.
                        if (this.remoteOperation.GetWorkflowStatus(wfr.Workflow.Name, out status) && status == "ON")
                            this.StartVirtualWorkflow(wfr);
                    }
                }
            }
            catch (SocketException sockEx)
            {
                // Socket error 10061 is the Winsock "connection refused" code: nothing listens on
                // the port, which is expected while the service is down, so it is not logged.
                if (sockEx.ErrorCode != 10061)
                {
                    LogFileManager.Error("UpdateWorkflowStatusFromService", GetType(), sockEx);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("UpdateWorkflowStatusFromService", GetType(), ex);
            }
        }
        /// <summary>
        /// Only sets the runtime's ExecutionState through start(wfr, true), and only when the
        /// workflow type is "AUTO"; the actual work runs in the service.
        /// </summary>
        private void StartVirtualWorkflow(WorkflowRunTime wfr)
        {
            try
            {
                if (WorkflowAPI.GetWorkflowType(wfr.Workflow) == "AUTO")
                    this.start(wfr, true);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("StartVirtualWorkflow", GetType(), ex);
            }
        }
        /// <summary>
        /// Builds remoteOperation only in service mode and only when CheckServiceStarted returns
        /// true; otherwise the previous proxy, or null, is kept. The channel is created once and
        /// reused. Failures are logged at Info level and leave remoteOperation unchanged.
        /// </summary>
        private void InitRemoteCall()
        {
            try
            {
                if (Program.BServiceMode == true && this.CheckServiceStarted())
                {
                    LogFileManager.Info("Mode service ON et Service OBSSessionService Started", GetType());
                    if (this.channel == null)
                        this.channel = new TcpChannel();
                    // Channel registration is process-wide and registering the same channel twice
                    // throws, so registration happens only while no channel is registered at all.
                    if (System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels.Count() == 0)
                        System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(this.channel, false); // Mono's TcpChannel is not securable: true throws
                    remoteOperation = (IObsRemoteOperations)Activator.GetObject(typeof(IObsRemoteOperations),
                        string.Format("tcp://localhost:{0}/RemoteOperation", PreferencesManager.GetValueOfAttribute("PORT_TCP")));
                    LogFileManager.Info("Remote operation URL : " + string.Format("tcp://localhost:{0}/RemoteOperation", PreferencesManager.GetValueOfAttribute("PORT_TCP")), GetType());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Info("InitRemoteCall : Failed ", GetType(), ex);
            }
        }
        /// <summary>
        /// Requests a start of the named service when it is stopped, without waiting for it to run,
        /// and returns true whenever the query and request do not throw. So true does not mean the
        /// service is running yet. A NotImplementedException still returns true, letting the caller
        /// try the remote call; any other exception returns false, and InitRemoteCall then builds
        /// no proxy.
        /// </summary>
        private bool CheckServiceStarted()
        {
            try
            {
                ServiceController ctl = new ServiceController("OBSSessionService");
                if (ctl.Status == ServiceControllerStatus.Stopped)
                    ctl.Start();
                return true;
            }
            catch (Exception e)
            {
                LogFileManager.Error("Starting WELDERIA Service : Failed ", GetType(), e);
                return e is NotImplementedException; // Mono cannot query services: the remote call itself tells whether the service answers
            }
        }
        /// <summary>
        /// Rebuilds WorkflowInformations for the workflow of every runtime.
        /// VerifyWorkflowInformations logs its own errors, so one bad workflow does not stop the
        /// others.
        /// </summary>
        public void UpdateWorkflowInformations()
        {
            try
            {
                foreach (WorkflowRunTime wr in WorkflowRunTimes)
                {
                    VerifyWorkflowInformations(ref wr.Workflow);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Makes wf the workflow being edited and then loads its plugins through LoadWorkflow.
        /// PluginAPI.ListIndex receives a new list holding the same Index objects, so adding to or
        /// removing from it leaves the workflow's own list untouched.
        /// </summary>
        public void OpenWorkflow(Workflow wf)
        {
            try
            {
                Workflow = wf;
                PluginAPI.ListIndex = new List<Index>(wf.WorkflowConfiguration.ListIndex);
                // The input plugin's friendly name is read from the key written by
                // RegisterWorkflowInformations; the IP address check runs only for this one input
                // plugin name.
                if (wf.WorkflowInformations[OBSConst.PLUGIN_INPUT_NAME] == "bEST OpenAPI Manager")
                    Utility.CheckConfiguredIpAdress(LicenceManager.OBS_IsScan4U || LicenceManager.OBS_IsZalriRoToCloud);
                LoadWorkflow();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("OpenWorkflow", GetType(), ex);
            }
        }
        /// <summary>
        /// Enregistrement du workflow en cours
        /// </summary>
        /// <returns>True si tout s'est bien passé, False sinon.</returns>
        public bool SaveWorkflow()
        {
            try
            {
                // The plugin list and the workflow-wide index list are rebuilt from scratch out of
                // ChoosenPlugins, and PluginAPI.ListIndex is emptied as well.
                Workflow.WorkflowConfiguration.WorkflowPlugins = new List<WorkflowPlugin>();
                PluginAPI.ListIndex = new List<Index>();
                Workflow.WorkflowConfiguration.ListIndex = new List<Index>();
                for (int i = 0; i < ChoosenPlugins.Count; i++)
                {
                    if (ChoosenPlugins[i] != null)
                    {
                        WorkflowPlugin workflowPl = new WorkflowPlugin
                        {
                            Name = ChoosenPlugins[i].Name,
                            Config = ChoosenPlugins[i].Config,
                            IsStartable = ChoosenPlugins[i].IsStartable,
                            Outputs = ChoosenPlugins[i].Outputs
                        };
                        // Unless the configuration wizard is running, the Windows folder output
                        // plugin is saved with an empty configuration.
                        if (workflowPl.Name.Equals(OBSConst.ObsPluginOutputWindowsFolder))
                        {
                            if (!frmMain.ConfiguringWizard)// On remet le config à l'objet dans le but de déconfigurer le plugin output windows
                                workflowPl.Config = new XmlSerializableDictionary<string, string>();
                        }
                        Workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPl);
                        if (ChoosenPlugins[i] is PluginProcessing)
                        {
                            // For processing plugins the manual indexing flag is copied, and their
                            // indexes are merged into the workflow-wide list below.
                            Workflow.WorkflowConfiguration.WorkflowPlugins[i].IncludeManualIndexing =
                                ((PluginProcessing)ChoosenPlugins[i]).IncludeManualIndexing;
                            // j'enregistre mes index dans mon attribut concernant tous les index du workflow.
                            // j'en profite pour remplir la liste des plugins choisis
                            for (int j = 0; j < ChoosenPlugins[i].ListIndex.Count; j++)
                            {
                                bool alreadyExist = false;
                                // An index counts as present when any entry already in the
                                // workflow-wide list has the same Name, so the first plugin
                                // contributing a name wins and later ones are skipped.
                                for (int k = 0; k < Workflow.WorkflowConfiguration.ListIndex.Count; k++)
                                {
                                    if (Workflow.WorkflowConfiguration.ListIndex[k].Name.Equals(ChoosenPlugins[i].ListIndex[j].Name))
                                    {
                                        alreadyExist = true;
                                    }
                                }
                                if (!alreadyExist)
                                {
                                    // An index is kept when both the plugin name and the index
                                    // producer contain "lad" ignoring case, or when the producer
                                    // equals the plugin's FriendlyName ignoring case. Example:
                                    // FriendlyName "Reader" with producer "reader" is kept,
                                    // producer "Other" is not.
                                    if (ChoosenPlugins[i].Name.ToLower().Contains("lad") && ChoosenPlugins[i].ListIndex[j].PluginProducer.ToLower().Contains("lad"))
                                    {
                                        Workflow.WorkflowConfiguration.ListIndex.AddRange(ChoosenPlugins[i].ListIndex.GetRange(j, 1));
                                    }
                                    if (ChoosenPlugins[i].FriendlyName.ToLower().Equals(ChoosenPlugins[i].ListIndex[j].PluginProducer.ToLower()))
                                    {
                                        Workflow.WorkflowConfiguration.ListIndex.AddRange(ChoosenPlugins[i].ListIndex.GetRange(j, 1));
                                    }
                                }
                            }
                        }
                    }
                }
                // SelectedIndexes is made non-null before the workflow is serialized.
                if (Workflow.WorkflowConfiguration.SelectedIndexes == null)
                    Workflow.WorkflowConfiguration.SelectedIndexes = new List<string>();
                // Must run after the plugin list is rebuilt, because it reads ChoosenPlugins, with
                // entry 0 taken as the input plugin.
                this.RegisterWorkflowInformations();
                // For a workflow named "Invoices" the file is WORKFLOWS_FOLDER + "Invoices.wf".
                // Only when writing succeeds are the in-memory lists updated and the service told;
                // otherwise false is returned and the lists are left as they were.
                if (WorkflowAPI.createXMLFromWorkflow(Workflow, OBSConst.WORKFLOWS_FOLDER + Workflow.Name + ".wf"))
                {
                    UpdateWorkflows();
                    // Runs after the file is written, since the service is only sent the workflow
                    // name.
                    this.UpdateServiceWorkflows(this.Workflow);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("SaveWorkflow", GetType(), ex);
                return false;
            }
        }
        /// <summary>
        /// Mets à jour la liste des workflows sur le service.
        /// </summary>
        public void UpdateServiceWorkflows(Workflow workflow)
        {
            try
            {
                if (Program.BServiceMode == true)
                {
                    // Only the workflow name crosses the remoting call; with no proxy, nothing is
                    // sent and nothing is logged.
                    InitRemoteCall();
                    if (this.remoteOperation != null)
                    {
                        this.remoteOperation.UpdateWorkflow(workflow.Name);
                        LogFileManager.Info("Updating workflow " + workflow.Name, GetType());
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("UpdateServiceWorkflows", GetType(), ex);
            }
        }

        /// <summary>
        /// Plugins of the workflow being edited, in workflow order; RegisterWorkflowInformations
        /// treats entry 0 as the input plugin.
        /// </summary>
        public List<Plugin> ChoosenPlugins { get; set; }

        public List<WorkflowRunTime> WorkflowRunTimes { get; set; }

        /// <summary>
        /// Runtimes started in-process. This class never assigns the list; start loops over it,
        /// while stop and UpdateWorkflow remove from it, and CheckConventionStarting treats null as
        /// nothing started.
        /// </summary>
        public List<WorkflowRunTime> StartedWorkflowRuntimes { get; set; }

        public List<Thread> RuntimeThreads { get; set; }

        /// <summary>
        /// The in-process loop in start keeps running only while this thread's state is exactly
        /// ThreadState.Running.
        /// </summary>
        public Thread StartWorkflowsThread;
        /// <summary>
        /// Remoting proxy to the service, replaced by each successful InitRemoteCall; null until
        /// the first one succeeds.
        /// </summary>
        IObsRemoteOperations remoteOperation;
        TcpChannel channel;

        /// <summary>
        /// Leaves Plugins, Workflows and WorkflowRunTimes null, so most other methods here throw
        /// and log until those are assigned.
        /// </summary>
        public WorkflowManager(String name)
        {
            Name = name;
        }

        public String Name { get; set; }

        /// <summary>
        /// Every known workflow, kept paired by Name with WorkflowRunTimes by UpdateWorkflows and
        /// getWorkflowRuntimes.
        /// </summary>
        public List<Workflow> Workflows { get; set; }

        public Workflow Workflow { get; set; }

        /// <summary>
        /// Catalogue filled by UpdatePlugins and ordered by SortPlugins; LoadWorkflow replaces
        /// entries with the configured instances it loads.
        /// </summary>
        public List<Plugin> Plugins { get; set; }

        public List<PluginInput> PluginInputs { get; set; }

        public List<PluginProcessing> PluginProcessings { get; set; }

        public List<PluginOutput> PluginOutputs { get; set; }

        /// <summary>
        /// Resets the editing state: a new empty workflow and no chosen plugins. Each catalogue
        /// plugin loses its configuration, indexes and outputs, and FillAdminUI runs after the
        /// reset so its admin UI shows the empty state. The static plugin references that
        /// LoadWorkflow sets in PluginAPI are cleared too.
        /// </summary>
        public void ClearPlugins()
        {
            try
            {
                Workflow = new Workflow();
                ChoosenPlugins = new List<Plugin>();
                for (int i = 0; i < Plugins.Count; i++)
                {
                    if (Plugins[i] != null)
                    {
                        PluginAPI.ListIndex = new List<Index>();
                        Plugins[i].Config = new XmlSerializableDictionary<string, string>();
                        Plugins[i].ListIndex = new List<Index>();
                        Plugins[i].FillAdminUI();
                        Plugins[i].IsConfigured = false;
                        Plugins[i].Outputs = new List<Output>();
                    }
                }
                PluginAPI.PluginOutputOBPortal = null;
                PluginAPI.PluginOutputWindows = null;
                PluginAPI.PluginProcessingSQL = null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("ClearPlugins", GetType(), ex);
            }
        }

        /// <summary>
        /// Calls configure on each non-null chosen plugin in workflow order; the first exception
        /// stops the remaining plugins and is logged.
        /// </summary>
        public void ConfigurePlugins()
        {
            try
            {
                for (int i = 0; i < ChoosenPlugins.Count; i++)
                {
                    if (ChoosenPlugins[i] != null)
                    {
                        ChoosenPlugins[i].configure();
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("ConfigurePlugins", GetType(), ex);
            }
        }

        /// <summary>
        /// A chosen plugin takes precedence over the catalogue entry of the same name; the result
        /// is null when neither list has the name or when a lookup throws.
        /// </summary>
        public Plugin getPluginByName(String pluginName)
        {
            try
            {
                if (ChoosenPlugins.Find(p => p.Name == pluginName) != null)
                {
                    return ChoosenPlugins.Find(p => p.Name == pluginName);
                }
                else
                {
                    return Plugins.Find(p => p.Name == pluginName);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("getPluginByName", GetType(), ex);
            }
            return null;
        }

        /// <summary>
        /// For each stored plugin entry, loads a new instance by name, copies its outputs,
        /// configuration, startable flag and the workflow-wide indexes into it, and adds it to
        /// ChoosenPlugins. Names that fail to load are skipped. If a loaded name is missing from
        /// Plugins, FindIndex returns -1 and the indexer throws, which ends the load with
        /// ChoosenPlugins holding the plugins added so far.
        /// </summary>
        public void LoadWorkflow()
        {
            try
            {
                ChoosenPlugins = new List<Plugin>();
                for (int i = 0; i < Workflow.WorkflowConfiguration.WorkflowPlugins.Count; i++)
                {
                    Plugin plugin = PluginAPI.loadPluginByName(Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name);
                    
                    if (plugin != null)
                    {

                        if (Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name == OBSConst.OBSPluginOutputOBPortal)
                        {
                            PluginAPI.PluginOutputOBPortal = plugin;
                        }
                        if (Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name == OBSConst.ObsPluginOutputWindowsFolder)
                        {
                            // The plugin is registered in PluginAPI even when the check below
                            // leaves it out of ChoosenPlugins.
                            PluginAPI.PluginOutputWindows = plugin;
                            if (Workflow.WorkflowConfiguration.WorkflowPlugins[i].Outputs.Count == 0)
                            {
                                // This skips only this plugin. Plugins listed after a
                                // Windows-folder output with no outputs are still loaded into
                                // ChoosenPlugins.
                                continue;
                            }  
                        }
                        if (Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name == "OBSPluginProcessingIndexFromSQL")
                        {
                            PluginAPI.PluginProcessingSQL = plugin;
                        }
                        plugin.Outputs = Workflow.WorkflowConfiguration.WorkflowPlugins[i].Outputs;
                        plugin.Config = Workflow.WorkflowConfiguration.WorkflowPlugins[i].Config;
                        plugin.ListIndex = new List<Index>();
                        // Each plugin gets its own list, but the Index objects in it are the same
                        // instances as in the workflow-wide list.
                        plugin.ListIndex.AddRange(Workflow.WorkflowConfiguration.ListIndex);
                        plugin.FillAdminUI();
                        // This plugin is not in ChoosenPlugins yet, so a first occurrence of the
                        // name takes IsConfigurable from the catalogue entry; a name repeated in
                        // the workflow finds the instance added earlier.
                        plugin.IsConfigurable = getPluginByName(plugin.Name).IsConfigurable;
                        plugin.IsConfigured = true;
                        plugin.IsStartable = Workflow.WorkflowConfiguration.WorkflowPlugins[i].IsStartable;
                        if (plugin is PluginProcessing)
                        {
                            ((PluginProcessing)plugin).IncludeManualIndexing = Workflow.WorkflowConfiguration.WorkflowPlugins[i].IncludeManualIndexing;
                        }
                        ChoosenPlugins.Add(plugin);
                        // AvailableLicenses is copied from the catalogue entry before the next
                        // line overwrites that entry, which would otherwise lose it.
                        plugin.AvailableLicenses = Plugins[Plugins.FindIndex(p => p.Name == plugin.Name)].AvailableLicenses;
                        Plugins[Plugins.FindIndex(p => p.Name == plugin.Name)] = plugin;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("LoadWorkflow", GetType(), ex);
            }
        }

        /// <summary>
        /// Merges the current Workflow into both lists by Name: an existing workflow is replaced
        /// and its runtime is pointed at the new object, and a new one is appended together with a
        /// new runtime. Events are then re-subscribed so the new runtime reports state changes.
        /// </summary>
        public void UpdateWorkflows()
        {
            try
            {
                if (Workflows.Find(wf => wf.Name == Workflow.Name) != null)
                {
                    Workflows[Workflows.FindIndex(wf => wf.Name == Workflow.Name)] = Workflow;
                    // Assumes a runtime with the same name exists; if not, FindIndex returns -1,
                    // the indexer throws and the error is logged after Workflows was already
                    // updated.
                    WorkflowRunTimes[WorkflowRunTimes.FindIndex(wr => wr.Workflow.Name == Workflow.Name)].Workflow = Workflow;
                }
                else
                {
                    Workflows.Add(Workflow);
                    WorkflowRunTimes.Add(new WorkflowRunTime { Workflow = Workflow });
                }
                SetEventsChangeState();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("UpdateWorkflows", GetType(), ex);
            }
        }

        /// <summary>
        /// Forwards a runtime's state change to UpdateWorkflow; when no runtime has the reported
        /// name, null is passed and UpdateWorkflow logs the resulting error.
        /// </summary>
        private void WorkflowManager_OnStateChanged(object sender, WorkflowChangeStateEventArgs e)
        {
            try
            {
                WorkflowRunTime wfr = WorkflowRunTimes.Find(wf => wf.Workflow.Name == e.WorkflowName);
                UpdateWorkflow(wfr, e.WorkflowState);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// In service mode, an AUTO workflow is started remotely: on success ExecutionState becomes
        /// "ON", on failure a message box is shown, and the remote result is returned. In every
        /// other case the call enters a blocking loop that starts StartedWorkflowRuntimes one at a
        /// time, with a 2-second pause after each, for as long as StartWorkflowsThread is running.
        /// It returns true only when that loop ends.
        /// </summary>
        public bool start(WorkflowRunTime wfr)
        {
            try
            {
                if (Program.BServiceMode == true)
                {
                    if (WorkflowAPI.GetWorkflowType(wfr.Workflow) == "AUTO")
                    {
                        bool returnValue = startDistantWorkflow(wfr);
                        if (returnValue == true)
                        {
                            wfr.ExecutionState = "ON";
                            LogFileManager.Info("Workflow " + wfr.Workflow.Name + " Started ", GetType());
                        }
                        else
                        {
                            LogFileManager.Info("Workflow " + wfr.Workflow.Name + " can't be Started", GetType());
                            MessageBox.Show(
                                I18n._("WorkflowManager.msg.Wfstart1") + "\n" + I18n._("WorkflowManager.msg.Wfstart2"),
                                I18n._("frmMain.msg.Information"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                        return returnValue;
                    }
                }

                int i = 0;

                // If StartWorkflowsThread is null this throws, and the call returns false after
                // logging.
                while (StartWorkflowsThread.ThreadState == ThreadState.Running)
                {
                    // Guards against an empty or shrunken list; a failing runtime is logged and
                    // the loop moves on.
                    if (i < StartedWorkflowRuntimes.Count)
                    {
                        try
                        {
                            StartedWorkflowRuntimes[i].start();
                        }
                        catch (Exception startEx)
                        {
                            LogFileManager.Error("starting workflow", GetType(), startEx);
                        }
                    }

                    Thread.Sleep(2000);

                    // The index wraps around: with 3 runtimes i goes 0, 1, 2, 0. If stop shrinks
                    // the list to 1 while i is 2, the start above is skipped, 2 < 0 is false, and
                    // i is reset to 0.
                    if (i < StartedWorkflowRuntimes.Count - 1)
                    {
                        ++i;
                    }
                    else
                    {
                        i = 0;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("starting workflow " + wfr.Workflow.Name , GetType(), ex);
                // 10061 is the Winsock "connection refused" code, meaning the service is not
                // listening.
                if (ex is SocketException && ((SocketException)ex).ErrorCode == 10061)
                    LogFileManager.Info("starting workflow Failed, Service Bg not started", GetType());
            }
            return false;
        }

        /// <summary>
        /// Fonction permettant de savoir si on démarre un workflow en même temps qu'un workflow du même type travaillant sur le même dossier.
        /// </summary>
        /// <param name="wr">Le workflow que l'on démarre.</param>
        /// <returns>False s'il existe un workflow en cours travaillant sur le même dossier, sinon True.</returns>
        public bool CheckConventionStarting(WorkflowRunTime wr)
        {
            try
            {
                if (StartedWorkflowRuntimes == null)
                    return true;
                foreach (WorkflowRunTime w in StartedWorkflowRuntimes)
                {
                    // Only the first plugin of each workflow, the input, is compared. There is a
                    // conflict when format and path match with case-sensitive comparison, the
                    // names differ and the running workflow reads from a local folder or FTP
                    // input. Example: two differently named workflows both reading format "pdf"
                    // from the same path return false.
                    if (String.Compare(w.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["format"], wr.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["format"]) == 0
                        && String.Compare(w.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["path"], wr.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["path"]) == 0
                        && String.Compare(w.Workflow.Name, wr.Workflow.Name) != 0
                        && (w.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Name == "OBSPluginInputLocalFolder"
                            || w.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Name == "OBSPluginInputFTPServer"))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a workflow with no plugins, is logged and reported as a
                // conflict, so the start is refused.
                LogFileManager.Error("checkConventionStarting", GetType(), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// In service mode an AUTO workflow is stopped remotely and, on success, marked "OFF"; the
        /// local flags and file are left untouched. Otherwise MustStop is set for the runtime to
        /// observe, the stopped state is written back to its .wf file, and the runtime is taken out
        /// of StartedWorkflowRuntimes so the loop in start no longer reaches it.
        /// </summary>
        public void stop(WorkflowRunTime wfr)
        {
            try
            {
                if (Program.BServiceMode == true)
                {
                    if (WorkflowAPI.GetWorkflowType(wfr.Workflow) == "AUTO")
                    {
                        if (stopDistantWorkflow(wfr))
                        {
                            wfr.ExecutionState = "OFF";
                            LogFileManager.Info("Workflow " + wfr.Workflow.Name + " stopped", GetType());
                        }
                        else
                            LogFileManager.Info("Workflow " + wfr.Workflow.Name + " can't be stopped", GetType());
                        return;
                    }
                }
                wfr.MustStop = true;
                wfr.ExecutionState = "OFF";
                wfr.Workflow.IsStarted = false;
                WorkflowAPI.createXMLFromWorkflow(wfr.Workflow, OBSConst.WORKFLOWS_FOLDER + wfr.Workflow.Name + ".wf");
                StartedWorkflowRuntimes.Remove(wfr);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("stoping workflow " + wfr.Workflow.Name, GetType(), ex);
                if (ex is SocketException && ((SocketException)ex).ErrorCode == 10061)
                    LogFileManager.Info("stopping workflow " + wfr.Workflow.Name + " Failed, Service Bg not started", GetType());
            }
        }
        /// <summary>
        /// Returns true only when the service reports the stop done. Outside service mode, without
        /// a proxy, or on any exception it returns false, and exceptions are not logged.
        /// </summary>
        private bool stopDistantWorkflow(WorkflowRunTime wfr)
        {
            try
            {
                if (Program.BServiceMode == true)
                {
                    InitRemoteCall();
                    if (this.remoteOperation != null)
                        return this.remoteOperation.StopWorkflow(wfr.Workflow.Name);
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Reloads the catalogue from the licence manager, drops plugins whose attributes cannot be
        /// read, then orders the rest; returns false if any step throws.
        /// </summary>
        public bool UpdatePlugins()
        {
            try
            {
                Plugins = LicenceManager.getActivatedAndAdministratedPlugins();
                for (int i = 0; i < Plugins.Count; i++)
                {
                    Plugin p = Plugins[i];
                    if (PluginAPI.GetPluginAttributes(null, ref p) == false)
                    {
                        // Stepping i back makes the loop examine the element that moved into slot
                        // i. Example: in [A, B, C], B fails at i = 1, is removed, i becomes 0,
                        // then 1 again and C is checked.
                        Plugins.RemoveAt(i); i--;
                    }
                }
                SortPlugins();

                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("UpdatePlugins", GetType(), ex);
            }
            return false;
        }

        private void SortPlugins()
        {
            try
            {
                List<string> pluginsSortedName = PluginAPI.LoadPlugins();
                // The join takes its order from the name list, so catalogue plugins whose name is
                // absent are dropped and a name listed twice yields the plugin twice. Example:
                // names ["X", "Y"] with Plugins [Y, Z, X] gives [X, Y].
                Plugins = pluginsSortedName.Join(Plugins, plName => plName, pl => pl.Name, (plName, pl) => pl).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #region augmentation UI
        /// <summary>
        /// Matches UpdateWorkflow's signature so the method can be marshalled to the UI thread
        /// through Control.Invoke.
        /// </summary>
        private delegate void ChangePropertyValue<T1, T2>(T1 param1, T2 param2);

        /// <summary>
        /// Invoke is synchronous, so a caller on another thread waits until the UI thread has
        /// applied the change. For "OFF" the runtime leaves StartedWorkflowRuntimes before its
        /// ExecutionState is set.
        /// </summary>
        public void UpdateWorkflow(WorkflowRunTime wfr, string state)
        {
            // Si on ne peut pas modifier l'UI
            if (frmMain.UctListWorkflows.InvokeRequired)
            {
                object[] paramArray = { wfr, state };
                // On applique un délégate à la méthode de modification de l'UI
                frmMain.UctListWorkflows.Invoke(new ChangePropertyValue<WorkflowRunTime, string>(UpdateWorkflow), paramArray);
                return;
            }
            try
            {
                frmMain.UctListWorkflows.Cursor = Cursors.WaitCursor; // on affiche la souris en mode sablier
                if (state == "OFF")
                    StartedWorkflowRuntimes.Remove(wfr);
                if (wfr != null)
                    wfr.ExecutionState = state;
                //on cherche notre label dans les controls
                int controlIndex = frmMain.UctListWorkflows.GbxListWorkflows.Controls.IndexOfKey("lbl_" + wfr.Workflow.Name);
                if (controlIndex >= 0) // on l'a trouvé
                {                    
                    // on affecte l'image état
                    PictureBox pic = (PictureBox)frmMain.UctListWorkflows.GbxListWorkflows.Controls[controlIndex + 1];
                    // on affecte les droits du bouton start/stop
                    Button start = (Button)frmMain.UctListWorkflows.GbxListWorkflows.Controls[controlIndex + 2];
                    Button stop = (Button)frmMain.UctListWorkflows.GbxListWorkflows.Controls[controlIndex + 3];
                    {
                        // "OFF" shows the stop image and enables both buttons; any other state
                        // shows the start image and disables both.
                        if (state == "OFF")
                        {
                            pic.Image = System.Drawing.Image.FromFile(OBSConst.labelStopProcessBackgroundImage);
                            // active les boutons
                            start.Enabled = true;
                            stop.Enabled = true;
                        }
                        else
                        {
                            pic.Image = System.Drawing.Image.FromFile(OBSConst.labelStartProcessBackgroundImage);
                            // rend inactif les boutons
                            start.Enabled = false;
                            stop.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

            // Runs after the try block so the cursor is restored even when updating the row
            // failed.
            frmMain.UctListWorkflows.Cursor = Cursors.Default;
        }
        #endregion
  
        /// <summary>
        /// Removing the handler before adding it keeps each runtime at one subscription, however
        /// often this runs.
        /// </summary>
        public void SetEventsChangeState()
        {
            try
            {
                for (int i = 0; i < WorkflowRunTimes.Count; i++)
                {
                    WorkflowRunTimes[i].OnStateChanged -= WorkflowManager_OnStateChanged;
                    WorkflowRunTimes[i].OnStateChanged += WorkflowManager_OnStateChanged;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Only the exact string "ON" counts as started; a null runtime is logged and gives false.
        /// </summary>
        public bool IsStartedWf(WorkflowRunTime wfr)
        {
            try
            {
                return wfr.ExecutionState == "ON";
                
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Is Started Workflow", GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// Rebuilds WorkflowInformations from ChoosenPlugins: the input plugin's specific
        /// information under its own keys plus PLUGIN_INPUT_NAME, then each output plugin sending
        /// to GED with keys suffixed by a 1-based counter. Example: two such outputs each returning
        /// "Url" give "Url1" and "Url2" plus PLUGIN_OUTPUT_NAME + "1" and + "2". With no chosen
        /// plugins, indexing entry 0 throws and the dictionary stays empty.
        /// </summary>
        public void RegisterWorkflowInformations()
        {
            try
            {
                List<Plugin> outputPlugins = new List<Plugin>();
                Workflow.WorkflowInformations = new XmlSerializableDictionary<string, string>();
                XmlSerializableDictionary<string, string> result = null;
                
                result = ChoosenPlugins[0].GetSpecificInformation();
                if (result!=null)
                {
                    foreach(string itemOfResult in result.Keys)
                    {
                        Workflow.WorkflowInformations.Add(itemOfResult, result[itemOfResult]);
                    }
                }
                
                Workflow.WorkflowInformations.Add(OBSConst.PLUGIN_INPUT_NAME, ChoosenPlugins[0].FriendlyName);
                outputPlugins = ChoosenPlugins.FindAll(p => p is PluginOutput && ((PluginOutput)p).IsToGED);
                int iLoopOuput = 1;
                foreach (PluginOutput itemOfOutputPlugin in outputPlugins)
                {
                    result = itemOfOutputPlugin.GetSpecificInformation();
                    if (result != null)
                    {
                        foreach (string itemOfResult in result.Keys)
                        {
                            Workflow.WorkflowInformations.Add(itemOfResult + iLoopOuput, result[itemOfResult]);
                        }
                    }

                    Workflow.WorkflowInformations.Add(OBSConst.PLUGIN_OUTPUT_NAME + iLoopOuput, itemOfOutputPlugin.FriendlyName);
                    // The counter advances for every output plugin sending to GED, even one that
                    // returned no information.
                    iLoopOuput++;
                }      
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Uses the same key scheme as RegisterWorkflowInformations but works from catalogue
        /// plugins matched by name, so it works for workflows that are not being edited. Unlike
        /// that method, the input name and each output name are added only when the plugin returned
        /// information, and the outputs follow catalogue order, not workflow order.
        /// </summary>
        public void VerifyWorkflowInformations(ref Workflow wf)
        {
            try
            {
                if(wf!=null && wf.WorkflowConfiguration != null && wf.WorkflowConfiguration.WorkflowPlugins != null && wf.WorkflowConfiguration.WorkflowPlugins.Count >0)
                {
                    Plugin pluginsInput = null;
                    XmlSerializableDictionary<string, string> result = null;
                    List<Plugin> outputPlugins = new List<Plugin>();
                    // A ref parameter cannot be used inside a lambda, so the lookups below go
                    // through this local copy.
                    Workflow wfTemp = wf;
                    wf.WorkflowInformations = new XmlSerializableDictionary<string, string>();
                    
                    if (Plugins != null && Plugins.Count > 0)
                    {
                        pluginsInput = Plugins.Find(pl => pl.Name == wfTemp.WorkflowConfiguration.WorkflowPlugins[0].Name);
                        if (pluginsInput != null)
                        {
                            // The shared catalogue instance keeps this workflow's configuration
                            // after the call.
                            pluginsInput.Config = wfTemp.WorkflowConfiguration.WorkflowPlugins[0].Config;
                        }
                        outputPlugins = Plugins.FindAll(p => p is PluginOutput && ((PluginOutput)p).IsToGED && wfTemp.WorkflowConfiguration.WorkflowPlugins.Find(wpl => wpl.Name == p.Name) != null);
                    }
                       
                    if (pluginsInput != null)
                    {
                        result = pluginsInput.GetSpecificInformation();
                    }
                    if (result != null)
                    {
                        foreach (string itemOfResult in result.Keys)
                        {
                            wf.WorkflowInformations.Add(itemOfResult, result[itemOfResult]);
                        } 
                        wf.WorkflowInformations.Add(OBSConst.PLUGIN_INPUT_NAME, pluginsInput.FriendlyName);
                    }
                    int iLoopOuput = 1;
                    foreach (PluginOutput pluginOutput in outputPlugins)
                    {
                        // Each output's stored Outputs are set before its information is read.
                        pluginOutput.Outputs = wf.WorkflowConfiguration.WorkflowPlugins.Find(wp => wp.Name == pluginOutput.Name).Outputs;
                        result = pluginOutput.GetSpecificInformation();
                        if (result != null)
                        {
                            foreach (string itemOfResult in result.Keys)
                            {
                                wf.WorkflowInformations.Add(itemOfResult + iLoopOuput, result[itemOfResult]);
                            }
                            wf.WorkflowInformations.Add(OBSConst.PLUGIN_OUTPUT_NAME + iLoopOuput, pluginOutput.FriendlyName);
                        }

                        iLoopOuput++;
                    }
                }   
            }
            catch (Exception ex)
            {
                // The workflow name is read only when wf is non-null, so logging cannot throw on a
                // null workflow.
                LogFileManager.Error("VerifyWorkflowInformations. Nom du Workflow : "+ (wf==null ? "null": wf.Name), GetType(), ex);
            }
        }
        /// <summary>
        /// Démarrer un workflow se trouvant sur un poste distant via le remoting.
        /// </summary>
        internal bool startDistantWorkflow(WorkflowRunTime wfr)
        {
            // Returns false outside service mode or without a proxy; any exception, including
            // refused connections, is logged and gives false.
            try
            {
                if (Program.BServiceMode == true)
                {
                    InitRemoteCall();
                    if (this.remoteOperation != null)
                        return this.remoteOperation.StartWorkflow(wfr.Workflow.Name);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// Only marks an AUTO workflow "ON" in service mode when bVirtualStart is true, with
        /// nothing launched locally; every other case returns false.
        /// </summary>
        public bool start(WorkflowRunTime wfr, bool bVirtualStart)
        {
            try
            {
                if (bVirtualStart && Program.BServiceMode == true)
                {
                    if (WorkflowAPI.GetWorkflowType(wfr.Workflow) == "AUTO")
                    {
                        wfr.ExecutionState = "ON";
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Virtual start", GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// Sends a single stop-all request to the service; the outcome is only logged and not
        /// reflected in any runtime's ExecutionState.
        /// </summary>
        internal void StopAllServiceWorkflows()
        {
            try
            {
                if (Program.BServiceMode == true)
                {
                    this.InitRemoteCall();
                    if (this.remoteOperation != null)
                    {
                        if (this.remoteOperation.StopAllWorkflow())
                            LogFileManager.Info("All Worflow Stopped after User Confirmation", GetType());
                        else
                            LogFileManager.Info("Stopping All Worflow after User Confirmation : Failed", GetType());
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("StopAllServiceWorkflows", GetType(), ex);
            }
        }

        /// <summary>
        /// Builds a new list in workflow order, reusing an existing runtime with the same name and
        /// pointing it at the new Workflow object, and creating a runtime otherwise. Example:
        /// existing [A, B] with workflows [B, C] gives [B reused, C new], and A is dropped. An
        /// exception returns the runtimes built so far.
        /// </summary>
        public List<WorkflowRunTime> getWorkflowRuntimes(List<Workflow> workflows, List<WorkflowRunTime> workflowRuntimes)
        {
            List<WorkflowRunTime> wfrs = new List<WorkflowRunTime>();
            try
            {
                for (int i = 0; i < workflows.Count; i++)
                {
                    WorkflowRunTime wfrTemp = null;
                    if (workflowRuntimes != null)
                    {
                        wfrTemp = workflowRuntimes.Find(wrr => wrr.Workflow.Name == workflows[i].Name);
                    }
                    if (wfrTemp == null)
                    {
                        wfrTemp = new WorkflowRunTime();
                    }
                    wfrTemp.Workflow = workflows[i];
                    wfrs.Add(wfrTemp);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), ex);
            }

            return wfrs;
        }
    }
}
