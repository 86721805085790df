/*
 * Wizard page whose single multi-line box is parsed by DataManagerScan4U.ParsePairs into clients
 * grouped by group name. CheckValues rejects an unparsable line or an empty result, and
 * ApplyValues stores the parsed dictionary in DataManagerScan4U.Groups.
 */
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    /// <summary>
    /// Scan4U wizard: the clients, one "group;client" line each. They become the "Groupe" list,
    /// each group with the sub-list of its clients.
    /// </summary>
    public class uctStep2 : uctWizardPage
    {
        private readonly TextBox txtClients;

        public TextBox TxtClients { get { return txtClients; } }

        public uctStep2(WizardConfig wizardConfig) : base(wizardConfig, "Step2", true)
        {
            txtClients = AddTextBox("txtClients", string.Empty, true);
        }

        protected override string CheckValues()
        {
            int badLine;
            Dictionary<string, List<string>> groups = DataManagerScan4U.ParsePairs(txtClients.Text, out badLine);
            // A positive badLine is a line number that could not be parsed, and it is inserted
            // into the localised message.
            if (badLine > 0)
            {
                return string.Format(I18n._("uctStep2.BadLine"), badLine);
            }
            // Blank text gives no groups and is reported as a missing required field.
            if (groups.Count == 0)
            {
                return Required("txtClients");
            }
            return null;
        }

        protected override string ApplyValues()
        {
            int badLine;
            // The text is parsed again here and badLine is ignored, so the stored groups rely on
            // CheckValues having passed on the same text.
            DataManagerScan4U.Groups = DataManagerScan4U.ParsePairs(txtClients.Text, out badLine);
            return null;
        }
    }
}
