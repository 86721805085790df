/*
 * Command-line tool that splits one serialized document using the configuration of the workflow
 * plugin named "AlveDex" and writes the resulting documents as a list to an XML file. Arguments
 * are read first, then the language is initialized, then the splitter is configured from the
 * workflow before the input document is loaded and split.
 */
using System;
using ABBYYEngine;
using DRADEZA;
using OPI;

namespace OBSLADSplitter
{
    class OBSLADSplitter
    {
        static void Main(string[] args)
        {
            try
            {
                Utility.InitLog();
                // Exactly four positional arguments are required: input document XML, workflow
                // XML, output XML path, language code; any other count logs an error and exits
                // with code 1, without output.
                if (args.Length == 4)
                {
                    LogFileManager.Info("Lancement de l'outil Split LAD", typeof(OBSLADSplitter), null);
                    string xmlDocIn = args[0];
                    string workflow = args[1];
                    string xmlDocOut = args[2];
                    string language = args[3];
                    I18n.Init(language, "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
                    LADSplitter splitter = new LADSplitter();
                    var w = WorkflowAPI.LoadWorkflowFromXML(workflow);
                    // The splitter's configuration comes from the first workflow plugin named
                    // "AlveDex" and is set before RunSplit runs; if no plugin matches, reading
                    // Config fails and the catch below sets exit code 1.
                    splitter.Config = w.WorkflowConfiguration.WorkflowPlugins.Find(wfpl => wfpl.Name == "AlveDex").Config;
                    SerializableDocument doc = ObjectXMLSerializer<SerializableDocument>.Load(xmlDocIn);
                    Document docObj = new Document(doc);
                    // Related files are copied onto the new Document object here, after it is
                    // built from the serialized form.
                    docObj.RelatedFiles.AddRange(doc.RelatedFiles);
                    var outDoc = splitter.RunSplit(docObj, language);
                    // A null result writes no output file, and the exit code stays at 0.
                    if (outDoc != null)
                    {
                        ObjectXMLSerializer<System.Collections.Generic.List<SerializableDocument>>.Save(outDoc, xmlDocOut);
                    }
                    doc = null;
                    docObj = null;
                    outDoc = null;
                }
                else
                {
                    LogFileManager.Error("Arguments de Split LAD non valides ", typeof(OBSLADSplitter), null);
                    Environment.ExitCode = 1;
                }
            }
            catch (Exception exc)
            {
                // Every failure is logged and the process exits with code 1.
                LogFileManager.Error("", typeof(OBSLADSplitter), exc);
                Environment.ExitCode = 1;
            }
        }
    }
}
