/*
 * Reads appSettings pairs from an executable's configuration. loadConfigByFileName merges them
 * into a process-wide dictionary that get serves. getConfigFromFile returns them as a fresh
 * dictionary without touching that shared state. Nothing is returned by get until
 * loadConfigByFileName has run, and loading several files merges them, with a later file
 * overriding keys from an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
namespace OPI
{
    /// <summary>
    /// MANAGE OF OPI SETTINGS
    /// </summary>
    public static class OPISettings
    {
        /// <summary>
        /// Filled only by loadConfigByFileName and never cleared, so keys from an earlier file
        /// remain unless a later file redefines them.
        /// </summary>
        static Dictionary<string, string> dicoSettings = new Dictionary<string, string>();

        /// <summary>
        /// load settings by file name
        /// </summary>
        /// <param name="path">the file name path</param>
        public static void loadConfigByFileName(string path)
        {
            try
            {
                // path names the executable, and the settings come from its configuration. If the
                // load fails partway, keys merged before the failure stay.
                var conf = ConfigurationManager.OpenExeConfiguration(path).AppSettings.Settings;
                string value;
                foreach (string key in conf.AllKeys)
                {
                    value = conf[key].Value.ToString();
                    // Add-or-overwrite, the same as a plain indexer assignment. Keys compare
                    // case-sensitively through the default comparer.
                    if (!dicoSettings.ContainsKey(key))
                    {
                        dicoSettings.Add(key, value);
                    }
                    else
                    {
                        dicoSettings[key] = value;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(OPISettings), ex);
            }
        }

        /// <summary>
        /// get a configurationby file 
        /// </summary>
        /// <param name="path">the file name path</param>	
        /// <returns></returns>
        public static Dictionary<string, string> getConfigFromFile(string path)
        {
            try
            {
                // Each call builds a new dictionary, so results share no entries with each other
                // or with get.
                Dictionary<string, string> dico = new Dictionary<string, string>();
                var conf = ConfigurationManager.OpenExeConfiguration(path).AppSettings.Settings;
                string value;
                foreach (string key in conf.AllKeys)
                {
                    value = conf[key].Value.ToString();
                    if (!dico.ContainsKey(key))
                    {
                        dico.Add(key, value);
                    }
                    else
                    {
                        dico[key] = value;
                    }
                }
                return dico;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(OPISettings), ex);
                // Returns null rather than an empty dictionary on failure, so callers must test
                // for null.
                return null;
            }
        }


        /// <summary>
        /// Returns null for an unknown key. A null key also gives null, because ContainsKey throws
        /// and the catch returns null.
        /// </summary>
        public static string get(string key)
        {
            try
            {
                if (dicoSettings.ContainsKey(key))
                {
                    return dicoSettings[key];
                }
                return null;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(OPISettings), ex);
                return null;
            }
        }

    }
}
