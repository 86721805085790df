using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolleLor.WIZARD.Common.Core
{
    /// <summary>
    /// Data manager shared by the Scan4U and ZalriRoToCloud wizards, built from the Xpress wizard's
    /// static DataManager. It is not static so that each wizard's data manager can derive from it;
    /// its members stay static, as the wizards' pages and data managers call them without an
    /// instance.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Output folder chosen on the Windows folder page; copied by the Windows folder output
        /// when the workflow is saved.
        /// </summary>
        public static string InputFolder = "";
        public static string OutputFolder = "";
        /// <summary>
        /// Scan settings of the printer input, chosen on the scan settings page (values of the
        /// printer input plugin's own settings: format PDF/TIF/COMPACT-PDF, colour, resolution).
        /// </summary>
        public static string ScanFormat = "PDF";
        public static string ScanColor = "FULL";
        public static string ScanResolution = "200x200";
        /// <summary>
        /// Line widths in characters that Format uses for the overview pages.
        /// </summary>
        public const int maxCarsPerLine1 = 47;
        public const int maxCarsPerLine2 = 38;

        /// <summary>
        /// Sets default config if no values are in place
        /// </summary>
        public static void InitializeConfigSettings()
        {
            try
            {
                if (PreferencesManager.GetValueOfAttribute("SQL_SGBD_ListCentralized") == null)
                {
                    PreferencesManager.SetAttributeValue("SQL_SGBD_ListCentralized", "SQL Compact");
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        #region Printer

        /// <summary>
        /// Saves the printer as the printer input's settings do (MFP folder, one .setting file
        /// named after the alias, passwords encrypted); the wizard's printer replaces the printers
        /// saved before, since the workflow uses the one ConfiguredMFP finds. Then registers the
        /// scan application on the printer. Returns whether the printer took the registration;
        /// the settings are kept either way, as the printer settings let the user keep them.
        /// </summary>
        public static bool SaveMFP(Mfp mfp, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                if (!Directory.Exists(OBSConst.MFP_FOLDER))
                {
                    Directory.CreateDirectory(OBSConst.MFP_FOLDER);
                }
                Utility.DeleteOldConfigFiles(OBSConst.MFP_FOLDER);
                Mfp saved = new Mfp(mfp.Alias, mfp.IpAdress, mfp.Login, Utility.EncryptString(mfp.Password), mfp.UserOpenAPI, Utility.EncryptString(mfp.PwdOpenAPI));
                ObjectXMLSerializer<Mfp>.Save(saved, OBSConst.MFP_FOLDER + mfp.Alias + ".setting");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
                errorMessage = ex.Message;
                return false;
            }
            try
            {
                return MFPManager.RegisterApplicationOnMFP(new Mfp("", mfp.IpAdress, "", mfp.Password, mfp.UserOpenAPI, mfp.PwdOpenAPI), out errorMessage);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The printer the workflow will use: the Xpress wizard's DataManager finds it.
        /// </summary>
        public static Mfp ConfiguredMFP()
        {
            return global::SolleLor.WIZARD.DataManager.ConfiguredMFP();
        }

        #endregion

        #region Create the workflow

        /// <summary>
        /// Adds the printer input to the workflow, configured as the printer input's settings save
        /// it: scan format, resolution and colour, and the printer found by ConfiguredMFP.
        /// </summary>
        protected static void AddPluginInputOpenAPI(ref Workflow workflow)
        {
            try
            {
                WorkflowPlugin workflowPluginInput = new WorkflowPlugin();
                workflowPluginInput.Name = OBSConst.OBS_PLUGIN_INPUT_OPENAPI_NAME;
                workflowPluginInput.Config = new XmlSerializableDictionary<string, string>();
                if (ScanFormat == "COMPACT-PDF")
                {
                    workflowPluginInput.Config.Add("format", "PDF");
                    workflowPluginInput.Config.Add("isPDFcompact", "true");
                }
                else
                {
                    workflowPluginInput.Config.Add("format", ScanFormat);
                    workflowPluginInput.Config.Add("isPDFcompact", "false");
                }
                workflowPluginInput.Config.Add("resolution", ScanResolution);
                workflowPluginInput.Config.Add("color", ScanColor);
                workflowPluginInput.Config.Add("path", "");
                Mfp mfp = ConfiguredMFP();
                int nbMfp = 0;
                if (mfp != null)
                {
                    workflowPluginInput.Config.Add("MFP0", mfp.Alias);
                    nbMfp = 1;
                }
                workflowPluginInput.Config.Add("NumberOfCheckedMFP", nbMfp.ToString());
                workflowPluginInput.IncludeManualIndexing = false;
                workflowPluginInput.IsStartable = true;
                workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginInput);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        /// <summary>
        /// Adds the plugin index pro to the workflow
        /// </summary>
        protected static void AddPluginIndexPro(ref Workflow workflow)
        {
            try
            {
                WorkflowPlugin workflowPluginIndexManagerPro = new WorkflowPlugin();
                workflowPluginIndexManagerPro.Name = "OBSPluginProcessingIndexManagerPro";
                workflowPluginIndexManagerPro.Config = new XmlSerializableDictionary<string, string>();
                workflowPluginIndexManagerPro.IncludeManualIndexing = false;
                workflowPluginIndexManagerPro.IsStartable = true;
                workflow.WorkflowConfiguration.WorkflowPlugins.Add(workflowPluginIndexManagerPro);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Retrieves the format in the current UI language
        /// </summary>
        internal static string GetDateFormat()
        {
            try
            {
                switch (I18n.ApplicationLang)
                {
                    case "FR-FR":
                        return "D(FR: jj/mm/aaaa)";
                    case "DE-DE":
                        return "D(DE: dd.mm.yyyy)";
                    default:
                        return "D(UK: DD/MM/YYYY)";
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(DataManager), ex);
            }
            return "D(UK: DD/MM/YYYY)";
        }

        /// <summary>
        /// Formats the string correctly for the UI, as the Xpress wizard's DataManager does.
        /// </summary>
        internal static string Format(string originString, int maxCarsPerLine, string separator)
        {
            return global::SolleLor.WIZARD.DataManager.Format(originString, maxCarsPerLine, separator);
        }

        /// <summary>
        /// The lines of a multi-line text, trimmed, without the empty ones and without repeats.
        /// </summary>
        internal static List<string> Lines(string text)
        {
            return (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim()).Where(line => line.Length > 0).Distinct().ToList();
        }

        #endregion
    }
}
