using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSPluginProcessingFileName2Index
{
    /// <summary>
    /// This processing plugin splits each document's file name at the chosen separator and writes
    /// the pieces, in order, into the indexes it produces.
    /// </summary>
    public class OBSPluginProcessingFileName2Index : PluginProcessing
    {
        /// <summary>
        /// Constructeur de la classe OBSPluginProcessingFileName2Index.cs
        /// </summary>
        public OBSPluginProcessingFileName2Index() : base()
        {
            inputTypes = new List<string>();
            outputTypes = new List<string>();

            Config = new XmlSerializableDictionary<string, string>();

            IsConfigured = false;
            isAdministrable = false;
            isFree = true;
            FriendlyName = "File Name To Index";

            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;

        }

        /// <summary>
        /// Va chercher les types des entrées
        /// </summary>
        /// <returns></returns>
        public override List<string> getInputTypes()
        {
            // An empty list means every input type is accepted.
            return new List<string>(); // On retourne une liste vide car on récupère toutes les entrées
        }

        /// <summary>
        /// Va chercher les types des sorties
        /// </summary>
        /// <returns></returns>
        public override List<string> getOutputTypes()
        {
            return new List<string>(); // On retourne une liste vide car on récupère toutes les entrées
        }

        /// <summary>
        /// Retourne un nouvel index en fonction de celui reçu en paramètre.
        /// </summary>
        /// <param name="index">Index d'entrée pour prendre les informations voulues</param>
        /// <returns></returns>
        public override Index getIndexPro(Index index)
        {
            try
            {
                // This builds a copy of the index with a fixed producer, the text type and a
                // length property of 500.
                Index idx = new Index()
                {
                    Name = index.Name,
                    PluginProducer = "OBSPLUGINPROCESSINGINDEXMANAGERPRO",
                    Value = index.Value,
                    IsMandatory = index.IsMandatory,
                    Type = "text",
                    Properties = new XmlSerializableDictionary<string, string>()
                };
                idx.Properties.Add("LENGHT", "500");
                return idx;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

            return new Index();
        }

        /// <summary>
        /// Définit les types des entrées
        /// </summary>
        /// <param name="liste"></param>
        public override void setInputTypes(List<string> liste) { }

        /// <summary>
        /// Définit les types des sorties
        /// </summary>
        /// <param name="liste"></param>
        public override void setOutputTypes(List<string> liste) { }

        /// <summary>
        /// Retourne le texte informatif de la méthode
        /// </summary>
        /// <returns></returns>
        public override string getInfo()
        {
            return I18n._("OBSPluginProcessingFileName2Index.PluginInfo");
        }

        /// <summary>
        /// Retourne la version du plugin
        /// </summary>
        /// <returns></returns>
        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        /// <summary>
        /// Retourne la date de la versions du plugin
        /// </summary>
        /// <returns></returns>
        public override string getLastModificationDate()
        {
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name.ToString() + ".dll"));
        }

        /// <summary>
        /// Retourne les informations spécifiques du plugin à renvoyer à l'orchestrateur
        /// </summary>
        /// <returns>dictionnary(string,string)</returns>
        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            XmlSerializableDictionary<string, string> d = new XmlSerializableDictionary<string, string>();
            return d;
        }
        /// <summary>
        /// Indique si le plugin a pu être administré
        /// </summary>
        /// <returns></returns>
        public override bool isAdministrated()
        {
            try
            {
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("isAdministrated", GetType(), ex);
            }

            return false;
        }
        /// <summary>
        /// Definit si le plugin est suffisemment configuré ou pas
        /// </summary>
        /// <returns></returns>
        public override bool configure()
        {
            return true;
        }
        /// <summary>
        /// Termine le traitement
        /// </summary>
        /// <param name="ParamCollection"></param>
        public override void finalizePlugin(params object[] ParamCollection)
        {

        }

        /// <summary>
        /// Remplit l'interface graphique de configuration
        /// </summary>
        public override void FillAdminUI()
        {
            if (AdminUI == null)
                createAdminUI();
            try
            {
                // IndexNumbers must be set before InitializeIndexList is called below, or no index
                // rows are built.
                frmFileNameToIndex = (frmFileNameToIndex)AdminUI;
                // int.Parse throws if the preference is missing or not a number; the error is
                // logged and the form stays unfilled.
                frmFileNameToIndex.IndexNumbers = int.Parse(PreferencesManager.GetValueOfAttribute("MAX_INDEX_FILE_NAME2INDEX"));
                // Only the allowed characters that are not forbidden in file names are offered as
                // separators.
                frmFileNameToIndex.CmbSeparator.Items.Clear();
                // on enlève les séparateurs interdits
                foreach (var separatorChar in PreferencesManager.GetValueOfAttribute("AUTHORIZED_CHARS_FILE_NAME2INDEX").ToCharArray())
                {
                    if (!illegalCharacters.Contains(separatorChar.ToString()))
                        frmFileNameToIndex.CmbSeparator.Items.Add(separatorChar.ToString());
                }
                // With a drop-down list, setting Text selects the matching item; a saved separator
                // that is no longer offered leaves no selection.
                if (Config.ContainsKey(separator))
                    frmFileNameToIndex.CmbSeparator.Text = Config[separator];
                else
                    frmFileNameToIndex.CmbSeparator.SelectedIndex = 0;

                frmFileNameToIndex.InitializeIndexList();
                // Boxes with no saved name are cleared, so values from an earlier opening do not
                // stay.
                for (int i = 1; i <= frmFileNameToIndex.IndexNumbers; i++)
                {
                    if (Config.ContainsKey(indexName + i))
                        frmFileNameToIndex.FillIndexValueName(i, Config[indexName + i]);
                    else
                        frmFileNameToIndex.FillIndexValueName(i, "");
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Crée l'interface graphique de l'infopanel 
        /// </summary>
        public override void createInfoUI()
        {
        }

        /// <summary>
        /// Crée l'interface graphique d'administration
        /// </summary>
        public override void createAdminUI()
        {
            try
            {
                AdminUI = new frmFileNameToIndex();
                frmFileNameToIndex = (frmFileNameToIndex)AdminUI;
                ((frmFileNameToIndex)AdminUI).BtnValider.Click += BtnValider_Click;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void BtnValider_Click(object sender, EventArgs e)
        {
            // This is reset first, so any failure below leaves the plugin not configured; only
            // AddIndexes sets it back to true.
            IsConfigured = false;
            try
            {
                frmFileNameToIndex = (frmFileNameToIndex)AdminUI;
                // The whole configuration is rebuilt, so keys for index ranks above the current
                // count are dropped.
                Config = new XmlSerializableDictionary<string, string>();
                Config.Add(separator, frmFileNameToIndex.CmbSeparator.Text);
                for (int i = 1; i <= frmFileNameToIndex.IndexNumbers; i++)
                {
                    Config.Add(indexName + i, frmFileNameToIndex.GetIndexValue(i));
                }
                // Clearing comes before adding, so saving again replaces this plugin's indexes
                // rather than adding duplicates.
                ClearIndexes();
                AddIndexes();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

            // This runs even when saving failed, so the portal outputs are checked against
            // whatever indexes are in the list now.
            ValidateObsPluginOutputObPortal();
        }

        /// <summary>
        /// The Windows folder output is checked against the LAD models only (the host does it
        /// through Utility.ValidateObsPluginOutputWindows); the file name indexes don't change it.
        /// </summary>
        public override void ValidateObsPluginOutputWindows()
        {
        }

        public override void ValidateObsPluginOutputObPortal()
        {
            try
            {
                Plugin pluginOutputObPortal = PluginAPI.PluginOutputOBPortal;
                // Only an output plugin of the portal type that has at least one output is
                // checked.
                if (pluginOutputObPortal != null && pluginOutputObPortal.GetType().FullName == OBSConst.OBSPluginOutputOBPortal + "." + OBSConst.OBSPluginOutputOBPortal && pluginOutputObPortal.Outputs != null && pluginOutputObPortal.Outputs.Any())
                {
                    foreach (PortalOutput portalOutput in pluginOutputObPortal.Outputs)
                    {
                        List<Index> lstOfMappedIndexFromFileName = portalOutput.Indexes.FindAll(index => index.PluginProducer == FriendlyName);
                        List<Index> lstOfIndexProducing = PluginAPI.ListIndex.FindAll(index => index.PluginProducer == FriendlyName);

                        // An output passes when every produced index name is mapped and the
                        // two counts are equal; when this plugin produces no indexes, Any is false
                        // and every output fails.
                        bool isOutputValid = lstOfIndexProducing.Any() && lstOfIndexProducing.All(y => lstOfMappedIndexFromFileName.Any(z => z.Name == y.Name)) && lstOfIndexProducing.Count() == lstOfMappedIndexFromFileName.Count();

                        portalOutput.IsValide = isOutputValid;
                    }

                    // This can only turn the portal plugin's configured flag off; it never sets it
                    // back to true.
                    if (pluginOutputObPortal.Outputs.Any(o => !o.IsValide))
                        pluginOutputObPortal.IsConfigured = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la validation du plugin portal", GetType(), ex);
            }
        }

        /// <summary>
        /// représente un index
        /// </summary>
        const string indexName = "IndexName";
        /// <summary>
        /// représente un séparateur
        /// </summary>
        const string separator = "Separator";
        frmFileNameToIndex frmFileNameToIndex = new frmFileNameToIndex();
        /// <summary>
        /// Space is the default when no separator is saved or the saved one is empty.
        /// </summary>
        string ChoosenSeparator = " ";
        /// <summary>
        /// Caractères interdits comme séparateurs
        /// </summary>
        string[] illegalCharacters = { "\\", "\"", "/", "?", ":", "*", "|", "<", ">" };

        /// <summary>
        /// Efface les index récupérés par les entrées
        /// </summary>
        private void ClearIndexes()
        {
            try
            {
                // Only indexes whose producer is this plugin's FriendlyName are removed; those of
                // other plugins stay.
                PluginAPI.ListIndex.RemoveAll(index => index.PluginProducer == FriendlyName);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void AddIndexes()
        {
            try
            {
                string indexNameValue = "";
                for (int i = 1; i <= frmFileNameToIndex.IndexNumbers; i++)
                {
                    indexNameValue = frmFileNameToIndex.GetIndexValue(i);
                    // On tente d'ajouter l'index
                    if (!string.IsNullOrEmpty(indexNameValue))
                    {
                        // On the first name that is not accepted, the method stops: indexes
                        // already added stay in the list, IsConfigured stays false and the form
                        // stays open.
                        if (!Utility.IsValidIndexName(indexNameValue, FriendlyName))
                        {
                            MessageBox.Show(string.Format(I18n._("Index.ExistingExternalName"), indexNameValue), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            // Every produced index is mandatory and starts with an empty value
                            // until start fills it from a file name.
                            Index index = new Index()
                            {
                                Name = indexNameValue,
                                Type = "FileToIndex",
                                PluginProducer = FriendlyName,
                                Value = "",
                                IsMandatory = true
                            };
                            PluginAPI.ListIndex.Add(index);
                        }
                    }
                }

                IsConfigured = true;
                AdminUI.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Crée l'interface utilisateur pendant l'éxécution du plugin
        /// </summary>
        public override void createExecutionUI()
        {
        }

        /// <summary>
        /// Va chercher les mots dans le nom de fichier grâce à la conf et déposent les indexes
        /// </summary>
        /// <param name="documentQueue"></param>
        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                // on récupère le séparateur choisi pour l'occurrence, sinon on prend l'espace
                if (Config.ContainsKey(separator) && !string.IsNullOrEmpty(Config[separator]))
                    ChoosenSeparator = Config[separator];
                else
                    ChoosenSeparator = " ";

                // Count is read again on each pass, but each dequeue is matched by an enqueue, so
                // the queue goes round exactly once and keeps its order.
                for (int i = 0; i < documentQueue.Queue.Count; i++)
                {
                    Document doc = documentQueue.Queue.Dequeue();
                    if (!doc.IsIgnored)
                    {
                        GetIndexesValues(ref doc);
                    }
                    // Ignored documents are put back unchanged; none are dropped.
                    documentQueue.Queue.Enqueue(doc);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// On parcourt les index pour les remplir avec le nom de fichier
        /// </summary>
        /// <param name="doc"></param>
        private void GetIndexesValues(ref Document doc)
        {
            try
            {
                // char.Parse needs a one-character string, which the separator list always gives.
                // Empty entries are removed, so "A__B_C" split at "_" gives A, B, C.
                string[] parsedFileNames = Path.GetFileNameWithoutExtension(doc.File.FullName).Split(new char[] { char.Parse(ChoosenSeparator) }, StringSplitOptions.RemoveEmptyEntries);
                int nbIndexes = doc.Indexes.FindAll(idx => idx.PluginProducer == FriendlyName).Count;
                // A name with fewer pieces than produced indexes marks the document ignored; extra
                // pieces are left unused.
                if (parsedFileNames.Length < nbIndexes)
                {
                    doc.IsIgnored = true;
                }
                else
                {
                    int i = 0;
                    // Pieces are given in the order the indexes appear in doc.Indexes, so the
                    // first piece goes to the first index this plugin produced.
                    foreach (Index idx in doc.Indexes.FindAll(idx => idx.PluginProducer == FriendlyName))
                    {
                        idx.Value = parsedFileNames[i];
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Nothing to start without a queue: the runtime only calls start() on input plugins.
        /// </summary>
        public override void start()
        { }

        /// <summary>
        /// Lance l'arrêt du plugin
        /// </summary>
        public override void stop()
        { }

        /// <summary>
        /// Méthode non utilisée
        /// </summary> 
        public override void afterActivation()
        { }

        /// <summary>
        /// Méthode non utilisée
        /// </summary>
        public override void afterDesactivation()
        { }

    }
}
