/*
 * Translates application language keys such as LANG_FRE into the comma-separated engine language
 * names used for recognition. A static dictionary holds the key-to-name mapping, and some keys
 * expand to two names, for example German gives German and GermanNewSpelling.
 * GetOcrLanguagesFromAbbyy builds the final list from the OCR language preference, or from the
 * application culture when that preference yields an empty list. Refresh separately fills
 * EnabledLang from the langueocr preference.
 */
using OPI;
using System;
using System.Collections.Generic;

namespace ABBYYEngine
{
    /// <summary>
    /// Cette clase est la correspondace entre les langues Abbyy et les langues ce l'application
    /// </summary>
    public class AbbyyLanguageMap
    {
        /// <summary>
        /// Values that hold two comma-separated names are inserted whole, so one key selects both
        /// engine languages.
        /// </summary>
        private static string DUTCH = "Dutch";
        private static string GERMAN = "German,GermanNewSpelling";
        private static string FRENCH = "French";
        private static string ENGLISH = "English";
        private static string SPANISH = "Spanish";
        private static string GREEK = "Greek";
        private static string HUNGARIAN = "Hungarian";
        private static string SERBIAN = "SerbianLatin,SerbianCyrillic";
        private static string ICELANDIC = "Icelandic";
        private static string ROMANIAN = "Romanian,RomanianMoldavia";
        private static string SLOVAK = "Slovak";
        private static string BELARUS = "Belarusian";
        private static string ITALIAN = "Italian";
        private static string SLOVENIAN = "Slovenian";
        private static string BULGARIAN = "Bulgarian";
        private static string LATVIAN = "Latvian";
        private static string SWEDISH = "Swedish";
        private static string CROATIAN = "Croatian";
        private static string LITHUANIAN = "Lithuanian";
        private static string CZECH = "Czech";
        private static string DANISH = "Danish";
        private static string TURKISH = "Turkish";
        private static string NORWEGIAN = "Norwegian";
        private static string UKRAINIAN = "Ukrainian";
        private static string ESTONIAN = "Estonian";
        private static string POLISH = "Polish";
        private static string FINNISH = "Finnish";
        private static string PORTUGUESE = "PortugueseStandard,PortugueseBrazilian";
        private static string RUSSIAN = "Russian";
        // non latin languages
        private const string Japanese = "Japanese";
        private const string Thai = "Thai";
        private const string Korean = "Korean";
        private const string Vietnamese = "Vietnamese";
        private const string Chinese_Traditionnel = "ChineseTaiwan";
        private const string Chinese_Simplifie = "ChinesePRC";
        private const string ARABIC = "Arabic";

        /// <summary>
        /// Filled only by Refresh and null until it runs; GetOcrLanguagesFromAbbyy does not read
        /// it.
        /// </summary>
        public static List<string> EnabledLang = null;
        private static Dictionary<string, string> languageMap = new Dictionary<string, string>()
				{
				  {"LANG_FRE", FRENCH}, {"LANG_ENG", ENGLISH}, {"LANG_SPA", SPANISH}, {"LANG_GRE", GREEK},
				  {"LANG_DUT", DUTCH}, {"LANG_GER", GERMAN}, {"LANG_HUN", HUNGARIAN}, {"LANG_SRL", SERBIAN},
				  {"LANG_ICE", ICELANDIC}, {"LANG_LTN", ROMANIAN}, {"LANG_SLK", SLOVAK}, {"LANG_BEL", BELARUS},
				  {"LANG_ITA", ITALIAN}, {"LANG_SLN", SLOVENIAN}, {"LANG_BUL", BULGARIAN}, {"LANG_LAT", LATVIAN},
				  {"LANG_SWE", SWEDISH}, {"LANG_CRO", CROATIAN}, {"LANG_LIT", LITHUANIAN}, {"LANG_CZH", CZECH},
				  {"LANG_DAN", DANISH}, {"LANG_TUR", TURKISH}, {"LANG_NOR", NORWEGIAN}, {"LANG_UKR", UKRAINIAN},
				  {"LANG_EST", ESTONIAN}, {"LANG_POL", POLISH}, {"LANG_FIN", FINNISH}, {"LANG_POR", PORTUGUESE},
				  {"LANG_RUS", RUSSIAN}, {"LANG_JAP", Japanese}, {"LANG_THA", Thai},
				  {"LANG_KOR", Korean},{"LANG_VIT", Vietnamese},{"LANG_CHI_T", Chinese_Traditionnel},{"LANG_CHI_S", Chinese_Simplifie},
				  {"LANG_ARAB", ARABIC}
				};

        /// <summary>
        /// The key is trimmed before lookup, so " LANG_FRE" works; an unknown key throws
        /// KeyNotFoundException, and a null key throws before the lookup.
        /// </summary>
        public static string Get(string key)
        {
            return languageMap[key.Trim()];
        }
        public static void Refresh()
        {
            try

            {

                // Each call builds a new list that replaces the old one, so entries removed from
                // the preference disappear.
                EnabledLang = new List<string>();

                // Entries are separated by semicolons; blank entries and repeats are skipped, and
                // the repeat check compares the trimmed text.
                foreach (string strLanguage in PreferencesManager.GetValueOfAttribute("langueocr").Split(';'))
                {
                    if (!string.IsNullOrEmpty(strLanguage.Trim()) && !EnabledLang.Contains(strLanguage.Trim()))
                        EnabledLang.Add(strLanguage);

                }

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyLanguageMap), ex);
            }
        }
        public static string GetOcrLanguagesFromAbbyy(string appLang)
        {
            string ocrLangs = string.Empty;

            // Each key from the preference list must exist in languageMap, or Get throws, and
            // nothing in this method catches that exception.
            List<string> enabledLangs = DRADEZA.Utility.GetOcrListLanguagesFromPreference();
            if (enabledLangs.Count == 0)
            {
                // get lang value from appLanguage
                switch (appLang.ToUpper())
                {
                    case "FR-FR":
                        ocrLangs = Get("LANG_FRE");
                        break;
                    case "EN-GB":
                        ocrLangs = Get("LANG_ENG");
                        break;
                    case "ES-ES":
                        ocrLangs = Get("LANG_SPA");
                        break;
                    case "IT-IT":
                        ocrLangs = Get("LANG_ITA");
                        break;
                    case "DE-DE":
                        ocrLangs = Get("LANG_GER");
                        break;
                    case "CS-CZ":
                        ocrLangs = Get("LANG_CZH");
                        break;
                }

            }
            else
            {
                foreach (string language in enabledLangs)
                    ocrLangs += Get(language) + ",";
                // Removes the trailing comma: LANG_FRE and LANG_GER give
                // "French,German,GermanNewSpelling".
                ocrLangs = ocrLangs.Remove(ocrLangs.Length - 1, 1);
            }
            return ocrLangs;
        }
    }
}
