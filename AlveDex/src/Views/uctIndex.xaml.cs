/*
 * Localizes every caption of the index view and publishes the view through the default MVVM Light
 * messenger. The constructor only sets texts. Announce sends the control itself as a message of
 * type uctIndex, so it must be called after the recipients have registered for that type.
 * Messenger.Default.Send only reaches objects registered when it runs, and one registering later
 * never receives the view.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// The index view of frmIndex. frmIndex gives it its IndexViewModel (with gridLoading, the
    /// loader shown while a search runs) and then calls Announce, which hands the view to the
    /// ResultsViewModel of its results tab.
    /// </summary>
    public partial class uctIndex : UserControl
    {
        public uctIndex()
        {
            // InitializeComponent creates the named controls that every caption line below writes
            // to, so it must come first.
            InitializeComponent();
            lblType.Text = I18n._("AlveDex.uctIndex.Type");
            lblName.Text = I18n._("AlveDex.uctIndex.Name");
            chkMandatory.Content = I18n._("AlveDex.uctIndex.Mandatory");
            lblValue.Text = I18n._("AlveDex.uctIndex.Value");
            tabConfig.Header = I18n._("AlveDex.uctIndex.Configuration");
            // Uses the same key as btnView further down, so the results tab and the view button
            // always show the same text.
            tabResults.Header = I18n._("AlveDex.SimulateResult");
            tabOptions.Header = I18n._("tabOptions.Text");
            rdbByValue.Content = I18n._("AlveDex.SearchZoneValue");
            rdbByKeyWord.Content = I18n._("AlveDex.SearchZoneKeyWord");
            rdbLeft.Content = I18n._("AlveDex.uctIndex.Left");
            rdbRight.Content = I18n._("AlveDex.uctIndex.Right");
            rdbTop.Content = I18n._("AlveDex.uctIndex.Top");
            rdbBottom.Content = I18n._("AlveDex.uctIndex.Bottom");
            rdbByLine.Content = I18n._("AlveDex.uctIndex.ByLine");
            rdbByBlock.Content = I18n._("AlveDex.uctIndex.ByBlock");
            rdbByZone.Content = I18n._("AlveDex.uctIndex.ByZone");
            // The two mode radio buttons reuse uctIdentifier's keys, so both views word page and
            // zone search the same way.
            rdbModePage.Content = I18n._("AlveDex.uctIdentifier.SearchPage");
            rdbModeZone.Content = I18n._("AlveDex.uctIdentifier.SearchZone");
            chkSelectedPage.Content = I18n._("AlveDex.uctIndex.Page");
            chkExpertMode.Content = I18n._("AlveDex.uctIdentifier.ExpertMode");
            btnView.Content = I18n._("AlveDex.SimulateResult");
            chkDeleteSpaces.Content = I18n._("AlveDex.uctIndex.DeleteSpaces");
            chkConcatValues.Content = I18n._("AlveDex.uctIndex.ConcatValues");
            lblMinLength.Text = I18n._("AlveDex.uctIndex.MinLength");
            lblMaxLength.Text = I18n._("AlveDex.uctIndex.MaxLength");
            lblDateFormat.Text = I18n._("AlveDex.uctIndex.DateFormat");
            lblDecimalSeparator.Text = I18n._("AlveDex.uctIndex.DecimalSeparator");
            lblThousandsSeparator.Text = I18n._("AlveDex.uctIndex.ThousandsSeparator");
            btnSave.Content = I18n._("btnSave.Text");
            btnAbort.Content = I18n._("btnCancel.Text");
            lblLoading.Text = I18n._("AlveDex.Loader.msg");
        }

        /// <summary>Hands this view to the view models that wait for it (ResultsViewModel).</summary>
        public void Announce()
        {
            // Delivered synchronously to each recipient registered for uctIndex at this moment. A
            // recipient that registers afterwards gets nothing unless Announce is called again.
            Messenger.Default.Send(this);
        }
    }
}
