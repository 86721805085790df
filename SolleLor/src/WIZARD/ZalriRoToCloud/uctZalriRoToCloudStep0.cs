/*
 * First page of this wizard. Its constructor creates its own WizardConfig and loads the
 * DataManagerZalriRoToCloud settings, then adds two radio buttons. CheckValues demands a choice,
 * and ApplyValues copies both button states into the wizard config.
 */
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.Windows.Forms;

namespace SolleLor.WIZARD.ZalriRoToCloud
{
    /// <summary>
    /// ZalriRoToCloud wizard, first page: where the scanned documents go, a Windows folder or the
    /// TORNENO Cloud portal (one must be chosen). Next only; FrmMain follows the choice
    /// (ToWindowsFolder / ToTORNENOCloud).
    /// </summary>
    public class uctZalriRoToCloudStep0 : uctWizardPage
    {
        private readonly RadioButton rbWindowsFolder;
        private readonly RadioButton rbTORNENOCloud;

        public RadioButton RbWindowsFolder { get { return rbWindowsFolder; } }
        public RadioButton RbTORNENOCloud { get { return rbTORNENOCloud; } }

        public uctZalriRoToCloudStep0() : base(new WizardConfig("ZalriRoToCloudStep0"), "ZalriRoToCloudStep0", false)
        {
            // Settings are loaded once, when the page is constructed and before its fields are
            // built.
            DataManagerZalriRoToCloud.InitializeConfigSettings();
            // The cloud option is added before the folder option.
            rbTORNENOCloud = AddField("rbTORNENOCloud", new RadioButton { Text = I18n._("uctZalriRoToCloudStep0.rbTORNENOCloud"), AutoSize = true }, false);
            rbWindowsFolder = AddField("rbWindowsFolder", new RadioButton { Text = I18n._("uctZalriRoToCloudStep0.rbWindowsFolder"), AutoSize = true }, false);
        }

        protected override string CheckValues()
        {
            // Having neither button checked is the only state that is rejected.
            if (!rbWindowsFolder.Checked && !rbTORNENOCloud.Checked)
            {
                return I18n._("uctZalriRoToCloudStep0.ChooseDestination");
            }
            return null;
        }

        protected override string ApplyValues()
        {
            // Both flags are set from the buttons each time, so a choice made earlier is
            // overwritten rather than kept.
            wizardConfig.ToWindowsFolder = rbWindowsFolder.Checked;
            wizardConfig.ToTORNENOCloud = rbTORNENOCloud.Checked;
            return null;
        }
    }
}
