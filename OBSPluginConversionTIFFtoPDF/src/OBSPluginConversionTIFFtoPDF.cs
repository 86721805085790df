namespace OBSPluginConversionTIFFtoPDF
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using DRADEZA;
    using OPI;
    using TalraZo;

    /// <summary>
    /// The types listed here describe the plugin; conversion itself never checks the extension.
    /// </summary>
    public class OBSPluginConversionTIFFtoPDF : PluginConversion
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="OBSPluginConversionTIFFtoPDF" /> class.
        /// </summary>
        public OBSPluginConversionTIFFtoPDF()
        {

            //Init doctype conversion used
            InputTypes = new List<string>();
            OutputTypes = new List<string>();

            //Add doctypes conversion used
            InputTypes.Add("TIF");
            InputTypes.Add("PDF");
            InputTypes.Add("XPS");
            InputTypes.Add("JPG");
            InputTypes.Add("PS");

            OutputTypes.Add("PDF");

            //fill the informations relative to the plugins (friendly name, disposition…) ; can be specific to each OBS version
            Config = new XmlSerializableDictionary<string, string>();
            isAdministrable = false;
            isFree = true; // Ce plugin est gratuit à l'utilisation
            FriendlyName = "Tiff to PDF Converter";

            // The plugin version comes from this assembly's file version, for example 2.1.5 for
            // getVersion.
            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileBuildPart;
        }

        /// <summary>
        /// Start the specified document queue.
        /// </summary>
        /// <param name="documentQueue">Document queue.</param>
        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("Debut de la conversion tif pdf", GetType());

                // The count is taken first because each successful conversion adds an item to the
                // queue while the loop runs.
                int limit = documentQueue.Queue.Count;

                for (int i = 0; i < limit; i++)
                {
                    //The head
                    Document doc = documentQueue.Queue.Peek();
                    ConvertDocument(doc, ref documentQueue);

                }

                LogFileManager.Info("Fin de la conversion tif pdf", GetType());
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {

                // The collection runs even after an error.
                GC.Collect();
            }

        }

        /// <summary>
        /// Gets the info plugin.
        /// </summary>
        /// <returns></returns>
        public override string getInfo()
        {
            return "";
        }


        /// <summary>
        /// Get the plugin version
        /// </summary>
        /// <returns>string : plugin version</returns>
        public override string getVersion()
        {
            return OBS_ProductMajorVersion.ToString() + '.' + OBS_ProductMinorVersion.ToString() + '.' + OBS_ProductBuildVersion.ToString();
        }

        /// <summary>
        /// Get the plugin updatedAt
        /// </summary>
        /// <returns>string: last modification date</returns>
        public override string getLastModificationDate()
        {
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".dll"));
        }

        /// <summary>
        /// Configures this instance.
        /// </summary>
        /// <returns></returns>
        public override bool configure()
        {
            return true;
        }

        /// <summary>
        /// Finalizes the plugin.
        /// </summary>
        /// <param name="ParamCollection">The parameter collection.</param>
        public override void finalizePlugin(params object[] ParamCollection)
        {
        }


        /// <summary>
        /// Create if necessary interface to get information about the plugin
        /// Not needed for this specific plugin
        /// </summary>
        public override void createInfoUI()
        {
        }

        /// <summary>
        /// Create if necessary interface to administrate the plugin
        /// Not needed for this specific plugin
        /// </summary>
        public override void createAdminUI()
        {
        }


        /// <summary>
        /// Create if necessary interface for the plugin execution
        /// </summary>
        public override void createExecutionUI()
        {
        }

        /// <summary>
        /// Function without params called to start export server
        /// </summary>
        public override void start()
        {

        }

        /// <summary>
        /// Function without params called to stop export server
        /// </summary>
        public override void stop()
        {

        }

        /// <summary>
        /// Update the admin UI with plugins settings
        /// </summary>
        public override void FillAdminUI()
        {

        }

        /// <summary>
        /// Gets the input types.
        /// </summary>
        /// <returns></returns>
        public override List<string> getInputTypes()
        {
            return InputTypes;
        }

        /// <summary>
        /// Gets the output types.
        /// </summary>
        /// <returns></returns>
        public override List<string> getOutputTypes()
        {
            return OutputTypes;
        }

        /// <summary>
        /// Sets the input types.
        /// </summary>
        /// <param name="liste">The liste.</param>
        public override void setInputTypes(List<string> liste)
        {
            //NotUsed
        }

        /// <summary>
        /// Sets the output types.
        /// </summary>
        /// <param name="liste">The liste.</param>
        public override void setOutputTypes(List<string> liste)
        {
            //NotUsed
        }

        /// <summary>
        /// Start the specified document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="documentQueue">The document queue.</param>
        public override void start(Document doc, ref DocumentQueue documentQueue)
        {
            ConvertDocument(doc, ref documentQueue);
        }


        /// <summary>
        /// Determines whether this instance is administrated.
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
                return false;
            }
        }

        /// <summary>
        /// Afters the activation.
        /// </summary>
        public override void afterActivation()
        {

        }

        /// <summary>
        /// Afters the desactivation.
        /// </summary>
        public override void afterDesactivation()
        {

        }

        /// <summary>
        /// Gets the specific information.
        /// </summary>
        /// <returns></returns>
        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            return new XmlSerializableDictionary<string, string>();
        }


        /// <summary>
        /// Converts the document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="documentQueue">The document queue.</param>
        private void ConvertDocument(Document doc, ref DocumentQueue documentQueue)
        {
            try
            {

                LogFileManager.Info("TIFF2PDFConversion->Working Document : " + doc.File.Name + " - " + "WorkFlowName : " + doc.WorkflowName, GetType());
                Document d;
                // This default output is kept only on the embedded-library path; the utility path
                // replaces it with the returned file or null.
                FileInfo OutputFile = new FileInfo(doc.File.FullName.Replace(doc.File.Extension, ".pdf"));
                string ocrFileText = string.Empty;

                // The external utility handles the licensed edition, and the embedded library
                // handles the Xpress edition.
                if (!LicenceManager.OBS_isOBSXpress)
                {

                    SerializableDocument sdoc = new SerializableDocument(doc);
                    string xmlPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(doc.File.FullName)) + ".xml";
                    // The document is saved as XML in the temp folder before conversion.
                    ObjectXMLSerializer<SerializableDocument>.Save(sdoc, xmlPath);
                    OutputFile = ConvertToPdfWithOBSConversion.ConvertToPDF(doc.File.FullName, this.Config, out ocrFileText);
                    if (OutputFile == null)
                    {
                        doc.IsIgnored = true;
                        // Setting the try count above the maximum makes the sender treat the
                        // document as final, so it is not retried.
                        doc.MSQTryTimeCount = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes + 1;
                        doc.MSQErrorMsg = I18n._("OBSPluginConversionTIFFtoPDF.Error.Conversion");
                        new MSMQsender().SendDocumentToMSMQ(doc, "OBSPluginConversionTIFFtoPDF", doc.MSQErrorMsg, false);
                        // The failed head goes to the tail, still ignored, so the next Peek in
                        // start() takes the next document; the runtime moves it to Cancel.
                        documentQueue.Queue.Enqueue(documentQueue.Queue.Dequeue());
                    }
                    else
                    {
                        LogFileManager.Info("TIFF2PDFConversion->Pro Converted Document : " + OutputFile.Name + " - " + "WorkFlowName : " + doc.WorkflowName, GetType());
                        //The value of the "IsIgnored" member is clear
                        d = new Document(OutputFile);
                        d.Indexes.AddRange(doc.Indexes);
                        d.WorkflowName = doc.WorkflowName;
                        d.IdLadModel = doc.IdLadModel;

                        // bool.Parse throws on a value that is not "True" or "False"; the catch
                        // logs it and skips this document's requeue.
                        if (Config.ContainsKey("OCRActivated") && bool.Parse(Config["OCRActivated"]))
                        {
                            d.Indexes.Add(new Index("OCRABBYY", ocrFileText, "OCR", FriendlyName));
                        }
                        // Enqueue comes before Dequeue, so for a queue of one the queue is never
                        // empty between the two calls.
                        documentQueue.Queue.Enqueue(d);
                        documentQueue.Queue.Dequeue();
                    }
                }
                else
                {

                    if (!ConvertToPdfWithItextSharp.ConvertToPdf(doc.File.FullName, OutputFile.FullName, Config))
                    {
                        doc.IsIgnored = true;
                        doc.MSQTryTimeCount = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes + 1;
                        doc.MSQErrorMsg = I18n._("OBSPluginConversionTIFFtoPDF.Error.Conversion");
                        new MSMQsender().SendDocumentToMSMQ(doc, "OBSPluginConversionTIFFtoPDF", doc.MSQErrorMsg, false);
                        documentQueue.Queue.Enqueue(documentQueue.Queue.Dequeue());
                    }
                    else
                    {
                        //The value of the "IsIgnored" member is clear
                        d = new Document(OutputFile);
                        d.Indexes.AddRange(doc.Indexes);
                        d.WorkflowName = doc.WorkflowName;
                        d.IdLadModel = doc.IdLadModel;
                        documentQueue.Queue.Enqueue(d);
                        documentQueue.Queue.Dequeue();
                    }
                    // This line is logged on both success and failure.
                    LogFileManager.Info("TIFF2PDFConversion->Converted Document : " + OutputFile.Name + " - " + "WorkFlowName : " + doc.WorkflowName, GetType());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
