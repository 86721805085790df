using DRADEZA;
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SolleLor.WIZARD.ZalriRoToCloud
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// ZalriRoToCloud wizard: the document types, one a line (at least one). They are kept as the
    /// subfolders of the wizard's folder for the current language, from which SaveListDB makes
    /// the "Type document" list; the page starts from those folders, or from a few examples.
    /// </summary>
    public class uctZalriRoToCloudStep2 : uctWizardPage
    {
        private readonly TextBox txtDocumentTypes;

        public TextBox TxtDocumentTypes { get { return txtDocumentTypes; } }

        /// <summary>
        /// The folder whose subfolders are the document types (read by SaveListDB).
        /// </summary>
        public static string TypesFolder
        {
            get { return OBSConst.WIZARD_FOLDER + @"ZalriRo\" + I18n.ApplicationLang + @"\"; }
        }

        public uctZalriRoToCloudStep2(WizardConfig wizardConfig) : base(wizardConfig, "ZalriRoToCloudStep2", true)
        {
            txtDocumentTypes = AddTextBox("txtDocumentTypes", SavedTypes(), true);
        }

        private static string SavedTypes()
        {
            List<string> types = Directory.Exists(TypesFolder) ? new DirectoryInfo(TypesFolder).GetDirectories().Select(d => d.Name).OrderBy(n => n).ToList() : new List<string>();
            return types.Count > 0 ? string.Join("\r\n", types.ToArray()) : I18n._("uctZalriRoToCloudStep2.Examples").Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        protected override string CheckValues()
        {
            List<string> types = DataManager.Lines(txtDocumentTypes.Text);
            if (types.Count == 0)
            {
                return Required("txtDocumentTypes");
            }
            string badName = types.FirstOrDefault(name => name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Contains("\\") || name == "." || name == "..");
            if (badName != null)
            {
                return string.Format(I18n._("Wizard.BadName"), badName);
            }
            return null;
        }

        /// <summary>
        /// The types' folders: one made for each type, those of types no longer listed removed.
        /// </summary>
        protected override string ApplyValues()
        {
            try
            {
                List<string> types = DataManager.Lines(txtDocumentTypes.Text);
                Directory.CreateDirectory(TypesFolder);
                foreach (DirectoryInfo folder in new DirectoryInfo(TypesFolder).GetDirectories())
                {
                    if (!types.Contains(folder.Name))
                    {
                        folder.Delete(true);
                    }
                }
                foreach (string type in types)
                {
                    Directory.CreateDirectory(TypesFolder + type);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return I18n._("uctStep7.ErrorCreateLists");
            }
            return null;
        }
    }
}
