using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    /// <summary>
    /// Scan4U wizard: the document types, one "category;document type" line each. They become
    /// the "Catégorie" list, each category with the sub-list of its document types (one CSV file
    /// a category in the wizard folder). The page starts from the files written before, or from
    /// a few examples.
    /// </summary>
    public class uctStep3 : uctWizardPage
    {
        private readonly TextBox txtDocumentTypes;

        public TextBox TxtDocumentTypes { get { return txtDocumentTypes; } }

        public uctStep3(WizardConfig wizardConfig) : base(wizardConfig, "Step3", true)
        {
            txtDocumentTypes = AddTextBox("txtDocumentTypes", SavedDocumentTypes(), true);
        }

        /// <summary>
        /// The lines of the category files written before, or the examples of the language file.
        /// </summary>
        private static string SavedDocumentTypes()
        {
            List<string> lines = new List<string>();
            if (Directory.Exists(DataManagerScan4U.CategoriesFolder))
            {
                foreach (FileInfo file in new DirectoryInfo(DataManagerScan4U.CategoriesFolder).GetFiles("*.csv"))
                {
                    foreach (string type in DRADEZA.Utility.GetCsvItems(file.FullName))
                    {
                        lines.Add(Path.GetFileNameWithoutExtension(file.Name) + ";" + type);
                    }
                }
            }
            return lines.Count > 0 ? string.Join("\r\n", lines.ToArray()) : I18n._("uctStep3.Examples").Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        protected override string CheckValues()
        {
            int badLine;
            Dictionary<string, List<string>> categories = DataManagerScan4U.ParsePairs(txtDocumentTypes.Text, out badLine);
            if (badLine > 0)
            {
                return string.Format(I18n._("uctStep2.BadLine"), badLine);
            }
            if (categories.Count == 0)
            {
                return Required("txtDocumentTypes");
            }
            string badName = categories.Keys.FirstOrDefault(name => name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Contains("\\"));
            if (badName != null)
            {
                return string.Format(I18n._("Wizard.BadName"), badName);
            }
            return null;
        }

        protected override string ApplyValues()
        {
            int badLine;
            if (!DataManagerScan4U.SaveCategories(DataManagerScan4U.ParsePairs(txtDocumentTypes.Text, out badLine)))
            {
                return I18n._("uctStep7.ErrorCreateLists");
            }
            return null;
        }
    }
}
