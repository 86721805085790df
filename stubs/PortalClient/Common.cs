// Stand-in for the document-portal client library, written from the project's callers.
// Shared contracts: the portal's error (ObException), list shapes and the document to upload.
using System;
using System.Collections.Generic;

namespace OpenBeeApi.Common
{
    /// <summary>
    /// An error answered by the portal: code (INVALID_CREDENTIALS, INTERNAL_ERROR, ...) and
    /// message. Message is the portal's message too (callers compare it with
    /// "USER_DISABLED_NOT_ALLOWED_CONNECTION"). Transport failures stay WebException.
    /// </summary>
    public class ObException : Exception
    {
        public string code;
        public string message;
        public int httpStatus;

        public ObException(string code, string message, int httpStatus = 0, Exception inner = null)
            : base(message ?? code, inner)
        {
            this.code = code;
            this.message = message;
            this.httpStatus = httpStatus;
        }
    }

    /// <summary>A list as the V2 list route gives it.</summary>
    public class ListsObject
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}

namespace OpenBeeApi.Common.Utility
{
    /// <summary>Checksum algorithm sent with an uploaded file.</summary>
    public enum ObChecksumAlgo
    {
        Sha256
    }
}

namespace OpenBeeApi.Common.Serialisation
{
    /// <summary>A list value; idSublist links the value to another list, sublist sends one inline.</summary>
    public class ListValue
    {
        public string id { get; set; }
        public string name { get; set; }
        public string idSublist { get; set; }
        public ListObject sublist { get; set; }
    }

    /// <summary>A list sent inline (a sublist, or a list with its values).</summary>
    public class ListObject
    {
        public string name { get; set; }
        public List<ListValue> values { get; set; }
    }

    /// <summary>A list as the V3 list routes give it.</summary>
    public class ListsObjectGet
    {
        public string id { get; set; }
        public string name { get; set; }
        public List<ListValue> values { get; set; } = new List<ListValue>();
    }

    /// <summary>
    /// A document to upload: file is the local path of the file; metadatas maps metadata id to
    /// value. An empty idParentFolder lets the portal file it by its document type's grammar.
    /// </summary>
    public class Document2
    {
        public string idParentFolder { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string file { get; set; }
        public Dictionary<string, string> metadatas { get; set; } = new Dictionary<string, string>();
        public string signature { get; set; }
        public string todolist { get; set; }
    }
}

namespace OpenBeeApi.DocumentsContracts
{
    /// <summary>The "document" part of an upload (everything of Document2 but the file).</summary>
    public class ObDocumentContract
    {
        public string name { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string idParentFolder { get; set; }
        public Dictionary<string, string> metadatas { get; set; }
        public string signature { get; set; }
        public string todolist { get; set; }
        public string checksum { get; set; }
        public string checksumAlgo { get; set; }
        public string comment { get; set; }
    }
}
