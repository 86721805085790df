/*
 * Reads four queue settings from the preferences store into a shared static MSMQSettings and
 * writes them back. LoadSettings must run before SaveSettings, because only LoadSettings creates
 * oMSMQSettings; otherwise the save fails and is logged.
 */
using System;
using System.Xml.Serialization;
using OPI;

namespace DRADEZA
{
    public static class MSMQConfigurationManager
    {

        public static MSMQSettings oMSMQSettings;

        public static void LoadSettings()
        {
            try
            {
                 // A new object replaces any earlier one before parsing starts, so if a value
                 // fails to parse, the settings read so far are kept and the rest stay at the
                 // MSMQSettings defaults.
                 oMSMQSettings = new MSMQSettings();
    
                 oMSMQSettings.QueueName = PreferencesManager.GetValueOfAttribute("OBS_QUEUE");

                 oMSMQSettings.MaxTryTimes = int.Parse(PreferencesManager.GetValueOfAttribute("MAX_TRY_TIMES"));

                 oMSMQSettings.Periodicity = int.Parse(PreferencesManager.GetValueOfAttribute("PERIODICITY"));

                 oMSMQSettings.RefrechTime = int.Parse(PreferencesManager.GetValueOfAttribute("REFRESH_TIME"));
               
                
            }
            catch (Exception e)
            {
                LogFileManager.Error(e.Message, typeof(MSMQConfigurationManager), e);
            }
            
        }
   
        public static void  SaveSettings()
        {
            try
            {
                PreferencesManager.SetAttributeValue("OBS_QUEUE", oMSMQSettings.QueueName);

                PreferencesManager.SetAttributeValue("MAX_TRY_TIMES", oMSMQSettings.MaxTryTimes.ToString());

                PreferencesManager.SetAttributeValue("PERIODICITY", oMSMQSettings.Periodicity.ToString());

                PreferencesManager.SetAttributeValue("REFRESH_TIME", oMSMQSettings.RefrechTime.ToString());

            }
            catch (Exception e)
            {
                LogFileManager.Error(e.Message, typeof(MSMQConfigurationManager), e);
                
            }

        }
    }
}
