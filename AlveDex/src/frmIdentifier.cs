using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// Adds (identifier null) or edits an identifier of the model being configured, through the
    /// WPF view uctIdentifier over an IdentifierViewModel. Shown beside frmModel, whose preview
    /// draws the zones.
    /// </summary>
    public class frmIdentifier : Form
    {
        public IdentifierViewModel ViewModel { get; private set; }

        public frmIdentifier(IdentifierModel identifier, ModelConfigurationViewModel modelConfigurationViewModel)
        {
            ClientSize = new Size(420, 330);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            TopMost = true;
            Name = "frmIdentifier";
            Text = I18n._("AlveDex.frmIdentifier.Text");
            ViewModel = new IdentifierViewModel(this, identifier, modelConfigurationViewModel);
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new uctIdentifier { DataContext = ViewModel } });
        }
    }
}
