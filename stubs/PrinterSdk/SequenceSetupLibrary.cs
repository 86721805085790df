// Stand-in for the printer SDK, written from the project's callers (029 MFPManager/MFPConfig,
// 001 FrmSetting): the setup library that registers the scan application on a device.
// Each facade call is one request to the device, POST http(s)://<address>:<port>/<Operation>
// with the admin user as Basic authorization and the call's data as XML; the device answers
// <Result>Success|PartialSuccess|Failure</Result> (and ApplicationNo, Applications,
// ErrorDescription where they apply). When no device answers, the call returns Failure and
// LastConnectionError describes why, which is what the callers' failure branches read.
using System;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.Internal;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS;

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary
{
    public enum ConnectionResult
    {
        Success,
        PartialSuccess,
        Failure
    }

    public enum LogLevel
    {
        NIP
    }

    /// <summary>Setup protocol versions this library speaks (MFPManager parses "v" + version).</summary>
    public enum SetupFunctionVersionType
    {
        NotSupportedVersion,
        v1_0, v1_1, v1_2, v2_0, v2_1, v3_5, v3_7, v4_5, v4_6, v4_8, v4_9, v4_11, v5_2
    }

    public class MainControlManager
    {
        /// <summary>Setup function versions carry application type "6".</summary>
        const string SetupApplicationType = "6";

        readonly string _address;

        public MainControlManager(string address)
        {
            _address = address;
        }

        /// <summary>True when this library speaks the given setup version.</summary>
        public bool IsSupportedFunctionVersion(FunctionVersion functionVersion)
        {
            if (functionVersion == null || functionVersion.ApplicationType != SetupApplicationType) return false;
            SetupFunctionVersionType version;
            return Enum.TryParse("v" + functionVersion.Major + "_" + functionVersion.Minor, false, out version)
                   && version != SetupFunctionVersionType.NotSupportedVersion;
        }
    }

    public class ErrorInfo
    {
        public string Description { get; set; }
    }

    public class StatusResult
    {
        public ErrorInfo ErrorInfo { get; set; }
    }

    public class StatusErrorInfo
    {
        public StatusResult Result { get; set; }
    }

    public class ErrorInfoList
    {
        public List<StatusErrorInfo> StatusErrorInfo { get; set; } = new List<StatusErrorInfo>();
    }

    public class ConnectionError
    {
        public ErrorInfoList ErrorInfoList { get; set; } = new ErrorInfoList();
    }

    public class MainControlManagerFacade
    {
        readonly string _address;
        string _logFolder;
        bool _configured;
        SetupFunctionVersionType _version;
        ushort _port;
        int _timeout;
        bool _ssl;
        string _openApiUser, _openApiPassword, _adminUser, _adminPassword;

        public MainControlManagerFacade(string address)
        {
            _address = address;
            LastConnectionError = new ConnectionError();
        }

        /// <summary>Why the last call failed; empty after a call that succeeded.</summary>
        public ConnectionError LastConnectionError { get; private set; }

        public void InitCommonLibrarySetting(LogLevel logLevel, string logFolder)
        {
            _logFolder = logFolder;
        }

        public void InitDeviceCommunicationSetting(SetupFunctionVersionType version, ushort port, int timeout, bool ssl,
                                                   string openApiUser, string openApiPassword,
                                                   string adminUser, string adminPassword)
        {
            _version = version;
            _port = port;
            _timeout = timeout;
            _ssl = ssl;
            _openApiUser = openApiUser;
            _openApiPassword = openApiPassword;
            _adminUser = adminUser;
            _adminPassword = adminPassword;
            _configured = true;
        }

        public ConnectionResult Login()
        {
            return Call("Login", new LoginData
            {
                SetupFunctionVersion = _version,
                OpenAPIUser = _openApiUser,
                OpenAPIPassword = _openApiPassword
            }, new SetupAnswer());
        }

        public void Logout()
        {
            Call("Logout", new LoginData { SetupFunctionVersion = _version }, new SetupAnswer());
        }

        public ConnectionResult SetApplication(ScanTypeDApplicationSetting setting, out int applicationNo)
        {
            SetupAnswer answer = new SetupAnswer();
            ConnectionResult result = Call("SetApplication", setting, answer);
            applicationNo = answer.ApplicationNo;
            return result;
        }

        public ConnectionResult SetExternalAppsButtonName(string name)
        {
            return Call("SetExternalAppsButtonName", new ButtonNameData { Name = name }, new SetupAnswer());
        }

        public ConnectionResult GetApplicationList(out ApplicationInfoCollection applications)
        {
            SetupAnswer answer = new SetupAnswer();
            ConnectionResult result = Call("GetApplicationList", new LoginData { SetupFunctionVersion = _version }, answer);
            applications = answer.Applications ?? new ApplicationInfoCollection();
            return result;
        }

        public ConnectionResult DeleteApplication(int applicationNo)
        {
            return Call("DeleteApplication", new ApplicationNoData { No = applicationNo }, new SetupAnswer());
        }

        ConnectionResult Call(string operation, object body, SetupAnswer answer)
        {
            string error;
            if (!_configured)
            {
                error = "InitDeviceCommunicationSetting was not called";
            }
            else
            {
                error = DeviceLink.Exchange(_address, _port, _ssl, _timeout, operation, body, answer,
                                            _adminUser, _adminPassword, _logFolder);
            }
            if (error == null && answer.Result != ConnectionResult.Success)
            {
                error = string.IsNullOrEmpty(answer.ErrorDescription) ? operation + ": " + answer.Result : answer.ErrorDescription;
            }
            LastConnectionError = new ConnectionError();
            if (error != null)
            {
                LastConnectionError.ErrorInfoList.StatusErrorInfo.Add(new StatusErrorInfo
                {
                    Result = new StatusResult { ErrorInfo = new ErrorInfo { Description = error } }
                });
                return answer.Result == ConnectionResult.PartialSuccess ? ConnectionResult.PartialSuccess : ConnectionResult.Failure;
            }
            return ConnectionResult.Success;
        }

        /// <summary>What the device answers to every setup call.</summary>
        class SetupAnswer
        {
            public ConnectionResult Result { get; set; } = ConnectionResult.Failure;
            public string ErrorDescription { get; set; }
            public int ApplicationNo { get; set; }
            public ApplicationInfoCollection Applications { get; set; }
        }

        class LoginData
        {
            public SetupFunctionVersionType SetupFunctionVersion { get; set; }
            public string OpenAPIUser { get; set; }
            public string OpenAPIPassword { get; set; }
        }

        class ButtonNameData
        {
            public string Name { get; set; }
        }

        class ApplicationNoData
        {
            public int No { get; set; }
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS
{
    /// <summary>One application registered on the device.</summary>
    public class ApplicationInfo
    {
        public int No { get; set; }
        public string Name { get; set; }
    }

    public class ApplicationInfoCollection : List<ApplicationInfo>
    {
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ResApplicationRegistrationNS
{
    /// <summary>The callers only construct it.</summary>
    public class ResApplicationRegistration
    {
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationSettingNS
{
    using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS;

    public enum ApplicationAuthenticationType
    {
        LoginSpecifiedUser
    }

    public class IconRegistrationItem
    {
        public int IconNumber { get; set; }
        public string IconFilePath { get; set; }
    }

    public class IconRegistrationItemCollection : List<IconRegistrationItem>
    {
    }

    /// <summary>Where the device sends its scan requests and job notifications.</summary>
    public class ApplicationServer
    {
        public string Address { get; set; }
        public int Port { get; set; }
        /// <summary>Seconds.</summary>
        public int Timeout { get; set; }
        public bool UseSSL { get; set; }
    }

    public class ScanTypeDApplicationFunction
    {
        public ApplicationAuthenticationType AuthenticationType { get; set; }
        public bool EnableJobNotify { get; set; }
        public ApplicationServer JobNotifyServer { get; set; }
    }

    /// <summary>A scan (Type-D) application as MFPManager registers it.</summary>
    public class ScanTypeDApplicationSetting
    {
        public bool AutoNumbering { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string Node { get; set; }
        public ApplicationServer Server { get; set; } = new ApplicationServer();
        public ScanTypeDApplicationFunction Function { get; set; } = new ScanTypeDApplicationFunction();
        public FunctionVersion FunctionVersion { get; set; } = new FunctionVersion();
        public IconRegistrationItem LogoIcon { get; set; }
        public IconRegistrationItemCollection CommonIcons { get; set; }
        public string SolutionKeyFilePath { get; set; }
    }
}
