// Stand-in for the printer SDK, written from the project's caller 002 OBSOpenApiService: the
// server the device talks to while a user works at its panel.
// ScanServer listens on Port (all addresses; TLS with the certificate at CertificateFilePath when
// Ssl is set). Each HTTP request names one event, by the last segment of its path
// (POST /SessionBegin) or, for "/", by the root element of its XML body. The body is read into
// the event's Request (SessionEnd: its Report), the event is raised, and the answer is the
// event's Response written as XML (<SessionBeginResponse>, <PanelScreenResponse>, ...).
// So a request sent from this machine plays the device, e.g.
//   curl -d '<SessionBegin><SessionID>1</SessionID></SessionBegin>' http://127.0.0.1:50002/
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.Internal;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests;

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade
{
    /// <summary>What every event of the ScanServer carries.</summary>
    public abstract class ScanServerEventArgs : EventArgs
    {
        /// <summary>Address of the device that sent the request.</summary>
        public string IPAddress { get; internal set; }
        internal abstract object RequestData { get; }
        internal abstract object ResponseData { get; }
    }

    public abstract class ScanServerEventArgs<TRequest, TResponse> : ScanServerEventArgs
        where TRequest : new() where TResponse : new()
    {
        public TRequest Request { get; } = new TRequest();
        public TResponse Response { get; } = new TResponse();
        internal override object RequestData { get { return Request; } }
        internal override object ResponseData { get { return Response; } }
    }

    public class SessionBeginEventArgs : ScanServerEventArgs<SessionBeginRequest, SessionBeginResponse> { }
    public class ApplicationAuthenticateEventArgs : ScanServerEventArgs<ApplicationAuthenticateRequest, ApplicationAuthenticateResponse> { }
    public class ImageTransferSettingRequestEventArgs : ScanServerEventArgs<ImageTransferSettingRequest, ImageTransferSettingResponse> { }
    public class InitialPanelScreenRequestEventArgs : ScanServerEventArgs<InitialPanelScreenRequest, InitialPanelScreenResponse> { }
    public class JobTicketScreenItemsRequestEventArgs : ScanServerEventArgs<JobTicketScreenItemsRequest, JobTicketScreenItemsResponse> { }
    public class PanelScreenRequestEventArgs : ScanServerEventArgs<PanelScreenRequest, PanelScreenResponse> { }
    public class CustomSettingScreenItemsRequestEventArgs : ScanServerEventArgs<CustomSettingScreenItemsRequest, CustomSettingScreenItemsResponse> { }
    public class InputControlValidateEventArgs : ScanServerEventArgs<InputControlValidateRequest, InputControlValidateResponse> { }
    public class SearchSelectionListItemsRequestEventArgs : ScanServerEventArgs<SearchSelectionListItemsRequest, SearchSelectionListItemsResponse> { }
    public class SelectionListItemsRequestEventArgs : ScanServerEventArgs<SelectionListItemsRequest, SelectionListItemsResponse> { }
    public class CustomSettingValidateEventArgs : ScanServerEventArgs<CustomSettingValidateRequest, CustomSettingValidateResponse> { }
    public class PanelScreenValidateEventArgs : ScanServerEventArgs<PanelScreenValidateRequest, PanelScreenValidateResponse> { }

    /// <summary>The device ends a session; it expects no answer beyond receipt.</summary>
    public class SessionEndEventArgs : ScanServerEventArgs
    {
        public DevReport Report { get; } = new ScanDevReport();
        internal override object RequestData { get { return Report; } }
        internal override object ResponseData { get { return null; } }
    }

    public delegate void SessionBeginEventHandler(object sender, SessionBeginEventArgs e);
    public delegate void ApplicationAuthenticateEventHandler(object sender, ApplicationAuthenticateEventArgs e);
    public delegate void ImageTransferSettingRequestEventHandler(object sender, ImageTransferSettingRequestEventArgs e);
    public delegate void InitialPanelScreenRequestEventHandler(object sender, InitialPanelScreenRequestEventArgs e);
    public delegate void JobTicketScreenItemsRequestEventHandler(object sender, JobTicketScreenItemsRequestEventArgs e);
    public delegate void PanelScreenRequestEventHandler(object sender, PanelScreenRequestEventArgs e);
    public delegate void CustomSettingScreenItemsRequestEventHandler(object sender, CustomSettingScreenItemsRequestEventArgs e);
    public delegate void InputControlValidateEventHandler(object sender, InputControlValidateEventArgs e);
    public delegate void SearchSelectionListItemsRequestEventHandler(object sender, SearchSelectionListItemsRequestEventArgs e);
    public delegate void SelectionListItemsRequestEventHandler(object sender, SelectionListItemsRequestEventArgs e);
    public delegate void CustomSettingValidateEventArgsEventHandler(object sender, CustomSettingValidateEventArgs e);
    public delegate void PanelScreenValidateEventHandler(object sender, PanelScreenValidateEventArgs e);
    public delegate void SessionEndEventHandler(object sender, SessionEndEventArgs e);

    public class ScanServer
    {
        readonly Dictionary<string, Func<ScanServerEventArgs>> _create;
        readonly Dictionary<string, Action<ScanServerEventArgs>> _raise;
        /// <summary>Events are raised one at a time, as a panel session runs.</summary>
        readonly object _eventGate = new object();
        TcpListener _listener;
        X509Certificate2 _certificate;

        public ScanServer()
        {
            _create = new Dictionary<string, Func<ScanServerEventArgs>>(StringComparer.OrdinalIgnoreCase);
            _raise = new Dictionary<string, Action<ScanServerEventArgs>>(StringComparer.OrdinalIgnoreCase);
            On("SessionBegin", () => new SessionBeginEventArgs(), e => SessionBegin?.Invoke(this, (SessionBeginEventArgs)e));
            On("ApplicationAuthenticate", () => new ApplicationAuthenticateEventArgs(), e => ApplicationAuthenticate?.Invoke(this, (ApplicationAuthenticateEventArgs)e));
            On("ImageTransferSettingRequest", () => new ImageTransferSettingRequestEventArgs(), e => ImageTransferSettingRequest?.Invoke(this, (ImageTransferSettingRequestEventArgs)e));
            On("InitialPanelScreenRequest", () => new InitialPanelScreenRequestEventArgs(), e => InitialPanelScreenRequest?.Invoke(this, (InitialPanelScreenRequestEventArgs)e));
            On("JobTicketScreenItemsRequest", () => new JobTicketScreenItemsRequestEventArgs(), e => JobTicketScreenItemsRequest?.Invoke(this, (JobTicketScreenItemsRequestEventArgs)e));
            On("PanelScreenRequest", () => new PanelScreenRequestEventArgs(), e => PanelScreenRequest?.Invoke(this, (PanelScreenRequestEventArgs)e));
            On("CustomSettingScreenItemsRequest", () => new CustomSettingScreenItemsRequestEventArgs(), e => CustomSettingScreenItemsRequest?.Invoke(this, (CustomSettingScreenItemsRequestEventArgs)e));
            On("InputControlValidate", () => new InputControlValidateEventArgs(), e => InputControlValidate?.Invoke(this, (InputControlValidateEventArgs)e));
            On("SearchSelectionListItemsRequest", () => new SearchSelectionListItemsRequestEventArgs(), e => SearchSelectionListItemsRequest?.Invoke(this, (SearchSelectionListItemsRequestEventArgs)e));
            On("SelectionListItemsRequest", () => new SelectionListItemsRequestEventArgs(), e => SelectionListItemsRequest?.Invoke(this, (SelectionListItemsRequestEventArgs)e));
            On("CustomSettingValidate", () => new CustomSettingValidateEventArgs(), e => CustomSettingValidate?.Invoke(this, (CustomSettingValidateEventArgs)e));
            On("PanelScreenValidate", () => new PanelScreenValidateEventArgs(), e => PanelScreenValidate?.Invoke(this, (PanelScreenValidateEventArgs)e));
            On("SessionEnd", () => new SessionEndEventArgs(), e => SessionEnd?.Invoke(this, (SessionEndEventArgs)e));
        }

        public int Port { get; set; }
        public bool Ssl { get; set; }
        /// <summary>PKCS#12 file (certificate with its private key, no password) used when Ssl is set.</summary>
        public string CertificateFilePath { get; set; }

        public event SessionBeginEventHandler SessionBegin;
        public event ApplicationAuthenticateEventHandler ApplicationAuthenticate;
        public event ImageTransferSettingRequestEventHandler ImageTransferSettingRequest;
        public event InitialPanelScreenRequestEventHandler InitialPanelScreenRequest;
        public event JobTicketScreenItemsRequestEventHandler JobTicketScreenItemsRequest;
        public event PanelScreenRequestEventHandler PanelScreenRequest;
        public event CustomSettingScreenItemsRequestEventHandler CustomSettingScreenItemsRequest;
        public event InputControlValidateEventHandler InputControlValidate;
        public event SearchSelectionListItemsRequestEventHandler SearchSelectionListItemsRequest;
        public event SelectionListItemsRequestEventHandler SelectionListItemsRequest;
        public event CustomSettingValidateEventArgsEventHandler CustomSettingValidate;
        public event PanelScreenValidateEventHandler PanelScreenValidate;
        public event SessionEndEventHandler SessionEnd;

        /// <summary>Starts listening; throws when the port can't be had or the certificate can't be read.</summary>
        public void StartService()
        {
            if (Ssl)
            {
                _certificate = new X509Certificate2(CertificateFilePath);
            }
            _listener = new TcpListener(System.Net.IPAddress.Any, Port);
            _listener.Start();
            Thread accept = new Thread(AcceptLoop) { IsBackground = true, Name = "ScanServer:" + Port };
            accept.Start();
            SdkLog.Write(SDKServicePointManager.Log.OutputDirectory, "ScanServer listening on port " + Port + (Ssl ? " (TLS)" : ""));
        }

        void On(string name, Func<ScanServerEventArgs> create, Action<ScanServerEventArgs> raise)
        {
            _create[name] = create;
            _raise[name] = raise;
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (Ssl)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        client.ReceiveTimeout = SDKServicePointManager.Server.ReceiveTimeout;
                        ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                        stream = ssl;
                    }
                    string remote = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    bool first = true;
                    while (true)
                    {
                        client.ReceiveTimeout = first ? SDKServicePointManager.Server.ReceiveTimeout : SDKServicePointManager.Server.KeepAliveTimeout;
                        HttpRequest request = HttpRequest.Read(stream);
                        if (request == null) return;
                        first = false;
                        int status;
                        string body = Handle(request, remote, out status);
                        HttpRequest.WriteResponse(stream, status, body, request.KeepAlive);
                        if (!request.KeepAlive) return;
                    }
                }
            }
            catch (IOException)
            {
                // The peer went away or stayed idle past the timeout.
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                SdkLog.Write(SDKServicePointManager.Log.OutputDirectory, "ScanServer connection closed: " + ex.Message);
            }
        }

        string Handle(HttpRequest request, string remote, out int status)
        {
            XElement root = null;
            string name = request.Path.Split('?')[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
            try
            {
                if (request.Body.Length > 0) root = XDocument.Parse(request.Body).Root;
            }
            catch (XmlException ex)
            {
                status = 400;
                return Log(remote, name, status, ex.Message);
            }
            if (string.IsNullOrEmpty(name) && root != null) name = root.Name.LocalName;
            Func<ScanServerEventArgs> create;
            if (name == null || !_create.TryGetValue(name, out create))
            {
                status = 404;
                return Log(remote, name, status, "No event named " + name);
            }
            ScanServerEventArgs args = create();
            args.IPAddress = remote;
            try
            {
                if (root != null) SdkXml.Bind(root, args.RequestData);
                lock (_eventGate)
                {
                    _raise[name](args);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                return Log(remote, name, status, ex.Message);
            }
            status = 200;
            Log(remote, name, status, "");
            string answerName = (name.EndsWith("Request", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 7) : name) + "Response";
            XElement answer = args.ResponseData == null ? new XElement(answerName) : SdkXml.Write(answerName, args.ResponseData);
            return answer.ToString();
        }

        static string Log(string remote, string name, int status, string text)
        {
            SdkLog.Write(SDKServicePointManager.Log.OutputDirectory, "ScanServer " + remote + " " + name + " " + status + " " + text);
            return text;
        }

        /// <summary>One HTTP/1.1 request read off the connection (Content-Length bodies).</summary>
        class HttpRequest
        {
            public string Path;
            public string Body = "";
            public bool KeepAlive;

            /// <summary>Null when the peer closed the connection before a request.</summary>
            public static HttpRequest Read(Stream stream)
            {
                string line = ReadLine(stream);
                if (string.IsNullOrEmpty(line)) return null;
                string[] parts = line.Split(' ');
                if (parts.Length < 3) throw new InvalidDataException("Bad request line: " + line);
                HttpRequest request = new HttpRequest { Path = parts[1], KeepAlive = parts[2] == "HTTP/1.1" };
                int length = 0;
                while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                {
                    int colon = line.IndexOf(':');
                    if (colon < 0) continue;
                    string header = line.Substring(0, colon).Trim();
                    string value = line.Substring(colon + 1).Trim();
                    if (header.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(value, CultureInfo.InvariantCulture);
                    else if (header.Equals("Connection", StringComparison.OrdinalIgnoreCase))
                        request.KeepAlive = value.Equals("keep-alive", StringComparison.OrdinalIgnoreCase);
                    else if (header.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException("Only Content-Length bodies are read");
                }
                byte[] body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(body, read, length - read);
                    if (n <= 0) throw new EndOfStreamException();
                    read += n;
                }
                request.Body = Encoding.UTF8.GetString(body);
                return request;
            }

            static string ReadLine(Stream stream)
            {
                List<byte> bytes = new List<byte>();
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    if (b == '\n') break;
                    if (b != '\r') bytes.Add((byte)b);
                }
                if (b < 0 && bytes.Count == 0) return null;
                return Encoding.ASCII.GetString(bytes.ToArray());
            }

            public static void WriteResponse(Stream stream, int status, string body, bool keepAlive)
            {
                string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 404 ? "Not Found" : "Internal Server Error";
                byte[] content = Encoding.UTF8.GetBytes(body ?? "");
                string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
                              + "Content-Type: " + (status == 200 ? "text/xml" : "text/plain") + "; charset=utf-8\r\n"
                              + "Content-Length: " + content.Length + "\r\n"
                              + "Connection: " + (keepAlive ? "keep-alive" : "close") + "\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(content, 0, content.Length);
                stream.Flush();
            }
        }
    }
}
