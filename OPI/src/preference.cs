/*
 * Keeps preferences as one shared in-memory string-to-string dictionary, loaded from and saved to
 * an XML file through ObjectXMLSerializer. init must run first. It records the file path, then
 * either saves the current set when the file is missing or loads the file with up to ten retries
 * half a second apart. Setters change the dictionary and, by default or on request, rewrite the
 * whole file using the same retry pattern. Public methods log and swallow their exceptions, so
 * calls made before init fail silently and reads return null.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.Versioning;
using System.Xml.Serialization;

namespace OPI
{
    // Class modelling the xml file that describes the preferences
    [XmlRoot("Preferences", Namespace = "SyviRio", IsNullable = false)]
    public class Preferences
    {
        /// <summary>
        /// A public field so that XmlSerializer includes it. A newly constructed instance starts
        /// with an empty dictionary.
        /// </summary>
        public XmlSerializableDictionary<string, string> PreferencesSettings;
        public Preferences()
        {
            this.PreferencesSettings = new XmlSerializableDictionary<string, string>();
        }
    }

    // Preferences manager class
    public static class PreferencesManager
    {
        // Private ints
        static int maxTryTimes = 10;
        /// <summary>
        /// With 10 attempts and a 500 ms pause after each failure, a load or save that keeps
        /// failing blocks the calling thread for at least 5 seconds (10 × 500 ms).
        /// </summary>
        static int waitingTimeMs = 500;

        // Private vars
        static Preferences _preferences;
        static string _preferencesFile;
        /// <summary>
        /// Set by init when loading gave up on an IOException. While it is true, saveParameters
        /// writes nothing, so the unreadable file is not overwritten with empty settings.
        /// </summary>
        static bool _preferencesLoadFailed;

        // Manager initialisation
        public static void init(string preferencesFile)
        {
            try
            {
                _preferencesFile = preferencesFile;
                // Clearing the flag on every init means a new init re-enables saving after an
                // earlier lock has gone.
                _preferencesLoadFailed = false;

                if (!File.Exists(_preferencesFile))
                {
                    // When the file is missing, settings kept from a previous init stay in place;
                    // only a null or empty dictionary is replaced. Calling init with a second,
                    // absent path therefore copies the first file's settings into it.
                    if (_preferences == null)
                    { _preferences = new Preferences(); }
                    if (_preferences.PreferencesSettings == null || _preferences.PreferencesSettings.Count == 0)
                    { _preferences.PreferencesSettings = new XmlSerializableDictionary<string, string>(); }
                    saveParameters();
                }
                else
                {
                    int _tryTime = 0;
                    bool _resultLoadParameters = false;
                    Exception lastLoadError = null;
                    // Each failed attempt is logged with its attempt number and followed by a 500
                    // ms pause, including the last one before giving up.
                    while (!_resultLoadParameters && _tryTime < maxTryTimes)
                    {
                        try
                        {
                            _tryTime++;
                            // _preferences is assigned only on a successful load, so a failed
                            // attempt leaves the previous set in place until the fallback below.
                            _preferences = ObjectXMLSerializer<Preferences>.Load(_preferencesFile);
                            _resultLoadParameters = true;
                        }
                        catch (Exception e)
                        {
                            lastLoadError = e;
                            LogFileManager.Error(String.Format("Load Preferences file: TryTime =  {0}", _tryTime), typeof(PreferencesManager), e);
                            Thread.Sleep(waitingTimeMs);
                        }
                    }
                    // When every try fails, the manager continues with empty settings so reads
                    // return null. A file held by another process is not written until the next
                    // init; a file that opens but does not parse is rewritten by the next save.
                    if (!_resultLoadParameters)
                    {
                        // Only the last attempt's exception counts. If earlier tries hit a lock
                        // but the tenth fails to parse, saving stays enabled.
                        _preferencesLoadFailed = lastLoadError is IOException;
                        _preferences = new Preferences();
                        _preferences.PreferencesSettings = new XmlSerializableDictionary<string, string>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PreferencesManager), ex);
            }
        }

        // Preferences parameters save
        public static void saveParameters()
        {
            int _tryTime = 0;
            bool _resultSave = false;

            // With no preferences loaded, or after a load that failed on a lock, the save is
            // skipped silently. If all ten attempts fail, only the logged errors record it, and
            // the in-memory values stay changed.
            if (_preferences != null && !_preferencesLoadFailed)
            {
                while (!_resultSave && _tryTime < maxTryTimes)
                {
                    try
                    {
                        _tryTime++;
                        ObjectXMLSerializer<Preferences>.Save(_preferences, _preferencesFile);
                        _resultSave = true;
                    }
                    catch (Exception e)
                    {
                        LogFileManager.Error(String.Format("Save Preferences file: TryTime =  {0}", _tryTime), typeof(PreferencesManager), e);
                        Thread.Sleep(waitingTimeMs);
                    }
                }
            }
        }

        // Set Preference attribute value with save
        public static void SetAttributeValue(string attribute, string value)
        {
            try
            {
                // A save happens only when the value changes. An existing non-null value equal to
                // the new one is left alone, while a stored null or a new key is always written.
                // For example, setting PROXY_USE to "False" twice saves once.
                if (_preferences.PreferencesSettings.ContainsKey(attribute))
                {
                    if (_preferences.PreferencesSettings[attribute] != null)
                    {
                        // Replacing a non-null value with null still counts as a change: Equals
                        // returns false, so null is stored and saved.
                        if (!_preferences.PreferencesSettings[attribute].Equals(value))
                        {
                            _preferences.PreferencesSettings[attribute] = value;
                            saveParameters();
                        }
                    }
                    else
                    {
                        _preferences.PreferencesSettings[attribute] = value;
                        saveParameters();
                    }
                }
                else
                {
                    _preferences.PreferencesSettings.Add(attribute, value);
                    saveParameters();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Format("Attribut=\"{0}\" et Valeur=\"{1}\"", attribute, value), typeof(PreferencesManager), ex);
            }
        }

        // Set Preference attribute value with save option
        public static void SetAttributeValue(string attribute, string value, Boolean saveAfterSet)
        {
            try
            {
                // Same rules as the overload above, except the file is written only when
                // saveAfterSet is true. Several changes can be made with false and written once
                // through saveParameters.
                if (_preferences.PreferencesSettings.ContainsKey(attribute))
                {
                    if (_preferences.PreferencesSettings[attribute] != null)
                    {
                        if (!_preferences.PreferencesSettings[attribute].Equals(value))
                        {
                            _preferences.PreferencesSettings[attribute] = value;
                            if (saveAfterSet) { saveParameters(); }
                        }
                    }
                    else
                    {
                        _preferences.PreferencesSettings[attribute] = value;
                        if (saveAfterSet) { saveParameters(); }
                    }
                }
                else
                {
                    _preferences.PreferencesSettings.Add(attribute, value);
                    if (saveAfterSet) { saveParameters(); }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(String.Format("Attribut=\"{0}\" et Valeur=\"{1}\"", attribute, value), typeof(PreferencesManager), ex);
            }
        }

        // Set Preference attributes values
        public static void SetAttributesValues(XmlSerializableDictionary<string, string> listAttributes)
        {
            try
            {
                // Overwrites or adds every pair and saves once at the end. An empty input writes
                // nothing, but otherwise the file is saved even when no value changed.
                if (listAttributes.Count != 0)
                {
                    foreach (string attribute in listAttributes.Keys)
                    {
                        if (_preferences.PreferencesSettings.ContainsKey(attribute))
                        {
                            _preferences.PreferencesSettings[attribute] = listAttributes[attribute];
                        }
                        else
                        {
                            _preferences.PreferencesSettings.Add(attribute, listAttributes[attribute]);
                        }
                    }
                    saveParameters();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PreferencesManager), ex);
            }
        }

        // Return attribute value
        public static string GetValueOfAttribute(string attribute)
        {
            try
            {
                // An absent key and a key stored with a null value both return null, so callers
                // cannot tell them apart.
                if (_preferences.PreferencesSettings.ContainsKey(attribute)) 
                    return _preferences.PreferencesSettings[attribute];
                else
                    return null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PreferencesManager), ex);
                return null;
            }
        }

        // Add attribute to preferences file
        public static void AddAttributeToPrefernces(string attribute, string value)
        {
            try
            {
                // An existing key keeps its old value, yet this overload saves the file even when
                // nothing was added.
                if (!_preferences.PreferencesSettings.ContainsKey(attribute))
                {
                    _preferences.PreferencesSettings.Add(attribute, value);
                }
                saveParameters();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PreferencesManager), ex);
            }
        }

        // Add attribute to preferences file with save option
        public static void AddAttributeToPrefernces(string attribute, string value, Boolean saveAfterAdd)
        {
            try
            {
                if (!_preferences.PreferencesSettings.ContainsKey(attribute))
                {
                    _preferences.PreferencesSettings.Add(attribute, value);
                }
                // Without the flag, a newly added key lives only in memory until some later save.
                if (saveAfterAdd)
                {
                    saveParameters();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PreferencesManager), ex);
            }
        }

        // Delete attribute from preferences file with save option
        public static void DeleteAttribute(string attribute, Boolean saveAfterRemove)
        {
            try
            {
                // The file is rewritten whenever saveAfterRemove is true, whether or not the key
                // existed.
                _preferences.PreferencesSettings.Remove(attribute);
                if (saveAfterRemove)
                {
                    saveParameters();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(PreferencesManager), ex);
            }
        }
    }
}
