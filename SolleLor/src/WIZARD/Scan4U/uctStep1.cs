/*
 * Wizard page that collects five index names, checks them and stores them as preferences. The
 * constructor builds one text box per index, pre-filled from DataManagerScan4U. CheckValues
 * returns a message, or null when the input is acceptable. ApplyValues writes the trimmed texts to
 * PreferencesManager under the OBSConst Scan4U keys, in the same order as the boxes.
 */
using OPI;
using DRADEZA;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.Linq;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    /// <summary>
    /// Scan4U wizard: the names of the five indexes typed at the printer (client group, client
    /// name, category, document type, date). All are required and distinct. Next only.
    /// </summary>
    public class uctStep1 : uctWizardPage
    {
        private readonly TextBox txtTypeClient;
        private readonly TextBox txtNomClient;
        private readonly TextBox txtTypeContrat;
        private readonly TextBox txtTypeDocument;
        private readonly TextBox txtDate;

        public TextBox TxtTypeClient { get { return txtTypeClient; } }

        public uctStep1(WizardConfig wizardConfig) : base(wizardConfig, "Step1", false)
        {
            // Each box starts with the current index value from DataManagerScan4U as its text.
            txtTypeClient = AddTextBox("txtTypeClient", DataManagerScan4U.TypeClientIndex);
            txtNomClient = AddTextBox("txtNomClient", DataManagerScan4U.NomClientIndex);
            txtTypeContrat = AddTextBox("txtTypeContrat", DataManagerScan4U.TypeContratIndex);
            txtTypeDocument = AddTextBox("txtTypeDocument", DataManagerScan4U.TypeDocumentIndex);
            txtDate = AddTextBox("txtDate", DataManagerScan4U.DateIndex);
        }

        protected override string CheckValues()
        {
            TextBox[] names = { txtTypeClient, txtNomClient, txtTypeContrat, txtTypeDocument, txtDate };
            foreach (TextBox name in names)
            {
                // Boxes are checked in display order, so the message names the first blank one;
                // spaces alone count as blank.
                if (name.Text.Trim().Length == 0)
                {
                    return Required(name.Name);
                }
            }
            // Names are compared trimmed and lower-cased, so "Date" and " date " collide; fewer
            // distinct values than boxes means there is a duplicate.
            if (names.Select(name => name.Text.Trim().ToLower()).Distinct().Count() != names.Length)
            {
                return I18n._("uctStep1.SameNames");
            }
            // Null signals that the page's values are acceptable.
            return null;
        }

        protected override string ApplyValues()
        {
            // Values are trimmed again here, so the stored names match what the checks compared,
            // apart from case.
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SCAN4U_TYPE_CLIENT_INDEX, txtTypeClient.Text.Trim());
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SCAN4U_NOM_CLIENT_INDEX, txtNomClient.Text.Trim());
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SCAN4U_TYPE_CONTRAT_INDEX, txtTypeContrat.Text.Trim());
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SCAN4U_TYPE_DOCUMENT_INDEX, txtTypeDocument.Text.Trim());
            PreferencesManager.SetAttributeValue(OBSConst.PREF_SCAN4U_DATE_INDEX, txtDate.Text.Trim());
            return null;
        }
    }
}
