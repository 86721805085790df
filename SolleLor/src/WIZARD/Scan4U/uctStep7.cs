using DRADEZA;
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using SolleLor.WIZARD.ZalriRoToCloud;
using System;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// Scan4U wizard, and the ZalriRoToCloud wizard to a Windows folder: the overview (printer,
    /// scan settings, output folder, folder and file naming). Finish writes the lists and the
    /// workflow, then FrmMain shows the workflow list and starts it; if either cannot be written,
    /// the page stays and says so.
    /// </summary>
    public class uctStep7 : uctWizardPage
    {
        public uctStep7(WizardConfig wizardConfig) : base(wizardConfig, "Step7", true)
        {
            buttonN.Text = I18n._("btnSaveWizard.Text");
            Mfp mfp = null;
            try
            {
                mfp = DataManager.ConfiguredMFP();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            bool registered;
            bool.TryParse(this.wizardConfig.GetValue(uctStep4.PrinterRegistered), out registered);
            string printer = mfp == null ? string.Empty : mfp.Alias + " (" + mfp.IpAdress + ")"
                + Environment.NewLine + I18n._(registered ? "uctStep7.Registered" : "uctStep7.NotRegistered");
            AddOverview("lblPrinter", printer);
            AddOverview("lblScan", DataManager.ScanFormat + ", " + DataManager.ScanColor + ", " + DataManager.ScanResolution);
            AddOverview("lblOutputFolder", DataManager.Format(DataManager.OutputFolder, DataManager.maxCarsPerLine1, System.IO.Path.DirectorySeparatorChar.ToString()));
            if (this.wizardConfig.ToWindowsFolder)
            {
                AddOverview("lblFolderNaming", DataManagerZalriRoToCloud.FolderNaming());
                AddOverview("lblDocumentNaming", DataManagerZalriRoToCloud.DocNaming());
            }
            else
            {
                AddOverview("lblFolderNaming", DataManagerScan4U.FolderNaming());
                AddOverview("lblDocumentNaming", DataManagerScan4U.DocNaming());
            }
        }

        /// <summary>
        /// Writes the lists and the workflow of the wizard being run.
        /// </summary>
        protected override string ApplyValues()
        {
            if (wizardConfig.ToWindowsFolder)
            {
                if (!DataManagerZalriRoToCloud.SaveListDB())
                {
                    return I18n._("uctStep7.ErrorCreateLists");
                }
                if (!DataManagerZalriRoToCloud.SaveWorkflow(wizardConfig))
                {
                    return I18n._("uctStep7.ErrorSaveWorkflow");
                }
                return null;
            }
            if (!DataManagerScan4U.SaveListDB())
            {
                return I18n._("uctStep7.ErrorCreateLists");
            }
            if (!DataManagerScan4U.SaveWorkflow(wizardConfig))
            {
                return I18n._("uctStep7.ErrorSaveWorkflow");
            }
            return null;
        }
    }
}
