/*
 * Converts queued documents (TIF, BMP, GIF, JPG, PNG, PDF, XPS, PS) into Excel workbooks by
 * running an external conversion utility in a hidden process, and can also pull OCR text through
 * the same utility. start(ref DocumentQueue) walks the queue once and hands each head document to
 * ConvertDocument. ConvertDocument checks the plugin licence and calls ConvertToExcel. It then
 * either replaces the head with a new Document for the workbook or marks the original as failed
 * and rotates it to the tail. ConvertToExcel reads the shared Config dictionary for DocType,
 * DocQuality and OCRActivated, and most other plugin hooks are empty or return fixed values.
 */
namespace OBSPluginConversionExcelConversion
{
    using DRADEZA;
    using TalraZo;
    using OPI;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Type lists and product identity are fixed in the constructor, and Config starts empty. Every
    /// read of Config is guarded by ContainsKey, so with no settings the output is .xls, type and
    /// quality are blank, and no OCR runs.
    /// </summary>
    public class OBSPluginConversionExcelConversion : PluginConversion
    {
        public OBSPluginConversionExcelConversion()
        {
            // An exception while filling the lists or reading the assembly version is logged and
            // swallowed, leaving any later fields unset.
            try
            {
                this.InputTypes = new List<string>();
                this.OutputTypes = new List<string>();

                // Input types are upper-case extension names without the dot, while OutputTypes
                // holds the single target kind.
                this.InputTypes.Add("TIF");
                this.InputTypes.Add("BMP");
                this.InputTypes.Add("GIF");
                this.InputTypes.Add("JPG");
                this.InputTypes.Add("PNG");
                this.InputTypes.Add("PDF");
                this.InputTypes.Add("XPS");
                this.InputTypes.Add("PS");

                this.OutputTypes.Add("Excel");

                this.Config = new XmlSerializableDictionary<string, string>();


                #region OBS_PRODUCT_Infos_Settings

                this.isAdministrable = false;
                this.isFree = false;

                this.FriendlyName = "Excel Converter";
                this.OBS_ProductID = 6;
                this.OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
                // Major, minor and build parts come from the file version of the running assembly
                // and feed getVersion.
                this.OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
                this.OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
                this.OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
                this.OBS_ProductEncryptionKey = "<PRODUCT_ENCRYPTION_KEY>";
                this.OBS_ProductPersistenceKey = "{C14F0549-124C-4C52-BB1E-0FEF473EEC58}";
                #endregion
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public override string getInfo()
        {
            return "";
        }

        public override string getVersion()
        {
            // Joins the three parts set in the constructor, so 2, 1 and 37 give "2.1.37".
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            // The date comes from the .dll named after this assembly inside the bin folder, not
            // from the loaded assembly's Location.
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name + ".dll"));
        }

        public override bool configure()
        {
            return false;
        }

        public override void finalizePlugin(params object[] ParamCollection)
        {

        }

        public override void createInfoUI()
        {

        }

        public override void createAdminUI()
        {

        }

        public override void createExecutionUI()
        {

        }

        public override void start()
        {

        }

        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("Debut de la conversion Excel", this.GetType(), null);

                // The count is taken once up front, so each document present at the start is
                // handled once and converted documents enqueued at the tail are not revisited.
                // With A, B, C where B fails, the queue goes B,C,A' then C,A',B then A',B,C',
                // keeping the original order.
                int queueSize = documentQueue.Queue.Count;
                for (int i = 0; i < queueSize; i++)
                {
                    // This only peeks at the head. ConvertDocument dequeues it after a successful
                    // conversion, or moves it to the tail after a failed one.
                    Document doc = documentQueue.Queue.Peek();
                    this.ConvertDocument(doc, ref documentQueue);
                }

                LogFileManager.Info("Fin de la conversion Excel", this.GetType(), null);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public override void start(Document doc, ref DocumentQueue documentQueue)
        {
            // ConvertDocument dequeues or rotates the queue head rather than doc itself, so doc is
            // expected to be that head.
            ConvertDocument(doc, ref documentQueue);
        }

        public override void stop()
        {

        }

        public override void FillAdminUI()
        {
        }


        public override List<string> getInputTypes()
        {
            return this.InputTypes;
        }

        public override List<string> getOutputTypes()
        {
            return this.OutputTypes;
        }

        /// <summary>
        /// The argument is ignored because the supported types are fixed in the constructor.
        /// </summary>
        public override void setInputTypes(List<string> liste)
        {

        }

        public override void setOutputTypes(List<string> liste)
        {

        }

        public override bool isAdministrated()
        {
            try
            {
                // Any failure in the API is logged and reported as not administrated.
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

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            // Returns a new empty dictionary on each call.
            return new XmlSerializableDictionary<string, string>();
        }

        #region private
        /// <summary>
        /// Returns the converted workbook, or null when the source is missing, the utility reports
        /// failure, no output file appears, or an exception occurs. outOCRFileText stays empty
        /// unless OCR is enabled and produced a text file.
        /// </summary>
        public FileInfo ConvertToExcel(string srcFile, out string outOCRFileText)
        {
            string htmlFile = string.Empty;
            //on recupere le type d'excel  à générer
            string docType = string.Empty;
            //par défaut c'est l'excel 
            string convertType = "Excel";
            string docQuality = string.Empty;
            string lang = I18n.ApplicationLang;
            FileInfo returnFile = null;
            outOCRFileText = string.Empty;

            try
            {
                if (!System.IO.File.Exists(srcFile))
                {
                    return null;
                }

                FileInfo srcFileInfo = new FileInfo(srcFile);
                //si on a selectionné excel 2007 le doc on appelle la conversion et l'extension du fichier destination doit être xlsx
                if (this.Config.ContainsKey("DocType") && this.Config["DocType"].Equals("Excel 2007"))
                {
                    // The destination swaps the source extension for .xlsx, so C:\scan\page.pdf
                    // becomes C:\scan\page.xlsx, and the value returned by
                    // Utility.GetTheAppropriateFile is used as the output path.
                    htmlFile = Utility.GetTheAppropriateFile(srcFileInfo.FullName.Replace(srcFileInfo.Extension, ".xlsx"));
                }
                else
                {
                    htmlFile = Utility.GetTheAppropriateFile(srcFileInfo.FullName.Replace(srcFileInfo.Extension, ".xls"));
                }

                if (this.Config.ContainsKey("DocType"))
                {
                    docType = this.Config["DocType"];
                }

                if (this.Config.ContainsKey("DocQuality"))
                {
                    docQuality = this.Config["DocQuality"];
                }

                // The utility gets eight quoted arguments: source, destination, conversion kind,
                // DocType, DocQuality, language and two flags passed as the text False. A missing
                // output file still yields null even when the process reports success.
                if (Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, "\"" + srcFile + "\" \"" + htmlFile + "\" \"" + convertType + "\" \"" + docType + "\" \"" + docQuality + "\" \"" + lang + "\" \"" + false.ToString() + "\" \"" + false.ToString() + "\""))
                {
                    if (System.IO.File.Exists(htmlFile))
                    {
                        returnFile = new FileInfo(htmlFile);
                    }
                }

                //on verifier que l'user ai selectionné le OCR (la reconaissance de caractére) dans la config
                //si oui on genere le fichier ocr via le bon plugin selon le type du fichier en entrée
                if (this.Config.ContainsKey("OCRActivated") && bool.Parse(this.Config["OCRActivated"]))
                {
                    //on recupere le fichier en entrée
                    FileInfo srcOCRFileInfo = new FileInfo(srcFile);
                    //on determine le path du fichier text à extraire par le plugin de conversion
                    string ocrFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(srcOCRFileInfo.Name) + ".txt");

                    // OCR runs even if the Excel step failed. It reuses the same arguments with
                    // OCR as the kind and a text file in the temp folder as destination, so
                    // page.pdf gives page.txt.
                    convertType = "OCR";

                    if (Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, "\"" + srcFile + "\" \"" + ocrFile + "\" \"" + convertType + "\" \"" + docType + "\" \"" + docQuality + "\" \"" + lang + "\" \"" + false.ToString() + "\" \"" + false.ToString() + "\""))
                    {
                        if (System.IO.File.Exists(ocrFile))
                        {
                            outOCRFileText = System.IO.File.ReadAllText(ocrFile);
                        }
                    }

                    // The temp text file is deleted after reading, whether or not the utility
                    // succeeded.
                    Utility.DeleteFile(ocrFile);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'exécution de la conversion excel", GetType(), ex);
                // An exception, including bool.Parse rejecting an OCRActivated value other than
                // true or false, discards any workbook already produced.
                returnFile = null;
            }
            return returnFile;
        }

        private void ConvertDocument(Document doc, ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info(string.Format("ExcelConversion->Working Document : {0} - WorkFlowName : {1}", doc.File.Name, doc.WorkflowName), this.GetType(), null);
                FileInfo excelConverteFile;
                string ocrText = string.Empty;
                // Conversion runs only if this plugin's Name matches, ignoring case, one of the
                // activated plugins from the licence manager. Otherwise the document takes the
                // failure path below.
                if (LicenceManager.getActivatedPlugins().Exists((plugin) => plugin.Name.ToLower().Equals(this.Name.ToLower())))
                {
                    excelConverteFile = ConvertToExcel(doc.File.FullName, out ocrText);
                }
                else
                {
                    LogFileManager.Fatal("No licence Found", GetType(), null);
                    excelConverteFile = null;
                }

                if (excelConverteFile != null)
                {
                    // The workbook is wrapped in a new document that carries over the original's
                    // indexes, workflow name and IdLadModel.
                    Document newDoc = new Document(excelConverteFile);
                    newDoc.Indexes.AddRange(doc.Indexes);
                    newDoc.WorkflowName = doc.WorkflowName;
                    #region original
                    newDoc.IdLadModel = doc.IdLadModel;

                    if (Config.ContainsKey("OCRActivated") && bool.Parse(Config["OCRActivated"]))
                    {
                        // The OCR index is added whenever OCR is enabled, with empty text if
                        // extraction produced nothing.
                        newDoc.Indexes.Add(new Index("OCRABBYY", ocrText, "OCR", this.FriendlyName));
                    }
                    #endregion
                    // Enqueue then Dequeue puts the new document at the tail and removes the head.
                    // The head is doc only when it came from Peek in start.
                    documentQueue.Queue.Enqueue(newDoc);
                    documentQueue.Queue.Dequeue();
                    LogFileManager.Info(string.Format("ExcelConversion->Converted Document : {0} - WorkFlowName : {1}", excelConverteFile.Name, doc.WorkflowName), this.GetType(), null);
                }
                else
                {
                    doc.IsIgnored = true;
                    // The try count is set one above the configured maximum, so a maximum of 3
                    // gives 4.
                    doc.MSQTryTimeCount = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes + 1;
                    doc.MSQErrorMsg = I18n._("OBSPluginConversionExcelConversion.Error.Conversion");
                    // The failed document is sent to the error queue with a localized message and
                    // stays marked as ignored, moved to the tail so the next Peek takes the next
                    // document; the runtime moves it to Cancel.
                    new MSMQsender().SendDocumentToMSMQ(doc, "OBSPluginConversionExcelConversion", doc.MSQErrorMsg, false);
                    documentQueue.Queue.Enqueue(documentQueue.Queue.Dequeue());
                }
            }
            catch (Exception ex)
            {
                // If an exception escapes before the queue is changed, doc stays at the head and
                // start peeks it again on its next iteration.
                LogFileManager.Error("", this.GetType(), ex);
            }
            finally
            {
                // A collection is forced after each document, whether it converted or not.
                GC.Collect();
            }

        }
        #endregion
    }
}
