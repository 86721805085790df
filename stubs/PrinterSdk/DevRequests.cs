// Stand-in for the printer SDK, written from the project's caller 002 OBSOpenApiService: what the
// device sends with each ScanServer event (Request, read from the request's XML body) and what
// the service answers (Response, written back as XML). Plain data.
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using System.Collections.Generic;

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests
{
    /// <summary>A report the device sends without expecting an answer.</summary>
    public abstract class DevReport
    {
    }

    public class ScanDevReport : DevReport
    {
        public string SessionID { get; set; }
    }

    public enum WebServiceAccessInfoRequestType
    {
        None
    }

    /// <summary>The control whose button the user pressed.</summary>
    public class EventSource
    {
        public string ControlID { get; set; }
    }

    public class CustomSettingValues
    {
        public InputControlValueCollection InputControlValues { get; set; } = new InputControlValueCollection();
    }

    /// <summary>Where the device sends the scanned file.</summary>
    public abstract class ImageTransferSetting
    {
    }

    public class TransferEncryption
    {
        public bool Enable { get; set; }
    }

    public class WebDavImageTransferSetting : ImageTransferSetting
    {
        public string Address { get; set; }
        public int PortNo { get; set; }
        public string Directory { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public TransferEncryption Encryption { get; set; } = new TransferEncryption();
    }

    public abstract class DevRequest
    {
        public string SessionID { get; set; }
    }

    public abstract class DevResponse
    {
        public bool Result { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class SessionBeginRequest : DevRequest { }

    public class SessionBeginResponse : DevResponse
    {
        public string SessionID { get; set; }
    }

    public class ApplicationAuthenticateRequest : DevRequest
    {
        public string UserName { get; set; }
        public string LoginID { get; set; }
    }

    public class ApplicationAuthenticateResponse : DevResponse
    {
        public string UserName { get; set; }
        public string UserID { get; set; }
        public WebServiceAccessInfoRequestType WebServiceAccessInfoRequestType { get; set; }
    }

    public class ImageTransferSettingRequest : DevRequest { }

    public class ImageTransferSettingResponse : DevResponse
    {
        public ImageTransferSetting ImageTransferSetting { get; set; }
    }

    public class InitialPanelScreenRequest : DevRequest { }

    public class InitialPanelScreenResponse : DevResponse
    {
        public PanelScreen PanelScreen { get; set; }
    }

    public class JobTicketScreenItemsRequest : DevRequest { }

    public class JobTicketScreenItemsResponse : DevResponse
    {
        public List<JobTicket> JobTicketObjects { get; } = new List<JobTicket>();
        public int TotalLength { get; set; }
        public bool Ended { get; set; }
    }

    public class PanelScreenRequest : DevRequest
    {
        public EventSource EventSource { get; set; } = new EventSource();
    }

    public class PanelScreenResponse : DevResponse
    {
        public PanelScreen PanelScreen { get; set; }
        public bool Validate { get; set; }
    }

    public class CustomSettingScreenItemsRequest : DevRequest { }

    public class CustomSettingScreenItemsResponse : DevResponse
    {
        public InputControlCollection InputControls { get; } = new InputControlCollection();
    }

    public class InputControlValidateRequest : DevRequest
    {
        /// <summary>The control whose value changed.</summary>
        public string ControlID { get; set; }
        public InputControlValueCollection InputControlValues { get; set; } = new InputControlValueCollection();
    }

    /// <summary>The controls of the screen again, as they stand after the change.</summary>
    public class InputControlValidateResponse : CustomSettingScreenItemsResponse
    {
        public string DisplayControlID { get; set; }
    }

    public class SelectionListItemsRequest : DevRequest
    {
        public EventSource EventSource { get; set; } = new EventSource();
        public int StartIndex { get; set; }
    }

    public class SelectionListItemsResponse : DevResponse
    {
        public List<Selection> Selections { get; } = new List<Selection>();
        public int TotalLength { get; set; }
        public bool Ended { get; set; }
    }

    public class SearchSelectionListItemsRequest : SelectionListItemsRequest
    {
        public string Keyword { get; set; }
    }

    public class SearchSelectionListItemsResponse : SelectionListItemsResponse { }

    public class CustomSettingValidateRequest : DevRequest
    {
        public CustomSettingValues CustomSetting { get; set; } = new CustomSettingValues();
    }

    public class CustomSettingValidateResponse : DevResponse { }

    public class PanelScreenValidateRequest : DevRequest
    {
        public InputControlValueCollection InputControlValues { get; set; } = new InputControlValueCollection();
    }

    public class PanelScreenValidateResponse : DevResponse { }
}
