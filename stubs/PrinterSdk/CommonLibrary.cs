// Stand-in for the printer SDK, written from the project's callers: the shared settings
// 002 OBSOpenApiService sets before it starts its ScanServer (log folder, server and client timeouts).
namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade
{
    public enum SDKLogLevel
    {
        DEBUG
    }

    public class SDKLogSetting
    {
        /// <summary>Folder of PrinterSdk.log; nothing is logged while it is empty.</summary>
        public string OutputDirectory { get; set; }
        public SDKLogLevel LogLevel { get; set; }
    }

    public class SDKServerSetting
    {
        /// <summary>Milliseconds the ScanServer waits for a request on a new connection.</summary>
        public int ReceiveTimeout { get; set; } = 30000;
        /// <summary>Milliseconds the ScanServer keeps an idle connection open for the next request.</summary>
        public int KeepAliveTimeout { get; set; } = 30000;
    }

    public class SDKClientSetting
    {
        /// <summary>Milliseconds a request to a device may take.</summary>
        public int RequestTimeout { get; set; } = 10000;
    }

    public static class SDKServicePointManager
    {
        public static SDKLogSetting Log { get; } = new SDKLogSetting();
        public static SDKServerSetting Server { get; } = new SDKServerSetting();
        public static SDKClientSetting Client { get; } = new SDKClientSetting();
    }
}
