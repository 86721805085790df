// Stand-in for the document-portal client library, written from the project's callers.
// Connection settings (ObWsRequest) and the request objects the callers build; each holds the
// arguments of one call, the facades in Facades.cs send them.
using System;
using System.Collections.Generic;
using System.Net;
using OpenBeeApi.Common.Serialisation;
using OpenBeeApi.Common.Utility;
using OpenBeeApi.WSRestV2Response.DocumentTypes;

namespace OpenBeeApi.Common.Request
{
    /// <summary>
    /// Where and as whom to call the portal. A password authenticates with HTTP Basic; an API key
    /// (sent when useApiKey is set) authenticates the user without one.
    /// </summary>
    public class ObWsRequest
    {
        public string User { get; private set; }
        public string Password { get; private set; }
        public string ApiKey { get; private set; }
        public string Adress { get; private set; }
        public string Port { get; private set; }
        public bool IsHttps { get; private set; }
        public WebProxy Proxy { get; private set; }
        public int Timeout { get; private set; }
        public CookieContainer Cookies { get; private set; }
        public bool KeepAlive { get; private set; }
        public bool UseApiKey { get; private set; }
        public bool AcceptInvalidCertificate { get; private set; }

        public ObWsRequest(string user, string password, string apiKey, string adress, string port, bool isHttps,
            WebProxy proxy, int timeout, CookieContainer cookies, bool keepAlive, bool useApiKey, bool acceptInvalidCertificate)
        {
            User = user ?? string.Empty;
            Password = password ?? string.Empty;
            ApiKey = apiKey ?? string.Empty;
            Adress = adress ?? string.Empty;
            Port = port ?? string.Empty;
            IsHttps = isHttps;
            Proxy = proxy;
            Timeout = timeout;
            Cookies = cookies ?? new CookieContainer();
            KeepAlive = keepAlive;
            UseApiKey = useApiKey;
            AcceptInvalidCertificate = acceptInvalidCertificate;
        }

        /// <summary>Login and password only (used to fetch or create an API key).</summary>
        public ObWsRequest(string user, string password, string adress, string port, bool isHttps,
            WebProxy proxy, int timeout, CookieContainer cookies, bool keepAlive)
            : this(user, password, string.Empty, adress, port, isHttps, proxy, timeout, cookies, keepAlive, false, false)
        {
        }

        /// <summary>scheme://host:port, built from the address with any scheme or trailing slash removed.</summary>
        public string Url
        {
            get
            {
                string host = Adress.Trim();
                if (host.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) host = host.Substring(8);
                else if (host.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) host = host.Substring(7);
                host = host.TrimEnd('/');
                string url = (IsHttps ? "https://" : "http://") + host;
                return string.IsNullOrEmpty(Port) ? url : url + ":" + Port.Trim();
            }
        }
    }

    /// <summary>Base of every request: the connection it goes through.</summary>
    public abstract class ObRequest
    {
        public ObWsRequest WsRequest { get; private set; }

        protected ObRequest(ObWsRequest wsRequest)
        {
            WsRequest = wsRequest ?? throw new ArgumentNullException(nameof(wsRequest));
        }
    }

    /// <summary>V3: every list with its values.</summary>
    public class ObRequestGetLists : ObRequest
    {
        public ObRequestGetLists(ObWsRequest wsRequest) : base(wsRequest) { }
    }

    /// <summary>V3: creates a list (empty idList; a list of that name is merged into) or adds to/renames list idList.</summary>
    public class ObRequestAddList : ObRequest
    {
        public string IdList { get; private set; }
        public string Name { get; private set; }
        public List<ListValue> Values { get; private set; }

        public ObRequestAddList(ObWsRequest wsRequest, string idList, string name, List<ListValue> values) : base(wsRequest)
        {
            IdList = idList ?? string.Empty;
            Name = name;
            Values = values ?? new List<ListValue>();
        }
    }

    /// <summary>V3: renames value idValue of list idList and links or creates its sublist.</summary>
    public class ObRequestEditListValue : ObRequest
    {
        public string IdList { get; private set; }
        public string IdValue { get; private set; }
        public ListValue Value { get; private set; }

        public ObRequestEditListValue(ObWsRequest wsRequest, string idList, string idValue, ListValue value) : base(wsRequest)
        {
            IdList = idList;
            IdValue = idValue;
            Value = value;
        }
    }
}

namespace OpenBeeApi.WSRestV2Request
{
    using OpenBeeApi.Common.Request;

    /// <summary>V2: the portal's version.</summary>
    public class ObRequestVersion : ObRequest
    {
        public ObRequestVersion(ObWsRequest wsRequest) : base(wsRequest) { }
    }

    /// <summary>V2: every list (id and name).</summary>
    public class ObRequestListsGET : ObRequest
    {
        public ObRequestListsGET(ObWsRequest wsRequest) : base(wsRequest) { }
    }

    /// <summary>V2: replaces the values of list idList (and renames it when name is not empty).</summary>
    public class ObRequestEditList : ObRequest
    {
        public string IdList { get; private set; }
        public string Name { get; private set; }
        public List<string> Values { get; private set; }

        public ObRequestEditList(ObWsRequest wsRequest, string idList, string name, List<string> values) : base(wsRequest)
        {
            IdList = idList;
            Name = name;
            Values = values ?? new List<string>();
        }
    }
}

namespace OpenBeeApi.WSRestV2Request.DocumentTypes
{
    using OpenBeeApi.Common.Request;

    /// <summary>V2: every document type with its metadata.</summary>
    public class ObRequestDocumentTypesGET : ObRequest
    {
        public ObRequestDocumentTypesGET(ObWsRequest wsRequest) : base(wsRequest) { }
    }

    /// <summary>V2: creates a document type (or answers the existing one of that name). isActiveRule "1" makes its rule active.</summary>
    public class ObRequestDocumentTypesPOST : ObRequest
    {
        public string Name { get; private set; }
        public Grammar Grammar { get; private set; }
        public string IsActiveRule { get; private set; }

        public ObRequestDocumentTypesPOST(ObWsRequest wsRequest, string name, Grammar grammar, string isActiveRule) : base(wsRequest)
        {
            Name = name;
            Grammar = grammar;
            IsActiveRule = isActiveRule;
        }
    }

    /// <summary>V2: adds a metadata to document type idDocumentType; mandatory and readOnly are "True"/"False".</summary>
    public class ObRequestCreateMetadata : ObRequest
    {
        public string IdDocumentType { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public string IdList { get; private set; }
        public string DefaultValue { get; private set; }
        public string Mandatory { get; private set; }
        public string ReadOnly { get; private set; }

        public ObRequestCreateMetadata(ObWsRequest wsRequest, string idDocumentType, string name, string type, string idList,
            string defaultValue, string mandatory, string readOnly) : base(wsRequest)
        {
            IdDocumentType = idDocumentType;
            Name = name;
            Type = type;
            IdList = idList;
            DefaultValue = defaultValue;
            Mandatory = mandatory;
            ReadOnly = readOnly;
        }
    }
}

namespace OpenBeeApi.WSRestV2Request.Documents
{
    using OpenBeeApi.Common.Request;

    /// <summary>V2: uploads a document with its checksum.</summary>
    public class ObRequestCreateDocumentPost : ObRequest
    {
        public Document2 Document { get; private set; }
        public string Checksum { get; private set; }
        public ObChecksumAlgo ChecksumAlgo { get; private set; }

        public ObRequestCreateDocumentPost(ObWsRequest wsRequest, Document2 document, string checksum, ObChecksumAlgo checksumAlgo) : base(wsRequest)
        {
            Document = document;
            Checksum = checksum;
            ChecksumAlgo = checksumAlgo;
        }
    }
}

namespace OpenBeeApi.WSRestV2Request.Folders
{
    using OpenBeeApi.Common.Request;

    /// <summary>
    /// V2: the children of folder idFolder. type "folder" keeps folders only ("document" documents
    /// only, null both); order "name" or "-name"; offset and limit page the answer (null: all).
    /// </summary>
    public class ObRequestFolderGet : ObRequest
    {
        public string IdFolder { get; private set; }
        public string Type { get; private set; }
        public string Order { get; private set; }
        public string Offset { get; private set; }
        public string Limit { get; private set; }

        public ObRequestFolderGet(ObWsRequest wsRequest, string idFolder, string type, string order, string offset, string limit) : base(wsRequest)
        {
            IdFolder = idFolder;
            Type = type;
            Order = order;
            Offset = offset;
            Limit = limit;
        }
    }
}

namespace OpenBeeApi.WSRestV3Request.ApiKey
{
    using OpenBeeApi.Common.Request;

    /// <summary>V3: the API keys of the user (needs the password).</summary>
    public class ObRequestGetApiKeys : ObRequest
    {
        public ObRequestGetApiKeys(ObWsRequest wsRequest) : base(wsRequest) { }
    }

    /// <summary>V3: creates an API key for the user (needs the password).</summary>
    public class ObRequestAddApiKey : ObRequest
    {
        public string Description { get; private set; }

        public ObRequestAddApiKey(ObWsRequest wsRequest, string description) : base(wsRequest)
        {
            Description = description;
        }
    }
}

namespace OpenBeeApi.WSRestV3Request.Adress
{
    using OpenBeeApi.Common.Request;

    /// <summary>V3: uploads a document with its checksum and a comment.</summary>
    public class ObRequestAddDocument : ObRequest
    {
        public Document2 Document { get; private set; }
        public string Checksum { get; private set; }
        public ObChecksumAlgo ChecksumAlgo { get; private set; }
        public string Comment { get; private set; }

        public ObRequestAddDocument(ObWsRequest wsRequest, Document2 document, string checksum, ObChecksumAlgo checksumAlgo, string comment) : base(wsRequest)
        {
            Document = document;
            Checksum = checksum;
            ChecksumAlgo = checksumAlgo;
            Comment = comment;
        }
    }
}

namespace OpenBeeApi.WSRestRequest.GetRequest
{
    using OpenBeeApi.Common.Request;

    /// <summary>V1: the indexes (metadata id and list id) of a document type.</summary>
    public class ObGetRequestGetIndexes : ObRequest
    {
        public string IdDocumentType { get; private set; }

        public ObGetRequestGetIndexes(ObWsRequest wsRequest, string idDocumentType) : base(wsRequest)
        {
            IdDocumentType = idDocumentType;
        }
    }

    /// <summary>V1: the items of a list.</summary>
    public class ObGetRequestGetListItems : ObRequest
    {
        public string IdList { get; private set; }

        public ObGetRequestGetListItems(ObWsRequest wsRequest, string idList) : base(wsRequest)
        {
            IdList = idList;
        }
    }
}
