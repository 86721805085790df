/*
 * Takes batches of documents handed in by the first configured plugin and runs them through the
 * rest of the workflow's plugins in their configured order. start fills Plugins so that each
 * position matches WorkflowConfiguration.WorkflowPlugins, passes this object to the input plugin's
 * register method, and sends documents already queued to update. update runs the processing
 * plugins marked as running before indexing on the whole batch, then gives each document to
 * TraiterDocument. TraiterDocument runs the remaining plugins, converting the format first where
 * an output asks for it, and then deletes the document's leftover files. The shared
 * WorkflowAPI.CanIProcessNextDocument gate, the byLot flag and ExecutionState control whether
 * another document may start, and stop switches the state to "OFF" and stops every plugin.
 */
using System;
using System.Threading;
using System.Timers;
using System.IO;
using ABBYYEngine;
using DRADEZA;
using OPI;
using System.Windows.Forms;
using TalraZo;
using System.Collections.Generic;
using System.Linq;

namespace ObsWELDERIAService
{
    public partial class WorkflowRunTime : DRADEZA.IObserver
    {
        private const int maxDocToTreat = 20;
        /// <summary>
        /// TraiterDocument sets this just before it configures a conversion plugin. It becomes true
        /// only when the chosen output's DocFormat is exactly "PDFA", and false for any other
        /// non-empty format.
        /// </summary>
        public bool convertToPDFA;

        /// <summary>
        /// start resets this to false. update reads it after a batch has run and calls stop when it
        /// is set.
        /// </summary>
        public bool MustStop { get; set; }

        #region Champs
        /// <summary>
        /// update works this out again for each batch. When true, update keeps the processing gate
        /// closed for the whole batch and TraiterDocument leaves the gate alone. When false, each
        /// document closes the gate and opens it again.
        /// </summary>
        private bool byLot = false;
        private string spoolSeparator = "*";
        public Workflow Workflow;
        /// <summary>
        /// Holds "ON" or "OFF". start sets "ON". stop changes it to "OFF" only from "ON". update's
        /// document loop ends early when it reads "OFF".
        /// </summary>
        public string ExecutionState;
        /// <summary>
        /// AddPluginIndexManagerPro loads this only when a processing plugin asks for manual
        /// indexing, so otherwise it stays null. It is never added to Plugins. TraiterDocument runs
        /// it itself, right after the plugin that asked for it.
        /// </summary>
        public Plugin pluginIndexPro;
        /// <summary>
        /// Each position matches the same position in WorkflowConfiguration.WorkflowPlugins.
        /// Position 0 is the input plugin, so TraiterDocument starts at 1.
        /// </summary>
        public List<Plugin> Plugins = new List<Plugin>();
        /// <summary>
        /// Refers to the same object as Plugins[0]. Its Config["format"] is the source format that
        /// every output's DocFormat is compared against.
        /// </summary>
        private PluginInput pluginInput;
        /// <summary>
        /// start passes this by ref to the input plugin. TraiterDocument later reuses it to hold
        /// only the document being processed, clearing it before and after each document.
        /// </summary>
        private DocumentQueue DocumentQueue;
        private NotifyIcon _notifyIcon = new NotifyIcon();
        #endregion

        /// <summary>
        /// stop raises OnStateChanged with the workflow name and "OFF".
        /// </summary>
        public delegate void ChangeStateEventHandler(object sender, WorkflowChangeStateEventArgs e);
        public event ChangeStateEventHandler OnStateChanged;

        public NotifyIcon NotifyIcon
        {
            get { return _notifyIcon; }
            set { _notifyIcon = value; }
        }

        #region Constructor
        /// <summary>
        /// Any exception here is logged and not rethrown, so construction never fails. The instance
        /// starts "OFF", with an empty workflow and queue and a 2000 ms timer interval.
        /// </summary>
        public WorkflowRunTime()
        {
            try
            {
                this.ExecutionState = "OFF";
                this.DocumentQueue = new DocumentQueue();
                this.Workflow = new Workflow();
                this.timerInput = new System.Timers.Timer();
                this.timerInput.Interval = 2000;
                this.timerInput.Disposed += new EventHandler(timerInput_Disposed);
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("", GetType(), e);
            }
        }

        private void timerInput_Disposed(object sender, EventArgs e)
        {

        }
        #endregion

        #region Methodes
        /// <summary>
        /// When the configuration lists no plugins, only MustStop is reset and ExecutionState keeps
        /// its value. Exceptions are logged, so a failure part-way through can leave the state "ON"
        /// with only some plugins set up.
        /// </summary>
        public void start()
        {
            try
            {
                OPI.LogFileManager.Info("Start workflow", GetType());
                MustStop = false;

                if (this.Workflow.WorkflowConfiguration.WorkflowPlugins.Count > 0)
                {
                    this.ExecutionState = "ON";
                    // A new list is built on each start, so starting again does not add to the
                    // plugins of an earlier run.
                    this.Plugins = new List<Plugin>();

                    object[] args = new object[] { Workflow };
                    for (int i = 0; i < this.Workflow.WorkflowConfiguration.WorkflowPlugins.Count; i++)
                    {
                        // Each plugin is added before the null check, so Plugins[i] keeps the same
                        // position as WorkflowPlugins[i].
                        this.Plugins.Add(PluginManager.Plugins[this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name]);
                        if (this.Plugins[i] != null)
                        {
                            this.Plugins[i].ExecutionUserInterfaceTitle = this.Workflow.Name;
                            this.Plugins[i].ListIndex = new List<Index>();
                            this.Plugins[i].ListIndex = this.Workflow.WorkflowConfiguration.ListIndex;

                            this.Plugins[i].finalizePlugin(args);
                            // AddPluginIndexManagerPro reads IncludeManualIndexing, so it must run
                            // after this loop has copied the flag from the configuration.
                            if (this.Plugins[i] is PluginProcessing)
                            {
                                (this.Plugins[i] as PluginProcessing).IncludeManualIndexing = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].IncludeManualIndexing;
                            }
                        }
                    }

                    OPI.LogFileManager.Debug("AddPluginIndexManagerPro()", GetType());
                    AddPluginIndexManagerPro();

                    OPI.LogFileManager.Debug("Create new instance of input plugin", GetType());
                    #region PluginInput
                    // The first configured plugin must be a PluginInput. Any other type makes the
                    // cast throw, and the exception goes to the catch below.
                    this.pluginInput = (PluginInput)this.Plugins[0];

                    
                    // Passes this runtime, an IObserver whose update override takes lists of
                    // documents.
                    this.pluginInput.register(this);

                    OPI.LogFileManager.Debug("Configure plugin", GetType());
                    ((Plugin)this.pluginInput).Config = Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
                    this.pluginInput.Culture = Thread.CurrentThread.CurrentCulture;
                    WorkflowChangeStateEventArgs e = new WorkflowChangeStateEventArgs(Workflow.Name, "ON");


                    OPI.LogFileManager.Debug("Start timer", GetType());
                    // A new queue is passed by ref, so the input plugin can fill it, or replace
                    // it, during start.
                    DocumentQueue = new DocumentQueue();
                    ((Plugin)this.pluginInput).start(ref DocumentQueue);

                    if (this.DocumentQueue.Queue.Count > 0)
                    {
                        OPI.LogFileManager.Debug("Treate documents in queue", GetType());
                        foreach (Document doc in this.DocumentQueue.Queue)
                        {
                            doc.WorkflowName = Workflow.Name;
                        }
                        OPI.LogFileManager.Debug("Update", GetType());
                        // A list copy is passed because TraiterDocument clears this.DocumentQueue
                        // for every document. update works from its own queue, built from this
                        // copy.
                        this.update(new List<Document>(this.DocumentQueue.Queue));
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("", GetType(), e);
            }
            
        }

        /// <summary>
        /// Stops at the first PluginProcessing with IncludeManualIndexing set, so at most one index
        /// manager is loaded, with an empty Config and the workflow name as its title. Load
        /// failures are logged, and pluginIndexPro stays as it was.
        /// </summary>
        private void AddPluginIndexManagerPro()
        {
            try
            {
                #region
                foreach (Plugin plugin in Plugins)
                {
                    if (plugin is PluginProcessing && (plugin as PluginProcessing).IncludeManualIndexing)
                    {
                        this.pluginIndexPro = PluginAPI.loadPluginByName("OBSPluginProcessingIndexManagerPro");
                        this.pluginIndexPro.Config = new XmlSerializableDictionary<string, string>();
                        this.pluginIndexPro.ExecutionUserInterfaceTitle = this.Workflow.Name;
                        break;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Runs the input plugin only while the shared gate is open, so polling pauses while a
        /// document is being processed.
        /// </summary>
        private void timerInput_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (DRADEZA.WorkflowAPI.CanIProcessNextDocument) { ((Plugin)this.pluginInput).start(); }
        }

        /// <summary>
        /// Runs plugins 1 to N-1 on one document. It skips plugins that are not startable, the
        /// index manager's position, and processing plugins that run before indexing, because
        /// update has already run those. A plugin with outputs works on a converted copy queue. A
        /// plugin without outputs works on DocumentQueue and may be followed by the index manager.
        /// The document's leftover files are deleted at the end.
        /// </summary>
        private void TraiterDocument(Document document)
        {
            try
            {
                OPI.LogFileManager.Info("--Debut de traitement du document" + document.File.Name + "--", GetType());
                // Closing the gate stops timer polls, and update when not in batch mode, from
                // starting another document meanwhile. The finally block opens it again only when
                // byLot is false, because in batch mode update opens it after the whole batch.
                DRADEZA.WorkflowAPI.CanIProcessNextDocumentDisable();

                PluginConversion pluginConversion = null;
                Plugin plugin;
                Output output;
                // Returns -1 when there is no index manager. Since i starts at 1, the test i !=
                // IdxManag then never skips a plugin.
                int IdxManag = GetIndexManager();
                DocumentQueue queueTmp = new DocumentQueue();
                if(byLot == false)
                    DRADEZA.WorkflowAPI.CanIProcessNextDocumentDisable();
                this.DocumentQueue.Queue.Clear();
                document.WorkflowName = Workflow.Name;
                this.DocumentQueue.Queue.Enqueue(document);
                // Makes Utility.SaveIndexToKeyWords run at most once per document, for the first
                // plugin that exports without a conversion.
                bool saveIndex = false;
                for (int i = 1; i < Workflow.WorkflowConfiguration.WorkflowPlugins.Count; i++)
                {
                    try
                    {
                        // Config, Outputs and IsStartable are copied from the configuration again
                        // before every document. GetPluginAttributes gets the previous plugin and
                        // this one by ref, and the result is stored back because a ref argument
                        // can be given a different instance.
                        Plugins[i].Config = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].Config;
                        Plugins[i].Outputs = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].Outputs;
                        Plugins[i].IsStartable = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].IsStartable;
                        plugin = Plugins[i];
                        PluginAPI.GetPluginAttributes(Plugins[i - 1], ref plugin);
                        Plugins[i] = plugin;
                        if(Plugins[i].IsStartable && i != IdxManag)
                        {
                            // Plugins that are not PluginProcessing always run here. Processing
                            // plugins run only when IsAfterIndexing is set, because update has
                            // already run the others on the whole batch.
                            if ( (Plugins[i] is PluginProcessing) == false || (Plugins[i] as PluginProcessing).IsAfterIndexing)
                            {
                                // this.Workflow contient l'ancienne instance (dont la liste des indexes sont différents) donc on met a jour l'instance de plugin avec ses entrées sorties
                                Plugins[i].Config = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].Config;
                                Plugins[i].IsStartable = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].IsStartable;
                                plugin = Plugins[i];
                                PluginAPI.GetPluginAttributes(Plugins[i-1], ref plugin);
                                Plugins[i] = plugin;
                                if (Plugins[i].Outputs.Count > 0)
                                {
                                    try
                                    {
                                        // New Document objects on the same file path are queued,
                                        // with indexes, workflow name and model id copied. This
                                        // lets queueTmp be converted and cleared without changing
                                        // the entries in DocumentQueue.
                                        queueTmp.Queue.Clear();
                                        foreach (Document doc in DocumentQueue.Queue)
                                        {
                                            if (doc.File.FullName.ToLower().EndsWith(".xps"))
                                            {
                                                // FileInfo.MoveTo updates doc.File itself.
                                                // "scan.xps" becomes "scan.pdf", and if
                                                // GetPDFDocProperties returns false for it, the
                                                // second Remove strips ".pdf" and the file goes back
                                                // to "scan.xps".
                                                doc.File.MoveTo(doc.File.FullName.Remove(doc.File.FullName.Length - 4, 4) + ".pdf");
                                                if (!ITextSharpDocumentTools.GetPDFDocProperties(new FileInfo(doc.File.FullName)))
                                                    doc.File.MoveTo(doc.File.FullName.Remove(doc.File.FullName.Length - 4, 4) + ".xps");
                                            }
                                            Document d = new Document(new FileInfo(doc.File.FullName));
                                            d.Indexes = doc.Indexes;
                                            d.WorkflowName = doc.WorkflowName;
                                            d.IdLadModel = doc.IdLadModel;
                                            queueTmp.Queue.Enqueue(d);
                                        }

                                        // With a single output, one rule applies to every document
                                        // in queueTmp.
                                        if (Plugins[i].Outputs.Count == 1)
                                        {
                                            output = Plugins[i].Outputs[0];
                                            // No conversion is needed when the formats match,
                                            // ignoring case and surrounding spaces, and the
                                            // DocType is "Default" in any case or empty. For
                                            // example, input "pdf" with output " PDF " and DocType
                                            // "default" gives no conversion.
                                            if (this.pluginInput.Config["format"].ToLower().Trim().Equals(output.DocFormat.ToLower().Trim())
                                                && (output.DocType.ToLower().Equals("Default".ToLower()) || String.IsNullOrEmpty(output.DocType)))
                                            {
                                                pluginConversion = null;
                                            }
                                            else
                                            {
                                                // Picks a plugin that converts from the input format
                                                // to the output's format. bool.Parse accepts only
                                                // "true" or "false" in any case, and throws
                                                // otherwise, which sends control to the catch below.
                                                pluginConversion = LicenceManager.GetAppropriateConversionPlugin(this.pluginInput.Config["format"], output.DocFormat);
                                                foreach (Document doc in queueTmp.Queue)
                                                {
                                                    doc.AddIndexesToKeywords = bool.Parse(output.AddIndexesToKeywords);
                                                    doc.SelectedIndexes = output.SelectedIndexes;
                                                }
                                            }
                                            

                                            if (pluginConversion != null)
                                            {
                                                // A new Config is made for each conversion, so the
                                                // Add calls cannot hit keys left from an earlier
                                                // output. DocQuality is added only when set, and
                                                // DocType only when DocFormat is set.
                                                pluginConversion.Config = new XmlSerializableDictionary<string, string>();
                                                if (string.IsNullOrEmpty(output.DocQuality) == false)
                                                {
                                                    pluginConversion.Config.Add("DocQuality", output.DocQuality);
                                                }
                                                if (String.IsNullOrEmpty(output.DocFormat) == false)
                                                {
                                                    // The format check is case-sensitive: "PDFA" gives
                                                    // true and "pdfa" gives false.
                                                    convertToPDFA = false;
                                                    pluginConversion.Config.Add("DocType", output.DocType);
                                                    if (output.DocFormat == "PDFA")
                                                    {
                                                        convertToPDFA = true;
                                                    }

                                                }
                                                pluginConversion.start(ref queueTmp);
                                            }
                                        }
                                        else
                                        {
                                            // With several outputs, each document follows the
                                            // output whose IdModel matches its IdLadModel. A
                                            // document with no model id, or with no matching
                                            // output, gets no conversion of its own.
                                            int iSize = queueTmp.Queue.Count;
                                            List<Document> docsTmp = queueTmp.Queue.ToList();
                                            // Each pass takes the next document of a snapshot of
                                            // the queue taken before conversion; a matching
                                            // "continue" skips the conversion for it.
                                            for (int j = 0; j < iSize; j++)
                                            {
                                                Document doc = docsTmp[j];
                                                if (string.IsNullOrEmpty(doc.IdLadModel) == false)
                                                {
                                                    // FirstOrDefault takes the first output with this
                                                    // model id and returns null when none matches.
                                                    output = Plugins[i].Outputs.FirstOrDefault(o => o.IdModel == doc.IdLadModel);
                                                    if (output != null)
                                                    {
                                                        if (this.pluginInput.Config["format"].ToLower().Trim().Equals(output.DocFormat.ToLower().Trim()))
                                                        {
                                                            if (output.DocType.ToLower().Equals("Default".ToLower()) || String.IsNullOrEmpty(output.DocType))
                                                            {
                                                                pluginConversion = null;
                                                                continue;
                                                            }
                                                        }

                                                        pluginConversion = LicenceManager.GetAppropriateConversionPlugin(this.pluginInput.Config["format"], output.DocFormat);
                                                        pluginConversion.Config = new XmlSerializableDictionary<string, string>();
                                                        if (string.IsNullOrEmpty(output.DocQuality) == false)
                                                        {
                                                            pluginConversion.Config.Add("DocQuality", output.DocQuality);
                                                        }
                                                        if (String.IsNullOrEmpty(output.DocFormat) == false)
                                                        {
                                                            convertToPDFA = false;
                                                            pluginConversion.Config.Add("DocType", output.DocType);
                                                            if (output.DocFormat == "PDFA")
                                                            {
                                                                convertToPDFA = true;
                                                            }

                                                        }

                                                        doc.AddIndexesToKeywords = bool.Parse(output.AddIndexesToKeywords);

                                                        doc.SelectedIndexes = output.SelectedIndexes;

                                                        // The conversion replaces the head of the queue, so the queue is
                                                        // turned until this document is its head.
                                                        for (int k = queueTmp.Queue.Count; k > 0 && !ReferenceEquals(queueTmp.Queue.Peek(), doc); k--)
                                                            queueTmp.Queue.Enqueue(queueTmp.Queue.Dequeue());
                                                        // Converts only this document. After the rotation
                                                        // above, it is at the head of queueTmp.
                                                        pluginConversion.start(doc, ref queueTmp);
                                                    }
                                                }
                                            }
                                        }
                                        // Removes documents marked as ignored from queueTmp before
                                        // the plugin runs. After the loop, pluginConversion
                                        // matches the last document that matched an output, and it
                                        // is null when that document needed no conversion.
                                        this.IgnoredDocument(ref queueTmp);
                                    }
                                    catch (Exception e)
                                    {
                                        // When conversion fails, pluginConversion is cleared, so
                                        // the code below treats queueTmp as not converted and does
                                        // not delete its files.
                                        OPI.LogFileManager.Error("", GetType(), e);
                                        pluginConversion = null;
                                        if (byLot == false)
                                            DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
                                    }
                                }
                                if (queueTmp.Queue.Count != 0) // Utiliser le queueQufitn si conversion avant export
                                {
                                    // Keywords are saved here only when no conversion plugin is
                                    // set. On the conversion path, each document is given
                                    // AddIndexesToKeywords and SelectedIndexes instead.
                                    if(pluginConversion == null && saveIndex == false)
                                    {
                                        Utility.SaveIndexToKeyWords(queueTmp, Plugins[i]);
                                        saveIndex = true;
                                    }
                                    Plugins[i].start(ref queueTmp);
                                    // When a conversion was set, the files in queueTmp are deleted
                                    // once the plugin has run on them. The queue is then cleared,
                                    // so the next plugin starts from a fresh copy.
                                    if (pluginConversion != null)
                                    {
                                        foreach (Document doc in queueTmp.Queue)
                                        {
                                            doc.File.Delete();
                                        }
                                        pluginConversion = null;
                                    }
                                    queueTmp.Queue.Clear();
                                }
                                else if (Plugins[i].Outputs.Count == 0)
                                {
                                    // This branch runs only for a plugin without outputs. A plugin
                                    // with outputs whose queueTmp ended up empty, for example
                                    // because every document was ignored, is not started at all.
                                    Plugins[i].start(ref DocumentQueue);
                                    
                                    // The index manager gets this plugin's indexes, each mapped
                                    // through getIndexPro, and then runs on the same queue.
                                    if (Plugins[i] is PluginProcessing && (Plugins[i] as PluginProcessing).IncludeManualIndexing)
                                    {
                                        this.pluginIndexPro.ListIndex = new List<Index>();
                                        foreach (Index index in Plugins[i].ListIndex)
                                        {
                                            this.pluginIndexPro.ListIndex.Add((Plugins[i] as PluginProcessing).getIndexPro(index));
                                        }
                                        this.pluginIndexPro.start(ref DocumentQueue);
                                    }

                                    this.IgnoredDocument(ref DocumentQueue);
                                }
                                // An error in a plugin stops the workflow and leaves before the
                                // cleanup below. The finally block still opens the gate again when
                                // byLot is false.
                                if (Plugins[i].ErrorOcured)
                                {
                                    OPI.LogFileManager.Info("ErrorOcured in Plugin: " + Plugins[i].Name, GetType());
                                    this.stop();
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception in one plugin is logged with that plugin's configured name,
                        // and the loop goes on to the next plugin.
                        LogFileManager.Error("TraiterDocument (Plugin : " + Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name + ")", GetType(), e);
                        if (byLot == false)
                            DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
                    }
                }

                #region Suppression des PDF non fonctionnels
                // Deletes every file in the document's folder whose name without its extension
                // equals the document's, or equals it followed by "-pdfa". For "C:\in\scan.tif",
                // the files scan.tif, scan.pdf and scan-pdfa.pdf are deleted. Files without an
                // extension are left alone.
                foreach (Document doc in this.DocumentQueue.Queue)
                {
                    if (doc.File != null)
                    {
                        
                        foreach (FileInfo file in doc.File.Directory.GetFiles())
                        {
                            if (Path.HasExtension(file.FullName) && Path.HasExtension(doc.File.FullName))
                            {
                                if (file.Name.Replace(file.Extension, "") == doc.File.Name.Replace(doc.File.Extension, "") ||
                                    file.Name.Replace(file.Extension, "") == doc.File.Name.Replace(doc.File.Extension, "") + "-pdfa")
                                {
                                    Utility.DeleteFile(file);
                                }
                            }
                        }
                    }                        
                }
                // Suppresion des fichiers temporaires liée au document
                if (document != null)
                {
                    // The temporary files listed in RelatedFiles are deleted too.
                    foreach (string file in document.RelatedFiles)
                    {
                        Utility.DeleteFile(file);
                    }
                }
                #endregion

                this.DocumentQueue.Queue.Clear();

                // An index manager error stops the workflow, as a plugin error does.
                if (this.pluginIndexPro != null && this.pluginIndexPro.ErrorOcured)
                {
                    OPI.LogFileManager.Info("ErrorOcured", GetType());
                    this.stop();
                    return;
                }
                this._notifyIcon.Dispose();
                if(document != null && document.File != null)
                    OPI.LogFileManager.Info("--Fin de traitement du document" + document.File.Name + "--", GetType());
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("TraiterDocument", GetType(), e);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the gate closed at the start
                // is opened again whenever byLot is false.
                if(byLot == false)
                    DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
            }
        }

        /// <summary>
        /// Does nothing when the gate is already closed on entry, so those documents are not
        /// processed in this call. Exceptions are logged, and the gate is opened again whatever
        /// byLot is.
        /// </summary>
        public override void update(List<Document> documents)
        {
            try
            {
                if (DRADEZA.WorkflowAPI.CanIProcessNextDocument)
                {
                    #region Meta code

                    OPI.LogFileManager.Info("Process Document ", GetType());

                    // GetIndexManager returns -1 when there is no index manager, and position 0 is
                    // the input plugin, so "> 0" means an index manager after the input. For
                    // example, plugins [input, converter, IndexManagerPro] give 2, so byLot is
                    // true.
                    byLot = GetIndexManager() > 0 || Plugins.Find(pl => pl is PluginProcessing && (pl as PluginProcessing).IsAfterIndexing == false) != null;
                    if (byLot)
                        DRADEZA.WorkflowAPI.CanIProcessNextDocumentDisable();
                    DocumentQueue queue = GetDocumentQueue(documents);
                    // This works on the local queue built just above, whose documents are handed
                    // on to the processing stages.
                    DeleteBlankPagesAndApplyAutoRotation(ref queue);
                    this.IgnoredDocument(ref queue);
                    
                    // These are the processing plugins that TraiterDocument skips. Each runs on
                    // the whole batch in configured order, and documents it marks as ignored are
                    // then removed.
                    for (int i = 0; i < this.Plugins.Count; i++)
                    {
                        if(this.Plugins[i] is PluginProcessing && (this.Plugins[i] as PluginProcessing).IsAfterIndexing == false)
                        {
                            this.Plugins[i].Config = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].Config;
                            this.Plugins[i].IsStartable = this.Workflow.WorkflowConfiguration.WorkflowPlugins[i].IsStartable;
                            Plugin plugin = this.Plugins[i];
                            PluginAPI.GetPluginAttributes(this.Plugins[i - 1], ref plugin);
                            this.Plugins[i] = plugin;
                            LogFileManager.Info("Plugin:  " + this.Plugins[i].Name, GetType());                            
                            this.Plugins[i].start(ref queue);
                            LogFileManager.Info("IgnoredDocument", GetType());
                            this.IgnoredDocument(ref queue);
                        }
                    }

                    
                    // The loop ends as soon as stop has set "OFF", for example after a plugin
                    // error inside TraiterDocument.
                    foreach (Document item in queue.Queue)
                    {
                        if (ExecutionState == "OFF")
                            break;
                        // In batch mode the gate is held closed, so byLot lets each document
                        // through. Otherwise a document is passed over when the gate is closed at
                        // that moment.
                        if (byLot || DRADEZA.WorkflowAPI.CanIProcessNextDocument)
                        {
                            LogFileManager.Info("TraiterDocument", GetType());
                            this.TraiterDocument(item);
                        }
                    }

                    #endregion
                    // Opens the gate that was closed for the batch before the loop.
                    if (byLot)
                        DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
                    if(MustStop)
                    {
                        LogFileManager.Info("MustStop ", GetType());
                        this.stop();
                    }
                    // Si on a craché ou demandé l'arrêt
                    if (ExecutionState == "OFF") return;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
            }
        }
        /// <summary>
        /// For each document, the file is replaced by the path that AbbyyUtilities returns.
        /// Exceptions are logged, and the rest of the queue is left unprocessed.
        /// </summary>
        private void DeleteBlankPagesAndApplyAutoRotation(ref DocumentQueue documents)
        {
            try
            {
                if (this.Workflow.DeleteBlankPages || this.Workflow.ApplyAutomaticRotation)
                {
                    // Each pass takes one document off the queue and puts one back, so Count stays
                    // the same. After Count passes, every document has been handled once and the
                    // queue is back in its first order.
                    for (int i = 0; i < documents.Queue.Count; i++)
                    {
                        Document document = documents.Queue.Dequeue();
                        document.WorkflowName = this.Workflow.Name;
                        document.File = new FileInfo(AbbyyUtilities.DeleteBlankPagesAndAutomaticRotation(document, this.Workflow.ApplyAutomaticRotation, this.Workflow.DeleteBlankPages, this.Workflow.WorkflowInformations[DRADEZA.OBSConst.INPUT_TYPE]));
                        documents.Queue.Enqueue(document);
                    }
                }
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("", GetType(), e);
            }
        }

        /// <summary>
        /// The first document in the list becomes the head of the queue. Queue&lt;T&gt; throws on a
        /// null list, and this returns an empty queue in that case.
        /// </summary>
        private DocumentQueue GetDocumentQueue(List<Document> documents)
        {
            try
            {
                return new DocumentQueue
                {
                    Queue = new Queue<Document>(documents),
                };
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("", GetType(), e);
                return new DocumentQueue();
            }
        }

        /// <summary>
        /// Returns the position of the first plugin named OBSPluginProcessingIndexManagerPro,
        /// ignoring case. It returns -1 when there is none, or when reading a name throws, for
        /// example on a null entry.
        /// </summary>
        private int GetIndexManager()
        {
            try
            {
                for (int i = 0; i < Plugins.Count; i++)
                {
                    if (Plugins[i].Name.ToUpper() == "OBSPLUGINPROCESSINGINDEXMANAGERPRO")
                        return i;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        private void StopPlugins()
        {
            try
            {
                for (int i = 0; i < Plugins.Count; i++)
                {
                    // Plugins are stopped in list order. An exception from one ends the loop, so
                    // the plugins after it are not stopped.
                    Plugins[i].stop();
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("StopPlugins", GetType(), e);
            }
        }

        /// <summary>
        /// Acts only while the state is "ON", so several calls stop the plugins and raise
        /// OnStateChanged once per run.
        /// </summary>
        public void stop()
        {
            try
            {
                OPI.LogFileManager.Info("ExecutionState: " + ExecutionState, GetType());
                if (this.ExecutionState.Equals("ON"))
                {
                    this.ExecutionState = "OFF";

                    StopPlugins();
                    WorkflowChangeStateEventArgs e = new WorkflowChangeStateEventArgs(this.Workflow.Name, "OFF");
                    if (e != null)
                    {
                        OnStateChanged(this, e);
                    }
                }
            }
            catch (Exception e)
            {
                OPI.LogFileManager.Error("", GetType(), e);
            }
        }

        /// <summary>
        /// Visits each document once and puts the ones not ignored back in their order. Ignored
        /// documents leave the queue and, when their file exists, are moved to a Cancel subfolder
        /// of their own folder. Exceptions are logged, which can leave the queue part-way through.
        /// </summary>
        public void IgnoredDocument(ref DocumentQueue docQueue)
        {
            try
            {
                string path = "";
                int i = 0;
                // j holds the starting Count, so documents put back in this pass are not visited
                // again.
                for (int s = 0, j = docQueue.Queue.Count; s < j; s++)
                {
                    Document doc;
                    doc = docQueue.Queue.Dequeue();
                    if (doc.IsIgnored)
                    {
                        if (doc.File != null)
                        {
                            if (doc.File.Exists)
                            {
                                // The Cancel folder is created the first time a document from that
                                // folder is ignored.
                                DirectoryInfo ignoreDirectory = new DirectoryInfo(Path.GetDirectoryName(doc.File.FullName) + "\\Cancel\\");
                                if (!ignoreDirectory.Exists)
                                    ignoreDirectory.Create();
                                // When the name is taken in Cancel, a counter is appended before
                                // the extension. For "scan.tif" the tries are "scan.tif",
                                // "scan1.tif", "scan2.tif". For an .xps file the .pdf name it is stored
                                // under is checked too.
                                path = ignoreDirectory.FullName + Path.GetFileNameWithoutExtension(doc.File.FullName) + doc.File.Extension;
                                i = 1;
                                while (File.Exists(path) || (path.ToLower().EndsWith(".xps") && File.Exists(path.Remove(path.Length - 4, 4) + ".pdf")))
                                {
                                    path = ignoreDirectory.FullName + Path.GetFileNameWithoutExtension(doc.File.FullName) + i + doc.File.Extension;
                                    ++i;
                                }
                                if (path.ToLower().EndsWith(".xps"))
                                {
                                    File.Move(doc.File.FullName, path.Remove(path.Length - 4, 4) + ".pdf");
                                }
                                else
                                    File.Move(doc.File.FullName, path);
                                // Sets the try count one past the configured maximum.
                                doc.MSQTryTimeCount = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes + 1;
                                if ((doc.MSQErrorMsg ?? "").Trim() == "") // a document read from a folder has no message yet (null)
                                {
                                    doc.MSQErrorMsg = OPI.I18n._("Runtime.Error.Archiving");//"Erreur lors de l'archivage de ce document.";
                                    MSMQsender msqSender = new MSMQsender();
                                    msqSender.SendDocumentToMSMQ(doc, "Runtime", doc.MSQErrorMsg, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        docQueue.Queue.Enqueue(doc);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        #endregion
    }
}
