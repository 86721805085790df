/*
 * Geometry and drawing helpers for keyword-based search zones on the pages of a FineReader Engine
 * document. CalculateSearchZone builds a search rectangle from an IndexLAD's keyword zone, mode
 * and position. ValidateCalculateSearchZone checks the configured search zone against the page
 * size and, with the user's consent, shrinks it and stores the result in CalculatedZone. DrawZone
 * adds highlight blocks to each page's VisualBlocks layout and DeleteAllZones clears them, with
 * VerifyWidthAndHeight clipping a zone's far edges to the page first. ConvertZoneToRectangle turns
 * a Zone into a WPF Rect, and DrawZone, DeleteAllZones and CalculateSearchZone log exceptions
 * instead of throwing them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using FREngine;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using static DRADEZA.EnumModel;
using OPI;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ABBYYEngine
{
    /// <summary>
    /// Holds no state: every member is static and works only on its arguments, plus the shared
    /// EngineLoader.Engine that DrawZone uses to create regions.
    /// </summary>
    public static class AbbyyVisualUtilities
    {
        /// <summary>
        /// Draws a zone.
        /// </summary>
        /// <param name="zone">The zone to be drawn.</param>
        /// <param name="numPage">The page number.</param>
        /// <param name="color">The color.</param>
        /// <param name="frDocument">The FRE document.</param>
        public static void DrawZone(Zone zone, int numPage, object color, FRDocument frDocument)
        {
            // Any failure, such as a numPage past the last page, is only logged, so the caller
            // gets no sign that nothing was drawn.
            try
            {
                // A negative page index or a null or empty zone skips drawing without any log
                // entry.
                if (numPage >= 0 && !Zone.IsNullOrEmpty(zone))
                {
                    // The region comes from the engine held by EngineLoader, so that engine has to
                    // be available; if it is not, the failure is caught below and only logged.
                    var region = EngineLoader.Engine.CreateRegion();
                    var rectangle = VerifyWidthAndHeight(frDocument.Pages[numPage], zone);
                    // Left and top are the unclipped zone position, but the last two arguments are
                    // the clipped right and bottom edges from VerifyWidthAndHeight, not a size.
                    // For example, X=2000 and Width=600 on a 2480-wide page pass 2480.
                    region.AddRect((int) zone.X, (int) zone.Y, rectangle.Width, rectangle.Height);

                    // The block goes into VisualBlocks, the same collection that DeleteAllZones
                    // empties, so every zone drawn here is removed by that call.
                    var imgBlock =
                        (TextBlock) frDocument.Pages[numPage].Layout.VisualBlocks.AddNew(BlockTypeEnum.BT_Text,
                            region, 0);
                    // Colour and description travel with the block as named user properties. The
                    // colour object is passed through without any type check.
                    imgBlock.set_UserProperty("VisualComponents.BlockColor", color);
                    imgBlock.set_UserProperty("VisualComponents.BlockDescription", "");
                }
            }
            catch (Exception ex)
            {
                // The message is empty, so only the exception carries details in the log.
                LogFileManager.Error("", typeof(AbbyyVisualUtilities), ex);
            }
        }


        /// <summary>
        /// Deletes all zones.
        /// </summary>
        /// <param name="frDocument">The FRE document.</param>
        public static void DeleteAllZones(FRDocument frDocument)
        {
            // If one page fails, the loop stops there and the blocks on later pages stay in place;
            // the error is only logged.
            try
            {
                foreach (FRPage frPage in frDocument.Pages)
                {
                    // Only the VisualBlocks collection of each page is emptied, which is where
                    // DrawZone adds its blocks.
                    frPage.Layout.VisualBlocks.DeleteAll();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(AbbyyVisualUtilities), ex);
            }
        }

        /// <summary>
        /// Verifies the width and height.
        /// </summary>
        /// <param name="currentPage">The current page.</param>
        /// <param name="zone">The zone.</param>
        /// <returns>The corrected rectangle</returns>
        public static Rectangle VerifyWidthAndHeight(FRPage currentPage, Zone zone)
        {
            // This is the right edge X+Width, not a width, capped at the page layout width. With a
            // page width of 2480 and X=2000, Width=300 gives 2300 and Width=600 gives 2480. The
            // int cast truncates fractional coordinates.
            var width = currentPage.Layout.Width >= (int) (zone.X + zone.Width) ? (int) (zone.X + zone.Width) : currentPage.Layout.Width;
            // Same for the bottom edge: Y+Height, capped at the page layout height.
            var height = currentPage.Layout.Height >= (int) (zone.Y + zone.Height) ? (int) (zone.Y + zone.Height) : currentPage.Layout.Height;
            // Left and top are fixed at 0; DrawZone reads only Width and Height, and uses them as
            // right and bottom coordinates.
            var rect = new Rectangle(0, 0, width, height);
            return rect;
        }


        /// <summary>
        /// Calculates the search zone.
        /// </summary>
        /// <param name="indexLad">The index LAD.</param>
        /// <param name="abbyyOcrEngine">The ABBYY OCR engine.</param>
        /// <param name="numPage">The number page.</param>
        /// <returns>The zone</returns>
        public static Zone CalculateSearchZone(IndexLAD indexLad, ABBYYOCREngine abbyyOcrEngine, int numPage)
        {
            // Stays an empty Zone when the keyword zone is empty, when the mode or position has no
            // branch below, or when an exception occurs before a branch assigns it.
            var resultZone = new Zone();
            try
            {
                var watch = Stopwatch.StartNew();
                // The vertical margin always uses page 0's horizontal source resolution, whatever
                // numPage is.
                var pageResolution = ((IImageDocument)((FRPage)abbyyOcrEngine.FrDocument.Pages[0]).ImageDocument).SourceImageXResolution;
                // The margin is the resolution divided by 30: 300 gives 10 and 600 gives 20.
                var offset = 1 / 30d * pageResolution;
                switch (indexLad.KeyWordMode)
                {
                    // Line mode runs from the keyword's left edge to the page's right edge. It is
                    // raised by offset, clamped at 0, and its height grows by offset, so its
                    // bottom still equals the keyword's bottom. For example, Y=100, Height=40 and
                    // offset 10 give y=90, height 50, bottom 140; with Y=5, y becomes 0 and the
                    // bottom is 50.
                    case KeyWordMode.Line:
                        if (!Zone.IsNullOrEmpty(indexLad.KeyWordZone))
                        {
                            var x = indexLad.KeyWordZone.X;
                            var y = indexLad.KeyWordZone.Y > offset ? indexLad.KeyWordZone.Y - offset : 0;
                            var width = abbyyOcrEngine.FrDocument.Pages.Item(numPage).Layout.Width -
                                        indexLad.KeyWordZone.X;
                            var height = indexLad.KeyWordZone.Height + offset;
                            resultZone = new Zone(x, y, width, height);
                        }
                        break;
                    // Same left, top and width as Line, but the height reaches the page bottom
                    // whenever Y > offset: (Y - offset) + (pageHeight - Y + offset) = pageHeight.
                    // For example, page height 3508, Y=1000 and offset 10 give y=990 and height
                    // 2518.
                    case KeyWordMode.PortionOfPage:
                        if (!Zone.IsNullOrEmpty(indexLad.KeyWordZone))
                        {
                            var x = indexLad.KeyWordZone.X;
                            var y = indexLad.KeyWordZone.Y > offset ? indexLad.KeyWordZone.Y - offset : 0;
                            var width = abbyyOcrEngine.FrDocument.Pages.Item(numPage).Layout.Width -
                                        indexLad.KeyWordZone.X;
                            var height = abbyyOcrEngine.FrDocument.Pages.Item(numPage).Layout.Height -
                                         indexLad.KeyWordZone.Y + offset;
                            resultZone = new Zone(x, y, width, height);
                        }
                        break;
                    // Zone mode places a box of SearchZone's width and height next to the keyword
                    // and shifts it by OffsetX/OffsetY. Nothing in this branch clips the result to
                    // the page.
                    case KeyWordMode.Zone:
                        switch (indexLad.PositionZone)
                        {
                            // Starts OffsetX past the keyword's right edge: keyword X=500,
                            // Width=200 and OffsetX=20 give X=720.
                            case PositionZone.Right:
                                if (!Zone.IsNullOrEmpty(indexLad.KeyWordZone))
                                {
                                    resultZone = new Zone(indexLad.KeyWordZone.X +
                                                          indexLad.KeyWordZone.Width + indexLad.SearchZone.OffsetX,
                                        indexLad.KeyWordZone.Y + indexLad.SearchZone.OffsetY,
                                        indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                }

                                break;
                            // The zone's right edge sits OffsetX left of the keyword's left edge,
                            // so a positive OffsetX moves it further left. Keyword X=500, search
                            // Width=300 and OffsetX=20 give X=180.
                            case PositionZone.Left:
                                if (!Zone.IsNullOrEmpty(indexLad.KeyWordZone))
                                {
                                    resultZone = new Zone(
                                        indexLad.KeyWordZone.X - (indexLad.SearchZone.Width + indexLad.SearchZone.OffsetX),
                                        indexLad.KeyWordZone.Y + indexLad.SearchZone.OffsetY, indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                }
                                break;
                            // The zone's bottom edge sits at the keyword's top plus OffsetY:
                            // Y=800, search Height=100 and OffsetY=0 give Y=700.
                            case PositionZone.Top:
                                if (!Zone.IsNullOrEmpty(indexLad.KeyWordZone))
                                {
                                    resultZone = new Zone(indexLad.KeyWordZone.X + indexLad.SearchZone.OffsetX,
                                        indexLad.KeyWordZone.Y - indexLad.SearchZone.Height + indexLad.SearchZone.OffsetY,
                                        indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                }

                                break;
                            // The zone's top edge sits at the keyword's bottom plus OffsetY.
                            case PositionZone.Bottom:
                                if (!Zone.IsNullOrEmpty(indexLad.KeyWordZone))
                                {
                                    resultZone = new Zone(indexLad.KeyWordZone.X + indexLad.SearchZone.OffsetX,
                                        indexLad.KeyWordZone.Y + indexLad.KeyWordZone.Height + indexLad.SearchZone.OffsetY,
                                        indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                }

                                break;
                        }

                        break;
                }
                // The timing is logged only when no exception occurred; the resulting zone is
                // logged in both cases.
                watch.Stop();
                LogFileManager.Info($"Calculated zone Time taken: {watch.Elapsed.TotalSeconds}s", typeof(LADSearchUtilities));
            }
            catch (Exception ex)
            {
                // The exception is swallowed, and the caller receives resultZone as it stood,
                // usually the empty Zone.
                LogFileManager.Error("", typeof(LADSearchUtilities), ex);
            }

            LogFileManager.Info($"Calculated zone : X = {resultZone.X} Y = {resultZone.Y} Width = {resultZone.Width} Height = {resultZone.Height} OffsetX = {resultZone.OffsetX} OffsetY = {resultZone.OffsetY} ", typeof(LADSearchUtilities));
            return resultZone;
        }
        /// <summary>
        /// Validates the calculate search zone.
        /// </summary>
        /// <param name="indexLad">The index LAD.</param>
        /// <param name="abbyyOcrEngine">The ABBYY OCR engine.</param>
        /// <param name="pageNum">The page number.</param>
        /// <param name="showMessage">if set to <c>true</c> [show message].</param>
        public static bool ValidateCalculateSearchZone(IndexLAD indexLad, ABBYYOCREngine abbyyOcrEngine, int pageNum,
            bool showMessage)
        {
            LogFileManager.Info("ValidateCalculateSearchZone", typeof(LADSearchUtilities));
            var watch = Stopwatch.StartNew();
            // A copy of the keyword zone is taken before any branch runs, and it is written back
            // when a correction is accepted.
            var currentKeyWordZone = indexLad.KeyWordZone.Clone() as Zone;
            // Corrections below are made on currentSearchZone and stored into indexLad.SearchZone
            // only when the user accepts them.
            var currentSearchZone = indexLad.SearchZone;
            // Page size is read from pageNum, whereas CalculateSearchZone takes its margin from
            // page 0.
            var pageWidth = abbyyOcrEngine.FrDocument.Pages[pageNum].Layout.Width;
            var pageHeight = abbyyOcrEngine.FrDocument.Pages[pageNum].Layout.Height;
            // These six values have a different meaning in each position branch. Each time they
            // hold the room available on the page next to the keyword and the space the search
            // zone and its offsets need.
            double widthSearch;
            double heightSearch;
            double keyWordWidth;
            double keyWordHeight;
            double keyWordX;
            double keyWordY;
            switch (indexLad.PositionZone)
            {
                // Left: keyWordWidth is the free width left of the keyword, i.e. its X. Width +
                // OffsetX must fit in it, OffsetX may not exceed it and -OffsetX may not exceed
                // pageWidth - X. Vertically, Height + OffsetY must fit the page, -OffsetY may not
                // reach above the page top, and OffsetY may not exceed the room below a zone
                // placed at the keyword's Y.
                case PositionZone.Left:
                    keyWordWidth = indexLad.KeyWordZone.X;
                    widthSearch = currentSearchZone.Width + currentSearchZone.OffsetX;
                    heightSearch = pageHeight;
                    keyWordHeight = currentSearchZone.Height + currentSearchZone.OffsetY;
                    keyWordX = pageWidth - keyWordWidth;
                    keyWordY = pageHeight - (indexLad.KeyWordZone.Y + currentSearchZone.Height);
                    // For example, on a page 2480 wide with keyword X=300, search Width 400 and
                    // OffsetX 0, 400 > 300, so the zone is rejected.
                    if (widthSearch > keyWordWidth || keyWordHeight > heightSearch || -currentSearchZone.OffsetX > keyWordX ||
                        currentSearchZone.OffsetX > keyWordWidth || -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y ||
                        currentSearchZone.OffsetY > keyWordY)
                    {
                        // With showMessage false nothing is corrected and CalculatedZone keeps its
                        // old value; the method only logs and returns false.
                        if (showMessage)
                        {
                            // Drawn blocks are cleared and a DrawKeyWordSearchZone notification is
                            // broadcast through the MVVM Light messenger before the modal
                            // OK/Cancel warning blocks this thread.
                            DeleteAllZones(abbyyOcrEngine.FrDocument);
                            Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
                            var dialogResult = MessageBox.Show(I18n._("ABBYYEngine.LADSearchUtilities.ValidateCalculateSearchZone.msg"), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                            if (dialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                // On OK each axis is corrected on its own. Horizontally, the width
                                // becomes all the room left of the keyword and OffsetX is reset,
                                // so Width 400 becomes 300 in the example above.
                                if (widthSearch > keyWordWidth || -currentSearchZone.OffsetX > keyWordX ||
                                    currentSearchZone.OffsetX > keyWordWidth)
                                {
                                    currentSearchZone.Width = keyWordWidth;
                                    currentSearchZone.OffsetX = 0;
                                }

                                // Vertically, the height becomes the distance from the keyword top
                                // to the page bottom and OffsetY is reset; a page height of 3508
                                // with Y=1000 gives 2508.
                                if (keyWordHeight > heightSearch || -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y ||
                                    currentSearchZone.OffsetY > keyWordY)
                                {
                                    currentSearchZone.Height = heightSearch - indexLad.KeyWordZone.Y;
                                    currentSearchZone.OffsetY = 0;
                                }

                                // Applies CalculateSearchZone's Left formula to the values read
                                // from indexLad.SearchZone at this point. If they are the
                                // corrected width 300 and OffsetX 0, the zone starts at X = 300 -
                                // 300 = 0.
                                indexLad.CalculatedZone = new Zone(
                                    indexLad.KeyWordZone.X -
                                    (indexLad.SearchZone.Width + indexLad.SearchZone.OffsetX),
                                    indexLad.KeyWordZone.Y + indexLad.SearchZone.OffsetY,
                                    indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                // The corrected search zone and the saved keyword copy are stored
                                // back, and true reports that the adjusted zone was accepted.
                                indexLad.SearchZone = currentSearchZone;
                                indexLad.KeyWordZone = currentKeyWordZone;
                                return true;
                            }

                            // On Cancel, CalculatedZone becomes an empty Zone and false is
                            // returned; no correction has been applied to the search zone.
                            indexLad.CalculatedZone = new Zone();
                            return false;
                        }

                        // Without a dialog, the out-of-page configuration is only logged.
                        LogFileManager.Info("Les paramètres de la zone de recherche dépassent les dimension de la page, la valeur est irrécupérable", typeof(LADSearchUtilities));
                        return false;
                    }

                    break;
                case PositionZone.Right:
                    // Right: keyWordWidth is the free width right of the keyword's right edge, and
                    // keyWordX is that edge's position; the remaining checks match the Left case.
                    // For example, page width 2480 with keyword X=1800 and Width=400 leaves 280.
                    keyWordWidth = pageWidth - (indexLad.KeyWordZone.X + indexLad.KeyWordZone.Width);
                    widthSearch = currentSearchZone.Width + currentSearchZone.OffsetX;
                    heightSearch = pageHeight;
                    keyWordHeight = currentSearchZone.Height + currentSearchZone.OffsetY;
                    keyWordX = pageWidth - keyWordWidth;
                    keyWordY = pageHeight - (indexLad.KeyWordZone.Y + currentSearchZone.Height);
                    if (widthSearch > keyWordWidth || keyWordHeight > heightSearch || -currentSearchZone.OffsetX > keyWordX ||
                        currentSearchZone.OffsetX > keyWordWidth || -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y ||
                        currentSearchZone.OffsetY > keyWordY)
                    {
                        if (showMessage)
                        {
                            DeleteAllZones(abbyyOcrEngine.FrDocument);
                            Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
                            var dialogResult = MessageBox.Show(I18n._("ABBYYEngine.LADSearchUtilities.ValidateCalculateSearchZone.msg"), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                            if (dialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                if (widthSearch > keyWordWidth || -currentSearchZone.OffsetX > keyWordX ||
                                    currentSearchZone.OffsetX > keyWordWidth)
                                {
                                    currentSearchZone.Width = keyWordWidth;
                                    currentSearchZone.OffsetX = 0;
                                }

                                if (keyWordHeight > heightSearch || -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y ||
                                    currentSearchZone.OffsetY > keyWordY)
                                {
                                    currentSearchZone.Height = heightSearch - indexLad.KeyWordZone.Y;
                                    currentSearchZone.OffsetY = 0;
                                }

                                // This reads currentSearchZone, so it uses the corrected values
                                // directly: a keyword right edge of 2200 with OffsetX reset gives
                                // X=2200 and width 280.
                                indexLad.CalculatedZone = new Zone(indexLad.KeyWordZone.X + indexLad.KeyWordZone.Width + currentSearchZone.OffsetX,
                                    indexLad.KeyWordZone.Y + currentSearchZone.OffsetY, currentSearchZone.Width, currentSearchZone.Height);
                                indexLad.SearchZone = currentSearchZone;
                                indexLad.KeyWordZone = currentKeyWordZone;
                                return true;
                            }

                            indexLad.CalculatedZone = new Zone();
                            return false;
                        }

                        LogFileManager.Info("Les paramètres de la zone de recherche dépassent les dimension de la page, la valeur est irrécupérable", typeof(LADSearchUtilities));
                        return false;
                    }

                    break;
                case PositionZone.Top:
                    // Top: widthSearch is compared with the whole page width, and Height - OffsetY
                    // must fit above the keyword top (heightSearch is the keyword's Y). OffsetX
                    // may be at most the room right of the keyword's left edge minus the search
                    // width.
                    keyWordWidth = pageWidth - indexLad.KeyWordZone.X;
                    widthSearch = currentSearchZone.Width + currentSearchZone.OffsetX;
                    keyWordHeight = currentSearchZone.Height - currentSearchZone.OffsetY;
                    heightSearch = indexLad.KeyWordZone.Y;
                    keyWordX = indexLad.KeyWordZone.X;
                    keyWordY = pageHeight - indexLad.KeyWordZone.Y;
                    // For example, keyword Y=300 with search Height 400 and OffsetY 0 gives 400 >
                    // 300, so the zone is rejected.
                    if (widthSearch > pageWidth || keyWordHeight > indexLad.KeyWordZone.Y || -currentSearchZone.OffsetX > keyWordX ||
                        currentSearchZone.OffsetX > keyWordWidth - currentSearchZone.Width ||
                        -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y || currentSearchZone.OffsetY > keyWordY)
                    {
                        if (showMessage)
                        {
                            DeleteAllZones(abbyyOcrEngine.FrDocument);
                            Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
                            var dialogResult = MessageBox.Show(I18n._("ABBYYEngine.LADSearchUtilities.ValidateCalculateSearchZone.msg"), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                            if (dialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                // On OK, the width becomes pageWidth - X, the room right of the
                                // keyword's left edge, when Width + OffsetX exceeds it or an X
                                // offset is out of range; OffsetX is reset.
                                if (widthSearch > keyWordWidth || -currentSearchZone.OffsetX > keyWordX ||
                                    currentSearchZone.OffsetX > keyWordWidth)
                                {
                                    currentSearchZone.Width = keyWordWidth;
                                    currentSearchZone.OffsetX = 0;
                                }

                                if (keyWordHeight > heightSearch || -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y ||
                                    currentSearchZone.OffsetY > keyWordY)
                                {
                                    // The height becomes the keyword's Y and OffsetY is reset, so
                                    // the zone can span from the page top to the keyword top:
                                    // Y=300 gives Height 300.
                                    currentSearchZone.Height = heightSearch;
                                    currentSearchZone.OffsetY = 0;
                                }

                                // With corrected values read here, Y = 300 - 300 + 0 = 0, i.e. the
                                // zone starts at the page top.
                                indexLad.CalculatedZone = new Zone(indexLad.KeyWordZone.X + indexLad.SearchZone.OffsetX,
                                    indexLad.KeyWordZone.Y - indexLad.SearchZone.Height + indexLad.SearchZone.OffsetY, indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                indexLad.SearchZone = currentSearchZone;
                                indexLad.KeyWordZone = currentKeyWordZone;
                                return true;
                            }

                            indexLad.CalculatedZone = new Zone();
                            return false;
                        }

                        LogFileManager.Info("Les paramètres de la zone de recherche dépassent les dimension de la page, la valeur est irrécupérable", typeof(LADSearchUtilities));
                        return false;
                    }

                    break;
                case PositionZone.Bottom:
                    // Bottom: heightSearch is the room between the keyword bottom and the page
                    // bottom. Height + OffsetY must fit there, and -OffsetY may not reach above
                    // the page top from the keyword bottom. For example, page height 3508 with
                    // keyword Y=3300 and Height=50 leaves 158.
                    keyWordWidth = pageWidth - indexLad.KeyWordZone.X;
                    widthSearch = currentSearchZone.Width + currentSearchZone.OffsetX;
                    heightSearch = pageHeight - (indexLad.KeyWordZone.Y + indexLad.KeyWordZone.Height);
                    keyWordHeight = currentSearchZone.Height + currentSearchZone.OffsetY;
                    keyWordX = indexLad.KeyWordZone.X;
                    keyWordY = pageHeight - (indexLad.KeyWordZone.Y + indexLad.KeyWordZone.Height);
                    if (widthSearch > pageWidth || keyWordHeight > heightSearch || -currentSearchZone.OffsetX > keyWordX ||
                        currentSearchZone.OffsetX > keyWordWidth - currentSearchZone.Width ||
                        -currentSearchZone.OffsetY > (indexLad.KeyWordZone.Y + indexLad.KeyWordZone.Height) || currentSearchZone.OffsetY > keyWordY)
                    {
                        if (showMessage)
                        {
                            DeleteAllZones(abbyyOcrEngine.FrDocument);
                            Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
                            var dialogResult = MessageBox.Show(I18n._("ABBYYEngine.LADSearchUtilities.ValidateCalculateSearchZone.msg"), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                            if (dialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                if (widthSearch > keyWordWidth || -currentSearchZone.OffsetX > keyWordX ||
                                    currentSearchZone.OffsetX > keyWordWidth)
                                {
                                    currentSearchZone.Width = keyWordWidth;
                                    currentSearchZone.OffsetX = 0;
                                }

                                if (keyWordHeight > heightSearch || -currentSearchZone.OffsetY > indexLad.KeyWordZone.Y ||
                                    currentSearchZone.OffsetY > keyWordY)
                                {
                                    // The height becomes all the room below the keyword and
                                    // OffsetY is reset, so the zone runs from the keyword bottom
                                    // to the page bottom: 158 in the example above.
                                    currentSearchZone.Height = heightSearch;
                                    currentSearchZone.OffsetY = 0;
                                }

                                // Places the zone's top edge at the keyword's bottom plus OffsetY,
                                // as in CalculateSearchZone's Bottom case.
                                indexLad.CalculatedZone = new Zone(indexLad.KeyWordZone.X + indexLad.SearchZone.OffsetX,
                                    indexLad.KeyWordZone.Y + indexLad.KeyWordZone.Height + indexLad.SearchZone.OffsetY, indexLad.SearchZone.Width, indexLad.SearchZone.Height);
                                indexLad.SearchZone = currentSearchZone;
                                indexLad.KeyWordZone = currentKeyWordZone;
                                return true;
                            }

                            indexLad.CalculatedZone = new Zone();
                            return false;
                        }

                        LogFileManager.Info("Les paramètres de la zone de recherche dépassent les dimension de la page, la valeur est irrécupérable", typeof(LADSearchUtilities));
                        return false;
                    }

                    break;
            }
            // Reached when no check fails or the position matches no case; CalculatedZone is not
            // touched on this path and the result is true.
            watch.Stop();
            LogFileManager.Info($"ValidateCalculated zone Time taken: {watch.Elapsed.TotalSeconds}s", typeof(LADSearchUtilities));
            return true;
        }

        /// <summary>
        /// Converts the zone to rectangle.
        /// </summary>
        /// <param name="zone">The zone.</param>
        /// <param name="offsetX">The offset x.</param>
        /// <param name="offsetY">The offset y.</param>
        public static Rect ConvertZoneToRectangle(Zone zone, int offsetX, int offsetY)
        {
            // A null zone maps to Rect.Empty instead of throwing.
            if (zone is null)
            {
                return Rect.Empty;
            }

            // The offsets shift only the position. A negative Width or Height makes the WPF Rect
            // constructor throw an ArgumentException.
            return new Rect(zone.X + offsetX, zone.Y + offsetY, zone.Width, zone.Height);
        }
    }
}
