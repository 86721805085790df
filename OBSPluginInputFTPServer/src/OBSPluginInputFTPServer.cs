/*
 * Polls an FTP folder for files whose extension matches a configured filter. Each match is
 * downloaded into a local temporary folder, deleted from the server and wrapped as a Document
 * tagged with the current workflow and with indexes built from the plugin's list. Settings are
 * entered in frmFtpServerSettings: btnValidate_Click checks the fields, stores them in Config with
 * the password encrypted, and tests a connection before marking the plugin configured; FillAdminUI
 * reads Config back into the form. Both start overloads call GetFilesFromDirectory, which rebuilds
 * an FTP client from Config on every call, and then either enqueue the documents or hand them to
 * the runtime; finalizePlugin must supply the workflow before a scan.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using System.Collections.Generic;
using System.IO;
using System.Threading;
namespace OBSPluginInputFTPServer
{

    /// <summary>
    /// Classe principale du plugin d'entrée Ftp
    /// </summary>
    public class OBSPluginInputFTPServer : PluginInput
    {
        /// <summary>
        /// Settings dialog built on demand by createAdminUI; btnValidate_Click, IsValidSetting and
        /// FillAdminUI all read or write its uctFtpSettings control, so they need it to exist.
        /// </summary>
        public frmFtpServerSettings frmFtpSettings;
        /// <summary>
        /// Documents gathered by the latest scan; each start overload replaces it with a new list
        /// before calling GetFilesFromDirectory.
        /// </summary>
        private List<Document> listDoc;
        /// <summary>
        /// Set only by finalizePlugin; GetFilesFromDirectory reads its Name for every matching
        /// file, so a scan before that call throws and is logged.
        /// </summary>
        Workflow wf;

        public OBSPluginInputFTPServer() : base() {
            try {
                // Config starts empty, so until settings are validated any key lookup in the other
                // methods throws and ends up in their catch blocks.
                Config = new XmlSerializableDictionary<string, string>();
            Constraints.Add("WorkflowNameLenght", "40");

            isAdministrable = false;
            isFree = true;
            IsConfigured = false;
            FriendlyName = "FTP Server Manager";

            // The three version parts come from the file version of this assembly; a file version
            // of 3.2.1 makes getVersion return "3.2.1".
            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;

            }catch(Exception e) {
                LogFileManager.Error("", GetType(), e);
            }

        }

        public override void createAdminUI() {
            try {
                frmFtpSettings = new frmFtpServerSettings();
                // The click handlers are attached here, so the plugin performs validation and
                // cancellation while the form itself only handles appearance.
                frmFtpSettings.BtnValidate.Click += new EventHandler(btnValidate_Click);
                frmFtpSettings.BtnCancel.Click += new EventHandler(btnCancelWorkflow_Click);
                AdminUI = frmFtpSettings;
            } catch (Exception e) {

                LogFileManager.Error("", GetType(), e);
            }         
        }

        private bool IsValidSetting()
        { 
            try {
                // Only server, user, filter and folder must be non-empty; port, password, encoding
                // and the two flags are not checked. Any exception, such as the form not having
                // been created, counts as invalid.
                return (frmFtpSettings.uctFtpSettings.FtpServer != "" &&
                    frmFtpSettings.uctFtpSettings.FtpUser != "" &&
                    frmFtpSettings.uctFtpSettings.Filter != "" &&
                    frmFtpSettings.uctFtpSettings.CurrentPath != "");
            }
            catch (Exception e) {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }
        private void btnCancelWorkflow_Click(object sender, EventArgs e)
        {
            // Cancelling reports a negative result and leaves Config and IsConfigured as they
            // were.
            dialogResult = false;
            frmFtpSettings.Close();
        }
        
        /// <summary>
        /// Permet de valider les paramètres du FTP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                frmFtpSettings.uctFtpSettings.Cursor = Cursors.WaitCursor;
                // Reset first so that any failed or abandoned validation leaves the plugin
                // unconfigured.
                IsConfigured = false;
                if (IsValidSetting())
                {
                    // Only the encrypted form is kept in Config; the plain password from the form
                    // goes straight to the test client below.
                    String test = Utility.EncryptString(frmFtpSettings.uctFtpSettings.FtpUserPwd);
                    // A new dictionary replaces the previous settings as a whole, so the "path"
                    // key added earlier is dropped until a test succeeds again. The encoding is
                    // saved by its upper-cased web name, for example "utf-8" becomes "UTF-8",
                    // which Encoding.GetEncoding accepts back.
                    Config = new XmlSerializableDictionary<string, string> {
                {"ipFTPServer", frmFtpSettings.uctFtpSettings.FtpServer},
                {"loginFTP", frmFtpSettings.uctFtpSettings.FtpUser},
                {"passwordFTP", test },
                {"folder", frmFtpSettings.uctFtpSettings.CurrentPath},
                {"format", frmFtpSettings.uctFtpSettings.Filter},
                {"ftpEncoding", frmFtpSettings.uctFtpSettings.EncodingFtp.WebName.ToUpper()},
                {"ftpPort", frmFtpSettings.uctFtpSettings.FtpPort},
                {"ftpEnableSSl", frmFtpSettings.uctFtpSettings.FtpEnableSSl.ToString() },
                {"usePassive", frmFtpSettings.uctFtpSettings.UsePassiveIsChecked.ToString()}
            };
                    // SSL and encoding are parsed back from the strings just stored, with the same
                    // fallbacks GetFilesFromDirectory uses, so the test runs with the values a
                    // later scan will derive.
                    var ftpEnableSSl = (Config.ContainsKey("ftpEnableSSl") && !String.IsNullOrEmpty(Config["ftpEnableSSl"]) ? Boolean.Parse(Config["ftpEnableSSl"]) : false);
                    var encoding = (Config.ContainsKey("ftpEncoding") && !String.IsNullOrEmpty(Config["ftpEncoding"]) ? System.Text.Encoding.GetEncoding(Config["ftpEncoding"]) : System.Text.Encoding.Default);
                    FTPclient ftpclient = new FTPclient(Config["ipFTPServer"],
                                                          Config["loginFTP"],
                                                          frmFtpSettings.uctFtpSettings.FtpUserPwd, ftpEnableSSl,
                                                          Config["ftpPort"],
                                                          encoding,
                                                          Config["folder"], Convert.ToBoolean(Config["usePassive"]));
                    if (TestFtpConnection(ftpclient))
                    {
                        Config.Add("path", (Config["ipFTPServer"] + "," +
                                                                Config["loginFTP"] + "," +
                                                                Config["passwordFTP"] + "," +
                                                                Config["folder"]).ToUpper());
                        IsConfigured = true;

                    }
                    else
                    {
                        //Validating the options entered
                        MessageBox.Show(I18n._("FrmOpenAPI.msg.VerifyFTPParameter"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A failed connection test keeps the dialog open so the user can correct
                        // the fields; returning here skips setting dialogResult, while the finally
                        // block still restores the cursor.
                        frmFtpSettings.uctFtpSettings.Cursor = Cursors.Default;
                        return;
                    }

                    frmFtpSettings.Close();
                }
                else
                {
                    //Validating the options entered
                    MessageBox.Show(I18n._("FrmOpenAPI.msg.VerifyFormFields"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while building or testing the settings is logged and leaves
                // the plugin unconfigured.
                LogFileManager.Error("", GetType(), ex);
                IsConfigured = false;
            }
            finally
            {
                frmFtpSettings.uctFtpSettings.Cursor = Cursors.Default;
            }
           // Reached after a successful close, after the field-check message and after a logged
           // exception, but not after a failed connection test, which returned above.
           this.dialogResult = true;
        }

        /// <summary>
        /// Recupere les fichiers du FTP et les place dans la file de documents
        /// </summary>
        /// <param name="documentQueue"></param>
        public override void start(ref DocumentQueue documentQueue)
        {
            try {
                // Both thread cultures are set to the plugin's Culture before scanning, so
                // culture-sensitive lookups and formatting on this thread follow it.
                Thread.CurrentThread.CurrentUICulture = Culture;
                Thread.CurrentThread.CurrentCulture = Culture;
                listDoc = new List<Document>();
                // Fills listDoc; errors are logged inside it, so the queue receives whatever
                // documents were collected before a failure.
                GetFilesFromDirectory();
                foreach (Document doc in listDoc)
                { // One file by one file
                    documentQueue.Queue.Enqueue(doc);
                }
            } catch (Exception e) {
                LogFileManager.Error("", GetType(), e);
            }
        }

        public override void start()
        {
            try {
                Thread.CurrentThread.CurrentUICulture = Culture;
                Thread.CurrentThread.CurrentCulture = Culture;
                // The polling timer is stopped so another tick cannot begin an overlapping scan.
                // It is restarted here only when nothing was found or an error occurred, and is
                // left stopped once files go to sendFilesToRunTime.
                observer.timerInput.Stop();
            listDoc = new List<Document>();

            //Aller chercher les fichiers
            GetFilesFromDirectory();

            //send to tasks
            if (listDoc.Count > 0)
            {
                sendFilesToRunTime(listDoc);
            }
            else
            {
                observer.timerInput.Start();
            }
            } catch (Exception e) {
                LogFileManager.Error("", GetType(), e);
                observer.timerInput.Start();
            }
        }

        private void GetFilesFromDirectory()
        {
            try {
                // The client is rebuilt from Config on each scan. A missing key such as
                // "ipFTPServer" throws, and the catch below logs it with listDoc left empty. An
                // absent or empty SSL flag means no SSL; an absent or empty encoding falls back to
                // Encoding.Default.
                var UseSSL = (Config.ContainsKey("ftpEnableSSl") && !String.IsNullOrEmpty(Config["ftpEnableSSl"]) ? Boolean.Parse(Config["ftpEnableSSl"]) : false);
            var encoding = (Config.ContainsKey("ftpEncoding") && !String.IsNullOrEmpty(Config["ftpEncoding"]) ? System.Text.Encoding.GetEncoding(Config["ftpEncoding"]) : System.Text.Encoding.Default);
            // The stored password is decrypted only here, just before the client needs it.
            string Password = Utility.DecryptString(Config["passwordFTP"]);
            FTPclient ftpclient = new FTPclient(Config["ipFTPServer"],
                                                  Config["loginFTP"], Password, UseSSL,
                                                  Config["ftpPort"],
                                                  encoding,
                                                  Config["folder"],
                                                  Convert.ToBoolean(Config["usePassive"]));

            // Only files are kept from the detailed listing of the client's current directory.
            FTPdirectory fileListingFTP = ftpclient.ListDirectoryDetail(ftpclient.CurrentDirectory).GetFiles();

            // The temporary folder is created on demand so downloads have somewhere to land.
            if (!Directory.Exists(OBSConst.OBS_FOLDER_TEMPO)) {
                Directory.CreateDirectory(OBSConst.OBS_FOLDER_TEMPO);
            }
            // A single trailing separator is forced so the prefix test below cannot match a
            // sibling folder such as "TEMPO2" when the root is "TEMPO".
            // The platform's separator ends it: GetFullPath gives "/" paths under Mono.
            string tempFolderRoot = Path.GetFullPath(OBSConst.OBS_FOLDER_TEMPO).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            
            foreach (FTPfileInfo file in fileListingFTP)
            {
                // The filter is matched case-insensitively as a substring of the extension, so
                // "TIF" accepts both tif and tiff extensions.
                if (file.Extension.ToUpper().Contains(Config["format"].ToUpper()))
                {
                    //Download the file into the local temporary directory
                    string localPath = Path.GetFullPath(OBSConst.OBS_FOLDER_TEMPO + "\\" + file.Filename);
                    // A name that resolves outside the temporary folder, or to the folder itself,
                    // is logged and skipped. It stays on the server because the download and
                    // delete below are never reached.
                    if (localPath.Length <= tempFolderRoot.Length ||
                        !localPath.StartsWith(tempFolderRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        LogFileManager.Info(String.Format("Input FTPServer--> Ignored file name : [{0}]", file.Filename), GetType());
                        continue;
                    }
                    FileInfo Downloadfile = new FileInfo(localPath);
                    ftpclient.Download(file, Downloadfile, true);

                    //as the file is downloaded delete it on the FTP server
                    ftpclient.FtpDelete(file.FullName);

                    // The document points at the downloaded local file, since the server copy has
                    // just been deleted.
                    Document doc = new Document(new FileInfo(Downloadfile.FullName));
                    doc.Indexes = new List<Index>();
                    // Each document gets a new list holding a new Index built from each entry of
                    // ListIndex, in the same order.
                    for (int i = 0; i < ListIndex.Count; i++)
                    {
                        doc.Indexes.Add(new Index(ListIndex[i]));
                    }
                    // If finalizePlugin has not set wf, this throws and the catch below ends the
                    // scan; documents already added stay in listDoc.
                    doc.WorkflowName = wf.Name;
                    LogFileManager.Info(String.Format("Input FTPServer--> Host/User/Document/WorkFlow : [{0}/{1}/{2}/{3}",
                                                            ftpclient.Hostname,
                                                            ftpclient.Username,
                                                            doc.File.Name,
                                                            doc.WorkflowName),
                                                            GetType());

                    listDoc.Add(doc);                    
                }
            }
            } catch (Exception e) {
                // Any failure while connecting, downloading or deleting stops the loop; files not
                // yet reached stay on the server for a later scan.
                LogFileManager.Error("", GetType(), e);
            }
        }

        /// <summary>
        /// Nothing to release here, since each scan creates its FTP client as a local variable.
        /// </summary>
        public override void stop(){}

        public override string getInfo(){
            return I18n._("OBSPluginInputFTPServer.msg.PluginInfo");
        }

        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            // The path is built by plain concatenation of BIN_FOLDER, the assembly name and
            // ".dll".
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name.ToString() + ".dll"));
        }

        public override bool configure()
        {
            try {
                Assembly asm = Assembly.GetExecutingAssembly();
            // The plugin's Name is taken from the assembly name; the method returns false only if
            // reading it throws.
            Name = asm.GetName().Name;
            return true;
            } catch (Exception e) {
                LogFileManager.Error(e.Message ?? "", GetType(), e);
                return false;
            }
        }

        public override void FillAdminUI()
        {
            // The form is created on demand, so this can be called before createAdminUI.
            if (AdminUI == null) {
                createAdminUI();
            }
            try {
                String Password = "";
                // The stored password is decrypted only when Utility reports it as encrypted;
                // otherwise the form shows an empty password.
                if (Config.ContainsKey("passwordFTP") && Utility.IsPwdCrypted(Config["passwordFTP"])){
                       Password = Utility.DecryptString(Config["passwordFTP"]);
                }
                    // These four keys are read without a ContainsKey check, so a Config lacking
                    // them, as before the first validation, throws and falls to the catch, which
                    // fills in defaults.
                    frmFtpSettings.uctFtpSettings.FtpServer = Config["ipFTPServer"];
                    frmFtpSettings.uctFtpSettings.FtpUser = Config["loginFTP"];
                    frmFtpSettings.uctFtpSettings.FtpUserPwd = Password;
                    frmFtpSettings.uctFtpSettings.CurrentPath = Config["folder"];
                    frmFtpSettings.uctFtpSettings.Filter = Config["format"];
                    // Optional keys fall back to defaults: Encoding.Default, port "21", SSL off
                    // and OBSConst.DEFAULT_FTP_USEPASSIVE.
                    if (Config.ContainsKey("ftpEncoding")) {
                        frmFtpSettings.uctFtpSettings.EncodingFtp = System.Text.Encoding.GetEncoding(Config["ftpEncoding"]);
                    } else {
                        frmFtpSettings.uctFtpSettings.EncodingFtp = System.Text.Encoding.Default;
                    }
                    //port
                    if (Config.ContainsKey("ftpPort")) {
                        frmFtpSettings.uctFtpSettings.FtpPort = Config["ftpPort"];
                    } else {
                        frmFtpSettings.uctFtpSettings.FtpPort = "21";
                    }
                    if (Config.ContainsKey("ftpEnableSSl")) {
                        // TryParse yields false when the stored text is not a boolean, so a
                        // malformed flag shows as unchecked.
                        bool b; Boolean.TryParse(Config["ftpEnableSSl"], out b);
                        frmFtpSettings.uctFtpSettings.FtpEnableSSl = b;
                    } else {
                        frmFtpSettings.uctFtpSettings.FtpEnableSSl = false;
                    }

                    if (Config.ContainsKey("usePassive")) {
                        bool usePassive;
                        Boolean.TryParse(Config["usePassive"], out usePassive);
                    frmFtpSettings.uctFtpSettings.UsePassiveIsChecked = usePassive;
                    } else {
                    frmFtpSettings.uctFtpSettings.UsePassiveIsChecked = OBSConst.DEFAULT_FTP_USEPASSIVE;
                }
            }
            catch (Exception e) {
                // After a failure the form shows empty connection fields, the filter "TIF", the
                // default encoding, port "21" and SSL off.
                LogFileManager.Error(e.Message ?? "", GetType(), e);
                frmFtpSettings.uctFtpSettings.FtpServer = "";
                frmFtpSettings.uctFtpSettings.FtpUser = "";
                frmFtpSettings.uctFtpSettings.FtpUserPwd = "";
                frmFtpSettings.uctFtpSettings.CurrentPath = "";
                frmFtpSettings.uctFtpSettings.Filter = "TIF";
                frmFtpSettings.uctFtpSettings.EncodingFtp = System.Text.Encoding.Default;
                //port
                frmFtpSettings.uctFtpSettings.FtpPort = "21";
                frmFtpSettings.uctFtpSettings.FtpEnableSSl = false;
            }
        }
                      
      
        /// <summary>
        /// Returns false instead of throwing, so btnValidate_Click treats a connection error the
        /// same as a refused connection.
        /// </summary>
        public bool TestFtpConnection(FTPclient fTPclient) {
            try {
                return fTPclient.CheckFtpConnection();
            } catch (Exception e) {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }

        public override void finalizePlugin(params object[] ParamCollection)
        {
            try {
                // Only the first argument is used and it must be a Workflow; a wrong type or an
                // empty array is logged and leaves wf unchanged.
                wf = (Workflow)ParamCollection[0];
            }catch(Exception e) {
                LogFileManager.Error(e.Message ?? "", GetType(), e);
            }
        }

        public override void createInfoUI()
        {
            // aucune UI de Info
        }

        public override void createExecutionUI()
        {
            // aucune UI d'execution
        }

        public override bool isAdministrated()
        {
            try {
                // Delegates to PluginAPI; an exception there counts as not administrated.
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception ex) {
                LogFileManager.Error("", GetType(), ex);
                return false;
            }
        }

        public override void afterActivation()
        {
        }

        public override void afterDesactivation()
        {
        }

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            // The dictionary is returned even on failure, so a caller may receive it empty, or
            // holding only the input type if "ipFTPServer" is missing.
            XmlSerializableDictionary<string, string> specificFields = new XmlSerializableDictionary<string, string>();
            try {
                specificFields.Add(OBSConst.INPUT_TYPE, Config["format"]);
                specificFields.Add(OBSConst.INPUT_LOCATION_SPEC, Config["ipFTPServer"]);
            }
            catch (Exception ex) {
                LogFileManager.Error("", GetType(), ex);
            }
            return specificFields;
        }
    }
}
