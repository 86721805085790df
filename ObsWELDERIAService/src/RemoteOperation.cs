/*
 * Answers remote calls arriving over the TCP remoting channel opened by MasterWorker.Listen,
 * forwards each one to MasterWorker's static methods, and turns the outcome into true or false. It
 * keeps no state of its own, so the single remoting instance can be released and recreated when
 * its lease ends. A start request is refused when an already started local-folder or FTP-input
 * workflow uses the same input format and path.
 */
using System;
using OBSCommunicationInterfaces;
using System.Runtime.Remoting.Lifetime;
using OPI;

namespace ObsWELDERIAService
{
     public class RemoteOperation : MarshalByRefObject, IObsRemoteOperations
    {
         /// <summary>
         /// Lease values can only be changed while the lease is still Initial. The object lives at
         /// least one minute, and each call extends the remaining time to at least two seconds.
         /// Once the lease expires the instance is released and the next call gets a new one.
         /// </summary>
         public override object InitializeLifetimeService()
         {
             ILease lease = (ILease)base.InitializeLifetimeService();
             if (lease.CurrentState == LeaseState.Initial)
             {
                 lease.InitialLeaseTime = TimeSpan.FromMinutes(1);
                 lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
                 lease.RenewOnCallTime = TimeSpan.FromSeconds(2);
                }
                return lease;
         }
        public bool StartWorkflow(string wfname)
        {
            try
            
            {
               
                // Find returns null for an unknown name. With no started workflows the check still
                // passes, and MasterWorker.StartWorkflow logs the name as not found.
                if (CheckConventionStarting(MasterWorker.WfManager.WorkflowRunTimes.Find(wr => wr.Workflow.Name == (wfname))))
                {
                    // An empty name still returns true without starting anything.
                    if (!string.IsNullOrEmpty(wfname))
                        MasterWorker.StartWorkflow(wfname);
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {                
                LogFileManager.Error("Error Starting workflow" + wfname, this.GetType(), e);
                return false;
            }
        }
        public bool StopWorkflow(string wfname)
        {
            try
            {
                if (!string.IsNullOrEmpty(wfname))
                    MasterWorker.StopWorkflow(wfname);
                return true;
            }
            catch (Exception e)
            {                
                LogFileManager.Error("Error Stopping workflow" + wfname, this.GetType(), e);
                return false;
            }
        }
        /// <summary>
        /// Returns false when another started workflow has the same first-plugin "format" and
        /// "path" as wr and its own first plugin is OBSPluginInputLocalFolder or
        /// OBSPluginInputFTPServer. Example: A is started with format pdf and path in, and B is
        /// requested with the same pair, so B is refused. An entry with wr's own name is skipped,
        /// so a workflow never blocks itself. Any exception also yields false.
        /// </summary>
        public bool CheckConventionStarting(WorkflowRunTime wr)
        {
            try
            {
                if (MasterWorker.WfManager.StartedWorkflowRuntimes == null)
                {
                    return true;
                }

                foreach (WorkflowRunTime workflowRunTime in MasterWorker.WfManager.StartedWorkflowRuntimes)
                {
                  

                    if ((String.Compare(workflowRunTime.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["format"], wr.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["format"]) == 0) &&
                        (String.Compare(workflowRunTime.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["path"], wr.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["path"]) == 0) &&
                        (String.Compare(workflowRunTime.Workflow.Name , wr.Workflow.Name) != 0)) {


                        if (workflowRunTime.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Name == "OBSPluginInputLocalFolder" ||
                            workflowRunTime.Workflow.WorkflowConfiguration.WorkflowPlugins[0].Name == "OBSPluginInputFTPServer")
                        {
                            return false;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("checkConventionStarting", this.GetType(), e);
                return false;
            }

            return true;
           
        }

        public bool UpdateWorkflow(string wfname)
        {

            try
            {
                if (!string.IsNullOrEmpty(wfname))
                    MasterWorker.UpdateWorkflow(wfname);
                else
                    return false;
                // True only means the name was non-empty. MasterWorker.UpdateWorkflow deals with
                // an unmatched name and logs errors itself.
                return true;
            }
            catch (Exception e)
            {                
                LogFileManager.Error("Error Updating workflow" + wfname,this.GetType(), e);
                return false;
            }
        }
        public bool GetWorkflowStatus(string wfname, out string status)
        {
            try
            {
                // status is empty for an unknown workflow, while the call still returns true.
                if (!string.IsNullOrEmpty(wfname))
                    status = MasterWorker.GetWorkflowStatus(wfname);
                else {
                    status = string.Empty;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {                
                LogFileManager.Error("Error Getting workflow status" + wfname, this.GetType(), e);
                status = string.Empty;
                return false;
            }
        }
        public bool StartAllWorkflow()
        {
            return false;
        }
        public bool StopAllWorkflow()
        {
            try
            {
               // Failures of single workflows are logged inside stoptAll. Only an exception
               // escaping it returns false.
               MasterWorker.stoptAll();
                return true;
            }
            catch (Exception )
            {                
                return false;
            }
        }
         
    }
}
