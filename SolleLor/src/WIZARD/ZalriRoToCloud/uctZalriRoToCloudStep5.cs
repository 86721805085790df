using DRADEZA;
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolleLor.WIZARD.ZalriRoToCloud
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// ZalriRoToCloud wizard to the cloud: the overview (portal, printer, document type and its
    /// metadata). Finish writes the "Type document" list and the workflow; on the portal this
    /// creates the document type and its metadata. DataManagerZalriRoToCloud waits for its own
    /// background workers, so the save runs on a worker of this page, not on the window's thread
    /// where their answers could never come back. When it succeeds FrmMain shows the workflow
    /// list and starts it; otherwise the page stays and says so.
    /// </summary>
    public class uctZalriRoToCloudStep5 : uctWizardPage
    {
        private readonly BackgroundWorker saveWorker = new BackgroundWorker();
        private EventArgs finishArgs;

        /// <summary>True while the workflow is being saved.</summary>
        public bool IsSaving { get { return saveWorker.IsBusy; } }

        public uctZalriRoToCloudStep5(WizardConfig wizardConfig) : base(wizardConfig, "ZalriRoToCloudStep5", true)
        {
            buttonN.Text = I18n._("btnSaveWizard.Text");
            SyviRioPortalSetting setting = null;
            Mfp mfp = null;
            try
            {
                setting = OBPortalManager.LoadOBPSettings();
                mfp = DataManager.ConfiguredMFP();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            AddOverview("lblPortal", setting == null ? string.Empty : (setting.IsHttps ? "https://" : "http://") + setting.DbAdress + ":" + setting.Port + " (" + setting.DbUser + ")");
            AddOverview("lblPrinter", mfp == null ? string.Empty : mfp.Alias + " (" + mfp.IpAdress + ")");
            AddOverview("lblDocumentType", OBSConst.PREF_ZalriRoToCloud_WF_Name);
            AddOverview("lblMetadata", string.Join(", ", new[] {
                PreferencesManager.GetValueOfAttribute(OBSConst.PREF_ZalriRoToCloud_TYPE_DOCUMENT_INDEX),
                PreferencesManager.GetValueOfAttribute(OBSConst.PREF_ZalriRoToCloud_EMETTEUR_INDEX),
                PreferencesManager.GetValueOfAttribute(OBSConst.PREF_ZalriRoToCloud_DATE_INDEX) }));
            saveWorker.DoWork += saveWorker_DoWork;
            saveWorker.RunWorkerCompleted += saveWorker_RunWorkerCompleted;
        }

        protected override void Next(EventArgs e)
        {
            if (saveWorker.IsBusy)
            {
                return;
            }
            finishArgs = e;
            buttonN.Enabled = false;
            buttonB.Enabled = false;
            Cursor = Cursors.WaitCursor;
            saveWorker.RunWorkerAsync(wizardConfig);
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!DataManagerZalriRoToCloud.SaveListDB())
            {
                e.Result = I18n._("uctStep7.ErrorCreateLists");
                return;
            }
            if (!DataManagerZalriRoToCloud.SaveWorkflow((WizardConfig)e.Argument))
            {
                e.Result = I18n._("uctStep7.ErrorSaveWorkflow");
            }
        }

        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Default;
            buttonN.Enabled = true;
            buttonB.Enabled = true;
            string error = e.Error != null ? e.Error.Message : e.Result as string;
            if (!string.IsNullOrEmpty(error))
            {
                lblError.Text = error;
                return;
            }
            RaiseInnerButtonClick(buttonN, finishArgs ?? EventArgs.Empty);
        }
    }
}
