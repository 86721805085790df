/*
 * Builds the shared WebProxy from proxy settings persisted through PreferencesManager, which must
 * be initialized first; otherwise reads return null and writes are only logged. Init first fills
 * missing settings, then chooses an explicit or system-default proxy, then attaches credentials.
 * That order matters because credentials are written onto the Proxy object created by the earlier
 * step. The two Verify methods send a request through Proxy and report whether the server answered
 * OK.
 */
using System;
using System.Net;

namespace OPI
{
    public static class ProxyManager
    {
        /// <summary>
        /// Keys under which the proxy settings sit in the preferences dictionary. Renaming one
        /// leaves values already saved under the old key unread.
        /// </summary>
        static string PREF_PROXY_ADDRESS = "PROXY_ADDRESS";
        static string PREF_PROXY_USER = "PROXY_USER";
        static string PREF_PROXY_USE = "PROXY_USE";        
        static string PREF_PROXY_PWD = "PROXY_PWD";
        static string PREF_PROXY_PORT = "PROXY_PORT";
        static string PREF_PROXY_DOMAIN = "PROXY_DOMAIN";

        /// <summary>
        /// Replaced wholesale by updateProxyParameters and LoadDefaultProxy, and null until one of
        /// them succeeds. The Verify methods use whatever it holds at call time.
        /// </summary>
        public static WebProxy Proxy;

        /// <summary>
        /// Each setter goes through PreferencesManager.SetAttributeValue, which rewrites the
        /// preferences file only when the stored value actually changes.
        /// </summary>
        public static string PROXY_ADDRESS { get { return PreferencesManager.GetValueOfAttribute(PREF_PROXY_ADDRESS); } set { PreferencesManager.SetAttributeValue(PREF_PROXY_ADDRESS, value); } }
        public static string PROXY_USER { get { return PreferencesManager.GetValueOfAttribute(PREF_PROXY_USER); } set { PreferencesManager.SetAttributeValue(PREF_PROXY_USER, value); } }
        /// <summary>
        /// This property stores the password in its EncryptionDecryption-encrypted form and
        /// decrypts it on every read.
        /// </summary>
        public static string PROXY_PWD { get { return EncryptionDecryption.DecryptString(PreferencesManager.GetValueOfAttribute(PREF_PROXY_PWD)); } set { PreferencesManager.SetAttributeValue(PREF_PROXY_PWD, EncryptionDecryption.EncryptString(value)); } }
        public static string PROXY_DOMAIN { get { return PreferencesManager.GetValueOfAttribute(PREF_PROXY_DOMAIN); } set { PreferencesManager.SetAttributeValue(PREF_PROXY_DOMAIN, value); } }
        public static string PROXY_PORT { get { return PreferencesManager.GetValueOfAttribute(PREF_PROXY_PORT); } set { PreferencesManager.SetAttributeValue(PREF_PROXY_PORT, value); } }
        public static string PROXY_USE { get { return PreferencesManager.GetValueOfAttribute(PREF_PROXY_USE); } set { PreferencesManager.SetAttributeValue(PREF_PROXY_USE, value); } }



        #region "Methods"

        /// <summary>
        /// Initialize Proxy Manager
        /// </summary>
        public static void Init()
        {
            try
            {
                initPreferences();
                updateProxyParameters();
                updateProxyCredentials();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
            }
        }

        /// <summary>
        /// Initialize Proxy preferences
        /// </summary>
        public static void initPreferences()
        {
            try
            {
                // PROXY_USE is reset to "False" when empty as well as when missing. The other
                // settings are filled only when missing, so a stored empty string stays as it is.
                if (string.IsNullOrEmpty(PROXY_USE))
                    PROXY_USE = false.ToString();
                if (PROXY_ADDRESS == null)
                    PROXY_ADDRESS = "";
                if (PROXY_USER == null)
                    PROXY_USER = "";
                // A missing password is written through PROXY_PWD, so what gets stored is the
                // encrypted form of an empty string.
                if (PROXY_PWD == null)
                    PROXY_PWD = "";
                if (PROXY_DOMAIN == null)
                    PROXY_DOMAIN = "";
                if (PROXY_PORT == null)
                    PROXY_PORT = "";
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
            }
        }

        /// <summary>
        /// Load Default Proxy Parameters
        /// </summary>
        public static void LoadDefaultProxy()
        {
            try
            {
                // GetDefaultProxy replaces the empty instance just created with the system's
                // configured proxy. The process user's default credentials are then attached,
                // which updateProxyCredentials checks for by reference.
                Proxy = new WebProxy();
                Proxy = WebProxy.GetDefaultProxy();
                Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
            }
        }


        /// <summary>
        /// Test if authenticated URL is valid 
        /// </summary>
        public static Boolean VerifyAuthenticatedURLConnection(string url, string user, string pwd)
        {
            // The given user and password go to the target server, not to the proxy. Any
            // exception, such as a 401 answer or a timeout, is logged and reported as false.
            var prox = Proxy;
            try
            {
                System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                myReq.Proxy = prox;
                myReq.Credentials = new System.Net.NetworkCredential(user, pwd);
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)myReq.GetResponse();
                response.Close();
                // True only when the status description equals "ok" ignoring case; any other
                // description gives false.
                if (response.StatusDescription.ToLower() == "ok")
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
                return false;
            }
        }

        /// <summary>
        /// Test if URL is valid 
        /// </summary>
        public static Boolean VerifyURLConnection(string url)
        {
            var prox = Proxy;
            try
            {
                System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                myReq.Proxy = prox;
                // Here the proxy's own credentials are also sent to the target server. If Proxy is
                // still null this line throws, and the method returns false.
                myReq.Credentials = Proxy.Credentials;
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)myReq.GetResponse();
                response.Close();
                if (response.StatusDescription.ToLower() == "ok")
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
                return false;
            }
        }

        /// <summary>
        /// Update Proxy Credentials
        /// </summary>
        public static void updateProxyCredentials()
        {
            try
            {
                // Domain credentials need user, password and domain, and without a domain only
                // user and password are used. Anything else sets empty credentials, unless the
                // default ones from LoadDefaultProxy are in place.
                if (!string.IsNullOrEmpty(PROXY_USER) &&
                    !string.IsNullOrEmpty(PROXY_PWD) &&
                    !string.IsNullOrEmpty(PROXY_DOMAIN))
                {
                    Proxy.Credentials = new System.Net.NetworkCredential(PROXY_USER, PROXY_PWD, PROXY_DOMAIN);
                }
                else if (!string.IsNullOrEmpty(PROXY_USER) &&
                   !string.IsNullOrEmpty(PROXY_PWD) &&
                   string.IsNullOrEmpty(PROXY_DOMAIN))
                {
                    Proxy.Credentials = new System.Net.NetworkCredential(PROXY_USER, PROXY_PWD);
                }
                else if (Proxy.Credentials != System.Net.CredentialCache.DefaultCredentials)
                {
                    Proxy.Credentials = new System.Net.NetworkCredential();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
            }
        }

        /// <summary>
        /// Update Proxy parameters
        /// </summary>
        public static void updateProxyParameters()
        {
            try
            {
                if (!string.IsNullOrEmpty(PROXY_ADDRESS) && !string.IsNullOrEmpty(PROXY_PORT))
                {
                    Proxy = new WebProxy(PROXY_ADDRESS, Int32.Parse(PROXY_PORT));
                }
                else if (!string.IsNullOrEmpty(PROXY_ADDRESS) && string.IsNullOrEmpty(PROXY_PORT))
                {
                    Proxy = new WebProxy(PROXY_ADDRESS);
                }
                else
                {
                    LoadDefaultProxy();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(ProxyManager), ex);
            }
        }
        #endregion
    }
}
