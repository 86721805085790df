// Stand-in for the licence library QlmLicenseLib, written from its callers (the members 010
// Product, ClientManager, uctPluginActivation, uctActivateLicence and 012 call on
// LicenceManager.Licences[name]). It ALWAYS REFUSES: every key validates as INVALID_KEY, every
// machine key is rejected, every online call (activation, customer record) fails with a message,
// no feature is enabled and nothing is an evaluation. It reaches no server.
using System.Data;
using QlmLicenseLib;

namespace InteractiveStudios.QlmLicenseLib
{
    /// <summary>One product's licence, as LicenceManager.Licences holds it.</summary>
    public class QlmLicense
    {
        /// <summary>The message of every refusal.</summary>
        public const string RefusalMessage =
            "Licence refused: the licence server stand-in of this build accepts no key and activates nothing.";

        private LicenseKeyErrorCode _status = LicenseKeyErrorCode.INVALID_KEY;

        /// <summary>Validates a key for this machine: always invalid.</summary>
        public bool ValidateLicenseEx(string licenseKey, string computerId)
        {
            _status = LicenseKeyErrorCode.INVALID_KEY;
            return false;
        }

        /// <summary>The status of the last validation: INVALID_KEY, and no other bit.</summary>
        public LicenseKeyErrorCode GetStatus()
        {
            return _status;
        }

        public string GetErrorMessage(string licenseKey, int status)
        {
            return RefusalMessage;
        }

        /// <summary>Checks an activation key against a computer key offline: always rejected.</summary>
        public bool ValidateMachineLicenseEx(string activationKey, string computerKey, string computerId, ref string message)
        {
            _status = LicenseKeyErrorCode.INVALID_KEY;
            message = RefusalMessage;
            return false;
        }

        /// <summary>Online activation: always fails; the response says why.</summary>
        public bool ActivateLicense(string webServiceUrl, string licenseKey, string computerId, string computerName,
                                    string version, string userData, ref string response)
        {
            response = RefusalMessage;
            return false;
        }

        /// <summary>Online activation for a registered user: always fails; the response says why.</summary>
        public bool ActivateLicenseForUser(string webServiceUrl, string licenseKey, string email, string computerId,
                                           string computerName, string version, string userData1, string userData2,
                                           ref string response)
        {
            response = RefusalMessage;
            return false;
        }

        /// <summary>
        /// Reads a server response: no response of this stand-in is a success, so this answers
        /// false with the refusal message and leaves licenseInfo as it was.
        /// </summary>
        public bool ParseResults(string response, ref ILicenseInfo licenseInfo, ref string message)
        {
            message = string.IsNullOrEmpty(response) ? RefusalMessage : response;
            return false;
        }

        /// <summary>Registers a customer on the licence server: refused.</summary>
        public bool AddUser(string webServiceUrl, string fullName, string email, string phone, string fax,
                            string unused, string company, string address, string resellerEmail, string city,
                            string resellerName, string postalCode, string country, string userData1, string userData2,
                            bool sendEmail, ref string response)
        {
            response = RefusalMessage;
            return false;
        }

        /// <summary>Updates the customer found by currentEmail: refused.</summary>
        public bool UpdateUser(string webServiceUrl, string currentEmail, string fullName, string email, string phone,
                               string fax, string unused, string company, string address, string resellerEmail,
                               string city, string resellerName, string postalCode, string country, string userData1,
                               string userData2, bool sendEmail, ref string response)
        {
            response = RefusalMessage;
            return false;
        }

        /// <summary>Looks customers up on the licence server: refused, so no customer is found.</summary>
        public DataSet GetCustomersInfo(string webServiceUrl, string column, string comparison, string value, ref string response)
        {
            response = RefusalMessage;
            DataSet customers = new DataSet();
            customers.Tables.Add(new DataTable("Customers"));
            return customers;
        }

        public bool IsEvaluation()
        {
            return false;
        }

        public bool IsFeatureEnabledEx(int feature, int subFeature)
        {
            return false;
        }
    }
}
