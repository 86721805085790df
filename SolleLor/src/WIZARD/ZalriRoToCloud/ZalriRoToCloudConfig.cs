/*
 * Wizard configuration type for this wizard that adds no members of its own; each of its four
 * constructors passes its arguments unchanged to the matching WizardConfig constructor.
 */
using SolleLor.WIZARD.Common.Core;

namespace SolleLor.WIZARD.ZalriRoToCloud
{
    class ZalriRoToCloudConfig : WizardConfig
    {
        public ZalriRoToCloudConfig(string actualStep, string step1) : base(actualStep, step1)
        {
        }

        public ZalriRoToCloudConfig(string actualStep) : base(actualStep)
        {
        }

        public ZalriRoToCloudConfig(string actualStep, bool isTORNENOCloud) : base(actualStep, isTORNENOCloud)
        {
        }

        public ZalriRoToCloudConfig(WizardConfig wizardConfig) : base(wizardConfig)
        {
        }
    }
}
