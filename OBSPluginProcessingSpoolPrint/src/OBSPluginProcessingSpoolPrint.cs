/*
 * Implements a processing plugin that fills document indexes from the Keywords entry of each PDF's
 * metadata, split on a separator chosen per spool type. In the admin dialog the user picks a spool
 * type. BtnValidateClick checks its index names against Index Manager Pro indexes and stores the
 * type and separator in Config. It then replaces the "SpoolPrint" entries in the shared
 * PluginAPI.ListIndex with one mandatory index per non-blank IndexN field and rechecks the portal
 * output mappings. At run time, start reads the separator once, splits each queued document's
 * keywords and writes them in order into its SpoolPrint indexes. Documents whose counts differ are
 * flagged and forwarded. Failures in processing and configuration are logged and swallowed rather
 * than thrown.
 */
using DRADEZA;
using OPI;
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using iTextSharp.text.pdf;
using System.Threading;
using System.Linq;

namespace OBSPluginProcessingSpoolPrint
{
    public class OBSPluginProcessingSpoolPrint : PluginProcessing
    {
        /// <summary>
        /// Created by createAdminUI. FillAdminUI and the click handlers use it, so they rely on
        /// createAdminUI having run.
        /// </summary>
        public FrmSpoolPrint frmSpoolPrint;
        /// <summary>
        /// The spool type chosen in the dialog. AddIndexes and CommonIndexes read its Type and
        /// Index1 to Index10 fields, so BtnValidateClick sets it before calling them.
        /// </summary>
        private SpoolType _spoolType;
        /// <summary>
        /// Set from Config at the start of each run. It is used both to split keywords and as the
        /// value stored on each document.
        /// </summary>
        private char _spoolSeparator;

        public OBSPluginProcessingSpoolPrint()
        {
            try
            {
                // Starts with an empty Config and IsConfigured false. BtnValidateClick later fills
                // Config with the "SpoolType" and "SpoolSeparator" keys that FillAdminUI and
                // GetSeparatorChar read.
                Config = new XmlSerializableDictionary<string, string>();
                isAdministrable = true;
                isFree = false;
                // Input formats this plugin refuses. PDF is not among them, and start opens every
                // document with a PDF reader.
                NotAuthorizedInput = new List<string> { "TIF", "JPG", "XPS", "PS" };
                IsConfigured = false;
                IsAfterIndexing = false;
                FriendlyName = "Spool Manager";

                //Propriétés que l'on doit avoir sur chaque plugin
                OBS_ProductID = 11;
                // The version parts come from the file version of this assembly. getVersion joins
                // them as major.minor.build, for example 2.1.5.
                OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
                OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
                OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
                OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
                OBS_ProductEncryptionKey = "<product-encryption-key>";
                OBS_ProductPersistenceKey = "{9F4341D9-A1D0-4496-9553-8854CD40F843}";
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
        }

        public override List<string> getInputTypes()
        {
            //Le plugin ne fait pas de transformation de format et agit sur le fichier
            return new List<string>();
        }

        public override List<string> getOutputTypes()
        {
            //Le plugin ne fait pas de transformation de format et agit sur le fichier
            return new List<string>();
        }

        public override void setInputTypes(List<string> liste)
        {
        }

        public override void setOutputTypes(List<string> liste)
        {
        }

        public override string getInfo()
        {
            return I18n._("ProcessingSpoolPrint.msg.PluginInfo");
        }

        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            // Looks for a DLL named after this assembly in OBSConst.BIN_FOLDER rather than using
            // the loaded assembly's own location.
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name + ".dll"));
        }
        /**
         * <summary>
         * méthode qui indique si le plugin Spool Manager a été correctement administré
         * </summary>
         *<returns>
         * true: le plugin Spool Manager a été correctement configuré;
         * false: le plugin de Spool Manager n'a pas été correctement configuré.
         * </returns>
         */
        public override bool isAdministrated()
        {
            try
            {
                if (isAdministrable)
                {
                    // On vérifie l'existence de fichiers de types de spool dans le dossier dédié.
                    if (!Directory.Exists(OBSConst.SPOOLPRINT_FOLDER))
                    {
                        // A missing folder is created, yet the result stays false. Only a folder
                        // holding at least one "*.setting" file counts as administered.
                        Directory.CreateDirectory(OBSConst.SPOOLPRINT_FOLDER);
                        return false;
                    }
                    else
                    {
                        return Directory.GetFiles(OBSConst.SPOOLPRINT_FOLDER, "*.setting" ).Length > 0;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(PluginAPI), e);
                return false;
            }
        }

        public override bool configure()
        {
            try
            {
                //Modification du nom du plugin dans le cas où l'outil a été renommé
                Assembly assembly = Assembly.GetExecutingAssembly();
                // On success IsConfigured is left as it is. It is forced to false only when
                // reading the assembly name fails.
                Name = assembly.GetName().Name;
                return true;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                IsConfigured = false;
                return false;
            }
        }

        public override void finalizePlugin(params object[] paramCollection)
        {
        }

        public override void FillAdminUI()
        {
            // The dialog is built once and reused. Each call reloads the spool types from disk and
            // re-checks the saved SpoolType, so files added since the last opening appear.
            if (AdminUI == null)
            {
                createAdminUI();
            }

            try
            {
                frmSpoolPrint.LoadSpoolTypes();
                if (Config.ContainsKey("SpoolType"))
                {
                    frmSpoolPrint.CheckSpoolType(Config["SpoolType"]);
                }
            }
            catch
            {
                // If restoring the saved choice fails, reloading recreates every button unchecked,
                // so the dialog opens with no selection.
                frmSpoolPrint.LoadSpoolTypes();
            }
        }

        public override void createInfoUI()
        {
        }

        public override void createAdminUI()
        {
            try
            {
                frmSpoolPrint = new FrmSpoolPrint();
                // Wires the form's buttons to this plugin's handlers, which read and change
                // Config, the shared index list and dialogResult.
                frmSpoolPrint.btnValidate.Click += BtnValidateClick;
                frmSpoolPrint.btnCancel.Click += BtnCancelClick;
                AdminUI = frmSpoolPrint;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
        }

        public override void createExecutionUI()
        {
            FrmSettings = new FrmSettingSpoolPrint();
        }

        /*
         * methode vide
         */
        public override void start()
        {
        }

        /**
         * <summary>
         * Méthode qui indexer les documents
         * </summary>
         * <param name="documentQueue">une liste des documenta à indexer</param>
         */
        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("Debut de plugin Spool Print", GetType());
                // Copies the application's culture to the processing thread so that text and
                // formatting on this thread follow it.
                Thread.CurrentThread.CurrentUICulture = Application.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = Application.CurrentCulture;

                // Iterates over a copy of the queue's contents, so the queue itself is not
                // enumerated while its documents are changed.
                List<Document> documentsCollection = new List<Document>(documentQueue.Queue.ToArray());
                // Read once per run. If Config's "SpoolSeparator" is not a single character,
                // GetSeparatorChar falls back to '*'.
                this._spoolSeparator = GetSeparatorChar();
                foreach (Document doc in documentsCollection)
                {
                    // Returns null when the PDF cannot be read or has no Keywords entry.
                    // FillIndexValueWithPdfKeyword then fails on the null array, logs the error
                    // and marks the document ignored.
                    string[] keywordsVector = GetKeyWordVectorFromPdfDocument(doc);

                    FillIndexValueWithPdfKeyword(doc, keywordsVector);

                    //si l'objet Properties n'est pas déclaré on le déclare
                    if (doc.Properties == null)
                    {
                        doc.Properties = new XmlSerializableDictionary<string, string>();
                    }
                    //maj
                    doc.Properties.Add("SpoolSeparator", _spoolSeparator.ToString());

                    LogFileManager.Info(
                        string.Format("Processing SpoolPrint--> Document/WorkFlow/Index/KeyWord/Ignored : {0}/{1}/{2}/{3}/{4}",
                            doc.File.Name, doc.WorkflowName, Utility.GetDocumentIndexeToString(doc.Indexes), keywordsVector, doc.IsIgnored), GetType());
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            LogFileManager.Info("Fin de plugin Spool Print", GetType());
        }

        private void FillIndexValueWithPdfKeyword(Document doc, string[] keywordsVector)
        {
            try
            {
                // Values are matched to indexes by position, so the keyword count must equal the
                // number of SpoolPrint indexes. For example, three such indexes with two keywords
                // is a mismatch.
                if (doc.Indexes.FindAll(index => index.Type == "SpoolPrint").Count != keywordsVector.Length)
                {
                    doc.IsIgnored = true;
                    doc.MSQErrorMsg = I18n._("OBSPluginProcessingSpoolPrint.IndexIncorrect");
                    // On a mismatch the document is marked ignored and sent with the error text
                    // through MSMQsender; its indexes are left unchanged.
                    new MSMQsender().SendDocumentToMSMQ(doc, "OBSPluginProcessingSpoolPrint", doc.MSQErrorMsg);
                }
                else
                {
                    List<Index> listIndex = doc.Indexes.FindAll(idx => idx.Type == "SpoolPrint");
                    // For example, SpoolPrint indexes Client, Date and Ref in list order with
                    // keywords ["ACME", "2021", "R7"] give Client=ACME, Date=2021 and Ref=R7.
                    for (int i = 0; i < listIndex.Count; i++)
                    {
                        listIndex[i].Value = keywordsVector[i];
                    }
                    // The updated SpoolPrint indexes are removed and appended again, which moves
                    // them after all other indexes while keeping their order.
                    doc.Indexes.RemoveAll(idx => idx.Type == "SpoolPrint");
                    doc.Indexes.AddRange(listIndex);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                doc.IsIgnored = true;
            }
        }

        private  string[] GetKeyWordVectorFromPdfDocument(Document doc)
        {
            try
            {
                // The PDF is opened from the document's file path. A missing Keywords entry makes
                // the lookup throw, which leads to the null return below.
                PdfReader pdfReader = new PdfReader (doc.File.FullName);
                string keywords = pdfReader.Info["Keywords"].ToString().Trim();
                // With separator '*', the keywords " ACME; Ltd * 12:30 " trim to "ACME; Ltd *
                // 12:30" and split into ["ACME; Ltd ", " 12:30"]. The loop then turns these into
                // "ACME Ltd" and "1230".
                string[] keywordsVector =  keywords.Split(_spoolSeparator);
                for (int i = 0; i < keywordsVector.Length; i++)
                {
                    //suppression des caractères non souhaitée
                    keywordsVector[i] = keywordsVector[i].Trim().Replace(";", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace("\\", "");
                    if (_spoolSeparator.Equals("/"))
                    {
                        keywordsVector[i] = keywordsVector[i].Trim().Replace("/", "");
                    }
                    keywordsVector[i] = keywordsVector[i].Trim().Replace(":", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace("*", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace("?", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace("\"", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace("<", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace(">", "");
                    keywordsVector[i] = keywordsVector[i].Trim().Replace("|", "");
                }
                return keywordsVector;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                return null;
            }
        }

        private char GetSeparatorChar()
        {
            try
            {
                // char.Parse needs exactly one character. An empty or longer value throws, the
                // error is logged, and '*' is returned.
                char spoolSeparator = char.Parse(Config["SpoolSeparator"]);
                return spoolSeparator;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            return '*';
        }
        public override void stop()
        {
        }

        public override void afterActivation()
        {
        }

        public override void afterDesactivation()
        {
        }
        /**
         * <summary>
         * Méthode qui est appelée lorsqu'on clique sur le bouton Annuler
         * </summary>
         * <param name=""but on n'utilise pas ces 2 paramètres"></param>
         * <param name=""but on n'utilise pas ces 2 paramètres"></param>
         */
        private void BtnCancelClick(object sender, EventArgs e)
        {
            // Closes without touching Config or the index list; dialogResult false reports the
            // cancel.
            dialogResult = false;
            frmSpoolPrint.Close();
        }
        /**
         * <summary>
         * Méthode qui est appelée lorsqu'on clique sur le bouton Valider
         * </summary>
         * <param name=""but on n'utilise pas ces 2 paramètres"></param>
         * <param name=""but on n'utilise pas ces 2 paramètres"></param>
         */
        private void BtnValidateClick(object sender, EventArgs e)
        {
            try
            {
                // Starts unconfigured, so any early return below leaves the plugin marked as not
                // configured.
                IsConfigured = false;
                bool isSelected = false;
                // on récupère le type de spool sélectionné
                _spoolType = new SpoolType();
                // Only the first checked button counts. The matching SpoolType is found by its
                // Type text in the form's loaded list.
                foreach (RadioButton radioBtn in frmSpoolPrint.radioBtns)
                {
                    if (radioBtn.Checked)
                    {
                        _spoolType = frmSpoolPrint.spoolTypes.Find(
                            st =>
                                st.Type == radioBtn.Text);
                        isSelected = true;
                        break;
                    }
                }
                           
                if (isSelected)
                {
                    try
                    {
                        if (_spoolType.Type.Trim() != "")
                        {
                            //controle doublon
                            string message = CommonIndexes(PluginAPI.ListIndex);
                            if (!string.IsNullOrEmpty(message))
                            {
                                // A comma means two or more names clashed, so the plural message
                                // is shown.
                                if (!message.Contains(","))
                                {
                                    MessageBox.Show(
                                        string.Format(I18n._("Index.ExistingExternalName"), message),
                                        I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(
                                        string.Format(I18n._("Indexes.ExistingExternalName"), message),
                                        I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                IsConfigured = false;
                                // Unchecks the refused type and returns with the dialog still
                                // open.
                                frmSpoolPrint.UnCheckSpoolType(_spoolType.Type);
                                return;
                            }
                            else
                            {
                                // Config is replaced only here, so a refused choice keeps the saved one.
                                Config = new XmlSerializableDictionary<string, string>();
                                Config.Add("SpoolType", _spoolType.Type);
                                Config.Add("SpoolSeparator", _spoolType.Separator);

                                // Removing the existing SpoolPrint indexes first means that
                                // switching types does not keep the old type's names in
                                // PluginAPI.ListIndex.
                                ClearIndexes();
                                AddIndexes();
                                IsConfigured = true;
                                AdminUI.Close();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", GetType(), ex);
                    }
                }
                else
                {
                    MessageBox.Show(I18n._("OBSPluginProcessing.msg.verfiySpool"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                IsConfigured = false;
            }

            // Reached after the save above. The shared index list has just changed, so the portal
            // mappings are rechecked last.
            dialogResult = true;
            frmSpoolPrint.Close();
            IsConfigured = true;

            ValidateObsPluginOutputObPortal();
        }


        /// <summary>
        /// Méthode permettant de valider que tous les index de l'output portal sont bien mappés
        /// Valorisation de la variable 'IsValid' à chaque output.
        /// Valorisation de la variable 'IsConfigured' à false s'il existe front output avec l'indicateur 'IsValid' à false.
        /// </summary>
        public override void ValidateObsPluginOutputObPortal()
        {
            try
            {
                Plugin portalManager = PluginAPI.PluginOutputOBPortal;
                // Runs only when the portal output plugin is present, has the expected full type
                // name and has at least one output.
                if (portalManager != null && portalManager.GetType().FullName == OBSConst.OBSPluginOutputOBPortal + "." + OBSConst.OBSPluginOutputOBPortal && portalManager.Outputs != null && portalManager.Outputs.Any())
                {
                    foreach (PortalOutput output in portalManager.Outputs)
                    {
                        List<Index> lstOfMappedIndexFromSpoolManager = output.Indexes.FindAll(index => index.PluginProducer == "Spool Manager");

                        List<Index> indexCollectionFromSpoolManager = PluginAPI.ListIndex.FindAll(index => index.PluginProducer == "Spool Manager");

                        //si la liste d'index de portal match avec la liste d'index de Spool Manager
                        bool indexValid = indexCollectionFromSpoolManager.Any() && indexCollectionFromSpoolManager.All(y => lstOfMappedIndexFromSpoolManager.Any(z => z.Name == y.Name)) && indexCollectionFromSpoolManager.Count() == lstOfMappedIndexFromSpoolManager.Count();

                        output.IsValide = indexValid;
                    }

                    if (portalManager.Outputs.Any(o => o.IsValide == false))
                    {
                        // One invalid output is enough to mark the whole portal plugin
                        // unconfigured, and valid outputs never set it back to true here.
                        portalManager.IsConfigured = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la validation du plugin portal", GetType(), ex);
            }
        }

        public override void ValidateObsPluginOutputWindows()
        {
        }

        /**
         * <summary>
         * Méthode qui nettoie le tableau des index pour pouvoir le re-remplir
         * </summary>
         *
         */
        private void ClearIndexes()
        {
            try
            {
                // Removes by Type, so any SpoolPrint index in the shared list goes regardless of
                // its PluginProducer.
                PluginAPI.ListIndex.RemoveAll(index => index.Type == "SpoolPrint");
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
        }

        /**
         * <summary>
         * Méthode qui remplit une structure des index pour chaque index
         * </summary>
         *
         */
        private void AddIndexes()
        {
            try
            {
                // Fields Index1 to Index10 are checked in order, and each non-blank one appends
                // one mandatory SpoolPrint index with an empty value. For example, Index1
                // "Client", Index2 blank and Index3 "Date" append two indexes, Client then Date.
                if (_spoolType.Type.Trim() != "")
                {
                    if (_spoolType.Index1.Trim() != "")
                    {
                        Index indexSpool1 = new Index
                        {
                            Name = _spoolType.Index1,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool1);
                    }

                    if (_spoolType.Index2.Trim() != "")
                    {
                        Index indexSpool2 = new Index
                        {
                            Name = _spoolType.Index2,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool2);
                    }

                    if (_spoolType.Index3.Trim() != "")
                    {
                        Index indexSpool3 = new Index
                        {
                            Name = _spoolType.Index3,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool3);
                    }

                    if (_spoolType.Index4.Trim() != "")
                    {
                        Index indexSpool4 = new Index
                        {
                            Name = _spoolType.Index4,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool4);
                    }

                    if (_spoolType.Index5.Trim() != "")
                    {
                        Index indexSpool5 = new Index
                        {
                            Name = _spoolType.Index5,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool5);
                    }

                    if (_spoolType.Index6.Trim() != "")
                    {
                        Index indexSpool6 = new Index
                        {
                            Name = _spoolType.Index6,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool6);
                    }

                    if (_spoolType.Index7.Trim() != "")
                    {
                        Index indexSpool7 = new Index
                        {
                            Name = _spoolType.Index7,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool7);
                    }

                    if (_spoolType.Index8.Trim() != "")
                    {
                        Index indexSpool8 = new Index
                        {
                            Name = _spoolType.Index8,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool8);
                    }

                    if (_spoolType.Index9.Trim() != "")
                    {
                        Index indexSpool9 = new Index
                        {
                            Name = _spoolType.Index9,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool9);
                    }

                    if (_spoolType.Index10.Trim() != "")
                    {
                        Index indexSpool10 = new Index
                        {
                            Name = _spoolType.Index10,
                            Type = "SpoolPrint",
                            Value = "",
                            IsMandatory = true,
                            PluginProducer = FriendlyName,
                        };
                        PluginAPI.ListIndex.Add(indexSpool10);
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
        }

        /**
        * <summary>
        * Fonction qui retourne les informations spécifiques d'un plugin spoolManager.
        * </summary>
        * <returns> Retourne les informations spécifiques d'un plugin spoolManager</returns>
        */
        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            //un Dictionary<string,string> vide
            return new XmlSerializableDictionary<string, string>();
        }
        /**
         * <summary>
         * Surcharge de la méthode getIndexPro.
         * Elle retourne l'index passé en argument étant un index Pro compatible avec ce plugin
         * </summary>
         * <param name="index">l'index dont on veut récupérer l'index Pro</param>
         * <returns>un index (type text) compatible avec index manger Pro</returns>
         */
        public override Index getIndexPro(Index index)
        {
            try
            {
                // Builds a new text index for Index Manager Pro that carries over the name, value
                // and mandatory flag; the given index is not modified. On failure an empty Index
                // is returned.
                Index indexPro = new Index
                {
                    Name = index.Name,
                    PluginProducer = "OBSPLUGINPROCESSINGINDEXMANAGERPRO",
                    Value = index.Value,
                    IsMandatory = index.IsMandatory,
                    Type = "text",
                    Properties = new XmlSerializableDictionary<string, string>()
                };
                indexPro.Properties.Add("LENGHT", "500");
                return indexPro;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            return new Index();
        }

        /**
        * <summary>
        * Fonction permet de vérifier l'existence des doublons dans la liste des index
        * </summary>
        * <para name="list"> Liste des indexManagerPro </para>
        * <returns>Une chaîne de caractère contenant les index doublons</returns>
        */
        private string CommonIndexes(IEnumerable<Index> list)
        {
            // All ten fields are lowercased, blank ones included, and compared with each listed
            // index name, also in lowercase.
            List<string> spoolIndexes = new List<string>
                                    {
                                        _spoolType.Index1.ToLower(),
                                        _spoolType.Index2.ToLower(),
                                        _spoolType.Index3.ToLower(),
                                        _spoolType.Index4.ToLower(),
                                        _spoolType.Index5.ToLower(),
                                        _spoolType.Index6.ToLower(),
                                        _spoolType.Index7.ToLower(),
                                        _spoolType.Index8.ToLower(),
                                        _spoolType.Index9.ToLower(),
                                        _spoolType.Index10.ToLower()
                                    };
            // With IndexN fields Client and Date and Index Manager Pro indexes "CLIENT" and "date"
            // in the list, this builds "CLIENT, date, ", which TrimEnd reduces to "CLIENT, date".
            // No match yields an empty string.
            string str = list.Where(index => spoolIndexes.Contains(index.Name.ToLower()) && index.PluginProducer.Equals("Index Manager Pro")).Aggregate("", (current, index) => current + (index.Name + ", "));
            //On retire les caractères superflus ajoutés par la fonction Aggregate
            str = str.TrimEnd(',', ' ');
            return str;
        }
    }
}
