/*
 * Re-initializes the shared PreferencesManager on the given file, then stores one item there.
 * Later preference access anywhere in the process uses this file too.
 */
using System;


namespace OPI
{
    public class UtilitySetup
    {
        /// <summary>
        ///Update Preference file
        /// </summary>
        public void UpdatePreference(string PreferenceFile,string Item, string value)
        {
            try
            {
                PreferencesManager.init(PreferenceFile);                
                PreferencesManager.SetAttributeValue(Item, value);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
    }
}
