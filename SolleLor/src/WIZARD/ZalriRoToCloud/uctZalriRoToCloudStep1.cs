using DRADEZA;
using DRADEZA.CoreDMS;
using OPI;
using SolleLor.WIZARD.Common.Core;
using SolleLor.WIZARD.Common.UI;
using System.Windows.Forms;

namespace SolleLor.WIZARD.ZalriRoToCloud
{
    /// <summary>
    /// ZalriRoToCloud wizard to the cloud: the portal's address, port, HTTPS, user and password,
    /// as the portal output's settings hold them (all required). Next asks the portal for the API
    /// key of these credentials and saves the settings with it; Next is refused when the portal
    /// gives none. It follows the choice of the destination, which has no way back.
    /// </summary>
    public class uctZalriRoToCloudStep1 : uctWizardPage
    {
        private readonly TextBox txtAddress;
        private readonly TextBox txtPort;
        private readonly CheckBox chkHttps;
        private readonly TextBox txtUser;
        private readonly TextBox txtPassword;

        public TextBox TxtAddress { get { return txtAddress; } }
        public TextBox TxtPort { get { return txtPort; } }
        public TextBox TxtUser { get { return txtUser; } }
        public TextBox TxtPassword { get { return txtPassword; } }

        public uctZalriRoToCloudStep1(WizardConfig wizardConfig) : base(wizardConfig, "ZalriRoToCloudStep1", false)
        {
            SyviRioPortalSetting setting = null;
            try
            {
                setting = OBPortalManager.LoadOBPSettings();
            }
            catch (System.Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            txtAddress = AddTextBox("txtAddress", setting != null ? setting.DbAdress : string.Empty);
            txtPort = AddTextBox("txtPort", setting != null ? setting.Port.ToString() : "443");
            chkHttps = AddField("chkHttps", new CheckBox { Checked = setting == null || setting.IsHttps, AutoSize = true });
            txtUser = AddTextBox("txtUser", setting != null ? setting.DbUser : string.Empty);
            txtPassword = AddTextBox("txtPassword", string.Empty, false, true);
        }

        protected override string CheckValues()
        {
            foreach (TextBox field in new[] { txtAddress, txtPort, txtUser, txtPassword })
            {
                if (field.Text.Trim().Length == 0)
                {
                    return Required(field.Name);
                }
            }
            int port;
            if (!int.TryParse(txtPort.Text.Trim(), out port) || port <= 0 || port > 65535)
            {
                return string.Format(I18n._("uctZalriRoToCloudStep1.BadPort"), txtPort.Text.Trim());
            }
            return null;
        }

        protected override string ApplyValues()
        {
            // As the portal settings do: the bare host goes to the portal, HTTPS comes from the box.
            string address = txtAddress.Text.Trim();
            if (address.ToLower().StartsWith("http://"))
                address = address.Remove(0, "http://".Length);
            if (address.ToLower().StartsWith("https://"))
                address = address.Remove(0, "https://".Length);
            txtAddress.Text = address;
            string apiKey = DmsHelper.ValidateApiKey(address, txtUser.Text.Trim(), txtPassword.Text.Trim(), chkHttps.Checked, txtPort.Text.Trim());
            if (string.IsNullOrEmpty(apiKey))
            {
                return I18n._("uctZalriRoToCloudStep1.ConnectionError");
            }
            if (!OBPortalManager.SaveOBPSetting(address, txtUser.Text.Trim(), txtPassword.Text.Trim(), apiKey, chkHttps.Checked, txtPort.Text.Trim(), false))
            {
                return I18n._("uctZalriRoToCloudStep1.ConnectionError");
            }
            OBPortalManager.PortalConfigHasChanged = true;
            return null;
        }
    }
}
