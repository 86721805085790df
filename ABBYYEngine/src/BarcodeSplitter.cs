/**

BarcodeSplitter

**Description:**

This class is used to split a document using barcodes. For each page, the code barres to process have to be defined in a configuration. (ABBYYOCREngine.config file)

**Usage:**

    BarcodeSplitter splitter = new BarcodeSplitter(abbyyOCREngine);
    
    BarcodeSplitter.Config = splitConfig;
    
    List<SplittedDoc> splits = splitter.RunSplit(document, frDocument);

**/

using FREngine;
using DRADEZA;
using OPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace ABBYYEngine
{
    /// <summary>
    /// Splits an analysed FineReader document into sub-documents, one per barcode-delimited group
    /// of pages. Instances carry per-run state, so one instance should not be shared across
    /// concurrent RunSplit calls.
    /// </summary>
    public class BarcodeSplitter
    {

        #region Public
        /// <summary>
        /// Engine wrapper passed in by the constructor; PreOrPostSplit uses it only to load the
        /// recognition profile before page analysis.
        /// </summary>
        private ABBYYOCREngine _abbyyOcrEngine;
        private string _barcodeType;

        public ABBYYOCREngine AbbyyOcrEngine
        {
            get { return _abbyyOcrEngine; }
            set { _abbyyOcrEngine = value; }
        }
        public string BarcodeType
        {
            get { return _barcodeType; }
            set { _barcodeType = value; }
        }

        public BarcodeSplitter(ABBYYOCREngine abbyyOcrEngine)
        {
            this.AbbyyOcrEngine = abbyyOcrEngine;
        }

        /// <summary>
        /// Entry point: reads the barcode settings from the static Config, then delegates to
        /// PreOrPostSplit. Any exception while reading settings is logged and yields null, the same
        /// result as a failed split.
        /// </summary>
        public List<SplittedDoc> RunSplit(Document document, FREngine.FRDocument frDocument)
        {
            try
            {
                // File name, current document and last error are instance state carried from page
                // to page during the split, so they are cleared before each run.
                fileName = string.Empty;
                _errorMessage = string.Empty;
                doc = null;
                // CodeBarType must be present in Config; a missing key throws here and the run
                // returns null.
                BarcodeType = Config["CodeBarType"];
                LogFileManager.Info("Le type de code à barres à traiter : " + BarcodeType, typeof(BarcodeSplitter), null);

                // Boolean.Parse accepts only "true" or "false" in any letter case; any other text
                // throws and ends the run with null.
                _concatPagesWithSameBarCode = Config.Keys.Contains("ConcatSameBarcode") && Boolean.Parse(Config["ConcatSameBarcode"]);

                DeleteFirstPage = Config.Keys.Contains(OBSConst.DeleteFirstPage) && Boolean.Parse(Config[OBSConst.DeleteFirstPage]);

                _useCodabarStartStopCharacter = Config.Keys.Contains(OBSConst.CodabarStartStopCharacter) && Boolean.Parse(Config[OBSConst.CodabarStartStopCharacter]);
                // The separator key is also required, because PreOrPostSplit calls Trim on it for
                // every page that has barcodes.
                _barCodeSeparator = Config["CodeBarSeparator"];

                // Only the presence of RdbPostDecoupage matters, not its value. With the key, a
                // barcode page closes the current group (post-split); without it, a barcode page
                // opens a new group (pre-split).
                return PreOrPostSplit(document, frDocument, Config.ContainsKey("RdbPostDecoupage"));

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return null;
            }
        }

        /// <summary>
        /// Static, so every splitter instance shares the same settings, and they must be assigned
        /// before RunSplit. The initial empty dictionary makes the CodeBarType lookup fail.
        /// </summary>
        public static XmlSerializableDictionary<string, string> Config { get; set; } = new XmlSerializableDictionary<string, string>();

        #endregion

        /// <summary>
        /// Each group's entry is keyed by output file name, so it is re-added for every page of the
        /// group. Removing the existing entry first keeps one entry per file, and the last call
        /// wins with the latest document and page collection.
        /// </summary>
        private void AddSplittedDoc(SerializableDocument doc, string outputFile, FREngine.IntsCollection documentPages)
        {
            try
            {
                //si deja present
                int index = _listSplittedDocs.FindIndex(item => item.FileName.Equals(outputFile));
                // FindIndex returns only the first match, so this relies on at most one entry
                // already existing per file name.
                if (index > -1)
                {
                    _listSplittedDocs.RemoveAt(index);
                }
                // Re-adding moves the entry to the end of the list, so list order follows when
                // each group last received a page.
                _listSplittedDocs.Add(new SplittedDoc(doc, outputFile, documentPages));
            }
           catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'ajout de la page", this.GetType(), ex);
            }
        }


        public static XmlSerializableDictionary<string, string> OutputConfig { get; set; }
        private List<string> _errorMessages { get; set; }

        private string _barCodeSeparator { get; set; }
        bool _concatPagesWithSameBarCode { get; set; } //si true page a la suite ayant les meme code barres -> on les concatene
        bool _useCodabarStartStopCharacter { get; set; } // si true on supprime le premier et le dernier caractère s'il est dans les intervales  A, B, C, D
        public bool DeleteFirstPage { get; set; } // si vrai on supprime la 1ere page du pdf

        private ImageFileFormatEnum _sourceImageFileFormat { get; set; }

        private string _errorMessage { get; set; }

        /// <summary>
        /// The document being built for the current group; unrecognised pages reuse whatever value
        /// was set by an earlier page.
        /// </summary>
        private SerializableDocument doc { get; set; }

        /// <summary>
        /// Output path of the current group; an empty value means no group has been opened yet.
        /// </summary>
        private string fileName { get; set; }
        /// <summary>
        /// Result list; it stays null when the document has no pages, so RunSplit returns null in
        /// that case too.
        /// </summary>
        private List<SplittedDoc> _listSplittedDocs { get; set; }

        /// <summary>
        /// Walks the pages in order and assigns each one to an output group, building a
        /// SerializableDocument whose barcode indexes are filled from the page's barcode values.
        /// documentPages collects the zero-based page indexes of the current group, and fileName
        /// identifies it.
        /// </summary>
        private List<SplittedDoc> PreOrPostSplit(Document document, FREngine.FRDocument frDocument, bool postSplit)
        {
            // Holds the last barcode seen, used only when ConcatSameBarcode is on, so consecutive
            // pages with the same code join one group.
            string previousBarcode = string.Empty;
            _sourceImageFileFormat = (ImageFileFormatEnum)0;
            _errorMessages = new List<string>();
            _listSplittedDocs = null;
            try
            {
                // The profile is loaded before the analysis parameters are created, so
                // SetDppForBarCode's settings are applied on top of it.
                this.AbbyyOcrEngine.LoadProfile("BarcodeRecognition");
                var pageAnalysisParams = EngineLoader.Engine.CreatePageAnalysisParams();
                pageAnalysisParams.DetectBarcodes = true;

                SetDppForBarCode(BarcodeType, Config, ref pageAnalysisParams);
                // Analysis fills each page's layout blocks with the detected barcodes, which
                // ApplyConditions reads below.
                frDocument.Analyze(pageAnalysisParams, null, null);

                bool deletePage = false;
                int count = frDocument.Pages.Count;
                FREngine.IntsCollection documentPages = null;

                // The source image format is taken from page 0 only and assumed for the whole
                // document.
                if (count > 0)
                {
                    _listSplittedDocs = new List<SplittedDoc>();
                    _sourceImageFileFormat = frDocument.Pages.Item(0).ImageDocument.SourceImageFileFormat;
                }
                else
                    return _listSplittedDocs;

                //à chaque page on cree un document avec l'index et la page
                for (int i = 0; i < count; i++)
                {
                    // pageNum is one-based and used only for logging; i is the zero-based index
                    // stored in documentPages.
                    int pageNum = i + 1;
                    FREngine.FRPage page = frDocument.Pages.Item(i);

                    // get barcodes on page:
                    foreach (FREngine.Block block in page.Layout.Blocks)
                    {
                        LogFileManager.Info("Page : " + pageNum + " Barcode : " + block.GetAsBarcodeBlock().Text, this.GetType(), null);
                    }

                    // Values come in layout block order, and only from blocks inside a configured
                    // search zone when zones exist.
                    List<string> barCodeValuesOnPage = ApplyConditions(page, Config); //La zone de recherche

                    //Remove * and space
                    if (BarcodeType.ToUpper() == "CODE 39" || BarcodeType.ToUpper() == "CODE 39 EXTENTED")
                    {
                        // Removes surrounding '*' and spaces from Code 39 values before any
                        // comparison or filter sees them.
                        barCodeValuesOnPage = new List<string>(RemoveAsterisk(barCodeValuesOnPage));
                    }

                    // Gestion des pages d'un document possédant les mêmes codes barres
                    var barcodeValueToSplitPdf = new List<string>();
                    // The page's values are copied so that the concatenation check below can empty
                    // the split list without losing the values read from the page.
                    barcodeValueToSplitPdf.AddRange(barCodeValuesOnPage);

                    if (barCodeValuesOnPage.Count > 0)
                    {
                        // The last value on the page is remembered for comparison, while the first
                        // value of the next page is what gets compared against it.
                        string currentBarcode = barCodeValuesOnPage[barCodeValuesOnPage.Count - 1];

                        if (_concatPagesWithSameBarCode)
                        {
                            // Example: the previous page ended with "ab12" and this page starts
                            // with " AB12". The trimmed lowercase forms match, so the split list
                            // is emptied and the page is handled as unrecognised, which appends it
                            // to the current group.
                            if (barCodeValuesOnPage[0].Trim().ToLower() == previousBarcode.Trim().ToLower())
                            {
                                barcodeValueToSplitPdf = new List<string>();
                            }
                            else if (!string.IsNullOrEmpty(currentBarcode.Trim()))
                            {
                                // Stored untrimmed; the comparison above trims both sides anyway.
                                previousBarcode = currentBarcode;
                            }
                            else
                            { //en cas de mise en erreur par motif de filtre => pas de conservation du code barre pour traiter la page en cas de meme code barres que la page suivante
                                previousBarcode = string.Empty;
                            }

                        }
                        // Start/stop stripping applies only to Codabar and only when the
                        // CodabarStartStopCharacter setting is true.
                        if (barcodeValueToSplitPdf != null && barcodeValueToSplitPdf.Count > 0 && BarcodeType.ToUpper() == "CODABAR" && _useCodabarStartStopCharacter)
                        {
                            GetBarcodeWithoutStartStopChar(ref barcodeValueToSplitPdf);
                        }
                        // Filtering runs after trimming and stripping, so length and motif tests
                        // see the cleaned values.
                        ApplyFilter(ref barcodeValueToSplitPdf);

                        // fractionner une valeur saisie s'il possède en séparateur
                        if (!string.IsNullOrEmpty(_barCodeSeparator.Trim()) && barcodeValueToSplitPdf.Count > 0)
                        {
                            // Only the first remaining value is split, and the other values are
                            // dropped. Example with separator ";": "A;B;;C" gives ["A","B","C"].
                            // The separator must be exactly one character, otherwise char.Parse
                            // throws and the whole run returns null.
                            barcodeValueToSplitPdf = new List<string>(barcodeValueToSplitPdf[0].Split(new char[] { char.Parse(_barCodeSeparator) }, StringSplitOptions.RemoveEmptyEntries));
                        }
                    }

                    // From here on the page counts as recognised only if values survived
                    // concatenation, filtering and splitting.
                    barCodeValuesOnPage = new List<string>(barcodeValueToSplitPdf);
                    //Page non reconnue
                    if (barCodeValuesOnPage.Count == 0)
                    {
                        // An unrecognised page is never dropped by DeleteFirstPage, since
                        // deletePage stays false.
                        deletePage = false;
                        // If no group is open yet, a new group is started and this page becomes
                        // its first page.
                        if (string.IsNullOrEmpty(fileName.Trim()))
                        {
                            fileName = GetFileNameForSplit(document.File);
                            documentPages = EngineLoader.Engine.CreateIntsCollection();
                        }

                        LogFileManager.Info("Page non reconnue : " + pageNum, typeof(BarcodeSplitter), null);
                        // An error document is built only for a leading unrecognised page in
                        // pre-split mode, or a trailing one in post-split mode. In both cases the
                        // page has no barcode page to attach to. Any other unrecognised page joins
                        // the current group.
                        if ((i == count - 1 && postSplit) || (i == 0 && !postSplit))
                        {

                            // La derniere page et on veut la conserver car Pas de rec
                            _errorMessage = I18n._("Barcode.ErrorMessage.AnyBarcode");
                            _errorMessages.Add(_errorMessage);

                            // Marked IsIgnored with the error message, so the group is kept as a
                            // split but reported as not recognised.
                            doc = new SerializableDocument
                            {
                                File = fileName,
                                WorkflowName = document.WorkflowName,
                                Indexes = new List<Index>(),
                                IsIgnored = true,
                                MSQErrorMsg = _errorMessage,
                                Properties = document.Properties

                            };

                            foreach (var relatedFile in document.RelatedFiles)
                            {
                                doc.RelatedFiles.Add(relatedFile);
                            }
                        }
                    }
                    else
                    {
                        // The first cleaned value is used for the single-index case; the
                        // positional mapping below uses all values.
                        string currentBarcode = barCodeValuesOnPage[0];

                        // Pre-split always opens a new group at a barcode page. Post-split keeps
                        // the open group, so the barcode page closes the pages collected before
                        // it.
                        if (!postSplit || string.IsNullOrEmpty(fileName.Trim()))
                        {
                            fileName = GetFileNameForSplit(document.File);
                            documentPages = EngineLoader.Engine.CreateIntsCollection();
                        }

                        // A fresh document copies the source's workflow, properties, related files
                        // and a copy of each index, so filling values below does not change the
                        // source document's indexes.
                        doc = new SerializableDocument
                        {
                            File = fileName,
                            WorkflowName = document.WorkflowName,
                            Indexes = new List<Index>(),
                            Properties = document.Properties
                        };

                        foreach (var relatedFile in document.RelatedFiles)
                        {
                            doc.RelatedFiles.Add(relatedFile);
                        }

                        foreach (var index in document.Indexes)
                        {
                            doc.Indexes.Add(new Index(index));
                        }

                        // BarCodeLength is non-zero only for EAN 8, EAN 13, UPC-A and UPC-E. For
                        // these, the document must have a barcode-type index named exactly like
                        // the configured type; if not, Find returns null, the assignment throws,
                        // and the run returns null.
                        if (BarCodeLength() > 0)
                        {
                            //Le type de code barres est parfaitement gere par l'ocr
                            doc.Indexes.Find(index => index.Name == BarcodeType && index.Type == "barcode").Value = currentBarcode;
                            deletePage = true;
                        }
                        // For other types, barcode indexes are filled by position. Example: two
                        // barcode indexes and values ["123","456","789"] give 123 and 456, and the
                        // third value is ignored.
                        if (BarCodeLength() == 0) //Le type de code barres n'est pas connu par ABBYY mais l'est dans le parseur
                        {
                            // Fewer values than barcode indexes marks the group as ignored and
                            // keeps the page.
                            if (barCodeValuesOnPage.Count < document.Indexes.FindAll(index => index.Type == "barcode").Count)
                            {
                                //Code barres insuffisants pour le nombre de variable decrit dans la regle d'indexation
                                //Le document est deplace dans le dossier d'erreur
                                doc.IsIgnored = true;
                                _errorMessage = string.Format(I18n._("Barcode.ErrorMessage.MissingBarcodes"), i);
                                doc.MSQErrorMsg = _errorMessage;
                                _errorMessages.Add(_errorMessage);
                                LogFileManager.Error("Le nombre de valeurs retournées est inférieur au nombre d'index définis dans la règle ====> Document splité mais non reconnu.", typeof(BarcodeSplitter), null);
                                deletePage = false;
                            }
                            else
                            {
                                for (int j = 0; j < doc.Indexes.FindAll(index => index.Type == "barcode").Count; ++j)
                                {
                                    doc.Indexes.FindAll(index => index.Type == "barcode")[j].Value = barCodeValuesOnPage[j];
                                }
                                deletePage = true;
                            }

                        }

                        // This direct add is what keeps the group listed when DeleteFirstPage
                        // drops the barcode page below. If the page is kept, AddSplittedDoc
                        // replaces this entry.
                        if (!postSplit || i == 0)
                        {
                            _listSplittedDocs.Add(new SplittedDoc(doc, fileName, documentPages));
                        }

                    }
                    // A page is left out of its group only when DeleteFirstPage is set and its
                    // barcodes were mapped to indexes; every other page is appended to
                    // documentPages.
                    if (!DeleteFirstPage || !deletePage)
                    {
                        if (documentPages == null)
                            documentPages = EngineLoader.Engine.CreateIntsCollection();

                        documentPages.Add(i);
                        AddSplittedDoc(doc, fileName, documentPages);

                    }
                    // In post-split mode a recognised page ends its group, so a new file name and
                    // page collection are prepared for the pages that follow.
                    if (postSplit && barCodeValuesOnPage.Count > 0)
                    {
                        documentPages = EngineLoader.Engine.CreateIntsCollection();
                        fileName = GetFileNameForSplit(document.File);
                    }
                }
                // Each entry's page collection is the one built for its group.
                return _listSplittedDocs;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            // Reached only after an exception, which is logged; callers get null, as for an empty
            // document.
            return null;
        }

        //remove * and spaces from BarCode values
        private List<string> RemoveAsterisk(List<string> barCodes)
        {
            LogFileManager.Info("Remove spaces and * from barcode values", typeof(BarcodeSplitter));
            char[] valuesToRemove = { ' ', '*' };
            List<string> withoutAsterisk = new List<string>();
            try
            {
                foreach (string x in barCodes)
                {
                    LogFileManager.Info("Before: " + x, typeof(BarcodeSplitter));
                    // Only leading and trailing characters are removed; for example "*AB 12*"
                    // becomes "AB 12", and the inner space is kept.
                    string barCodeWithoutAsterisk = x.TrimEnd(valuesToRemove).TrimStart(valuesToRemove);
                    LogFileManager.Info("After: " + barCodeWithoutAsterisk, typeof(BarcodeSplitter));
                    withoutAsterisk.Add(barCodeWithoutAsterisk);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                // Any failure, such as a null element, returns the input list unchanged instead of
                // a partly trimmed one.
                return barCodes; // retourne les valeurs non modifiées en cas d'erreur
            }
            LogFileManager.Info("barcode values after: " + string.Join(", ", withoutAsterisk), typeof(BarcodeSplitter));
            return withoutAsterisk;
        }

        // Supprime les start - stop character pour le code barre de type CODABAR
        private void GetBarcodeWithoutStartStopChar(ref List<string> barcodeValues)
        {
            List<string> list = null;
            try
            {
                list = new List<string>();

                // lettre caractere START or STOP
                var lstCharStartStop = new List<char>() { 'A', 'B', 'C', 'D' };

                foreach (var barCode in barcodeValues)
                {

                    string sresult = barCode;
                    if (!string.IsNullOrEmpty(barCode))
                    {

                        // Empty values are skipped by the check above, so First and Last always
                        // have a character to read.
                        var firstChar = barCode.First();
                        var lastChar = barCode.Last();

                        // The character is uppercased before the check, so "a123" also loses its
                        // leading character.
                        if (lstCharStartStop.Contains(firstChar.ToString().ToUpper().First()))
                            sresult = sresult.Substring(1);

                        // The emptiness check covers a one-character value like "A": it is already
                        // empty after the first removal, so the last character is not removed
                        // again.
                        if (lstCharStartStop.Contains(lastChar.ToString().ToUpper().First()) && !string.IsNullOrEmpty(sresult))
                            sresult = sresult.Substring(0, sresult.Length - 1);
                    }
                    list.Add(sresult);
                }
                // The caller's list is replaced only after every value is processed, so an
                // exception leaves it as it was.
                barcodeValues.Clear();
                barcodeValues.AddRange(list);

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        // Construit le chemin de sortie à partir du chemin d'entrée
        private string GetFileNameForSplit(FileInfo fileInfo)
        {
            try
            {
                // Example: C:\in\scan.pdf becomes C:\in\scan_<new GUID>.pdf. Each call returns a
                // different name, which keeps groups apart, because AddSplittedDoc keys entries on
                // file name.
                string newFile = Path.GetDirectoryName(fileInfo.FullName) + @"\" + Path.GetFileNameWithoutExtension(fileInfo.FullName);

                // Alter file name to avoid rename when file is not found
                return newFile + '_' + Guid.NewGuid() + fileInfo.Extension;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            // On failure the input's full path is returned, so groups opened after such a failure
            // would share one name.
            return fileInfo.FullName;
        }

        // Nombre de caractère pour le type de barcode
        private int BarCodeLength()
        {
            try
            {
                // In this file the result is only compared with zero, to choose between the
                // named-index assignment and the positional mapping.
                switch (BarcodeType.ToUpper())
                {
                    case "EAN 8":
                        return 8;
                    case "EAN 13":
                        return 13;
                    case "UPC-A":
                        return 12;
                    case "UPC-E":
                        return 6;
                    default:
                        return 0;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(BarcodeSplitter), ex);

            }
            return 0;
        }

        // Applique le filtre défini dans la config suite à la récupération des codes barres de la page
        private void ApplyFilter(ref List<string> barcodeValues)
        {
            try
            {
                //filtre sur la longueur des valeurs
                if (Config.ContainsKey("BarLengthFilter"))
                {
                    // Example: BarLengthFilter "8" turns ["12345678","123"] into ["12345678"]. A
                    // non-numeric setting throws from the first predicate call, so the list is
                    // logged and left unchanged.
                    barcodeValues.RemoveAll(bar => bar.Length != int.Parse(Config["BarLengthFilter"]));
                }
                //filtre sur la valeur des codes barres (contient)
                if (Config.ContainsKey("BarMotifFilter")) //filtre sur la valeur des codes barres (contient)
                {
                    // Contains is ordinal and case-sensitive. The begin and end checks are nested
                    // inside this block, so they run only when BarMotifFilter is set.
                    barcodeValues.RemoveAll(bar => !bar.Contains(Config["BarMotifFilter"]));

                    // Filtre obligatoire sur des valeurs de codes barres
                    // debute par...
                    if (Config.ContainsKey("MotifBeginBarCode"))
                    {
                        barcodeValues.RemoveAll(bar => !bar.StartsWith(Config["BarMotifFilter"]));
                    }
                    // finit par....
                    if (Config.ContainsKey("MotifEndBarCode"))
                    {
                        barcodeValues.RemoveAll(bar => !bar.EndsWith(Config["BarMotifFilter"]));
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        // Retourne la taille en pixel associée
        private int GetSizeInPixel(double size, int resolution)
        {
            try
            {
                // Converts centimetres to pixels with 2.54 cm per inch; for example 2 cm at 300
                // dpi gives 600 / 2.54 = 236.2, truncated to 236.
                return (int)((size * resolution) / 2.54);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            return 0;
        }

        // Get barcode value for all barcode in a region
        private List<String> ApplyConditions(FREngine.FRPage page, XmlSerializableDictionary<string, string> config)
        {
            // Zones, if any, are rebuilt from the settings for every block, and a block is checked
            // against zone 1 to zone 4 in order.
            int nbBlock = page.Layout.Blocks.Count;
            List<string> barCodesValues = new List<string>();
            try
            {
                if (nbBlock > 0)
                {
                    for (int i = 0; i < nbBlock; i++) // Pour chaque code barre détecté
                    {
                        // Any configured X key switches to zone mode, where blocks outside every
                        // zone are left out.
                        if (Config.ContainsKey("X1") || Config.ContainsKey("X2") || Config.ContainsKey("X3") || Config.ContainsKey("X4"))
                        { //Il y a été défini une zone de recherche
                            // Max 4 zones de recherche
                            for (int j = 1; j <= 4; j++)
                            {
                                // Each zone needs X, Y, L and H; a missing Y, L or H, or a
                                // non-numeric value, throws. Values collected before the throw are
                                // still returned.
                                if (config.ContainsKey("X" + j)) //S'il y a X, Y, L, H
                                {
                                    var r = EngineLoader.Engine.CreateRegion();
                                    int x = GetSizeInPixel(int.Parse(config["X" + j]), page.ImageDocument.SourceImageXResolution);
                                    int y = GetSizeInPixel(int.Parse(config["Y" + j]), page.ImageDocument.SourceImageYResolution);
                                    // L and H are widths and heights in centimetres, added to the
                                    // origin to get the right and bottom edges. For example, X=1,
                                    // L=2 at 300 dpi gives 118 and 118+236=354.
                                    int l = x + GetSizeInPixel(int.Parse(config["L" + j]), page.ImageDocument.SourceImageXResolution);
                                    int h = y + GetSizeInPixel(int.Parse(config["H" + j]), page.ImageDocument.SourceImageYResolution);
                                    r.AddRect(x, y, l, h);
                                    // The block is kept only when its whole bounding rectangle
                                    // lies inside the zone.
                                    if (r.IsRectInRegion(page.Layout.Blocks.Item(i).Region.BoundingRectangle.Left, page.Layout.Blocks.Item(i).Region.BoundingRectangle.Top,
                                                         page.Layout.Blocks.Item(i).Region.BoundingRectangle.Right, page.Layout.Blocks.Item(i).Region.BoundingRectangle.Bottom))
                                    {
                                        barCodesValues.Add(Utility.DeleteInvalidXmlCharacters(page.Layout.Blocks.Item(i).GetAsBarcodeBlock().Text));
                                        // Stopping at the first matching zone adds a block only
                                        // once, even when zones overlap.
                                        break; //on ajoute le code barre seulement s'il est decrit par une zone de recherche
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without zones, every block's text is taken in layout order.
                            barCodesValues.Add(Utility.DeleteInvalidXmlCharacters(page.Layout.Blocks.Item(i).GetAsBarcodeBlock().Text));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            // Invalid XML characters were already removed from each value, since the values end up
            // in serialised documents.
            return barCodesValues;

        }


        // Sécification des paramètres avancés
        private void SetDppForBarCode(string barcode, XmlSerializableDictionary<string, string> config, ref FREngine.PageAnalysisParams pap)
        {
            try
            {
                // Per-family options are set first and the barcode type last. An exception in a
                // case therefore skips setting the type, and the profile's type is kept.
                switch (barcode.ToUpper())
                {
                    case "EAN 8":
                    case "EAN 13":
                    case "UPC-A":
                    case "UPC-E":
                        if (config.ContainsKey(OBSConst.SupplementType))
                        {
                            // Enum.Parse expects the name of a BarcodeSupplementTypeEnum member,
                            // and a wrong name throws.
                            pap.BarcodeParams.SupplementType = (int)Enum.Parse(typeof(BarcodeSupplementTypeEnum), config[OBSConst.SupplementType]);
                        }
                        break;
                    case "CODE 39":
                    case "CODE 39 EXTENTED":
                        // Defaults when the keys are absent: the asterisks are expected, and the
                        // checksum is on.
                        bool isCode39WithoutAsterisk = false;
                        bool hasChecksum = true;
                        if (config.ContainsKey(OBSConst.IsCode39WithoutAsterisk))
                        {
                            isCode39WithoutAsterisk = Boolean.Parse(config[OBSConst.IsCode39WithoutAsterisk]);
                        }
                        if (config.ContainsKey(OBSConst.Code39HasChecksum))
                        {
                            hasChecksum = Boolean.Parse(config[OBSConst.Code39HasChecksum]);
                        }
                        pap.BarcodeParams.IsCode39WithoutAsterisk = isCode39WithoutAsterisk;
                        pap.BarcodeParams.HasChecksum = hasChecksum;
                        break;
                    case "PDF417":
                    case "DATA MATRIX":
                    case "QR":
                        if (config.ContainsKey(OBSConst.CodePage))
                        {
                            // The CodePage name must match a CodePageEnum member; the binary-data
                            // and extraction-mode flags follow the same true/false parsing as the
                            // other settings.
                            pap.BarcodeParams.CodePage = (CodePageEnum)Enum.Parse(typeof(CodePageEnum), config[OBSConst.CodePage]);
                        }

                        if (config.ContainsKey(OBSConst.CodeContainsBinaryData))
                        {
                            pap.BarcodeParams.ContainsBinaryData = Boolean.Parse(config[OBSConst.CodeContainsBinaryData]);

                        }

                        if (config.ContainsKey(OBSConst.EnableAdvancedExtractionMode))
                        {
                            pap.BarcodeParams.EnableAdvancedExtractionMode = Boolean.Parse(config[OBSConst.EnableAdvancedExtractionMode]);
                        }

                        break;

                    default:
                        break;
                }
                // The name is matched case-insensitively; names not in GetBarCodeType's list give
                // -1.
                pap.BarcodeParams.Type = GetBarCodeType(barcode);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        // Recuperer le type de CodeBarre defini dans la config
        private int GetBarCodeType(string barcode)
        {
            // Stays -1 for any name without a case below and is returned as is; the other values
            // are the engine's barcode type codes.
            int abby_bar_code_type = -1;
            try
            {
                switch (barcode.ToUpper())
                {
                    case "CODABAR":
                        abby_bar_code_type = 64;
                        break;
                    case "CODE 39":
                        abby_bar_code_type = 1;
                        break;
                    case "CODE 39 EXTENTED":
                        abby_bar_code_type = 2097152;
                        break;
                    case "EAN 8":
                        abby_bar_code_type = 16;
                        break;
                    case "EAN 13":
                        abby_bar_code_type = 4;
                        break;
                    case "UPC-A":
                        abby_bar_code_type = 262144;
                        break;
                    case "UPC-E":
                        abby_bar_code_type = 128;
                        break;
                    case "UCC 128":
                        abby_bar_code_type = 8192;
                        break;
                    case "CODE 128":
                        abby_bar_code_type = 8;
                        break;
                    case "PDF417":
                        abby_bar_code_type = 32;
                        break;
                    case "DATA MATRIX":
                        abby_bar_code_type = 65536;
                        break;
                    case "QR":
                        abby_bar_code_type = 131072;
                        break;
                    case "AUTO DETECT":
                        abby_bar_code_type = 8388607;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            // The same -1 is returned if the switch itself throws, for example on a null name.
            return abby_bar_code_type;
        }
    }
}
