using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace SolleLor
{
    /// <summary>
    /// The queue monitor page: the documents kept in the message queue (OBSMonitorActions fills
    /// the grid), with delete and resend of the checked rows. F5 in the main window refreshes it.
    /// </summary>
    public class uctMSQMonitor : UserControl
    {
        private DataGridView gridMessages;
        private Button btnDelete;
        private Button btnResend;
        private OBSMonitorActions monitorActions;

        public uctMSQMonitor()
        {
            InitializeComponent();
            monitorActions = new OBSMonitorActions(ref gridMessages);
        }

        private void InitializeComponent()
        {
            gridMessages = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            gridMessages.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colSelect", Width = 30 });
            gridMessages.Columns.Add("colWorkflow", I18n._("uctMSQMonitor.colWorkflow"));
            gridMessages.Columns.Add("colFile", I18n._("uctMSQMonitor.colFile"));
            gridMessages.Columns.Add("colFirstSend", I18n._("uctMSQMonitor.colFirstSend"));
            gridMessages.Columns.Add("colLastSend", I18n._("uctMSQMonitor.colLastSend"));
            gridMessages.Columns.Add("colError", I18n._("uctMSQMonitor.colError"));
            for (int i = 1; i < gridMessages.Columns.Count; i++) gridMessages.Columns[i].ReadOnly = true;

            btnDelete = new Button { Text = I18n._("uctMSQMonitor.btnDelete"), Size = new Size(130, 30), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            btnResend = new Button { Text = I18n._("uctMSQMonitor.btnResend"), Size = new Size(130, 30), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            // Images of the buttons' size, drawn as they are: Mono draws no button whose background is stretched.
            btnDelete.BackgroundImage = Image.FromFile(OBSConst.btnDelete130BackgroundImage);
            btnResend.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnDelete.Click += (s, e) => monitorActions.ExecuteDeleteAction();
            btnResend.Click += (s, e) => monitorActions.ExecuteSendAction();

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnResend);
            buttons.Controls.Add(btnDelete);
            Controls.Add(gridMessages);
            Controls.Add(buttons);
        }

        /// <summary>Reads the queue again when its count changed and no row is checked.</summary>
        public void RefrechMonitor()
        {
            monitorActions.Refresh();
        }
    }
}
