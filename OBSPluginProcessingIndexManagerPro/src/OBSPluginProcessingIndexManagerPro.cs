/*
 * Runs a processing plugin that shows each queued document in a display form so a user can fill in
 * its index values, then hands the resulting documents back as the plugin's output queue.
 * Configuration takes two steps: FillAdminUI loads four Config keys into the admin control, and
 * Accept_Click rebuilds ListIndex from the global PluginAPI.ListIndex, rewrites Config from the
 * control and revalidates the portal output plugin's index mappings. At run time, start(ref
 * docQueue) reads the same keys into the picture view, dequeues one document, appends its model's
 * indexes to ListIndex, shows the form and polls until the form reports the document sent.
 * createExecutionUI must run before start and stop, which cast ExecutionView to
 * frmDisplayDocument. FillAdminUI creates the admin form itself when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSPluginProcessingIndexManagerPro
{
    public class OBSPluginProcessingIndexManagerPro : PluginProcessing
    {
        /// <summary>
        /// Config keys, each holding text: the bool text of the two checkboxes, the combo's
        /// selected index, and the page count, where "-1" is what Accept_Click writes for an empty
        /// box.
        /// </summary>
        private const string SHOW_INDEXES_KEY = "ShowExternalIndexes";
        private const string INDEXES_VISIBILITY_KEY = "IndexesVisibility";
        private const string PAGES_TO_LOAD_KEY = "PagesToLoadState";
        private const string NBR_PAGES_TO_LOAD = "NbrPagesToLoad";

        // Model indexes added to ListIndex for the current document.
        private readonly List<Index> ladIndexesAdded = new List<Index>();

        //Permet le changement du titre de la fenêtre base sur les parametre de conguration
        public delegate void DelegateChangeValue();
        public delegate void LoadForm();

        /// <summary>
        /// Starts with empty type lists, an empty Config and the plugin unconfigured, then reads
        /// the major, minor and build parts of the executing assembly's file version, which
        /// getVersion joins with dots.
        /// </summary>
        public OBSPluginProcessingIndexManagerPro()
        {
            //Initialisation des types accepter par le plugins en Entrée et Sortie
            inputTypes = new List<string>();
            outputTypes = new List<string>();

            Config = new XmlSerializableDictionary<string, string>();

            IsConfigured = false;
            isAdministrable = false;
            isFree = true;
            FriendlyName = "Index Manager Pro";

            OBS_ProductMajorVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileBuildPart;
        }

        /// <summary>
        /// Configuration du plugins
        /// </summary>
        /// <returns></returns>
        public override bool configure()
        {
            // Stamps every global index of a handled type with this plugin's producer name, then
            // copies into ListIndex every index carrying that name, including ones stamped on
            // earlier calls. Returns false only when an exception was caught and logged.
            try
            {
                foreach (Index index in DRADEZA.PluginAPI.ListIndex)
                {

                    // This type set includes SubListIndex, as Accept_Click's does; the stamping
                    // loop in FillAdminUI leaves it out.
                    if ((index.Type == "date") || (index.Type == "formated") ||
                        (index.Type == "list") || (index.Type == "numeric") ||
                        (index.Type == "text") || (index.Type == "SubListIndex") ||
                        (index.Type == "decimal"))
                        index.PluginProducer = "Index Manager Pro";
                }

                // A new list is built, so indexes added to ListIndex later, such as the model
                // indexes from AddLadIndexToListIndex, are not added to PluginAPI.ListIndex.
                ListIndex = new List<Index>((DRADEZA.PluginAPI.ListIndex.FindAll(index => index.PluginProducer == "Index Manager Pro")));

                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("configure", GetType(), ex);
                return false;
            }
        }


        /// <summary>
        /// Finalisation du plugins
        /// </summary>
		/// <param name="ParamCollection"></param>
        public override void finalizePlugin(params object[] ParamCollection)
        {

        }

        /// <summary>
        /// Creation de l'interface utilisateur d'administration
        /// </summary>
        public override void createAdminUI()
        {
            // Builds the admin form and wires its Accept button to Accept_Click, the only place
            // where Config and IsConfigured are written. Errors here are only logged.
            try
            {
                AdminUI = new frmIndexManager();
                ((frmIndexManager)AdminUI).indexManagerControl.Accept.Click += new System.EventHandler(Accept_Click);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Remplissage de l'interface utilisateur d 'administration
        /// </summary>
        public override void FillAdminUI()
        {
            // Verifier que AdminUI n'est pas null - sinon le créer avant tout
            if (AdminUI == null)
                createAdminUI();
            // Each missing key falls back to a default: both checkboxes off, visibility index 0
            // and an empty page count.
            try
            {
                //Si la liste des indexes est vide, la creer
                if (PluginAPI.ListIndex == null)
                    PluginAPI.ListIndex = new List<Index>();

                // Stamps the handled types before the list is loaded into the control below;
                // SubListIndex is not in this set.
                foreach (Index index in DRADEZA.PluginAPI.ListIndex)
                {

                    if ((index.Type == "date") || (index.Type == "formated") ||
                        (index.Type == "list") || (index.Type == "numeric") || (index.Type == "decimal")
                        || (index.Type == "text"))
                        index.PluginProducer = "Index Manager Pro";
                }
                //Raz la valeur du format d'un index
                frmEditIndex.formatIndex = new TextBox();
                //Charger la liste des index
                ((frmIndexManager)AdminUI).indexManagerControl.LoadModelInUctIndex();

                // Boolean.Parse and Int32.Parse throw on malformed stored text. The catch then
                // logs, and every control after the failing one keeps whatever it already held.
                if (Config != null && Config.ContainsKey(SHOW_INDEXES_KEY))
                    ((frmIndexManager)AdminUI).indexManagerControl.ChkbxShowIndexesChecked = Boolean.Parse(Config[SHOW_INDEXES_KEY]);
                else
                    ((frmIndexManager)AdminUI).indexManagerControl.ChkbxShowIndexesChecked = false;

                // The visibility combo is shown only while external indexes are shown. In start, a
                // stored index of 0 makes external indexes read-only.
                if(Config !=null && Config.ContainsKey(INDEXES_VISIBILITY_KEY))
                    ((frmIndexManager)AdminUI).indexManagerControl.CbxIndexVisibility.SelectedIndex = Int32.Parse(Config[INDEXES_VISIBILITY_KEY]);
                else
                    ((frmIndexManager)AdminUI).indexManagerControl.CbxIndexVisibility.SelectedIndex = 0;
                ((frmIndexManager)AdminUI).indexManagerControl.CbxIndexVisibility.Visible = ((frmIndexManager)AdminUI).indexManagerControl.ChkbxShowIndexesChecked;


                if(Config != null && Config.ContainsKey(PAGES_TO_LOAD_KEY))
                    ((frmIndexManager)AdminUI).indexManagerControl.ChkbxPagesToLoadChecked = Boolean.Parse(Config[PAGES_TO_LOAD_KEY]);
                else
                    ((frmIndexManager)AdminUI).indexManagerControl.ChkbxPagesToLoadChecked = false;

                // A stored "-1" is the marker for an empty box, so it is shown as an empty text
                // box again. A stored "25" round-trips as "25".
                if(Config != null && Config.ContainsKey(NBR_PAGES_TO_LOAD))
                {
                    if (Int32.Parse(Config[NBR_PAGES_TO_LOAD]) != -1)
                        ((frmIndexManager)AdminUI).indexManagerControl.TxtBoxNbrToLoad.Text = Config[NBR_PAGES_TO_LOAD];
                    else
                        ((frmIndexManager)AdminUI).indexManagerControl.TxtBoxNbrToLoad.Text = string.Empty;
                }
                else
                    ((frmIndexManager)AdminUI).indexManagerControl.TxtBoxNbrToLoad.Text = string.Empty;

               ((frmIndexManager)AdminUI).indexManagerControl.TxtBoxNbrToLoad.Enabled = ((frmIndexManager)AdminUI).indexManagerControl.ChkbxPagesToLoadChecked;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("FillAdminUI", GetType(), ex);
            }

        }

        /// <summary>
        /// Ajouter le nom du produit au titre de la fenêtre d'administration
        /// </summary>
        private void ChangeTitleValue()
        {
            // This sets a control's text, so start routes it through Invoke when it is called off
            // the UI thread.
            try
            {
                ExecutionView.Text = OBSConst.PRODUCT_NAME + " (" + ExecutionUserInterfaceTitle + ")";
            }
            catch (Exception ex)
            {
                LogFileManager.Error("FillAdminUI", GetType(), ex);
            }
        }

        /// <summary>
        /// Creer l'interface d'éxecution du plugins
        /// </summary>
        public override void createExecutionUI()
        {
            try
            {
                // start and stop cast ExecutionView back to frmDisplayDocument, so this must run
                // before either of them.
                ExecutionView = new frmDisplayDocument();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }


        public override void createInfoUI()
        {
        }

        /// <summary>
        /// récupeer les informations du plugins
        /// </summary>
        /// <returns></returns>
        public override string getInfo()
        {
            return
                I18n._("IndexManagerPro.PluginInfo");
        }

        /// <summary>
        /// Recupeere la dernière date de modification du plugins
        /// </summary>
        /// <returns></returns>
        public override string getLastModificationDate()
        {
            // Looks up the dll named after the executing assembly, not after this class, inside
            // OBSConst.BIN_FOLDER.
            return
                Utility.GetLastModificationDate(
                    new System.IO.FileInfo(
                        OBSConst.BIN_FOLDER +
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString() + ".dll"));
        }

        /// <summary>
        /// Recuperer la version du plugins
        /// </summary>
        /// <returns></returns>
        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public void run()
        {

        }

        public override void start()
        {
        }

        /// <summary>
        /// Execution du plugins
        /// </summary>
        /// <param name="docQueue"></param>
        public override void start(ref DocumentQueue docQueue)
        {
            // Handles at most one document per call. It dequeues the head of docQueue, blocks
            // until the form reports it sent, then replaces docQueue.Queue with whatever the form
            // put into DocumentQueueToSend. An empty queue does nothing beyond the two log lines.
            try
            {
                LogFileManager.Info("Debut de plugin Index Manager Pro", GetType(), null);
                //Si la file d'entrée du plugins n'est pas vide ...
                if (docQueue.Queue.Count > 0)
                {
                    //Recuper l'interface d'execution du plugins
                    frmDisplayDocument displayDocumentDialog = (frmDisplayDocument)ExecutionView;
                    // The same form instance serves every call, so its error flag and output queue
                    // are reset here for each document.
                    displayDocumentDialog.ErrorOcured = false;
                    displayDocumentDialog.DocumentQueue = docQueue;
                    displayDocumentDialog.DocumentQueueToSend = new DocumentQueue();

                    //Changer la interface
                    if (ExecutionView.InvokeRequired)
                    {
                        // Invoke blocks until the UI thread has run ChangeTitleValue, so the title
                        // is set before the view is configured.
                        ExecutionView.Invoke(new DelegateChangeValue(ChangeTitleValue));
                    }
                    else
                    {
                        ChangeTitleValue();
                    }

                    // The picture view gets the same list object, so the model indexes that
                    // AddLadIndexToListIndex adds further down are visible through it.
                    displayDocumentDialog.UctPictureView.ListIndex = ListIndex;

                    if (Config != null && Config.ContainsKey(SHOW_INDEXES_KEY))
                        displayDocumentDialog.UctPictureView.DisplayExternalIndexes = bool.Parse(Config[SHOW_INDEXES_KEY]);
                    else
                        displayDocumentDialog.UctPictureView.DisplayExternalIndexes = false;

                    // Only a stored visibility index of "0" gives read-only. Any other index, or a
                    // missing key, leaves external indexes editable.
                    if(Config != null && Config.ContainsKey(INDEXES_VISIBILITY_KEY))
                        displayDocumentDialog.UctPictureView.ReadOnlyExternalIndexes = Config[INDEXES_VISIBILITY_KEY] == "0";
                    else
                        displayDocumentDialog.UctPictureView.ReadOnlyExternalIndexes = false;

                    // NbrPagesToDisplay stays -1 unless the checkbox was saved as true and a count
                    // other than "-1" was stored; "True" with "10" gives 10. Accept_Click always
                    // writes both keys together, and the indexer read of NBR_PAGES_TO_LOAD depends
                    // on that.
                    if(Config != null && Config.ContainsKey(PAGES_TO_LOAD_KEY))
                    {
                        if (bool.Parse(Config[PAGES_TO_LOAD_KEY]))
                        {
                            if(Config[NBR_PAGES_TO_LOAD] != "-1")
                                displayDocumentDialog.UctPictureView.NbrPagesToDisplay = Int32.Parse(Config[NBR_PAGES_TO_LOAD]);
                            else
                                displayDocumentDialog.UctPictureView.NbrPagesToDisplay = -1;
                        }
                        else
                            displayDocumentDialog.UctPictureView.NbrPagesToDisplay = -1;
                    }
                    else
                        displayDocumentDialog.UctPictureView.NbrPagesToDisplay = -1;
                    
                    //Initialiser les tooltips des icones des indexes 
                    displayDocumentDialog.UctPictureView.InitializeNotifyIcon();
                    //Recuperer le plus haut document dans la file d'entrée du plugins
                    displayDocumentDialog.CurrentDocument = displayDocumentDialog.DocumentQueue.Queue.Dequeue();
                    //Remplir l'objet document
                    displayDocumentDialog.UctPictureView.DocumentToDisplay = displayDocumentDialog.CurrentDocument;
                    //Masquer la fenêtre d'execution
                    displayDocumentDialog.WindowState = FormWindowState.Minimized;
                    //Metter dans la liste des index les index avec level AD
                    AddLadIndexToListIndex(displayDocumentDialog.UctPictureView.DocumentToDisplay.IdLadModel);
                    //Charger les index à renseigner
                    displayDocumentDialog.UctPictureView.LoadIndexToSet();
                    //Preparer l'affichage du document
                    displayDocumentDialog.DisplayDocument();
                    //Afficher la fenêtre
                    displayDocumentDialog.ShowForm();

                    //Attendre l'envoie du dolucment a la file de sortie du plugins
                    while (!displayDocumentDialog.DocumentSent)
                    {
                        // Polls every 500 ms on the calling thread, so start does not return until
                        // the form sets DocumentSent.
                        System.Threading.Thread.Sleep(500);
                    }

                    //Mettre à jour l'indicateur d'erreur du plugins
                    ErrorOcured = displayDocumentDialog.ErrorOcured;
                    //Remttre à jour la file de sortie
                    docQueue.Queue = new Queue<Document>();
                    // Copies in queue order, taking the i-th element of a fresh array each time;
                    // an output queue holding A then B gives docQueue A then B.
                    for (int i = 0; i < displayDocumentDialog.DocumentQueueToSend.Queue.Count; i++)
                    {
                        docQueue.Queue.Enqueue(displayDocumentDialog.DocumentQueueToSend.Queue.ToArray()[i]);
                    }                        
                }
            }
            catch (Exception ex)
            {
                // When an exception is caught, docQueue is left as it stood at that point, and
                // ErrorOcured keeps its previous value if the copy-back had not been reached.
                LogFileManager.Error("start", GetType(), ex);
            }
            LogFileManager.Info("Fin de plugin Index Manager Pro", GetType(), null);
        }

        /// <summary>
        /// Mettre dans la liste des indexes, les index du mod8ele avec niveau AD
        /// </summary>
        /// <param name="idLadModel"></param>
        private void AddLadIndexToListIndex(string idLadModel)
        {
            // Removal matches by reference, so a configured index that only shares a name or
            // values with a model index stays in ListIndex. Only the objects created here on the
            // previous call are removed.
            try
            {
                // A document with no model adds nothing. Each call first removes the model indexes
                // added by the previous call.
                ListIndex.RemoveAll(i => ladIndexesAdded.Any(a => ReferenceEquals(a, i)));
                ladIndexesAdded.Clear();
                if (!string.IsNullOrEmpty(idLadModel))
                {
                    // If GetModelSettings or the loop throws part-way, the indexes already added
                    // stay tracked in ladIndexesAdded and are removed on the next call.
                    foreach (var index in Utility.GetModelSettings(idLadModel).IndexesLad)
                    {
                        // A new object is created, and that same object is recorded in
                        // ladIndexesAdded, so the reference match on the next call finds exactly
                        // it.
                        var indexPro = new Index(index);
                        ListIndex.Add(indexPro);
                        ladIndexesAdded.Add(indexPro);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

        }

        /// <summary>
        /// Closes the preview document when one is open, closes the form only when it has an Owner,
        /// releases the OCR engine and sets ErrorOcured. An exception at any step skips the steps
        /// after it and is only logged.
        /// </summary>
        public override void stop()
        {
            try
            {
                //Fermer les composants ialisés
                if ((((frmDisplayDocument)ExecutionView).UctPictureView.ImagePreview.FRDocument) != null)
                {
                    ((frmDisplayDocument) ExecutionView).UctPictureView.ImagePreview.FRDocument.Close();
                }

                //Fermer la fenetre si elle est ouverte
                if (ExecutionView.Owner != null)
                {
                    ((frmDisplayDocument)ExecutionView).CloseForm();
                }
                 ((frmDisplayDocument)ExecutionView).UctPictureView.ImagePreview.AbbyyOcrEngine.ReleaseEngine();
                 ErrorOcured = true;


            }
            catch (Exception ex)
            {
                LogFileManager.Error("stop", GetType(), ex);
            }

        }


        public override List<string> getInputTypes()
        {
            return inputTypes;
        }

        public override List<string> getOutputTypes()
        {
            return outputTypes;
        }

        /// <summary>
        /// Stores the caller's list reference, so getInputTypes then returns that same list object.
        /// </summary>
        public override void setInputTypes(List<string> liste)
        {
            inputTypes = liste;
        }

        public override void setOutputTypes(List<string> liste)
        {
            outputTypes = liste;
        }



        /// <summary>
        /// Acts only when the portal plugin exists, its type's full name is the
        /// OBSPluginOutputOBPortal constant used as both namespace and class name, and it has at
        /// least one output.
        /// </summary>
        public override void ValidateObsPluginOutputObPortal()
        {
            try
            {
                Plugin plugin = PluginAPI.PluginOutputOBPortal;
                if (plugin != null && plugin.GetType().FullName == OBSConst.OBSPluginOutputOBPortal + "." + OBSConst.OBSPluginOutputOBPortal &&
                    plugin.Outputs != null && plugin.Outputs.Any())
                {
                    foreach (PortalOutput output in plugin.Outputs)
                    {
                        // A portal index counts as mapped when this plugin produced it and it is
                        // tied to a DMS index whose ID parses to a non-zero number. An ID that is
                        // not numeric throws, which ends the whole validation in the catch.
                        var lstOfMappedIndexFromIndexMangerPro =
                            output.Indexes.FindAll(
                                index => index.PluginProducer == "Index Manager Pro" && index.DMSIndex != null && Int32.Parse(index.DMSIndex.ID) != 0);
                        // Read from the global list rather than from ListIndex, so model indexes
                        // added at run time take no part in validation.
                        var lstIndexFromIndexMangerPro =
                            DRADEZA.PluginAPI.ListIndex.FindAll(index => index.PluginProducer == "Index Manager Pro");
                        //vérifie si deux index (un dans le Portal le l'autre du plugin index Manager) ont le même nom mais pas le même type
                        bool indexType =
                            !lstOfMappedIndexFromIndexMangerPro.Any(z => lstIndexFromIndexMangerPro.Any(y => z.Name == y.Name && z.Type != y.Type));
                        bool indexName =
                            !lstOfMappedIndexFromIndexMangerPro.Any(z => !lstIndexFromIndexMangerPro.Any(y => z.Name == y.Name));

                        //Verifier si un index obligatoire dans le portal a son equivalent dans le plugin index manager
                        bool mandatory =
                            !lstIndexFromIndexMangerPro.Any(
                                z => z.IsMandatory && !lstOfMappedIndexFromIndexMangerPro.Any(y => z.Name == y.Name) );
                        
                        // An output is valid only if every mapped index has a namesake among this
                        // plugin's indexes, no same-named pair differs in type, and every
                        // mandatory index of this plugin has a mapped namesake. A mandatory "Date"
                        // with no mapped "Date" makes the output invalid.
                        output.IsValide = indexType && indexName && mandatory;
                    }
                    // One invalid output is enough to mark the portal plugin unconfigured. Outputs
                    // that pass never set its flag back to true here.
                    if (plugin.Outputs.Any(o => !o.IsValide))
                    {
                        plugin.IsConfigured = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la validation du plugin portal", GetType(), ex);
            }
        }
        /// <summary>
        /// Utiliser uniquement pour le plugin Index Manager Pro Web Services
        /// </summary>
        public override void ValidateObsPluginOutputWindows()
        {
            // Always throws NotSupportedException for this plugin.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Action du bouton Accepter de la configuration globale du plugins
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Accept_Click(object sender, EventArgs e)
        {
            // Selects the global indexes by type rather than by producer name, unlike configure.
            // It then replaces Config, marks this plugin configured and revalidates the portal
            // mappings against the new state.
            try
            {
                ListIndex =
                     new List<Index>(
                         PluginAPI.ListIndex.FindAll(
                             index =>
                                 ((index.Type == "formated") || (index.Type == "date") ||
                                  (index.Type == "list"))
                                 || ((index.Type == "numeric") || (index.Type == "decimal")) || (index.Type == "text") || (index.Type == "SubListIndex")));

                // A fresh dictionary drops any stale keys and lets Add run without duplicate-key
                // errors on a second Accept.
                Config = new XmlSerializableDictionary<string, string>();
                Config.Add(SHOW_INDEXES_KEY, ((frmIndexManager)AdminUI).indexManagerControl.ChkbxShowIndexesChecked.ToString());
                Config.Add(INDEXES_VISIBILITY_KEY, ((frmIndexManager)AdminUI).indexManagerControl.CbxIndexVisibility.SelectedIndex.ToString());
                Config.Add(PAGES_TO_LOAD_KEY, ((frmIndexManager)AdminUI).indexManagerControl.ChkbxPagesToLoadChecked.ToString());
                // An empty box is stored as "-1", which FillAdminUI turns back into an empty box
                // and start into NbrPagesToDisplay -1. Other text is stored exactly as typed and
                // is parsed only later, in start, with Int32.Parse.
                if (((frmIndexManager)AdminUI).indexManagerControl.TxtBoxNbrToLoad.Text != string.Empty)
                    Config.Add(NBR_PAGES_TO_LOAD, ((frmIndexManager)AdminUI).indexManagerControl.TxtBoxNbrToLoad.Text);
                else
                    Config.Add(NBR_PAGES_TO_LOAD, "-1");

                // Set before validation, which only logs its own failures. Validation can change
                // only the portal plugin's IsConfigured, never this one.
                IsConfigured = true;

                ValidateObsPluginOutputObPortal();
            }
            catch(Exception ex)
            {
                LogFileManager.Error("Accept_Click", GetType(), ex);
            }
        }

        public override bool isAdministrated()
        {
            try
            {
                // Any exception counts as not administrated.
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("isAdministrated", GetType(), ex);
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
		/// Retourne les informations propre à la libraire utilisée par le plugin d'entrée.
		/// Retourne un dictionnaire vide, si aucune information spécifique.
		/// </summary>
		/// <returns></returns>
		public override XmlSerializableDictionary<string, string> GetSpecificInformation()
		{
			return new XmlSerializableDictionary<string, string>();
        }


        public override Index getIndexPro(Index index)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Compares the argument only with upper-case names: "DATE" gives the date icon, while
        /// "date" falls through to the text icon. "NUMBER" and "NUMERIC" share the integer icon,
        /// and any unknown name, or an exception, gives the text icon.
        /// </summary>
        public static System.Drawing.Image GetIndexImageByType(string typeIndex)
        {
            try
            {
                if (typeIndex == "text".ToUpper() || (typeIndex == "formated".ToUpper()))
                {
                    return Resources.index_text;
                }
                else if (typeIndex == "date".ToUpper())
                {
                    return Resources.index_date;
                }
                else if (typeIndex == "number".ToUpper() || typeIndex == "numeric".ToUpper())
                {
                    return Resources.index_int;
                }
                else if (typeIndex == "decimal".ToUpper())
                {
                    return Resources.index_decimal;
                }
                else if (typeIndex == "list".ToUpper())
                {
                    return Resources.index_list;
                }
                else
                {
                    return Resources.index_text;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(OBSPluginProcessingIndexManagerPro), ex);
                return Resources.index_text;
            }
        }


        

    }
}
