/*
 * Brings the preference store to a complete state at startup and saves it. PreferencesManager is
 * bound to the preference file and email notifications are set up first. Then each key is read
 * and, only when it is missing or empty, given a fixed default, so values already stored are kept.
 * The queue keys differ: if the queue settings XML file exists, its values overwrite the stored
 * ones and the file is deleted. One saveParameters call follows these writes. After it, a
 * workspace config file is removed and a last default is set with true as third argument. Any
 * exception is logged and ends the pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OPI;
using System.Windows.Forms;

namespace DRADEZA
{
    /// <summary>
    /// Has no fields of its own. Everything it touches lives in the shared PreferencesManager
    /// store, so this class only decides which keys get which defaults, and in what order.
    /// </summary>
    public static class OBSPreferences
    {

        /// <summary>
        /// Has to run before other code reads these keys if they are to be filled. After a pass
        /// that ends without an exception, each key handled here has been given a value. A second
        /// run writes nothing for keys that already hold a value, because every default is guarded
        /// by a read of the current one. The queue keys are the only exception, and only while the
        /// queue settings file exists.
        /// </summary>
        public static void init()
        {
            // One try covers the whole pass, including PreferencesManager.init itself. An
            // exception from any call jumps to the catch at the end, so keys after the failing one
            // stay unset for this run. If the failure comes before saveParameters, that save is
            // skipped as well.
            try
            {

                // Initialisation des préférences générales
                OPI.PreferencesManager.init(OBSConst.PREFENRENCE_FILE);
                OPI.EmailNotificationManager.init();
                // These Debug traces bracket the early steps, so the log shows how far init got
                // before a failure.
                OPI.LogFileManager.Debug("after OPI.EmailNotificationManager.init", typeof(OBSPreferences), null);

                // Culture is resolved in priority order: a stored CURRENT_CULTURE wins, then the
                // application setting read through OPISettings.get, then the literal FR-FR. For
                // example, with nothing stored and an application setting of en-US, the key
                // becomes en-US. With both empty, it becomes FR-FR.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE")))
                {
                    LogFileManager.Debug("PREF_CURRENT_CULTURE", typeof(OBSPreferences), null);
                    string culture = OPI.OPISettings.get(OBSConst.APP_CONFIG_CULTURE);
                    if (String.IsNullOrEmpty(culture))
                    {
                        // Logged only on the fallback path, so the log shows when neither the
                        // store nor the application setting supplied a culture.
                        LogFileManager.Debug("APP_CONFIG_CULTURE", typeof(OBSPreferences), null);
                        OPI.PreferencesManager.SetAttributeValue("CURRENT_CULTURE", "FR-FR", false);
                    }
                    else
                    {
                        OPI.PreferencesManager.SetAttributeValue("CURRENT_CULTURE", culture, false);
                    }
                }
                OPI.LogFileManager.Debug("after PREF_CURRENT_CULTURE", typeof(OBSPreferences), null);

                // From here on each block follows the same rule: read the key and write the
                // default only when the result is null or empty. Every value is stored as a
                // string, so booleans become the text true or false and numbers become their
                // digits; readers have to parse them back.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("SSL_MFP")))
                {
                    OPI.PreferencesManager.SetAttributeValue("SSL_MFP", "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("PREF_DMS_TIMEOUT_REST")))
                {
                    OPI.PreferencesManager.SetAttributeValue("PREF_DMS_TIMEOUT_REST", "100000", false);
                }

                // The default network interface comes from the machine. It is the first entry
                // returned by GetInterfacesReseaux, or an empty string when that list is null or
                // has no entries.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("NAMECARTE_IP")))
                {
                    List<string> lInterfaces = OPI.Utils.GetInterfacesReseaux();
                    if (lInterfaces != null && lInterfaces.Count > 0)
                    {
                        OPI.PreferencesManager.SetAttributeValue("NAMECARTE_IP", OPI.Utils.GetInterfacesReseaux()[0], false);
                    }
                    else
                    {
                        // An empty string still fails the IsNullOrEmpty check above. On a machine
                        // with no interfaces, the lookup is therefore repeated on every init until
                        // a non-empty value gets stored.
                        OPI.PreferencesManager.SetAttributeValue("NAMECARTE_IP", "", false);
                    }
                }

                // The three centralised-list keys default to off, with a fixed database type
                // string and editing disallowed. Each key is checked on its own, so a store
                // holding only some of them keeps those and gets defaults for the rest.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("listecentraliser")))
                {
                    OPI.PreferencesManager.SetAttributeValue("listecentraliser", "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized")))
                {
                    OPI.PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact", false);
                }


                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("autoriser_edition_listecentraliser")))
                {
                    OPI.PreferencesManager.SetAttributeValue("autoriser_edition_listecentraliser", "false", false);
                }

                // Checked against null only, not empty. An empty OCR language list already in the
                // store is kept as it is. The default list, language codes each followed by a
                // semicolon, is written only when the key is absent.
                if (OPI.PreferencesManager.GetValueOfAttribute("langueocr") == null)
                {
                    OPI.PreferencesManager.SetAttributeValue("langueocr", "LANG_GER;LANG_ENG;LANG_SPA;LANG_FRE;LANG_ITA;LANG_POR;", false);
                }


                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("ActivationInfoBulles")))
                {
                    OPI.PreferencesManager.SetAttributeValue("ActivationInfoBulles", "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("TAUX_LAD_MANAGER")))
                {
                    OPI.PreferencesManager.SetAttributeValue("TAUX_LAD_MANAGER", "50", false);
                }

                // Port defaults are text like the rest, so code reading OPENAPI_PORT, and PORT_TCP
                // further on, must convert them to numbers itself.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("OPENAPI_PORT")))
                {
                    OPI.PreferencesManager.SetAttributeValue("OPENAPI_PORT", "8001", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("IsServiceMode")))
                {
                    OPI.PreferencesManager.SetAttributeValue("IsServiceMode", "false", false);
                }

                // The two filter defaults are sets of single characters: slash, hyphen and dot for
                // dates, and dot and comma for numbers.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("OBS_FILTER_DATE")))
                {
                    OPI.PreferencesManager.SetAttributeValue("OBS_FILTER_DATE", "/-.", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("OBS_FILTER_NUMERIC")))
                {
                    OPI.PreferencesManager.SetAttributeValue("OBS_FILTER_NUMERIC", ".,", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("NBR_MAX_DOC_TO_INDEX_MANAGER")))
                {
                    OPI.PreferencesManager.SetAttributeValue("NBR_MAX_DOC_TO_INDEX_MANAGER", "20", false);
                }


                // This key name contains a space, and any reader must use exactly the same text,
                // space included, to find the value.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("WF_FACTURES FOURNISSEURS")))
                {
                    OPI.PreferencesManager.SetAttributeValue("WF_FACTURES FOURNISSEURS", "FACTURES FOURNISSEURS", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("XPRESS_DOCUMENT_TYPE_INDEX")))
                {
                    OPI.PreferencesManager.SetAttributeValue("XPRESS_DOCUMENT_TYPE_INDEX", "Document type", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("XPRESS_DATE_INDEX")))
                {
                    OPI.PreferencesManager.SetAttributeValue("XPRESS_DATE_INDEX", "date", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("XPRESS_COMMENT_INDEX")))
                {
                    OPI.PreferencesManager.SetAttributeValue("XPRESS_COMMENT_INDEX", "comment", false);
                }

                // The ICR and OCR thresholds both default to 50 but are separate keys, so changing
                // one leaves the other as it is.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("ICR_THRESHOLD")))
                {
                    OPI.PreferencesManager.SetAttributeValue("ICR_THRESHOLD", "50", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("OCR_THRESHOLD")))
                {
                    OPI.PreferencesManager.SetAttributeValue("OCR_THRESHOLD", "50", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("OCR_PAGES")))
                {
                    OPI.PreferencesManager.SetAttributeValue("OCR_PAGES", "10", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("AUTOROTATION_DURING_OCR")))
                {
                    OPI.PreferencesManager.SetAttributeValue("AUTOROTATION_DURING_OCR", "false", false);
                }

                // Récupération des paramètres pour OBSCANQueue
                if (System.IO.File.Exists(OBSConst.MSQ_Settings))
                {
                    // Récupération des données de la file utilisée par OBScan
                    // On utilise plus que le xml des settings d'OBScan pour OBScanQueue
                    // Les nouvelles données sont disponibles dans le XMl des préférences
                    MSMQSettings mSMQSettings = ObjectXMLSerializer<MSMQSettings>.Load(OBSConst.MSQ_Settings);
                    // When the queue settings XML file exists, its values are migrated. The queue
                    // name, try count and periodicity are copied from the loaded object without
                    // any empty check, overwriting stored values. The file is deleted right after,
                    // so this branch runs at most once per file. Until saveParameters below runs,
                    // the migrated values are held only by PreferencesManager and not written
                    // back.
                    OPI.PreferencesManager.SetAttributeValue("OBS_QUEUE", mSMQSettings.QueueName, false);
                    OPI.PreferencesManager.SetAttributeValue("MAX_TRY_TIMES", mSMQSettings.MaxTryTimes.ToString(), false);
                    OPI.PreferencesManager.SetAttributeValue("PERIODICITY", mSMQSettings.Periodicity.ToString(), false);
                    // REFRESH_TIME and MAX_NB_MAIL are set to 10 here regardless of what the store
                    // already held.
                    OPI.PreferencesManager.SetAttributeValue("REFRESH_TIME", "10", false);
                    OPI.PreferencesManager.SetAttributeValue("MAX_NB_MAIL", "10", false);

                    // Suppression du fichier xml des propriétes de l'OBScanQueue
                    Utility.DeleteFile(OBSConst.MSQ_Settings);
                }
                else
                {
                    // Without the file, each queue key gets its default only when missing or
                    // empty, like the rest of init. After a migration has deleted the file, every
                    // later run takes this path.
                    if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("OBS_QUEUE")))
                    {
                        // The backslashes are escaped in the C# literal, so the stored queue path
                        // holds single backslashes.
                        OPI.PreferencesManager.SetAttributeValue("OBS_QUEUE", ".\\private$\\OBScanQueue", false);
                    }

                    if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("MAX_TRY_TIMES")))
                    {
                        OPI.PreferencesManager.SetAttributeValue("MAX_TRY_TIMES", "50", false);
                    }

                    if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("PERIODICITY")))
                    {
                        OPI.PreferencesManager.SetAttributeValue("PERIODICITY", "15", false);
                    }

                    if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("REFRESH_TIME")))
                    {
                        OPI.PreferencesManager.SetAttributeValue("REFRESH_TIME", "10", false);
                    }

                    if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("MAX_NB_MAIL")))
                    {
                        OPI.PreferencesManager.SetAttributeValue("MAX_NB_MAIL", "10", false);
                    }
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("MAX_INDEX_FILE_NAME2INDEX")))
                {
                    OPI.PreferencesManager.SetAttributeValue("MAX_INDEX_FILE_NAME2INDEX", "8", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("AUTHORIZED_CHARS_FILE_NAME2INDEX")))
                {
                    // The default set of authorised characters starts with a space, so trimming
                    // this value would drop one of the allowed characters.
                    OPI.PreferencesManager.SetAttributeValue("AUTHORIZED_CHARS_FILE_NAME2INDEX", " +-_", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("PORT_TCP")))
                {
                    OPI.PreferencesManager.SetAttributeValue("PORT_TCP", "1069", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("IsNotListEditable")))
                {
                    OPI.PreferencesManager.SetAttributeValue("IsNotListEditable", "true", false);
                }
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("AddItemToFixeDepthList")))
                {
                    OPI.PreferencesManager.SetAttributeValue("AddItemToFixeDepthList", "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("ICR_VALUE_1")))
                {
                    OPI.PreferencesManager.SetAttributeValue("ICR_VALUE_1", "5", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("ICR_VALUE_2")))
                {
                    OPI.PreferencesManager.SetAttributeValue("ICR_VALUE_2", "6", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("showsavealldoc")))
                {
                    OPI.PreferencesManager.SetAttributeValue("showsavealldoc", "true", false);
                }

                // This default comes from an OBSConst member rather than a literal, so the stored
                // text is whatever that constant holds at the time of the first run.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute("AbbyyTempFolder")))
                {
                    OPI.PreferencesManager.SetAttributeValue("AbbyyTempFolder", OBSConst.PrefAbbyyTempFolderDefault, false);
                }


                // From here on, key names come from OBSConst members. Changing the text of such a
                // constant makes values saved under the old name unreachable, and the default is
                // written again under the new name. The accuracy and speed pair starts as accuracy
                // on and speed off. Each is checked separately, so a store holding only one of
                // them still gets the other's default.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.TextExtractionAccuracy)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.TextExtractionAccuracy, "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.TextExtractionSpeed)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.TextExtractionSpeed, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DocumentConversionProfile)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DocumentConversionProfile, "DocumentConversion_Speed", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DocumentArchivingProfile)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DocumentArchivingProfile, "DocumentArchiving_Speed", false);
                }

                // Same pattern for this pair: speed off and balanced on, each defaulted on its
                // own.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PESMaxSpeed)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PESMaxSpeed, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PESBalanced)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PESBalanced, "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DetectPictures)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DetectPictures, "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DetectTables)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DetectTables, "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DetectVectorGraphics)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DetectVectorGraphics, "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.EnableTextExtractionMode)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.EnableTextExtractionMode, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.ProhibitModelAnalysis)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.ProhibitModelAnalysis, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.AggressiveTableDetection)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.AggressiveTableDetection, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.ModifyImageDocument_IndexManagerPro)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.ModifyImageDocument_IndexManagerPro, "false", false);
                }

                // Stretch ratios are stored with a dot as decimal separator, as in 1.5 and 1.0.
                // Parsing them under a culture that uses a comma would not read them as intended.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.StretchRatio_IndexManagerPro)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.StretchRatio_IndexManagerPro, "1.5", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.ModifyImageDocument_BarcodeDetection)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.ModifyImageDocument_BarcodeDetection, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.StretchRatio_BarcodeDetection)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.StretchRatio_BarcodeDetection, "1.0", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.EnableAggressiveTextExtraction)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.EnableAggressiveTextExtraction, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DetectMatrixPrinter)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DetectMatrixPrinter, "true", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.FastObjectsExtraction)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.FastObjectsExtraction, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DetectTextOnPictures)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DetectTextOnPictures, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.BalancedMode)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.BalancedMode, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DetectFontFormattingAtPageLevel)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DetectFontFormattingAtPageLevel, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_PREFILL_DATE_INDEX)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_PREFILL_DATE_INDEX, "true", false);
                }


                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_MaxDropDownItems_IndexList)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_MaxDropDownItems_IndexList, "8", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_BarCodeSeparator)))
                {
                    // The default barcode separator value lists single characters joined by pipe
                    // characters.
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_BarCodeSeparator, "+|-|*|/|_|;", false);
                }

                // The empty-page detection keys are independent of one another. A store may end up
                // with a mix of user values and defaults, each filled only where missing.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.EmptyPageDetectionParams_MaxAlphabetLetters)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.EmptyPageDetectionParams_MaxAlphabetLetters, "2", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.EmptyPageDetectionParams_MaxBlackPercentage)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.EmptyPageDetectionParams_MaxBlackPercentage, "-1", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.EmptyPageDetectionParams_MaxTextObjects)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.EmptyPageDetectionParams_MaxTextObjects, "2", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_UseFastBinarization)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PrepareImageMode_UseFastBinarization, "false", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_OverwriteResolution)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PrepareImageMode_OverwriteResolution, "false", false);
                }

                // X and Y resolution both default to 300 but are separate keys, so one can be
                // changed without the other.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_XResolution)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PrepareImageMode_XResolution, "300", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PrepareImageMode_YResolution)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PrepareImageMode_YResolution, "300", false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.CorrectSkew)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.CorrectSkew, "false", false);
                }

                // Like langueocr, only a null value triggers the default. An empty replacement
                // setting already stored therefore survives every restart.
                if (OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_INDEXVALUE_CARACTER_TOREPLACE_ILLEGALCARACTERS) == null)
                {
                    OPI.PreferencesManager.SetAttributeValue(
                            OBSConst.PREF_OBS_INDEXVALUE_CARACTER_TOREPLACE_ILLEGALCARACTERS,
                            OBSConst.PREF_OBS_CARACTER_TOREPLACE_ILLEGALCARACTERS_DEFAULT, false);
                }

                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_OCR_USE_DICTIONARY)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_OCR_USE_DICTIONARY, "false", false);
                }


                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ABBYY_ARABIC_LICENSE)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_ABBYY_ARABIC_LICENSE, "false", false);
                }
                // Runs only after every default and migrated value above is in place. If an
                // exception occurs earlier, control jumps to the catch and this call is not
                // reached.
                OPI.PreferencesManager.saveParameters();

                // The config file in the workspace folder is deleted on each run where it is
                // found. Because this comes after saveParameters, a failure here does not stop the
                // preferences from being saved.
                if (File.Exists(OBSConst.OBS_WORKSPACE_FOLDER + "\\SolleLor.exe.config"))
                {
                    Utility.DeleteFile(OBSConst.OBS_WORKSPACE_FOLDER + "\\SolleLor.exe.config");
                }

                // This default comes after the saveParameters call and is the only
                // SetAttributeValue in init that passes true as its third argument.
                if (String.IsNullOrEmpty(OPI.PreferencesManager.GetValueOfAttribute(OBSConst.DESTINATION_DELETED_PAGE_INDEXMANAGERPRO)))
                {
                    OPI.PreferencesManager.SetAttributeValue(OBSConst.DESTINATION_DELETED_PAGE_INDEXMANAGERPRO, "Cancel", true);
                }
            }
            catch (Exception e)
            {
                // Logs with an empty message and swallows the exception, so callers of init get no
                // failure signal and must rely on the log.
                LogFileManager.Error(String.Empty, typeof(OBSPreferences), e);
            }

        }

    }
}
