using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;

namespace SolleLor.WIZARD.Scan4U
{
    /// <summary>
    /// Scan4U wizard, first page: what the wizard sets up. Next only.
    /// </summary>
    public class uctStep0 : uctWizardPage
    {
        public uctStep0() : base(new WizardConfig("Step0"), "Step0", false)
        {
            DataManagerScan4U.InitializeConfigSettings();
        }
    }
}
