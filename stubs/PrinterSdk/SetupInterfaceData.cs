// Stand-in for the printer SDK, written from the project's callers (001 Model/VersionDefine.cs and
// Model/Setup/*.cs, 029 MFPConfig/MFPManager): the plain data classes of the setup and scan
// libraries' interface namespaces. Values travel as text, as the callers fill them.

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS
{
    public class FunctionVersion
    {
        public string ApplicationType { get; set; }
        public string Major { get; set; }
        public string Minor { get; set; }
        public string Special { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS
{
    public class ProtocolVersion
    {
        public string Major { get; set; }
        public string Minor { get; set; }
    }

    public class ImplementVersion
    {
        public string Core { get; set; }
        public string DeviceCustomize { get; set; }
    }

    public class OpenAPIVersion
    {
        public ProtocolVersion ProtocolVersion { get; set; }
        public ImplementVersion ImplementVersion { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqApplicationRegistrationNS
{
    using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS;

    public class ApplicationRegistration
    {
        public string No { get; set; }
        public string Name { get; set; }
        public string ID { get; set; }
        public string Node { get; set; }
        public FunctionVersion FunctionVersion { get; set; }

        /// <summary>A copy that shares nothing with this one.</summary>
        public ApplicationRegistration Clone()
        {
            ApplicationRegistration copy = (ApplicationRegistration)MemberwiseClone();
            if (FunctionVersion != null)
            {
                copy.FunctionVersion = new FunctionVersion
                {
                    ApplicationType = FunctionVersion.ApplicationType,
                    Major = FunctionVersion.Major,
                    Minor = FunctionVersion.Minor,
                    Special = FunctionVersion.Special
                };
            }
            return copy;
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.IconNS
{
    public class Icon
    {
        public string No { get; set; }
        public string Height { get; set; }
        public string Width { get; set; }
        public string ColorTone { get; set; }
        public string PaletteNo { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.RegistrationTypeNS
{
    public class RegistrationType
    {
        public string Type { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ReqSetIconNS
{
    using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.IconNS;
    using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.RegistrationTypeNS;

    public class ApplicationLogoIcon
    {
        public Icon Icon { get; set; }
    }

    public class CommonIcon
    {
        public RegistrationType RegistrationType { get; set; }
        public Icon Icon { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.DetailSettingNS
{
    public class SslSetting
    {
        public string Enable { get; set; }
    }

    public class PrimarySetting
    {
        public string Address { get; set; }
        public string PortNo { get; set; }
        public SslSetting SslSetting { get; set; }
    }

    public class SecondarySetting
    {
        public string Address { get; set; }
        public string PortNo { get; set; }
        public SslSetting SslSetting { get; set; }
    }

    public class OpenAPIProtocolSetting
    {
        public PrimarySetting PrimarySetting { get; set; }
    }

    public class JobNotifySetting
    {
        public string Entry { get; set; }
        public OpenAPIProtocolSetting OpenAPIProtocolSetting { get; set; }
    }

    public class PullFunction
    {
        public string AppNode { get; set; }
        public string AuthenticationType { get; set; }
        public JobNotifySetting JobNotifySetting { get; set; }
    }

    public class ScanTypeDFunction
    {
        public string AuthenticationType { get; set; }
        public JobNotifySetting JobNotifySetting { get; set; }
    }

    public class ScanTypeSFunction
    {
        public string Ldap { get; set; }
    }

    public class TypeD
    {
        public OpenAPIProtocolSetting OpenAPIProtocolSetting { get; set; }
        public ScanTypeDFunction ScanTypeDFunction { get; set; }
    }

    public class Scan
    {
        public TypeD TypeD { get; set; }
    }

    public class PullPrint
    {
        public OpenAPIProtocolSetting OpenAPIProtocolSetting { get; set; }
        public PullFunction PullFunction { get; set; }
    }

    public class DetailSetting
    {
        public Scan Scan { get; set; }
        public PullPrint PullPrint { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.Common.FunctionVersionNS
{
    public class FunctionVersion
    {
        public string ApplicationType { get; set; }
        public string Major { get; set; }
        public string Minor { get; set; }
        public string Special { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS
{
    public class ProtocolVersion
    {
        public string Major { get; set; }
        public string Minor { get; set; }
    }

    public class ImplementVersion
    {
        public string Core { get; set; }
        public string DeviceCustomize { get; set; }
    }

    public class OpenAPIVersion
    {
        public ProtocolVersion ProtocolVersion { get; set; }
        public ImplementVersion ImplementVersion { get; set; }
    }
}
