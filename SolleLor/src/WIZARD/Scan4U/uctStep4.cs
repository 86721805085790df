using DRADEZA;
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.IO;
using System.Windows.Forms;

namespace SolleLor.WIZARD.Scan4U
{
    // Inside the namespace so that it wins over the Xpress wizard's static SolleLor.WIZARD.DataManager.
    using DataManager = SolleLor.WIZARD.Common.Core.DataManager;

    /// <summary>
    /// Scan4U and ZalriRoToCloud wizards: the printer the documents are scanned on, as the
    /// printer input's settings hold it (name, address, OpenAPI user and password, administrator
    /// password). Name and address are required. Next saves it and registers the scan
    /// application on the printer; the overview shows whether the printer took it.
    /// </summary>
    public class uctStep4 : uctWizardPage
    {
        /// <summary>Keys of the registration's result in wizardConfig.</summary>
        public const string PrinterRegistered = "Printer.Registered";
        public const string PrinterError = "Printer.Error";

        private readonly TextBox txtAlias;
        private readonly TextBox txtAddress;
        private readonly TextBox txtUserOpenAPI;
        private readonly TextBox txtPwdOpenAPI;
        private readonly TextBox txtPassword;

        public TextBox TxtAlias { get { return txtAlias; } }
        public TextBox TxtAddress { get { return txtAddress; } }

        public uctStep4(WizardConfig wizardConfig) : base(wizardConfig, "Step4", true)
        {
            Mfp mfp = null;
            try
            {
                mfp = DataManager.ConfiguredMFP();
            }
            catch (System.Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            txtAlias = AddTextBox("txtAlias", mfp != null ? mfp.Alias : string.Empty);
            txtAddress = AddTextBox("txtAddress", mfp != null ? mfp.IpAdress : string.Empty);
            txtUserOpenAPI = AddTextBox("txtUserOpenAPI", mfp != null ? mfp.UserOpenAPI : string.Empty);
            txtPwdOpenAPI = AddTextBox("txtPwdOpenAPI", mfp != null ? mfp.PwdOpenAPI : string.Empty, false, true);
            txtPassword = AddTextBox("txtPassword", mfp != null ? mfp.Password : string.Empty, false, true);
        }

        protected override string CheckValues()
        {
            if (txtAlias.Text.Trim().Length == 0)
            {
                return Required("txtAlias");
            }
            if (txtAlias.Text.Trim().IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || txtAlias.Text.Contains("\\"))
            {
                return string.Format(I18n._("Wizard.BadName"), txtAlias.Text.Trim());
            }
            if (txtAddress.Text.Trim().Length == 0)
            {
                return Required("txtAddress");
            }
            return null;
        }

        protected override string ApplyValues()
        {
            string error;
            Mfp mfp = new Mfp(txtAlias.Text.Trim(), txtAddress.Text.Trim(), string.Empty, txtPassword.Text, txtUserOpenAPI.Text.Trim(), txtPwdOpenAPI.Text);
            bool registered = DataManager.SaveMFP(mfp, out error);
            wizardConfig.SetValue(PrinterRegistered, registered.ToString());
            wizardConfig.SetValue(PrinterError, error ?? string.Empty);
            return null;
        }
    }
}
