/*
 * Static startup helpers for the main form: they pack the executable's file version into one
 * number, apply the saved culture and i18n settings, and create the working folders. They also
 * check that the required Windows services are present, block a second instance, check for the
 * Apache folder or offer a setup download, and build the help URL. Most methods read settings
 * through PreferencesManager. On any exception, most of them log it and return a fixed fallback
 * instead of rethrowing. The version properties re-read the file version info on every access,
 * while Version is computed only once, when the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using DRADEZA;
using OPI;
using ReleaseAPI;
using System.Xml.Linq;

namespace SolleLor
{
    public static class ManagerFrmMain
    {
        /// <summary>
        /// Each version property reads the FileVersionInfo of the executing assembly's file anew on
        /// every access.
        /// </summary>
        public static int VersionPrivate
        {
            get
            {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return version.FilePrivatePart;
            }
        }

        public static string VersionPrivateString
        {
            get
            {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                string privatePart = version.FileVersion;
                return privatePart.Remove(0, privatePart.LastIndexOf('.') + 1);
            }
        }

        public static int VersionMajor
        {
            get
            {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return version.FileMajorPart;
            }
        }

        public static int VersionMinor
        {
            get
            {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return version.FileMinorPart;
            }
        }

        public static int VersionBuild
        {
            get
            {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return version.FileBuildPart;
            }
        }

        public static int Version = VersionPrivate + (VersionBuild * 100) + (VersionMinor * 10000) + (VersionMajor * 1000000);

        public static void SetCulture()
        {
            try
            {
                // ApplicationLang is assigned before the CultureInfo calls, so it keeps the stored
                // value even if that culture name is rejected on the next line.
                I18n.ApplicationLang = PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE");
                // Only the current thread's cultures are changed here.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(I18n.ApplicationLang, false);
                Thread.CurrentThread.CurrentCulture = new CultureInfo(I18n.ApplicationLang, false);
            }
            catch (Exception exp)
            {
                // Reached when the preference read fails or the stored name is not a valid
                // culture; both thread cultures then fall back to FR-FR.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("FR-FR", false);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("FR-FR", false);
                LogFileManager.Error("", typeof(ManagerFrmMain), exp);
            }
        }

        public static void VerifCommonPath()
        {
            try
            {
                // Each folder is created only if it is missing; an exception on one folder skips
                // the remaining ones and the success log line.
                if (!Directory.Exists(DRADEZA.OBSConst.WORKFLOWS_FOLDER))
                {
                    Directory.CreateDirectory(DRADEZA.OBSConst.WORKFLOWS_FOLDER);
                }
                if (!Directory.Exists(DRADEZA.OBSConst.LISTS_FOLDER))
                {
                    Directory.CreateDirectory(DRADEZA.OBSConst.LISTS_FOLDER);
                }
                if (!Directory.Exists(DRADEZA.OBSConst.MODELS_PATH))
                {
                    Directory.CreateDirectory(DRADEZA.OBSConst.MODELS_PATH);
                }
                if (!Directory.Exists(DRADEZA.OBSConst.DICTIONARY_FOLDER))
                {
                    Directory.CreateDirectory(DRADEZA.OBSConst.DICTIONARY_FOLDER);
                }

                LogFileManager.Info("Verify common path --> OK", typeof(ManagerFrmMain));
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(ManagerFrmMain), exp);
            }
        }

        public static bool IsServiceMode()
        {
            try
            {
                {
                    // Compares case-insensitively with "true" (true.ToString() is "True"), so
                    // "TRUE" or "True" also count; any other value gives false, and an exception
                    // from the read or the ToLower call is logged and also gives false.
                    if (PreferencesManager.GetValueOfAttribute("IsServiceMode").ToLower() == true.ToString().ToLower())
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(ManagerFrmMain), exp);
                return false;
            }
        }

        public static bool VerifyInstalledService()
        {
            try
            {
                // Collects one "- " line per missing or unstartable service; an empty message at
                // the end means every check passed.
                string message = string.Empty;

                // MSMQ counts as installed if its key is found under any of the four control sets;
                // only then are the product's own MSMQ service and its startability checked.
                if (!Utils.IsInstalledProduct(@"SYSTEM\CurrentControlSet\Services\MSMQ")
                    && !Utils.IsInstalledProduct(@"SYSTEM\ControlSet001\Services\MSMQ")
                    && !Utils.IsInstalledProduct(@"SYSTEM\ControlSet002\Services\MSMQ")
                    && !Utils.IsInstalledProduct(@"SYSTEM\ControlSet003\Services\MSMQ"))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), "MSMQ", DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }
                else if (!Utils.IsServiceInstalled(DRADEZA.OBSConst.OBS_MSMQ_SERVICE))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_MSMQ_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }
                else if (!Utils.CanStartService(DRADEZA.OBSConst.OBS_MSMQ_SERVICE))
                {
                    // Only reachable in the first group while message is still empty, so assigning
                    // instead of appending loses nothing.
                    message = "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_MSMQ_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }

                if (!Utils.IsServiceInstalled(DRADEZA.OBSConst.OBS_APACHE_SERVICE))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_APACHE_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }
                else if (!Utils.CanStartService(DRADEZA.OBSConst.OBS_APACHE_SERVICE)
                    && !message.Contains(string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_APACHE_SERVICE,
                    DRADEZA.OBSConst.PRODUCT_NAME)))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_APACHE_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }

                if (!Utils.IsServiceInstalled(DRADEZA.OBSConst.OBS_OPNEAPI_SERVICE))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_OPNEAPI_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }
                else if (!Utils.CanStartService(DRADEZA.OBSConst.OBS_OPNEAPI_SERVICE)
                    && !message.Contains(string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_OPNEAPI_SERVICE,
                    DRADEZA.OBSConst.PRODUCT_NAME)))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_OPNEAPI_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }

                // Outside service mode the session service is asked to stop and the result is
                // ignored; in service mode it only has to be installed, not startable.
                if (!IsServiceMode())
                {
                    Utils.CanStopService(DRADEZA.OBSConst.OBS_SESSION_SERVICE);
                }
                else if (!Utils.IsServiceInstalled(DRADEZA.OBSConst.OBS_SESSION_SERVICE))
                {
                    message += "- " + string.Format(I18n._("ManagerFrmMain.IsInstalledService"), DRADEZA.OBSConst.OBS_SESSION_SERVICE, DRADEZA.OBSConst.PRODUCT_NAME) + "\n";
                }

                // A non-empty list is shown in one information box and false is returned; if a
                // check throws, the exception is logged and the method returns true, so a throwing
                // check counts as passed.
                if (message != string.Empty)
                {
                    MessageBox.Show(message, OPI.I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("VerifyInstalledService", typeof(ManagerFrmMain), exp);
            }
            return true;
        }

        public static void InitializeModelSettings()
        {
            try
            {
                // A null list ends the method without saving; otherwise only models with
                // IsStartable set are passed to SaveModelsSettings, with false as its first
                // argument.
                List<DRADEZA.Model> modelsSettings = Utility.GetListOfLadModels();

                if (modelsSettings == null)
                {
                    return;
                }
                Utility.SaveModelsSettings(false, modelsSettings.Where(m => m.IsStartable).ToList());
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(ManagerFrmMain), exp);
            }
        }

        internal static void InitializeI18n()
        {
            try
            {
                // Reads the same CURRENT_CULTURE preference as SetCulture and passes "FR-FR"
                // alongside it.
                I18n.Init(PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"), "FR-FR",
                    DRADEZA.OBSConst.I18N_FILE, DRADEZA.OBSConst.PRODUCT_NAME, DRADEZA.OBSConst.IsZalriRoPro);
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(ManagerFrmMain), exp);
            }
        }

        public static bool IsMoreThanInstance(string[] args)
        {
            try
            {
                // The condition reduces to "no arguments, or the first one is not exactly
                // 'langue'" (string.Compare is case-sensitive here), so a launch with "langue" as
                // the first argument skips the duplicate-instance check.
                if (args.Length == 0
                    || (args.Length != 0
                        && string.Compare(args[0], "langue") != 0))
                {
                    // When another instance is found the user is told, the message is logged and
                    // true is returned; a null args array or any other exception is logged and
                    // gives false.
                    if (Utils.IsMoreThanInstance(DRADEZA.OBSConst.PRODUCT_EXE_NAME.ToUpper()))
                    {
                        MessageBox.Show(I18n._("Program.msg.MultipleInstance") + "\n" + I18n._("Program.msg.MultipleInstance1"),
                            I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        LogFileManager.Info(I18n._("Program.msg.MultipleInstance") + "\n" + I18n._("Program.msg.MultipleInstance1"), typeof(Program));
                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(Program), exp);
            }
            return false;
        }

        public static bool IsSolleLorIntegrationGood()
        {
            bool IsSolleLorIntegration = false;
            try
            {
                // Returns true only when the Apache folder exists; when it is missing the result
                // is false, whether a setup was downloaded or the offline message was shown.
                if (!Directory.Exists(DRADEZA.OBSConst.APACHE_FOLDER))
                {
                    Release MyRelease;
                    if (ReleaseManager.checkForUpdate(out MyRelease, false))
                    {
                        // Builds ServerReleaseFolder/ProductName/ProductName_<formatted
                        // version>_Setup<extension> from ReleaseManager.MyRelease; ShowDialog
                        // blocks this method until the download dialog closes.
                        Uri DownloadUrl = new Uri(OPISettings.get("ServerReleaseFolder") + "/" + ReleaseManager.ProductName + "/" + ReleaseManager.ProductName + "_" + ReleaseManager.formatVersion(ReleaseManager.MyRelease.Version) + "_Setup" + ReleaseManager.ExtensionPackage);
                        new DownloadThisFile(DRADEZA.OBSConst.PRODUCT_NAME, DRADEZA.OBSConst.PRODUCT_EXE_NAME, DownloadUrl, I18n._("Information"), string.Format(I18n._("installation.complete"), ReleaseManager.formatVersion(ReleaseManager.MyRelease.Version), DRADEZA.OBSConst.PRODUCT_NAME)).ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(string.Format(I18n._("installation.complete.offline"), DRADEZA.OBSConst.PRODUCT_NAME), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    IsSolleLorIntegration = true;
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(Program), exp);
            }
            return IsSolleLorIntegration;
        }

        public static string GetUrlHelp()
        {
            // Starts from the raw HELP_URL, which is returned as is when the portal is not used or
            // not configured, and also when an exception occurs before the formatted URL is
            // assigned.
            string url = DRADEZA.OBSConst.HELP_URL;
            try
            {
                SyviRioPortalSetting settings = new SyviRioPortalSetting();
                if (DRADEZA.OBSConst.USE_SDP)
                {
                    if (OBPortalManager.IsPortalConfigured(ref settings))
                    {
                        // HELP_URL serves as a format string: the culture, the portal database
                        // user encoded by EncodeTo64, and "OBS" fill its placeholders.
                        url = string.Format(DRADEZA.OBSConst.HELP_URL,
                            PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"), Utility.EncodeTo64(settings.DbUser), "OBS");
                        // When the portal address contains the cloud portal host, that host in the
                        // built URL is swapped for the documentation host.
                        if (settings.DbAdress.Contains("cloud-portal.example") == true)
                        {
                            url = url.Replace("cloud-portal.example", "doc-portal.example");
                        }
                    }
                }
                else
                {
                    url = DRADEZA.OBSConst.HELP_URL;
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(OBSConst), exp);
            }
            return url;
        }

    }
}
