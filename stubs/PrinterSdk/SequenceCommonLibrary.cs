// Stand-in for the printer SDK, written from the project's callers (029 MFPConfig.QueryMFP,
// MFPManager.returnSSLandPort/MfpExist, 001 FrmSetting): the device description query.
// The description is fetched from the device: GET http://<IPAddress>:<port>/DeviceDescription,
// answered with a <DeviceDescription> XML document. The port is 80 unless this machine is told
// another one in the environment variable PRINTERSDK_DESCRIPTION_PORT. When nothing answers,
// ResultStatusInfo is "2" and the description is left as it was (the callers' failure branch).
using System;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.Internal;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary
{
    public class DeviceDescriptionResult
    {
        /// <summary>"1": the device answered; "2": it did not.</summary>
        public string ResultStatusInfo { get; set; }
    }

    public class DeviceDescriptionManager
    {
        const int DefaultPort = 80;

        public DeviceDescriptionResult GetDeviceDescription(DeviceDescriptionSetting setting, ref DeviceDescription description)
        {
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("PRINTERSDK_DESCRIPTION_PORT"), out port))
            {
                port = DefaultPort;
            }
            DeviceDescription answer = new DeviceDescription();
            string error = DeviceLink.Exchange(setting.IPAddress, port, false, SDKServicePointManager.Client.RequestTimeout,
                                               "DeviceDescription", null, answer);
            if (error != null)
            {
                return new DeviceDescriptionResult { ResultStatusInfo = "2" };
            }
            description = answer;
            return new DeviceDescriptionResult { ResultStatusInfo = "1" };
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS
{
    public class DeviceDescriptionSetting
    {
        public string IPAddress { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS
{
    public class DeviceDescription
    {
        public DeviceDescriptionConfiguration Configuration { get; set; }
        /// <summary>Null when the device describes no external functions.</summary>
        public ExternalDescription External { get; set; }
    }

    public class DeviceDescriptionConfiguration
    {
        public OpenApiConfiguration OpenApiConfiguration { get; set; }
        public DeviceConfiguration DeviceConfiguration { get; set; }
    }

    public class OpenApiConfiguration
    {
        public ushort PortNo { get; set; }
        public bool Ssl { get; set; }
        /// <summary>"On" when the device's own OpenAPI authentication is off (001 FrmSetting).</summary>
        public string Type { get; set; }
    }

    public class DeviceConfiguration
    {
        public string ProductName { get; set; }
    }

    public class ExternalDescription
    {
        public FunctionInfoList FunctionInfoList { get; set; }
    }

    public class FunctionInfoList
    {
        public string ArraySize { get; set; }
        public List<FunctionInfo> FunctionInfo { get; set; }
    }

    public class FunctionInfo
    {
        public string FunctionName { get; set; }
        public FunctionInfoVersion FunctionVersion { get; set; }
    }

    public class FunctionInfoVersion
    {
        public string Major { get; set; }
        public string Minor { get; set; }
    }
}
