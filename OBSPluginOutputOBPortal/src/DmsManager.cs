/*
 * Wraps the OpenBee REST facades (V2, V3 and the older WSRest calls) so the plugin can read
 * document types, lists, folders and the portal version, and can create documents, document types,
 * metadata and list entries. Every call builds its request through the ObWsRequest property, which
 * reads the connection settings from OBPortalManager.oOBPSetting and the timeout and keep-alive
 * flag from the preferences each time. Errors are caught and logged rather than thrown in most
 * methods. Failure comes back as false, null, -1, an empty string or the exception object itself,
 * and several methods also record a message in LastError.
 */
using System;
using DRADEZA;
using static DRADEZA.EnumModel;
using System.Net;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using OpenBeeApi;
using OpenBeeApi.WSRestV2Request;
using OpenBeeApi.WSRestV2Response;
using OpenBeeApi.Common.Utility;
using OpenBeeApi.WSRestV2Request.Actions;
using OpenBeeApi.WSRestV2Request.Folders;
using OpenBeeApi.WSRestV2Response.Actions;
using OpenBeeApi.WSRestV2Request.Documents;
using OpenBeeApi.WSRestV2Response.Documents;
using OpenBeeApi.WSRestV2Request.DocumentTypes;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using OpenBeeApi.WSRestV3Request.Adress;
using OpenBeeApi.WSRestV3Request.Browse;
using OpenBeeApi.WSRestV3Response.Browse;
using OpenBeeApi.WSRestV3Response.Search;
using OpenBeeApi.WSRestV2Response.Search;
using OpenBeeApi.WSRestV2Response.Sessions;
using OpenBeeApi.WSRestV2Request.Search;
using OpenBeeApi.Common.Request;
using OpenBeeApi.Common.Response;
using OpenBeeApi.Common.Serialisation;
using OPI;
using OpenBeeApi.Common;
using OpenBeeApi.WSRestResponse;
using LogFileManager = OPI.LogFileManager;

namespace OBSPluginOutputOBPortal
{
    public class DmsManager
    {
        #region FIELD

        private ObWsRequest _obWsRequest;
        /// <summary>
        /// Encoded as major*10000 + minor*100 + build, the same scale GetVersion returns, so 6.2.0
        /// is 60200.
        /// </summary>
        public const int PortalVersion62 = 60200;
        /// <summary>
        /// Set by some methods only: the AddDocumentV2, AddDocumentType, AddDocumentTypeMetadata
        /// and GetLists paths write it, while the other methods leave it untouched.
        /// </summary>
        public string LastError { get; set; }

        private int TimeoutOtherRequest
        {
            get
            {
                try
                {
                    // A missing or non-numeric preference makes int.Parse throw, which is logged
                    // before falling back to 100000.
                    return int.Parse(PreferencesManager.GetValueOfAttribute("PREF_DMS_TIMEOUT_REST"));
                }
                catch (Exception e)
                {
                    LogFileManager.Error("",this.GetType(), e);
                    return 100000;
                }
            }
        }

        public string Adress 
        {
            // The HTTPS and HTTP prefixes are stripped. An
            // address with any other scheme prefix is passed on unchanged.
            get { return OBPortalManager.oOBPSetting.DbAdress.Replace(OBSConst.HttpsUrl, "").Replace(OBSConst.HttpUrl, ""); }
        }
        public bool Ssl
        {
            get { return OBPortalManager.oOBPSetting.IsHttps; }
        }
        public string Login
        {
            get { return OBPortalManager.oOBPSetting.DbUser; }
        }
        public string Password
        {
            get { return OBPortalManager.oOBPSetting.DbPwd; }
        }
        public string ApiKey
        {
            get { return OBPortalManager.oOBPSetting.DbApiKey; }
        }
        public string Port
        {
            get { return OBPortalManager.oOBPSetting.Port.ToString(); }
        }

        private WebProxy _webProxy;
        /// <summary>
        /// Fetched once from Utility.GetProxyConfig and cached; assigning null makes the next read
        /// fetch it again.
        /// </summary>
        public WebProxy WebProxy
        {
            get { return (_webProxy ?? (_webProxy = Utility.GetProxyConfig())); }
            set { _webProxy = value; }
        }

        public bool KeepAlive
        {
            get
            {
                try
                {
                    return bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_HTTP_REQUEST_ALIVE));
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("Preference non initalisée " + OBSConst.PREF_OBS_HTTP_REQUEST_ALIVE, typeof(Utility), ex);
                    // Writing "false" back means later reads parse cleanly instead of logging this
                    // error every time.
                    PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_HTTP_REQUEST_ALIVE, "false", true);
                    return false;
                }
            }
        }

        #endregion

        #region TYPE DE DOCUMENT
        /// <summary>
        /// Returns either the list of types or the caught exception object, so callers must check
        /// the runtime type of the result.
        /// </summary>
        public object GetDocumentTypes()
        {
            try
            {
                return WSRestV2Facade.DocumentTypes(new ObRequestDocumentTypesGET(ObWsRequest)).DocumentTypes.types;
            }
            catch (ObException ex)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la récupération des types de document : " + ex.Message, GetType(), ex);
                return ex;
            }
            catch (WebException e)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la récupération des types de document : " + e.Message, GetType(), e);
                return e;
            }
            catch (Exception e)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la récupération des types de document : " + e.Message, GetType(), e);
                return e;

            }
        }
        #endregion
        #region DOCUMENT
        /// <summary>
        /// Produces 64 lowercase hex characters, each byte written as two digits (byte 10 gives
        /// "0a"). A missing file or any read error yields an empty string, which is then passed on
        /// as the checksum.
        /// </summary>
        private string GetSHA256HashFromFile(string filePath)
        {
            try
            {
                LogFileManager.Info("Begin Calculating SHA256 for file" + filePath, GetType(), null);
                if (File.Exists(filePath))
                {
                    using (SHA256 crypt = SHA256.Create())
                    {
                        using (FileStream fs = File.OpenRead(filePath))
                        {
                            byte[] hash = crypt.ComputeHash(fs);
                            StringBuilder hashstring = new StringBuilder();
                            for (int i = 0; i < hash.Length; i++)
                            {
                                hashstring.Append(hash[i].ToString("x2").ToLower());
                            }
                            LogFileManager.Info("Hash string of " + filePath + "is : " + hashstring, GetType(), null);
                            return hashstring.ToString();
                        }
                    }
                }

                return string.Empty;
            }
            catch (Exception e)
            {
                LogFileManager.Error("An error occured when Calculating sha256", GetType(), e);
                return string.Empty;
            }


        }

        /// <summary>
        /// Name and description are both the document name without its extension, so "invoice.pdf"
        /// becomes "invoice", and workflowId is sent as the document type. Success means the V3
        /// call returned a non-empty result; any exception is logged and reported as false.
        /// </summary>
        public bool AddDocumentV3(FileInfo currentFile, Dictionary<string, string> indexes, string workflowId,
            string docName, string idPortalFolder)
        {
            try
            {
                Document2 document2 =new Document2();
                document2.idParentFolder = idPortalFolder;
                document2.name = Path.GetFileNameWithoutExtension(docName);
                document2.description = Path.GetFileNameWithoutExtension(docName);
                document2. type = workflowId ;
                document2.file = currentFile.FullName;
                foreach (KeyValuePair<string, string> index in indexes)
                {
                    // Adds entries one by one into the document's own metadata collection rather
                    // than sharing the caller's dictionary.
                    document2.metadatas.Add(index.Key, index.Value);
                }


                return !string.IsNullOrEmpty(WSRestV3Facade.AddDocument(new ObRequestAddDocument(ObWsRequest,
document2, GetSHA256HashFromFile(currentFile.FullName), ObChecksumAlgo.Sha256, string.Empty)).Result.ToString());
            }
            catch (Exception e)
            {
                LogFileManager.Error("",GetType(), e);
                return false;
            }

        }

         public bool AddDocumentV2(string idParent, string name,string file, Dictionary<string, string> indexes,string signature, string user,string idDmsDocType)
        {
            ObResponseCreateDocumentPost response;
            try
            {
                Document2 document2 = new Document2();
                document2.idParentFolder = idParent;
                document2.name = name;
                document2.file = file;
                document2.description = "";
                document2.type = idDmsDocType;
                document2.metadatas = indexes;
                document2.signature = signature;
                document2.todolist = user;

                response = WSRestV2Facade.CreateDocumentPost(new ObRequestCreateDocumentPost(ObWsRequest, document2, GetSHA256HashFromFile( file), ObChecksumAlgo.Sha256));
                // The new document's location comes back in ContentLocation; its last path segment
                // is the id, so ".../documents/123" logs "123".
                if (!string.IsNullOrEmpty(response.ContentLocation))
                {
                    string s = response.ContentLocation.Split('/').Last();
                    LogFileManager.Info("Id new added doc :" + s, GetType(), null);
                    LastError = "";
                    return true;
                }

                else
                {
                    // A resource key rather than readable text, left for the caller to translate.
                    LastError = "GESCOMCommon.PortalRest.AddDocument.Error.Other";
                    return false;
                }

            }
            catch (ObException ex)
            {
                LogFileManager.Error("Problème d'ajout de document", GetType(), ex);
                LastError = ex.Message;
                return false;
            }
            catch(Exception ex)
            {
                LogFileManager.Error("Problème d'ajout de document", GetType(), ex);
                LastError = ex.Message;
                return false;
            }
        }

        #endregion

        #region UPDATE LIST
        /// <summary>
        /// Last() throws when no index matches idIndex; that exception is caught and turned into
        /// null. When several match, the id of the last one wins.
        /// </summary>
        public string GetIdIndexList(string idDmsDocType, string idIndex)
        {
            try
            {
                return WSRestFacade.GetIndexes(new OpenBeeApi.WSRestRequest.GetRequest.ObGetRequestGetIndexes(ObWsRequest, idDmsDocType))
                                         .Indexes.IndexList.Where(index => index.idIndex.Equals(idIndex))
                                                           .Select(index => index.idIndexList).Last();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Aucun index de type list ne correspond", GetType(), ex);
                return null;
            }
        }

        public void UpdateListItems(string idIndex, string valueIndex)
        {
            try
            {
                // The whole current list is read so the value can be checked and the complete list
                // sent back in one edit.
                List<string> listInIndex = WSRestFacade.GetListItems(new OpenBeeApi.WSRestRequest.GetRequest.ObGetRequestGetListItems(ObWsRequest, idIndex))
                                                                                      .Items.items.Select(item => item.metadataListValue).ToList();
                // Nothing is sent when the value is already present; failures are logged and
                // swallowed, so the caller cannot tell whether the update happened.
                if (!listInIndex.Contains(valueIndex))
                {
                    listInIndex.Add(valueIndex);
                    WSRestV2Facade.EditList(new ObRequestEditList(ObWsRequest, idIndex, string.Empty,
                                                                         listInIndex.Distinct().ToList()));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Impossible de mettre à jour les éléments de la liste d'id : " + idIndex + "avec la valeur " + valueIndex, GetType(), ex);
            }
        }

        #endregion

        #region PORTAL UTILITY

        /// <summary>
        /// Reads the version by its parts, two digits each for minor and build, so "6.2.0" becomes
        /// 60200, matching PortalVersion62, and "6.10.5" 61005. Any failure returns -1.
        /// </summary>
        public int GetVersion()
        {
            try
            {
                Version version = new Version(WSRestV2Facade.Version(new ObRequestVersion(ObWsRequest)).Version.app.version);
                // A two-part string such as "6.2" has Build -1, which Math.Max clamps to 0, so it
                // still gives 60200.
                return version.Major * 10000 + version.Minor * 100 + Math.Max(version.Build, 0);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return -1;
            }

        }
        #endregion

        #region DEPRECATED
        /// <summary>
        /// Returns the created type, null when the response is null, or the caught exception.
        /// LastError is cleared first so that it only holds this call's error.
        /// </summary>
        public object AddDocumentType(string name,Grammar grammar, string isActiveRule)
        {
            try
            {
                LastError = string.Empty;
                var response = WSRestV2Facade.AddDocumentType(new ObRequestDocumentTypesPOST(ObWsRequest, name, grammar, isActiveRule));
                return response == null ? null : response.DocumentType.type;
            }
            catch (ObException te)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la création du type de document : " + te.Message, GetType(), te);
                LastError = te.message;
                return te;
            }
            catch (WebException e)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la création du type de document : " + e.Message, GetType(), e);
                LastError = e.Message;
                return e;
            }
            catch (Exception e)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la création du type de document : " + e.Message, GetType(), e);
                LastError = e.Message;
                return e;
            }
        }

        public object AddDocumentTypeMetadata(OBSIndexModel index, string idType,string idList )
        {
            try
            {
                LastError = string.Empty;
                // The index type string is mapped to a DMS type through SwitchTypeIndexToDmsType
                // before being sent by name.
                string s = SwitchTypeIndexToDmsType(index.Type).ToString();
                bool IsMandatory = index.IsMandatory;
                // The mandatory flag goes as "True" or "False", and the new metadata id is the
                // last segment of ContentLocation. Only ObException and WebException are caught
                // here, so any other exception reaches the caller.
                return WSRestV2Facade.AddMetadata(new ObRequestCreateMetadata(ObWsRequest, idType, index.Name,
                                                                             s, idList, string.Empty, IsMandatory.ToString(), "False")).ContentLocation.Split('/').Last();
            }
            catch (ObException te)
            {
                LogFileManager.Error("Problème d'ajout de metadata",GetType(), te);
                LastError = te.message;
                return te;
            }
            catch (WebException e)
            {
                LogFileManager.Error("Problème d'ajout de metadata", GetType(), e);
                LastError = e.Message;
                return e;
            }
        }

        #endregion

        #region OB2
        /// <summary>
        /// Builds a new request on every read, overwriting _obWsRequest, so changes to the settings
        /// or preferences take effect on the next call.
        /// </summary>
        private ObWsRequest ObWsRequest
        {
            get
            {
                _obWsRequest = new ObWsRequest(Login, Password, ApiKey,
                                                          Adress,
                                                          Port, Ssl, WebProxy, TimeoutOtherRequest, null, KeepAlive, true, false);
                return _obWsRequest;
            }
        }
   

        public object GetLists()
        {
            try
            {
                LastError = string.Empty;
                // Builds its own request from freshly loaded settings rather than from
                // oOBPSetting, passing the stored address and the other values straight through.
                var setting = OBPortalManager.LoadOBPSettings();

                var response =
                                WSRestV2Facade.Lists(new ObRequestListsGET(
                                                                          new ObWsRequest(setting.DbUser,
                                                                                          setting.DbPwd,
                                                                                          setting.DbApiKey,
                                                                                          setting.DbAdress,
                                                                                          setting.Port.ToString(),
                                                                                          setting.IsHttps, WebProxy,
                                                                                          TimeoutOtherRequest, null, KeepAlive, true, false)));

                return response == null ? null : response.Lists;
            }
            catch (WebException e)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la récuparation des listes : " + e.Message, GetType(), e);
                LastError = e.Message;
                return e;
            }
            catch (Exception e)
            {
                LogFileManager.Error(@"Une erreur est survenue lors de la récuparation des listes : " + e.Message, GetType(), e);
                LastError = e.Message;
                return e;
            }
        }

        /// <summary>
        /// Maps folder id to folder name. No sub-folders gives an empty dictionary, while any
        /// failure, including a duplicate id rejected by Add, gives null.
        /// </summary>
        public Dictionary<string, string> GetSubFolders(string idFolder)
        {
            Dictionary<string, string> foldersInside = new Dictionary<string, string>();
            try
            {
                foreach (var folder in WSRestV2Facade.FolderGet(new ObRequestFolderGet(ObWsRequest, idFolder, "folder", null, null, null))
                                                        .FolderGetObj.folders)
                {
                    foldersInside.Add(folder.folder.idFolder, folder.folder.name);
                }
                return foldersInside;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return null;
            }

        }


        /// <summary>
        /// Null or empty maps to Other, and any unrecognised string falls through to Text. The
        /// checks run in order, so "IndexFromSql", listed under text, number and money, always
        /// returns Text.
        /// </summary>
        public DMSType SwitchTypeIndexToDmsType(string typeIndex)
        {
            if (string.IsNullOrEmpty(typeIndex))
                return DMSType.Other;
            if (typeIndex == "text" || typeIndex == "alphanumeric"
                || typeIndex == "formated" || typeIndex == "SpoolPrint" || typeIndex == IndexType.TextList.ToString() || typeIndex == "barcode" 
                || typeIndex == IndexAPI.LAD_INDEX_BARCODE_TYPE || typeIndex == "IndexFromSql"
                || typeIndex == "FileToIndex" || typeIndex == "static" || typeIndex == IndexType.StaticValue.ToString())
                return DMSType.Text;
            if (typeIndex == "number" || typeIndex == "numeric" || typeIndex == IndexType.Number.ToString() || typeIndex == "IndexFromSql")
                return DMSType.Number;
            if (typeIndex == "date" || typeIndex == IndexType.Date.ToString())
                return DMSType.Date;
            if (typeIndex == "decimal" || typeIndex == "montant" || typeIndex == IndexType.Float.ToString() || typeIndex == "IndexFromSql")
                return DMSType.Money;
            return DMSType.Text;
        }

        

        /// <summary>
        /// Compares numerically with System.Version, so "6.10" against "6.9" is Superieur. A
        /// missing component counts as lower than zero, so "6.2" against "6.2.0" is Inferieur.
        /// Invalid strings throw and are not caught.
        /// </summary>
        public static VersionComparator CompareVersions(string v1, string v2)
        {
            var ver1 = new Version(v1);
            var ver2 = new Version(v2);

            var result = ver1.CompareTo(ver2);
            if (result > 0)
            {
                return VersionComparator.Superieur;
            }
            if (result < 0)
            {
                return VersionComparator.Inferieur;
            }

            return VersionComparator.Egal;
        }
        #endregion
    }
}
