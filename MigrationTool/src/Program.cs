/*
 * Upgrades stored configuration in place. Every workflow is loaded, its indexes and plugins are
 * rewritten into the newer shape, and it is written back as a .wf file. After that the portal
 * settings file, the global preferences file and the models from GetListOfLadModels are migrated
 * in turn. Main runs these steps in a fixed order, and each step method catches and logs its own
 * exceptions, so a failure inside one step does not stop the next. MigrateAndSaveOBPSetting
 * returns a flag that MigratePreferenceFile uses to decide whether IsNotListEditable is inverted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRADEZA;
using OPI;

namespace MigrationTool {
    class Program {
        /// <summary>
        /// The outer try covers the whole sequence. An exception that escapes a step, such as one
        /// from loading the workflow list or initialising preferences, skips every later step.
        /// Exceptions raised inside the step methods are caught there and never reach this catch.
        /// </summary>
        static void Main(string[] args) {
            try {
                DRADEZA.Utility.InitLog();
                // Preferences must be initialised before the workflow loop, because each workflow
                // migration reads the blank-page attribute through PreferencesManager; it is
                // deleted after the loop.
                List<DRADEZA.Workflow> WorkflowSaveList = DRADEZA.WorkflowAPI.LoadWorkflowsAndCopy();
                OPI.PreferencesManager.init(DRADEZA.OBSConst.PREFENRENCE_FILE);
                foreach (DRADEZA.Workflow wf in WorkflowSaveList)
                {
                    // A workflow that fails to migrate is logged inside MigrateAndSaveWorkflow and
                    // not saved, but the loop still moves on to the next workflow.
                    MigrateAndSaveWorkflow(wf);
                }
                OPI.PreferencesManager.DeleteAttribute(DRADEZA.OBSConst.DELETE_BLANC_PAGE, true);
                // The flag is true only when the settings file exists and its stored password is
                // non-empty and already accepted by IsPwdCrypted. In every other case, including
                // an exception while loading or saving, it stays false.
                bool isItemAddedToList = MigrateAndSaveOBPSetting();
                // Passing the flag lets MigratePreferenceFile skip the IsNotListEditable inversion
                // when the settings password was already encrypted.
                MigratePreferenceFile(isItemAddedToList);
                MigrateLadModels();
            } catch (Exception ex) {
                // Logged with an empty message and the exception object; there is no rethrow, so
                // the process simply ends after logging.
                LogFileManager.Error("", typeof(Program), ex);
            }
        }
        /// <summary>
        /// Method updates SyviRioPortalSetting.xml file by changing the Db Password to encrypted string.  
        /// </summary>
        private static bool MigrateAndSaveOBPSetting()
        {
            // The flag records whether the stored password was already encrypted, not whether
            // anything was added to a list. Main forwards it to MigratePreferenceFile.
            bool isItemAddedToList = false;
            try
            {
                if (File.Exists(DRADEZA.OBSConst.DMSV4_SETTING_FILE))
                {
                    SyviRioPortalSetting setting = ObjectXMLSerializer<SyviRioPortalSetting>.Load(DRADEZA.OBSConst.DMSV4_SETTING_FILE);
                    // The address is trimmed on every run, so the file is rewritten even when the
                    // password needs no change.
                    setting.DbAdress = setting.DbAdress.Trim();
                    string pwd = setting.DbPwd;
                    if (!string.IsNullOrEmpty(pwd))
                    {
                        // A password that IsPwdCrypted accepts is left as it is and sets the flag
                        // to true. Only a password it rejects is encrypted, and for that one the
                        // flag ends false.
                        isItemAddedToList = Utility.IsPwdCrypted(pwd);
                        if (!isItemAddedToList)
                        {
                            setting.DbPwd = Utility.EncryptString(pwd);
                        }
                    }
                    // The settings are written back over the same file they were loaded from.
                    ObjectXMLSerializer<SyviRioPortalSetting>.Save(setting, DRADEZA.OBSConst.DMSV4_SETTING_FILE);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Program), ex);
            }
            return isItemAddedToList;
        }
        private static void MigrateAndSaveWorkflow(Workflow wf)
        {
            // These locals collect the settings of the folder-naming and document-naming plugins
            // during the first plugin loop. The output loop later turns them into Naming objects,
            // which is why that capture must finish before the outputs are built. They stay empty
            // when a workflow has no such plugin, and if several are present the last one seen
            // wins.
            string FolderNamingSeparator                    = string.Empty
                   , FolderFormatNaming                     = string.Empty
                   , FolderSubDirectoryDestination          = string.Empty
                   , DocumentNamingSeparator                = string.Empty
                   , DocumentNamingFormat                   = string.Empty
                   , DocumentNamingValueNaming              = string.Empty
                   ;
            List<Output> lstOutputs = null;
            // Set when at least one folder-style output plugin has its Config converted into an
            // Outputs list. It then triggers removal of the naming plugins and clearing of
            // SelectedIndexes after the output loop.
            bool         isItemAddedToList = false;
            try
            {
                //// Updates "WorkflowConfiguration"
                //// 1- updates all indexes 
                for (int i = 0; i < wf.WorkflowConfiguration.ListIndex.Count; i++)
                {
                    // Type is compared case-insensitively by lower-casing both sides, so "Numeric"
                    // and "DATE" both match. These five plain types always have their producer
                    // overwritten, while a barcode index keeps any non-blank producer it already
                    // has.
                    if ((wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "list".ToLower()) ||
                        (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "text".ToLower()) ||
                        (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "numeric".ToLower()) ||
                        (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "date".ToLower()) ||
                        (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "formated".ToLower()))
                    {
                        wf.WorkflowConfiguration.ListIndex[i].PluginProducer = "Index Manager Pro";
                    }
                    else if (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "barcode".ToLower())
                    {
                        //CORRECTION BUG #1036
                        if (wf.WorkflowConfiguration.ListIndex[i].PluginProducer == null ||
                            wf.WorkflowConfiguration.ListIndex[i].PluginProducer.Trim() == "")
                        {
                            wf.WorkflowConfiguration.ListIndex[i].PluginProducer = "Bar Code Manager Pro";
                        }
                    }
                    else if (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "SpoolPrint".ToLower())
                    {
                        wf.WorkflowConfiguration.ListIndex[i].PluginProducer = "Spool Manager";
                    }

                    // This check stands apart from the chain above. An IndexFromSql index matches
                    // none of those branches, so it keeps its producer and is handled only here.
                    if (wf.WorkflowConfiguration.ListIndex[i].Type.ToLower() == "IndexFromSql".ToLower())
                    {
                        //CORRECTION BUG #806
                        if (wf.WorkflowConfiguration.ListIndex[i].Properties.ContainsKey("Password"))
                        {
                            string pwd = wf.WorkflowConfiguration.ListIndex[i].Properties["Password"];
                            // The password is encrypted before MigrateIndexSQL runs, so the
                            // IndexSQL it builds receives the encrypted value rather than the
                            // plain one.
                            if (!string.IsNullOrEmpty(pwd) && !Utility.IsPwdCrypted(pwd))
                            {
                                wf.WorkflowConfiguration.ListIndex[i].Properties["Password"] = Utility.EncryptString(pwd);
                            }
                        }
                        // Create sql index
                        MigrateIndexSQL(wf.WorkflowConfiguration.ListIndex[i]);
                    }
                }
                //// 2- update "WorkflowPlugins"
                foreach (WorkflowPlugin plugin in wf.WorkflowConfiguration.WorkflowPlugins)
                {
                    // Both barcode plugins get empty BarCodeValueName5 to BarCodeValueName8
                    // entries where those are missing, and existing values are kept. They are then
                    // renamed, and after the rename none of the later name checks in this loop
                    // match them.
                    if (plugin.Name == "OBSPluginProcessingBarCode" || plugin.Name == "OBSPluginProcessingBarCode2D")
                    {
                        for (int j = 5; j <= 8; j++)
                            if (plugin.Config.Keys.Contains("BarCodeValueName" + j) == false)
                                plugin.Config.Add("BarCodeValueName" + j, "");
                        plugin.Name = "VelvaTec";
                    }

                    if (plugin.Name == "OBSPluginProcessingIndexManager")
                        plugin.Name = "OBSPluginProcessingIndexManagerPro";

                    if (plugin.Name == "OBSPluginOutputFolderNaming")
                    {
                        try
                        {
                            // Reading through the indexer throws when FormatNaming is absent, and
                            // the catch then adds it with an empty value. The ContainsKey check
                            // below therefore always finds it, and FolderFormatNaming becomes at
                            // least an empty string.
                            var test = plugin.Config["FormatNaming"];
                        }
                        catch (Exception ex)
                        {
                            plugin.Config.Add("FormatNaming", "");
                        }

                        if (plugin.Config.ContainsKey("ConcatSeparator"))
                            FolderNamingSeparator    = plugin.Config["ConcatSeparator"];

                        if (plugin.Config.ContainsKey("FormatNaming"))
                            FolderFormatNaming       = plugin.Config["FormatNaming"];

                        if (plugin.Config.ContainsKey("SubDirectoryDestination"))
                            FolderSubDirectoryDestination
                                                     = plugin.Config["SubDirectoryDestination"];
                    }

                    // The document-naming plugin supplies its separator, format and value naming,
                    // which feed the document Naming built for each converted output.
                    if (plugin.Name == "OBSPluginOutputDocumentNaming")
                    {
                        if (plugin.Config.ContainsKey("Separator"))
                            DocumentNamingSeparator  = plugin.Config["Separator"];

                        if (plugin.Config.ContainsKey("FormatNaming"))
                            DocumentNamingFormat     = plugin.Config["FormatNaming"];

                        if (plugin.Config.ContainsKey("ValueNaming"))
                            DocumentNamingValueNaming
                                                     = plugin.Config["ValueNaming"];
                    }
                }
                // The blank-page preference moves from the global preferences onto the workflow. A
                // value that does not parse becomes false. Main deletes the attribute once every
                // workflow has it.
                if (PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.DELETE_BLANC_PAGE) != null)
                {
                    bool IsDeleteBlankPagesChecked = false;
                    // TryParse accepts "true" or "false" in any letter case; any other text leaves
                    // the flag false.
                    Boolean.TryParse(PreferencesManager.GetValueOfAttribute(DRADEZA.OBSConst.DELETE_BLANC_PAGE), out IsDeleteBlankPagesChecked);
                    wf.DeleteBlankPages = IsDeleteBlankPagesChecked;
                }
                // Remove OCR plugin
                string plugOCR = string.Empty;
                // The OCR plugin is matched here by exact name but removed below by trimmed name.
                // Once one exact match exists, copies whose names differ only by surrounding
                // spaces are removed as well.
                if (wf.WorkflowConfiguration.WorkflowPlugins.Find(
                    new System.Predicate<DRADEZA.WorkflowPlugin>(delegate (DRADEZA.WorkflowPlugin pl) { return pl.Name == "OBSPluginProcessingNuanceOCR"; } )) != null)
                    plugOCR = "OBSPluginProcessingNuanceOCR";
                if (plugOCR.Trim() != string.Empty)
                {
                    wf.WorkflowConfiguration.WorkflowPlugins.RemoveAll(
                        new System.Predicate<DRADEZA.WorkflowPlugin>(delegate (DRADEZA.WorkflowPlugin pl) { return pl.Name.Trim() == plugOCR.Trim(); }));
                    // Only the first portal output plugin found is marked, matching either of the
                    // two names after trimming and ignoring case. An existing OCRActivated value
                    // is left unchanged, and a new one is stored as "True".
                    WorkflowPlugin plugOutput = wf.WorkflowConfiguration.WorkflowPlugins.Find(
                    new System.Predicate<DRADEZA.WorkflowPlugin>(delegate (DRADEZA.WorkflowPlugin pl) { return pl.Name.Trim().ToLower() == "obspluginoutputobportalv4" || pl.Name.Trim().ToLower() == "obspluginoutputobportal"; }));
                    if (plugOutput != null && !plugOutput.Config.ContainsKey("OCRActivated")) 
                        plugOutput.Config.Add("OCRActivated", true.ToString());
                }
                //Update Workflow
                //// 2-1 update "OBSPluginOutputOBPortalV4", "OBSPluginOutputWindowsFolder", and "OBSPluginOutputFentaVik"
                List<WorkflowPlugin> workflowOutPlugins = wf.WorkflowConfiguration.WorkflowPlugins.FindAll(wfPlugin => wfPlugin.Name.Contains("OBSPluginOutput"));
                WorkflowPlugin workflowLADPlugin = wf.WorkflowConfiguration.WorkflowPlugins.FindAll(wfPlugin => wfPlugin.Name.Contains("AlveDex")).FirstOrDefault();

                // The keyword flag is stored on each migrated output in its string form.
                string isIndividualMod = wf.AddIndexesToKeywords.ToString();
                List<string> selectedIndexes = null;
                if (wf.WorkflowConfiguration != null && wf.WorkflowConfiguration.SelectedIndexes != null)
                    selectedIndexes = new List<string>(wf.WorkflowConfiguration.SelectedIndexes);

                foreach (WorkflowPlugin outPlug in workflowOutPlugins)
                {
                    // Only plugins carrying both OutputType and InputType get DocType defaults,
                    // and the matching ignores case. For example, OutputType "pdf" with InputType
                    // "tif" and no DocType gains DocType "Text/Image" and DocQuality "Standard". A
                    // "PDF" output from "JPG" input gains only DocType "Default".
                    if (outPlug.Config.ContainsKey("OutputType") && outPlug.Config.ContainsKey("InputType"))
                    {
                        string inputType = outPlug.Config["InputType"];
                        if (!outPlug.Config.ContainsKey("DocType"))
                        {
                            switch (outPlug.Config["OutputType"].ToUpper())
                            {
                                case "PDF":
                                    if (inputType.ToUpper() == "TIF")
                                    {
                                        outPlug.Config.Add("DocType", "Text/Image");
                                        outPlug.Config.Add("DocQuality", "Standard");
                                    }
                                    else
                                        outPlug.Config.Add("DocType", "Default");
                                    break;
                                case "WORD":
                                    outPlug.Config.Add("DocType", "WORD 2000");
                                    outPlug.Config.Add("DocQuality", "Standard");
                                    break;
                                case "PDFA":
                                    outPlug.Config.Add("DocType", "Text/Image");
                                    outPlug.Config.Add("DocQuality", "Standard");
                                    outPlug.Config.Add("DocPDFAType", DRADEZA.OBSConst.DEFAULT_DOC_TYPE_PDFA);
                                    break;
                                case "TIF":
                                    outPlug.Config.Add("DocType", "");
                                    outPlug.Config.Add("DocQuality", "");
                                    break;
                            }
                        }
                        else if (outPlug.Config["DocType"].ToUpper() == "Default".ToUpper() ||
                            string.IsNullOrEmpty(outPlug.Config["DocType"]))
                        {
                            switch (outPlug.Config["OutputType"].ToUpper())
                            {
                                case "PDF":
                                    if (inputType.ToUpper() == "TIF")
                                    {
                                        outPlug.Config["DocType"] = "Text/Image";
                                        if (!outPlug.Config.ContainsKey("DocQuality"))
                                            outPlug.Config.Add("DocQuality", "Standard");
                                        else
                                            outPlug.Config["DocQuality"] = "Standard";
                                    }
                                    else
                                    {
                                        // For a PDF output from non-TIF input, an existing
                                        // "Default" is kept and only an empty value is replaced.
                                        if (string.IsNullOrEmpty(outPlug.Config["DocType"]))
                                            outPlug.Config["DocType"] = "Default";
                                    }
                                    break;
                                case "WORD":
                                    outPlug.Config["DocType"] = "WORD 2000";
                                    if (!outPlug.Config.ContainsKey("DocQuality"))
                                        outPlug.Config.Add("DocQuality", "Standard");
                                    else
                                    {
                                        outPlug.Config["DocQuality"] = "Standard";
                                    }
                                    break;
                                case "PDFA":
                                    outPlug.Config["DocType"] = "Text/Image";
                                    if (!outPlug.Config.ContainsKey("DocPDFAType"))
                                        outPlug.Config.Add("DocPDFAType", DRADEZA.OBSConst.DEFAULT_DOC_TYPE_PDFA);
                                    else
                                        outPlug.Config["DocPDFAType"] = DRADEZA.OBSConst.DEFAULT_DOC_TYPE_PDFA;
                                    if (!outPlug.Config.ContainsKey("DocQuality"))
                                        outPlug.Config.Add("DocQuality", "Standard");
                                    else
                                        outPlug.Config["DocQuality"] = "Standard";
                                    break;
                                case "TIF":
                                    if (!outPlug.Config.ContainsKey("DocType"))
                                        outPlug.Config.Add("DocType", "");
                                    else
                                        outPlug.Config["DocType"] = "";
                                    if (!outPlug.Config.ContainsKey("DocQuality"))
                                        outPlug.Config.Add("DocQuality", "");
                                    else
                                        outPlug.Config["DocQuality"] = "";
                                    break;
                            }
                        }
                    }
                    // Only these two output plugins are converted, and only while they hold no
                    // outputs, so a plugin that already carries outputs is not rebuilt.
                    if(outPlug.Name == "OBSPluginOutputFentaVik" || outPlug.Name == "OBSPluginOutputWindowsFolder")
                    {
                        if (outPlug.Outputs == null || outPlug.Outputs.Count == 0) // the XmlSerializer reads a missing Outputs element as an empty list
                        {
                            // These Config values are read through the indexer, so each key must
                            // be present. A missing key throws, and the outer catch then leaves
                            // the whole workflow unsaved.
                            string RootFolder1 = outPlug.Config["RootFolder"];
                            string InputType1 = outPlug.Config["InputType"];
                            string DocFormat1 = outPlug.Config["OutputType"];
                            // A PDF output from a non-TIF input is not converted and has no quality.
                            string DocQuality1 = outPlug.Config.ContainsKey("DocQuality") ? outPlug.Config["DocQuality"] : "";
                            string DocType1 = outPlug.Config["DocType"];
                            // The document Naming takes ValueNaming as its first argument, while
                            // the folder Naming takes SubDirectoryDestination. Both are built from
                            // the locals filled in the first plugin loop.
                            Naming DocumentNaming = new Naming(DocumentNamingValueNaming, DocumentNamingSeparator, DocumentNamingFormat);
                            Naming FolderNaming = new Naming(FolderSubDirectoryDestination, FolderNamingSeparator, FolderFormatNaming);
                            if (outPlug.Name == "OBSPluginOutputFentaVik")
                            {
                                string PostOffice = outPlug.Config["PostOffice"];
                                string GestionFinanciere = outPlug.Config["GestionFinanciere"];
                                string TextConfigXML = outPlug.Config["TextConfigXML"];
                                string TextConfigBAT = outPlug.Config["TextConfigBAT"];
                                string TextConfigObjectMailing = outPlug.Config["TextConfigObjectCourrier"];
                                // OCRActivated is read unconditionally here, but the OCR step
                                // above adds it only to portal output plugins. This plugin must
                                // therefore already carry the key.
                                string IsOCRActivated = outPlug.Config["OCRActivated"];
                                string DocPDFAType1 = outPlug.Config["DocPDFAType"];
                                BLOutput blOuput = new BLOutput();
                                blOuput.AddIndexesToKeywords = isIndividualMod;
                                blOuput.DocFormat = DocFormat1;
                                blOuput.DocQuality = DocQuality1;
                                blOuput.DocType = DocType1;
                                blOuput.DocumentNaming = DocumentNaming;
                                blOuput.FolderNaming = FolderNaming;
                                blOuput.GestionFinanciere = GestionFinanciere;
                                blOuput.IsConfiguredModel = true;
                                blOuput.IsValide = true;
                                blOuput.PostOffice = PostOffice;
                                blOuput.RootFolder = RootFolder1;
                                blOuput.DocPDFAType = DocPDFAType1;
                                // Each output gets its own copy of the selected indexes, because
                                // the workflow-level list is cleared once the conversion
                                // completes.
                                if (selectedIndexes != null)
                                    blOuput.SelectedIndexes = new List<string>(selectedIndexes);
                                blOuput.TextConfigBAT = TextConfigBAT;
                                blOuput.TextConfigObjectCourrier = TextConfigObjectMailing;
                                blOuput.TextConfigXML = TextConfigXML;
                                blOuput.OCRActivated = IsOCRActivated;
                                // The new list holds exactly one output object, which replaces the
                                // plugin's outputs below.
                                lstOutputs = new List<Output>();
                                lstOutputs.Add(blOuput);
                            }

                            if (outPlug.Name == "OBSPluginOutputWindowsFolder")
                            {
                                string XMLFileIndex = outPlug.Config["XMLFileIndex"];
                                string ReplaceExistingFile = outPlug.Config["ReplaceExistingFile"];
                                string DocPDFAType1 = outPlug.Config["DocPDFAType"];
                                WindowsOutput winOuput = new WindowsOutput();
                                winOuput.DocPDFAType = DocPDFAType1;
                                winOuput.AddIndexesToKeywords = isIndividualMod;
                                winOuput.DocFormat = DocFormat1;
                                winOuput.DocQuality = DocQuality1;
                                winOuput.DocType = DocType1;
                                winOuput.DocumentNaming = DocumentNaming;
                                winOuput.FolderNaming = FolderNaming;
                                winOuput.XMLFileIndex = XMLFileIndex;
                                winOuput.IsConfiguredModel = true;
                                winOuput.IsValide = true;
                                winOuput.ReplaceExistingFile = ReplaceExistingFile;
                                winOuput.RootFolder = RootFolder1;
                                if (selectedIndexes != null)
                                    winOuput.SelectedIndexes = new List<string>(selectedIndexes);
                                lstOutputs = new List<Output>();
                                lstOutputs.Add(winOuput);
                            }
                        }
                    }
                    // Conversion replaces the plugin's Outputs with the single-entry list and
                    // drops its Config, since those values now live on the output object.
                    if (lstOutputs != null)
                    {
                        if (outPlug.Name == "OBSPluginOutputFentaVik" || outPlug.Name == "OBSPluginOutputWindowsFolder")
                        {
                            outPlug.Outputs = lstOutputs;
                            outPlug.Config = null;
                            isItemAddedToList = true;
                        }

                    }
                    // This runs for every output plugin, whether converted or not. A PdfA output
                    // in any case is forced to DocType "Text/Image", and a missing PDF/A type or
                    // quality is filled with the defaults. Existing non-null values are kept.
                    foreach (var output in outPlug.Outputs)
                    {
                        if (output.DocFormat.ToUpper() == "PdfA".ToUpper())
                        {
                            output.DocType = "Text/Image";
                            if (output.DocPDFAType == null)
                            {
                                output.DocPDFAType = OBSConst.DEFAULT_DOC_TYPE_PDFA;
                            }
                            if (output.DocQuality == null)
                            {
                                output.DocQuality = "Standard";
                            }
                        }
                    }
                }
                // After conversion the naming plugins are removed, since their values were copied
                // into each output's Naming objects. The workflow-level SelectedIndexes is cleared
                // because each output holds its own copy. The removal iterates over the separate
                // workflowOutPlugins list, so the workflow's plugin list is not changed while it
                // is being enumerated.
                if(isItemAddedToList)
                {
                    List<WorkflowPlugin> workflowOutPlugins1 = workflowOutPlugins.Where(p => p.Name == "OBSPluginOutputFolderNaming" || p.Name == "OBSPluginOutputDocumentNaming").ToList();
                    if (workflowOutPlugins1 != null && workflowOutPlugins1.Count > 0)
                    {
                        foreach(var plugin in workflowOutPlugins1)
                        {
                            wf.WorkflowConfiguration.WorkflowPlugins.Remove(plugin);
                        }
                    }

                    wf.WorkflowConfiguration.SelectedIndexes = null;
                }
                //// 3- save workflow
                WorkflowAPI.createXMLFromWorkflow(wf, OBSConst.WORKFLOWS_FOLDER + wf.Name + ".wf");
            }
            catch (Exception ex)
            {
                // Any exception above skips the save, and Main carries on with the next workflow.
                LogFileManager.Error("", typeof(Program), ex);
            }
        }

        /// <summary>
        /// Reloads the preferences file from disk, adjusts three settings and saves it back. Only
        /// PreferencesSettings is carried into the new Preferences object that gets saved.
        /// </summary>
        private static void MigratePreferenceFile(bool isItemAddedToList)
        {
            try
            {
                if (File.Exists(OBSConst.PREFENRENCE_FILE))
                {
                    OPI.Preferences preference = OPI.ObjectXMLSerializer<OPI.Preferences>.Load(OBSConst.PREFENRENCE_FILE);
                    OPI.Preferences preference1 = new Preferences();
                    // The new object shares the loaded settings collection, so the edits below go
                    // straight into what is saved.
                    preference1.PreferencesSettings = preference.PreferencesSettings;
                    // I had to do this because it has been inverted on the application
                    if (isItemAddedToList == false)
                    { 
                        // The inversion runs only when the flag from MigrateAndSaveOBPSetting is
                        // false. Any exception inside, whether from a failed lookup or a value
                        // bool.Parse rejects, stores "true" instead. For example, "True" becomes
                        // "False", and "yes" becomes "true".
                        try
                        {
                            // set IsNotListEditable with "false" value if the old one is  "true" (Bug #1824)
                            if (preference1.PreferencesSettings["IsNotListEditable"] != null)
                            {
                                bool existingValue = bool.Parse(preference1.PreferencesSettings["IsNotListEditable"]);
                                preference1.PreferencesSettings["IsNotListEditable"] = (!existingValue).ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            preference1.PreferencesSettings["IsNotListEditable"] = "true";
                        }
                    }
                    if (preference1.PreferencesSettings.ContainsKey(OBSConst.ModifyImage) &&
                        preference1.PreferencesSettings[OBSConst.ModifyImage] != null)
                    {
                        // The value moves to a new key: the old entry is removed and the parsed
                        // bool is re-added under the Index Manager Pro key, so "true" is stored as
                        // "True". A value that bool.Parse rejects throws here, and the outer catch
                        // then skips saving the file.
                        bool existingValue = bool.Parse(preference1.PreferencesSettings[OBSConst.ModifyImage]);
                        preference1.PreferencesSettings.Remove(OBSConst.ModifyImage);
                        preference1.PreferencesSettings.Add(OBSConst.ModifyImageDocument_IndexManagerPro, existingValue.ToString());
                    }

                    if (preference1.PreferencesSettings.ContainsKey("PREF_DMS_TIMEOUT_REST") && preference1.PreferencesSettings["PREF_DMS_TIMEOUT_REST"] != null)
                    {
                        string existingValue = preference1.PreferencesSettings["PREF_DMS_TIMEOUT_REST"];
                        // Only the exact string "900000" is lowered to "100000". Any other
                        // timeout, including "900000 " with a trailing space, is kept.
                        if(preference1.PreferencesSettings["PREF_DMS_TIMEOUT_REST"] == "900000")
                        {
                            preference1.PreferencesSettings["PREF_DMS_TIMEOUT_REST"] = "100000";
                        }
                    }

                    // Save overwrites the same preferences file that was loaded above.
                    OPI.ObjectXMLSerializer<OPI.Preferences>.Save(preference1, OBSConst.PREFENRENCE_FILE);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Program), ex);
            }
        }

        /// <summary>
        /// Moves an IndexFromSql index from its flat Properties map into a single IndexSQL
        /// configuration. It is called after the index's password has been encrypted.
        /// </summary>
        private static void MigrateIndexSQL(Index index)
        {
            try
            {

                // prepare Index information 
                string sgbd = string.Empty;
                string svr = string.Empty;
                string bd = string.Empty;
                string port = string.Empty;
                string login = string.Empty;
                string pwd = string.Empty;
                string rqt = string.Empty;
                string key = string.Empty;
                // Each missing key leaves its field empty instead of failing, so a partial
                // Properties map still produces an IndexSQL.
                if (index.Properties.ContainsKey("sgbd"))
                    sgbd = index.Properties["sgbd"];
                if (index.Properties.ContainsKey("Serveur"))
                    svr = index.Properties["Serveur"];
                if (index.Properties.ContainsKey("BD"))
                    bd = index.Properties["BD"];
                if (index.Properties.ContainsKey("Port"))
                    port = index.Properties["Port"];
                if (index.Properties.ContainsKey("Login"))
                    login = index.Properties["Login"];
                if (index.Properties.ContainsKey("Password"))
                    pwd = index.Properties["Password"];
                if (index.Properties.ContainsKey("Requete"))
                    rqt = index.Properties["Requete"];

                //update Index properties
                index.Properties = null;
                // create new IndexSQL configuration
                IndexSQL idxSQL = new IndexSQL(sgbd, svr, bd, port, login, pwd, rqt,key);
                // Properties has already been cleared, so every key other than the seven read
                // above is dropped. Configurations is replaced rather than appended to, leaving
                // exactly one entry.
                index.Configurations = new List<IndexSQL>();
                index.Configurations.Add(idxSQL);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so MigrateAndSaveWorkflow still saves the
                // workflow with this index in whatever state it reached.
                LogFileManager.Error("", typeof(Program), ex);
            }
        }


        /// <summary>
        /// Rewrites each stored model's document path to a bare file name and saves the model under
        /// MODELS_PATH, then its Id folder, as Name plus ".xml".
        /// </summary>
        private static void MigrateLadModels()
        {
            try
            {

                if (Directory.Exists(DRADEZA.OBSConst.MODELS_PATH))
                {
                    List<Model> listOfLadModels = Utility.GetListOfLadModels();
                    foreach (Model model in listOfLadModels)
                    {
                        // Only paths that contain the model's Id are rewritten. For example, Id
                        // "42" with path "models/42/scan.tif" becomes "scan.tif". A bare name
                        // without the Id is skipped on later runs, and GetFileName leaves a bare
                        // name unchanged, so running this again does no harm.
                        if (!model.DocmentPath.Contains(model.Id))
                            continue;
                        model.DocmentPath = Path.GetFileName(model.DocmentPath);
                        // The save target is built from MODELS_PATH, the Id and the Name, not from
                        // where the model was read. A failure here leaves the remaining models
                        // unprocessed, because the try surrounds the whole loop.
                        ObjectXMLSerializer<DRADEZA.Model>.Save(model, Path.Combine(Path.Combine(DRADEZA.OBSConst.MODELS_PATH, model.Id),model.Name +".xml"));
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged like the other steps; being last in Main, nothing else runs after it.
                LogFileManager.Error("", typeof(Program), ex);
            }
        }
    }
}
