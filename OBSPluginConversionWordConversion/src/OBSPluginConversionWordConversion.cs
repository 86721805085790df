/*
 * Converts queued image, PDF, XPS and PS documents to Word by running an external conversion
 * executable as a hidden process, and can add OCR text as an index. The queue overload of start
 * walks the documents present at entry, and ConvertDocument checks the licence, calls
 * ConvertToWord and then rotates the queue. A document that converts is replaced by a new document
 * carrying the original's indexes, workflow name and model id. A document that fails is flagged,
 * reported over MSMQ and moved to the tail. Settings come from the Config dictionary keys DocType,
 * DocQuality and OCRActivated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using DRADEZA;
using TalraZo;
using OPI;

namespace OBSPluginConversionWordConversion
{
    public class OBSPluginConversionWordConversion : PluginConversion
    {
        #region Construteur

        /// <summary>
        /// Sets the eight accepted input extensions, the single WORD output type and the product
        /// identity, with the version parts read from the executing assembly's file version. Any
        /// exception is only logged, which can leave later fields unset.
        /// </summary>
        public OBSPluginConversionWordConversion()
        {
            try
            {
                InputTypes = new List<string>();
                OutputTypes = new List<string>();

                InputTypes.Add("TIF");
                InputTypes.Add("BMP");
                InputTypes.Add("GIF");
                InputTypes.Add("JPG");
                InputTypes.Add("PNG");
                InputTypes.Add("PDF");
                InputTypes.Add("XPS");
                InputTypes.Add("PS");

                OutputTypes.Add("WORD");

                Config = new XmlSerializableDictionary<string, string>();

                isAdministrable = false;
                isFree = false;
                FriendlyName = "Word Converter";

                OBS_ProductID = 6;
                OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
                OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
                OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
                OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
                OBS_ProductEncryptionKey = @"<PRODUCT_ENCRYPTION_KEY>";
                OBS_ProductPersistenceKey = @"{C14F0549-124C-4C52-BB1E-0FEF473EEC58}";
            }
            catch (Exception e)
            {
                LogFileManager.Error(string.Empty, GetType(), e);
            }
        }

        #endregion


        #region methodes

        public override string getInfo()
        {
            return string.Empty;
        }

        /// <summary>
        /// Joins the three file version parts with dots, so major 2, minor 1 and build 5 give
        /// "2.1.5".
        /// </summary>
        public override string getVersion()
        {
            return OBS_ProductMajorVersion + @"." + OBS_ProductMinorVersion + @"." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name + @".dll"));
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
                LogFileManager.Info("Debut de la conversion WORD", GetType(), null);
                
                // The count is taken before the loop because ConvertDocument adds to the queue, so
                // each document present at entry is handled once. With queue [A,B], A converts to
                // A' giving [B,A'], then B fails giving [A',B].
                int count = documentQueue.Queue.Count;
                for (int i = 0; i < count; i++)
                {
                    // Peek, not Dequeue: ConvertDocument removes the head itself once it has
                    // queued the converted document, or moved a failed one to the tail.
                    Document doc = documentQueue.Queue.Peek();
                    ConvertDocument(doc, ref documentQueue);
                }

                LogFileManager.Info("Fin de la conversion WORD", GetType(), null);
            }
            catch (Exception e)
            {
                LogFileManager.Error(string.Empty, GetType(), e);
            }
            finally
            {
              GC.Collect();
            } 
        }

        public override void start(Document doc, ref DocumentQueue documentQueue)
        {
            ConvertDocument(doc, ref documentQueue);
        }

        public override void stop()
        {
        }

        public override void FillAdminUI()
        {
        }

        /// <summary>
        /// Returns the same list instance, so changes made by a caller affect this plugin.
        /// setInputTypes and setOutputTypes ignore their arguments.
        /// </summary>
        public override List<string> getInputTypes()
        {
            return InputTypes;
        }

        public override List<string> getOutputTypes()
        {
            return OutputTypes;
        }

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
                // Any exception from the administration check is treated as not administrated.
                return PluginAPI.isAdministrated(this);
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

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            return new XmlSerializableDictionary<string, string>();
        }


        #endregion

        #region MesMethodes

        /// <summary>
        /// Returns the converted file, or null if the source is missing, no output file exists or
        /// any step throws. The OCR text comes back through the out parameter and is empty when OCR
        /// is off or produces no file.
        /// </summary>
        private FileInfo ConvertToWord(string srcFile, out string outOCRFileText)
        {
            string destName = string.Empty;
            string destination = string.Empty;
            string docformat = "WORD 2007";
            string HMIDocQuality = string.Empty;
            string currentLang = I18n.ApplicationLang;
            FileInfo fichierConverti = null;
            outOCRFileText = string.Empty;

            try
            {
                // on verifie que le fichier existe
                if (!System.IO.File.Exists(srcFile))
                {
                    return null;
                }

                FileInfo srcFileInfo = new FileInfo(srcFile);

                // A destination name is only built when DocType is exactly "WORD 2007". Otherwise
                // destName stays empty, File.Exists on it is false, and no converted file is
                // returned.
                if (Config.ContainsKey("DocType") && Config["DocType"].Equals("WORD 2007"))
                {
                    // generate the destination filename (with different extension .docx)
                    destName = Utility.GetTheAppropriateFile(srcFileInfo.FullName.Replace(srcFileInfo.Extension, ".docx"));
                }

                if (Config.ContainsKey("DocQuality"))
                {
                    HMIDocQuality = Config["DocQuality"];
                }

                // conversion en word
                if (Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, "\"" + srcFile + "\" \"" + destName + "\" \"" + docformat + "\" \"" + destination + "\" \"" + HMIDocQuality + "\" \"" + currentLang + "\" \"" + false + "\" \"" + false + "\"") && System.IO.File.Exists(destName))
                {
                    fichierConverti = new FileInfo(destName);
                }

                //Conversion OCR
                if (Config.ContainsKey("OCRActivated") && bool.Parse(Config["OCRActivated"]))
                {
                    srcFileInfo = new FileInfo(srcFile);
                    // The OCR text goes to the temp folder under the source's base name with a
                    // .txt extension. It is read and then deleted, so two sources with the same
                    // base name share this path.
                    string outputFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(srcFileInfo.Name) + ".txt");

                    docformat = "OCR";

                    if (Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, "\"" + srcFile + "\" \"" + outputFile + "\" \"" + docformat + "\" \"" + destination + "\" \"" + HMIDocQuality + "\" \"" + currentLang + "\" \"" + false + "\" \"" + false + "\"") && System.IO.File.Exists(outputFile))
                    {
                        outOCRFileText = System.IO.File.ReadAllText(outputFile);
                    }

                    Utility.DeleteFile(outputFile);
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error(string.Empty, GetType(), e);
                fichierConverti = null;
            }

            return fichierConverti;

        }

        /// <summary>
        /// Exceptions are logged without changing the queue.
        /// </summary>
        private void ConvertDocument(Document doc, ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("WordConversion->Working Document : " + doc.File.Name + " - WorkFlowName : " + doc.WorkflowName, GetType(), null);

                FileInfo fichierConverti;
                Document nouveauDocument;
                string OutOCRFileText = string.Empty;

                // check if the plugin is activated
                List<Plugin> pluginActives = LicenceManager.getActivatedPlugins();
                // Plugin names are compared case-insensitively. Without an activated licence the
                // document goes down the failure path.
                if (!pluginActives.Exists(plugin => plugin.Name.ToLower().Equals(this.Name.ToLower())))
                {
                    LogFileManager.Fatal("No licence Found", GetType(), null);
                    fichierConverti = null;
                }
                else
                {
                    // convertion en word
                    fichierConverti = ConvertToWord(doc.File.FullName, out OutOCRFileText);
                }

                if (fichierConverti != null)
                {
                    nouveauDocument = new Document(fichierConverti);
                    // Indexes are copied before the OCR index is added, so the new document keeps
                    // every original index plus OCRABBYY.
                    nouveauDocument.Indexes.AddRange(doc.Indexes);
                    nouveauDocument.WorkflowName = doc.WorkflowName;
                    nouveauDocument.IdLadModel = doc.IdLadModel;

                    if (Config.ContainsKey("OCRActivated") && bool.Parse(Config["OCRActivated"]))
                        nouveauDocument.Indexes.Add(new Index("OCRABBYY", OutOCRFileText, "OCR", FriendlyName));

                    // Enqueue comes before Dequeue, so the new document lands at the tail and the
                    // head removed is the source document. This assumes doc is still the head, as
                    // start's Peek guarantees.
                    documentQueue.Queue.Enqueue(nouveauDocument);
                    // on supprime le fichier introduis
                    documentQueue.Queue.Dequeue();

                    LogFileManager.Info("WordConversion->Converted Document : " + fichierConverti.Name + " - WorkFlowName : " + doc.WorkflowName, GetType(), null);
                }
                else
                {
                    //ERROR_MESSAGE
                    doc.IsIgnored = true;
                    // Setting the try count one past the configured maximum puts it over the retry
                    // limit.
                    doc.MSQTryTimeCount = MSMQConfigurationManager.oMSMQSettings.MaxTryTimes + 1;
                    doc.MSQErrorMsg = I18n._("OBSPluginConversionWordConversion.Error.Conversion");
                    new MSMQsender().SendDocumentToMSMQ(doc, "OBSPluginConversionWordConversion", doc.MSQErrorMsg, false);
                    // The failed head goes to the tail, still ignored, so the next Peek takes the
                    // next document; the runtime moves it to Cancel.
                    documentQueue.Queue.Enqueue(documentQueue.Queue.Dequeue());
                }

            }
            catch (Exception e)
            {
                LogFileManager.Error(string.Empty, GetType(), e);
            }
            finally
            {
              GC.Collect();
            }
        }

        #endregion
    }
}
