/*
 * Finds the value of an index in an OCR-processed document. SearchIndex turns the index's selected
 * page into an engine page number, and GetIndexZones rescales the configured zones and locates the
 * keyword. GetIndexValues then collects page texts into the static textLayer dictionary, and
 * ApplyRegex runs a pattern over those texts to fill index.Results, whose first entry becomes the
 * answer. textLayer is shared by all calls: GetIndexValues must fill it before ApplyRegex reads
 * it, and each call replaces what the previous one left. Every step logs and swallows its own
 * exceptions, so failures show up as empty or partial results instead of thrown errors.
 */
using FREngine;
using DRADEZA;
using DRADEZA.Utilities;
using OPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ABBYYEngine
{
    public class LADSearchUtilities
    {
        /// <summary>
        /// Dictionnaire permettant de retourner les textes par page
        /// </summary>
        private static Dictionary<int, string> textLayer = new Dictionary<int, string>();

        /// <summary>
        /// Returns index.Results[0], or an empty string when the selected page lies beyond the
        /// document, the proximity search zone fails validation, no match is found or an exception
        /// occurs. A NumSelectedPage that does not parse as an integer becomes -1 and skips the
        /// page mapping.
        /// </summary>
        public static string SearchIndex(SplittedDoc doc, IndexLAD index, ABBYYOCREngine abbyyOcrEngine, double coefXResolution, double coefYResolution)
        {
            string value = string.Empty;
            try
            {
                int page;
                if (!int.TryParse(index.NumSelectedPage, out page))
                    page = -1;

                if (page != -1)
                {
                    // NumSelectedPage counts from 1, so "3" becomes 2 here. That value must be
                    // below ListPages.Count, and LstNumPages at that position gives the engine's
                    // own page number used by every later call.
                    page = page - 1;
                    if (doc.ListPages.Count <= page)
                    {
                        LogFileManager.Info(string.Format("Index : {0} est relié à page {1} qui n'existe pas dans le document - document contient {2} pages ", index.Name, page + 1, doc.ListPages.Count), typeof(LADSearchUtilities));
                        return value;
                    }
                    page = abbyyOcrEngine.LstNumPages[page];
                }

                // page is passed by ref, so any page number written back while locating the
                // keyword is the one used for validation, text extraction and the log line.
                GetIndexZones(doc, index, abbyyOcrEngine, coefXResolution, coefYResolution,ref page);
                // This only applies when proximity mode has a keyword that was actually located.
                // If the computed zone fails validation, no text is read and the empty value is
                // returned.
                if (index.KeyWordMode == EnumModel.KeyWordMode.Proximity && !string.IsNullOrEmpty(index.KeyWord) && !Zone.IsNullOrEmpty(index.KeyWordZone) && !AbbyyVisualUtilities.ValidateCalculateSearchZone(index, abbyyOcrEngine, page, false)) // si pas de zone dans le document, on arrête de suite
                    return value;

                GetIndexValues(index, abbyyOcrEngine, page);

                // Only the first match is returned even when ApplyRegex collected several; the
                // Long concatenation option is what merges them into one entry.
                if (index.Results.Count > 0)
                {
                    value = index.Results[0];
                    LogFileManager.Info(string.Format("Index : {0} - Value : {1} - Page : {2}", index.Name, value, page + 1), typeof(LADSearchUtilities));
                }
            }
            catch (Exception exc)
            {
                LogFileManager.Error(ResourcesAPI.SomethingWentWrongWithMethodABBYYEngine("SearchIndex"), typeof(LADSearchUtilities), exc);
            }
            finally
            {
                // Runs on every exit path, including after a logged exception.
                GC.Collect();
            }
            return value;
        }

        /// <summary>
        /// Both rescales assign back to the index itself, so the stored zones stay scaled after the
        /// call and a second call on the same IndexLAD would scale them again. KeyWordSearchZone is
        /// rescaled only in keyword search mode, and SearchZone only in proximity keyword mode.
        /// </summary>
        private static void GetIndexZones(SplittedDoc doc, IndexLAD index, ABBYYOCREngine abbyyOcrEngine, double coefXResolution, double coefYResolution, ref int page)
        {
            try
            {
                if (index.SearchMode == EnumModel.SearchMode.KeyWord)
                    index.KeyWordSearchZone = index.KeyWordSearchZone.ZoneRecalculatedWithResolution(coefXResolution, coefYResolution);
                if (index.KeyWordMode == EnumModel.KeyWordMode.Proximity)
                    index.SearchZone = index.SearchZone.ZoneRecalculatedWithResolution(coefXResolution, coefYResolution);

                // The keyword is looked up even when it is empty. CalculatedZone is recomputed
                // only when a non-empty keyword was found; otherwise it keeps whatever value it
                // already held.
                index.KeyWordZone = abbyyOcrEngine.GetZoneForValue(doc, index.KeyWord, index.KeyWordSearchZone, ref page);
                if (!string.IsNullOrEmpty(index.KeyWord) && !Zone.IsNullOrEmpty(index.KeyWordZone))
                    index.CalculatedZone = AbbyyVisualUtilities.CalculateSearchZone(index, abbyyOcrEngine, page);
            }
            catch (Exception exc)
            {
                LogFileManager.Error(ResourcesAPI.SomethingWentWrongWithMethodABBYYEngine("GetIndexZones"), typeof(LADSearchUtilities), exc);
            }
        }

        /// <summary>
        /// Fills textLayer with texts keyed by page from one of three sources, strips the keyword,
        /// optionally removes spaces, then hands over to ApplyRegex. With a keyword, only the text
        /// of CalculatedZone on numPage is read. Without one, full-page mode reads whole pages
        /// (every page when numPage is -1), and other modes read the text inside KeyWordSearchZone.
        /// </summary>
        public static void GetIndexValues(IndexLAD index, ABBYYOCREngine abbyyOcrEngine, int numPage)
        {
            try
            {
                LogFileManager.Info("GetIndexValues", typeof(LADSearchUtilities));
                LogFileManager.Info("numPage: " + numPage, typeof(LADSearchUtilities));
                Stopwatch sw = Stopwatch.StartNew();
                LogFileManager.Info(string.Format("Début GetIndexValues pour index {0}", index.Name), typeof(LADSearchUtilities));

                // This must come first: textLayer is static, still holds the previous index's
                // texts, and ApplyRegex reads every entry left in it.
                textLayer.Clear();

                // Results is cleared so values from an earlier search on the same IndexLAD are not
                // returned again.
                if (index.Results.Any())
                    index.Results.Clear();

                if (!string.IsNullOrEmpty(index.KeyWord) )
                {
                    if (!Zone.IsNullOrEmpty(index.CalculatedZone)) //si résultat trouvé (zone appelée, on récupère le texte pour cette zone, sinon rien dans la Dictionary
                        textLayer.Add(numPage, abbyyOcrEngine.GetTextFromZone(index.CalculatedZone, 0, 0, numPage, index.Options));
                }
                else
                {
                    if (index.SearchMode.Equals(EnumModel.SearchMode.FullPage))
                    {
                        if (numPage == -1)
                        {
                            // In processing mode the keys are the engine page numbers from
                            // LstNumPages; otherwise they are 0-based positions in
                            // FrDocument.Pages. A repeated number in LstNumPages makes Add throw,
                            // and the outer catch then skips ApplyRegex.
                            if (abbyyOcrEngine.IsProcessingMode)
                            {
                                for (int nbPage = 0; nbPage < abbyyOcrEngine.LstNumPages.Count; nbPage++)
                                    textLayer.Add(abbyyOcrEngine.LstNumPages[nbPage], abbyyOcrEngine.GetText(abbyyOcrEngine.LstNumPages[nbPage]));
                            }
                            else
                            {
                                for (int nbPage = 0; nbPage < abbyyOcrEngine.FrDocument.Pages.Count; nbPage++)
                                    textLayer.Add(nbPage, abbyyOcrEngine.GetText(nbPage));
                            }
                        }
                        else
                            textLayer.Add(numPage, abbyyOcrEngine.GetText(numPage));
                    }
                    else
                    {
                        // Without a keyword and outside full-page mode, a null KeyWordSearchZone
                        // leaves textLayer empty, so no result can be produced.
                        if (index.KeyWordSearchZone != null)
                            textLayer.Add(numPage, abbyyOcrEngine.GetTextFromZone(index.KeyWordSearchZone, 0, 0, numPage, index.Options));
                    }
                }

                if (index.KeyWord != "" && textLayer.Any())
                {
                    // For Contains and StartWith, the first page whose text contains the keyword
                    // is chosen and every occurrence of the keyword is removed from it, so the
                    // pattern runs on the surrounding text; for example, "Total: 12,50" with
                    // keyword "Total:" becomes " 12,50". If no page contains it, First throws,
                    // NumResultPage becomes "-1" and textLayer is cleared, so ApplyRegex finds
                    // nothing.
                    if (index.KeyWordMode == EnumModel.KeyWordMode.Contains || index.KeyWordMode == EnumModel.KeyWordMode.StartWith)
                    {
                        try
                        {
                            index.NumResultPage = textLayer.First(x => x.Value.Contains(index.KeyWord)).Key.ToString();
                            if (!string.IsNullOrEmpty(index.NumResultPage))
                                textLayer[Int32.Parse(index.NumResultPage)] = textLayer[Int32.Parse(index.NumResultPage)].Replace(index.KeyWord, "");
                        }
                        catch (Exception e)
                        {
                            LogFileManager.Error(string.Format("Erreur lors de tentative d'enlever mot clé : {0} depuis résulat : {1}", index.KeyWord, textLayer.First()), typeof(LADSearchUtilities),e);
                            index.NumResultPage = "-1";
                            textLayer.Clear();
                        }
                    }
                }
                
                // The option value must be exactly "True", and only the space character is
                // removed. The rebuilt dictionary is keyed by position 0, 1, 2… instead of page
                // number, so {3: "12 500"} becomes {0: "12500"} and ApplyRegex then reports 0 as
                // NumResultPage.
                if (index.Options.Select(s => s.Name).Contains(IndexAPI.LadIndexDeleteSpace))
                {
                    if (index.Options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexDeleteSpace).Value == "True")
                    {
                        Dictionary<int, string> dicNoSpaces = new Dictionary<int, string>();
                        for (int i = 0; i < textLayer.Values.Count; i++)
                        {
                            dicNoSpaces.Add(i, textLayer.Values.ElementAt(i).Replace(" ", ""));
                        }
                        textLayer = dicNoSpaces;
                    }
                }

                // Runs even when textLayer is empty, in which case Results stays empty.
                ApplyRegex(index);
                sw.Stop();
                LogFileManager.Info(string.Format("Fin GetIndexValues pour index {0} - Taken time : {1}s", index.Name, sw.Elapsed.TotalSeconds), typeof(LADSearchUtilities));
            }
            catch (Exception exc)
            {
                LogFileManager.Error(ResourcesAPI.SomethingWentWrongWithMethodABBYYEngine("GetIndexValues"), typeof(LADSearchUtilities), exc);
            }
        }

        /// <summary>
        /// Uses index.RegEx when set, otherwise a pattern built from the type and options, and
        /// appends every match of every text in textLayer to Results in dictionary order.
        /// NumResultPage is set on the first match of each text, so it ends as the key of the last
        /// text that matched, while SearchIndex returns the first match overall.
        /// </summary>
        private static void ApplyRegex(IndexLAD index)
        {
            try
            {
                Regex regex = !string.IsNullOrEmpty(index.RegEx) ? new Regex(index.RegEx) : GetRegexFromOptions(index);
                foreach (string val in textLayer.Values)
                {
                    MatchCollection match = regex.Matches(val);
                    for (int i = 0; i < match.Count; i++)
                    {
                        if (i == 0)
                            index.NumResultPage = textLayer.First(v => v.Value == val).Key.ToString();
                        // With a date-format option present, each trimmed match is added if
                        // non-empty, without the character check of the other branch.
                        if (index.Options.Select(s => s.Name).Contains(IndexAPI.LadIndexDateformat))
                        {
                            Option dateFormat = index.Options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexDateformat);
                            string dateString = string.Format("{0:" + dateFormat + "}", match[i].ToString().Trim());
                            if (!string.IsNullOrEmpty(dateString))
                                index.Results.Add(dateString);
                        }
                        else
                        {
                            if (match[i].Groups.Count > 0)
                            {
                                // Groups[0] is the whole match, so capture groups in a custom
                                // RegEx do not narrow the stored value.
                                string strVal = match[i].Groups[0].Value.Trim();
                                if (index.Type == EnumModel.IndexType.Integer || index.Type == EnumModel.IndexType.Float || index.Type == EnumModel.IndexType.Date)
                                    strVal = strVal.Replace("\t", " "); //remplacer tabulation par espace pour nettoyer chaine de caractère
                                // A match is kept only if it has at least one character that is
                                // not punctuation, separator, symbol or whitespace. "12" stays,
                                // while "-/" and the empty matches of optional patterns are
                                // dropped.
                                if (!string.IsNullOrEmpty(new string(strVal.Where(c => !char.IsPunctuation(c) && !char.IsSeparator(c) && !char.IsSymbol(c) && !char.IsWhiteSpace(c)).ToArray())))
                                    index.Results.Add(strVal);
                            }
                        }
                    }

                    // The concat option is read with bool.TryParse, so a missing or unparsable
                    // value means false and "true" in any case means true. The join runs after
                    // each text, so with several pages an already joined block is joined again
                    // with the next page's matches, each part ending with a line break.
                    if (index.Type == EnumModel.IndexType.Long)
                    {
                        bool concatValues;
                        bool.TryParse(index.Options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexConcatValues)?.Value, out concatValues);

                        if (concatValues && index?.Results.Count > 1)
                        {
                            StringBuilder builder = new StringBuilder();                          
                            foreach (string str in index.Results)
                                builder.AppendLine(str);

                            index.Results.Clear();
                            index.Results.Add(builder.ToString());
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogFileManager.Error(ResourcesAPI.SomethingWentWrongWithMethodABBYYEngine("ApplyRegex"), typeof(LADSearchUtilities), exc);
            }
        }

        /// <summary>
        /// Falls back to an empty pattern, which matches an empty string at every position, in four
        /// cases: index is null, a type other than Long or Integer has no options, the options do
        /// not give a full pattern, or an exception occurs.
        /// </summary>
        private static Regex GetRegexFromOptions(IndexLAD index)
        {
            Regex regEx = new Regex("");
            try
            {
                if (index == null)
                    return regEx;

                EnumModel.IndexType indextype = index.Type;
                List<Option> options = index.Options;
                if (!options.Any() && indextype != EnumModel.IndexType.Long && indextype != EnumModel.IndexType.Integer)
                    return regEx;

                switch (indextype)
                {
                    case EnumModel.IndexType.Date:
                        if (options.Select(s => s.Name).Contains(IndexAPI.LadIndexDateformat))
                        {
                            Option dateFormat = options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexDateformat);
                            // A format with no '.', '/' or '-' becomes a digit run of the same
                            // length, so "yyyyMMdd" gives \d{8}. Otherwise the first separator
                            // that splits it into exactly three parts sets the digit counts, so
                            // "dd/MM/yyyy" gives \d{2}\/\d{2}\/\d{4}. Mixed separators such as
                            // "dd.MM/yyyy" split into two parts and keep the empty pattern, as
                            // does a Date index with no date-format option.
                            if (!dateFormat.Value.Contains('.') && !dateFormat.Value.Contains('/') && !dateFormat.Value.Contains('-'))
                                regEx = new Regex(@"\d{" + dateFormat.Value.Count() + "}");
                            else
                            {
                                char[] tchar = new[] { '.', '/', '-' };
                                foreach (char c in tchar)
                                {
                                    var tdateVal = dateFormat.Value.Split(c);
                                    if (tdateVal.Count() == 3)
                                    {
                                        regEx = new Regex(@"\d{" + tdateVal[0].Length + @"}\" + c + @"\d{" + tdateVal[1].Length + @"}\" + c + @"\d{" + tdateVal[2].Length + @"}");
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    case EnumModel.IndexType.Integer:
                        // Integer is the one type here whose pattern needs no options.
                        regEx = new Regex(@"[+-]?\d+");
                        break;
                    case EnumModel.IndexType.Float:
                        // Both the decimal and the thousands separator options are needed; with
                        // only one, or none, the pattern stays empty. With thousands "." and
                        // decimal ",", the pattern is ([0-9]{1,3}\.)*[0-9]{1,3}(\,[0-9]+)?, which
                        // matches "1.234,56".
                        if (options?.Select(s => s.Name).Contains(IndexAPI.LadIndexDecimalSeparator) ?? false)
                        {
                            if (options.Select(s => s.Name).Contains(IndexAPI.LadIndexDecimalThousandsSeparator))
                            {
                                Option decSeparator = options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexDecimalSeparator);
                                Option thousandSeparator = options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexDecimalThousandsSeparator);
                                if(thousandSeparator.Value == IndexAPI.LadIndexDecimalNoSeparator)
                                {
                                    // Here the whole pattern is optional, so it also yields empty
                                    // matches, which the character check in ApplyRegex discards.
                                    regEx = new Regex("([0-9]+" + decSeparator.Value + @"[0-9]+)?");
                                }
                                else
                                {
                                    regEx = new Regex(@"([0-9]{1,3}\" + thousandSeparator.Value + ")*[0-9]{1,3}(\\" + decSeparator.Value + @"[0-9]+)?");
                                }                                
                            }
                        }
                        break;
                    case EnumModel.IndexType.Long:
                        // Without both size options the pattern is .+, giving one match per line
                        // since . stops at line breaks. With minsize 5 and maxsize 50 it becomes
                        // .{5,50}.
                        regEx = new Regex(@".+");
                        if(options?.Select(s => s.Name).Contains(IndexAPI.LadIndexMaxsize) ?? false)
                        {
                            if (options?.Select(s => s.Name).Contains(IndexAPI.LadIndexminsize) ?? false)
                            {
                                Option maxsize = options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexMaxsize);
                                Option minsize = options.FirstOrDefault(s => s.Name == IndexAPI.LadIndexminsize);
                                regEx = new Regex(@".{" + minsize.Value + "," + maxsize.Value + "}");
                            }
                        }
                        break;
                    default:
                        // Other types take (.)+, which also matches each line in full.
                        regEx = new Regex(@"(.)+");
                        break;
                }

            }
            catch (Exception exc)
            {
                LogFileManager.Error(ResourcesAPI.SomethingWentWrongWithMethodABBYYEngine("GetRegexFromOptions"), typeof(LADSearchUtilities), exc);
            }
            return regEx;
        }

        /// <summary>
        /// Reads the text of the zone, or of the whole page when the zone is null or empty, and
        /// returns every match of pattern as a string array. Any failure, such as an invalid
        /// pattern, is logged and gives null instead.
        /// </summary>
        public static Array SearchIdentifierValues(ABBYYOCREngine abbyyOcrEngine, string pattern, Zone zone, int numPage)
        {
            try
            {
                string value = string.Empty;
                if (!Zone.IsNullOrEmpty(zone))
                    value = abbyyOcrEngine.GetTextFromZone(zone, 0, 0, numPage);
                else
                    value = abbyyOcrEngine.GetText(numPage);

                return Regex.Matches(value, pattern).Cast<Match>().Select(m => m.Value).ToArray();
            }
            catch (Exception exc)
            {
                LogFileManager.Error(ResourcesAPI.SomethingWentWrongWithMethodABBYYEngine("SearchIdentifierValues"), typeof(LADSearchUtilities), exc);
            }
            return null;
        }
    }
}
