/*
 * Localizes the captions of the model configuration view and forwards the closing of the models
 * drop-down to the DataContext's DropDownClosedCommand. That command receives a null parameter.
 */
using System;
using System.Windows.Controls;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// The model list and the model being configured, hosted in frmModel beside the document
    /// preview. Its DataContext is the form's ModelConfigurationViewModel.
    /// </summary>
    public partial class uctModelConfiguration : UserControl
    {
        public uctModelConfiguration()
        {
            InitializeComponent();
            lblModel.Text = I18n._("AlveDex.uctModelConfiguration.Model");
            btnAddModel.Content = I18n._("AlveDex.uctModelConfiguration.AddModel");
            btnEditModel.Content = I18n._("AlveDex.uctModelConfiguration.RenameModel");
            btnRemoveModel.Content = I18n._("AlveDex.uctModelConfiguration.RemoveModel");
            btnSelectFile.Content = I18n._("AlveDex.uctModelConfiguration.SelectFile");
            lblIdentifiers.Text = I18n._("AlveDex.uctModelConfiguration.Identifiers");
            lblIndexes.Text = I18n._("AlveDex.uctModelConfiguration.Indexes");
            // The identifier and index lists get their add, edit and remove captions through
            // chained assignments, so each pair always shows the same text.
            btnAddIdentifier.Content = btnAddIndex.Content = I18n._("AlveDex.uctModelConfiguration.Add");
            btnEditIdentifier.Content = btnEditIndex.Content = I18n._("AlveDex.uctModelConfiguration.Edit");
            btnRemoveIdentifier.Content = btnRemoveIndex.Content = I18n._("AlveDex.uctModelConfiguration.Remove");
            btnSave.Content = I18n._("btnSave.Text");
            btnAbort.Content = I18n._("btnCancel.Text");
        }

        /// <summary>
        /// Runs when the models drop-down closes and turns that event into a call to the view
        /// model's command.
        /// </summary>
        private void CmbModels_DropDownClosed(object sender, EventArgs e)
        {
            // The "as" cast yields null while no ModelConfigurationViewModel is the DataContext.
            // In that case the close is ignored instead of throwing.
            ModelConfigurationViewModel viewModel = DataContext as ModelConfigurationViewModel;
            if (viewModel != null)
                viewModel.DropDownClosedCommand.Execute(null);
        }
    }
}
