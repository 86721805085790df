// Stand-in for the document-portal client library, written from the project's callers.
// What the portal answers, in the shapes the callers read (lower-case members are the JSON
// fields of the portal replacement server's answers).
using System.Collections.Generic;
using OpenBeeApi.Common;
using OpenBeeApi.Common.Serialisation;

namespace OpenBeeApi.WSRestResponse
{
    /// <summary>Base of every answer: HTTP status and the Location header (the created resource).</summary>
    public abstract class ObResponse
    {
        public int StatusCode { get; set; }
        public string ContentLocation { get; set; }
    }

    /// <summary>V1: the indexes of a document type.</summary>
    public class ObGetResponseGetIndexes : ObResponse
    {
        public ObIndexes Indexes { get; set; }
    }

    public class ObIndexes
    {
        public List<ObIndexEntry> IndexList { get; set; } = new List<ObIndexEntry>();
    }

    /// <summary>A metadata id and the id of its list (empty when it has none).</summary>
    public class ObIndexEntry
    {
        public string idIndex { get; set; }
        public string idIndexList { get; set; }
    }

    /// <summary>V1: the items of a list.</summary>
    public class ObGetResponseGetListItems : ObResponse
    {
        public ObListItems Items { get; set; }
    }

    public class ObListItems
    {
        public List<ObListItem> items { get; set; } = new List<ObListItem>();
    }

    public class ObListItem
    {
        public string id { get; set; }
        public string metadataListValue { get; set; }
    }
}

namespace OpenBeeApi.WSRestV2Response
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V2: the portal's version, as Version.app.version ("6.10.5").</summary>
    public class ObResponseVersion : ObResponse
    {
        public ObVersion Version { get; set; }
    }

    public class ObVersion
    {
        public ObVersionApp app { get; set; }
    }

    public class ObVersionApp
    {
        public string name { get; set; }
        public string version { get; set; }
    }

    /// <summary>V2: answer of a list edit.</summary>
    public class ObResponseEditList : ObResponse
    {
        public ListsObject List { get; set; }
    }
}

namespace OpenBeeApi.WSRestV2Response.DocumentTypes
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V2: every document type, as DocumentTypes.types.</summary>
    public class ObResponseDocumentTypesGET : ObResponse
    {
        public ObDocumentTypes DocumentTypes { get; set; }
    }

    public class ObDocumentTypes
    {
        public List<DocumentType> types { get; set; } = new List<DocumentType>();
    }

    /// <summary>V2: the created (or existing) document type.</summary>
    public class ObResponseDocumentTypesPOST : ObResponse
    {
        public DocumentType DocumentType { get; set; }
    }

    /// <summary>One entry of the document type list.</summary>
    public class DocumentType
    {
        public DocumentTypeObject type { get; set; }
    }

    public class DocumentTypeObject
    {
        public string id { get; set; }
        public string name { get; set; }
        public ObRule rule { get; set; } = new ObRule();
        public Grammar grammar { get; set; }
        public List<Metadatas> metadatas { get; set; } = new List<Metadatas>();
    }

    /// <summary>Whether the document type's filing rule is active.</summary>
    public class ObRule
    {
        public bool active { get; set; }
    }

    /// <summary>
    /// Filing rule: name is the document name pattern ("&lt;Index&gt;_&lt;Index&gt;"), tree the folder
    /// path ("idFolder&lt;42&gt;/&lt;Index&gt;/&lt;Index&gt;"); each &lt;Index&gt; takes the value of the metadata of that name.
    /// </summary>
    public class Grammar
    {
        public string name { get; set; }
        public string tree { get; set; }
    }

    /// <summary>One entry of a document type's metadata list.</summary>
    public class Metadatas
    {
        public Metadata metadata { get; set; }
    }

    /// <summary>A metadata of a document type; list is set when its values come from a list.</summary>
    public class Metadata
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public bool mandatory { get; set; }
        public ListsObject list { get; set; }
    }
}

namespace OpenBeeApi.WSRestV2Response.Metadata
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V2: metadata created; ContentLocation ends with its id.</summary>
    public class ObResponseCreateMetadata : ObResponse
    {
    }
}

namespace OpenBeeApi.WSRestV2Response.Documents
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V2: document created; ContentLocation ends with its id.</summary>
    public class ObResponseCreateDocumentPost : ObResponse
    {
    }
}

namespace OpenBeeApi.WSRestV2Response.Folders
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V2: the children of a folder, as FolderGetObj.folders.</summary>
    public class ObResponseFolderGet : ObResponse
    {
        public ObFolderGetObject FolderGetObj { get; set; }
    }

    public class ObFolderGetObject
    {
        public List<ObFolderEntry> folders { get; set; } = new List<ObFolderEntry>();
    }

    public class ObFolderEntry
    {
        public ObFolderInfo folder { get; set; }
    }

    public class ObFolderInfo
    {
        public string idFolder { get; set; }
        public string name { get; set; }
        public string idParentFolder { get; set; }
    }
}

namespace OpenBeeApi.Common.Response
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V2: every list.</summary>
    public class ObResponseListsGET : ObResponse
    {
        public List<ListsObject> Lists { get; set; } = new List<ListsObject>();
    }

    /// <summary>V3: every list with its values.</summary>
    public class ObResponseGetLists : ObResponse
    {
        public List<ListsObjectGet> ListsGetObj { get; set; } = new List<ListsObjectGet>();
    }

    /// <summary>V3: the list created or completed.</summary>
    public class ObResponseAddList : ObResponse
    {
        public ListsObjectGet ListAdded { get; set; }
    }

    /// <summary>V3: the value edited.</summary>
    public class ObResponseEditListValue : ObResponse
    {
        public ListValue ListValue { get; set; }
    }
}

namespace OpenBeeApi.WSRestV3Response.ApiKey
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V3: the user's API keys.</summary>
    public class ObResponseGetApiKeys : ObResponse
    {
        public List<ObApiKeyObject> ApiKeys { get; set; } = new List<ObApiKeyObject>();
    }

    /// <summary>V3: the API key created.</summary>
    public class ObResponseAddApiKey : ObResponse
    {
        public ObApiKeyObject ApiKey { get; set; }
    }

    public class ObApiKeyObject
    {
        public string api_key { get; set; }
        public string description { get; set; }
    }
}

namespace OpenBeeApi.WSRestV3Response.Filling
{
    using OpenBeeApi.WSRestResponse;

    /// <summary>V3: document filed; Result is its id.</summary>
    public class ObResponseAddDocument : ObResponse
    {
        public string Result { get; set; }
    }
}
