// Stand-in for the document-portal client library, written from the project's callers.
// The HTTP side: JSON requests and multipart uploads over HttpWebRequest, errors turned into
// ObException when the portal answered one.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OpenBeeApi.Common;
using OpenBeeApi.Common.Request;

namespace OpenBeeApi.Utils
{
    /// <summary>An HTTP answer: status, body and Location header.</summary>
    public sealed class ObHttpResult
    {
        public int StatusCode { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// Sends one request to the portal. The portal answers errors as
    /// {"error":{"code":"...","message":"..."}} with a 4xx/5xx status: those become ObException;
    /// a failure with no such answer (refused, timeout, other body) stays a WebException.
    /// </summary>
    public static class ObRestClient
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        /// <summary>Reads the body as T; an empty body gives default(T).</summary>
        public static T Read<T>(ObHttpResult result)
        {
            if (result == null || string.IsNullOrWhiteSpace(result.Body))
                return default(T);
            return JsonConvert.DeserializeObject<T>(result.Body, Settings);
        }

        /// <summary>A path segment or query value, escaped.</summary>
        public static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        /// <summary>JSON request: body (null: none) is serialised as JSON.</summary>
        public static ObHttpResult Send(ObWsRequest ws, string method, string pathAndQuery, object body)
        {
            HttpWebRequest request = Create(ws, method, pathAndQuery);
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(ToJson(body));
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            return Execute(request);
        }

        /// <summary>multipart/form-data upload: a "document" JSON part and a "file" part streamed from filePath.</summary>
        public static ObHttpResult SendDocument(ObWsRequest ws, string pathAndQuery, object document, string filePath)
        {
            FileInfo file = new FileInfo(filePath);
            if (!file.Exists)
                throw new FileNotFoundException("Document file not found", filePath);

            string boundary = "----PortalClient" + Guid.NewGuid().ToString("N");
            string fileName = file.Name.Replace("\"", "_");
            byte[] head = Encoding.UTF8.GetBytes(
                "--" + boundary + "\r\n" +
                "Content-Disposition: form-data; name=\"document\"\r\n" +
                "Content-Type: application/json; charset=utf-8\r\n\r\n" +
                ToJson(document) + "\r\n" +
                "--" + boundary + "\r\n" +
                "Content-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\n" +
                "Content-Type: application/octet-stream\r\n\r\n");
            byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

            HttpWebRequest request = Create(ws, "POST", pathAndQuery);
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.ContentLength = head.Length + file.Length + tail.Length;
            request.AllowWriteStreamBuffering = false;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(head, 0, head.Length);
                using (FileStream input = file.OpenRead())
                    input.CopyTo(stream);
                stream.Write(tail, 0, tail.Length);
            }
            return Execute(request);
        }

        private static HttpWebRequest Create(ObWsRequest ws, string method, string pathAndQuery)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ws.Url + pathAndQuery);
            request.Method = method;
            request.Accept = "application/json";
            request.KeepAlive = ws.KeepAlive;
            request.CookieContainer = ws.Cookies;
            // No proxy configured: go direct rather than through the environment's proxy.
            request.Proxy = ws.Proxy;
            if (ws.Timeout > 0)
            {
                request.Timeout = ws.Timeout;
                request.ReadWriteTimeout = ws.Timeout;
            }
            if (ws.AcceptInvalidCertificate)
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;

            if (!string.IsNullOrEmpty(ws.User) || !string.IsNullOrEmpty(ws.Password))
            {
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(ws.User + ":" + ws.Password));
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
            }
            if (ws.UseApiKey && !string.IsNullOrEmpty(ws.ApiKey))
                request.Headers["X-Api-Key"] = ws.ApiKey;
            return request;
        }

        private static ObHttpResult Execute(HttpWebRequest request)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return ToResult(response);
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response == null)
                    throw;
                ObHttpResult result;
                using (response)
                    result = ToResult(response);
                ObException portalError = ParseError(result, ex);
                if (portalError != null)
                    throw portalError;
                throw;
            }
        }

        private static ObHttpResult ToResult(HttpWebResponse response)
        {
            string body;
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                body = reader.ReadToEnd();
            return new ObHttpResult
            {
                StatusCode = (int)response.StatusCode,
                Body = body,
                Location = response.Headers[HttpResponseHeader.Location]
            };
        }

        private static ObException ParseError(ObHttpResult result, WebException cause)
        {
            try
            {
                JObject json = JObject.Parse(result.Body);
                JObject error = json["error"] as JObject;
                if (error == null)
                    return null;
                return new ObException((string)error["code"], (string)error["message"], result.StatusCode, cause);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
