/*
 * Sets the localized texts of the model name view's label and of its save and cancel buttons after
 * InitializeComponent has created them.
 */
using System.Windows.Controls;
using OPI;

namespace AlveDex
{
    /// <summary>The model name view of frmModelName (DataContext: ModelNameViewModel).</summary>
    public partial class uctModelName : UserControl
    {
        public uctModelName()
        {
            InitializeComponent();
            lblName.Text = I18n._("AlveDex.uctModelName.Name");
            btnSave.Content = I18n._("btnSave.Text");
            btnAbort.Content = I18n._("btnCancel.Text");
        }
    }
}
