/*
 * Queries a printer device at a network address and records its Open API port and SSL flag, its
 * model name and the versions it reports for each function. A caller sets Address, directly or
 * through the Mfp constructor, then calls QueryMFP to fill the fields and the per-function records
 * in FunctionVersion. Each record keeps the distinct versions seen and the highest one, and splits
 * that highest value into integer major and minor parts through GetMajor and GetMinor, which
 * depend on the static szSep set by the constructors. Finally QueryMFP lowers the Setup version to
 * the highest one the setup library accepts.
 */
using System;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;
using System.Globalization;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// Fields are public and written only by the constructors and QueryMFP; when QueryMFP fails
    /// part way, the values it set before the failure are kept.
    /// </summary>
    public class MFPConfig
    {
        /// <summary>
        /// Decimal separator of the current culture, shared by all instances because it is static;
        /// each constructor overwrites it, and GetMajor and GetMinor use it to turn a
        /// culture-formatted number back into dot form.
        /// </summary>
        private static string szSep;

        /// <summary>
        /// Device address passed to the device description request and to MainControlManager; the
        /// parameterless constructor leaves it null, so it must be set before QueryMFP is called.
        /// </summary>
        public string Address;
        public string Password;
        public string OpenAPIUsername;
        public string OpenAPIPassword;
        public string Model;
        public string DisplayModel;
        public string MACAddress;
        /// <summary>
        /// Per-function version records, created empty in both constructors and filled by QueryMFP;
        /// they are never cleared, so calling QueryMFP again adds to the existing lists.
        /// </summary>
        public FV FunctionVersion;
        public bool SSL;
        public int Port;
        public bool Checked;

        private static string m_Separator;


        /// <summary>
        /// Returns the integer part of a version number by formatting it with the current culture,
        /// normalising the decimal separator to a dot and parsing the text before the dot. Example
        /// in a culture that uses a comma: 3.4 formats as "3,4", becomes "3.4", and yields 3.
        /// </summary>
        private static int GetMajor(double val)
        {
            // ToString without a culture argument uses the current culture, which is why the
            // separator replacement below is needed.
            string tmp = val.ToString();
            if (tmp.Contains(szSep))
            {
                tmp = tmp.Replace(szSep, ".");
            }

            string str;

            // A whole number such as 2.0 formats as "2" with no separator, so the full text is the
            // major part.
            if (tmp.Contains("."))
            {
                str = tmp.Substring(0, tmp.IndexOf("."));
            }
            else
            {
                str = tmp;
            }

            return int.Parse(str);
        }

        /// <summary>
        /// Returns the digits after the decimal separator as an integer, using the same culture
        /// normalisation as GetMajor. Example: 3.4 gives "3.4" and yields 4; a whole number such as
        /// 2.0 formats as "2" and yields 0.
        /// </summary>
        private static int GetMinor(double val)
        {
            string tmp = val.ToString();
            if (tmp.Contains(szSep))
            {
                tmp = tmp.Replace(szSep, ".");
            }

            string str;

            if (tmp.Contains("."))
            {
                // Everything after the first dot is parsed as the minor part.
                str = tmp.Substring(tmp.IndexOf(".") + 1);
            }
            else
            {
                str = "0";
            }

            return int.Parse(str);
        }

        /// <summary>
        /// Groups one FuncVer per function type the device can report; QueryMFP maps each reported
        /// function name to one of these fields, and names it does not recognise are logged and
        /// ignored.
        /// </summary>
        public class FV
        {
            public FuncVer Setup = new FuncVer();
            public FuncVer PullPrint = new FuncVer();
            public FuncVer Scan = new FuncVer();
            public FuncVer Authentication = new FuncVer();
            public FuncVer OtherA = new FuncVer();
            public FuncVer ScreenSaver = new FuncVer();
            public FuncVer BrowserLauncher = new FuncVer();
            public FuncVer AuthenticationWithBrowser = new FuncVer();
            public FuncVer ScanWithBrowser = new FuncVer();
            public FuncVer PullPrintWithBrowser = new FuncVer();
            public FuncVer JobManagement = new FuncVer();


            /// <summary>
            /// Version record for a single function: every distinct version reported by the device,
            /// plus the highest of them.
            /// </summary>
            public class FuncVer
            {
                /// <summary>
                /// Starts at 0 and stays 0 if the device reports no version for this function;
                /// QueryMFP sets it from the first reported version, raises it when a larger one
                /// appears, and for Setup may lower it to the highest accepted version.
                /// </summary>
                public double Highest;
                /// <summary>
                /// Distinct versions in the order the device reported them; only the Setup list is
                /// ever sorted, and only when its highest version is not accepted.
                /// </summary>
                public List<double> List;
                /// <summary>
                /// Derived on every read from Highest through the static helpers, so the result
                /// depends on szSep having been set by an MFPConfig constructor.
                /// </summary>
                public int Major
                {
                    get { return GetMajor(this.Highest); }
                }

                public int Minor
                {
                    get { return GetMinor(this.Highest); }
                }

                public FuncVer()
                {
                    Highest = 0;
                    List = new List<double>();
                }
            }
        }

        /// <summary>
        /// Defaults that hold before or without a successful query: port 0, no SSL, "Unknown" model
        /// and MAC address, and empty Open API credentials; Address is not set here.
        /// </summary>
        public MFPConfig()
        {
            Port = 0;
            SSL = false;
            Model = "Unknown";
            DisplayModel = "Unknown";
            MACAddress = "Unknown";
            Password = "12345678";
            OpenAPIUsername = string.Empty;
            OpenAPIPassword = string.Empty;
            FunctionVersion = new FV();
            // Captured once at construction, while GetMajor and GetMinor compare it against
            // double.ToString output produced in the current culture at the time of each call.
            szSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        /// <summary>
        /// Copies SSL, the Open API credentials and the address from the Mfp entry; port, model and
        /// versions keep their defaults until QueryMFP runs.
        /// </summary>
        public MFPConfig(Mfp mfp)
        {
            Port = 0;
            SSL = mfp.SSL;
            Model = "Unknown";
            DisplayModel = "Unknown";
            MACAddress = "Unknown";
            Password = "12345678";
            OpenAPIUsername = mfp.UserOpenAPI;
            OpenAPIPassword = mfp.PwdOpenAPI;
            FunctionVersion = new FV();
            m_Separator = ".";
            szSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Setting Address here is what lets QueryMFP be called directly after this
            // constructor.
            Address = mfp.IpAdress;
        }

        /// <summary>
        /// Asks the device for its description and, only when the result status is "1", copies its
        /// Open API port, SSL flag, product name and function versions into this object; any other
        /// status is logged as info and leaves the fields unchanged. Every exception, including a
        /// network failure or a missing part of the description, is caught and logged, so the
        /// method never throws and callers must inspect the fields to know whether it worked.
        /// </summary>
        public void QueryMFP()
        {
            DeviceDescriptionManager DeviceDescriptionManager_1 = new DeviceDescriptionManager();
            DeviceDescriptionSetting DeviceDescriptionSetting_1 = new DeviceDescriptionSetting();
            // The request carries only the address; the description object is passed by ref and
            // filled in by the call.
            DeviceDescriptionSetting_1.IPAddress = Address;
            DeviceDescription DeviceDescription_1 = new DeviceDescription();
            try
            {
                // Only the status string is checked; any value other than "1" goes to the else
                // branch below.
                if (DeviceDescriptionManager_1.GetDeviceDescription(DeviceDescriptionSetting_1, ref DeviceDescription_1).ResultStatusInfo == "1")
                {
                    Port = DeviceDescription_1.Configuration.OpenApiConfiguration.PortNo;
                    SSL = DeviceDescription_1.Configuration.OpenApiConfiguration.Ssl;
                    Model = DeviceDescription_1.Configuration.DeviceConfiguration.ProductName;
                    // DisplayModel starts as the full product name and is then shortened, while
                    // Model keeps the name exactly as reported.
                    DisplayModel = Model;
                    // The prefix test is case-insensitive through ToUpper, and Substring cuts the
                    // original string by the prefix length, which is the same in either case; both
                    // the spaced and unspaced forms of the manufacturer name are removed.
                    if (DisplayModel.ToUpper().StartsWith("KONICA MINOLTA"))
                    {
                        DisplayModel = DisplayModel.Substring("KONICA MINOLTA".Length);
                    }
                    else if (DisplayModel.ToUpper().StartsWith("KONICAMINOLTA"))
                    {
                        DisplayModel = DisplayModel.Substring("KONICAMINOLTA".Length);
                    }

                    // Trim removes the space left between a removed prefix and the model name, as
                    // well as any padding in the reported name.
                    DisplayModel = DisplayModel.Trim();

                    // Devices that report no External section leave every function version at 0
                    // with an empty list.
                    if (DeviceDescription_1.External != null)
                    {
                        // ArraySize is a string; int.Parse throws on a non-numeric value, which
                        // ends the query in the outer catch after Port, SSL and the model names
                        // have already been set.
                        if (int.Parse(DeviceDescription_1.External.FunctionInfoList.ArraySize) > 0)
                        {
                            // Each reported function is matched by exact, case-sensitive name, and
                            // every branch below repeats the same steps for its own FuncVer.
                            foreach (var nd in DeviceDescription_1.External.FunctionInfoList.FunctionInfo)
                            {
                                if (nd.FunctionName == "Scan to Application with JobTicket")
                                {
                                    // Each entry has its own try, so one unparsable version is
                                    // logged and the loop moves on to the next function.
                                    try
                                    {
                                        // The version is rebuilt as "major.minor" text and parsed
                                        // with the invariant culture, so the dot is always the
                                        // decimal separator whatever the current culture. Example:
                                        // major 2 and minor 1 become "2.1" and then 2.1.
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        // The first version seen for a function becomes the
                                        // highest outright, replacing the initial 0.
                                        if (FunctionVersion.Scan.List.Count == 0)
                                        {
                                            FunctionVersion.Scan.Highest = tmp;
                                        }
                                        // Duplicates are dropped, so a version reported twice
                                        // appears only once in List.
                                        if (!FunctionVersion.Scan.List.Contains(tmp))
                                        {
                                            FunctionVersion.Scan.List.Add(tmp);
                                        }
                                        // Keeps the running maximum. Example: reports of 2.1, 3.0
                                        // and 2.1 leave List as [2.1, 3.0] and Highest as 3.0.
                                        if (tmp > FunctionVersion.Scan.Highest)
                                        {
                                            FunctionVersion.Scan.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is logged with an empty message; this
                                        // function's record keeps whatever it held before the
                                        // entry.
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "PullPrint")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.PullPrint.List.Count == 0)
                                        {
                                            FunctionVersion.PullPrint.Highest = tmp;
                                        }
                                        if (!FunctionVersion.PullPrint.List.Contains(tmp))
                                        {
                                            FunctionVersion.PullPrint.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.PullPrint.Highest)
                                        {
                                            FunctionVersion.PullPrint.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "Authentication")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.Authentication.List.Count == 0)
                                        {
                                            FunctionVersion.Authentication.Highest = tmp;
                                        }
                                        if (!FunctionVersion.Authentication.List.Contains(tmp))
                                        {
                                            FunctionVersion.Authentication.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.Authentication.Highest)
                                        {
                                            FunctionVersion.Authentication.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "OtherA")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.OtherA.List.Count == 0)
                                        {
                                            FunctionVersion.OtherA.Highest = tmp;
                                        }
                                        if (!FunctionVersion.OtherA.List.Contains(tmp))
                                        {
                                            FunctionVersion.OtherA.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.OtherA.Highest)
                                        {
                                            FunctionVersion.OtherA.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "Setup")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.Setup.List.Count == 0)
                                        {
                                            FunctionVersion.Setup.Highest = tmp;
                                        }
                                        if (!FunctionVersion.Setup.List.Contains(tmp))
                                        {
                                            FunctionVersion.Setup.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.Setup.Highest)
                                        {
                                            FunctionVersion.Setup.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "Scan to Application with Browser")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.ScanWithBrowser.List.Count == 0)
                                        {
                                            FunctionVersion.ScanWithBrowser.Highest = tmp;
                                        }
                                        if (!FunctionVersion.ScanWithBrowser.List.Contains(tmp))
                                        {
                                            FunctionVersion.ScanWithBrowser.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.ScanWithBrowser.Highest)
                                        {
                                            FunctionVersion.ScanWithBrowser.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "PullPrint with Browser")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.PullPrintWithBrowser.List.Count == 0)
                                        {
                                            FunctionVersion.PullPrintWithBrowser.Highest = tmp;
                                        }

                                        if (!FunctionVersion.PullPrintWithBrowser.List.Contains(tmp))
                                        {
                                            FunctionVersion.PullPrintWithBrowser.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.PullPrintWithBrowser.Highest)
                                        {
                                            FunctionVersion.PullPrintWithBrowser.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "Authentication with Browser")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.AuthenticationWithBrowser.List.Count == 0)
                                        {
                                            FunctionVersion.AuthenticationWithBrowser.Highest = tmp;
                                        }
                                        if (!FunctionVersion.AuthenticationWithBrowser.List.Contains(tmp))
                                        {
                                            FunctionVersion.AuthenticationWithBrowser.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.AuthenticationWithBrowser.Highest)
                                        {
                                            FunctionVersion.AuthenticationWithBrowser.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "Browser Launcher")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.BrowserLauncher.List.Count == 0)
                                        {
                                            FunctionVersion.BrowserLauncher.Highest = tmp;
                                        }
                                        if (!FunctionVersion.BrowserLauncher.List.Contains(tmp))
                                        {
                                            FunctionVersion.BrowserLauncher.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.BrowserLauncher.Highest)
                                        {
                                            FunctionVersion.BrowserLauncher.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "ScreenSaver")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.ScreenSaver.List.Count == 0)
                                        {
                                            FunctionVersion.ScreenSaver.Highest = tmp;
                                        }
                                        if (!FunctionVersion.ScreenSaver.List.Contains(tmp))
                                        {
                                            FunctionVersion.ScreenSaver.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.ScreenSaver.Highest)
                                        {
                                            FunctionVersion.ScreenSaver.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else if (nd.FunctionName == "JobManegement")
                                {
                                    try
                                    {
                                        double tmp = double.Parse(nd.FunctionVersion.Major.ToString() + "." + nd.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture);
                                        if (FunctionVersion.JobManagement.List.Count == 0)
                                        {
                                            FunctionVersion.JobManagement.Highest = tmp;
                                        }
                                        if (!FunctionVersion.JobManagement.List.Contains(tmp))
                                        {
                                            FunctionVersion.JobManagement.List.Add(tmp);
                                        }
                                        if (tmp > FunctionVersion.JobManagement.Highest)
                                        {
                                            FunctionVersion.JobManagement.Highest = tmp;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error(string.Empty, GetType(), ex);
                                    }
                                }
                                else
                                {
                                    // Names that match no branch are logged and skipped without
                                    // touching any FuncVer.
                                    LogFileManager.Info("Unknown function type - ignore", GetType());
                                }
                            }
                        }
                    }

                    // The setup check runs after every successful query, even when no Setup
                    // version was reported, in which case version 0.0 is tested.
                    MainControlManager mcm = new MainControlManager(Address);
                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion FunctionVersion_1 = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
                    // Major and Minor come from Setup.Highest through GetMajor and GetMinor and
                    // are sent as strings.
                    FunctionVersion_1.Major = FunctionVersion.Setup.Major.ToString();
                    FunctionVersion_1.Minor = FunctionVersion.Setup.Minor.ToString();
                    FunctionVersion_1.Special = string.Empty;
                    FunctionVersion_1.ApplicationType = "6";
                    
                    // If the highest reported Setup version is not accepted, the reported versions
                    // are tried from lowest to highest and each accepted one overwrites Highest,
                    // so Highest ends as the largest accepted version. Example: List [3.0, 1.0,
                    // 2.0] with 3.0 rejected and 1.0 and 2.0 accepted sorts to [1.0, 2.0, 3.0] and
                    // leaves Highest at 2.0. If none is accepted, Highest keeps the rejected
                    // value.
                    if (!mcm.IsSupportedFunctionVersion(FunctionVersion_1))
                    {
                        // Sorting happens in place, so later readers of Setup.List also see it in
                        // ascending order.
                        FunctionVersion.Setup.List.Sort();
                        foreach (double d in FunctionVersion.Setup.List)
                        {
                            // FunctionVersion_1 is reused for each attempt; only Major and Minor
                            // change, while Special and ApplicationType stay as set above.
                            FunctionVersion_1.Major = GetMajor(d).ToString();
                            FunctionVersion_1.Minor = GetMinor(d).ToString();
                            if (mcm.IsSupportedFunctionVersion(FunctionVersion_1))
                            {
                                FunctionVersion.Setup.Highest = d;
                            }
                        }
                    }
                }
                else
                {
                    // Reached for any status other than "1"; the fields keep their defaults or the
                    // values from an earlier query.
                    LogFileManager.Info("ResultInfo = 2", GetType());
                }

            }
            catch (Exception ex)
            {
                // Catches failures of the description call, the MainControlManager checks and the
                // parsing above, so a partial result can remain, with fields set before the
                // failure kept.
                LogFileManager.Error(string.Empty, GetType(), ex);
            }
        }

    }
}
