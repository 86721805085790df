/*
 * Sets the localized captions of the identifier view's radio buttons, check box, labels and
 * buttons once the XAML tree exists, and holds no other logic.
 */
using System.Windows.Controls;
using OPI;

namespace AlveDex
{
    /// <summary>The identifier view of frmIdentifier (DataContext: IdentifierViewModel).</summary>
    public partial class uctIdentifier : UserControl
    {
        public uctIdentifier()
        {
            // InitializeComponent must run first because it creates the named controls that the
            // lines below write to.
            InitializeComponent();
            rdbPage.Content = I18n._("AlveDex.uctIdentifier.SearchPage");
            rdbZone.Content = I18n._("AlveDex.uctIdentifier.SearchZone");
            chkExpertMode.Content = I18n._("AlveDex.uctIdentifier.ExpertMode");
            lblKeyWord.Text = I18n._("AlveDex.uctIdentifier.KeyWord");
            lblRegex.Text = I18n._("AlveDex.uctIdentifier.Regex");
            btnView.Content = I18n._("AlveDex.SimulateResult");
            btnSave.Content = I18n._("btnSave.Text");
            btnAbort.Content = I18n._("btnCancel.Text");
            lblLoading.Text = I18n._("AlveDex.Loader.msg");
        }
    }
}
