using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// Scan4U and ZalriRoToCloud wizards: the scan settings of the printer input (format, colour,
    /// resolution), with the choices of the printer input's own settings.
    /// </summary>
    public class uctStep5 : uctWizardPage
    {
        private readonly ComboBox cbxFormat;
        private readonly ComboBox cbxColor;
        private readonly ComboBox cbxResolution;

        public ComboBox CbxFormat { get { return cbxFormat; } }

        public uctStep5(WizardConfig wizardConfig) : base(wizardConfig, "Step5", true)
        {
            cbxFormat = AddComboBox("cbxFormat", new[] { I18n._("CbxFormat.Items"), I18n._("CbxFormat.Items1"), I18n._("CbxFormat.Items2") }, DataManager.ScanFormat);
            cbxColor = AddComboBox("cbxColor", new[] { I18n._("CbxColor.Items"), I18n._("CbxColor.Items1"), I18n._("CbxColor.Items2") }, DataManager.ScanColor);
            cbxResolution = AddComboBox("cbxResolution", new[] { I18n._("CbxResolution.Items"), I18n._("CbxResolution.Items1"), I18n._("CbxResolution.Items2"), I18n._("CbxResolution.Items3"), I18n._("CbxResolution.Items4") }, DataManager.ScanResolution);
        }

        protected override string ApplyValues()
        {
            DataManager.ScanFormat = (string)cbxFormat.SelectedItem;
            DataManager.ScanColor = (string)cbxColor.SelectedItem;
            DataManager.ScanResolution = (string)cbxResolution.SelectedItem;
            return null;
        }
    }
}
