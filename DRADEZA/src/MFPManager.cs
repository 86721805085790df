/*
 * Registers an application on an MFP through the device's OpenAPI setup library and removes an
 * earlier copy of it. RegisterApplicationOnMFP reads the local server port from preferences and
 * calls CleanAppOnMFP to delete any existing copy. It then builds a scan application setting and
 * sends it with SetApplication between Login and Logout. Both paths get their connection object
 * from CreateSetupManager, which queries the device, picks the highest supported scan function
 * version, asks the device for its OpenAPI port and SSL flag, and maps the scan version to a setup
 * function version. Those results live in static fields shared by every call, so
 * CreateSetupManager must run before anything reads them; failures are logged and reported as
 * false or null.
 */
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ResApplicationRegistrationNS;
using OPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace DRADEZA
{
    public class MFPManager
    {
        /// <summary>
        /// Whether the device's OpenAPI uses SSL; starts false and is overwritten only when
        /// returnSSLandPort gets a successful device description.
        /// </summary>
        static bool _SSL;
        /// <summary>
        /// Port of the device's OpenAPI passed to InitDeviceCommunicationSetting; this default
        /// stays in use if the device description query does not succeed.
        /// </summary>
        static ushort _PORT = 50001;
        /// <summary>
        /// Port of the local server written into the registered application's Server settings;
        /// refreshed from the OPEN_API_PORT preference on each registration.
        /// </summary>
        static int _openApiServerPort = 50002;
        /// <summary>
        /// Filled by CreateSetupManager and later split into major and minor parts by
        /// RegisterApplicationOnMFP, so it must be set before registration reads it.
        /// </summary>
        static string ScanFunctionVersion;
        static SetupFunctionVersionType SetupFunctionVersionType;
        /// <summary>
        /// Scan function versions accepted here; GetScanFunctionVersion keeps the device's versions
        /// that also appear in this list and picks the highest.
        /// </summary>
        static List<double> ListScanFunctionVersionSupported = new List<double> { 2, 2.1, 2.2, 3.0, 3.1, 3.6, 4.0, 4.6, 4.8, 4.9, 4.10, 4.12 };
        /// <summary>
        /// Setup function versions that may be turned into SetupFunctionVersionType members; a
        /// mapped version absent from this list produces an error message instead of an enum parse.
        /// </summary>
        static List<string> ListSetupFunctionVersionSupported = new List<string> { "1.0", "1.1", "1.2", "2.0", "2.1", "3.5", "3.7", "4.5", "4.6", "4.8", "4.9", "4.11", "5.2" };
 
        /// <summary>
        /// Returns true only when SetApplication reports Success; PartialSuccess, any other result,
        /// a null facade or an exception give false, and errorMsg is filled only by
        /// CreateSetupManager.
        /// </summary>
        public static bool RegisterApplicationOnMFP(Mfp mfp, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                //recuperation du Port penser uniquement à getter le OPENAPI
                try
                {
                    // A missing preference is written with the default and read back; a value that
                    // cannot be parsed lands in the catch, which restores 50002 both in memory and
                    // in preferences.
                    if (OPI.PreferencesManager.GetValueOfAttribute("OPEN_API_PORT") != null)
                    {
                        _openApiServerPort = int.Parse(OPI.PreferencesManager.GetValueOfAttribute("OPEN_API_PORT"));
                    }
                    else
                    {
                        PreferencesManager.SetAttributeValue("OPEN_API_PORT", "50002");
                        _openApiServerPort = int.Parse(OPI.PreferencesManager.GetValueOfAttribute("OPEN_API_PORT"));
                    }
                }
                catch(Exception ex)
                {
                    _openApiServerPort = 50002;
                    PreferencesManager.SetAttributeValue("OPEN_API_PORT", "50002");
                    LogFileManager.Error("Impossible de lire la valeur, veuillez mettre un numéro de port OPENAPI valide, Port 50002 remis", typeof(MFPManager),ex);
                }
                LogFileManager.Info("Port MFP :" + _PORT, typeof(MFPManager));
                // Its return value is ignored, so registration continues whether or not the old
                // copy was removed; it also builds its own facade, so the device is queried again
                // by CreateSetupManager below.
                CleanAppOnMFP(mfp);
                var setupManagerFacade = CreateSetupManager(mfp, out errorMsg);
                // add application 
                if (setupManagerFacade == null)
                {
                    return false;
                }

                // Describes the scan application: auto numbering, the local server at
                // Utility.IpAddress with a 60 second timeout, login as a specified user, and job
                // notifications sent back to that same server object.
                ScanTypeDApplicationSetting appConfig = new ScanTypeDApplicationSetting();


                appConfig.AutoNumbering = true;
                appConfig.ID = "WELVITOR";
                appConfig.Name = OBSConst.MFP_APPLICATON_NAME;
                appConfig.Node = "WELVITOR";
                appConfig.Server.Address = Utility.IpAddress;
                appConfig.Server.Port = _openApiServerPort;
                appConfig.Server.Timeout = 60;  
                appConfig.Server.UseSSL = _SSL;
                LogFileManager.Info("SSL :"+_SSL.ToString(), typeof(MFPManager));

                appConfig.Function.AuthenticationType = ApplicationAuthenticationType.LoginSpecifiedUser;
                appConfig.Function.EnableJobNotify = true;
                appConfig.Function.JobNotifyServer = appConfig.Server;

                // After CreateSetupManager the value holds a dot, since it appends ".0" when none
                // is present; e.g. "3.6" gives Major "3" and Minor "6", and an empty part after
                // the dot becomes Minor "0".
                if (ScanFunctionVersion.Contains('.'))
                {
                    appConfig.FunctionVersion.Major = ScanFunctionVersion.Split('.')[0];
                    appConfig.FunctionVersion.Minor = (!string.IsNullOrEmpty(ScanFunctionVersion.Split('.')[1])) ? ScanFunctionVersion.Split('.')[1] : "0";
                }
                else
                {
                    appConfig.FunctionVersion.Major = ScanFunctionVersion;
                    appConfig.FunctionVersion.Minor = "0";
                }
                // The logo and common icon 1 use the same panel file; icons 2 to 6 are loaded from
                // OPEN_API_ICONES_FOLDER by file name.
                appConfig.LogoIcon = new IconRegistrationItem();
                appConfig.LogoIcon.IconFilePath = OBSConst.MFPPnl;
                appConfig.CommonIcons = new IconRegistrationItemCollection();
                IconRegistrationItem iconItem = new IconRegistrationItem();
                iconItem.IconNumber = 1;
                iconItem.IconFilePath = OBSConst.MFPPnl;
                appConfig.CommonIcons.Add(iconItem);

                IconRegistrationItem iconTexte = new IconRegistrationItem();
                iconTexte.IconNumber = 2;
                iconTexte.IconFilePath = OBSConst.OPEN_API_ICONES_FOLDER + "texte.pnl";
                appConfig.CommonIcons.Add(iconTexte);

                IconRegistrationItem iconDate = new IconRegistrationItem();
                iconDate.IconNumber = 3;
                iconDate.IconFilePath = OBSConst.OPEN_API_ICONES_FOLDER + "date.pnl"; ;
                appConfig.CommonIcons.Add(iconDate);

                IconRegistrationItem iconListe = new IconRegistrationItem();
                iconListe.IconNumber = 4;
                iconListe.IconFilePath = OBSConst.OPEN_API_ICONES_FOLDER + "liste.pnl"; ;
                appConfig.CommonIcons.Add(iconListe);

                IconRegistrationItem iconNombre = new IconRegistrationItem();
                iconNombre.IconNumber = 5;
                iconNombre.IconFilePath = OBSConst.OPEN_API_ICONES_FOLDER + "nombre.pnl"; ;
                appConfig.CommonIcons.Add(iconNombre);

                IconRegistrationItem iconDecimal = new IconRegistrationItem();
                iconDecimal.IconNumber = 6;
                iconDecimal.IconFilePath = OBSConst.OPEN_API_ICONES_FOLDER + "decimal.pnl"; ;
                appConfig.CommonIcons.Add(iconDecimal);

                appConfig.CommonIcons.Capacity = 6;
                // Must follow the FunctionVersion assignments, because the solution key path is
                // chosen from Major and Minor.
                appConfig.SolutionKeyFilePath = SetSolutionKeyValue(appConfig);

                // Runs on the same facade before Login; its outcome is only logged and does not
                // affect the return value.
                SetPanelButtonName(setupManagerFacade);
                new ResApplicationRegistration();
                try
                {
                    // A failed login is only logged; SetApplication still runs and its result
                    // alone decides what this method returns.
                    ConnectionResult result = setupManagerFacade.Login();
                    if (result == ConnectionResult.Failure)
                    {
                        LogFileManager.Info("Failed to login to MFP" + mfp.IpAdress + GetErrorMessageFromMCM(setupManagerFacade), typeof(MFPManager));
                    }

                    int appNumber = 0;
                    // appNumber is the number the device reports for the registered application;
                    // it is only written to the log.
                    result = setupManagerFacade.SetApplication(appConfig, out appNumber);
                    LogFileManager.Info("Application Num :" + appNumber, typeof(MFPManager));

                    if (result == ConnectionResult.Success)
                    {
                        LogFileManager.Info("Application Registered on " + mfp.IpAdress, typeof(MFPManager));
                        return true;
                    }
                    else if (result == ConnectionResult.PartialSuccess)
                    {
                        LogFileManager.Info("Application only partially registered" + mfp.IpAdress +GetErrorMessageFromMCM(setupManagerFacade), typeof(MFPManager));
                        return false;
                    }
                    else
                    {
                        LogFileManager.Info("Application did not register correctly" + mfp.IpAdress + GetErrorMessageFromMCM(setupManagerFacade), typeof(MFPManager));
                        return false;
                    }

                }

                catch (Exception ex)
                {

                    LogFileManager.Info("Could not communicate with MFP - check settings." + mfp.IpAdress + GetErrorMessageFromMCM(setupManagerFacade), typeof(MFPManager), ex);
                    return false;
                }
                finally
                {
                    // Runs after every return or exception of the inner block, so Logout is called
                    // on each outcome once Login has been attempted.
                    setupManagerFacade.Logout();
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the device session, such as errors while building the
                // configuration.
                LogFileManager.Fatal("register application on MFP  error :" + ex.Message, typeof(MFPManager), ex);
                return false;
            }

        }
        /// <summary>
        /// Example: device versions {2, 3.1, 5.0} intersect the supported list to {2, 3.1}, giving
        /// "3.1"; a whole version such as 2 gives "2" with no dot, which CreateSetupManager later
        /// turns into "2.0". Returns an empty string when nothing matches or reading the list
        /// throws.
        /// </summary>
        private static string GetScanFunctionVersion(MFPConfig mfpConf)
        {
            string scanFunctionVersion = string.Empty;
            try
            {
                List<double> listFVDeviceSortedASC = mfpConf.FunctionVersion.Scan.List.OrderBy(d => d).ToList();
                var listSupportedFV = listFVDeviceSortedASC.Intersect(ListScanFunctionVersionSupported).ToList();
                if (listSupportedFV != null && listSupportedFV.Count > 0)
                {
                    scanFunctionVersion = listSupportedFV.OrderBy(d => d).Last().ToString();
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(MFPManager), e);
            }
            if (!string.IsNullOrEmpty(scanFunctionVersion))
            {
                // double.ToString follows the current culture, so a comma separator such as "3,1"
                // is turned into "3.1" before the version lookups.
                scanFunctionVersion = scanFunctionVersion.Replace(",", ".");
            }
            return scanFunctionVersion;
        }
        /// <summary>
        /// with the configuration of the app this method returns the path of the SLK
        /// </summary>
        /// <param name="appConfig"></param>
        /// <returns></returns>
        private static string SetSolutionKeyValue(ScanTypeDApplicationSetting appConfig)
        {
            string slkFilePath = string.Empty;
            try
            {
                LogFileManager.Debug("appConfig.FunctionVersion.Major : " + appConfig.FunctionVersion.Major, typeof(MFPManager));
                LogFileManager.Debug("appConfig.FunctionVersion.Minor : " + appConfig.FunctionVersion.Minor, typeof(MFPManager));
                // Joins Major and Minor as text and compares the number: "3"+"5" is 35 and gets
                // the key file, "4"+"10" is 410 and gets it, "2"+"2" is 22 and gets an empty path.
                // A non-numeric part throws, is logged, and also leaves the path empty.
                if (int.Parse(Convert.ToString(appConfig.FunctionVersion.Major) + Convert.ToString(appConfig.FunctionVersion.Minor)) >= 35)
                {
                    slkFilePath = OBSConst.SLK_FILE;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Fatal("", typeof(MFPManager), e);
            }
            return slkFilePath.Trim();
        }

        /// <summary>
        /// Sets the device's external applications button label to OBSConst.mfpPanelName on an
        /// existing facade; failures are logged, never thrown.
        /// </summary>
        private static void SetPanelButtonName(MainControlManagerFacade mcmFacade)
        {
            try
            {

                if (mcmFacade.SetExternalAppsButtonName(OBSConst.mfpPanelName) == ConnectionResult.Success)
                {
                    LogFileManager.Info("Panel button name set to " + OBSConst.mfpPanelName, typeof(MFPManager));
                }
                else
                {
                    LogFileManager.Info("Failed to set Panel Button Name", typeof(MFPManager));
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("Failed to set Panel Button Name", typeof(MFPManager), e);
            }
        }
        /// <summary>
        /// Returns null when the scan version cannot be mapped to a supported setup version or when
        /// any step throws; error carries a localized message only in the mapping case.
        /// </summary>
        public static MainControlManagerFacade CreateSetupManager(Mfp mfp, out string error)
        {
            error = string.Empty;
            try
            {
                var MfpConf = new MFPConfig(mfp);

                // QueryMFP must run first, since GetScanFunctionVersion reads the scan function
                // version list from the queried configuration.
                MfpConf.QueryMFP();
                ScanFunctionVersion = GetScanFunctionVersion(MfpConf);
                LogFileManager.Info("ScanFunctionVersion : " + ScanFunctionVersion, typeof(MFPManager));

                // Overwrites the shared _SSL and _PORT only when the device answers; otherwise
                // values from an earlier call or the defaults are used.
                returnSSLandPort(mfp.IpAdress, ref _SSL, ref _PORT);
                            
                MainControlManagerFacade setupManagerFacade = new MainControlManagerFacade(mfp.IpAdress);
                setupManagerFacade.InitCommonLibrarySetting(LogLevel.NIP, OBSConst.LOG_FOLDER);
                // Normalizes a whole version to the "x.0" form the mapping table expects, e.g. "2"
                // becomes "2.0", which maps to setup version "1.0".
                if (!ScanFunctionVersion.Contains("."))
                {
                    ScanFunctionVersion = ScanFunctionVersion + ".0";
                }
                SetupFunctionVersionType = GetSetupFunctionVersionFromScanVersion(ScanFunctionVersion, out error);
                LogFileManager.Info("SetupFunctionVersionType : " + SetupFunctionVersionType, typeof(MFPManager));
                if (string.IsNullOrEmpty(error))
                {
                    // Uses the setup version, port and SSL flag found above, the OpenAPI
                    // credentials from mfp and an Admin login with mfp.Password.
                    setupManagerFacade.InitDeviceCommunicationSetting(SetupFunctionVersionType, _PORT, 30000, _SSL, mfp.UserOpenAPI,mfp.PwdOpenAPI, "Admin", mfp.Password);
                    return setupManagerFacade;
                }
                return null;
            }
            catch (Exception ex)
            {
                LogFileManager.Info(ex.Message, typeof(MFPManager), ex);
                return null;
            }
        }

        /// <summary>
        /// Maps a scan version to a setup version, checks it against
        /// ListSetupFunctionVersionSupported and parses the enum member named "v" plus the version
        /// with dots turned into underscores, e.g. "3.6" → "3.7" → v3_7. Unmapped or unlisted
        /// versions set error and return NotSupportedVersion; an enum name that does not exist
        /// throws and also yields NotSupportedVersion.
        /// </summary>
        private static SetupFunctionVersionType GetSetupFunctionVersionFromScanVersion(string scanVersion, out string error)
        {
            error = string.Empty;
            SetupFunctionVersionType setupFunctionVersionType = SetupFunctionVersionType.NotSupportedVersion;
            try
            {
                if (!string.IsNullOrEmpty(scanVersion))
                {
                    string functionVersion = DetermineSetupFVFromAppFV(scanVersion.Replace(",", "."));
                    LogFileManager.Info("functionVersion : " + functionVersion, typeof(MFPManager));
                    if (!string.IsNullOrEmpty(functionVersion))
                    {
                        if (ListSetupFunctionVersionSupported.Contains(functionVersion))
                        {
                            setupFunctionVersionType = StringToEnum<SetupFunctionVersionType>("v" + functionVersion.Replace(".", "_"));
                        }
                        else
                        {
                            error = string.Format(I18n._("WELVITOREngineModules.DRADEZA.MFPManager.UninstalledSetupFunctionVersion"), scanVersion);
                        }

                    }
                    else
                    {
                        error = string.Format(I18n._("WELVITOREngineModules.DRADEZA.MFPManager.UninstalledSetupFunctionVersion"), scanVersion);
                    }
                }
                else
                {
                    I18n._("WELVITOREngineModules.DRADEZA.MFPManager.UnSupportedScanFunctionVersion");
                }

            }
            catch (Exception ex)
            {
                LogFileManager.Info("", typeof(MFPManager), ex);
                setupFunctionVersionType = SetupFunctionVersionType.NotSupportedVersion;
            }
            return setupFunctionVersionType;
        }
        /// <summary>
        /// Enum.Parse with this overload is case-sensitive and throws ArgumentException for a name
        /// the enum does not define.
        /// </summary>
        private static T StringToEnum<T>(string EnumName)
        {
            return (T)Enum.Parse(typeof(T), EnumName);
        }
        /// <summary>
        /// Keys must be dot-separated strings such as "3.6"; any other input returns an empty
        /// string, which the caller treats as unsupported.
        /// </summary>
        private static string DetermineSetupFVFromAppFV(string appFV)
        {

            switch (appFV)
            {
                case "2.0": return "1.0";
                case "2.1": return "1.1";
                case "2.2": return "1.2";
                case "3.0": return "2.0";
                case "3.1": return "2.1";
                case "3.5": return "3.5";
                case "3.6": return "3.7";
                case "4.0": return "4.5";
                case "4.6": return "4.6";
                case "4.8": return "4.8";
                case "4.9": return "4.9";
                case "4.10": return "4.11";
                case "4.12": return "5.2"; 
                default: return "";
            }
        }
        /// <summary>
        /// Returns ": " plus the description of the first status error of the last connection, or
        /// an empty string if any link of that chain is absent, so callers can append it to log
        /// text unconditionally.
        /// </summary>
        private static string GetErrorMessageFromMCM(MainControlManagerFacade mcmFacade)
        {
            string errorInfo = string.Empty;
            try
            {
                errorInfo = errorInfo + ": " + mcmFacade.LastConnectionError.ErrorInfoList.StatusErrorInfo[0].Result.ErrorInfo.Description;
            }
            catch (Exception e)
            {
                LogFileManager.Info(e.Message, typeof(MFPManager), e);
            }
            return errorInfo;
        }
        /// <summary>
        /// Returns true after deleting the first installed application named
        /// OBSConst.MFP_APPLICATON_NAME, or when none is installed; false means the facade could
        /// not be built, the list could not be read, the delete failed or an exception occurred.
        /// </summary>
        public static bool CleanAppOnMFP(Mfp mfp)
        {
            string error = string.Empty;
            try
            {
                var setupManagerFacade = CreateSetupManager(mfp, out error);
                if (setupManagerFacade == null)
                {
                    return false;
                }
                var response = new ApplicationInfoCollection();

                // investigate first if there is an existing OB instance
                if (setupManagerFacade.GetApplicationList(out response) == ConnectionResult.Success)
                {
                    bool i = false;
                    string appName = string.Empty;
                    // Returns inside the loop, so only the first application with a matching name
                    // is deleted.
                    foreach (ApplicationInfo app in response)
                    {
                        if (app.Name == OBSConst.MFP_APPLICATON_NAME)
                        {
                            appName = app.Name;
                            if (setupManagerFacade.DeleteApplication(app.No) == ConnectionResult.Failure)
                            {
                                LogFileManager.Info("Failed to delete " + appName + " from " + mfp.IpAdress + GetErrorMessageFromMCM(setupManagerFacade), typeof(MFPManager));
                                return false;
                            }
                            LogFileManager.Info(appName + "Deleted from " + mfp.IpAdress, typeof(MFPManager));
                            return true;
                        }
                    }

                    if (i == false)
                    {
                        LogFileManager.Info(appName + " wasn't installed on " + mfp.IpAdress, typeof(MFPManager));
                        return true;
                    }
                }
                else
                {
                    // After this branch the method falls through to the final return false.
                    string errorInfo = "Failed to get application list" ;
                    try
                    {
                        errorInfo = errorInfo + ", " + setupManagerFacade.LastConnectionError.ErrorInfoList.StatusErrorInfo[0].Result.ErrorInfo.Description;
                    }
                    catch(Exception e)
                    {
                        LogFileManager.Error(errorInfo, typeof(MFPManager), e);
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Info("Failed to delete application from" + mfp.IpAdress, typeof(MFPManager), e);
            }
            return false;

        }

        /// <summary>
        /// Returns the first address in the list resolved for the local host name, or an empty
        /// string on failure, including an empty address list.
        /// </summary>
        public static string getLocalIP()
        {
            try
            {
                IPHostEntry ipEntry = Utility.DnsResolveName(Dns.GetHostName());
                IPAddress[] addr = ipEntry.AddressList;
                return addr[0].ToString();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(MFPManager),ex);
                return "";
            }
        }


        /// <summary>
        /// Asks the device for its description and, when the result status is "1", copies its
        /// OpenAPI port and SSL flag into the ref arguments; any other status or exception leaves
        /// them as they were.
        /// </summary>
        public static void returnSSLandPort(string IpMFP,ref bool SSL,ref ushort port)
        {
            try
            {

                DeviceDescriptionManager deviceDescriptionManager = new DeviceDescriptionManager();
                DeviceDescriptionSetting deviceDescriptionSetting = new DeviceDescriptionSetting();
                
                //  set IP address 
                deviceDescriptionSetting.IPAddress = IpMFP;
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription deviceDescription = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription();

                // if Result is successful
                if (deviceDescriptionManager.GetDeviceDescription(deviceDescriptionSetting, ref deviceDescription).ResultStatusInfo == "1")
                {
                    port = deviceDescription.Configuration.OpenApiConfiguration.PortNo;
                    SSL = deviceDescription.Configuration.OpenApiConfiguration.Ssl; 
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error(e.Message ?? "", typeof(MFPManager),e);
            }
        }
          
        /// <summary>
        /// Returns true only when the device description request answers with status "1"; any other
        /// status or exception gives false.
        /// </summary>
        public static bool MfpExist(string IpMFP)
        {
            try
            {

                DeviceDescriptionManager deviceDescriptionManager = new DeviceDescriptionManager();
                DeviceDescriptionSetting deviceDescriptionSetting = new DeviceDescriptionSetting();

                deviceDescriptionSetting.IPAddress = IpMFP;
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription deviceDescription = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription();

                if (deviceDescriptionManager.GetDeviceDescription(deviceDescriptionSetting, ref deviceDescription).ResultStatusInfo == "1")
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LogFileManager.Error(e.Message ?? "", typeof(MFPManager),e);
                return false;
            }
        }
        /// <summary>
        /// set Button Name in MFP
        /// </summary>
        /// <param name="mfp"></param>
        /// <returns></returns>
        public static bool SetPanelButtonName(Mfp mfp)
        {
            // Builds its own facade through CreateSetupManager, so this call also refreshes the
            // shared version, port and SSL fields; returns true only when the device reports
            // Success.
            string error = string.Empty;
            try
            {
                var setupManagerFacade = CreateSetupManager(mfp, out error);
                if (setupManagerFacade == null)
                {
                    return false;
                }
                if (setupManagerFacade.SetExternalAppsButtonName(OBSConst.mfpPanelName) == ConnectionResult.Success)
                {
                    LogFileManager.Info("Panel button name set to " + OBSConst.mfpPanelName, typeof(MFPManager));
                    return true;
                }
                LogFileManager.Info("Failed to set Panel Button Name", typeof(MFPManager));

            }
            catch (Exception e)
            {
                LogFileManager.Error(e.Message ?? "", typeof(MFPManager), e);
               
            }
            return false;
        }
    }
}
