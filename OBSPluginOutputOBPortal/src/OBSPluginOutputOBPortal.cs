/*
 * Sends queued documents to a document portal through a DmsManager, acting as an output plugin
 * whose administration form holds the index mapping. start hands each non-ignored document to
 * SendDocToPortal, which picks the mapped PortalOutput, converts mapped index values by DMS type
 * into a dictionary keyed by DMS index id, and calls the add method matching the portal version.
 * On failure the manager's LastError goes into the document, the file is copied to a Cancel folder
 * and the document is queued to MSMQ. Portal settings sit in the static
 * OBPortalManager.oOBPSetting, loaded in the constructor and reloaded when null.
 */
using DRADEZA;
using static DRADEZA.EnumModel;
using OPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Index = DRADEZA.Index;

namespace OBSPluginOutputOBPortal
{
    public class OBSPluginOutputOBPortal : PluginOutput
    {
        /// <summary>
        /// Plugin flags are fixed here, and IsConfigured stays false until Validate reads the
        /// mapping form. The three version parts come from this assembly's file version, and
        /// getVersion joins them, so file version 2.4.17 reports "2.4.17".
        /// </summary>
        public OBSPluginOutputOBPortal()
        {
            Outputs = new List<Output>();
            isAdministrable = true;
            isFree = true;
            IsToGED = true;
            IsConfigured = false;
            FriendlyName = I18n._("DMSPluginManager");
            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
            // Settings load into a static field shared by every instance, so a later load replaces
            // them for all.
            OBPortalManager.oOBPSetting = OBPortalManager.LoadOBPSettings();
        }

        /// <summary>
        /// Set only by createExecutionUI to the plugin's settings folder, with a trailing
        /// backslash.
        /// </summary>
        string _configDirectoryName;
        bool _isStarting;
        /// <summary>
        /// One manager serves all documents of a run. Its LastError carries the failure reason from
        /// SendDocToPortal back to start.
        /// </summary>
        DmsManager _dmsManager = new DmsManager();
        NotifyIcon _notifyIcon = new NotifyIcon();

        public void run()
        {
        }

        public override string getInfo()
        {
            return I18n._("OBPortalV4.PluginInfo");
        }

        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            return "";
        }

        /// <summary>
        /// Records the assembly's simple name as the plugin Name. It returns false only if reading
        /// that name throws, after logging the error.
        /// </summary>
        public override bool configure()
        {
            try
            {
                Assembly exeAssembly = Assembly.GetExecutingAssembly();
                Name = exeAssembly.GetName().Name;
                return true;
            }
            catch (Exception e)
            {
                LogFileManager.Error("configure plugin error :" + e.Message, GetType(), e);
                return false;
            }
        }

        public override void finalizePlugin(params object[] ParamCollection)
        {
        }

        public override void createInfoUI()
        {
        }

        /// <summary>
        /// Each call makes a new mapping form; FillAdminUI creates it only when none exists yet.
        /// </summary>
        public override void createAdminUI()
        {
            AdminUI = new FrmMappingPortal();
        }

        /// <summary>
        /// Fenêtre de connexion Portal.
        /// </summary>
        public override void createExecutionUI()
        {
            // Besides the connection settings form, this makes sure the plugin's settings folder
            // exists, creating it on first use.
            FrmSettings = new frmSyviRioPortalSetting();
            _configDirectoryName = OBSConst.SETTINGS_FOLDER + OBSConst.DMSV4_NAME + "\\";
            if (!Directory.Exists(_configDirectoryName))
            {
                Directory.CreateDirectory(_configDirectoryName);
            }
        }

        public override void start()
        {

        }

        public override void start(ref DocumentQueue documentQueue)
        {
            LogFileManager.Info("Debut de plugin OBSPluginOutputOBPortal", GetType());

            try
            {
                // Both cultures follow the application culture, so culture-dependent formatting
                // and parsing on this thread match it during the run.
                System.Threading.Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = Application.CurrentCulture;

                _isStarting = true;

                //traitement 
                foreach (var document in documentQueue.Queue)
                {
                    try
                    {
                        // Documents already marked ignored are skipped without notification or
                        // logging.
                        if (!document.IsIgnored)
                        {
                            if (SendDocToPortal(document))
                            {
                                Utility.DisplayNotifyIcon(I18n._("OBSPluginOutputOBPortal.msg.OBPDocumentArchived1"), true);
                                LogFileManager.Info($"OutPutDMS5 REST-->Sending Success : DMSAdress/Document/WorkFlow/Index : {OBPortalManager.oOBPSetting.DbUser}/{document.File.Name}/{document.WorkflowName}/{Utility.GetDocumentIndexeToString(document.Indexes)}", GetType());
                            }
                            else
                            {
                                // LastError is copied before the Cancel copy and the MSMQ send, so
                                // the queued message carries the reason set by SendDocToPortal.
                                document.MSQErrorMsg = _dmsManager.LastError;
                                LogFileManager.Error($"Problème d'ajout de document :{document.MSQErrorMsg}", GetType());
                                Utility.DisplayNotifyIcon(I18n._("OBSPluginOutputOBPortal.msg.OBPDocumentNotArchived1"), false);
                                IgnoredDocument(document);
                                MSMQsender msmqSender = new MSMQsender();
                                msmqSender.SendDocumentToMSMQ(document, OBSConst.OBSPluginOutputOBPortal, document.MSQErrorMsg);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogFileManager.Error("Error Sending document : ", GetType(), e);
                    }

                }//end foreach

            }
            catch (Exception ex)
            {
                LogFileManager.Error("start plugin error :" + ex.Message, GetType(), ex);
            }

            LogFileManager.Info("Fin de plugin DMS4", GetType());
        }

        public override void stop()
        {
            _isStarting = false;
        }

        /// <summary>
        /// Returns the portal add call's result. Every other way out returns false with LastError
        /// set to a key: DocumentTypeNotMapped when no output or type matches, and RestException
        /// when something throws outside the per-index handling.
        /// </summary>
        private bool SendDocToPortal(Document document)
        {
            try
            {
                LogFileManager.Info("Début de l'envoi sur le Portal Rest", GetType());
                Dictionary<string, string> values = new Dictionary<string, string>();
                // With exactly one output and no LAD model id on the document, that output is
                // used; otherwise it takes the output whose IdModel equals the document's
                // IdLadModel. The as cast gives null for a non-PortalOutput, which ends in
                // DocumentTypeNotMapped.
                var model = Outputs.Count == 1 && string.IsNullOrEmpty(document.IdLadModel) ? Outputs[0] as PortalOutput :
                            Outputs.FirstOrDefault(o => o.IdModel == document.IdLadModel) as PortalOutput;
                if (model != null)
                {
                    var type = model.IdDocumentType.ToString();

                    // The manager and the shared settings are rebuilt only when null; existing
                    // instances are reused.
                    if (_dmsManager == null)
                        _dmsManager = new DmsManager();

                    if (OBPortalManager.oOBPSetting == null)
                        OBPortalManager.oOBPSetting = OBPortalManager.LoadOBPSettings();

                    // The portal version decides both list handling and which add call is used.
                    // Versions 6.6.1 (60601) and above use AddDocumentV3.
                    int portalVersion = _dmsManager.GetVersion();
                    // An empty document type id stops here with DocumentTypeNotMapped, and nothing
                    // is sent.
                    if (string.IsNullOrEmpty(type))
                    {
                        _dmsManager.LastError = "GESCOMCommon.Portal.PortalRest.DocumentTypeNotMapped";
                        return false;
                    }
                    // SYS and OCR indexes are never sent. The others are sent only when they carry
                    // a ModelIndex and the output maps a DMS index with the same name.
                    foreach (Index index in document.Indexes.FindAll(index => index.Type != "SYS" && index.Type != "OCR"))
                    {
                        try
                        {
                            if (index.ModelIndex != null)
                            {
                                Index modelIndex = new Index(model.Indexes.FirstOrDefault(i => i.Name == index.Name));
                                if (modelIndex.DMSIndex != null)
                                {
                                    // Keys are DMS index ids. Dictionary.Add throws on a repeated
                                    // id, which the per-index catch logs, so only the first index
                                    // with that id is kept.
                                    var id = modelIndex.DMSIndex.ID;
                                    string value = index.Value;
                                    var inputType = modelIndex.DMSIndex.DMSType.ToString();
                                    // Only the date check ignores case; the other type names below
                                    // are compared exactly.
                                    if (inputType.ToLower().Equals(DMSType.DATE.ToString().ToLower()))
                                    {
                                        // Dates not coming from SQL are reformatted using the
                                        // index's INDEX_FORMAT property. SQL dates go through
                                        // ParseDate instead, which rewrites the value in place.
                                        if (index.Type.ToLower() != "IndexFromSql".ToLower())
                                        {
                                            string format = index.Properties["INDEX_FORMAT"];
                                            if (IndexAPI.PredefinedDateFormat.Contains(format))
                                            {
                                                // A predefined format loses its first six characters
                                                // and its last one, then is uppercased; a
                                                // 20-character entry keeps the 13 characters from
                                                // position 6 to 18.
                                                format = format.Substring(6, format.Length - 7);
                                                format = format.ToUpper();
                                            }
                                            values.Add(id, Utility.GetDateFromFormat(format, value));
                                        }
                                        else
                                        {
                                            Utility.ParseDate(ref value);
                                            values.Add(id, value);
                                        }
                                    }
                                    else if (inputType.Equals(DMSType.SIMPLE_LIST.ToString()) && !string.IsNullOrEmpty(id))
                                    {
                                        //On crée la liste au cas où ces elements n'existes pas.
                                        string listID = _dmsManager.GetIdIndexList(type, id);
                                        if (portalVersion >= 60601)
                                            values.Add(id, value);
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(listID))
                                                _dmsManager.UpdateListItems(listID, value);
                                            values.Add(id, value);
                                        }
                                    }
                                    else
                                    {
                                        if (inputType.Equals(DMSType.DECIMAL.ToString()) && !string.IsNullOrEmpty(id) &&
                                                   index.Type.ToLower() != "IndexFromSql".ToLower())
                                        {
                                            // Values produced by the LAD manager are normalised
                                            // using the decimal separator saved on the matching
                                            // LAD index of the document's model.
                                            if (index.PluginProducer.ToLower().Trim() == "lad manager")
                                            {
                                                Model objModel = null;
                                                IndexLAD objIndexLAD = null;
                                                objModel = Utility.GetModelSettings(document.IdLadModel);
                                                if (objModel != null)
                                                {
                                                    objIndexLAD = objModel.IndexesLad.FirstOrDefault(i => i.Name == index.Name);
                                                    if (objIndexLAD != null && objIndexLAD.Options != null && objIndexLAD.Options.Any())
                                                    {
                                                        var savedDecimalSeparator = objIndexLAD.Options.FirstOrDefault(i => i.Name == DRADEZA.IndexAPI.LadIndexDecimalSeparator);
                                                        // With a comma separator, dots and "s" are dropped
                                                        // and the comma becomes a dot, so "1.234,5" gives
                                                        // "1234.5". Otherwise "s" and commas are dropped, so
                                                        // "1,234.5" gives "1234.5".
                                                        if (savedDecimalSeparator.Value == ",")
                                                            value = value.Replace(".", "").Replace("s", "").Replace(",", ".");
                                                        else
                                                            value = value.Replace("s", "").Replace(",", "");
                                                    }
                                                }

                                            }
                                            // Spaces are removed from every non-SQL decimal, LAD
                                            // or not, so "1 234.5" becomes "1234.5".
                                            value = value.Replace(" ", "");
                                        }
                                        else if (inputType.Equals(DMSType.INTEGER.ToString()) && !string.IsNullOrEmpty(id) &&
                                             index.Type.ToLower() == "IndexFromSql".ToLower())
                                            Utility.ValidateNumber(ref value);
                                        else if (inputType.Equals(DMSType.DECIMAL.ToString()) && !string.IsNullOrEmpty(id)
                                            && index.Type.ToLower() == "IndexFromSql".ToLower())
                                        {
                                            // SQL decimals are validated in place and then switch
                                            // dots to commas, so "12.5" becomes "12,5", the
                                            // opposite direction of the LAD branch.
                                            Utility.ValidateDecimal(ref value);
                                            value = value.Replace(".", ",");
                                        }

                                        // Every type other than date and simple list lands here,
                                        // converted or not, but only when the DMS index id is
                                        // non-empty.
                                        if (!string.IsNullOrEmpty(id))
                                        {
                                            values.Add(id, value);
                                        }
                                    }

                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            // A failing index is logged and skipped, and the document is still
                            // sent with the remaining values.
                            LogFileManager.Error(ee.Message, GetType());
                            continue;
                        }
                    }
                    for (int i = 0; i < values.Count; i++)
                    {
                        LogFileManager.Info("key : " + values.ElementAt(i).Key + " - value : " + values.ElementAt(i).Value, GetType());
                    }
                    // From version 60601 the FileInfo itself is passed to AddDocumentV3; older
                    // portals get the full path through AddDocumentV2. Both use the file name
                    // without extension as the document name.
                    return portalVersion >= 60601 ? _dmsManager.AddDocumentV3(document.File, values, type, Path.GetFileNameWithoutExtension(document.File.Name), "") :
                        _dmsManager.AddDocumentV2("", Path.GetFileNameWithoutExtension(document.File.Name), document.File.FullName, values, string.Empty, string.Empty, type);
                }
                // Reached when no PortalOutput matched the document.
                _dmsManager.LastError = "GESCOMCommon.Portal.PortalRest.DocumentTypeNotMapped";
                return false;
            }
            catch (Exception e)
            {
                // Exceptions outside the per-index loop, including those from the add calls, end
                // here with false.
                _dmsManager.LastError = "GESCOMCommon.Portal.PortalRest.RestException";
                LogFileManager.Error("Problème envoi sur le Portal Rest", GetType(), e);
            }
            return false;
        }

        /// <summary>
        /// Creates the mapping form if needed, then wires this plugin and its input type into the
        /// view model before InitDataMapping, and sets the checked plugins' index list only
        /// afterwards. On an exception the input type is set again and the output format is forced
        /// to PDF.
        /// </summary>
        public override void FillAdminUI()
        {
            try
            {
                if (AdminUI == null)
                    createAdminUI();
                (AdminUI as FrmMappingPortal).MappingViewModel.ObsPluginOutputObPortal = this;
                (AdminUI as FrmMappingPortal).MappingViewModel.DocFormatInput = this.InputType;
                (AdminUI as FrmMappingPortal).MappingViewModel.InitDataMapping();
                (AdminUI as FrmMappingPortal).MappingViewModel.ListIndexInCheckedPlugins = ListIndex;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                (AdminUI as FrmMappingPortal).MappingViewModel.DocFormatInput = InputType;
                (AdminUI as FrmMappingPortal).MappingViewModel.SelectedDocFormatOutputModel.FormatOutput = "PDF";
            }
        }

        public void Validate()
        {
            // IsConfigured is cleared first, so if the mapping form is missing or of another type,
            // the resulting exception leaves the plugin unconfigured.
            IsConfigured = false;
            try
            {
                IsConfigured = (AdminUI as FrmMappingPortal).MappingViewModel.IsConfiguredPlugin;
            }
            catch (Exception e)
            {
                LogFileManager.Error("btnValider_Click", GetType(), e);
            }
        }

        /// <summary>
        /// copie des document dans le dossier CANCEL en cas de problème d'ajout des document
        /// </summary>
        /// <param name="doc"></param>
        public void IgnoredDocument(Document doc)
        {
            try
            {
                // The Cancel folder sits beside the source file and is created on demand. The
                // source itself is copied, not moved.
                var dir = new DirectoryInfo(Path.GetDirectoryName(doc.File.FullName) + "\\Cancel\\");
                if (!dir.Exists)
                    dir.Create();
                // An .xps file is copied under its base name with a .pdf extension and no
                // renaming. File.Copy without overwrite throws if that name exists, and the
                // exception is only logged.
                if (doc.File.FullName.ToLower().EndsWith(".xps"))
                {
                    System.IO.File.Copy(doc.File.FullName, dir.FullName + doc.File.Name.Remove(doc.File.Name.Length - 4, 4) + ".pdf");
                }
                else
                {
                    var destinationFile = dir.FullName + Path.GetFileNameWithoutExtension(doc.File.Name);
                    // When the name is taken, a counter is appended before the extension: with
                    // scan.tif present, scan0.tif, scan1.tif and so on are tried until one is
                    // free.
                    if (System.IO.File.Exists(destinationFile + doc.File.Extension))
                    {
                        int i = 0;
                        while (System.IO.File.Exists(destinationFile + i + doc.File.Extension))
                            i++;
                        destinationFile = destinationFile + i + doc.File.Extension;
                    }
                    else
                        destinationFile = destinationFile + doc.File.Extension;

                    System.IO.File.Copy(doc.File.FullName, destinationFile);
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("IgnoredDocument", GetType(), e);
            }
        }

        /// <summary>
        /// Reports true only when the plugin is administrable and its workspace folder holds at
        /// least one .setting file. A missing folder is created and counts as not administered, and
        /// errors give false.
        /// </summary>
        public override bool isAdministrated()
        {
            try
            {
                if (isAdministrable)
                {
                    string path = OBSConst.OBS_WORKSPACE_FOLDER + OBSConst.DMSV4_NAME + "\\";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                        return false;
                    }
                    else
                    {
                        return (Directory.GetFiles(path, "*.setting").Length != 0);
                    }
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                LogFileManager.Error("isAdministrated", GetType(), e);
                return false;
            }
        }

        public override void afterActivation()
        {
        }

        public override void afterDesactivation()
        {
        }

        /// <summary>
        /// The output type is filled only when there is exactly one output, otherwise it is an
        /// empty string. If reading the shared settings throws, the error is logged and whatever
        /// was already added is returned.
        /// </summary>
        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            XmlSerializableDictionary<string, string> SpecificInformation = new XmlSerializableDictionary<string, string>();
            try
            {
                SpecificInformation.Add(OBSConst.OUTPUT_TYPE, Outputs.Count == 1 ? Outputs[0].DocFormat : "");
                SpecificInformation.Add(OBSConst.OUTPUT_LOCATION_SPEC, OBPortalManager.oOBPSetting.DbAdress);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            return SpecificInformation;
        }
    }
}
