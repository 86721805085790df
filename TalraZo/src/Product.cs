/*
 * Holds one licensed product's key data and runs its license checks against the license object
 * that LicenceManager.Licences keeps under the product's Name. Only Name, ActivationKey,
 * ComputerKey and ActivationDate go to XML. The XmlIgnore fields carry the status, messages and
 * raw server reply of the last check. Both activation paths test the status code that validate
 * stores, so validate must run before them. A successful online activation stores the returned
 * computer key, which activateOffLine then checks against LicenceManager.MachineID.
 */
using DRADEZA;
using System;
using System.Xml.Serialization;

namespace TalraZo
{
    public class Product
    {
        /// <summary>
        /// Status value compared with ValidationRes through OPI.Validator.isTrue in activateOnLine
        /// and ActivateDemoLicense to tell a demo license apart.
        /// </summary>
        private const int LICENSE_STATUS_DEMO = 512;

        /// <summary>
        /// Lookup key into LicenceManager.Licences on every license call below.
        /// </summary>
        public string Name;
        public string ActivationKey;
        /// <summary>
        /// Checked by activateOffLine. A successful online or demo activation fills it from the
        /// parsed server reply, and a failed demo activation clears it.
        /// </summary>
        public string ComputerKey;
        public string ActivationDate;

        [XmlIgnore]
        public string ValidationMsg;
        [XmlIgnore]
        public int ValidationRes;

        [XmlIgnore]
        public string ActivationOfflineMsg;
        [XmlIgnore]
        public bool ActivationOfflineRes;

        [XmlIgnore]
        public string ActivationOnlineMsg;
        [XmlIgnore]
        public bool ActivationOnlineRes;

        [XmlIgnore]
        public string ActivationOnlineResponse;
        [XmlIgnore]
        public InteractiveStudios.QlmLicenseLib.ILicenseInfo ActivationOnlineLicenseInfo;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. Like the named one, it starts
        /// every string empty and every flag false, and gives ActivationOnlineLicenseInfo a fresh
        /// LicenseInfo so it is not null before the first parse.
        /// </summary>
        public Product()
        {
            this.ActivationDate = String.Empty;
            this.ActivationKey = String.Empty;
            this.Name = String.Empty;
            this.ComputerKey = String.Empty;
            this.ValidationMsg = String.Empty;
            this.ValidationRes = 0;
            this.ActivationOfflineMsg = String.Empty;
            this.ActivationOfflineRes = false;
            this.ActivationOnlineMsg = String.Empty;
            this.ActivationOnlineRes = false;
            this.ActivationOnlineResponse = String.Empty;
            this.ActivationOnlineLicenseInfo = new InteractiveStudios.QlmLicenseLib.LicenseInfo();
        }

        public Product(string productName)
        {
            this.ActivationDate = String.Empty;
            this.ActivationKey = String.Empty;
            this.Name = productName;
            this.ComputerKey = String.Empty;
            this.ValidationMsg = String.Empty;
            this.ValidationRes = 0;
            this.ActivationOfflineMsg = String.Empty;
            this.ActivationOfflineRes = false;
            this.ActivationOnlineMsg = String.Empty;
            this.ActivationOnlineRes = false;
            this.ActivationOnlineResponse = String.Empty;
            this.ActivationOnlineLicenseInfo = new InteractiveStudios.QlmLicenseLib.LicenseInfo();
        }

        /// <summary>
        /// Validates ActivationKey for this machine, then reads the numeric status and its error
        /// text back from the same license object, and returns that status. If any step throws, it
        /// logs and returns 0, and fields assigned before the failure keep their new values.
        /// </summary>
        public int validate()
        {
            try
            {
                LicenceManager.Licences[this.Name].ValidateLicenseEx(this.ActivationKey, LicenceManager.MachineID);

                this.ValidationRes = (int)LicenceManager.Licences[this.Name].GetStatus();
                this.ValidationMsg = LicenceManager.Licences[this.Name].GetErrorMessage(this.ActivationKey, this.ValidationRes);

                // Runs the message through DRADEZA.Utility.GetMessage by ref, so the stored text is
                // the processed one.
                DRADEZA.Utility.GetMessage(ref this.ValidationMsg);

                return this.ValidationRes;
            }
            catch (Exception exc)
            {OPI.LogFileManager.Error("", this.GetType(), exc);
                return 0;
            }
        }

        /// <summary>
        /// Checks ActivationKey and the stored ComputerKey against LicenceManager.MachineID. The
        /// library writes its message into ActivationOfflineMsg by ref, and GetMessage then
        /// processes that message in place. uctPluginActivation reads ActivationOfflineRes and this
        /// message for its icon, tooltips and configure rights. On an exception it logs and returns
        /// false, and ActivationOfflineRes is left unchanged.
        /// </summary>
        public bool activateOffLine()
        {
            try
            {
                this.ActivationOfflineRes = LicenceManager.Licences[this.Name].ValidateMachineLicenseEx(this.ActivationKey, this.ComputerKey, LicenceManager.MachineID, ref this.ActivationOfflineMsg);
                DRADEZA.Utility.GetMessage(ref this.ActivationOfflineMsg);

                return this.ActivationOfflineRes;
            }
            catch (Exception exc)
            {
                OPI.LogFileManager.Error("", typeof(LicenceManager), exc);
                return false;
            }
        }

        /// <summary>
        /// Runs the server activation and reports each outcome in a message box, including the
        /// exception text on failure. Both branches refuse when OPI.Validator.isTrue finds
        /// ValidationRes not matching LICENSE_STATUS_DEMO. Only the OBSConst.PRODUCT_NAME_LICENCE
        /// product also requires a valid client record.
        /// </summary>
        public bool activateOnLine()
        {
            try
            {
                //MANAGE LICENSE
                if (Name.Equals(OBSConst.PRODUCT_NAME_LICENCE))
                {
                    if (!ClientManager.isClientValid()) //If Address is not valid
                    {
                        System.Windows.Forms.MessageBox.Show(OPI.I18n._("customer.invalid"), OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (!OPI.Validator.isTrue(this.ValidationRes, LICENSE_STATUS_DEMO)) // LICENSE IS NOT DEMO
                    {
                        System.Windows.Forms.MessageBox.Show(OPI.I18n._("licence.no.need.activation"), OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                    //Need to save current address in database if it doesn't exist
                    if (!ClientManager.ClientExistInDB(ClientManager.previousEmail, false))
                    {
                        ClientManager.saveNewClientInDB(false);
                    }
                    // Sends the key, client address, machine id and machine name to
                    // LicenceManager.WebServiceUrl. The raw reply lands in
                    // ActivationOnlineResponse by ref and is interpreted only by ParseResults.
                    LicenceManager.Licences[this.Name].ActivateLicenseForUser(
                        LicenceManager.WebServiceUrl,
                        this.ActivationKey,
                        ClientManager.previousEmail,
                        LicenceManager.MachineID,
                        System.Environment.MachineName,
                        "4.0.00",
                        "",
                        "",
                        ref this.ActivationOnlineResponse);

                    // ParseResults fills the license info and the message. Only on success does
                    // GetMessage process the message before it is shown, and only then is
                    // ComputerKey replaced.
                    if (LicenceManager.Licences[this.Name].ParseResults(this.ActivationOnlineResponse, ref this.ActivationOnlineLicenseInfo, ref this.ActivationOnlineMsg))
                    {
                        DRADEZA.Utility.GetMessage(ref this.ActivationOnlineMsg);
                        System.Windows.Forms.MessageBox.Show(this.ActivationOnlineMsg, OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        this.ComputerKey = this.ActivationOnlineLicenseInfo.ComputerKey;
                        return true;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this.ActivationOnlineMsg, OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                else //PLUGIN MANAGEMENT AND APPLICATION
                {
                    // Plugins and other products skip the client checks but still send
                    // ClientManager.previousEmail.
                    if (!OPI.Validator.isTrue(this.ValidationRes, LICENSE_STATUS_DEMO)) // LICENSE IS NOT DEMO
                    {
                        System.Windows.Forms.MessageBox.Show(OPI.I18n._("licence.no.need.activation"), OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                    LicenceManager.Licences[this.Name].ActivateLicenseForUser(
                        LicenceManager.WebServiceUrl,
                        this.ActivationKey,
                        ClientManager.previousEmail,
                        LicenceManager.MachineID,
                        System.Environment.MachineName,
                        "4.0.00",
                        "",
                        "",
                        ref this.ActivationOnlineResponse);

                    if (LicenceManager.Licences[this.Name].ParseResults(this.ActivationOnlineResponse, ref this.ActivationOnlineLicenseInfo, ref this.ActivationOnlineMsg))
                    {
                        DRADEZA.Utility.GetMessage(ref this.ActivationOnlineMsg);
                        System.Windows.Forms.MessageBox.Show(this.ActivationOnlineMsg, OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        this.ComputerKey = this.ActivationOnlineLicenseInfo.ComputerKey;
                        return true;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this.ActivationOnlineMsg, OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                OPI.LogFileManager.Error("", typeof(LicenceManager), exc);
                System.Windows.Forms.MessageBox.Show(exc.Message, OPI.I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Quiet activation for the licence product in demo status. It sends no user address, shows
        /// no message box, and only logs failures. A reply that does not parse clears ComputerKey,
        /// so a later activateOffLine checks an empty key. Any other product or status leaves the
        /// object unchanged.
        /// </summary>
        internal void ActivateDemoLicense()
        {
            try
            {
                if (Name.Equals(OBSConst.PRODUCT_NAME_LICENCE) && OPI.Validator.isTrue(ValidationRes, LICENSE_STATUS_DEMO)) // LICENSE IS DEMO
                {
                    LicenceManager.Licences[this.Name].ActivateLicense(
                        LicenceManager.WebServiceUrl,
                        this.ActivationKey,
                        LicenceManager.MachineID,
                        System.Environment.MachineName,
                        "4.0.00",
                        "",
                        ref this.ActivationOnlineResponse);

                    if (LicenceManager.Licences[this.Name].ParseResults(this.ActivationOnlineResponse, ref this.ActivationOnlineLicenseInfo, ref this.ActivationOnlineMsg))
                    {
                        this.ComputerKey = this.ActivationOnlineLicenseInfo.ComputerKey;
                    }
                    else
                    {
                        this.ComputerKey = String.Empty;
                    }

                }
            }
            catch (Exception exc)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de l'activation de la license Demo", this.GetType(), exc);
            }
        }

    }
}
