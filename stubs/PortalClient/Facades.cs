// Stand-in for the document-portal client library, written from the project's callers.
// The calls themselves: WSRestFacade (V1), WSRestV2Facade and WSRestV3Facade. Each sends its
// request to the portal replacement server (routes under /api/v1, /api/v2, /api/v3) and reads
// the answer into the response the callers use.
using System.Collections.Generic;
using System.Linq;
using OpenBeeApi.Common;
using OpenBeeApi.Common.Request;
using OpenBeeApi.Common.Response;
using OpenBeeApi.Common.Serialisation;
using OpenBeeApi.DocumentsContracts;
using OpenBeeApi.Utils;
using OpenBeeApi.WSRestRequest.GetRequest;
using OpenBeeApi.WSRestResponse;
using OpenBeeApi.WSRestV2Request;
using OpenBeeApi.WSRestV2Request.Documents;
using OpenBeeApi.WSRestV2Request.DocumentTypes;
using OpenBeeApi.WSRestV2Request.Folders;
using OpenBeeApi.WSRestV2Response;
using OpenBeeApi.WSRestV2Response.Documents;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using OpenBeeApi.WSRestV2Response.Folders;
using OpenBeeApi.WSRestV3Request.Adress;
using OpenBeeApi.WSRestV3Request.ApiKey;
using OpenBeeApi.WSRestV3Response.ApiKey;
using OpenBeeApi.WSRestV3Response.Filling;

namespace OpenBeeApi
{
    internal static class FacadeHelper
    {
        internal static T Fill<T>(T response, ObHttpResult result) where T : ObResponse
        {
            response.StatusCode = result.StatusCode;
            response.ContentLocation = result.Location;
            return response;
        }

        internal static ObDocumentContract Contract(Document2 document, string checksum, string algo, string comment)
        {
            return new ObDocumentContract
            {
                name = document.name,
                description = document.description,
                type = document.type,
                idParentFolder = document.idParentFolder,
                metadatas = document.metadatas ?? new Dictionary<string, string>(),
                signature = document.signature,
                todolist = document.todolist,
                checksum = checksum,
                checksumAlgo = string.IsNullOrEmpty(checksum) ? null : algo,
                comment = comment
            };
        }
    }

    /// <summary>V1 calls.</summary>
    public static class WSRestFacade
    {
        /// <summary>GET /api/v1/documenttypes/{id}/indexes</summary>
        public static ObGetResponseGetIndexes GetIndexes(ObGetRequestGetIndexes request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET",
                "/api/v1/documenttypes/" + ObRestClient.Escape(request.IdDocumentType) + "/indexes", null);
            return FacadeHelper.Fill(new ObGetResponseGetIndexes { Indexes = ObRestClient.Read<ObIndexes>(result) }, result);
        }

        /// <summary>GET /api/v1/lists/{id}/items</summary>
        public static ObGetResponseGetListItems GetListItems(ObGetRequestGetListItems request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET",
                "/api/v1/lists/" + ObRestClient.Escape(request.IdList) + "/items", null);
            return FacadeHelper.Fill(new ObGetResponseGetListItems { Items = ObRestClient.Read<ObListItems>(result) }, result);
        }
    }

    /// <summary>V2 calls.</summary>
    public static class WSRestV2Facade
    {
        /// <summary>GET /api/v2/version</summary>
        public static ObResponseVersion Version(ObRequestVersion request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET", "/api/v2/version", null);
            return FacadeHelper.Fill(new ObResponseVersion { Version = ObRestClient.Read<ObVersion>(result) }, result);
        }

        /// <summary>GET /api/v2/documenttypes</summary>
        public static ObResponseDocumentTypesGET DocumentTypes(ObRequestDocumentTypesGET request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET", "/api/v2/documenttypes", null);
            return FacadeHelper.Fill(new ObResponseDocumentTypesGET { DocumentTypes = ObRestClient.Read<ObDocumentTypes>(result) }, result);
        }

        /// <summary>POST /api/v2/documenttypes {name, grammar, rule}</summary>
        public static ObResponseDocumentTypesPOST AddDocumentType(ObRequestDocumentTypesPOST request)
        {
            var body = new
            {
                name = request.Name,
                grammar = request.Grammar,
                rule = new ObRule { active = request.IsActiveRule == "1" || string.Equals(request.IsActiveRule, "true", System.StringComparison.OrdinalIgnoreCase) }
            };
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "POST", "/api/v2/documenttypes", body);
            return FacadeHelper.Fill(new ObResponseDocumentTypesPOST { DocumentType = ObRestClient.Read<DocumentType>(result) }, result);
        }

        /// <summary>POST /api/v2/documenttypes/{id}/metadatas</summary>
        public static OpenBeeApi.WSRestV2Response.Metadata.ObResponseCreateMetadata AddMetadata(ObRequestCreateMetadata request)
        {
            var body = new
            {
                name = request.Name,
                type = request.Type,
                idList = request.IdList,
                defaultValue = request.DefaultValue,
                mandatory = request.Mandatory,
                readOnly = request.ReadOnly
            };
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "POST",
                "/api/v2/documenttypes/" + ObRestClient.Escape(request.IdDocumentType) + "/metadatas", body);
            return FacadeHelper.Fill(new OpenBeeApi.WSRestV2Response.Metadata.ObResponseCreateMetadata(), result);
        }

        /// <summary>GET /api/v2/lists</summary>
        public static ObResponseListsGET Lists(ObRequestListsGET request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET", "/api/v2/lists", null);
            var answer = ObRestClient.Read<ListsAnswer<ListsObject>>(result);
            return FacadeHelper.Fill(new ObResponseListsGET { Lists = answer?.lists ?? new List<ListsObject>() }, result);
        }

        /// <summary>PUT /api/v2/lists/{id} {name, values}</summary>
        public static ObResponseEditList EditList(ObRequestEditList request)
        {
            var body = new { name = request.Name, values = request.Values };
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "PUT",
                "/api/v2/lists/" + ObRestClient.Escape(request.IdList), body);
            return FacadeHelper.Fill(new ObResponseEditList { List = ObRestClient.Read<ListsObject>(result) }, result);
        }

        /// <summary>POST /api/v2/documents (multipart: document, file)</summary>
        public static ObResponseCreateDocumentPost CreateDocumentPost(ObRequestCreateDocumentPost request)
        {
            ObDocumentContract contract = FacadeHelper.Contract(request.Document, request.Checksum, request.ChecksumAlgo.ToString(), null);
            ObHttpResult result = ObRestClient.SendDocument(request.WsRequest, "/api/v2/documents", contract, request.Document.file);
            return FacadeHelper.Fill(new ObResponseCreateDocumentPost(), result);
        }

        /// <summary>GET /api/v2/folders/{id}/children?type=&amp;order=&amp;offset=&amp;limit=</summary>
        public static ObResponseFolderGet FolderGet(ObRequestFolderGet request)
        {
            var query = new List<string>();
            if (request.Type != null) query.Add("type=" + ObRestClient.Escape(request.Type));
            if (request.Order != null) query.Add("order=" + ObRestClient.Escape(request.Order));
            if (request.Offset != null) query.Add("offset=" + ObRestClient.Escape(request.Offset));
            if (request.Limit != null) query.Add("limit=" + ObRestClient.Escape(request.Limit));
            string path = "/api/v2/folders/" + ObRestClient.Escape(request.IdFolder) + "/children"
                          + (query.Any() ? "?" + string.Join("&", query) : string.Empty);
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET", path, null);
            return FacadeHelper.Fill(new ObResponseFolderGet { FolderGetObj = ObRestClient.Read<ObFolderGetObject>(result) }, result);
        }
    }

    /// <summary>V3 calls.</summary>
    public static class WSRestV3Facade
    {
        /// <summary>GET /api/v3/lists</summary>
        public static ObResponseGetLists GetAllLists(ObRequestGetLists request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET", "/api/v3/lists", null);
            var answer = ObRestClient.Read<ListsAnswer<ListsObjectGet>>(result);
            return FacadeHelper.Fill(new ObResponseGetLists { ListsGetObj = answer?.lists ?? new List<ListsObjectGet>() }, result);
        }

        /// <summary>POST /api/v3/lists {id, name, values}</summary>
        public static ObResponseAddList AddList(ObRequestAddList request)
        {
            var body = new { id = request.IdList, name = request.Name, values = request.Values };
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "POST", "/api/v3/lists", body);
            return FacadeHelper.Fill(new ObResponseAddList { ListAdded = ObRestClient.Read<ListsObjectGet>(result) }, result);
        }

        /// <summary>PUT /api/v3/lists/{idList}/values/{idValue}</summary>
        public static ObResponseEditListValue EditListValue(ObRequestEditListValue request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "PUT",
                "/api/v3/lists/" + ObRestClient.Escape(request.IdList) + "/values/" + ObRestClient.Escape(request.IdValue), request.Value);
            return FacadeHelper.Fill(new ObResponseEditListValue { ListValue = ObRestClient.Read<ListValue>(result) }, result);
        }

        /// <summary>GET /api/v3/apikeys</summary>
        public static ObResponseGetApiKeys GetApiKeys(ObRequestGetApiKeys request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "GET", "/api/v3/apikeys", null);
            var answer = ObRestClient.Read<ApiKeysAnswer>(result);
            return FacadeHelper.Fill(new ObResponseGetApiKeys { ApiKeys = answer?.apiKeys ?? new List<ObApiKeyObject>() }, result);
        }

        /// <summary>POST /api/v3/apikeys {description}</summary>
        public static ObResponseAddApiKey AddApiKey(ObRequestAddApiKey request)
        {
            ObHttpResult result = ObRestClient.Send(request.WsRequest, "POST", "/api/v3/apikeys", new { description = request.Description });
            return FacadeHelper.Fill(new ObResponseAddApiKey { ApiKey = ObRestClient.Read<ObApiKeyObject>(result) }, result);
        }

        /// <summary>POST /api/v3/documents (multipart: document, file); Result is the new document's id.</summary>
        public static ObResponseAddDocument AddDocument(ObRequestAddDocument request)
        {
            ObDocumentContract contract = FacadeHelper.Contract(request.Document, request.Checksum, request.ChecksumAlgo.ToString(), request.Comment);
            ObHttpResult result = ObRestClient.SendDocument(request.WsRequest, "/api/v3/documents", contract, request.Document.file);
            var answer = ObRestClient.Read<DocumentAnswer>(result);
            return FacadeHelper.Fill(new ObResponseAddDocument { Result = answer?.result }, result);
        }
    }

    internal sealed class ListsAnswer<T>
    {
        public List<T> lists { get; set; }
    }

    internal sealed class ApiKeysAnswer
    {
        public List<ObApiKeyObject> apiKeys { get; set; }
    }

    internal sealed class DocumentAnswer
    {
        public string result { get; set; }
    }
}
