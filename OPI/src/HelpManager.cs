/*
 * Builds a help address from a base URL, product, upper-cased language and extension. When
 * Utils.CheckThisUrl accepts the address, it opens with the system's default handler; otherwise a
 * localised message naming the address is shown. Any exception, such as a malformed address or a
 * null argument, is logged and swallowed.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace OPI
{
    /// <summary>
    /// Manage the help (online)
    /// </summary>
    public static class HelpManager
    {
        /// <summary>
        /// Get the help from the web with Extension
        /// </summary>
        /// <param name="baseUrl">the base url</param>
        /// <param name="product">the product (scan,doc2pdf,...)</param>
        /// <param name="lang">the lang (fr,it,ge,en,...)</param>
        /// <param name="extension">the extension: html,pdf,...</param>
        public static void ShowOnlineHelp(string baseUrl, string product, string lang, string extension)
        {
            try
            {
                if(!baseUrl.EndsWith("/"))
                {
                    baseUrl += "/";
                }
                // Example: base "B/", product "scan", lang "fr", extension ".html" gives
                // "B/scan/FR.html". Nothing is inserted between the language and the extension.
                string url = baseUrl + product + "/" + lang.ToUpper() + extension;

                // Only an empty product and empty language plus extension produce a trailing "//".
                // For example, "B/" + "" + "/" gives "B//", which is cut to "B".
                if (url.EndsWith("//"))
                {
                    url = url.Remove(url.Length - 2);
                }

                // A relative or malformed address throws UriFormatException here, which the catch
                // logs.
                Uri urlU = new Uri(url);

                if (Utils.CheckThisUrl(urlU))
                {
                    Process.Start(urlU.AbsoluteUri);
                }
                else
                {
                    // The message template receives the Uri as its {0} argument.
                    MessageBox.Show(string.Format(I18n._("HelpManager.nohelp.message"), urlU), I18n._("HelpManager.nohelp.titre"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(HelpManager), ex);
            }
        }
    }

}
