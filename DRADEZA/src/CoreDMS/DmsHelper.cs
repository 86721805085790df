/*
 * Wraps calls to the document portal's REST API through the V2 and V3 facades: creating document
 * types and their metadata, reading lists, adding or editing lists and sublists, reading the
 * portal version and fetching or creating an API key. Most methods catch failures, log them and
 * return the caught exception as an ordinary `object`, so callers must check the runtime type of
 * the result. The static LastError is shared by several of these methods and is overwritten on
 * each call. AddListToPortal is the main list entry point. It resolves the version, calls GetLists
 * (which picks V2 or V3 by version), then routes to AddOrEditListV3On6105DMSAndLater or AddList.
 * When local list or item names cannot be matched on the portal, SynchroniseAll pushes every
 * manual and semi-automatic list and sublist again.
 */
using log4net;
using DRADEZA;
using DRADEZA.ExceptionsOBS;
using OpenBeeApi;
using OpenBeeApi.Common;
using OpenBeeApi.Common.Request;
using OpenBeeApi.Common.Response;
using OpenBeeApi.Common.Serialisation;
using OpenBeeApi.DocumentsContracts;
using OpenBeeApi.WSRestV2Request;
using OpenBeeApi.WSRestV2Request.DocumentTypes;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using OpenBeeApi.WSRestV3Request.ApiKey;
using OpenBeeApi.WSRestV3Request.Filing;
using OpenBeeApi.WSRestV3Response.ApiKey;
using OpenBeeApi.WSRestV3Response.Filling;
using OpenBeePortal;
using OPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace DRADEZA.CoreDMS
{
    /// <summary>
    /// Classe de gestion de gestion des appels aux APIS de l'OBS 
    /// </summary>
    public class DmsHelper
    {
        private const int TimeoutOtherRequest = 100000;

        /// <summary>
        /// Static and shared by every caller. AddDocumentTypeMetadata, GetLists, AddList and
        /// EditSubList reset it to empty and then set it to the exception message on failure, so it
        /// only reflects the most recent of those calls.
        /// </summary>
        public static string LastError { get; set; }

        /// <summary>
        /// Description used by ValidateApiKey to find an existing API key and to label a newly
        /// created one.
        /// </summary>
        private const string descriptionAPIKey = "Scan Xe";
        #region DeterminerVersion

        /// <summary>
        /// Determiner la version du portal
        /// </summary>
        public const int PortalVersion62 = 620;

        #endregion

        public static bool KeepAlive
        {
            get
            {
                try
                {
                    // bool.Parse accepts "true" or "false" in any letter case; a missing or other
                    // value throws and is handled below.
                    return bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_HTTP_REQUEST_ALIVE));
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("Preference non initalisée " + OBSConst.PREF_OBS_HTTP_REQUEST_ALIVE, typeof(Utility), ex);
                    // Writes "false" into the preferences so that the next read finds a parsable
                    // value instead of failing again.
                    PreferencesManager.SetAttributeValue(OBSConst.PREF_OBS_HTTP_REQUEST_ALIVE, "false", true);
                    return false;
                }
            }
        }

        // **********************************************COMMUN GETS REQUEST*****************************//
        #region ComunGetReuqest

        /// <summary>
        /// Génération de l'objet ObWsRequest 
        /// Utilisé dans la création des APIS
        /// </summary>
        /// <returns></returns>
        private static ObWsRequest GetObWsRequest()
        {
            // Rebuilt on each API call from the proxy configuration, the loaded portal settings
            // and KeepAlive, so every request uses the settings as they are at that moment.
            WebProxy proxy = Utility.GetProxyConfig();
            var setting = OBPortalManager.LoadOBPSettings();
            return new ObWsRequest(setting.DbUser, setting.DbPwd, setting.DbApiKey, setting.DbAdress, setting.Port.ToString(), setting.IsHttps, proxy, OBSConst.TimeoutOtherRequest, null, KeepAlive, true, false);
        }
        #endregion

        /// <summary>
        /// Returns the created type's `type` value, null when the facade returns no response, or
        /// the caught exception object; callers tell these apart by runtime type.
        /// </summary>
        public static object AddDocumentType(string name, Grammar grammar,string isActiveRule)
        {
            try
            { 
                ObResponseDocumentTypesPOST response = WSRestV2Facade.AddDocumentType(new ObRequestDocumentTypesPOST(GetObWsRequest(), name, grammar, isActiveRule));

                if (response == null)
                    return null;
                  

                // If DocumentType were null, the NullReferenceException is caught by the last
                // catch and returned like any other failure.
                return response.DocumentType.type;

            }
            catch (ObException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la création du type de document : " + ex.Message, typeof(DmsHelper), ex);
                return ex;
            }
            catch (WebException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la création du type de document : " + ex.Message, typeof(DmsHelper), ex);
                return ex;
            }
            catch (System.Exception ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la création du type de document : " + ex.Message, typeof(DmsHelper), ex);
                return ex;
            }
        }

        /// <summary>
        /// Maps the index type to a portal type and creates the metadata on type idType, optionally
        /// bound to list idList. Only ObException and WebException become return values here;
        /// anything else, including a null index on the line below, propagates to the caller.
        /// </summary>
        public static object AddDocumentTypeMetadata(Index index,string idType,string idList)
        {
            LastError = string.Empty;
            var dmsType = SwitchTypeIndexToDmsType(index.Type).ToString();

            try
            {
                // The new metadata id is taken from the last path segment of ContentLocation, e.g.
                // "a/b/15" gives "15".
                return WSRestV2Facade.AddMetadata(new ObRequestCreateMetadata(GetObWsRequest(), idType, index.Name, dmsType, idList, string.Empty, index.IsMandatory.ToString(),"False")).ContentLocation.Split('/').Last();
            }
            catch (ObException ex)
            {
                OPI.LogFileManager.Error("Problème d'ajout de metadata", typeof(DmsHelper), ex);
                LastError = ex.message;
                return ex;
            }
            catch (WebException ex)
            {
                OPI.LogFileManager.Error("Problème d'ajout de metadata", typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
        }

        #region custom HttpRequest GET


        /// <summary>
        /// Returns List&lt;ListsObject&gt; for V2 portals, or the V3 list collection, which
        /// AddListToPortal checks as List&lt;ListsObjectGet&gt;; it returns null for no response or
        /// the caught exception.
        /// </summary>
        public static object GetLists(string version)
        {
            LastError = string.Empty;
            try
            {
                // Portals below 6.10.4 use the V2 endpoint: "6.10.3" goes to V2, while "6.10.4"
                // (equal) and "6.11" go to V3. An empty or malformed version makes CompareVersions
                // throw, and the exception is returned by the last catch.
                if (CompareVersions(version, "6.10.4") == VersionComparator.Inferieur)
                { 
                    ObResponseListsGET response = WSRestV2Facade.Lists(new ObRequestListsGET(GetObWsRequest()));
                    if (response == null)
                        return null;
                    return response.Lists; 
                }
                else
                {
                    ObResponseGetLists response = WSRestV3Facade.GetAllLists(new ObRequestGetLists(GetObWsRequest()));
                    if (response == null)
                        return null;
                    return response.ListsGetObj;
                }
            }
            catch (WebException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
            catch (System.Exception ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
        }
        #endregion

        /// <summary>
        /// transformer index to DMS type
        /// </summary>
        /// <param name="typeIndex"></param>
        /// <returns></returns>
        public static DMSType SwitchTypeIndexToDmsType(string typeIndex)
        {
            // String comparisons are case-sensitive. "number" and the enum name "Number" both give
            // INT, but "NUMBER" matches no group and falls to the VARCHAR default. Null or empty
            // gives None.
            if (string.IsNullOrEmpty(typeIndex)) return DMSType.None;

            // Chaîne, texte, ...
            if (typeIndex == "text" || typeIndex == "alphanumeric" || typeIndex == "formated" || typeIndex == "SpoolPrint"
                || typeIndex == EnumModel.IndexType.Text.ToString() || typeIndex == "barcode" || typeIndex == IndexAPI.LAD_INDEX_BARCODE_TYPE
                || typeIndex == "IndexFromSql" || typeIndex == "FileToIndex" || typeIndex == "static" || typeIndex == EnumModel.IndexType.Static.ToString())
                return DMSType.VARCHAR;

            // Entier
            if (typeIndex == "number" || typeIndex == "numeric" || typeIndex == EnumModel.IndexType.Number.ToString())
                return DMSType.INT;

            // Date
            if (typeIndex == "date" || typeIndex == EnumModel.IndexType.Date.ToString())
                return DMSType.DATE;

            //Decimal
            if (typeIndex == "decimal" || typeIndex == "montant" || typeIndex == EnumModel.IndexType.Decimal.ToString())
                return DMSType.DECIMAL;

            // Par défaut alphanumérique
            return DMSType.VARCHAR;
        }


        /// <summary>
        /// Ajouter une liste au portal 
        /// </summary>
        /// <param name="values"></param>
        /// <param name="idListOfIndex"></param>
        /// <returns></returns>
        public static string AddListToPortal(List<string> values, string idListOfIndex, string listName,string oldListName = null,string oldItemName = null, int? parentItemListId = null,string version=null )
        {
            // Holds the portal id of the list; this id, or empty, is what the method returns, and
            // nothing is thrown to the caller.
            string idListFromDMS = string.Empty;
            List<ListsObject> portalLists = null;
            string actualDMSVersion = string.Empty;
            List<ListsObjectGet> actualDMSListsV3 = null;
            object res = null;

            try
            {
                // When no version is supplied, it is read from the portal, and the error key goes
                // into actualDMSVersion. On failure the version is empty, GetLists returns an
                // exception, and neither list variable below is set.
                if (string.IsNullOrEmpty(version))
                    version = GetVersion(ref actualDMSVersion);
                //ajout etape de liste list a l'importation 

                var portalListes = GetLists(version);

                //Creation de la liste proprement dite 
                //Appel Webservice On BEE Ajout de liste
                // 2- creation des valeurs
                if (portalListes?.GetType() == typeof(List<ListsObject>))
                    portalLists = (List<ListsObject>)portalListes;
                else
                if (portalListes?.GetType() == typeof(List<ListsObjectGet>))
                    actualDMSListsV3 = (List<ListsObjectGet>)portalListes;

                // Without an explicit name, the local list's name is used. A non-numeric
                // idListOfIndex makes int.Parse throw, which ends in the outer catch.
                var name = listName;
                if (string.IsNullOrEmpty(listName))
                {
                    var listDB = LISTDB.GetListById(int.Parse(idListOfIndex));
                    name = listDB != null ? listDB.NAME : string.Empty;
                }

                // Ensures at most one of the three branches below sends anything to the portal.
                bool handled = false;

                if (actualDMSListsV3 != null && string.IsNullOrEmpty(oldItemName)) // also on a portal that has no list yet, to add its first one
                {
                    if (!string.IsNullOrEmpty(oldListName) || !string.IsNullOrEmpty(listName))
                    {
                        //ajouter list et valeurs a l'exisiatnt list
                        res = AddOrEditListV3On6105DMSAndLater(actualDMSListsV3, oldListName, parentItemListId, name, version, values);
                        handled = true;
                    }
                }

                // Item-edit route: oldItemName is passed as the name to match, with null values.
                // When oldItemName, oldListName and listName are all empty on V3, no branch runs,
                // res stays null and an empty id is returned.
                if (!handled && actualDMSListsV3 != null && actualDMSListsV3.Any())
                {
                    if (!string.IsNullOrEmpty(oldItemName) || !string.IsNullOrEmpty(listName))
                    {
                        res = AddOrEditListV3On6105DMSAndLater(actualDMSListsV3, oldItemName, parentItemListId, name, version,null,true);
                        handled = true;
                    }
                }

                // V2 route: an existing portal list with the same name supplies its id to AddList,
                // so the request targets that list; otherwise an empty id is sent.
                if (!handled && portalLists != null && portalLists.Any())
                {
                    var list = portalLists.FirstOrDefault(l => l.name == name);
                    idListFromDMS = list != null ? list.id : string.Empty;

                    // Values are loaded from the local list when none are given, or when the list
                    // is empty and a local id exists. If values is null and idListOfIndex is
                    // empty, int.Parse throws, and the catch then returns any id already found by
                    // name.
                    if (values == null || (values != null && values.Count == 0 && !string.IsNullOrEmpty(idListOfIndex)))
                    {
                        if (values == null)
                            values = new List<string>();
                        //Recupereration des valeurs du liste present dans OBSSettings
                        values.AddRange(LISTDB.GetItemsOfList(int.Parse(idListOfIndex)).Select(l => l.NAME));
                    }

                    var valuesO = values.Select(item => new ListValue { name = item }).ToList();

                    res = AddList(name, valuesO, version, idListFromDMS);
                }

                // Only results of exactly type WebException or ObException give an empty return. A
                // string replaces the id, so the empty string from SynchroniseAll also clears it.
                // Any other exception type leaves the id found earlier.
                if (res != null)
                {
                    if (res.GetType() == typeof(WebException) || res.GetType() == typeof(ObException))
                    {
                        return string.Empty;
                    }
                    else
                    if (res.GetType() == typeof(string))
                        idListFromDMS = res.ToString();
                }
                
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the id collected so far is returned.
                LogFileManager.Error("", typeof(DmsHelper), ex);
            }

            return idListFromDMS;
        }

        /// <summary>
        /// Returns an id from AddList or EditSubList, or a caught exception from them. When a local
        /// name or parent cannot be matched on the portal, it runs SynchroniseAll and returns its
        /// empty string. isItemToEdit switches from list mode (oldListName names a portal list) to
        /// item mode (it names a value of the parent list).
        /// </summary>
        private static object AddOrEditListV3On6105DMSAndLater(List<ListsObjectGet> portalListsV3,string oldListName,int? parentItemListId,string listName,string version,List<string> values,bool isItemToEdit = false)
        {
            object res = null;
            string idParentListFromDMS = string.Empty; ;
            string idListFromDMS = string.Empty;

            if (!isItemToEdit)
            {
                // List mode: the portal id of the list being renamed. An empty oldListName leaves
                // it empty, which means creating a list.
                idListFromDMS = portalListsV3.FirstOrDefault(l => l.name == oldListName) != null ? portalListsV3.FirstOrDefault(l => l.name == oldListName).id : string.Empty;
                // A named list that is absent on the portal is not created piecemeal; everything
                // is resynchronised instead.
                if (string.IsNullOrEmpty(idListFromDMS) && !string.IsNullOrEmpty(oldListName))
                    return SynchroniseAll(); 
            }
                 
           
            //cas de list avec values and sublist 
            if (parentItemListId != null)
            {
                string valueParentList = string.Empty;
                string idSubListOnDMS = string.Empty;
    
                // The parent portal list is found by the local name of the list that owns item
                // parentItemListId. `?.id` yields null when no portal list has that name.
                idParentListFromDMS = portalListsV3.FirstOrDefault(item => item.name == LISTDB.GetNameListOfItem(parentItemListId))?.id;
                if (string.IsNullOrEmpty(idParentListFromDMS) && !isItemToEdit)
                    return SynchroniseAll();

                // Local name of the parent item. It is sent as the value name, so an edit sets the
                // portal value's name to the current local name.
                valueParentList = LISTDB.GetNameItemById((int)parentItemListId);
                //cas edition sur une liste avec son parent 
                if (!string.IsNullOrEmpty(idListFromDMS))
                {
                    // Searches the values of every portal list for the value whose idSublist is
                    // the existing list; that value is the one to edit. The first match wins.
                    foreach (var listValues in portalListsV3.Select(l => l.values).ToList())
                    {
                        idSubListOnDMS = listValues.Find(ii => ii.idSublist == idListFromDMS) != null ? listValues.Find(ii => ii.idSublist == idListFromDMS).id : null;
                        if (idSubListOnDMS != null)
                            break;
                    }

                    if (string.IsNullOrEmpty(idSubListOnDMS))
                        return SynchroniseAll();

                    // With idList set, EditSubList sends a value that points to the existing
                    // sublist and names it listName.
                    res = EditSubList(valueParentList, idListFromDMS, idSubListOnDMS, listName, idParentListFromDMS, version);
                }
                else
                {
                    //cad ajout list sur item de liste parentale 
                    if (isItemToEdit)
                    {
                        // In item-edit mode idParentListFromDMS may be empty, because the resync
                        // above is skipped for edits; no id is then found and the check below
                        // resyncs.
                        var idSubList = portalListsV3.Where(l => l.id == idParentListFromDMS).FirstOrDefault()?.values?.Where(ii => ii.name == oldListName).FirstOrDefault();
                        // The value is matched by its old name; its id is edited, and its current
                        // sublist id is kept.
                        idSubListOnDMS = idSubList != null ? idSubList.id : string.Empty;
                        idListFromDMS = idSubList != null ? idSubList.idSublist : string.Empty;
                        // Clearing the name means the edited value carries its sublist link with
                        // an empty sublist name.
                        listName = string.Empty;
                    }
                    else if (string.IsNullOrEmpty(idSubListOnDMS))
                    { 
                        // Finds the parent list's value named after the parent item, to hang the
                        // new sublist on. If the list or value is absent, this chain throws, and
                        // AddListToPortal's catch logs it.
                        idSubListOnDMS = portalListsV3.Where(l => l.id == idParentListFromDMS).FirstOrDefault().values.Where(ii => ii.name == valueParentList).FirstOrDefault().id;
                    }
                    if(string.IsNullOrEmpty(idSubListOnDMS))
                        return SynchroniseAll();

                    // Null values stay null, so EditSubList sends only the value name with a new
                    // empty-named sublist link omitted.
                    var valuesO = values != null ? values.Select(item => new ListValue { name = item }).ToList() : null;

                    res = EditSubList(valueParentList, idListFromDMS, idSubListOnDMS, listName, idParentListFromDMS, version, valuesO);
                }

            }
            else
            {
                // No parent: an existing portal list is renamed to listName through AddList with
                // its id and an empty value list. Supplied values are not sent in this case.
                if (!string.IsNullOrEmpty(idListFromDMS))
                {
                    res = AddList(listName, new List<ListValue>(), version, idListFromDMS);
                }
                else
                {
                    // This line requires values to be non-null. The item-edit path passes null, so
                    // it resyncs instead; callers must supply values when creating.
                    if (isItemToEdit)
                        return SynchroniseAll();
                    var valuesO = values.Select(item => new ListValue { name = item }).ToList();
                    // Creating a new top-level list sends an empty id with the given values.
                    res = AddList(listName, valuesO, version);
                }
            }

            return res;
        }
   
        /// <summary>
        /// Pushes every manual and semi-automatic list and all sublists from the local database to
        /// the portal. It returns an empty string, so callers record no specific id after a resync.
        /// </summary>
        private static object SynchroniseAll()
        {
            var ListesManuellesOrSemiAuto = LISTDB.GetListsManuelAndSemiAuto();
            var subListes = LISTDB.GetSubLists();
            OBPortalManager.AddListsToDMS(ListesManuellesOrSemiAuto, subListes);
            return string.Empty;
        }

        /// <summary>
        /// Ajout d'une liste au DMS
        /// </summary>
        /// <param name="values"></param>
        /// <param name="listName"></param>
        /// <param name="version"></param>
        /// <param name="idList"></param>
        /// <returns></returns>
        public static object AddList(string listName, List<ListValue> values, string version = null, string idList = null)
        {
            try
            {
                // Resetting first keeps an error from a previous call from remaining after a
                // success.
                LastError = string.Empty;
                // Null is normalised to empty before being sent; an empty id is what callers pass
                // to create a list.
                idList = string.IsNullOrEmpty(idList) ? string.Empty : idList;
                ObResponseAddList oResponse = WSRestV3Facade.AddList(new ObRequestAddList(GetObWsRequest(), idList,listName, values));
                if (oResponse != null && oResponse.ListAdded != null)
                {
                    // Returns the portal id of the added list. A missing response or ListAdded
                    // falls through to an empty string.
                    return oResponse.ListAdded.id;
                }
            }
            catch (WebException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
            catch (ObException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
            catch (System.Exception ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }

            return string.Empty;
        }

        /// <summary>
        /// Editer la liste d'une autre list V3Obee 6.11 et superieur
        /// </summary>
        /// <param name="value"></param>
        /// <param name="idList"></param>
        /// <param name="idValue"></param>
        /// <param name="sublistName"></param>
        /// <param name="idParentList"></param>
        /// <param name="version"></param>
        /// <param name="sublistValues"></param>
        /// <returns></returns>
        public static object EditSubList(string value,string idList,string idValue, string sublistName, string idParentList,string version=null, List<ListValue> sublistValues = null)
        { 
            try
            {
                LastError = string.Empty;
                ListValue listValueToEdit = null;
                // Builds one of three value shapes. With idList, the value links to that existing
                // sublist and renames it. With sublistValues, it defines a new sublist holding a
                // copy of those values. Otherwise it only carries the value name.
                if (!string.IsNullOrEmpty(idList))
                {
                    listValueToEdit = new ListValue { name = value,idSublist = idList,sublist =  new ListObject() {name = sublistName }};
                }
                else if(sublistValues != null)
                {
                    listValueToEdit = new ListValue { name = value, sublist = new ListObject() { name = sublistName, values = new List<ListValue>(sublistValues) } };
                }
                else
                {
                    listValueToEdit = new ListValue { name = value };
                }

                    // Edits value idValue inside parent list idParentList.
                    ObResponseEditListValue oResponse = WSRestV3Facade.EditListValue(new ObRequestEditListValue(GetObWsRequest(),idParentList,idValue,listValueToEdit));
                    if (oResponse != null)
                    {
                        // A response without ListValue throws NullReferenceException, which the
                        // last catch returns.
                        return oResponse.ListValue.id;
                    }
                    return string.Empty;
            }
            catch (WebException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
            catch (ObException ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }
            catch (System.Exception ex)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la récuparation des listes : " + ex.Message, typeof(DmsHelper), ex);
                LastError = ex.Message;
                return ex;
            }

        }

        /// <param name="lastError"></param>
        /// <exception cref="WebException"></exception>
        public static string GetVersion(ref string lastError)
        {
            // Built before the try so its Url can be logged when the connection fails.
            ObWsRequest wsRequest = GetObWsRequest();
            try
            {
                var oResponse = WSRestV2Facade.Version(new ObRequestVersion(wsRequest));
                // Returns the portal application version string, e.g. "6.10.4", which GetLists and
                // CompareVersions consume.
                return oResponse.Version.app.version;
            }
            catch (ObException ex)
            {
                // On portal errors, lastError receives a message key rather than text, and an
                // empty version is returned.
                switch (ex.code)
                {
                    case "INTERNAL_ERROR":
                        if (ex.Message == "USER_DISABLED_NOT_ALLOWED_CONNECTION")
                        {
                            lastError = "Authenticate.Error.UsernameIncorect";
                            LogFileManager.Error("Incorect username", typeof(DmsHelper), ex);
                        }
                        else
                        {
                            lastError = "Authenticate.OtherError";
                            LogFileManager.Error("There was an error in the authentication process", typeof(DmsHelper), ex);
                        }
                        break;

                    case "INVALID_CREDENTIALS":
                        lastError = "Authenticate.Error.IncorrectPassword";
                        LogFileManager.Error("Incorrect password", typeof(DmsHelper), ex);
                        break;

                    case "INVALID_LICENSE":
                        lastError = "Authenticate.Error.LicenceApiNotActive";
                        LogFileManager.Error("API licence is not activated", typeof(DmsHelper), ex);
                        break;
                    default:
                        lastError = "Authenticate.OtherError";
                        LogFileManager.Error("There was an error in the authentication process", typeof(DmsHelper), ex);
                        break;
                }
                LogFileManager.Info("Fail to connect to server", typeof(DmsHelper), ex);
                return string.Empty;
            }
            catch (WebException ex)
            {
                // Connection failures return an empty version but leave lastError unchanged.
                LogFileManager.Error("Fail to connect to server for data site=" + wsRequest.Url + " connectionData", typeof(DmsHelper), ex);
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                lastError = "Authenticate.OtherError";
                LogFileManager.Error("Fail to connect to server", typeof(DmsHelper), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Comparer deux verison de portail OB
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static VersionComparator CompareVersions(string v1, string v2)
        {
            // System.Version needs two to four numeric parts, so "" or "6" throws. Parts compare
            // numerically: "6.10.4" is greater than "6.9". An omitted part counts as lower than 0,
            // so "6.10" is less than "6.10.0".
            Version version1 = new Version(v1);
            Version version2 = new Version(v2);

            var result = version1.CompareTo(version2);          
            if (result > 0)
            {
               return VersionComparator.Superieur;
            }
            else if (result < 0)
            {
                return VersionComparator.Inferieur;
            }
            else
            {
                return VersionComparator.Egal;
            }
                
        }
        /// <summary>
        /// Values start at 1, so they do not match the -1/0/1 sign returned by CompareTo.
        /// </summary>
        public enum VersionComparator
        {
           Superieur = 1,
           Inferieur,
           Egal
        }


        /// <param name="ipAddress"></param>
        /// <param name="login"></param>
        /// <param name="password"></param>
        /// <param name="ishttps"></param>
        /// <param name="port"></param>
        public static string ValidateApiKey(string ipAddress,string login, string password, bool ishttps, string port)
        {
            // Receives the API key found or created on the portal; the method returns null instead
            // on every failure path, after showing an error dialog.
            string fictiveApiKey = string.Empty;
            ObResponseGetApiKeys resultPortal = null;
            var setting = OBPortalManager.LoadOBPSettings();
            // The request uses the connection parameters passed in, not the stored settings, and
            // carries no API key, since this call is what obtains one.
            var req = new ObWsRequest(login, password, ipAddress, port.ToString(), ishttps, null, OBSConst.TimeoutOtherRequest, null,false);
            try
            {
                //***********Fiche ***************
                if (string.IsNullOrEmpty(ipAddress) ||  string.IsNullOrEmpty(port) || string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
                {
                    OPI.LogFileManager.Error("Veuillez saisir les paramètres de connexion à portal", typeof(DmsHelper), null);
                    MessageBox.Show(I18n._("FieldsMandatory"), I18n._("frmServers.msg.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                else
                {
                    resultPortal = WSRestV3Facade.GetApiKeys(new ObRequestGetApiKeys(req));

                    // An existing key described "Scan Xe" is reused. Otherwise a new key with that
                    // description is created, so repeated validations do not add duplicates.
                    if (resultPortal.ApiKeys ==  null || !resultPortal.ApiKeys.Any() || !resultPortal.ApiKeys.Where(x => x.description == descriptionAPIKey).Any())
                    {
                        fictiveApiKey = WSRestV3Facade.AddApiKey(new ObRequestAddApiKey(req,descriptionAPIKey)).ApiKey.api_key;
                    }
                    else
                    {
                        fictiveApiKey = resultPortal.ApiKeys.Where(x => x.description == descriptionAPIKey).FirstOrDefault().api_key;
                    }
                }
            }
            catch (ObException ex)
            {
                switch (ex.code)
                {
                    case "INTERNAL_ERROR":
                        if (ex.Message == "USER_DISABLED_NOT_ALLOWED_CONNECTION")
                        {
                            LogFileManager.Error(" Username incorrecte", typeof(DmsHelper), ex);
                        }
                        else
                        {
                            LogFileManager.Error("Erreur dans le processus d'hauthentification", typeof(DmsHelper), ex);
                        }
                        break;

                    case "INVALID_CREDENTIALS":
                        LogFileManager.Error("Password incorrecte", typeof(DmsHelper), ex);
                        break;

                    // No specific log entry is written for this code; the generic connection
                    // failure below is still logged and shown.
                    case "INVALID_LICENSE":
                        break;
                    default:
                        LogFileManager.Error("Erreur dans le processus d'hauthentification", typeof(DmsHelper), ex);
                        break;
                }
                LogFileManager.Error("Echec de connexion au serveur.", typeof(DmsHelper), ex);
                MessageBox.Show(I18n._("frmServers.msg.ErrorConnexionDMS"), I18n._("frmServers.msg.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            catch (WebException ex)
            {
                LogFileManager.Error("Erreur GetApiKey", typeof(DmsHelper),ex);
                MessageBox.Show(I18n._("frmServers.msg.ErrorConnexionDMS"), I18n._("frmServers.msg.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            catch (System.Exception ex)
            {
                LogFileManager.Error("Erreur GetApiKey", typeof(DmsHelper), ex);
                MessageBox.Show(I18n._("frmServers.msg.ErrorConnexionDMS"), I18n._("frmServers.msg.Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return fictiveApiKey;
        }

    }
}
