/*
 * Keeps the workflows loaded through WorkflowAPI in memory, pairs each one with a WorkflowRunTime
 * matched by workflow Name, and keeps their started state and their .wf files in step with runtime
 * state changes. The constructor loads the workflows, builds the runtimes through
 * getWorkflowRuntimes and subscribes to each runtime's OnStateChanged, and UpdateWorkflows later
 * merges the single Workflow property into both lists and subscribes again. Start cycles through
 * StartedWorkflowRuntimes, while Stop and UpdateWorkflow set flags and rewrite the workflow file.
 * UpdatePlugins refreshes Plugins, which VerifyWorkflowInformations needs to rebuild each
 * workflow's WorkflowInformations. Each method logs exceptions through LogFileManager instead of
 * rethrowing them.
 */
using DRADEZA;
using TalraZo;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;


using System.Threading;
using System.Net.Sockets;
using OPI;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Principal;
using System.Linq;

/// <summary>
/// Manage workflows retrieve from OBS API.
/// </summary>
namespace ObsWELDERIAService
{
    /// <summary>
    /// represents class WorkflowManager that manage workflow
    /// </summary>
    public class WorkflowManager
    {
        /// <summary>
        /// Start polls this thread and keeps cycling only while its ThreadState is exactly Running;
        /// if it is null, Start throws at once and the outer catch logs it.
        /// </summary>
        public Thread StartWorkflowsThread;

        /// <summary>
        /// Manages list of workflows
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// workflow's list
        /// </summary>
        public List<Workflow> Workflows { get; set; }
        /// <summary>
        /// a workflow
        /// </summary>
        public Workflow Workflow { get; set; }
        /// <summary>
        /// contains plugins
        /// </summary>
        public List<Plugin> Plugins { get; set; }
        /// <summary>
        /// contains input plugins
        /// </summary>
        public List<PluginInput> PluginInputs { get; set; }
        /// <summary>
        /// contains process plugins
        /// </summary>
        public List<PluginProcessing> PluginProcessings { get; set; }
        /// <summary>
        /// contains output plugins
        /// </summary>
        public List<PluginOutput> PluginOutputs { get; set; }

        /// <summary>
        /// contains plugins choosen
        /// </summary>
        public List<Plugin> ChoosenPlugins { get; set; }

        /// <summary>
        /// Holds one runtime per workflow, matched by Name, built by getWorkflowRuntimes and
        /// extended by UpdateWorkflows.
        /// </summary>
        public List<WorkflowRunTime> WorkflowRunTimes { get; set; }
        /// <summary>
        /// Start reads this list by index on every pass, so it must be set before Start is called.
        /// </summary>
        public List<WorkflowRunTime> StartedWorkflowRuntimes { get; set; }

        public List<Thread> RuntimeThreads { get; set; }

        delegate void ChangePropertyValue<T1, T2>(T1 param1, T2 param2);

        /// <summary>
        /// Creates a new object of type WorkflowManager
        /// Loads workflows
        /// </summary>
        public WorkflowManager()
        {
            try
            {
                // Blocks the creating thread for 20 seconds before anything is built; if a later
                // step throws, the lists after it stay null and later calls fail and get logged.
                Thread.Sleep(20000);
                Plugins = new List<Plugin>();
                ChoosenPlugins = new List<Plugin>();
                Workflow = new Workflow();
                Workflows = new List<Workflow>();

                DRADEZA.WorkflowAPI.OBS_ISOBSXPRESS = LicenceManager.OBS_isOBSXpress;

                // LoadWorkflows
                Workflows = DRADEZA.WorkflowAPI.LoadWorkflows();

                WorkflowRunTimes = new List<WorkflowRunTime>();
                // Passing an empty list means no runtime can be reused, so every loaded workflow
                // gets a new WorkflowRunTime.
                WorkflowRunTimes = getWorkflowRuntimes(Workflows, WorkflowRunTimes);

                SetEventsChangeState();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public void UpdateWorkflowInformations()
        {
            Workflow wfTemp;
            try
            {
                // VerifyWorkflowInformations changes the workflow object in place, so the
                // runtime's Workflow sees the rebuilt WorkflowInformations through the shared
                // reference.
                foreach (WorkflowRunTime wsr in WorkflowRunTimes)
                {
                    wfTemp = wsr.Workflow;
                    VerifyWorkflowInformations(ref wfTemp);
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Update the list of the workflows
        /// </summary>
        public void UpdateWorkflows()
        {
            try
            {

                // A workflow found by Name is replaced in both lists; this needs a runtime with
                // the same name, otherwise FindIndex returns -1, the indexer throws, and
                // SetEventsChangeState is skipped.
                if (Workflows.Find(wf => wf.Name == Workflow.Name) != null)
                {

                    Workflows[Workflows.FindIndex(wf => wf.Name == Workflow.Name)] = Workflow;
                    WorkflowRunTimes[WorkflowRunTimes.FindIndex(wr => wr.Workflow.Name == Workflow.Name)].Workflow = Workflow;
                }
                else
                {

                    Workflows.Add(Workflow);
                    // The Workflow property object itself is stored, so both lists share it until
                    // the property is assigned a new object.
                    WorkflowRunTimes.Add(new WorkflowRunTime { Workflow = Workflow });
                }

                // Called again so that a runtime added above also gets the state-change handler.
                SetEventsChangeState();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void WorkflowManager_OnStateChanged(object sender, WorkflowChangeStateEventArgs e)
        {
            try
            {
                LogFileManager.Info("WorkflowManager_OnStateChanged", GetType());
                // Path from a runtime's OnStateChanged event to the stored state and the rewritten
                // workflow file.
                UpdateWorkflow(e.WorkflowName, e.WorkflowState);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Starts a workflow
        /// </summary>
        /// <param name="workflowName">name of the workflow</param>
        public void Start(string workflowName)
        {
            try
            {
                LogFileManager.Info("Start workflow " + workflowName, GetType());
                // Index into StartedWorkflowRuntimes; workflowName is used only in log messages.
                int i = 0;

                // Round robin: with three started runtimes, i runs 0,1,2,0,... and start() is
                // called every 2 seconds; with an empty list nothing is started, i stays 0 and the
                // loop only sleeps.
                while (StartWorkflowsThread.ThreadState == ThreadState.Running)
                {
                    if (i < StartedWorkflowRuntimes.Count)
                    {
                        try
                        {
                            // A failing start is logged and the cycle goes on to the next runtime
                            // instead of ending the loop.
                            StartedWorkflowRuntimes[i].start();
                        }
                        catch (Exception startEx)
                        {
                            LogFileManager.Error("starting workflow " + workflowName, GetType(), startEx);
                        }
                    }

                    System.Threading.Thread.Sleep(2000);
                    if (i < StartedWorkflowRuntimes.Count - 1)
                    {
                        i += 1;
                    }
                    else
                    {
                        i = 0;
                    }
                }

            }
            catch (Exception ex)
            {

                LogFileManager.Error("starting workflow " + workflowName, GetType(), ex);

                // Winsock error 10061 means the connection was refused, which is logged as the
                // background service not being started.
                if (ex is SocketException && (ex as SocketException).ErrorCode == 10061)
                {
                    LogFileManager.Info("starting workflow Failed, Service Bg not started", GetType());
                }

            }

        }



        /// <summary>
        /// Stops a workflow
        /// </summary>
        /// <param name="workflowName">name of the workflow</param>
        public void Stop(string workflowName)
        {
            try
            {
                LogFileManager.Info("Stop :" + workflowName, typeof(MasterWorker));
                // An unknown name gives index -1, so the indexer throws, the error is logged, and
                // nothing is flagged or written.
                WorkflowRunTime workflowRuntime = WorkflowRunTimes[WorkflowRunTimes.FindIndex(wr => wr.Workflow.Name == workflowName)];
                LogFileManager.Info("MustStop = True", typeof(MasterWorker));
                // Sets the stop flag and clears IsStarted, then saves the workflow to
                // WORKFLOWS_FOLDER + Name + ".wf" so the stored file shows it stopped.
                workflowRuntime.MustStop = true;
                workflowRuntime.Workflow.IsStarted = false;
                DRADEZA.WorkflowAPI.createXMLFromWorkflow(workflowRuntime.Workflow, DRADEZA.OBSConst.WORKFLOWS_FOLDER + workflowRuntime.Workflow.Name + ".wf");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Update the list of plugins
        /// </summary>
        public bool UpdatePlugins()
        {
            try
            {
                // Replaces the whole list, so plugins set up earlier are dropped.
                Plugins = TalraZo.LicenceManager.getActivatedAndAdministratedPlugins();

                for (int i = 0; i < Plugins.Count; i++)
                {
                    Plugin Plugin = Plugins[i];
                    if (!PluginAPI.GetPluginAttributes(null, ref Plugin))
                    {
                        // Decrementing i after RemoveAt keeps the element that moved into this
                        // slot: removing index 2 of 5 moves the old index 3 to 2, and i-- then i++
                        // checks index 2 again.
                        Plugins.RemoveAt(i);
                        i--;
                    }
                }
                // Runs only if filtering succeeded, and true is returned even if sorting fails,
                // because SortPlugins logs its own errors.
                SortPlugins();
                return true;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return false;
            }

        }

        void SortPlugins()
        {
            try
            {
                List<string> pluginNames = PluginAPI.LoadPlugins();

                // The join orders plugins by their order in pluginNames and drops any plugin whose
                // Name is not listed; a name listed twice yields that plugin twice.
                Plugins = (from plName in pluginNames
                           join pl in Plugins on plName equals pl.Name
                           select pl).ToList<Plugin>();

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Update state of workflow 
        /// </summary>
        /// <param name="workflowName">name of the workflow</param>
        /// <param name="state">state </param>
        public void UpdateWorkflow(string workflowName, string state)
        {
            try
            {
                LogFileManager.Info("UpdateWorkflow: state=" + state, GetType());
                LogFileManager.Info("UpdateWorkflow: workflowName=" + workflowName, GetType());
                // An unknown workflow name is ignored without logging.
                WorkflowRunTime workflowRunTime = WorkflowRunTimes.Find(wr => wr.Workflow.Name == workflowName);

                if (workflowRunTime != null)
                {
                    workflowRunTime.ExecutionState = state;
                    // The comparison ignores case, so "on" or "On" starts the workflow and any
                    // other text stops it; a null state sets ExecutionState, then throws here and
                    // is logged without the file being written.
                    workflowRunTime.Workflow.IsStarted = (state.ToLower() == "ON".ToLower());
                    DRADEZA.WorkflowAPI.createXMLFromWorkflow(workflowRunTime.Workflow, DRADEZA.OBSConst.WORKFLOWS_FOLDER + workflowRunTime.Workflow.Name + ".wf");
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public void SetEventsChangeState()
        {
            try
            {
                LogFileManager.Error("SetEventsChangeState", GetType());
                for (int i = 0; i < WorkflowRunTimes.Count; i++)
                {
                    // Removing before adding leaves exactly one subscription per runtime, however
                    // often the constructor or UpdateWorkflows calls this.
                    WorkflowRunTimes[i].OnStateChanged -= new WorkflowRunTime.ChangeStateEventHandler(WorkflowManager_OnStateChanged);
                    WorkflowRunTimes[i].OnStateChanged += new WorkflowRunTime.ChangeStateEventHandler(WorkflowManager_OnStateChanged);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Clean the Input and outputs of the information
        /// </summary>
        /// <param name="wf">Workflow</param>
        public void VerifyWorkflowInformations(ref Workflow wf)
        {
            try
            {

                Plugin plugin = null;
                List<Plugin> pluginsO = new List<Plugin>();
                Workflow wfTemp = wf;
                // The dictionary is cleared first, so every call rebuilds it from scratch; an
                // exception part way through leaves it partly filled.
                wf.WorkflowInformations = new XmlSerializableDictionary<string, string>();
                XmlSerializableDictionary<string, string> infoPl = new XmlSerializableDictionary<string, string>();

                // The first entry of WorkflowPlugins is treated as the input plugin; its Config is
                // copied onto the shared object in Plugins, so that object carries the config of
                // whichever workflow was checked last.
                if (Plugins != null && Plugins.Count != 0 && wfTemp != null && wfTemp.WorkflowConfiguration.WorkflowPlugins.Count != 0)
                {
                    //Get input The currentPLI just have the name, Correction for the bug OBSInputOutputTemplate=""
                    plugin = (Plugin)Plugins.Find(pl => pl.Name == wfTemp.WorkflowConfiguration.WorkflowPlugins[0].Name);
                    if (plugin != null)
                    {
                        plugin.Config = wfTemp.WorkflowConfiguration.WorkflowPlugins[0].Config;
                    }


                    // Ajout filtre sur destination ged (IsToGED)
                    pluginsO = Plugins.FindAll(p => p is PluginOutput && (p as PluginOutput).IsToGED && wfTemp.WorkflowConfiguration.WorkflowPlugins.Find(wpl => wpl.Name == p.Name) != null);


                }
                //Add Input information
                if (plugin != null)
                {
                    // infoPl stays an empty dictionary when no input plugin was found, so the loop
                    // below adds nothing.
                    infoPl = plugin.GetSpecificInformation();
                }
                int cpt;

                if (infoPl != null && wf.WorkflowInformations != null)
                {
                    foreach (string pluginKey in infoPl.Keys)
                    {
                        if (pluginKey != null)
                        {
                            // Add throws on a key that is already present, which ends the rebuild
                            // through the outer catch.
                            wf.WorkflowInformations.Add(pluginKey, infoPl[pluginKey]);
                        }
                    }
                }
                if (plugin != null)
                {
                    // Add input name
                    wf.WorkflowInformations.Add(OBSConst.PLUGIN_INPUT_NAME, plugin.FriendlyName);
                }


                // Output keys are numbered from 1: two outputs that each report a key "Folder"
                // give "Folder1" and "Folder2", plus PLUGIN_OUTPUT_NAME followed by "1" and "2";
                // numbering follows the order in Plugins, not the order of the workflow's plugins.
                cpt = 1;
                //Add output information
                if (pluginsO != null)
                {
                    foreach (PluginOutput pluginOutput in pluginsO)
                    {
                        // get output configuration from workflow configuration
                        pluginOutput.Outputs = wf.WorkflowConfiguration.WorkflowPlugins.Find(wp => wp.Name == pluginOutput.Name).Outputs;
                        infoPl = pluginOutput.GetSpecificInformation();
                        foreach (string pluginKey in infoPl.Keys)
                        {
                            wf.WorkflowInformations.Add(pluginKey + cpt, infoPl[pluginKey]);
                        }
                        //Add output name
                        wf.WorkflowInformations.Add(OBSConst.PLUGIN_OUTPUT_NAME + cpt, pluginOutput.FriendlyName);
                        cpt++;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Runtimes are reused by matching workflow Name and new ones are created otherwise;
        /// runtimes with no matching workflow are dropped; on an exception the entries built so far
        /// are returned.
        /// </summary>
        public List<WorkflowRunTime> getWorkflowRuntimes(List<Workflow> workflows, List<WorkflowRunTime> workflowRuntimes)
        {
            List<WorkflowRunTime> res = new List<WorkflowRunTime>();
            try
            {

                for (int i = 0; i < workflows.Count; i++)
                {
                    WorkflowRunTime workflowRuntime = null;
                    if (workflowRuntimes != null)
                    {
                        workflowRuntime = workflowRuntimes.Find(wrr => wrr.Workflow.Name == workflows[i].Name);
                    }
                    if (workflowRuntime == null)
                    {
                        workflowRuntime = new WorkflowRunTime();
                    }
                    // Assigned even to a reused runtime so it points to the current workflow
                    // object rather than an older copy.
                    workflowRuntime.Workflow = workflows[i];

                    res.Add(workflowRuntime);

                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(WorkflowAPI), ex);
            }
            return res;
        }
    }
}
