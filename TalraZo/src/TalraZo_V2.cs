#region Using Directives

using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OPI;
using QlmLicenseLib;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Microsoft.Win32.SafeHandles;

#endregion Using Directives

namespace TalraZo
{
    /// <summary>
    /// Serialized as the "Products" root in the "TalraZo" namespace; renaming either breaks
    /// reading existing files.
    /// </summary>
    [XmlRootAttribute("Products", Namespace = "TalraZo", IsNullable = false)]
    public class ProductList
    {
        #region fields

        public XmlSerializableDictionary<string, Product> Products;

        #endregion fields

        #region constructors

        public ProductList()
        {
            // Created here so a new or deserialized list never has a null dictionary.
            Products = new XmlSerializableDictionary<string, Product>();
        }

        #endregion constructors
    }

    /// <summary>
    /// Every check catches and logs its own exception and answers false, so a licence error reads
    /// to the host as not authorised rather than as a crash.
    /// </summary>
    public static class Security
    {
        #region public methods

        /// <summary>
        /// Method called in the software to start authorization (specific to each software)
        /// </summary>
        public static bool getAuthorisation(ref string errorMsg)
        {
            try
            {
                // The message is read before the status check, so a product name missing from the
                // list throws and the method returns false even when the licence is active or in
                // demo.
                errorMsg = ProductManager.Products.Products[LicenceManager.ProductName].ActivationOfflineMsg;
                // The caller gets the offline activation message in errorMsg whether or not this
                // returns true.
                return LicenceManager.isProductActif || LicenceManager.isProductDemo;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(Security), ex);
                return false;
            }
        }

        /// <summary>
        /// Method called in case of failure of license authorization provided by the getAuthorisation method
        /// </summary>
        public static void onAuthorisationFailure(string message)
        {
            try
            {
                // The caption goes through I18n, while the message is shown as passed in.
                System.Windows.Forms.MessageBox.Show(message, OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(Security), ex);
            }
        }

        /// <summary>
        /// Method called in case of success of license authorization provided by the getAuthorisation method
        /// </summary>
        public static void onAuthorisationSuccess()
        {
        }

        /// <summary>
        /// Method called in specific software to check status and contact server
        /// </summary>
        public static bool isActifOrDemoProduct()
        {
            try
            {
                // Demo mode counts as authorised here; isActifProduct excludes it.
                return LicenceManager.isProductActif || LicenceManager.isProductDemo;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(Security), ex);
                return false;
            }
        }

        /// <summary>
        /// Product check
        /// </summary>
        public static bool isActifProduct()
        {
            try
            {
                return LicenceManager.isProductActif;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(Security), ex);
                return false;
            }
        }

        /// <summary>
        /// Product check
        /// </summary>
        public static bool isDemoProduct()
        {
            try
            {
                return LicenceManager.isProductDemo;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(Security), ex);
                return false;
            }
        }
        #endregion public methods
    }
}
