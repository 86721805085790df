/*
 * Synchronizes database-defined lists to the document portal, manages the portal settings file,
 * drives a grid of queued messages that can be resent or deleted, and persists per-plugin
 * attribute dictionaries. OBPortalManager reads lists and items through LISTDB and hands them to
 * DmsHelper. It chooses between a flat per-list upload and a nested list/sublist upload by
 * comparing the server version with OBSConst.dmsSince6104. OBSMonitorActions keeps ListOfMessage
 * aligned row for row with its grid, so each action uses the same index i for both.
 * PluginAttributesManager fills its static dictionary once, through a static field initializer,
 * and falls back to defaults that it writes back when the file is missing or unreadable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DRADEZA
{
    /// <summary>
    /// Gestionnaire du portal OpenBee, Configuration et concaténation des liste
    /// </summary>
    public class OBPortalManager
    {
        /// <summary>
        /// Used by AddListsToDMS on the newer-server path. Each value may carry a nested sublist
        /// tree built by GetItems, so one call sends a whole hierarchy.
        /// </summary>
        public static void AddListAndSublistDms(string listname, List<OpenBeeApi.Common.Serialisation.ListValue> values, string version)
        {
            DRADEZA.CoreDMS.DmsHelper.AddList(listname, values, version, null);
        }

        /// <param name="dblists"></param>
        public static void AddListsToDMS(List<DBLIST> dblists, List<DBLIST> dbAllSubList)
        {
            // A null or empty input returns before the server is contacted, so GetVersion is never
            // called for it.
            if (dblists == null || (dblists != null && dblists.Count() == 0))
                return;

            string resultConn = string.Empty;
            // The version string decides below which upload path is taken.
            string versionDms = DRADEZA.CoreDMS.DmsHelper.GetVersion(ref resultConn);

            DRADEZA.CoreDMS.DmsHelper.VersionComparator result = DRADEZA.CoreDMS.DmsHelper.CompareVersions(versionDms, OBSConst.dmsSince6104);

            // Below the threshold, the hierarchy is not sent. Sublists are appended to the
            // top-level lists, and every list is uploaded separately by its own ID.
            if (result == DRADEZA.CoreDMS.DmsHelper.VersionComparator.Inferieur)
            {
                if (dbAllSubList != null && dbAllSubList.Count() > 0)
                {
                    // AddRange changes the caller's list. After this call, the dblists object the
                    // caller passed in also contains every sublist.
                    dblists.AddRange(dbAllSubList);
                }

                foreach (DBLIST itemList in dblists)
                {
                    // No old names and no parent ID are passed, so each list is sent in batches as
                    // a plain list.
                    AddListDMS(itemList.ID, null, null, null, versionDms);
                }
            }
            else
            {
                // On newer servers, each top-level list becomes a ListObject whose values tree is
                // built recursively from dbAllSubList. It is then sent in one AddList call per
                // top-level list.
                if (dblists != null)
                {
                    foreach (DBLIST itemList in dblists)
                    {
                        OpenBeeApi.Common.Serialisation.ListObject listObject = new OpenBeeApi.Common.Serialisation.ListObject();
                        listObject.name = itemList.NAME;
                        listObject.values = new List<OpenBeeApi.Common.Serialisation.ListValue>();

                        // dbAllSubList must be non-null here. GetItems calls Where on it for every
                        // item, so a null would throw for any list that has items.
                        GetItems(itemList.ID, listObject.values, dbAllSubList);

                        AddListAndSublistDms(listObject.name, listObject.values, versionDms);

                    }
                }
            }
        }
        /// <param name="idList"></param>
        /// <param name="listValues"></param>
        /// <param name="dbAllSubList"></param>
        static void GetItems(int idList, List<OpenBeeApi.Common.Serialisation.ListValue> listValues, List<DBLIST> dbAllSubList)
        {
            // Recursively fills listValues, turning every item of the list into a ListValue. When
            // a sublist's IDPARENT matches the item's ID, that sublist becomes the item's nested
            // sublist, and its items are read the same way. Example: item ID 12 and a sublist with
            // IDPARENT "12" and ID 30 give the item a sublist named after list 30 and filled with
            // list 30's items. The recursion goes as deep as the sublists are nested.
            List<DBITEM> dbitems = LISTDB.GetItemsOfList(idList);
            foreach (DBITEM dbitem in dbitems)
            {
                OpenBeeApi.Common.Serialisation.ListValue item = new OpenBeeApi.Common.Serialisation.ListValue();
                item.name = dbitem.NAME;
                listValues.Add(item);

                // IDPARENT is compared as text with dbitem.ID.ToString(), so a match needs the
                // exact decimal form, for example "12" and not "012". When several sublists share
                // a parent, only the first one found is attached.
                if (dbAllSubList.Where(t => t.IDPARENT == dbitem.ID.ToString()).ToList().Count > 0)
                {
                    item.sublist = new OpenBeeApi.Common.Serialisation.ListObject();
                    item.sublist.values = new List<OpenBeeApi.Common.Serialisation.ListValue>();
                    item.sublist.name = dbAllSubList.Where(t => t.IDPARENT == dbitem.ID.ToString()).ToList().First().NAME;
                    GetItems(dbAllSubList.Where(t => t.IDPARENT == dbitem.ID.ToString()).ToList().First().ID, item.sublist.values, dbAllSubList);
                }
            }

        }

        /// <summary>
        /// Envois les items d'une liste vers le portal
        /// </summary>
        public static string AddListDMS(int idList, string oldListName = null, string oldItemName = null, int? parentListId = null, string version = null)
        {
            // Splits the list's items into batches of at most NbreMaxItemSendToDMS and sends each
            // batch with AddListToPortal. Only the last batch's result is returned. The result is
            // an empty string if the list has no items or if anything throws before the first
            // send.
            string result = string.Empty;
            Dictionary<int, List<DBITEM>> nbreListGroupe = new Dictionary<int, List<DBITEM>>();
            try
            {
                List<DBITEM> fulllist = LISTDB.GetItemsOfList(idList);

                int numberManages = fulllist.Count;
                // Ceiling division. With 250 items and a batch size of 100, this gives 2, and
                // 2*100 < 250 then raises it to 3.
                int nbreSend = numberManages / OBSConst.NbreMaxItemSendToDMS;

                if (nbreSend * OBSConst.NbreMaxItemSendToDMS < numberManages)
                    nbreSend++;

                // precVal is the start index of the next batch, so batch i covers indices from
                // (i-1)*size up to i*size, cut short by the break at the end of fulllist. For 250
                // items and a size of 100, batches 1, 2 and 3 hold 100, 100 and 50 items.
                int precVal = 0;
                for (int i = 1; i <= nbreSend; i++)
                {
                    List<DBITEM> nbreList = new List<DBITEM>(); ;
                    int nbreItem = i * OBSConst.NbreMaxItemSendToDMS;
                    for (int j = precVal; j < nbreItem; j++)
                    {
                        if (fulllist.Count <= j)
                            break;
                        nbreList.Add(fulllist.ElementAt(j));
                    }
                    precVal = nbreItem;
                    // Keys start at 1, matching the 1-based send loop below.
                    nbreListGroupe.Add(i, nbreList);
                }

                string listName = LISTDB.GetListById(idList).NAME;
                if (nbreSend > 0)
                {
                    for (int j = 1; j <= nbreSend; j++)
                    {
                        List<string> itemName = new List<string>();
                        int countline = 0;
                        foreach (DBITEM itembd in nbreListGroupe[j])
                        {
                            itemName.Add(itembd.NAME);
                            countline++;
                        }
                        // Every batch is sent with the same list name and the same optional rename
                        // and parent arguments. Each call overwrites result, so earlier batch
                        // results are lost.
                        result = DRADEZA.CoreDMS.DmsHelper.AddListToPortal(itemName, string.Empty, listName, oldListName, oldItemName, parentListId, version);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. The caller gets the result of the batches
                // sent before the failure, or an empty string.
                OPI.LogFileManager.Error("Liste non acessible", typeof(OBPortalManager), ex);
            }
            return result;
        }

        /// <param name="url"></param>
        /// <param name="login"></param>
        /// <param name="pwd"></param>
        /// <param name="port"></param>
        /// <param name="isHttps"></param>
        /// <returns></returns>
        public static bool TestOpenBeeDMSConnexion(string url, string login, string pwd, string port, bool isHttps)
        {
            // Builds url:port/browse/authentication/, sends a request with Basic credentials, and
            // returns true only if the response body does not contain "<error>". Any exception
            // returns false, including the WebException that GetResponse raises for HTTP error
            // statuses.
            OPI.LogFileManager.Info("Début de l'authentification REST:", typeof(OBPortalManager));
            try
            {
                if (!url.ToLower().StartsWith("https://") && isHttps == true)
                    url = url.Insert(0, "https://");
                if (!url.ToLower().StartsWith("http://") && isHttps == false)
                    url = url.Insert(0, "http://");

                HttpWebRequest objRequest = HttpWebRequest.Create(url + ":" + port + "/browse/authentication/") as HttpWebRequest;
                Utility.GetWebRequestProxy(ref objRequest);
                if (objRequest != null)
                {
                    objRequest.CookieContainer = new CookieContainer();
                    string authInfo = login + ":" + pwd;

                    // Basic authentication: "login:pwd" is encoded with the system default code
                    // page and then Base64. For example, "user:pass" becomes "dXNlcjpwYXNz".
                    authInfo = Convert.ToBase64String(Encoding.Default.GetBytes(authInfo));
                    objRequest.Headers["Authorization"] = "Basic " + authInfo;

                    using (HttpWebResponse response = objRequest.GetResponse() as HttpWebResponse)
                    {
                        string strResponse = (new StreamReader((response).GetResponseStream()).ReadToEnd());
                        OPI.LogFileManager.Info("Fin de l'authentification REST:", typeof(OBPortalManager));
                        // Success is judged from the body text, not from the status code.
                        return !strResponse.Contains("<error>");
                    }
                }
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("Une erreur est survenue lors de la connexion au DMS", typeof(Utility), e);
                return false;
            }
            // Reached only when the request object is null after the cast and the proxy call.
            return false;
        }

        /// <summary>
        /// Enregistre les setting du portal OpenBee dans le fichier setting du portal OpenBee
        /// </summary>
        /// <param name="ipAdress"></param>
        /// <param name="login"></param>
        /// <param name="pwd"></param>

        public static bool SaveOBPSetting(string ipAdress, string login, string pwd, string apikey, bool isHttps, string port, bool dmsType)
        {
            // Rewrites the settings file at workspace\DMSV4_NAME\DMSV4_NAME.setting. The address
            // is trimmed, the API key is encrypted and stored only when given, the password is
            // always stored empty, and the port is set only when non-empty.
            try
            {
                SyviRioPortalSetting oOBPS = new SyviRioPortalSetting();
                oOBPS.DbAdress = ipAdress.Trim();
                if (!string.IsNullOrEmpty(apikey))
                    oOBPS.DbApiKey = apikey.EncryptString();
                oOBPS.DbPwd = string.Empty;
                oOBPS.DbUser = login;
                oOBPS.IsHttps = isHttps;

                // A non-numeric port throws here, before the old file is deleted. The method then
                // returns false and the existing file is kept.
                if (!string.IsNullOrEmpty(port))
                    oOBPS.Port = int.Parse(port);
                string fullPath = OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME + @"\" + OBSConst.DMSV4_NAME + ".setting";

                // The old file is deleted before the new one is saved. If Save then fails, false
                // is returned and no settings file remains.
                Utility.DeleteFile(fullPath);
                OPI.ObjectXMLSerializer<SyviRioPortalSetting>.Save(oOBPS, fullPath);
                return true;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(DRADEZA.Utility), ex);
                return false;
            }
        }

        public static SyviRioPortalSetting oOBPSetting;

        public static SyviRioPortalSetting LoadOBPSettings()
        {
            // Creates the workspace folder if needed, then reads DMSV4_SETTING_FILE if it exists.
            // Null is returned when the file is absent.
            string sWorkspacePath, fullPath;
            sWorkspacePath = OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME + @"\";
            fullPath = OBSConst.DMSV4_SETTING_FILE;
            SyviRioPortalSetting oOBPS = null;

            if (!System.IO.Directory.Exists(sWorkspacePath))
                System.IO.Directory.CreateDirectory(sWorkspacePath);

            if (System.IO.File.Exists(fullPath))
            {
                oOBPS = OPI.ObjectXMLSerializer<SyviRioPortalSetting>.Load(fullPath);
                string pwd = oOBPS.DbPwd;
                string apiKey = oOBPS.DbApiKey;
                // The password and API key are decrypted only when the extension checks report
                // them as encrypted, so plain values pass through unchanged.
                if (pwd.IsPwdCrypted())
                    oOBPS.DbPwd = pwd.DecryptString();
                if (apiKey.IsApiKeyCrypted())
                    oOBPS.DbApiKey = apiKey.DecryptString();
            }

            return oOBPS;

        }

        public static bool ObListsSyncronized = false;
        public static bool PortalConfigHasChanged = false;


        public static bool IsPortalConfigured(ref SyviRioPortalSetting obpSettings)
        {
            try
            {
                // When no settings file exists, LoadOBPSettings returns null and reading DbAdress
                // throws. That is logged as fatal and gives false, with obpSettings left null.
                obpSettings = LoadOBPSettings();
                if (!string.IsNullOrEmpty(obpSettings.DbAdress))
                    return true;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Fatal("", typeof(Utility), ex);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the settings file exists and loads, PortalType is "rest" in any
        /// letter case, and the address and port text are both non-empty. No network call is made.
        /// </summary>
        public static bool IsDmsRESTConfigured()
        {
            string sWorkspacePath = string.Empty;
            string fullPath = string.Empty;
            sWorkspacePath = OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME + @"\";
            fullPath = OBSConst.DMSV4_SETTING_FILE;
            try
            {
                SyviRioPortalSetting obps;
                if (!System.IO.Directory.Exists(sWorkspacePath))
                    System.IO.Directory.CreateDirectory(sWorkspacePath);

                if (System.IO.File.Exists(fullPath))
                {
                    obps = OBPortalManager.LoadOBPSettings();
                }
                else
                    return false;

                if (obps != null)
                {

                    // A null PortalType throws here and is caught by the outer handler, which
                    // returns false.
                    if (obps.PortalType.ToLower().Equals("rest"))
                    {
                        try
                        {
                            OPI.LogFileManager.Info("Début de l'authentification REST: ", typeof(OBPortalManager));
                            string host = obps.DbAdress.ToLower(), port = string.Empty;
                            // Port is an int, so its text is never empty. Port 0 gives "0", and
                            // the effective test below is on the address.
                            port = obps.Port.ToString();

                            if (!string.IsNullOrEmpty(host) && !string.IsNullOrEmpty(port))
                            {
                                return true;
                            }
                            else
                                return false;
                        }
                        catch (Exception ex)
                        {
                            OPI.LogFileManager.Error("Fin de l'authentification REST: ListManager", typeof(Utility), ex);
                            return false;
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;

            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("Fin de l'authentification REST: ", typeof(Utility), e);
                return false;
            }
        }
    }

    public class ObRemoteFolder
    {
        /// <param name="obRemoteFolder"></param>
        public ObRemoteFolder(ObRemoteFolder obRemoteFolder)
        {
            // Copy constructor that copies all four properties one by one. A null source throws.
            Domain = obRemoteFolder.Domain;
            Login = obRemoteFolder.Login;
            Pwd = obRemoteFolder.Pwd;
            AuthorizedRemoteFolder = obRemoteFolder.AuthorizedRemoteFolder;
        }

        public ObRemoteFolder()
        {

        }

        public bool AuthorizedRemoteFolder { get; set; }
        public string Domain { get; set; }
        public string Login { get; set; }
        public string Pwd { get; set; }
    }

    /// <summary>
    /// Shows selected queue messages in a grid. Column 0 is a checkbox, and columns 1 to 5 show the
    /// workflow, file name, first and last send dates, and error text. Delete and send act on the
    /// checked rows, then reload the messages from the queue.
    /// </summary>
    public class OBSMonitorActions
    {
        private DataGridView messageGrid;
        private string Qname = string.Empty;
        /// <summary>
        /// Row i of messageGrid corresponds to ListOfMessage[i]. Every action reads the queue
        /// message ID by that shared index, so the two must be filled in the same order.
        /// </summary>
        private List<MSQDocument> ListOfMessage = new List<MSQDocument>();

        public OBSMonitorActions(ref DataGridView DT)
        {
            // Settings load first because Qname and the retry limit used by GetMessages come from
            // them.
            MSMQConfigurationManager.LoadSettings();
            Qname = MSMQConfigurationManager.oMSMQSettings.QueueName;
            messageGrid = DT;
            GetMessages();
            FillMessagesGrid();
        }


        private void FillMessagesGrid()
        {
            try
            {
                // Rebuilds all rows in ListOfMessage order so that row indexes match list indexes.
                messageGrid.Rows.Clear();

                int line = 0;
                foreach (MSQDocument message in ListOfMessage)
                {
                    // A failure on one message is swallowed. If Rows.Add already succeeded, the
                    // row stays partly filled and keeps the index alignment.
                    try
                    {
                        line = messageGrid.Rows.Add();
                        messageGrid.Rows[line].Cells[1].Value = message.WorkflowName;
                        // Only the file name is shown in the cell. The full path goes in the
                        // tooltip.
                        messageGrid.Rows[line].Cells[2].Value = new System.IO.FileInfo(message.File).Name;
                        messageGrid.Rows[line].Cells[2].ToolTipText = message.File;
                        messageGrid.Rows[line].Cells[3].Value = message.FirstSendDate;
                        messageGrid.Rows[line].Cells[4].Value = message.LastSendDate;
                        messageGrid.Rows[line].Cells[5].Value = GetErrorMsg(message.ErrorMsg);
                    }
                    catch
                    { }
                }


                messageGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                messageGrid.Refresh();

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error(ex.Message, GetType(), ex);
            }
        }

        private void GetMessages()
        {
            try
            {
                // GetAllMessages reads without removing, so the queue is unchanged. The Id of each
                // kept message is stored for a later ReceiveById.
                ListOfMessage.Clear();
                MessageQueue messageQueue = new MessageQueue(Qname);
                messageQueue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string), typeof(byte[]) });
                System.Messaging.Message[] list = messageQueue.GetAllMessages();

                int nbMaxRetry = 20;

                // Messages whose TryTimes is strictly greater than MaxTryTimes are listed. With a
                // limit of 5, TryTimes 6 is listed and 5 is not.
                nbMaxRetry = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes;


                foreach (System.Messaging.Message Item in list)
                {
                    try
                    {
                        // Bodies that fail to deserialize are skipped silently by the empty catch.
                        MSQDocument mssg = OPI.ObjectXMLSerializer<MSQDocument>.XmlToObject(Item.Body.ToString());
                        // IsIgnored applies only together with the first owner value. Messages
                        // from the other two owners are listed whether or not they are ignored,
                        // and any message over the retry limit is listed too.
                        if ((mssg.IsIgnored && mssg.SourceOwner == "AlveDex") || mssg.SourceOwner == "VelvaTec" || mssg.SourceOwner == "OBSPluginOutputFtp" || mssg.TryTimes > nbMaxRetry)
                        {
                            mssg.ID = Item.Id;
                            ListOfMessage.Add(mssg);
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
        }

        public void ExecuteDeleteAction()
        {
            try
            {
                // Nothing happens unless at least one row is checked. The user must also answer
                // Yes, which prints as "Yes" and matches "YES" after ToUpper.
                if (IsLineChecked() == false) return;
                string msgText = OPI.I18n.@_("DeleteDoc.Question");
                string caption = OPI.I18n.@_("Information");
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                MessageBoxIcon icon = MessageBoxIcon.Question;
                DialogResult result = MessageBox.Show(msgText, caption, buttons, icon);
                if (result.ToString().ToUpper() == "YES")
                {
                    // The order matters: messages are deleted first, and the list and grid are
                    // then rebuilt from what remains on the queue.
                    DeleteSelectedMessages();
                    GetMessages();
                    FillMessagesGrid();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// For each checked row, takes the message off the queue by ID. An ignored document only
        /// has its file moved back and is not put on the queue again. Other documents are resent
        /// through MSMQsender with the original label. The list and grid are reloaded afterwards.
        /// </summary>
        public void ExecuteSendAction()
        {
            try
            {
                if (IsLineChecked() == false) return;
                MessageQueue messageQueue = new MessageQueue(Qname);
                messageQueue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });

                for (int i = 0; i < messageGrid.Rows.Count; i++)
                {
                    if (messageGrid.Rows[i].Cells[0].Value != null && (bool)messageGrid.Rows[i].Cells[0].Value)
                    {
                        System.Messaging.Message mssg = new System.Messaging.Message();
                        // ReceiveById removes the message. If the ID is no longer on the queue, it
                        // throws, the outer catch ends the loop, later rows are not processed, and
                        // the grid is not reloaded.
                        mssg = messageQueue.ReceiveById(ListOfMessage[i].ID);

                        // The document comes from ListOfMessage at the same index as the grid row,
                        // not from the received body.
                        MSQDocument doc = ListOfMessage[i];

                        if (doc.IsIgnored)
                        {
                            MovetoScanFolder(doc);
                        }
                        else
                        {
                            MSMQsender mSQsender = new MSMQsender();

                            mSQsender.ResendDocumentToMSMQ(doc, mssg.Label, true, string.Empty);
                        }
                    }
                }
                GetMessages();
                FillMessagesGrid();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
        }

        private void MovetoScanFolder(MSQDocument doc)
        {
            try
            {
                // file_name keeps its leading backslash, so the concatenations below supply the
                // separator. A path with no backslash makes Substring(-1) throw, which is logged.
                var file_name = doc.File.Substring(doc.File.LastIndexOf('\\'));
                // Default case: the file is looked for in a cancel subfolder and moved up beside
                // it. For example, doc.File "C:\in\a.pdf" looks for "C:\in\cancel\a.pdf" and moves
                // it to "C:\in\a.pdf".
                string parent_path_cancel = doc.File.Substring(0, doc.File.LastIndexOf('\\')) + "\\cancel" + file_name;
                string parent_path = doc.File.Substring(0, doc.File.LastIndexOf('\\')) + file_name;

                // For these three owners, doc.File is itself the file to move, and it goes to the
                // parent of its own folder. For example, "C:\in\cancel\a.pdf" moves to
                // "C:\in\a.pdf".
                if (doc.SourceOwner == "AlveDex" || doc.SourceOwner == "VelvaTec" || doc.SourceOwner == "OBSPluginOutputFtp")
                {
                    parent_path_cancel = doc.File;
                    parent_path = new DirectoryInfo(new FileInfo(doc.File).DirectoryName).Parent.FullName + file_name;
                }

                FileInfo exportFile = new FileInfo(parent_path_cancel);
                // A missing source file is a no-op. MoveTo throws when the destination already
                // exists, and that is logged.
                if (exportFile.Exists)
                {
                    exportFile.MoveTo(parent_path);
                }

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Removes each checked message from the queue, parses its body into a Document, and
        /// deletes its file and the copy in the cancel folder. Failures on single rows are
        /// swallowed so the other rows continue. Returns true unless opening the queue or reading
        /// the grid throws.
        /// </summary>
        private bool DeleteSelectedMessages()
        {
            try
            {
                MessageQueue messageQueue = new MessageQueue(Qname);
                messageQueue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });

                for (int i = 0; i < messageGrid.Rows.Count; i++)
                {
                    if (messageGrid.Rows[i].Cells[0].Value != null && (bool)messageGrid.Rows[i].Cells[0].Value)
                    {
                        try
                        {
                            System.Messaging.Message mssg = new System.Messaging.Message();
                            mssg = messageQueue.ReceiveById(ListOfMessage[i].ID);
                            MSQDocument msgBody = OPI.ObjectXMLSerializer<MSQDocument>.XmlToObject(mssg.Body.ToString());
                            Document doc = new Document(msgBody);
                            Utility.DeleteFile(doc.File);
                            Utility.DeleteFileFromCancel(doc.File);

                        }
                        catch
                        {
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error(ex.Message, GetType(), ex);
                return false;
            }
        }

        private bool IsLineChecked()
        {
            try
            {
                for (int i = 0; i < messageGrid.Rows.Count; i++)
                {
                    // An unchecked checkbox cell holds null or false. A non-bool value makes the
                    // cast throw, and that gives false.
                    if (messageGrid.Rows[i].Cells[0].Value != null && (bool)messageGrid.Rows[i].Cells[0].Value)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error(ex.Message, GetType(), ex);
                return false;
            }
        }

        private string GetErrorMsg(string ErrorCode)
        {
            string result;
            try
            {
                // Known codes are matched in any letter case. A null ErrorCode throws at ToUpper,
                // and the catch returns it unchanged.
                string val = ErrorCode.ToUpper();
                switch (val)
                {
                    case "FTP_E1":
                        result = OPI.I18n.@_("Err_AcessFTP");
                        break;
                    case "FTP_E2":
                        result = OPI.I18n.@_("Err_UploadFTP");
                        break;
                    case "DDS":
                        result = OPI.I18n.@_("Err_DDS");
                        break;
                    case "IVI":
                        result = OPI.I18n.@_("Err_IVI");
                        break;
                    // Unknown codes are shown as they are, so raw error text still appears in the
                    // grid.
                    default:
                        result = ErrorCode;
                        break;
                }
            }
            catch
            {
                result = ErrorCode;
            }

            return result;
        }

        public void Refresh()
        {
            try
            {
                // Compares the grid's rows with all messages on the queue. The grid holds only the
                // filtered messages, so any message that is not listed makes the counts differ.
                int rows = messageGrid.Rows.Count;
                MessageQueue messageQueue = new MessageQueue(Qname);
                messageQueue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string), typeof(byte[]) });
                int msgCount = messageQueue.GetAllMessages().Length;
                if (rows != msgCount)
                {
                    // A reload only happens when nothing is checked, so the user's selection is
                    // never cleared by a refresh.
                    if (IsLineChecked() == false)
                    {
                        GetMessages();
                        FillMessagesGrid();
                    }
                }

            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error(ex.Message, GetType(), ex);
            }

        }

    }

    /// <summary>
    /// Serialized with this root name and namespace. The constructor sets every string to empty
    /// instead of null.
    /// </summary>
    [XmlRoot("OpenBeeAlfrescoSetting", Namespace = "DRADEZA", IsNullable = false)]
    public class OpenBeeAlfrescoSetting
    {
        private string _AlfrescoAdress;
        private string _AlfrescoUser;
        private string _AlfrescoPwd;
        private string _EndPointAddress;
        public OpenBeeAlfrescoSetting()
        {
            this._AlfrescoAdress = "";
            this._AlfrescoAdress = "";
            this._AlfrescoUser = "";
            this._AlfrescoPwd = "";
            this._EndPointAddress = "";
        }

        public string AlfrescoAdress
        {
            get
            {
                return this._AlfrescoAdress;
            }
            set
            {
                this._AlfrescoAdress = value;
            }
        }

        public string AlfrescoUser
        {
            get
            {
                return this._AlfrescoUser;
            }
            set
            {
                this._AlfrescoUser = value;
            }
        }

        public string AlfrescoPwd
        {
            get
            {
                return this._AlfrescoPwd;
            }
            set
            {
                this._AlfrescoPwd = value;
            }
        }

        public string EndPointAddress
        {
            get
            {
                return this._EndPointAddress;
            }
            set
            {
                this._EndPointAddress = value;
            }
        }


    }


    public class Output
    {
        public string IdModel { get; set; }
        public string DocFormat { get; set; }
        public string DocType { get; set; }
        public string DocPDFAType { get; set; }
        public string DocQuality { get; set; }

        /// <summary>
        /// XmlSerializer writes public members only, so the property below is what gets stored. Its
        /// getter turns null or empty into "false", so an empty stored value reads back as "false".
        /// </summary>
        [XmlIgnore]
        private string _addIndexesToKeywords;
        public string AddIndexesToKeywords
        {
            get
            {
                if (string.IsNullOrEmpty(_addIndexesToKeywords))
                    return "false";
                return _addIndexesToKeywords;
            }
            set
            {
                _addIndexesToKeywords = value;
            }
        }

        [XmlIgnore]
        private bool _isValide = true;
        /// <summary>
        /// Kept out of the XML. It is true by default on every new instance, including deserialized
        /// ones.
        /// </summary>
        [XmlIgnore]
        public bool IsValide { get => _isValide; set => _isValide = value; }

        /// <summary>
        /// Null unless it is set or read from XML.
        /// </summary>
        public List<string> SelectedIndexes { get; set; }

    }


    /// <summary>
    /// Classe de base des Plugins 
    /// </summary>
    public static class PluginAttributesManager
    {
        /// <summary>
        /// Set only inside autoInit, so it is never null once the class is initialized, unless
        /// autoInit's own fallback throws.
        /// </summary>
        public static PluginAttributes PluginAttributes { get; private set; }

        /// <summary>
        /// The static initializer runs autoInit once, before first use of the class, so every other
        /// member sees a loaded dictionary.
        /// </summary>
        private static int init = autoInit();

        /// <summary>
        /// Charge le fichier des propriétés des plugins
        /// </summary>
        /// <returns></returns>
        public static int autoInit()
        {
            // Returns 1 after loading the file or creating defaults when the file is absent.
            // Returns 0 when loading threw and defaults replaced it. In both default cases the
            // defaults are written to PLUGINS_FILE, which replaces an unreadable file.
            try
            {
                if (File.Exists(OBSConst.PLUGINS_FILE))
                {
                    PluginAttributes = OPI.ObjectXMLSerializer<PluginAttributes>.Load(OBSConst.PLUGINS_FILE);
                    OPI.LogFileManager.Info(string.Format("Load Plug-ins Attributes {0} -->Ok", (new FileInfo(OBSConst.PLUGINS_FILE).Name)), typeof(PluginAttributesManager));
                }
                else
                {
                    // Default order: free plugins are made visible first, then the portal flags
                    // are set from the setting files, then everything is saved.
                    PluginAttributes = new PluginAttributes();
                    initForFreePlugins(false);
                    initForDefaultOBPortal();
                    SavePlugins();
                    OPI.LogFileManager.Info(string.Format("Plug-ins attributes file was not founded {0}, the defaults attributes is loaded", OBSConst.PLUGINS_FILE), typeof(PluginAttributesManager));
                }
                return 1;
            }
            catch (Exception ex)
            {
                PluginAttributes = new PluginAttributes();
                initForFreePlugins(false);
                initForDefaultOBPortal();
                SavePlugins();
                OPI.LogFileManager.Error(string.Format("Error while reading Plug-ins attributes file {0}, the defaults attributes is loaded", OBSConst.PLUGINS_FILE), typeof(PluginAttributesManager), ex);
                return 0;
            }
        }

        /// <summary>
        /// With true, every plugin in PluginManager.Plugins gets VISIBLE set to "true". With false,
        /// only plugins marked isFree do. Nothing is ever set to "false", and other attributes are
        /// left as they are. Saves once at the end instead of once per attribute.
        /// </summary>
        public static void initForFreePlugins(bool OBS_isOBSXpress)
        {
            try
            {
                if (OBS_isOBSXpress)
                {
                    foreach (Plugin plugin in PluginManager.Plugins.Values)
                    {
                        SetAttribute(plugin.Name, OBSConst.VISIBLE, "true", false);
                    }
                }
                else
                {
                    foreach (Plugin plugin in PluginManager.Plugins.Values)
                    {
                        if (plugin.isFree == true)
                        {
                            SetAttribute(plugin.Name, OBSConst.VISIBLE, "true", false);
                        }
                    }
                }
                SavePlugins();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
            }
        }

        private static void initForDefaultOBPortal()
        {
            try
            {
                // Each portal plugin's ISCONFIGURED is "true" or "false" depending on whether its
                // setting file exists. Nothing is saved here, so the caller must call SavePlugins.
                if (File.Exists(OBSConst.DMS_SETTING_FILE))
                    SetAttribute(OBSConst.OBSPluginOutputOBPortal, OBSConst.ISCONFIGURED, "true", false);
                else
                    SetAttribute(OBSConst.OBSPluginOutputOBPortal, OBSConst.ISCONFIGURED, "false", false);

                if (File.Exists(OBSConst.DMSV4_SETTING_FILE))
                    SetAttribute(OBSConst.OBSPluginOutputOBPortalV4, OBSConst.ISCONFIGURED, "true", false);
                else
                    SetAttribute(OBSConst.OBSPluginOutputOBPortalV4, OBSConst.ISCONFIGURED, "false", false);
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
            }
        }

        /// <summary>
        /// Sauvegarde les propriétés des plugins
        /// </summary>
        public static void SavePlugins()
        {
            try
            {
                // Does nothing while the dictionary is null. Save errors are logged and not
                // rethrown.
                if (PluginAttributes != null)
                    OPI.ObjectXMLSerializer<PluginAttributes>.Save(PluginAttributes, OBSConst.PLUGINS_FILE);
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
            }
        }

        /// <summary>
        /// Vérifie si la valeur de l'attribut demandé existe
        /// </summary>
        /// <param name="pluginName"></param>
        /// <param name="attribute"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsAttributeHasValue(string pluginName, string attribute, string value)
        {
            // Attribute keys are stored upper case and the plugin name is matched exactly. Values
            // are compared ignoring case, so "True" matches a stored "TRUE". A null value throws,
            // which gives false.
            try
            {
                attribute = attribute.ToUpper();
                if (PluginAttributes.PluginsWithAttributes.ContainsKey(pluginName))
                {
                    if (PluginAttributes.PluginsWithAttributes[pluginName].ContainsKey(attribute))
                    {
                        if (PluginAttributes.PluginsWithAttributes[pluginName][attribute].ToUpper().Equals(value.ToUpper()))
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
                return false;
            }
        }

        /// <summary>
        /// Attribue une valeur à un attribut!
        /// </summary>
        /// <param name="pluginName">Nom du plugin auquel l'attribut est attribué</param>
        /// <param name="attribute">Nom de l'attribut</param>
        /// <param name="value">Valeur spécifique à attribuer à l'attribut</param>
        /// <param name="saveAfterSet">Indique si le fichier XML et les choix faits doivent être sauvegarde après l'attribution</param>
        public static void SetAttribute(string pluginName, string attribute, string value, bool saveAfterSet)
        {
            try
            {
                // Skips the write when the value already matches ignoring case. Setting "TRUE"
                // over "true" therefore keeps "true" and does not save.
                if (!IsAttributeHasValue(pluginName, attribute, value))
                {
                    attribute = attribute.ToUpper();
                    if (PluginAttributes.PluginsWithAttributes.ContainsKey(pluginName))
                    {
                        if (PluginAttributes.PluginsWithAttributes[pluginName].ContainsKey(attribute))
                        {
                            PluginAttributes.PluginsWithAttributes[pluginName][attribute] = value;
                        }
                        else
                        {
                            PluginAttributes.PluginsWithAttributes[pluginName].Add(attribute, value);
                        }
                    }
                    else
                    {
                        // When the plugin is unknown, a new inner dictionary is created for it
                        // with this single attribute.
                        OPI.XmlSerializableDictionary<string, string> oAttributesList = new OPI.XmlSerializableDictionary<string, string>();
                        oAttributesList.Add(attribute, value);
                        PluginAttributes.PluginsWithAttributes.Add(pluginName, oAttributesList);
                    }
                    // The file is saved only when requested and a change was actually made.
                    if (saveAfterSet == true)
                        SavePlugins();
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
            }
        }

        /// <summary>
        /// Obtient la valeur d'un attribut spécifique d'un plugin spécifique!
        /// </summary>
        /// <param name="pluginName">Nom du plugin, l'attribut appartient à se plugin</param>
        /// <param name="attribute">L'attribut recherché</param>
        /// <param name="value">La valeur de l'attribut</param>
        /// <returns></returns>
        public static bool GetValueOfAttribute(string pluginName, string attribute, ref string value)
        {
            try
            {
                // On a false return, value is left exactly as the caller passed it.
                attribute = attribute.ToUpper();
                if (PluginAttributes.PluginsWithAttributes.ContainsKey(pluginName))
                {
                    if (PluginAttributes.PluginsWithAttributes[pluginName].ContainsKey(attribute))
                    {
                        value = PluginAttributes.PluginsWithAttributes[pluginName][attribute];
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
                return false;
            }
        }

        /// <summary>
        /// Supprime un attribut dans une collection donnée
        /// </summary>
        /// <param name="pluginName">Le nom du plugin dans lequel il faut supprimer l'attribut</param>
        /// <param name="attribute">Le nom de l'attribut à supprimer</param>
        /// <param name="saveAfter">Est ce qu'il faut sauvegarder les plugins dans le fichier après la suppression?</param>
        public static void DeleteAttribute(string pluginName, string attribute, bool saveAfter)
        {
            try
            {
                // A missing plugin or attribute is a no-op. The save still happens whenever
                // saveAfter is true.
                attribute = attribute.ToUpper();
                if (PluginAttributes.PluginsWithAttributes.ContainsKey(pluginName))
                {
                    if (PluginAttributes.PluginsWithAttributes[pluginName].ContainsKey(attribute))
                    {
                        PluginAttributes.PluginsWithAttributes[pluginName].Remove(attribute);
                    }
                }
                if (saveAfter == true)
                    SavePlugins();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
            }
        }

        /// <summary>
        /// Supprime une collection d'attributs d'un plugin et celui ci
        /// </summary>
        /// <param name="pluginName">Le nom du plugin en question</param>
        /// <param name="saveAfter">Est ce qu'il faut sauvegarder les plugins dans le fichier après la suppression?</param>
        public static void DeletePlugin(string pluginName, bool saveAfter)
        {
            try
            {

                // Removes the plugin together with all its attributes. An unknown name is a no-op.
                if (PluginAttributes.PluginsWithAttributes.ContainsKey(pluginName))
                {
                    PluginAttributes.PluginsWithAttributes.Remove(pluginName);
                }

                if (saveAfter == true)
                    SavePlugins();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(PluginAttributesManager), ex);
            }
        }
    }

    /// <summary>
    /// Set des attributs des plugins
    /// </summary>
    [XmlRoot("PluginAttributes", Namespace = "DRADEZA", IsNullable = false)]
    public class PluginAttributes
    {
        /// <summary>
        /// The outer key is the plugin name as given. The inner key is the attribute name,
        /// upper-cased by the manager's methods, and the inner value is its string value.
        /// </summary>
        public OPI.XmlSerializableDictionary<string, OPI.XmlSerializableDictionary<string, string>> PluginsWithAttributes;
        public PluginAttributes()
        {
            PluginsWithAttributes = new OPI.XmlSerializableDictionary<string, OPI.XmlSerializableDictionary<string, string>>();
        }
    }
}
