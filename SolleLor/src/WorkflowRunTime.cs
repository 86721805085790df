/*
 * Runs one configured workflow: start builds the plugin chain from the workflow configuration and
 * uses the first plugin as the input source, which reports new documents back through update.
 * update picks a mode for the batch. In batch mode (byLot) the shared WorkflowAPI gate,
 * CanIProcessNextDocument, is closed once for the whole batch; otherwise TraiterDocument closes
 * and reopens it for each document. update then runs the batch-wide steps (blank-page removal and
 * rotation, processing plugins set to run before indexing, the index manager) and hands each
 * document to TraiterDocument. TraiterDocument passes the document through the remaining plugins,
 * converting formats where an output asks for it. IgnoredDocument moves ignored documents to a
 * Cancel folder after each stage, and stop sets the state to OFF, stops every plugin and raises
 * OnStateChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using log4net;
using TalraZo;
using OPI;

namespace SolleLor
{
    public partial class WorkflowRunTime : DRADEZA.IObserver
    {
        private string spoolSeparator = "*";
        /// <summary>
        /// Rebuilt by start in configuration order, so Plugins[i] always pairs with
        /// Workflow.WorkflowConfiguration.WorkflowPlugins[i], whose Config, Outputs and IsStartable
        /// are copied across by that same index; entry 0 is the input plugin.
        /// </summary>
        public List<DRADEZA.Plugin> Plugins = new List<DRADEZA.Plugin>();
        public DRADEZA.Workflow Workflow;
        /// <summary>
        /// Reset to false whenever a conversion plugin gets a non-empty DocFormat, and set to true
        /// only when that format is exactly "PDFA" (case-sensitive).
        /// </summary>
        public bool convertToPDFA;
        /// <summary>
        /// Holds "ON" or "OFF": start sets "ON" and stop sets "OFF", and update stops handing
        /// documents to TraiterDocument as soon as it reads "OFF".
        /// </summary>
        public string ExecutionState;
        /// <summary>
        /// Filled by AddPluginIndexManagerPro only when a processing plugin includes manual
        /// indexing; TraiterDocument runs it after such a plugin and stops the workflow if it
        /// reports an error.
        /// </summary>
        public DRADEZA.Plugin pluginIndexPro;
        /// <summary>
        /// Plugins[0] cast to the input type; it is registered with this runtime so that it calls
        /// update with each new batch.
        /// </summary>
        private DRADEZA.PluginInput pluginInput;
        private NotifyIcon _notifyIcon = new NotifyIcon();
        /// <summary>
        /// Shared queue. start passes it to the input plugin, and TraiterDocument clears it and
        /// refills it with the single document being processed.
        /// </summary>
        private DRADEZA.DocumentQueue DocumentQueue;
        /// <summary>
        /// Set by update for each batch. When true, update holds the gate closed across the whole
        /// batch, and TraiterDocument leaves the gate alone.
        /// </summary>
        private bool byLot = false;
        /// <summary>
        /// Set to true by RunIndexManager when the index manager reports an error; update then
        /// calls stop after the batch has been handed on.
        /// </summary>
        public bool MustStop { get; set; }
        /// <summary>
        /// Raised with the workflow name and "ON" from start, and with "OFF" from stop.
        /// </summary>
        public event ChangeStateEventHandler OnStateChanged;
        public delegate void ChangeStateEventHandler(object sender, DRADEZA.WorkflowChangeStateEventArgs e);

        /// <summary>
        /// The icon that TraiterDocument disposes at the end of each document it completes.
        /// </summary>
        public NotifyIcon NotifyIcon
        {
            get
            {
                return _notifyIcon;
            }
            set
            {
                _notifyIcon = value;
            }
        }

        /// <summary>
        /// Starts in the "OFF" state with an empty queue and workflow, and sets the input timer to
        /// 5000 ms. Exceptions are logged and never rethrown, so the object is still created.
        /// </summary>
        public WorkflowRunTime()
        {
            try
            {
                ExecutionState = "OFF";
                DocumentQueue = new DRADEZA.DocumentQueue();
                Workflow = new DRADEZA.Workflow();
                timerInput = new System.Timers.Timer();
                timerInput.Interval = 5000;
                timerInput.Disposed += new EventHandler(timerInput_Disposed);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void timerInput_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing, and the state stays "OFF", when the workflow configures no plugins.
        /// </summary>
        public void start()
        {
            try
            {
                if (Workflow.WorkflowConfiguration.WorkflowPlugins.Count > 0)
                {
                    ExecutionState = "ON";

                    Plugins = new List<DRADEZA.Plugin>();
                    for (int i = 0; i < Workflow.WorkflowConfiguration.WorkflowPlugins.Count; i++)
                    {
                        // Each entry is added even if the lookup yields null, so list positions
                        // stay aligned with the configuration; only non-null entries are set up
                        // below.
                        Plugins.Add(DRADEZA.PluginManager.Plugins[Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name]);
                        if (Plugins[i] != null)
                        {
                            object[] param = new object[] { Workflow };
                            Plugins[i].ExecutionUserInterfaceTitle = Workflow.Name;

                            Plugins[i].ListIndex = new List<DRADEZA.Index>();

                            Plugins[i].ListIndex = Workflow.WorkflowConfiguration.ListIndex;
                            Plugins[i].finalizePlugin(param);

                            // IncludeManualIndexing is copied from the configuration here.
                            // AddPluginIndexManagerPro reads this value, which is why it is called
                            // only after the loop.
                            if (Plugins[i] is DRADEZA.PluginProcessing)
                            {
                                ((DRADEZA.PluginProcessing)Plugins[i]).IncludeManualIndexing = Workflow.WorkflowConfiguration.WorkflowPlugins[i].IncludeManualIndexing;
                            }
                        }
                    }
                    AddPluginIndexManagerPro();
                    // The first configured plugin must be an input plugin; if it is not, the cast
                    // throws, the exception is logged and the input is never started.
                    pluginInput = (DRADEZA.PluginInput)Plugins[0];

                    pluginInput.register(this);
                    pluginInput.Config = Workflow.WorkflowConfiguration.WorkflowPlugins[0].Config;
                    // The input runs with the culture of the thread that calls start.
                    pluginInput.Culture = Thread.CurrentThread.CurrentCulture;

                    DRADEZA.WorkflowChangeStateEventArgs ev = new DRADEZA.WorkflowChangeStateEventArgs(Workflow.Name, "ON");
                    if (ev != null)
                        OnStateChanged(this, ev);

                    DocumentQueue = new DRADEZA.DocumentQueue();

                    // The input plugin may queue documents during start; each one is stamped with
                    // the workflow name and processed right away through update.
                    pluginInput.start(ref DocumentQueue);

                    if (DocumentQueue.Queue.Count > 0)
                    {
                        foreach (DRADEZA.Document doc in DocumentQueue.Queue)
                        {
                            doc.WorkflowName = Workflow.Name;
                        }
                        // A snapshot list is passed. update builds its own queue from it, while
                        // TraiterDocument clears DocumentQueue for every document.
                        update(new List<DRADEZA.Document>(DocumentQueue.Queue));
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Picks up the shared manual-indexing plugin from PluginsProcessing under its fixed key,
        /// once, as soon as one processing plugin asks for manual indexing (hence the break). It
        /// gets an empty config and the workflow title. If no plugin asks for it, pluginIndexPro
        /// keeps its previous value.
        /// </summary>
        private void AddPluginIndexManagerPro()
        {
            try
            {
                foreach (DRADEZA.Plugin plugin in Plugins)
                {
                    if (plugin is DRADEZA.PluginProcessing && ((DRADEZA.PluginProcessing)plugin).IncludeManualIndexing)
                    {
                        pluginIndexPro = DRADEZA.PluginManager.PluginsProcessing["OBSPluginProcessingIndexManagerPro"];
                        pluginIndexPro.Config = new XmlSerializableDictionary<string, string>();
                        pluginIndexPro.ExecutionUserInterfaceTitle = Workflow.Name;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        // Ne pas supprimer
        private void timerInput_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Starts the input again only while the gate is open, so no new input is read while a
            // document is still being processed.
            if (DRADEZA.WorkflowAPI.CanIProcessNextDocument)
               pluginInput.start();
        }

        /// <summary>
        /// Runs one document through every startable plugin after the input, except the index
        /// manager and the plugins that run before indexing, which update has already applied to
        /// the batch. Plugins with outputs work on fresh copies held in a separate queue, converted
        /// when the output format or type requires it. Plugins without outputs work on
        /// DocumentQueue itself. The finally block always reopens the gate in single-document mode,
        /// even after a plugin error ends the run early.
        /// </summary>
        private void TraiterDocument(DRADEZA.Document document)
        {
            try
            {
                // Counted before any work, so documents that fail are counted as well.
                DRADEZA.WorkflowAPI.TotalDocumentsProcessed++;
                LogFileManager.Info("--Debut de traitement du document" + document.File.Name + "--", GetType());

                DRADEZA.PluginConversion plugin = null;
                DRADEZA.Output finalOutput;
                DRADEZA.Plugin pl;

                // -1 when the workflow has no index manager step.
                var IndexManagerIndex = GetIndexManager();

                // Working queue of copies for plugins with outputs, so that conversion and
                // deletion never touch the Document objects held in DocumentQueue.
                DRADEZA.DocumentQueue queue = new DRADEZA.DocumentQueue();

                // In single-document mode the gate is closed here and reopened in finally; in
                // batch mode update owns it.
                if (!byLot)
                    DRADEZA.WorkflowAPI.CanIProcessNextDocumentDisable();

                // DocumentQueue is cut down to just this document, which carries the workflow's
                // rotation and blank-page flags.
                DocumentQueue.Queue.Clear();
                document.WorkflowName = Workflow.Name;
                document.automatiqueRotation = Workflow.ApplyAutomaticRotation;
                document.deleteblankpages = Workflow.DeleteBlankPages;

                DocumentQueue.Queue.Enqueue(document);
                // Makes sure indexes are written to keywords at most once per document, before the
                // first plugin that runs on copies without a conversion.
                bool isIndexSaved = false;

                
                //Boucle des plugins
                for (int i = 1; i < Workflow.WorkflowConfiguration.WorkflowPlugins.Count; i++)
                {
                    try
                    {
                        // The loop starts at 1 because entry 0 is the input plugin.
                        if (Plugins[i].IsStartable && i != IndexManagerIndex)
                        {
                            //sauvegarde des index  avant indexmanager
                            if (!(Plugins[i] is DRADEZA.PluginProcessing) || ((DRADEZA.PluginProcessing)Plugins[i]).IsAfterIndexing)
                            {
                                // Config, Outputs and IsStartable are refreshed from the
                                // configuration for every document.
                                Plugins[i].Config = Workflow.WorkflowConfiguration.WorkflowPlugins[i].Config;
                                Plugins[i].Outputs = Workflow.WorkflowConfiguration.WorkflowPlugins[i].Outputs;
                                Plugins[i].IsStartable = Workflow.WorkflowConfiguration.WorkflowPlugins[i].IsStartable;

                                pl = Plugins[i];
                                // GetPluginAttributes receives the preceding plugin and this one
                                // by ref; the reference it leaves in pl is stored back into the
                                // list.
                                DRADEZA.PluginAPI.GetPluginAttributes(Plugins[i-1], ref pl);
                                Plugins[i] = pl;

                                if (Plugins[i].Outputs.Count > 0)
                                {
                                    try
                                    {
                                        // Each document is copied into a new Document that carries
                                        // the same indexes, workflow name, flags and model id.
                                        queue.Queue.Clear();
                                        foreach (DRADEZA.Document doc in DocumentQueue.Queue)
                                        {
                                            // An .xps file is renamed to .pdf and keeps that name
                                            // only if GetPDFDocProperties accepts it. For example,
                                            // "scan.xps" becomes "scan.pdf", or goes back to
                                            // "scan.xps" if the check fails. FileInfo.MoveTo
                                            // updates doc.File, so the copy below uses the final
                                            // name.
                                            if (doc.File.FullName.ToLower().EndsWith(".xps"))
                                            {
                                                doc.File.MoveTo(doc.File.FullName.Remove(doc.File.FullName.Length - 4, 4) + ".pdf");
                                                if (!DRADEZA.ITextSharpDocumentTools.GetPDFDocProperties(new FileInfo(doc.File.FullName)))
                                                {
                                                    doc.File.MoveTo(doc.File.FullName.Remove(doc.File.FullName.Length - 4, 4) + ".xps");
                                                }
                                            }
                                            DRADEZA.Document docT = new DRADEZA.Document(new FileInfo(doc.File.FullName));
                                            docT.Indexes = doc.Indexes;
                                            docT.WorkflowName = doc.WorkflowName;
                                            docT.automatiqueRotation = doc.automatiqueRotation;
                                            docT.deleteblankpages = doc.deleteblankpages;
                                            docT.IdLadModel = doc.IdLadModel;
                                            queue.Queue.Enqueue(docT);
                                        }

                                        // One output applies to every document. With several
                                        // outputs, each document picks the output whose IdModel
                                        // equals its IdLadModel.
                                        if (Plugins[i].Outputs.Count == 1)
                                        {

                                            finalOutput = Plugins[i].Outputs[0];
                                            string ocr = null;
                                            // For an output that is not a BLOutput, the as-cast
                                            // yields null and reading OCRActivated throws, so ocr
                                            // becomes "false".
                                            try
                                            {
                                                ocr = (finalOutput as DRADEZA.BLOutput).OCRActivated;
                                            }
                                            catch (Exception)
                                            {
                                                ocr = "false";
                                            }

                                            // Formats are compared trimmed and case-insensitively.
                                            // When input and output formats match and DocType is
                                            // "Default" or empty, no conversion plugin is used.
                                            if (pluginInput.Config["format"].ToLower().Trim().Equals(finalOutput.DocFormat.ToLower().Trim()))
                                            {
                                                if (finalOutput.DocType.ToLower().Equals("Default".ToLower()) || String.IsNullOrEmpty(finalOutput.DocType))
                                                {
                                                    plugin = null;
                                                }
                                                else
                                                {
                                                    // Boolean.Parse accepts only "true" or "false" in
                                                    // any case. Any other AddIndexesToKeywords value
                                                    // throws, and the catch below drops the conversion.
                                                    plugin = LicenceManager.GetAppropriateConversionPlugin(pluginInput.Config["format"], finalOutput.DocFormat);
                                                    foreach (DRADEZA.Document doc in queue.Queue)
                                                    {
                                                        doc.AddIndexesToKeywords = Boolean.Parse(finalOutput.AddIndexesToKeywords);
                                                        doc.SelectedIndexes = finalOutput.SelectedIndexes;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                plugin = LicenceManager.GetAppropriateConversionPlugin(pluginInput.Config["format"], finalOutput.DocFormat);
                                                foreach (DRADEZA.Document doc in queue.Queue)
                                                {
                                                    doc.AddIndexesToKeywords = Boolean.Parse(finalOutput.AddIndexesToKeywords);
                                                    doc.SelectedIndexes = finalOutput.SelectedIndexes;
                                                }
                                            }

                                            // The conversion config is rebuilt from the output
                                            // each time: DocQuality, DocType (only when DocFormat
                                            // is set), DocPDFAType and OCRActivated, each added
                                            // only when non-empty.
                                            if (plugin != null)
                                            {
                                                plugin.Config = new XmlSerializableDictionary<string, string>();
                                                if (!String.IsNullOrEmpty(finalOutput.DocQuality))
                                                {
                                                    plugin.Config.Add("DocQuality", finalOutput.DocQuality);
                                                }

                                                if (!String.IsNullOrEmpty(finalOutput.DocFormat))
                                                {
                                                    convertToPDFA = false;
                                                    plugin.Config.Add("DocType", finalOutput.DocType);
                                                    if (finalOutput.DocFormat == "PDFA")
                                                    {
                                                        convertToPDFA = true;
                                                    }
                                                }
                                                if (!String.IsNullOrEmpty(finalOutput.DocPDFAType))
                                                {
                                                    plugin.Config.Add("DocPDFAType", finalOutput.DocPDFAType);
                                                }
                                                if (!String.IsNullOrEmpty(ocr))
                                                {
                                                    plugin.Config.Add("OCRActivated", ocr);
                                                }
                                                // The conversion plugin runs over the whole copy
                                                // queue, in place.
                                                plugin.start(ref queue);
                                            }

                                        }
                                        else
                                        {
                                            // Each document is dequeued and enqueued once, so the
                                            // loop visits every document exactly once and the
                                            // queue keeps its order. Documents with no model id,
                                            // or with no matching output, stay unconverted.
                                            for (int index = 0, total = queue.Queue.Count; index < total; index++)
                                            {
                                                DRADEZA.Document doc = queue.Queue.Dequeue();
                                                queue.Queue.Enqueue(doc);
                                                if (!String.IsNullOrEmpty(doc.IdLadModel))
                                                {
                                                    finalOutput = Plugins[i].Outputs.FirstOrDefault(o => o.IdModel == doc.IdLadModel);

                                                    if (finalOutput != null)
                                                    {
                                                        if (pluginInput.Config["format"].ToLower().Trim().Equals(finalOutput.DocFormat.ToLower().Trim()))
                                                        {
                                                            if (finalOutput.DocType.ToLower().Equals("Default".ToLower()) || String.IsNullOrEmpty(finalOutput.DocType))
                                                            {
                                                                plugin = null;
                                                                // Same format with a default type: this document is
                                                                // skipped and plugin is set to null. plugin keeps
                                                                // the value left by the last document that set it,
                                                                // and that value decides below whether indexes are
                                                                // saved and converted files deleted.
                                                                continue;
                                                            }
                                                        }
                                                        plugin = LicenceManager.GetAppropriateConversionPlugin(pluginInput.Config["format"], finalOutput.DocFormat);

                                                        plugin.Config = new XmlSerializableDictionary<string, string>();
                                                        if (!String.IsNullOrEmpty(finalOutput.DocQuality))
                                                        {
                                                            plugin.Config.Add("DocQuality", finalOutput.DocQuality);
                                                        }

                                                        if (!String.IsNullOrEmpty(finalOutput.DocFormat))
                                                        {
                                                            convertToPDFA = false;
                                                            plugin.Config.Add("DocType", finalOutput.DocType);
                                                            if (finalOutput.DocFormat == "PDFA")
                                                            {
                                                                convertToPDFA = true;
                                                            }
                                                        }
                                                        doc.AddIndexesToKeywords = Boolean.Parse(finalOutput.AddIndexesToKeywords);
                                                        doc.SelectedIndexes = finalOutput.SelectedIndexes;

                                                        // The conversion replaces the head of the queue, so the queue is
                                                        // turned until this document is its head.
                                                        for (int k = queue.Queue.Count; k > 0 && !ReferenceEquals(queue.Queue.Peek(), doc); k--)
                                                            queue.Queue.Enqueue(queue.Queue.Dequeue());
                                                        // Converts just this document within the copy queue.
                                                        plugin.start(doc, ref queue);
                                                    }
                                                }
                                            }
                                        }

                                        // Drops documents that the conversion marked as ignored.
                                        IgnoredDocument(ref queue);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFileManager.Error("", GetType(), ex);
                                        plugin = null;
                                        if (!byLot)
                                            DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
                                    }
                                }

                                // An empty copy queue means the plugin has no outputs, or every
                                // copy was ignored.
                                if (queue.Queue.Count != 0)
                                {
                                    //Sauvegarde des index avant que l'archivage ne soit effectué.
                                    if (plugin == null && !isIndexSaved)
                                    {
                                        DRADEZA.Utility.SaveIndexToKeyWords(queue, Plugins[i]);
                                        isIndexSaved = true;
                                    }
                                    // The plugin runs on the copies. When a conversion produced
                                    // them, the converted files are deleted afterwards, and the
                                    // copy queue is emptied for the next plugin.
                                    Plugins[i].start(ref queue);
                                    if (plugin != null)
                                    {
                                        foreach (DRADEZA.Document doc in queue.Queue)
                                        {
                                            doc.File.Delete();
                                        }
                                        plugin = null;
                                    }
                                    queue.Queue.Clear();
                                }
                                else if (Plugins[i].Outputs.Count == 0)
                                {
                                    Plugins[i].start(ref DocumentQueue);
                                    if ((Plugins[i] is DRADEZA.PluginProcessing) && ((DRADEZA.PluginProcessing)Plugins[i]).IncludeManualIndexing)
                                    {
                                        pluginIndexPro.ListIndex = new List<DRADEZA.Index>();
                                        foreach (DRADEZA.Index index in Plugins[i].ListIndex)
                                        {
                                            pluginIndexPro.ListIndex.Add(((DRADEZA.PluginProcessing)Plugins[i]).getIndexPro(index));
                                        }

                                        pluginIndexPro.start(ref DocumentQueue);
                                    }
                                    IgnoredDocument(ref DocumentQueue);
                                }
                                // A plugin error stops the whole workflow and skips the cleanup
                                // below; the finally block still reopens the gate.
                                if (Plugins[i].ErrorOcured)
                                {
                                    stop();
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("TraiterDocument (Plugin : " + Workflow.WorkflowConfiguration.WorkflowPlugins[i].Name + ")", GetType(), ex);
                        if (!byLot)
                            DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
                    }
                }
                // Deletes every file in the document's folder whose name without extension equals
                // the document's, or equals it followed by "-pdfa". For "scan.tif", the files
                // "scan.tif", "scan.pdf" and "scan-pdfa.pdf" go, while "scan2.tif" stays. Only
                // names that have an extension are compared.
                foreach (DRADEZA.Document doc in DocumentQueue.Queue)
                {
                    if (doc.File != null)
                    {
                        var collection = doc.File.Directory.GetFiles();
                        foreach (var file in collection)
                        {
                            if (Path.HasExtension(file.FullName) && Path.HasExtension(doc.File.FullName))
                            {
                                if (file.Name.Replace(file.Extension, "") == doc.File.Name.Replace(doc.File.Extension, "") || file.Name.Replace(file.Extension, "") == doc.File.Name.Replace(doc.File.Extension, "") + "-pdfa")
                                    DRADEZA.Utility.DeleteFile(file);
                            }
                        }
                    }
                }
                //Delete converted files no longer useful
                if (document != null)
                {
                    foreach (String file in document.RelatedFiles)
                    {
                        DRADEZA.Utility.DeleteFile(file);
                    }
                }
                // Emptied so that the next document starts from an empty shared queue.
                DocumentQueue.Queue.Clear();;

                if (pluginIndexPro != null)
                {
                    if (pluginIndexPro.ErrorOcured)
                    {
                        stop();
                        return;
                    }
                }

                // Disposed after every document that reaches this point.
                _notifyIcon.Dispose();

                if (document != null && document.File != null)
                    LogFileManager.Info("--Fin de traitement du document" + document.File.Name + "--", GetType());
                return;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("TraiterDocument", GetType(), ex);
            }
            finally
            {
                if (!byLot)
                    DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
            }
        }

        /// <summary>
        /// Called by the input plugin with a new batch, and does nothing while the gate is closed.
        /// Batch mode is chosen when an index manager step sits after the input, or when any
        /// processing plugin runs before indexing, because those steps act on the whole batch at
        /// once. Order of steps: blank pages and rotation, removal of ignored documents,
        /// pre-indexing plugins, the index manager, then TraiterDocument for each document.
        /// </summary>
        public override void update(List<DRADEZA.Document> documents)
        {
            try
            {
                if (DRADEZA.WorkflowAPI.CanIProcessNextDocument)
                {
                    byLot = GetIndexManager() > 0 || Plugins.Find(pl => pl is DRADEZA.PluginProcessing && !((DRADEZA.PluginProcessing)pl).IsAfterIndexing) != null;
                    if (byLot)
                        DRADEZA.WorkflowAPI.CanIProcessNextDocumentDisable();
                    DRADEZA.DocumentQueue docQueueReturn = GetDocumentQueue(documents);
                    DeleteBlankPagesAndApplyAutoRotation(ref docQueueReturn);

                    IgnoredDocument(ref docQueueReturn);

                    // Pre-indexing processing plugins run in configuration order on the whole
                    // batch, each fed the attributes of the plugin before it, with ignored
                    // documents removed after each one.
                    for (int i = 0; i < Plugins.Count; i++)
                    {
                        if (Plugins[i] is DRADEZA.PluginProcessing && !((DRADEZA.PluginProcessing)Plugins[i]).IsAfterIndexing)
                        {
                            Plugins[i].Config = Workflow.WorkflowConfiguration.WorkflowPlugins[i].Config;
                            Plugins[i].IsStartable = Workflow.WorkflowConfiguration.WorkflowPlugins[i].IsStartable;
                            DRADEZA.Plugin plug = Plugins[i];
                            DRADEZA.PluginAPI.GetPluginAttributes(Plugins[i - 1], ref plug);
                            Plugins[i] = plug;
                            Plugins[i].start(ref docQueueReturn);

                            IgnoredDocument(ref docQueueReturn);
                        }
                    }
                    RunIndexManager(ref docQueueReturn);

                    // Handing on stops once the state reads "OFF", for example after a plugin
                    // error made TraiterDocument call stop. In single-document mode the gate is
                    // checked before each document and reopened by TraiterDocument's finally.
                    foreach (DRADEZA.Document doc in docQueueReturn.Queue)
                    {
                        if (ExecutionState == "OFF") break;
                        if (byLot || DRADEZA.WorkflowAPI.CanIProcessNextDocument)
                            TraiterDocument(doc);
                    }
                    if (byLot)
                        DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();

                    // An index manager error does not stop the batch from being handed on; the
                    // workflow is stopped only afterwards.
                    if (MustStop)
                        stop();

                    if (ExecutionState == "OFF")
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                // After a failure the gate is reopened whatever the mode.
                DRADEZA.WorkflowAPI.CanIProcessNextDocumentEnable();
            }
        }

        /// <summary>
        /// Runs only when the workflow asks for blank-page removal or automatic rotation. The count
        /// stays the same because each document is put back after being dequeued, so every document
        /// is handled once and order is kept. doc.File is replaced by the path that the ABBYY
        /// utility returns for the workflow's input type.
        /// </summary>
        private void DeleteBlankPagesAndApplyAutoRotation(ref DRADEZA.DocumentQueue documents)
        {
            try
            {
                if (Workflow.DeleteBlankPages || Workflow.ApplyAutomaticRotation)
                {
                    for (int i = 0; i < documents.Queue.Count; i++)
                    {
                        DRADEZA.Document doc = documents.Queue.Dequeue();
                        doc.WorkflowName = Workflow.Name;
                        doc.File = new FileInfo(ABBYYEngine.AbbyyUtilities.DeleteBlankPagesAndAutomaticRotation(doc, Workflow.ApplyAutomaticRotation, Workflow.DeleteBlankPages, Workflow.WorkflowInformations[DRADEZA.OBSConst.INPUT_TYPE]));

                        documents.Queue.Enqueue(doc);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Clears MustStop for this batch, then sets up the shared index-manager instance found
        /// under the name of the configured step. It gets the workflow title, index list, config
        /// and finalizePlugin, takes attributes from the preceding plugin and is stored back at the
        /// same position. It runs only if startable.
        /// </summary>
        private void RunIndexManager(ref DRADEZA.DocumentQueue documents)
        {
            try
            {
                int indexManagerIndex = GetIndexManager();
                MustStop = false;
                if (indexManagerIndex != -1)
                {
                    DRADEZA.Plugin plugIndex = DRADEZA.PluginManager.PluginsProcessing[Plugins[indexManagerIndex].Name];
                    object[] param = new object[] { Workflow };
                    plugIndex.ExecutionUserInterfaceTitle = Workflow.Name;
                    plugIndex.ListIndex = new List<DRADEZA.Index>();

                    plugIndex.ListIndex = Workflow.WorkflowConfiguration.ListIndex;
                    plugIndex.Config = Workflow.WorkflowConfiguration.WorkflowPlugins[indexManagerIndex].Config;
                    plugIndex.finalizePlugin(param);

                    DRADEZA.PluginAPI.GetPluginAttributes(Plugins[indexManagerIndex - 1], ref plugIndex);
                    Plugins[indexManagerIndex] = plugIndex;
                    if (Plugins[indexManagerIndex].IsStartable)
                    {
                        // Rotation and blank-page removal were already applied by
                        // DeleteBlankPagesAndApplyAutoRotation, so they are turned off before
                        // indexing.
                        foreach (DRADEZA.Document doc in documents.Queue)
                        {
                            doc.automatiqueRotation = false;
                            doc.deleteblankpages = false;
                        }
                        Plugins[indexManagerIndex].start(ref documents);
                        if (Plugins[indexManagerIndex].ErrorOcured)
                        {
                            MustStop = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Keeps the list order; on any failure an empty queue is returned, so the caller processes
        /// nothing.
        /// </summary>
        private DRADEZA.DocumentQueue GetDocumentQueue(List<DRADEZA.Document> documents)
        {
            try
            {
                DRADEZA.DocumentQueue docQueue = new DRADEZA.DocumentQueue();
                docQueue.Queue = new Queue<DRADEZA.Document>(documents);
                return docQueue;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return new DRADEZA.DocumentQueue();
            }
        }

        /// <summary>
        /// Returns the position of the first plugin whose name matches
        /// "OBSPluginProcessingIndexManagerPro" ignoring case, and -1 when none does or when any
        /// entry throws.
        /// </summary>
        private int GetIndexManager()
        {
            try
            {
                for (int i = 0; i < Plugins.Count; i++)
                {
                    if (Plugins[i].Name.ToUpper() == "OBSPLUGINPROCESSINGINDEXMANAGERPRO")
                    {
                        return i;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Stops the plugins in list order; an exception is logged and ends the loop.
        /// </summary>
        private void StopPlugins()
        {
            try
            {
                for (int i = 0; i < Plugins.Count; i++)
                {
                    Plugins[i].stop();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("StopPlugins", GetType(), ex);
            }
        }

        /// <summary>
        /// Acts only in the "ON" state, so repeated calls do nothing. The state turns "OFF" before
        /// the plugins stop, which makes update's loop halt at its next document.
        /// </summary>
        public void stop()
        {
            try
            {
                if (ExecutionState.Equals("ON"))
                {
                    ExecutionState = "OFF";
                    
                    StopPlugins();

                    DRADEZA.WorkflowChangeStateEventArgs ev = new DRADEZA.WorkflowChangeStateEventArgs(Workflow.Name, "OFF");
                    if (ev != null)
                        OnStateChanged(this, ev);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Walks the queue once. Documents that are not ignored are put back in their original
        /// order, and ignored ones leave the queue. An ignored document whose file exists is moved
        /// to a "Cancel" subfolder next to it, with a .xps file saved under a .pdf name. Its try
        /// count is set one above the configured maximum, and it is sent to MSMQ only if it has no
        /// error message yet. An ignored document with no file on disk is simply dropped.
        /// </summary>
        public void IgnoredDocument(ref DRADEZA.DocumentQueue docQueue)
        {
            try
            {
                string strNewFilename = "";
                int tmpCount = 0;
                int count = docQueue.Queue.Count;

                for (int i = 0; i < count; i++)
                {
                    DRADEZA.Document docTmp = docQueue.Queue.Dequeue();

                    if (docTmp.IsIgnored)
                    {
                        if (docTmp.File != null && docTmp.File.Exists)
                        {
                            DirectoryInfo dirTemp = new DirectoryInfo(Path.GetDirectoryName(docTmp.File.FullName) + "\\Cancel\\");

                            if (!dirTemp.Exists)
                            {
                                dirTemp.Create();
                            }

                            strNewFilename = dirTemp.FullName + Path.GetFileNameWithoutExtension(docTmp.File.FullName) + docTmp.File.Extension;

                            tmpCount = 1;
                            // On a name clash, a counter is added before the extension:
                            // "scan.tif", then "scan1.tif", "scan2.tif". For an .xps file the clash
                            // check also looks for the .pdf name it is moved to.
                            while (File.Exists(strNewFilename) || (strNewFilename.ToLower().EndsWith(".xps") && File.Exists(strNewFilename.Remove(strNewFilename.Length - 4, 4) + ".pdf")))
                            {
                                // For example, "scan.xps" with "Cancel\scan.pdf" already present
                                // gives the candidate "scan1.xps", which is then moved as
                                // "scan1.pdf".
                                strNewFilename = dirTemp.FullName + Path.GetFileNameWithoutExtension(docTmp.File.FullName) + tmpCount + docTmp.File.Extension;
                                tmpCount++;
                            }

                            if (strNewFilename.ToLower().EndsWith(".xps"))
                                File.Move(docTmp.File.FullName, strNewFilename.Remove(strNewFilename.Length - 4, 4) + ".pdf");
                            else
                                File.Move(docTmp.File.FullName, strNewFilename);

                            docTmp.MSQTryTimeCount = DRADEZA.MSMQConfigurationManager.oMSMQSettings.MaxTryTimes + 1;
                            if ((docTmp.MSQErrorMsg ?? "").Trim() == "") // a document read from a folder has no message yet (null)
                            {
                                docTmp.MSQErrorMsg = I18n._("Runtime.Error.Archiving");
                                DRADEZA.MSMQsender oMSMQsender = new DRADEZA.MSMQsender();
                                oMSMQsender.SendDocumentToMSMQ(docTmp, "Runtime", docTmp.MSQErrorMsg, false);
                            }
                        }
                    }
                    else
                        docQueue.Queue.Enqueue(docTmp);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
    }
}
