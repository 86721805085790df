/*
 * Converts a document to PDF by running the external conversion utility as a hidden process,
 * returning the PDF it produced or null. When the configuration enables OCR, the utility runs
 * again in OCR mode; the text file it writes is read into the out parameter and then deleted. Any
 * exception is logged and makes the return null.
 */
namespace OBSPluginConversionTIFFtoPDF
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using log4net;
    using DRADEZA;
    using OPI;
    /// <summary>
    /// convert to pdf whit the Conversion Utility 
    /// </summary>
    public static class ConvertToPdfWithOBSConversion
    {
        /// <summary>
        /// Convert to pdf with conversion utility.
        /// </summary>
        /// <param name="srcFile">Source file.</param>
        /// <param name="Config">Config.</param>
        /// <param name="outOCRFileText">Out OCRF ile text.</param>
        /// <returns></returns>
        public static FileInfo ConvertToPDF(string srcFile, Dictionary<string, string> Config, out string outOCRFileText)
        {
            outOCRFileText = string.Empty;
            FileInfo fileInfo = new FileInfo(srcFile);
            // The source path with its extension swapped, for example scan.tif to scan.pdf, goes
            // through GetTheAppropriateFile to get the output name.
            string newFileName = Utility.GetTheAppropriateFile(
                fileInfo.FullName.Replace(fileInfo.Extension, ".pdf"));
            FileInfo ret = null;
            try
            {
                string DocType = string.Empty;
                string formatType = "PDF";
                string DocQuality = string.Empty;

                string lang = I18n.ApplicationLang;
                // "Default" (or no DocType) is passed on empty, which the utility converts as image
                // on text.
                {
                    if (Config.ContainsKey("DocType") && !Config["DocType"].Equals("Default"))
                    {
                        // Double quotes are stripped because each value is wrapped in quotes on
                        // the command line, where an embedded quote would end the argument early.
                        DocType = Config["DocType"].Replace("\"", "");
                    }
                    if (Config.ContainsKey("DocQuality"))
                    {
                        DocQuality = Config["DocQuality"].Replace("\"", "");
                    }
                    // Eight quoted arguments in fixed order: source, output, format, type,
                    // quality, language, then False twice. The PDF is returned only if this call
                    // reports success and the file exists.
                    if (Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, "\"" + srcFile + "\" \"" + newFileName + "\" \"" + formatType + "\" \"" + DocType + "\" \"" + DocQuality + "\" \"" + lang + "\" \"" + false.ToString() + "\" \"" + false.ToString() + "\""))
                    {
                        if (File.Exists(newFileName))
                        {
                            ret = new FileInfo(newFileName);
                        }
                    }
                }

                //Si l'OCR est activé 
                if (Config.ContainsKey("OCRActivated") && bool.Parse(Config["OCRActivated"]))
                {
                    // This runs whatever the PDF step returned. bool.Parse throws on anything
                    // other than true or false, which sends control to the catch and returns null
                    // even after a PDF was made.
                    fileInfo = new FileInfo(srcFile);
                    string outFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(fileInfo.Name) + ".txt");
                    formatType = "OCR";
                    //Appel à Conversion.exe en mode OCR
                    if (Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSConversionUtilityExe, "\"" + srcFile + "\" \"" + outFile + "\" \"" + formatType + "\" \"" + DocType + "\" \"" + DocQuality + "\" \"" + lang + "\" \"" + false.ToString() + "\" \"" + false.ToString() + "\""))
                    {
                        if (File.Exists(outFile))
                        {
                            outOCRFileText = File.ReadAllText(outFile);
                        }
                    }
                    //Supprimer fichier
                    Utility.DeleteFile(outFile);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(ConvertToPdfWithOBSConversion), ex);
                ret = null;
            }
            return ret;
        }

    }
}
