namespace OBSCommunicationInterfaces
{
    /// <summary>
    /// Operations the workflow service serves over .NET remoting (RemoteOperation in the service)
    /// and the desktop program calls in service mode (WorkflowManager).
    /// </summary>
    public interface IObsRemoteOperations
    {
        bool StartWorkflow(string wfname);

        bool StopWorkflow(string wfname);

        bool UpdateWorkflow(string wfname);

        bool GetWorkflowStatus(string wfname, out string status);

        bool StartAllWorkflow();

        bool StopAllWorkflow();
    }
}
