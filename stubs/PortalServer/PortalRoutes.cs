// Portal replacement server, written from the project's callers of the portal client.
// The routes: authentication check, version, document types and their metadata, lists (V2 flat,
// V3 with values and sublists), API keys, folders and document uploads filed by the document
// type's grammar. Errors answer {"error":{"code","message"}} with a 4xx status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PortalServer
{
    public class PortalError : Exception
    {
        public int Status;
        public string Code;

        public PortalError(int status, string code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }
    }

    public class PortalRoutes
    {
        private readonly PortalStore _store;
        private readonly string _version;

        public PortalRoutes(PortalStore store, string version)
        {
            _store = store;
            _version = version;
        }

        private PortalState S { get { return _store.State; } }

        public void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            try
            {
                string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                string method = request.HttpMethod.ToUpperInvariant();
                string location = null;
                JToken answer;
                lock (_store.Sync)
                    answer = Route(request, method, path, ref status, ref location);
                Write(context.Response, status, answer, location);
            }
            catch (PortalError e)
            {
                status = e.Status;
                Write(context.Response, status, Error(e.Code, e.Message), null);
            }
            catch (Exception e)
            {
                status = 500;
                Write(context.Response, status, Error("INTERNAL_ERROR", e.Message), null);
            }
            Console.WriteLine(DateTime.Now.ToString("s") + " " + request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
        }

        private JToken Route(HttpListenerRequest request, string method, string[] p, ref int status, ref string location)
        {
            string route = method + " " + string.Join("/", p.Select((s, i) => IsId(p, i) ? "{}" : s));
            switch (route)
            {
                case "GET browse/authentication":
                    return new JObject { ["authentication"] = new JObject { ["user"] = Authenticate(request, false).Name, ["status"] = "OK" } };
                case "GET api/v2/version":
                    Authenticate(request, false);
                    return new JObject { ["app"] = new JObject { ["name"] = "PortalServer", ["version"] = _version } };
                case "GET api/v2/documenttypes":
                    Authenticate(request, false);
                    return new JObject { ["types"] = new JArray(S.DocumentTypes.Select(DocumentTypeJson)) };
                case "POST api/v2/documenttypes":
                    Authenticate(request, false);
                    return AddDocumentType(ReadJson(request), ref status, ref location);
                case "POST api/v2/documenttypes/{}/metadatas":
                    Authenticate(request, false);
                    return AddMetadata(p[3], ReadJson(request), ref status, ref location);
                case "GET api/v2/lists":
                    Authenticate(request, false);
                    return new JObject { ["lists"] = new JArray(S.Lists.Select(l => new JObject { ["id"] = l.Id, ["name"] = l.Name })) };
                case "PUT api/v2/lists/{}":
                    Authenticate(request, false);
                    return EditListV2(p[3], ReadJson(request));
                case "POST api/v2/documents":
                case "POST api/v3/documents":
                    {
                        UserRecord user = Authenticate(request, false);
                        DocumentRecord document = AddDocument(request, user);
                        status = 201;
                        location = "/api/v2/documents/" + document.Id;
                        return p[1] == "v2"
                            ? new JObject { ["id"] = document.Id, ["idFolder"] = document.IdFolder, ["name"] = document.Name }
                            : new JObject { ["result"] = document.Id };
                    }
                case "GET api/v2/folders/{}/children":
                    Authenticate(request, false);
                    return FolderChildren(p[3], request.QueryString);
                case "GET api/v3/lists":
                    Authenticate(request, false);
                    return new JObject { ["lists"] = new JArray(S.Lists.Select(ListJson)) };
                case "POST api/v3/lists":
                    Authenticate(request, false);
                    return AddListV3(ReadJson(request), ref status);
                case "PUT api/v3/lists/{}/values/{}":
                    Authenticate(request, false);
                    return EditListValue(p[3], p[5], ReadJson(request));
                case "GET api/v3/apikeys":
                    {
                        UserRecord user = Authenticate(request, true);
                        return new JObject { ["apiKeys"] = new JArray(S.ApiKeys.Where(k => k.User == user.Name).Select(ApiKeyJson)) };
                    }
                case "POST api/v3/apikeys":
                    {
                        UserRecord user = Authenticate(request, true);
                        var key = new ApiKeyRecord { Key = _store.NewApiKey(), Description = (string)ReadJson(request)["description"], User = user.Name, Created = DateTime.UtcNow };
                        S.ApiKeys.Add(key);
                        _store.Save();
                        status = 201;
                        return ApiKeyJson(key);
                    }
                case "GET api/v1/documenttypes/{}/indexes":
                    {
                        Authenticate(request, false);
                        DocumentTypeRecord type = FindDocumentType(p[3]);
                        return new JObject { ["IndexList"] = new JArray(type.Metadatas.Select(m => new JObject { ["idIndex"] = m.Id, ["idIndexList"] = m.IdList ?? string.Empty })) };
                    }
                case "GET api/v1/lists/{}/items":
                    {
                        Authenticate(request, false);
                        ListRecord list = FindList(p[3]);
                        return new JObject { ["items"] = new JArray(list.Values.Select(v => new JObject { ["id"] = v.Id, ["metadataListValue"] = v.Name })) };
                    }
                default:
                    throw new PortalError(404, "NOT_FOUND", "No route " + method + " /" + string.Join("/", p));
            }
        }

        /// <summary>Ids are the path segments after a collection name (documenttypes, lists, folders, values).</summary>
        private static bool IsId(string[] p, int i)
        {
            return i > 0 && (p[i - 1] == "documenttypes" || p[i - 1] == "lists" || p[i - 1] == "folders" || p[i - 1] == "values");
        }

        #region authentication

        /// <summary>
        /// X-Api-Key (with the Basic user, if any, owning it) or Basic user:password. passwordOnly
        /// (API key management) takes the password only.
        /// </summary>
        private UserRecord Authenticate(HttpListenerRequest request, bool passwordOnly)
        {
            string user = null, password = null;
            string header = request.Headers["Authorization"];
            if (header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                string decoded;
                try { decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())); }
                catch (FormatException) { throw new PortalError(401, "INVALID_CREDENTIALS", "Malformed Authorization header"); }
                int colon = decoded.IndexOf(':');
                user = colon < 0 ? decoded : decoded.Substring(0, colon);
                password = colon < 0 ? string.Empty : decoded.Substring(colon + 1);
            }

            UserRecord found = null;
            string apiKey = request.Headers["X-Api-Key"];
            if (!passwordOnly && !string.IsNullOrEmpty(apiKey))
            {
                ApiKeyRecord key = S.ApiKeys.FirstOrDefault(k => k.Key == apiKey);
                if (key != null && (string.IsNullOrEmpty(user) || key.User == user))
                    found = S.Users.FirstOrDefault(u => u.Name == key.User);
            }
            if (found == null && !string.IsNullOrEmpty(user))
            {
                UserRecord candidate = S.Users.FirstOrDefault(u => u.Name == user);
                if (_store.CheckPassword(candidate, password))
                    found = candidate;
            }
            if (found == null)
                throw new PortalError(401, "INVALID_CREDENTIALS", "INVALID_CREDENTIALS");
            if (found.Disabled)
                throw new PortalError(403, "INTERNAL_ERROR", "USER_DISABLED_NOT_ALLOWED_CONNECTION");
            return found;
        }

        private static JObject ApiKeyJson(ApiKeyRecord key)
        {
            return new JObject { ["api_key"] = key.Key, ["description"] = key.Description };
        }

        #endregion

        #region document types

        private JObject DocumentTypeJson(DocumentTypeRecord type)
        {
            return new JObject
            {
                ["type"] = new JObject
                {
                    ["id"] = type.Id,
                    ["name"] = type.Name,
                    ["rule"] = new JObject { ["active"] = type.Active },
                    ["grammar"] = new JObject { ["name"] = type.GrammarName, ["tree"] = type.GrammarTree },
                    ["metadatas"] = new JArray(type.Metadatas.Select(m => new JObject { ["metadata"] = MetadataJson(m) }))
                }
            };
        }

        private JObject MetadataJson(MetadataRecord m)
        {
            var json = new JObject { ["id"] = m.Id, ["name"] = m.Name, ["type"] = m.Type, ["mandatory"] = m.Mandatory, ["readOnly"] = m.ReadOnly, ["defaultValue"] = m.DefaultValue };
            ListRecord list = string.IsNullOrEmpty(m.IdList) ? null : S.Lists.FirstOrDefault(l => l.Id == m.IdList);
            if (list != null)
                json["list"] = new JObject { ["id"] = list.Id, ["name"] = list.Name };
            return json;
        }

        /// <summary>Creates the type, or updates grammar and rule of the type already of that name.</summary>
        private JToken AddDocumentType(JObject body, ref int status, ref string location)
        {
            string name = Required(body, "name");
            DocumentTypeRecord type = S.DocumentTypes.FirstOrDefault(t => t.Name == name);
            if (type == null)
            {
                type = new DocumentTypeRecord { Id = _store.NewId(), Name = name };
                S.DocumentTypes.Add(type);
                status = 201;
            }
            if (body["grammar"] is JObject grammar)
            {
                type.GrammarName = (string)grammar["name"];
                type.GrammarTree = (string)grammar["tree"];
            }
            type.Active = body["rule"]?["active"]?.Value<bool>() ?? true;
            _store.Save();
            location = "/api/v2/documenttypes/" + type.Id;
            return DocumentTypeJson(type);
        }

        private JToken AddMetadata(string idType, JObject body, ref int status, ref string location)
        {
            DocumentTypeRecord type = FindDocumentType(idType);
            string name = Required(body, "name");
            if (type.Metadatas.Any(m => m.Name == name))
                throw new PortalError(409, "METADATA_ALREADY_EXISTS", "Document type " + type.Name + " already has metadata " + name);
            string idList = (string)body["idList"];
            if (!string.IsNullOrEmpty(idList))
                FindList(idList);
            var metadata = new MetadataRecord
            {
                Id = _store.NewId(),
                Name = name,
                Type = string.IsNullOrEmpty((string)body["type"]) ? "VARCHAR" : (string)body["type"],
                IdList = string.IsNullOrEmpty(idList) ? null : idList,
                DefaultValue = (string)body["defaultValue"],
                Mandatory = IsTrue((string)body["mandatory"]),
                ReadOnly = IsTrue((string)body["readOnly"])
            };
            type.Metadatas.Add(metadata);
            _store.Save();
            status = 201;
            location = "/api/v2/documenttypes/" + type.Id + "/metadatas/" + metadata.Id;
            return new JObject { ["metadata"] = MetadataJson(metadata) };
        }

        private DocumentTypeRecord FindDocumentType(string id)
        {
            return S.DocumentTypes.FirstOrDefault(t => t.Id == id)
                   ?? throw new PortalError(404, "DOCUMENT_TYPE_NOT_FOUND", "No document type " + id);
        }

        #endregion

        #region lists

        private JObject ListJson(ListRecord list)
        {
            return new JObject
            {
                ["id"] = list.Id,
                ["name"] = list.Name,
                ["values"] = new JArray(list.Values.Select(ValueJson))
            };
        }

        private static JObject ValueJson(ListValueRecord value)
        {
            return new JObject { ["id"] = value.Id, ["name"] = value.Name, ["idSublist"] = value.IdSublist };
        }

        private ListRecord FindList(string id)
        {
            return S.Lists.FirstOrDefault(l => l.Id == id)
                   ?? throw new PortalError(404, "LIST_NOT_FOUND", "No list " + id);
        }

        private ListRecord NewList(string name)
        {
            var list = new ListRecord { Id = _store.NewId(), Name = name };
            S.Lists.Add(list);
            return list;
        }

        /// <summary>V2: the list takes exactly the values sent (existing values keep their id); a name renames it.</summary>
        private JToken EditListV2(string id, JObject body)
        {
            ListRecord list = FindList(id);
            string name = (string)body["name"];
            if (!string.IsNullOrEmpty(name))
                list.Name = name;
            var values = new List<ListValueRecord>();
            foreach (string value in (body["values"] as JArray ?? new JArray()).Select(v => (string)v).Where(v => !string.IsNullOrEmpty(v)).Distinct())
                values.Add(list.Values.FirstOrDefault(v => v.Name == value) ?? new ListValueRecord { Id = _store.NewId(), Name = value });
            list.Values = values;
            _store.Save();
            return new JObject { ["id"] = list.Id, ["name"] = list.Name };
        }

        /// <summary>
        /// V3: with an id, renames list id (when a name is sent) and adds the values it lacks; without
        /// one, does the same on the list of that name that is no one's sublist, or creates it.
        /// </summary>
        private JToken AddListV3(JObject body, ref int status)
        {
            string id = (string)body["id"];
            string name = (string)body["name"];
            ListRecord list;
            if (!string.IsNullOrEmpty(id))
            {
                list = FindList(id);
                if (!string.IsNullOrEmpty(name))
                    list.Name = name;
            }
            else
            {
                if (string.IsNullOrEmpty(name))
                    throw new PortalError(400, "INVALID_PARAMETER", "A list needs a name");
                var sublistIds = new HashSet<string>(S.Lists.SelectMany(l => l.Values).Where(v => v.IdSublist != null).Select(v => v.IdSublist));
                list = S.Lists.FirstOrDefault(l => l.Name == name && !sublistIds.Contains(l.Id));
                if (list == null)
                {
                    list = NewList(name);
                    status = 201;
                }
            }
            MergeValues(list, body["values"] as JArray);
            _store.Save();
            return ListJson(list);
        }

        /// <summary>Adds the values the list lacks (by name); a value's idSublist links it, its sublist is merged the same way.</summary>
        private void MergeValues(ListRecord list, JArray values)
        {
            if (values == null)
                return;
            foreach (JObject sent in values.OfType<JObject>())
            {
                string name = (string)sent["name"];
                if (string.IsNullOrEmpty(name))
                    continue;
                ListValueRecord value = list.Values.FirstOrDefault(v => v.Name == name);
                if (value == null)
                {
                    value = new ListValueRecord { Id = _store.NewId(), Name = name };
                    list.Values.Add(value);
                }
                LinkSublist(value, (string)sent["idSublist"], sent["sublist"] as JObject);
            }
        }

        private void LinkSublist(ListValueRecord value, string idSublist, JObject sublist)
        {
            string sublistName = (string)sublist?["name"];
            if (!string.IsNullOrEmpty(idSublist))
            {
                ListRecord linked = FindList(idSublist);
                value.IdSublist = linked.Id;
                if (!string.IsNullOrEmpty(sublistName))
                    linked.Name = sublistName;
                MergeValues(linked, sublist?["values"] as JArray);
            }
            else if (sublist != null)
            {
                ListRecord linked = value.IdSublist == null ? null : S.Lists.FirstOrDefault(l => l.Id == value.IdSublist);
                if (linked == null)
                {
                    if (sublist["values"] == null && string.IsNullOrEmpty(sublistName))
                        return;
                    linked = NewList(string.IsNullOrEmpty(sublistName) ? value.Name : sublistName);
                    value.IdSublist = linked.Id;
                }
                else if (!string.IsNullOrEmpty(sublistName))
                    linked.Name = sublistName;
                MergeValues(linked, sublist["values"] as JArray);
            }
        }

        /// <summary>V3: renames the value (when a name is sent) and links, renames or creates its sublist.</summary>
        private JToken EditListValue(string idList, string idValue, JObject body)
        {
            ListRecord list = FindList(idList);
            ListValueRecord value = list.Values.FirstOrDefault(v => v.Id == idValue)
                                    ?? throw new PortalError(404, "VALUE_NOT_FOUND", "List " + idList + " has no value " + idValue);
            string name = (string)body["name"];
            if (!string.IsNullOrEmpty(name))
                value.Name = name;
            LinkSublist(value, (string)body["idSublist"], body["sublist"] as JObject);
            _store.Save();
            return ValueJson(value);
        }

        #endregion

        #region folders and documents

        private JToken FolderChildren(string id, System.Collections.Specialized.NameValueCollection query)
        {
            if (!S.Folders.Any(f => f.Id == id))
                throw new PortalError(404, "FOLDER_NOT_FOUND", "No folder " + id);
            string type = query["type"];
            string order = query["order"];
            int offset = int.TryParse(query["offset"], out int o) ? Math.Max(0, o) : 0;
            int limit = int.TryParse(query["limit"], out int l) && l >= 0 ? l : int.MaxValue;

            var answer = new JObject();
            if (type == null || type == "folder")
            {
                IEnumerable<FolderRecord> folders = S.Folders.Where(f => f.IdParent == id);
                folders = order == "-name" ? folders.OrderByDescending(f => f.Name) : order == "name" ? folders.OrderBy(f => f.Name) : folders;
                answer["folders"] = new JArray(folders.Skip(offset).Take(limit).Select(f =>
                    new JObject { ["folder"] = new JObject { ["idFolder"] = f.Id, ["name"] = f.Name, ["idParentFolder"] = f.IdParent } }));
            }
            if (type == null || type == "document")
            {
                IEnumerable<DocumentRecord> documents = S.Documents.Where(d => d.IdFolder == id);
                documents = order == "-name" ? documents.OrderByDescending(d => d.Name) : order == "name" ? documents.OrderBy(d => d.Name) : documents;
                answer["documents"] = new JArray(documents.Skip(offset).Take(limit).Select(d =>
                    new JObject { ["document"] = new JObject { ["idDocument"] = d.Id, ["name"] = d.Name, ["type"] = d.Type } }));
            }
            return answer;
        }

        /// <summary>
        /// Keeps an uploaded document: checks type, metadata ids, mandatory values and checksum, then
        /// files it in idParentFolder, or else where the type's grammar tree leads (folders created
        /// on the way), named by the grammar's name pattern when that gives a name.
        /// </summary>
        private DocumentRecord AddDocument(HttpListenerRequest request, UserRecord user)
        {
            string boundary = Multipart.Boundary(request.ContentType);
            if (boundary == null)
                throw new PortalError(400, "INVALID_PARAMETER", "multipart/form-data expected");
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            List<MultipartPart> parts = Multipart.Parse(body, boundary);
            MultipartPart documentPart = parts.FirstOrDefault(x => x.Name == "document");
            MultipartPart filePart = parts.FirstOrDefault(x => x.Name == "file");
            if (documentPart == null || filePart == null)
                throw new PortalError(400, "INVALID_PARAMETER", "The parts document and file are both needed");
            JObject doc = JObject.Parse(Encoding.UTF8.GetString(documentPart.Content));

            DocumentTypeRecord type = FindDocumentType((string)doc["type"]);
            var metadatas = (doc["metadatas"] as JObject ?? new JObject()).Properties().ToDictionary(x => x.Name, x => (string)x.Value);
            foreach (string key in metadatas.Keys.Where(k => type.Metadatas.All(m => m.Id != k)))
                throw new PortalError(400, "UNKNOWN_METADATA", "Document type " + type.Name + " has no metadata " + key);
            foreach (MetadataRecord m in type.Metadatas.Where(m => m.Mandatory))
                if (!metadatas.TryGetValue(m.Id, out string v) || string.IsNullOrWhiteSpace(v))
                    throw new PortalError(400, "MANDATORY_METADATA_MISSING", "Metadata " + m.Name + " is mandatory");

            string checksum = (string)doc["checksum"];
            if (!string.IsNullOrEmpty(checksum))
            {
                string algo = (string)doc["checksumAlgo"] ?? "Sha256";
                if (!algo.Equals("Sha256", StringComparison.OrdinalIgnoreCase))
                    throw new PortalError(400, "UNSUPPORTED_CHECKSUM_ALGO", "Unsupported checksum algorithm " + algo);
                using (SHA256 sha = SHA256.Create())
                {
                    string actual = string.Concat(sha.ComputeHash(filePart.Content).Select(b => b.ToString("x2")));
                    if (!actual.Equals(checksum, StringComparison.OrdinalIgnoreCase))
                        throw new PortalError(400, "CHECKSUM_MISMATCH", "The file does not match its checksum");
                }
            }

            Func<string, string> fill = pattern => Regex.Replace(pattern ?? string.Empty, "<([^<>]+)>", match =>
            {
                MetadataRecord m = type.Metadatas.FirstOrDefault(x => x.Name == match.Groups[1].Value);
                return m != null && metadatas.TryGetValue(m.Id, out string value) ? value : string.Empty;
            });

            string idFolder = (string)doc["idParentFolder"];
            if (!string.IsNullOrEmpty(idFolder))
            {
                if (!S.Folders.Any(f => f.Id == idFolder))
                    throw new PortalError(404, "FOLDER_NOT_FOUND", "No folder " + idFolder);
            }
            else
                idFolder = FileByTree(type.GrammarTree, fill);

            string name = Clean(fill(type.GrammarName));
            if (string.IsNullOrEmpty(name))
                name = Clean((string)doc["name"]);
            if (string.IsNullOrEmpty(name))
                name = Path.GetFileNameWithoutExtension(filePart.FileName ?? "document");

            var document = new DocumentRecord
            {
                Id = _store.NewId(),
                Name = name,
                Description = (string)doc["description"],
                Type = type.Id,
                IdFolder = idFolder,
                Metadatas = metadatas,
                Checksum = checksum,
                ChecksumAlgo = (string)doc["checksumAlgo"],
                Signature = (string)doc["signature"],
                Todolist = (string)doc["todolist"],
                Comment = (string)doc["comment"],
                User = user.Name,
                Created = DateTime.UtcNow
            };
            string folder = Path.Combine(_store.DocumentsFolder, document.Id);
            Directory.CreateDirectory(folder);
            string fileName = SafeFileName(name) + Path.GetExtension(filePart.FileName ?? string.Empty);
            File.WriteAllBytes(Path.Combine(folder, fileName), filePart.Content);
            document.File = Path.Combine("documents", document.Id, fileName);
            S.Documents.Add(document);
            _store.Save();
            return document;
        }

        /// <summary>"idFolder&lt;42&gt;/&lt;A&gt;/&lt;B&gt;": from folder 42 (the root without it) down the filled segments.</summary>
        private string FileByTree(string tree, Func<string, string> fill)
        {
            string current = PortalStore.RootFolderId;
            foreach (string raw in (tree ?? string.Empty).Split('/'))
            {
                string segment = raw.Trim();
                Match start = Regex.Match(segment, "^idFolder<(.*)>$");
                if (start.Success)
                {
                    current = S.Folders.FirstOrDefault(f => f.Id == start.Groups[1].Value)?.Id
                              ?? throw new PortalError(404, "FOLDER_NOT_FOUND", "No folder " + start.Groups[1].Value);
                    continue;
                }
                string name = Clean(fill(segment));
                if (string.IsNullOrEmpty(name))
                    continue;
                FolderRecord child = S.Folders.FirstOrDefault(f => f.IdParent == current && f.Name == name);
                if (child == null)
                {
                    child = new FolderRecord { Id = _store.NewId(), Name = name, IdParent = current };
                    S.Folders.Add(child);
                }
                current = child.Id;
            }
            return current;
        }

        #endregion

        #region helpers

        private static string Clean(string value)
        {
            return (value ?? string.Empty).Replace("/", "_").Replace("\\", "_").Trim();
        }

        private static string SafeFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        private static bool IsTrue(string value)
        {
            return value != null && (value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1");
        }

        private static string Required(JObject body, string field)
        {
            string value = (string)body[field];
            if (string.IsNullOrWhiteSpace(value))
                throw new PortalError(400, "INVALID_PARAMETER", field + " is required");
            return value;
        }

        private static JObject ReadJson(HttpListenerRequest request)
        {
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            if (string.IsNullOrWhiteSpace(text))
                return new JObject();
            try
            {
                return JObject.Parse(text);
            }
            catch (JsonException e)
            {
                throw new PortalError(400, "INVALID_PARAMETER", "Body is not a JSON object: " + e.Message);
            }
        }

        private static JObject Error(string code, string message)
        {
            return new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } };
        }

        private static void Write(HttpListenerResponse response, int status, JToken body, string location)
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
                response.StatusCode = status;
                response.ContentType = "application/json; charset=utf-8";
                if (location != null)
                    response.Headers["Location"] = location;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.OutputStream.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Could not answer: " + e.Message);
            }
        }

        #endregion
    }
}
