using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// Adds (index null) or edits an index of the model being configured, through the WPF view
    /// uctIndex over an IndexViewModel; the view model sets the window's height to the parts the
    /// index type shows.
    /// </summary>
    public class frmIndex : Form
    {
        public IndexViewModel ViewModel { get; private set; }

        public frmIndex(IndexModel index, ModelConfigurationViewModel modelConfigurationViewModel)
        {
            ClientSize = new Size(520, 435);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            TopMost = true;
            Name = "frmIndex";
            Text = I18n._("AlveDex.frmIndex.Text");
            uctIndex view = new uctIndex();
            ViewModel = new IndexViewModel(this, index, modelConfigurationViewModel, view.gridLoading);
            view.DataContext = ViewModel;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
            view.Announce();
        }
    }
}
