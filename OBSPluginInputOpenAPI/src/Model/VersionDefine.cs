/*
 * Holds the version values the plugin sends to the device SDKs, and converts them into the SDK's
 * own request types. FunctionVersions gathers shared function-version constants built from three
 * subclasses, which differ only in their ApplicationType code: "3", "1" or "6". OpenAPIExtVersion
 * always carries protocol version "101"."0" plus an optional implementation version, and
 * OpenAPIVersions.EXTERNAL is its one shared instance. Each To... method builds a new SDK object
 * and copies the fields across, so what the caller gets back shares no sub-objects with the
 * source.
 */
using System;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS;

namespace OBSPluginInputOpenAPI.Model
{
    /// <summary>
    /// Chứa các giá trị SETUP service version hỗ trợ.
    /// </summary>
    public class FunctionVersions
    {
        /// <summary>
        /// The private constructor leaves the class as a holder of static values; the fields are
        /// not readonly, so replacing one changes it for every reader.
        /// </summary>
        private FunctionVersions() { }

        /// <summary>
        /// Each entry comes from the two-argument constructor, so SETUP1_2, for example, carries
        /// ApplicationType "6", Major "1", Minor "2" and an empty Special.
        /// </summary>
        public static SetupFunctionVersion SETUP1_0 = new SetupFunctionVersion(1, 0);
        public static SetupFunctionVersion SETUP1_1 = new SetupFunctionVersion(1, 1);
        public static SetupFunctionVersion SETUP1_2 = new SetupFunctionVersion(1, 2);
        public static SetupFunctionVersion SETUP1_3 = new SetupFunctionVersion(1, 3);

        public static PullFunctionVersion PULL1_0 = new PullFunctionVersion(1, 0);
        public static PullFunctionVersion PULL1_1 = new PullFunctionVersion(1, 1);

        public static ScanTypeDFunctionVersion ScanD2_0 = new ScanTypeDFunctionVersion(2, 0);
        public static ScanTypeDFunctionVersion ScanD2_1 = new ScanTypeDFunctionVersion(2, 1);
        public static ScanTypeDFunctionVersion ScanD2_2 = new ScanTypeDFunctionVersion(2, 2);
    }

    /// <summary>
    /// Đây là class trung gian với các SDK khác chứa các thông tin phiên bản của hệ thống.
    /// </summary>
    public class OpenAPIExtVersion : OpenAPIVersion
    {
        /// <summary>
        /// These strings are written into the protocol version by every constructor, whatever
        /// argument is passed.
        /// </summary>
        private static String MAJOR = "101";
        private static String MINOR = "0";

        /// <summary>
        /// Passing null leaves ImplementVersion unset, so the conversion methods skip that part;
        /// EXTERNAL is built this way.
        /// </summary>
        public OpenAPIExtVersion() : this(null) { }

        public OpenAPIExtVersion(ImplementVersion implVersion)
        {
            // A fresh ProtocolVersion is created per instance so that instances never share one,
            // while implVersion is stored exactly as given.
            ProtocolVersion = new ProtocolVersion();
            ProtocolVersion.Major = MAJOR;
            ProtocolVersion.Minor = MINOR;
            ImplementVersion = implVersion;
        }

        /// <summary>
        /// Chuyển đổi sang class OpenAPIVersion.
        /// </summary>
        public OpenAPIVersion ToOpenAPIVersion()
        {
            // A separate plain OpenAPIVersion is returned rather than this, with new sub-objects,
            // so editing the result leaves this instance untouched.
            OpenAPIVersion ret = new OpenAPIVersion();

            if (this.ProtocolVersion != null)
            {
                ret.ProtocolVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.ProtocolVersion();
                // ToString only passes the string values through, but Major and Minor must be
                // non-null here or the call throws.
                ret.ProtocolVersion.Major = this.ProtocolVersion.Major.ToString();
                ret.ProtocolVersion.Minor = this.ProtocolVersion.Minor.ToString();
            }
            // With no implementation version, ret.ImplementVersion keeps whatever the new
            // OpenAPIVersion starts with.
            if (this.ImplementVersion != null)
            {
                ret.ImplementVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.DeviceCommunicationSettingNS.ImplementVersion();
                ret.ImplementVersion.Core = this.ImplementVersion.Core;
                ret.ImplementVersion.DeviceCustomize = this.ImplementVersion.DeviceCustomize;
            }

            return ret;
        }

        /// <summary>
        /// Chuyển đổi sang class KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.OpenAPIVersion.
        /// </summary>
        public KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.OpenAPIVersion ToScanOpenAPIVersion()
        {
            // The same mapping as ToOpenAPIVersion, but into the scan library's separate classes.
            // Those types are distinct, so each sub-object is rebuilt field by field instead of
            // being assigned.
            KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.OpenAPIVersion ret =
                new KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.OpenAPIVersion();

            if (this.ProtocolVersion != null)
            {
                ret.ProtocolVersion = new KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.ProtocolVersion();
                ret.ProtocolVersion.Major = this.ProtocolVersion.Major.ToString();
                ret.ProtocolVersion.Minor = this.ProtocolVersion.Minor.ToString();
            }
            if (this.ImplementVersion != null)
            {
                ret.ImplementVersion = new KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.DeviceCommunicationSettingNS.ImplementVersion();
                ret.ImplementVersion.Core = this.ImplementVersion.Core;
                ret.ImplementVersion.DeviceCustomize = this.ImplementVersion.DeviceCustomize;
            }

            return ret;
        }
    }

    /// <summary>
    /// Chứa giá trị OpenAPIExtVersion version hỗ trợ.
    /// </summary>
    public class OpenAPIVersions
    {
        private OpenAPIVersions() { }

        /// <summary>
        /// One shared instance with protocol "101"."0" and no implementation version.
        /// </summary>
        public static OpenAPIExtVersion EXTERNAL = new OpenAPIExtVersion();
    }

    /// <summary>
    /// FunctionVersion chứa thông tin phiên bản protocol của từng SDK.
    /// Cụ thể ở đây là PULL.
    /// </summary>
    public class PullFunctionVersion : FunctionVersion
    {
        /// <summary>
        /// Code written into ApplicationType by the full constructor, and so by the two-argument
        /// one too.
        /// </summary>
        static String APPLICATION_TYPE = "3";

        public PullFunctionVersion(int major, int minor, String special)
        {
            ApplicationType = APPLICATION_TYPE;
            Major = major.ToString();
            Minor = minor.ToString();
            Special = special;
        }

        /// <summary>
        /// Delegates with an empty Special, so PULL1_1 ends up as ApplicationType "3", Major "1",
        /// Minor "1", Special "".
        /// </summary>
        public PullFunctionVersion(int major, int minor)
            : this(major, minor, "")
        {
        }

        /// <summary>
        /// Sets nothing, so all four fields stay at the base class's initial values, and
        /// ToFunctionVersion copies those as they are.
        /// </summary>
        public PullFunctionVersion()
        {
        }

        /// <summary>
        /// Chuyển đổi sang class FunctionVersion.
        /// </summary>
        public FunctionVersion ToFunctionVersion()
        {
            // Gives the caller a plain base-type object with the same four values, not this
            // subclass instance.
            FunctionVersion ret = new FunctionVersion();
            ret.ApplicationType = this.ApplicationType;
            ret.Major = this.Major;
            ret.Minor = this.Minor;
            ret.Special = this.Special;
            return ret;
        }
    }

    /// <summary>
    /// FunctionVersion chứa thông tin phiên bản protocol của từng SDK.
    /// Cụ thể ở đây là SCAN Type-D.
    /// </summary>
    public class ScanTypeDFunctionVersion : FunctionVersion
    {
        /// <summary>
        /// Code written into ApplicationType by the full constructor and by the two-argument one.
        /// </summary>
        static String APPLICATION_TYPE = "1";

        public ScanTypeDFunctionVersion(int major, int minor, String special)
        {
            ApplicationType = APPLICATION_TYPE;
            Major = major.ToString();
            Minor = minor.ToString();
            Special = special;
        }

        public ScanTypeDFunctionVersion(int major, int minor)
            : this(major, minor, "")
        {
        }

        public ScanTypeDFunctionVersion()
        {
        }

        /// <summary>
        /// Chuyển đổi sang class KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion
        /// </summary>
        public KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion ToFunctionVersion()
        {
            // Copies into the setup library's FunctionVersion, the same type this class derives
            // from.
            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion ret = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
            ret.ApplicationType = this.ApplicationType;
            ret.Major = this.Major;
            ret.Minor = this.Minor;
            ret.Special = this.Special;
            return ret;
        }

        /// <summary>
        /// Chuyển đổi sang class KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.Common.FunctionVersionNS.FunctionVersion
        /// </summary>
        public KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.Common.FunctionVersionNS.FunctionVersion ToScanTypeDFunctionVersion()
        {
            // Copies into the scan library's separate FunctionVersion type; ScanD2_1, for example,
            // yields "1", "2", "1", "".
            KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.Common.FunctionVersionNS.FunctionVersion ret = new KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
            ret.ApplicationType = this.ApplicationType;
            ret.Major = this.Major;
            ret.Minor = this.Minor;
            ret.Special = this.Special;
            return ret;
        }
    }

    /// <summary>
    /// FunctionVersion chứa thông tin phiên bản protocol của từng SDK.
    /// Cụ thể ở đây là SETUP.
    /// </summary>
    public class SetupFunctionVersion : FunctionVersion
    {
        /// <summary>
        /// Code written into ApplicationType by the full constructor and by the two-argument one.
        /// </summary>
        static String APPLICATION_TYPE = "6";

        /// <summary>
        /// Sets nothing, leaving every field at the base class's initial value.
        /// </summary>
        public SetupFunctionVersion(){}
        public SetupFunctionVersion(int major, int minor, String special)
        {
            ApplicationType = APPLICATION_TYPE;
            Major = major.ToString();
            Minor = minor.ToString();
            Special = special;
        }

        public SetupFunctionVersion(int major, int minor)
            : this(major, minor, "")
        {
        }

        /// <summary>
        /// Chuyển đổi sang class KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion.
        /// </summary>
        public KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion ToFunctionVersion()
        {
            // Returns a new base-type copy, so changes to the result do not reach the shared SETUP
            // constants.
            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion ret = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();
            ret.ApplicationType = this.ApplicationType;
            ret.Major = this.Major;
            ret.Minor = this.Minor;
            ret.Special = this.Special;
            return ret;
        }
    }

}
