using System;
using ABBYYEngine;
using log4net;
using DRADEZA;
using OPI;


namespace OBSConversionUtility
{

    class OBSConversionUtility
    {
        static void Main(string[] args)
        {
            try
            {
                Utility.InitLog();
                // Exactly eight positional arguments are required; any other count is logged
                // as an error, sets a failure exit code, and no conversion runs.
                if (args.Length == 8)
                {
                    LogFileManager.Info("Début de l'execution de l'outil de conversion", (typeof(OBSConversionUtility)));

                    string inDirectory = args[0];
                    string tempDirectory = args[1];
                    string languages = args[2];
                    string outDirectory = args[3];
                    string customerCode = args[4];
                    // Trimmed but not parsed here; it is handed to Convert as text.
                    string needMaskPictures = args[5].Trim();

                    DocumentResultParams documentParameters = new DocumentResultParams(languages, outDirectory, customerCode);


                    // bool.Parse accepts only "true" or "false" (case-insensitive, surrounding
                    // whitespace allowed); any other text throws and is logged by the catch below.
                    bool needReExportNB1D = bool.Parse(args[6]);
                    bool needChangingSourceFileName = bool.Parse(args[7]);

                    int j = 0;
                    foreach (var item in args)
                    {
                        LogFileManager.Info("Arguments numéro " + j + " est " + item, (typeof(OBSConversionUtility)));
                        j++;
                    }
                    OCR obsFile = new OCR();
                    obsFile.Convert(needReExportNB1D, needChangingSourceFileName, inDirectory, tempDirectory, documentParameters, needMaskPictures);
                }
                else
                {
                    LogFileManager.Error("Arguments de conversion non valides ", (typeof(OBSConversionUtility)));
                    Environment.ExitCode = 1;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", (typeof(OBSConversionUtility)), ex);
                Environment.ExitCode = 1;
            }
            finally
            {
                // Exits with the process's current exit code; a wrong argument count or a caught
                // exception sets it to a failure value above.
                Environment.Exit(Environment.ExitCode);
            }
        }
    }
}
