// The share login helper of the Windows folder output, written from its callers (the settings
// check and the copy to a remote folder, each in a using block). There is no share login on this
// system (Windows connects a share with the given login): it answers whether the folder can be
// reached as it is (a local or mounted folder), which is what the caller goes on to use.
using System;
using System.IO;

namespace OBSPluginOutputWindowsFolder
{
    public class UNCAccessWithCredentials : IDisposable
    {
        /// <summary>
        /// True when the folder can be reached; the login, domain and password are not used.
        /// </summary>
        public bool NetUseWithCredentials(string uncPath, string user, string domain, string password)
        {
            try
            {
                return !string.IsNullOrEmpty(uncPath) && Directory.Exists(uncPath.Trim());
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Nothing was connected, so there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
