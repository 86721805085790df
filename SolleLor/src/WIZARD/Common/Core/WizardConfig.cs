using System.Collections.Generic;

namespace SolleLor.WIZARD.Common.Core
{
    /// <summary>
    /// State handed from one wizard page to the next (Scan4U and ZalriRoToCloud wizards). FrmMain
    /// reads ActualStep, set by the page whose button was clicked, to choose the next page, and the
    /// two destination flags to choose between the Windows folder pages and the cloud pages. The
    /// pages are built anew on every move, so the values typed on them travel here too.
    /// </summary>
    public class WizardConfig
    {
        /// <summary>
        /// Name of the page whose Back or Next button was clicked ("Step0".."Step7",
        /// "ZalriRoToCloudStep0".."ZalriRoToCloudStep5").
        /// </summary>
        public string ActualStep { get; set; }

        /// <summary>
        /// The ZalriRoToCloud wizard sends the documents to a Windows folder.
        /// </summary>
        public bool ToWindowsFolder { get; set; }

        /// <summary>
        /// The ZalriRoToCloud wizard sends the documents to the TORNENO Cloud portal.
        /// </summary>
        public bool ToTORNENOCloud { get; set; }

        /// <summary>
        /// Name of the step the wizard came from, when the caller gives it.
        /// </summary>
        public string PreviousStep { get; set; }

        /// <summary>
        /// Values typed on the pages, by page and control ("uctStep2.txtClients"), so that a page
        /// shown again after Back or Next shows what was typed on it.
        /// </summary>
        public Dictionary<string, string> Values { get; set; }

        public WizardConfig(string actualStep)
        {
            ActualStep = actualStep;
            Values = new Dictionary<string, string>();
        }

        /// <summary>
        /// Destination of the ZalriRoToCloud wizard: the cloud when isTORNENOCloud, otherwise a
        /// Windows folder.
        /// </summary>
        public WizardConfig(string actualStep, bool isTORNENOCloud) : this(actualStep)
        {
            ToTORNENOCloud = isTORNENOCloud;
            ToWindowsFolder = !isTORNENOCloud;
        }

        public WizardConfig(string actualStep, string previousStep) : this(actualStep)
        {
            PreviousStep = previousStep;
        }

        /// <summary>
        /// Copy: the values are copied, not shared.
        /// </summary>
        public WizardConfig(WizardConfig wizardConfig)
        {
            ActualStep = wizardConfig.ActualStep;
            ToWindowsFolder = wizardConfig.ToWindowsFolder;
            ToTORNENOCloud = wizardConfig.ToTORNENOCloud;
            PreviousStep = wizardConfig.PreviousStep;
            Values = new Dictionary<string, string>(wizardConfig.Values ?? new Dictionary<string, string>());
        }

        /// <summary>
        /// The value kept for key, or null.
        /// </summary>
        public string GetValue(string key)
        {
            string value;
            return Values != null && Values.TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(string key, string value)
        {
            if (Values == null)
            {
                Values = new Dictionary<string, string>();
            }
            Values[key] = value;
        }
    }
}
