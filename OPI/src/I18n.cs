/*
 * Looks up localised UI strings in .resx files. Init loads the set for the application language
 * and, when it differs, the set for the default language. The _ method then returns the
 * current-language string, falls back to the default set, and finally replaces product placeholder
 * tokens. Init must run first: _ reads the current set without a null check, so before Init it
 * ends in the catch and returns null. I18nMessage separately holds a string-to-string
 * XmlSerializableDictionary.
 */
using System;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
namespace OPI
{
    /// <summary>
    /// Gestion de l'internationalisation
    /// </summary>
    public static class I18n
    {
        /// <summary>
        /// Picks between two name sets for one product in customisation; it is set only by Init.
        /// </summary>
        static bool _isZalriroPro;
        /// <summary>
        /// Selects which replacements customisation applies. It must match a switch label exactly,
        /// including case.
        /// </summary>
        static string _productName;
        /// <summary>
        /// le chemin des fichiers des langues
        /// </summary>
        static string _i18nPath;

        /// <summary>
        /// la langue de l'application exemple Fr,Ge,It,En...
        /// </summary>
        static string _applicationLang;

        /// <summary>
        /// la langue de l'application exemple Fr,Ge,It,En...
        /// </summary>
        public static string ApplicationLang
        {
            // The getter throws NullReferenceException until Init or the setter has stored a
            // value. Setting the property does not reload any resource set; only Init loads
            // resources.
            get { return _applicationLang.ToUpper(); }
            set { _applicationLang = value.ToUpper(); }
        }


        /// <summary>
        /// la langue par defaut de l'application exemple Fr,Ge,It,En...
        /// </summary>
        static string _defaultLang;

        /// <summary>
        /// le resource set en fonction de la langue courante
        /// </summary>
        static ResXResourceSet resxCurrentCulture;

        /// <summary>
        /// le resource set en fonction de la langue par defaut
        /// </summary>
        static ResXResourceSet resxDefaultCulture;

        #region methodes
        /// <summary>
        /// i18nPath is a composite format string whose {0} receives a language code. Exceptions are
        /// logged, and fields assigned before the failure keep their new values.
        /// </summary>
        public static void Init(string applicationLang, string defaultLang, string i18nPath, string productName,bool isZalriroPro)
        {
            try
            {
                _defaultLang = defaultLang.ToUpper();
                _applicationLang = applicationLang.ToUpper();
                _i18nPath = i18nPath;
                _isZalriroPro = isZalriroPro;
                _productName = productName;
                // Formats with applicationLang as passed, while LoadDefaultResources uses the
                // upper-cased default. With the pattern "i18n_{0}.resx", "fr" and "en" load
                // "i18n_fr.resx" and "i18n_EN.resx".
                resxCurrentCulture = new ResXResourceSet(string.Format(i18nPath, applicationLang));
                // Compared before upper-casing, so "fr" and "FR" count as different and both sets
                // load. When they are equal, the default set waits until _ needs a fallback.
                if (applicationLang != defaultLang)
                {
                    LoadDefaultResources();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(I18n), ex);
            }
        }

        /// <summary>
        /// Called eagerly by Init or lazily by _ on the first string missing from the current set.
        /// </summary>
        private static void LoadDefaultResources()
        {
            resxDefaultCulture = new ResXResourceSet(string.Format(_i18nPath, _defaultLang));
        }
        /// <summary>
        /// retourne la chaine correspondant à l'id pour la langue en cours
        /// </summary>
        /// <param name="id">l'id de la chaine</param>
        /// <returns></returns>
        public static string _(string id)
        {
            // A null or empty id skips the lookup; res stays empty and customisation returns an
            // empty string.
            string res = string.Empty;
            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    // GetString returns null for an id absent from the file, which triggers the
                    // fallback below.
                    res = resxCurrentCulture.GetString(id);
                    if (string.IsNullOrEmpty(res))
                    {
                        // Covers an Init that skipped loading because both languages matched; once
                        // loaded, the set is reused.
                        if (resxDefaultCulture == null)
                        {
                            LoadDefaultResources();
                        }
                        // If the default set also lacks the id, res stays null and customisation
                        // turns it into an empty string.
                        res = resxDefaultCulture.GetString(id);
                    }

                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", typeof(I18n), ex);
                    // A lookup exception returns null directly and bypasses customisation. Callers
                    // may therefore get null here, but an empty string for a missing id.
                    return null;
                }
            }

            res = customisation(res, _productName,_isZalriroPro);
            return res;
        }

        /// <summary>
        /// Replaces %PRODUCT NAME%, %COMPANY NAME%, %DMS NAME% and %WIZARD NAME% with names chosen
        /// by productName and isZalriroPro. An unrecognised productName leaves the tokens in the
        /// text.
        /// </summary>
        private static string customisation(string message,string productName,bool isZalriroPro)
        {
            try
            {
                if (string.IsNullOrEmpty(message))
                {
                    return string.Empty;
                }
                else
                {

                    // Skips the switch when no token is present. When any one token is present,
                    // all four are replaced for a matching product.
                    if (message.Contains("%PRODUCT NAME%") || message.Contains("%COMPANY NAME%") || message.Contains("%DMS NAME%") || message.Contains("%WIZARD NAME%"))
                    {
                        switch (productName)
                        {
                            case "SyviRio Scan XE":
                                {
                                    message = message.Replace("%PRODUCT NAME%", "SyviRio™ Scan XE");
                                    message = message.Replace("%DMS NAME%", "SyviRio™ Portal");
                                    message = message.Replace("%COMPANY NAME%", "SyviRio™");
                                    message = message.Replace("%WIZARD NAME%", "SyviRio™ Scan For You");
                                    break;
                                }
                            case "TORNENO Scan":
                                {
                                    // The flag changes only the product and DMS names; the company
                                    // and wizard names are the same in both branches.
                                    if (isZalriroPro)
                                    {
                                        message = message.Replace("%PRODUCT NAME%", "TORNENO Scan Pro");
                                        message = message.Replace("%DMS NAME%", "TORNENO Doc");
                                        message = message.Replace("%COMPANY NAME%", "Syvoza Jalnevo");
                                        message = message.Replace("%WIZARD NAME%", "TORNENO Scan");
                                    }
                                    else
                                    {
                                        message = message.Replace("%PRODUCT NAME%", "TORNENO Scan");
                                        message = message.Replace("%DMS NAME%", "TORNENO Cloud");
                                        message = message.Replace("%COMPANY NAME%", "Syvoza Jalnevo");
                                        message = message.Replace("%WIZARD NAME%", "TORNENO Scan");
                                    }
                                    break;
                                }
                            case "BL Scan":
                                {
                                    message = message.Replace("%PRODUCT NAME%", "BL Scan");
                                    message = message.Replace("%DMS NAME%", "BL GED");
                                    message = message.Replace("%COMPANY NAME%", "Zentenia Prilaren");
                                    // The wizard token is deleted for this product, and the spaces
                                    // around it stay.
                                    message = message.Replace("%WIZARD NAME%", "");
                                    break;
                                }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(I18n), ex);
            }

            // After an exception, the message is returned with whatever replacements were already
            // made.
            return message;

        }

        #endregion
    }

    /// <summary>
    /// Holds a string-to-string dictionary in Message. The constructor makes it non-null unless
    /// creating it throws.
    /// </summary>
    public class I18nMessage
    {
        private XmlSerializableDictionary<string, string> _message;
        public XmlSerializableDictionary<string, string> Message {
            get { return _message; }
            set { _message = value; }
        }
        public I18nMessage()
        {
            try
            {
                _message = new XmlSerializableDictionary<string, string>();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
    }
}
