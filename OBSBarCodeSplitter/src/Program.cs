/*
 * Command-line entry point that splits one serialized document by barcode and writes the resulting
 * documents as XML. It reads both plugin configurations from the workflow file, then sets up
 * preferences and localization, and only after that loads and wraps the input document and runs
 * the OCR split. Any exception is logged and gives exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRADEZA;
using OPI;
using ABBYYEngine;

namespace OBSBarCodeSplitter
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Utility.InitLog();
                // Only emptiness is checked here; with one to seven arguments, the reads below
                // throw IndexOutOfRangeException, which the catch turns into exit code 1.
                if (args.Length > 0)
                {
                    LogFileManager.Info("Lancement de l'outil de split BarCode", typeof(Program), null);

                    string inputArg = args[0];
                    string workflowconfigPath = args[1];
                    string outputArg = args[2];
                    string rootPath = args[3];
                    string localPath = args[4];
                    string clientPath = args[5];
                    string username = args[6];
                    string language = args[7];

                    // Find returns null when no plugin matches, so reading Config then throws and
                    // the run ends with exit code 1.
                    BarcodeSplitter.Config = WorkflowAPI.LoadWorkflowFromXML(workflowconfigPath).WorkflowConfiguration.WorkflowPlugins.Find(wfpl => wfpl.Name == "VelvaTec").Config;
                    BarcodeSplitter.OutputConfig = WorkflowAPI.LoadWorkflowFromXML(workflowconfigPath).WorkflowConfiguration.WorkflowPlugins.Find(wfpl => wfpl.Name.Contains("OBSPluginOutput")).Config;

                    // For C:\a\b\wf.xml, two Parent steps give C:\a, so the path becomes C:\a
                    // followed by two backslashes and Preferences.xml.
                    PreferencesManager.init(new DirectoryInfo(workflowconfigPath).Parent.Parent.FullName + "\\\\Preferences.xml");

                    // bool.Parse throws FormatException unless the eighth argument is "true" or
                    // "false", ignoring case.
                    I18n.Init(rootPath, localPath, clientPath, username, bool.Parse(language));

                    SerializableDocument baseDocument = ObjectXMLSerializer<SerializableDocument>.Load(inputArg);

                    Document doc = new Document(baseDocument);

                    doc.RelatedFiles.AddRange(baseDocument.RelatedFiles);

                    OCR ocr = new OCR();

                    List<SerializableDocument> newDocs = ocr.Split(doc);

                    // A null split result writes no output file, yet the exit code stays 0.
                    if (newDocs != null)
                    {
                        ObjectXMLSerializer<List<SerializableDocument>>.Save(newDocs, outputArg);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("",typeof(Program),ex);
                System.Environment.ExitCode = 1;
            }
            finally
            {
                // Exit runs from finally on every path, returning 0 unless the catch set it to 1.
                System.Environment.Exit(System.Environment.ExitCode);
            }
        }
    }
}
