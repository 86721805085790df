using System;

namespace DRADEZA
{
	/// <summary>
	/// Classe pour l'envoi d'évènement lors d'un changement d'état du workflow
	/// </summary>
	public class WorkflowChangeStateEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are set only by the constructor, so a handler sees the workflow name and
		/// state as they were when the event was raised.
		/// </summary>
		private string _workflowName;
		private string _workflowState;

		public string WorkflowName
		{
			get { return _workflowName; }
		
		}
		public string WorkflowState
		{
			get { return _workflowState; }			
		}
        public WorkflowChangeStateEventArgs(string workflowName, string state)
		{
			this._workflowName = workflowName;
			this._workflowState = state;
		}

	}
}
