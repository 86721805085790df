/*
 * Shows a document in an image viewer next to a panel of generated index inputs. The user fills
 * the inputs by typing or by choosing OCR text from the page through a right-click menu, and the
 * control then packages the document for sending. LoadIndexToSet builds the inputs from ListIndex
 * and records their order in indexOrdred. DisplayDocument loads the file into imagePreview and
 * fills the inputs through LoadIndexValues, so LoadIndexToSet must run first. Send (btnNext) and
 * btnDelete_Click read the inputs back, validate them and leave the result in DocumentTobeSent,
 * which is null when the user cancels or a check fails; positional checks assume four panelLeft
 * controls per index starting at position 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CustomComboBox;
using FREngine;
using DRADEZA;
using OPI;



namespace OBSPluginProcessingIndexManagerPro
{
    public class uctPictureView : UserControl
    {
        /// <summary>
        /// Delegate shapes used with Control.Invoke so DisplayDocument, LoadIndexToSet,
        /// EnableControl and AffectValueToIndex can call themselves again on the UI thread when
        /// they are reached from another thread.
        /// </summary>
        public delegate void DisplayingDoc();
        public delegate void ControlEnabled(Control[] c, bool[] enabled);
        public delegate void AffectValueToControlIndex(string indexName, string value);

        
        #region Attribut, Propriete et Constructeur

        /// <summary>
        /// Builds the index input controls. LoadIndexToSet replaces it on every call and
        /// LoadIndexValues reads its prefillDate flag, so it stays null until LoadIndexToSet has
        /// run.
        /// </summary>
        public IndexView indexView;

        /// <summary>
        /// Index definitions that LoadIndexToSet turns into input controls, taken in the order
        /// given by ListOfIndexInOrder.
        /// </summary>
        public List<Index> ListIndex { get; set; }
        /// <summary>
        /// Document shown in the viewer. LoadIndexValues writes its index values into the inputs,
        /// and Send copies the typed values back into its Indexes.
        /// </summary>
        public Document DocumentToDisplay { get; set; }
        /// <summary>
        /// Result of Send or btnDelete_Click. It holds the document to forward, or null whenever
        /// the user cancels or a check fails, so callers must test it after the button handlers
        /// return.
        /// </summary>
        public Document DocumentTobeSent { get; set; }
        /// <summary>
        /// Exposes _notifyIcon. Assigning it replaces the icon used by DisplayNotifyIcon,
        /// DisposeNotifyIcon and the delete and send paths.
        /// </summary>
        public NotifyIcon NotifyIcon { get { return _notifyIcon; } set { _notifyIcon = value; } }
        /// <summary>
        /// When true, SpoolPrint indexes get a text box and a value slot. ReadOnlyExternalIndexes
        /// then makes that box read-only and keeps it out of the OCR context menu.
        /// </summary>
        public bool DisplayExternalIndexes { get; set; }
        public bool ReadOnlyExternalIndexes { get; set; }
        /// <summary>
        /// Copied into imagePreview.NbrPagesToLoad before each load in DisplayDocument.
        /// </summary>
        public int NbrPagesToDisplay { get; set; }
        
        

        /// <summary>
        /// Set by cCopy_Click to the richTextBox1 selection and reset by cPaste_Click. The paste
        /// itself reads the system clipboard, not this field.
        /// </summary>
        string _sText = "";
        /// <summary>
        /// Indexes that own a panelLeft input, in panel order. ValidateIndexValue and
        /// VerifMandatoryIndex map control positions back to entries of this list, so
        /// LoadIndexToSet must rebuild it together with the controls.
        /// </summary>
        List<Index> indexOrdred = new List<Index>();

        /// <summary>
        /// initialiser les composants puis on met le Dock a défaut
        /// </summary>
        public uctPictureView()
        {
            // The designer layout is built first because CustomUI and the event hookups below use
            // btnNext, btnDelete and imagePreview, which are null before InitializeComponent.
            InitializeComponent();
            CustomUI();
            imagePreview.BringToFront();
            // The right-click menu entries are index names added in LoadIndexToSet, so a click
            // sends the page's OCR text to the input of that name.
            imagePreview.axImageViewer.ContextMenuStrip.ItemClicked += ContextMenuStrip_ItemClicked;
            Dock = DockStyle.Fill;
            // btnNext runs Send from here; the designer only wires its hover images.
            btnNext.Click += this.Send;
            btnDelete.Click += btnDelete_Click;
            Traduction();
        }

        /// <summary>
        /// Loads the button images from the file paths in OBSConst, replacing the embedded images
        /// set by the designer; Image.FromFile throws if a file is missing, which happens inside
        /// the constructor.
        /// </summary>
        private void CustomUI()
        {
            this.btnNext.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
            this.btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDelete130BackgroundImage);
        }

        /// <summary>
        /// Supprime les pages selectionnees dans l'image view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The confirmation is asked only when at least one page is selected, and No leaves
            // DocumentTobeSent null. When GetDocumentToSend returns a document, it gets a new
            // index list built from DocumentToDisplay plus the workflow name, and the viewer
            // closes once no pages remain. A null return instead forwards the whole
            // DocumentToDisplay, closes the viewer and disposes the tray icon.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (imagePreview.GetSelectedPages() >= 1)
                {
                    if (MessageBox.Show(I18n._("uctPictureView.msg.DeleteSelectedPages"),
                    I18n._("Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        DocumentTobeSent = null;
                        return;
                    }
                }

                DocumentTobeSent = this.ImagePreview.GetDocumentToSend(DocumentToDisplay.File.FullName);

                if (DocumentTobeSent != null)
                {
                    DocumentTobeSent.Indexes = new List<Index>();
                    for (int i = 0; i < DocumentToDisplay.Indexes.Count; i++)
                    {
                        DocumentTobeSent.Indexes.Add(new Index(DocumentToDisplay.Indexes[i]));
                    }
                    DocumentTobeSent.WorkflowName = DocumentToDisplay.WorkflowName;

                    if (this.ImagePreview.nbRemainingPages == 0)
                    {
                        imagePreview.CloseDocument();
                    }
                }
                else
                {
                    DocumentTobeSent = DocumentToDisplay;
                    this.ImagePreview.CloseDocument();
                    _notifyIcon.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, and DocumentTobeSent keeps whatever value it had
                // reached.
                LogFileManager.Error("", this.GetType(), ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        /// <summary>
        /// OCR dans les index 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                imagePreview.axImageViewer.ContextMenuStrip.Hide();

                int x, y = 0;
                int OCRX = imagePreview.MouseCoordinates.X;
                int OCRY = imagePreview.MouseCoordinates.Y;
                imagePreview.axImageViewer.DocumentToScreen(OCRX, OCRY, out x, out y);
                // OCR is attempted only when the current page layout holds at least one visual
                // block. The clicked item's text is the name of the index to fill.
                if (imagePreview.FRPage.Layout.VisualBlocks.Count > 0)
                {
                    AffectOCRToIndex(e.ClickedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Cette methode permet de recuperer des textes via des cliques droite dans les images pour les affilier à des index
        /// </summary>
        /// <param name="indexName">Nome of the index</param>
        private void AffectOCRToIndex(string indexName)
        {
            // Reads only the first visual block of the current page. A barcode block gives its
            // decoded text, a text block the joined text of its paragraphs, and any other block
            // type an empty value. Example: paragraphs "12 345" and "67" build " 12 345 67", which
            // is trimmed to "12 345 67", and a numeric index then receives "1234567".
            try
            {
                string blockText = string.Empty;

                // Uses the second control in panelLeft with this name. With fewer than two
                // matches, the out-of-range exception is caught and logged and nothing is written.
                Control currIndexControl = this.panelLeft.Controls.Find(indexName, false)[1];
                IBlock block = imagePreview.FRPage.Layout.VisualBlocks[0];

                // A name with no matching index gives null here, which only skips the space
                // removal below.
                Index currIndex = DocumentToDisplay.Indexes.Find(idx => idx.Name == indexName);
                if (block.Type == BlockTypeEnum.BT_Barcode)
                {
                    blockText = block.GetAsBarcodeBlock().Text;
                }
                else if (block.Type == BlockTypeEnum.BT_Text)
                {
                    TextBlock textBlock = block.GetAsTextBlock();
                    var paragraphs = textBlock.Text.Paragraphs.Count;
                    for (int i = 0; i < paragraphs; i++)
                    {
                        IParagraph p = textBlock.Text.Paragraphs[i];
                        // Each paragraph is prefixed with a space so neighbouring paragraphs do
                        // not run together. The leading space is trimmed after the loop.
                        blockText += " " + p.Text;
                    }
                }
                // Line breaks and tabs become spaces so the value fits on one line; numeric and
                // decimal indexes then lose every space.
                blockText = blockText.Replace("\n", " ");
                blockText = blockText.Replace("\t", " ");
                blockText = blockText.Trim();
                if (currIndex != null)
                {
                    if (currIndex.Type.ToLower() == "decimal".ToLower()
                        || currIndex.Type.ToLower() == "numeric".ToLower())
                    {
                        blockText = blockText.Replace(" ", "");
                    }
                }
                currIndexControl.Text = blockText;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        #region Load Document and IndexValues

        /// <summary>
        /// traduit les textes des boutons
        /// </summary>
        private void Traduction()
        {
            // Button captions come from I18n keys. A failure is logged, and any caption not yet
            // set keeps its designer text.
            try
            {
                btnNext.Text = I18n._("btnNext.Text");
                btnDelete.Text = I18n._("btnDelete.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void uctPictureView_Load(object sender, EventArgs e)
        {
            panelMiddle.Visible = true;
        }

        /// <summary>
        /// affiche l?image son OCR ET SES INDEBXES
        /// </summary>
        public void DisplayDocument()
        {
            // Switches to the UI thread, clears every input and disables both buttons while the
            // file loads. Index values are filled only when the file exists; otherwise the inputs
            // stay blank and the buttons stay disabled.
            try
            {

                if (this.InvokeRequired)
                {
                    this.Invoke(new DisplayingDoc(this.DisplayDocument));
                }
                else
                {
                    EreaseBlank();
                    // A one-element flag array applies that flag to every control passed (see
                    // EnableControl).
                    EnableControl(new Control[] { btnNext, btnDelete }, new bool[] { false });
                    imagePreview.DocumentToDisplay = DocumentToDisplay;
                    imagePreview.NbrPagesToLoad = NbrPagesToDisplay;

                    // isLad becomes true when any index comes from a plugin whose name contains
                    // "lad" or "bar", ignoring case. Such .xps files are opened in the viewer
                    // under a .pdf name.
                    bool isLad = false;
                    if (File.Exists(DocumentToDisplay.File.FullName))
                    {
                        if (DocumentToDisplay.File.FullName.EndsWith(".xps"))
                        {
                            for (int i = 0; i < DocumentToDisplay.getIndexList().Count; i++)
                            {
                                if (DocumentToDisplay.Indexes[i].PluginProducer.ToLower().Contains("lad")
                                    || DocumentToDisplay.Indexes[i].PluginProducer.ToLower().Contains("bar"))
                                {
                                    isLad = true;
                                }
                            }
                            if (isLad)
                            {
                                FileInfo fi = new FileInfo(DocumentToDisplay.File.FullName);
                                // Renames the file in place by replacing its four-character
                                // extension, e.g. "scan.xps" becomes "scan.pdf", and the viewer
                                // opens that path. DocumentToDisplay.File still holds the .xps
                                // name, which the rename back at the end relies on.
                                fi.MoveTo(DocumentToDisplay.File.FullName.Remove(DocumentToDisplay.File.FullName.Length - 4, 4) + ".pdf");
                                imagePreview.LoadFileInViewer(DocumentToDisplay.File.FullName.Remove(DocumentToDisplay.File.FullName.Length - 4, 4) + ".pdf");
                            }
                            
                            else
                            {
                                imagePreview.LoadFileInViewer(DocumentToDisplay.File.FullName);
                                FileInfo fi = new FileInfo(DocumentToDisplay.File.FullName);
                                fi.MoveTo(DocumentToDisplay.File.FullName);
                            }
                        }
                        else
                        {
                            imagePreview.LoadFileInViewer(DocumentToDisplay.File.FullName);
                        }
                        // The tray balloon is shown only while the parent form is visible.
                        if (ParentForm.Visible)
                        {
                            DisplayNotifyIcon();
                        }
                        EnableControl(new Control[] { btnNext, btnDelete }, new bool[] { true });
                        // Values are loaded after the viewer holds the file and the buttons are
                        // enabled again.
                        LoadIndexValues();
                        // Renames the .pdf back to the original .xps name after the values are
                        // loaded, so the document's recorded path points to an existing file
                        // again.
                        if (DocumentToDisplay.File.FullName.EndsWith(".xps") & isLad)
                        {
                            FileInfo fi1 = new FileInfo(DocumentToDisplay.File.FullName.Remove(DocumentToDisplay.File.FullName.Length - 4, 4)+ ".pdf");
                            fi1.MoveTo(DocumentToDisplay.File.FullName);
                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged. If the exception came before the buttons were enabled
                // again, they stay disabled.
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        
        /// <summary>
        /// affiche les indexes
        /// </summary>
        public void LoadIndexValues()
        {
            // Writes each index value of DocumentToDisplay into its input, so LoadIndexToSet must
            // have created the inputs and indexView first; with an empty panel or no document it
            // does nothing. An empty date index is filled with today's date when
            // indexView.prefillDate is set, formatted by its INDEX_FORMAT, e.g. "D(DE:
            // dd.mm.(yy)yy)" gives dd.MM.yy. A format not listed gives an empty string.
            try
            {
                if (panelLeft.Controls.Count != 0 && DocumentToDisplay != null)
                {
                    var indexes = DocumentToDisplay.Indexes.Where(i => (i.Type == "SpoolPrint" && DisplayExternalIndexes)
                        || i.Type != "FileToIndex" || i.Type != DRADEZA.EnumModel.IndexType.Digit.ToString());
                    foreach (Index index in indexes)
                    {
                        // An exception in this loop, such as indexView being null, is caught by
                        // the outer catch, so the remaining indexes stay unfilled.
                        if (index.Type.ToLower() == "date" && string.IsNullOrEmpty(index.Value.Trim()) && indexView.prefillDate)
                        {
                            string datetoday = "";

                            switch (index.Properties["INDEX_FORMAT"])
                            {
                                case "D(FR: jj/mm/aaaa)":
                                    datetoday = DateTime.Today.ToString("dd/MM/yyyy");
                                    break;
                                case "D(FR: jj/mm/aa)":
                                    datetoday = DateTime.Today.ToString("dd/MM/yy");
                                    break;
                                case "D(UK: DD/MM/YYYY)":
                                    datetoday = DateTime.Today.ToString("dd/MM/yyyy");
                                    break;
                                case "D(UK: YYYY-MM-DD)":
                                    datetoday = DateTime.Today.ToString("yyyy-MM-dd");
                                    break;
                                case "D(DE: dd.mm.(yy)yy)":
                                    datetoday = DateTime.Today.ToString("dd.MM.yy");
                                    break;
                                case "D(DE: dd.mm.yyyy)":
                                    datetoday = DateTime.Today.ToString("dd.MM.yyyy");
                                    break;
                                case "D(FR: aaaammjj)":
                                    datetoday = DateTime.Today.ToString("yyyyMMdd");
                                    break;
                                case "D(FR: jjmmaaaa)":
                                    datetoday = DateTime.Today.ToString("ddMMyyyy");
                                    break;
                                case "D(FR: mmjjaaaa)":
                                    datetoday = DateTime.Today.ToString("MMddyyyy");
                                    break;
                            }
                            AffectValueToIndex(index.Name, datetoday);
                        }
                        else
                        {
                            AffectValueToIndex(index.Name, index.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Remplir les valeurs des indexes
        /// </summary>
        /// <param name="indexName"></param>
        /// <param name="indexValue"></param>
        private void AffectValueToIndex(string indexName, string indexValue)
        {
            // Switches to the UI thread, then writes the value into the second panelLeft control
            // with the index name. Numeric and decimal indexes lose every space, e.g. "1 234"
            // becomes "1234". An index name missing from DocumentToDisplay.Indexes, or fewer than
            // two controls of that name, throws and is logged without writing anything.
            try
            {
                if (this.InvokeRequired)
                {
                    object[] parametre = new object[] { indexName, indexValue };
                    this.Invoke(new AffectValueToControlIndex(AffectValueToIndex), parametre);
                }
                else
                {
                    Control currIndexControl = this.panelLeft.Controls.Find(indexName, false)[1];

                    if (DocumentToDisplay.Indexes.Find(idx => idx.Name == indexName).Type.ToLower() == "numeric".ToLower()
                        ||
                        DocumentToDisplay.Indexes.Find(idx => idx.Name == indexName).Type.ToLower() == "decimal".ToLower()
                        )
                    {
                        indexValue = indexValue.Replace(" ", "");
                    }
                    currIndexControl.Text = indexValue;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        #endregion

        #region Send Document

        /// <summary>
        /// methode vérifiant le format de décimal, et numeric et le format de date
        /// </summary>
        /// <param name="idModel"></param>
        /// <returns></returns>
        public bool ValidateIndexValue(string idModel)
        {
            // Checks the text of each MaskedTextBox in panelLeft against its index type and stops
            // at the first failure, showing a message and returning false. Types other than date,
            // decimal and numeric pass without a check.
            for (int i = 0; i < this.panelLeft.Controls.Count; i++)
            {
                try
                {
                    // The type test matches controls whose runtime type is MaskedTextBox or one of
                    // its base classes, not subclasses of it.
                    if (this.panelLeft.Controls[i].GetType().IsAssignableFrom(typeof(System.Windows.Forms.MaskedTextBox)))
                    {
                        // Maps the control position to its index. Inputs sit at positions 2, 6, 10
                        // and so on, so position 6 gives (6 - 2) / 4 = 1, the second entry of
                        // indexOrdred.
                        Index currIndex = indexOrdred[(i - 2) / 4];
                        string value = panelLeft.Controls[i].Text;
                        if (currIndex.Type.ToUpper() == "date".ToUpper())
                        {
                            if (!IsValidIndexDate(currIndex, value))
                            {
                                MessageBox.Show(I18n._("ControlPictureView.msg.dateincorrect") + ": " + currIndex.Name, I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        else if (currIndex.Type.ToUpper() == "decimal".ToUpper())
                        {
                            // The decimal separator comes from the LAD model option for the index
                            // of the same name. Without a model, a matching IndexLAD or any
                            // options, the text is checked unchanged.
                            Model model = Utility.GetModelSettings(idModel);
                            if (model != null)
                            {
                                IndexLAD indexLAD = model.IndexesLad.FirstOrDefault(lad => lad.Name == currIndex.Name);
                                if (indexLAD != null && indexLAD.Options != null && indexLAD.Options.Any())
                                {
                                    Option optionSeparator = indexLAD.Options.FirstOrDefault(opt => opt.Name == IndexAPI.LadIndexDecimalSeparator);
                                    // With "," as separator, dots and "s" are dropped and the
                                    // comma becomes a dot, so "1.234,56" becomes "1234.56".
                                    // Otherwise "s" and commas are dropped, so "1,234.56" becomes
                                    // "1234.56". If the option is absent, optionSeparator is null
                                    // and the catch below rejects the value.
                                    if (optionSeparator.Value == ",")
                                    {
                                        value = value.Replace(".", "").Replace("s", "").Replace(",", ".");
                                    }
                                    else
                                    {
                                        value = value.Replace("s", "").Replace(",", "");
                                    }

                                }
                            }
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Utility.ValidateDecimal changes the value by reference, and an
                                // empty result counts as invalid. Empty input is accepted without
                                // this check.
                                Utility.ValidateDecimal(ref value);

                                if (string.IsNullOrEmpty(value))
                                {
                                    MessageBox.Show(string.Format(I18n._("ControlPictureView.msg.decimalincorrect"), currIndex.Name), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                        }
                        else if (currIndex.Type.ToUpper() == "numeric".ToUpper())
                        {
                            // Empty numeric text is accepted; otherwise the whole text must be one
                            // signed integer.
                            if (!string.IsNullOrEmpty(value) && !IsValidIndexNumeric(value))
                            {
                                MessageBox.Show(string.Format(I18n._("ControlPictureView.msg.InvalidNumericValue"), currIndex.Name), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception rejects the whole validation with a general message instead of
                    // skipping that control.
                    LogFileManager.Error("Erreur est survenue lors de la vérification des formats des index", this.GetType(), ex);
                    MessageBox.Show(I18n._("ObsPluginOutputAlfreco.msg.Notabletosend1"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Vérification d'index de type numeric
        /// </summary>
        /// <param name="value">valeur</param>
        /// <returns></returns>
        private bool IsValidIndexNumeric(string value)
        {
            try
            {
                // The pattern is not anchored, so the check requires the first match to cover the
                // whole string. "+42" passes, while "12a" and " 12" fail because the match "12" is
                // shorter than the text.
                Regex regex = new Regex(@"[+-]?\d+");

                Match match = regex.Match(value);

                if (!match.Success)
                {
                    return false;
                }

                return match.Length == value.Length;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Vérification d'index de type date
        /// </summary>
        /// <param name="currIndex">Index concerné</param>
        /// <param name="indexValue">valeur</param>
        /// <returns></returns>
        private bool IsValidIndexDate(Index currIndex, string indexValue)
        {
            // A blank date is valid unless the index is mandatory. Otherwise INDEX_FORMAT is used
            // as it is when the producer equals IndexAPI.PluginProducerLadManager, ignoring case.
            // For other producers the six-character prefix and the closing bracket are cut, so
            // "D(FR: jj/mm/aaaa)" becomes "jj/mm/aaaa". An empty result from
            // Utility.GetDateFromFormat means invalid; an exception is logged and the value is
            // then accepted.
            try
            {
                bool isMandatory = currIndex.IsMandatory;
                if (IsEmptyDate(indexValue))
                {
                    if (isMandatory) return false;
                }
                else
                {
                    var indexformat = currIndex.Properties["INDEX_FORMAT"];
                    if (currIndex.PluginProducer.ToLower() != IndexAPI.PluginProducerLadManager.ToLower())
                    {
                        indexformat = indexformat.Substring(6, currIndex.Properties["INDEX_FORMAT"].Length - 7);
                    }

                    if (string.IsNullOrEmpty(Utility.GetDateFromFormat(indexformat.ToUpper(), indexValue)))
                        return false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }

            return true;
        }

        /// <summary>
        /// Verifier si la value est qu'un blanc
        /// </summary>
        /// <param name="dateValue">value</param>
        /// <returns></returns>
        private bool IsEmptyDate(string dateValue)
        {
            // Removes all spaces, then treats a value made only of mask literals ("//", "..",
            // "--"), or an empty one, as empty. Example: "  /  /    " becomes "//". An exception,
            // such as a null value, also returns true.
            try
            {
                dateValue = dateValue.Replace(" ", "");
                return (dateValue == "//" || dateValue == ".." || dateValue == "--" || string.IsNullOrEmpty(dateValue));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            return true;
        }

        /// <summary>
        /// Verification des index obligatoire
        /// </summary>
        /// <returns></returns>
        public int VerifMandatoryIndex()
        {
            // Walks indexOrdred with a panel position that starts at 2 and grows by 4 per index,
            // the same layout ValidateIndexValue uses. For the first mandatory non-date index
            // whose input is empty, it returns that position minus 2; the third index sits at 10
            // and returns 8. Mandatory dates are left to IsValidIndexDate. It returns -1 when
            // every input is filled or after a logged exception.
            try
            {
                Index index = new Index();
                int indexIndexed = 2; // car Index dans la formContrler = lOadControlIndex(0) et Panel Horizental (1), 

                // Parcourir la liste des index
                for (int i = 1; i <= indexOrdred.Count; i++)
                {
                    if (i > 1)
                    {
                        indexIndexed += 4;
                    }
                    index = indexOrdred[i - 1];
                    if (index.IsMandatory && index.Type.ToUpper() != "date".ToUpper())
                    {
                        // Inputs that are neither a MaskedTextBox nor a CustomComboBox are not
                        // checked for mandatory content.
                        if (panelLeft.Controls[indexIndexed] is MaskedTextBox
                            || panelLeft.Controls[indexIndexed] is CustomComboBox.CustomComboBox)
                        {
                            // A MaskedTextBox counts as empty when MaskEmpty says only
                            // placeholders remain; a combo, or a masked box that fails that test,
                            // counts as empty only when its text is empty.
                            if (panelLeft.Controls[indexIndexed] is MaskedTextBox && MaskEmpty((MaskedTextBox)panelLeft.Controls[indexIndexed]))
                            {
                                return indexIndexed - 2; // Indexes pair (Index1(0) - Index2(2) - Index3(4))
                            }
                            else if (panelLeft.Controls[indexIndexed].Text == string.Empty)
                            {
                                return indexIndexed - 2;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Erreur est survenue lors de la vérification des index obligatoires", this.GetType(), ex);
            }

            return -1;
        }

        /// <summary>
        /// Récuperer les valeurs des indexes
        /// </summary>
        /// <returns></returns>
        public void Send(object sender, EventArgs e)
        {
            // Runs its checks in a fixed order, and each failure sets DocumentTobeSent to null and
            // returns. Combo texts outside their item lists are cleared, mandatory inputs are
            // checked, typed values are validated, and the user may be asked to confirm sending
            // the whole document. Only after that are the values copied into
            // DocumentToDisplay.Indexes, parent levels checked, fixed-depth items recorded through
            // LISTDB, and the document packaged.
            List<string> valueOfIndex = new List<string>();
            List<Control> listAllControls = new List<Control>();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Also fills listAllControls with every panelLeft control, which is used below to
                // read the values back.
                VerifyIndexListValues(ref listAllControls);

                // vérification de la valeur des index obligatoire
                int indexIndexed = VerifMandatoryIndex();
                // The returned position is used to fetch the control Name shown in the message and
                // the Text written to the log.
                if (indexIndexed != -1)
                {
                    MessageBox.Show(I18n._("FrmMain.msg.mandatoryField").Replace("aa", "\"" + panelLeft.Controls[indexIndexed].Name + "\""), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    LogFileManager.Error("Un index de type obligatoire n'était pas renseigné : " + panelLeft.Controls[indexIndexed].Text, this.GetType(),null);
                    DocumentTobeSent = null;
                    return;
                }

                if (!ValidateIndexValue(DocumentToDisplay.IdLadModel))
                {
                    DocumentTobeSent = null;
                    return;
                }

                //Question "Si aucune page n’est sélectionnée, souhaitez-vous sauvegarder la totalité du document" 
                //(Visible seulement si une pge doit rester dans la Vue une fois la saisie des index de terminé 
                //et Option du preference listvew "Afficher la boite de dialogue pour la sauvegarde d'un fichier"= 
                //TRUE, sinon on sauvegarde tous le Documents Systématiquement avec les pages restantes) :

                if (imagePreview.GetSelectedPages() == 0 && imagePreview.FRDocument.Pages.Count > 0 && ShowSaveAllDoc())
                {
                    // This confirmation appears only when no page is selected, the document still
                    // has pages and the showsavealldoc preference is true. Cancel stops the send.
                    if (MessageBox.Show(I18n._("uctPictureView.msg.ConfirmNoSelectedPage"),
                    I18n._("Information"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        DocumentTobeSent = null;
                        return;
                    }


                }

                // Values are read only after the checks, so the clearing done by
                // VerifyIndexListValues is already applied.
                valueOfIndex = GetIndexValues(listAllControls);

                // Set list valuers to index
                int i = 0;
                for (int row = 0; row < DocumentToDisplay.Indexes.Count; row++)
                {
                    if (VerifyIndexType(DocumentToDisplay.Indexes[row])
                        && listAllControls.Exists(ctl => ctl.Name == DocumentToDisplay.Indexes[row].Name && (ctl is MaskedTextBox || ctl is CustomComboBox.CustomComboBox)))
                    {
                        // valueOfIndex holds only indexes that have a named MaskedTextBox or
                        // CustomComboBox, in DocumentToDisplay.Indexes order. Values are consumed
                        // only for types accepted by VerifyIndexType that have such a control, so
                        // both select the same indexes in the same order.
                        DocumentToDisplay.Indexes[row].Value = valueOfIndex[i];
                        i++;
                    }
                }


                // Verif si le parent d'un champs est vide
                if (!LISTDB.VerifyIfParentLevelIsEmpty(DocumentToDisplay.Indexes))
                {
                    // A false answer from VerifyIfParentLevelIsEmpty stops the send.
                    DocumentTobeSent = null;
                    return;
                }

                // AddItemToFixeDepthList
                LISTDB.AddItemToFixeDepthList(DocumentToDisplay.Indexes);

                // Packaging follows btnDelete_Click, and IdLadModel is copied as well. A null
                // return forwards the whole DocumentToDisplay, closes the viewer and disposes the
                // tray icon.
                DocumentTobeSent = imagePreview.GetDocumentToSend(DocumentToDisplay.File.FullName);
                if (DocumentTobeSent != null)
                {
                    DocumentTobeSent.Indexes = new List<Index>();
                    for (int row = 0; row < DocumentToDisplay.Indexes.Count; row++)
                    {
                        DocumentTobeSent.Indexes.Add(new Index(DocumentToDisplay.Indexes[row]));
                    }

                    DocumentTobeSent.WorkflowName = DocumentToDisplay.WorkflowName;
                    DocumentTobeSent.IdLadModel = DocumentToDisplay.IdLadModel;

                    if (this.ImagePreview.nbRemainingPages == 0)
                    {
                        imagePreview.CloseDocument();
                    }
                }
                else
                {
                    DocumentTobeSent = DocumentToDisplay;
                    this.ImagePreview.CloseDocument();
                    _notifyIcon.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            finally
            {
                // The cursor is restored on every exit, including the early returns above.
                this.Cursor = Cursors.Default;
                listAllControls = null;
                valueOfIndex = null;
            }
        }

        /// <summary>
        /// Verfication des valeurs de l'index liste
        /// </summary>
        /// <param name="listAllControls"></param>
        private void VerifyIndexListValues(ref List<Control> listAllControls)
        {
            // Every panelLeft control is added to listAllControls before the preference is read,
            // so Send gets the full list even when bool.Parse throws on a missing
            // IsNotListEditable. Unless that preference is true, each CustomComboBox named after
            // an index has its text cleared when the text equals no item NAME. Items that are not
            // DBITEM are compared through a DBITEM built from ToString() with id -1, and a combo
            // with no items is left unchanged.
            List<Control> validControls = new List<Control>();
            CustomComboBox.CustomComboBox cBox = null;

            try
            {
                foreach (Control control in this.panelLeft.Controls)
                {
                    listAllControls.Add(control);
                    if (control is CustomComboBox.CustomComboBox)
                    {
                        validControls.Add(control);
                    }
                }

                if (!bool.Parse(PreferencesManager.GetValueOfAttribute("IsNotListEditable")))
                {
                    for (int i = 0; i < DocumentToDisplay.Indexes.Count; i++)
                    {
                        Control resControl = validControls.Find(ctl => ctl.Name == DocumentToDisplay.Indexes[i].Name && ctl is CustomComboBox.CustomComboBox);
                        if (resControl != null)
                        {
                            cBox = (CustomComboBox.CustomComboBox)resControl;
                            string itemValue = cBox.Text;
                            List<DBITEM> _itemValueOfList = null;

                            foreach (object item in cBox.Items)
                            {
                                DBITEM _itemValue = item as DBITEM;
                                if (_itemValue == null)
                                {
                                    _itemValue = new DBITEM(-1, item.ToString());
                                }

                                if (_itemValueOfList == null) _itemValueOfList = new List<DBITEM>();
                                _itemValueOfList.Add(_itemValue);
                            }

                            if (_itemValueOfList != null)
                            {
                                if (!_itemValueOfList.Where(dbItem => dbItem.NAME == itemValue).Any())
                                {
                                    cBox.Text = string.Empty;
                                }
                            }
                        }

                        resControl = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            finally
            {
                validControls = null;
                cBox = null;
            }
        }

        /// <summary>
        /// retourne faux ou vrai
        /// </summary>
        /// <returns></returns>
        private bool ShowSaveAllDoc()
        {
            // A missing or unreadable showsavealldoc preference counts as false, so the
            // confirmation in Send is skipped.
            try
            {
                return bool.Parse(PreferencesManager.GetValueOfAttribute("showsavealldoc"));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Verification des types des indexes
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool VerifyIndexType(Index index)
        {
            // Lists, ignoring case, the types whose values Send copies back, with SpoolPrint only
            // while DisplayExternalIndexes is true. A type accepted here still needs a named input
            // in panelLeft before its value is copied. A null Type throws, is logged, and gives
            // false.
            try
            {
                return (
                    index.Type.ToUpper() == "date".ToUpper()
                    || index.Type.ToUpper() == "formated".ToUpper()
                    || index.Type.ToUpper() == "list".ToUpper()
                    || index.Type.ToUpper() == "numeric".ToUpper()
                    || index.Type.ToUpper() == "decimal".ToUpper()
                    || index.Type.ToUpper() == "text".ToUpper()
                    || index.Type.ToUpper() == "alphanumeric".ToUpper()
                    || index.Type.ToUpper() == "montant".ToUpper()
                    || index.Type.ToUpper() == "LadBarCode".ToUpper()
                    || index.Type.ToUpper() == "LadOMR".ToUpper()
                    || index.Type.ToUpper() == "SubListIndex".ToUpper()
                    || (index.Type.ToUpper() == "SpoolPrint".ToUpper() && DisplayExternalIndexes)
                    );
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            return false;
        }

        #endregion

        #region IndexCreation

        /// <summary>
        /// Charger les index dans la zone de saisie
        /// </summary>
        public void LoadIndexToSet()
        {
            try
            {
                // Rebuilds the index inputs from scratch on the UI thread. panelLeft, indexView
                // and the OCR context menu are emptied, then each index from ListOfIndexInOrder
                // gets an input that depends on its type. A MaxDropDownItems preference that does
                // not parse as an integer stops the whole load through the outer catch.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DisplayingDoc(this.LoadIndexToSet));
                }
                else
                {
                    LogFileManager.Info("Chargement des index dans ControlPictureView", this.GetType(), null);

                    panelLeft.Controls.Clear();
                    indexView = new IndexView();
                    imagePreview.axImageViewer.ContextMenuStrip.Items.Clear();

                    indexOrdred = ListOfIndexInOrder;
                    string templateIndex;
                    string templateMask;
                    int maxDropDownItems = int.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_MaxDropDownItems_IndexList));
                    List<Index> indexesWithoutControl = new List<Index>();
                    foreach (Index currIndex in indexOrdred)
                    {
                        // Only list, text, numeric, decimal, date, formated, SpoolPrint and
                        // SubListIndex indexes continue. All other types are set aside with no
                        // menu entry and no input.
                        if (currIndex.Type.ToUpper() != "list".ToUpper()
                            && currIndex.Type.ToUpper() != "text".ToUpper()
                            && currIndex.Type.ToUpper() != "numeric".ToUpper()
                            && currIndex.Type.ToUpper() != "decimal".ToUpper()
                            && currIndex.Type.ToUpper() != "date".ToUpper()
                            && currIndex.Type.ToUpper() != "formated".ToUpper()
                            && currIndex.Type.ToUpper() != "SpoolPrint".ToUpper()
                            && currIndex.Type.ToUpper() != "SubListIndex".ToUpper())
                        {
                            indexesWithoutControl.Add(currIndex);
                            continue;
                        }

                        // Every index kept here gets an OCR menu entry with its name, except
                        // SpoolPrint indexes that are not both displayed and editable.
                        if (currIndex.Type.ToUpper() != "SpoolPrint".ToUpper() || (DisplayExternalIndexes && !ReadOnlyExternalIndexes))
                        {
                            imagePreview.axImageViewer.ContextMenuStrip.Items.Add(currIndex.Name);
                        }
                        // SubListIndex entries get no input of their own in this loop but stay in
                        // indexOrdred. The AddComboBox call for their parent list receives
                        // indexOrdred and the depth count.
                        if (currIndex.Type.ToUpper() != "SubListIndex".ToUpper())
                        {
                            if (currIndex.Type.ToUpper() == "list".ToUpper())
                            {
                                string indexSeparator = string.Empty;
                                bool isFixedDepth = false;
                                int fixeDepthCount = 0;

                                try
                                {
                                    isFixedDepth = bool.Parse(currIndex.Properties["FIXED_DEPTH"]);
                                    // fixeDepthCount is the number of SubListIndex entries whose
                                    // PARENT_LIST_NAME is this list, plus one, so a list with two
                                    // sub-lists gives 3. If this block throws, the failure is
                                    // logged and any value not yet set stays false or 0.
                                    fixeDepthCount = indexOrdred.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(currIndex.Name)).Count + 1;
                                }
                                catch (Exception ex)
                                {
                                    LogFileManager.Error("", this.GetType(), ex);
                                }

                                try
                                {
                                    // Fixed-depth lists always use "-" as separator. Other lists
                                    // use INDEX_SEPARATOR, or an empty string when it cannot be
                                    // read.
                                    indexSeparator = isFixedDepth ? "-" : currIndex.Properties["INDEX_SEPARATOR"];
                                }
                                catch (Exception)
                                {
                                    indexSeparator = string.Empty;
                                }

                                bool allItems;
                                try
                                {
                                    // A missing or unparsable INCLUDE_ALL_ITEM or
                                    // INCLUDE_ALL_PATH_INDEX defaults to false.
                                    allItems = bool.Parse(currIndex.Properties["INCLUDE_ALL_ITEM"]);
                                }
                                catch (Exception)
                                {
                                    allItems = false;
                                }

                                bool allPath;
                                try
                                {
                                    allPath = bool.Parse(currIndex.Properties["INCLUDE_ALL_PATH_INDEX"]);
                                }
                                catch (Exception)
                                {
                                    allPath = false;
                                }

                                // LIST_NAME must parse as an integer; otherwise the exception ends
                                // the load through the outer catch before indexOrdred is trimmed.
                                indexView.AddComboBox(indexOrdred, currIndex.Name, this.panelLeft, int.Parse(currIndex.Properties["LIST_NAME"]), currIndex.IsMandatory, allItems, allPath, indexSeparator, isFixedDepth, fixeDepthCount, maxDropDownItems);
                            }
                            else // textbox
                            {
                                List<string> cutIndexFormat = new List<string>();
                                templateIndex = "";
                                templateMask = "";

                                // Builds the mask of a formated index part by part from
                                // INDEX_FORMAT. Text parts repeat "L", number parts "0" and mixed
                                // parts "C" once per unit of the part length, and separator parts
                                // are copied as they are. Example: a text part of length 2, a "-"
                                // separator and a number part of length 3 give "LL-000".
                                // templateIndex joins each part's type name and length in
                                // brackets.
                                if (currIndex.Type.ToUpper() == "formated".ToUpper())
                                {
                                    string masktype = "";
                                    List<string> descriptionOfFormat = new List<string>();
                                    cutIndexFormat = Commons.FormatParts(currIndex.Properties["INDEX_FORMAT"]);
                                    List<string> templeateMaskList = new List<string>();

                                    // Les mask par défault
                                    for (int i = 0; i < cutIndexFormat.Count; i++)
                                    {
                                        if (Commons.TypeOfPart(cutIndexFormat[i]) == "Texte")
                                        {
                                            masktype = "L";
                                        }
                                        else if (Commons.TypeOfPart(cutIndexFormat[i]) == "Nombre")
                                        {
                                            masktype = "0";
                                        }
                                        else if (Commons.TypeOfPart(cutIndexFormat[i]) == "Texte et Nombre")
                                        {
                                            masktype = "C";
                                        }
                                        templeateMaskList.Add("");
                                        if (Commons.TypeOfPart(cutIndexFormat[i]) != "Separator")
                                        {
                                            for (int j = 0; j < int.Parse(Commons.PartLength(cutIndexFormat[i])); j++)
                                            {
                                                templeateMaskList[i] += masktype;
                                            }
                                        }
                                        else
                                        {
                                            templeateMaskList[i] = cutIndexFormat[i];
                                        }

                                        descriptionOfFormat.Add(Commons.TypeOfPart(cutIndexFormat[i]) + "(" + Commons.PartLength(cutIndexFormat[i]) + ")");

                                    }

                                    for (int i = 0; i < templeateMaskList.Count; i++)
                                    {
                                        templateMask += templeateMaskList[i];
                                        templateIndex += descriptionOfFormat[i];
                                    }
                                }
                                else if (currIndex.Type.ToUpper() == "date".ToUpper())
                                {
                                    // Each known date format maps to a fixed mask and a
                                    // description. In "00.00.9900" the 9 positions are optional
                                    // digits, so two- or four-digit years fit. Any other format is
                                    // lowercased and y, m and d become 0, e.g. "yyyy-mm-dd" gives
                                    // "0000-00-00", with no description.
                                    switch (currIndex.Properties["INDEX_FORMAT"])
                                    {
                                        case "D(FR: jj/mm/aaaa)":
                                            templateMask += "00/00/0000";
                                            templateIndex = "Date(jj/mm/aaaa)";
                                            break;
                                        case "D(FR: jj/mm/aa)":
                                            templateMask += "00/00/00";
                                            templateIndex = "Date(jj/mm/aa)";
                                            break;

                                        case "D(UK: YYYY-MM-DD)":
                                            templateMask += "0000-00-00";
                                            templateIndex = "Date(YYYY-MM-DD)";
                                            break;
                                        case "D(UK: DD/MM/YYYY)":
                                            templateMask += "00/00/0000";
                                            templateIndex = "Date(DD/MM/YYYY)";
                                            break;
                                        case "D(DE: dd.mm.(yy)yy)":
                                            templateMask += "00.00.9900";
                                            templateIndex = "Date(dd.mm.(yy)yy)";
                                            break;
                                        case "D(DE: dd.mm.yyyy)":
                                            templateMask += "00.00.0000";
                                            templateIndex = "Date(dd.mm.yyyy)";
                                            break;

                                        case "D(FR: aaaammjj)":
                                            templateMask += "00000000";
                                            templateIndex = "Date(yyyymmdd)";
                                            break;
                                        case "D(FR: jjmmaaaa)":
                                            templateMask += "00000000";
                                            templateIndex = "Date(ddmmyyyy)";
                                            break;
                                        case "D(FR: mmjjaaaa)":
                                            templateMask += "00000000";
                                            templateIndex = "Date(mmddyyyy)";
                                            break;

                                        default:
                                            templateMask += currIndex.Properties["INDEX_FORMAT"].ToLower().Replace("y", "0").Replace("m", "0").Replace("d", "0");
                                            break;
                                    }
                                }

                                // Culture separators are set only when a mask was built, which
                                // happens only for formated and date indexes.
                                if (!string.IsNullOrEmpty(templateMask))
                                {
                                    indexView.defineCultureSeparators(templateMask, Commons.ConvertFromTypeIndex(currIndex.Type));
                                }

                                // SpoolPrint inputs get no mask and use ReadOnlyExternalIndexes as
                                // their read-only flag. Hidden ones join the indexes removed from
                                // indexOrdred below.
                                if (currIndex.Type.ToUpper() == "SpoolPrint".ToUpper())
                                {
                                    if (DisplayExternalIndexes)
                                    {
                                        indexView.AddTextBox(currIndex.Name, this.panelLeft, contextManagerIndex, string.Empty, templateIndex, Commons.ConvertFromTypeIndex(currIndex.Type), currIndex.IsMandatory, ReadOnlyExternalIndexes);
                                    }
                                    else
                                    {
                                        indexesWithoutControl.Add(currIndex);
                                    }
                                }
                                else if (currIndex.Type.ToUpper() == "date".ToUpper() || currIndex.Type.ToUpper() == "formated".ToUpper())
                                {
                                    // Only date and formated inputs receive the mask; text,
                                    // numeric and decimal inputs get an empty one.
                                    indexView.AddTextBox(currIndex.Name, this.panelLeft, contextManagerIndex, templateMask, templateIndex, Commons.ConvertFromTypeIndex(currIndex.Type), currIndex.IsMandatory);
                                }
                                else
                                {
                                    indexView.AddTextBox(currIndex.Name, this.panelLeft, contextManagerIndex, string.Empty, templateIndex, Commons.ConvertFromTypeIndex(currIndex.Type), currIndex.IsMandatory);
                                }
                            }
                        }
                    }

                    // Drops the indexes that got no input, so positions in indexOrdred line up
                    // with the panel layout used by the validators.
                    indexOrdred.RemoveAll(idx => indexesWithoutControl.Contains(idx));
                    LogFileManager.Info("Chargement des index avec succès", this.GetType(), null);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Erreur est survenue lors de chargement des index dans ControlPictureView", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Retourner une liste d'index qui a l'ordre de l'index list puis les subList associés
        /// </summary>
        private List<Index> ListOfIndexInOrder
        {
            get
            {
                // Builds a new list in which each list index is followed at once by its
                // SubListIndex entries, matched on PARENT_LIST_NAME. SubListIndex, barcode,
                // IndexFromSql and Digit indexes are not added on their own, and these type tests
                // are case-sensitive. Example: [A text, L list, S sub-list of L, B numeric] gives
                // [A, L, S, B]. An exception is logged and the entries gathered so far are
                // returned.
                List<Index> _listOrderedIndex = new List<Index>();
                try
                {
                    foreach (Index index in ListIndex)
                    {
                        if (index.Type == "list")
                        {
                            _listOrderedIndex.Add(index);
                            foreach (Index _index in ListIndex.FindAll(_index => _index.Type == "SubListIndex" && _index.Properties["PARENT_LIST_NAME"].Equals(index.Name)))
                            {
                                _listOrderedIndex.Add(_index);
                            }
                            continue;
                        }
                        else if (index.Type != "SubListIndex" && index.Type != "barcode" && index.Type != "IndexFromSql" && index.Type != DRADEZA.EnumModel.IndexType.Digit.ToString())
                        {
                            _listOrderedIndex.Add(index);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", this.GetType(), ex);
                }

                return _listOrderedIndex;
            }
        }

        /// <summary>
        /// Ereacer les index
        /// </summary>
        public void EreaseBlank()
        {
            // Clears the text of each MaskedTextBox and CustomComboBox in panelLeft, leaving other
            // controls as they are. The type test matches the exact type or one of its base
            // classes, not subclasses.
            try
            {
                for (var i = 0; i < panelLeft.Controls.Count; i++)
                {
                    if (panelLeft.Controls[i].GetType().IsAssignableFrom(typeof(MaskedTextBox))
                        ||
                        panelLeft.Controls[i].GetType().IsAssignableFrom(typeof(CustomComboBox.CustomComboBox)))
                    {
                        panelLeft.Controls[i].Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Verification du mask si il est vide ou non
        /// </summary>
        /// <param name="maskText">mask</param>
        /// <returns></returns>
        public bool MaskEmpty(MaskedTextBox maskText)
        {
            // Splits Mask and Text on the separator characters from Commons.GetSeparator and
            // compares them segment by segment. Each segment but the last must equal the mask
            // segment with its first character replaced by spaces, and the final text segment must
            // be empty. Example: mask "00/00/0000" with text "  /  /" gives "  ", "  ", "" and
            // counts as empty, while "12/  /" does not. An exception is logged and counts as
            // empty.
            try
            {
                char[] separator = Commons.GetSeparator(maskText.Mask);
                string[] masks = maskText.Mask.Split(separator);
                string[] testText = maskText.Text.Split(separator);
                for (int i = 0; i < Math.Min(masks.Length, testText.Length) - 1; i++)
                {
                    if (masks[i].Replace(masks[i][0], ' ') != testText[i])
                    {
                        return false;
                    }
                }
                if (testText[testText.Length - 1] != "")
                    return false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            return true;
        }

        /// <summary>
        /// Lister les valeurs dans une liste
        /// </summary>
        /// <returns></returns>
        private List<string> GetIndexValues(List<Control> listAllControls)
        {
            // Returns one text for each index of DocumentToDisplay.Indexes that has a
            // MaskedTextBox or CustomComboBox with its name, in index order, using the first such
            // control found. Indexes without one add nothing, so the result can be shorter than
            // the index list.
            List<string> _valueOfIndex = new List<string>();
            try
            {
                for (int i = 0; i < DocumentToDisplay.Indexes.Count; i++)
                {
                    Control resControl = listAllControls.Find(ctl => ctl.Name == DocumentToDisplay.Indexes[i].Name && (ctl is MaskedTextBox || ctl is CustomComboBox.CustomComboBox));
                    if (resControl != null)
                    {
                        _valueOfIndex.Add(resControl.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }

            return _valueOfIndex;
        }

        /// <summary>
        /// active ou desactive les controles
        /// </summary>
        /// <param name="c"></param>
        /// <param name="enabled"></param>
        public void EnableControl(System.Windows.Forms.Control[] c, bool[] enabled)
        {
            try
            {
                // Switches to the UI thread. A single flag applies to every control; otherwise
                // flags pair with controls by position up to the shorter array. Example: three
                // controls with { true } all become enabled, while three controls with { true,
                // false } leave the third unchanged.
                if (this.InvokeRequired)
                {
                    object[] parametre = new object[] { c, enabled };
                    this.Invoke(new ControlEnabled(EnableControl), parametre);
                }
                else
                {
                    if (enabled.Length == 1)
                    {
                        for (int i = 0; i < c.Length; i++)
                        {
                            c[i].Enabled = enabled[0];
                        }
                    }
                    else
                    {
                        for (int i = 0; i < Math.Min(c.Length, enabled.Length); i++)
                        {
                            c[i].Enabled = enabled[i];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// permet de copier coller dans la zone de saisie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cCopy_Click(object sender, EventArgs e)
        {
            // Only remembers the selected text of richTextBox1; nothing is put on the system
            // clipboard.
            _sText = richTextBox1.SelectedText;
        }

        /// <summary>
        /// permet de copier coller dans la zone de saisie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cPaste_Click(object sender, EventArgs e)
        {
            // Writes the system clipboard text, not _sText, into whichever panelLeft control has
            // focus, then clears _sText.
            try
            {
                for (var i = 0; i < panelLeft.Controls.Count; i++)
                {
                    if (panelLeft.Controls[i].Focused)
                    {
                        panelLeft.Controls[i].Text = Clipboard.GetText();
                        _sText = "";
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        #endregion

        #region Boutton

        /// <summary>
        /// Each hover reads the highlighted image from disk again, and the matching MouseLeave
        /// handler reloads the normal image the same way.
        /// </summary>
        private void btnNext_MouseHover(object sender, EventArgs e)
        {
            this.btnNext.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }
        private void btnNext_MouseLeave(object sender, EventArgs e)
        {
            this.btnNext.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
        }
        private void btnDelete_MouseHover(object sender, EventArgs e)
        {
            this.btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDelete130BackgroundImageMouseHover);
        }
        private void btnDelete_MouseLeave(object sender, EventArgs e)
        {
            this.btnDelete.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDelete130BackgroundImage);
        }
        #endregion

        #region NotifyIcon

        /// <summary>
        /// Avertir l'utilisateur par message
        /// </summary>
        public void DisplayNotifyIcon()
        {
            // Shows the tray icon with its balloon, requesting a timeout of 30000 ms, and
            // subscribes the handlers that restore a minimized parent form.
            try
            {
                _notifyIcon.Visible = true;
                _notifyIcon.ShowBalloonTip(30000);
                _notifyIcon.BalloonTipClicked += NotifyIcon_BalloonTipClicked;
                _notifyIcon.Click += new System.EventHandler(_notifyIcon_Click);
            }

            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// pour fermer le message d'avertissement
        /// </summary>
        public void DisposeNotifyIcon()
        {
            try
            {
                // After disposal the icon is not recreated until InitializeNotifyIcon runs again.
                _notifyIcon.Dispose();
            }
            catch (Exception ex)
            {

                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        
        /// <summary>
        /// pour initialiser notifyIcon et reconfigurer les messages d'avertissement
        /// </summary>
        public void InitializeNotifyIcon()
        {
            try
            {
                // Replaces the icon field with a new NotifyIcon that carries the product icon,
                // title and localized balloon text, and subscribes the same restore handlers as
                // DisplayNotifyIcon.
                _notifyIcon = new NotifyIcon();

                _notifyIcon.Icon = new Icon(OBSConst.ProductIco);

                _notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                _notifyIcon.BalloonTipTitle = OBSConst.PRODUCT_NAME;
                _notifyIcon.BalloonTipText = I18n._("OBSPluginProcessingIndexManagerPro.msg.DocumentInWork");
                _notifyIcon.BalloonTipClicked += NotifyIcon_BalloonTipClicked;
                _notifyIcon.Click += new System.EventHandler(_notifyIcon_Click);
            }

            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
            
        }

        /// <summary>
        /// permet de minimizer et maximaliser la fentre avec un cliqque gauche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _notifyIcon_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a minimized parent form is restored, and it comes back maximized and
                // focused; clicks while the window is normal or maximized do nothing.
                if (this.ParentForm.WindowState == FormWindowState.Minimized)
                {
                    this.ParentForm.WindowState = FormWindowState.Maximized;
                    this.ParentForm.Activate();
                    this.ParentForm.BringToFront();
                    this.ParentForm.Focus();
                }
            }

            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// permet de minimizer et maximaliser la fentre avec un cliqque gauche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                // Performs the same restore as _notifyIcon_Click, triggered by a click on the
                // balloon.
                if (this.ParentForm.WindowState == FormWindowState.Minimized)
                {
                    this.ParentForm.WindowState = FormWindowState.Maximized;
                    this.ParentForm.Activate();
                    this.ParentForm.BringToFront();
                    this.ParentForm.Focus();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        #endregion

        #region Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the NotifyIcon created in
            // InitializeComponent. A NotifyIcon made later by InitializeNotifyIcon is not part of
            // that container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPictureView));
            this.cCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cPaste = new System.Windows.Forms.ToolStripMenuItem();
            this._notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelForm = new System.Windows.Forms.Panel();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.imagePreview = new ImagePreview();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panelLeftRight = new System.Windows.Forms.Panel();
            this.tabelLayoutLeft = new System.Windows.Forms.TableLayoutPanel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelForm.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.panelLeftRight.SuspendLayout();
            this.tabelLayoutLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // cCopy
            // 
            resources.ApplyResources(this.cCopy, "cCopy");
            this.cCopy.Name = "cCopy";
            this.cCopy.Click += new System.EventHandler(this.cCopy_Click);
            // 
            // cPaste
            // 
            resources.ApplyResources(this.cPaste, "cPaste");
            this.cPaste.Name = "cPaste";
            this.cPaste.Click += new System.EventHandler(this.cPaste_Click);
            // 
            // _notifyIcon
            // 
            resources.ApplyResources(this._notifyIcon, "_notifyIcon");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelForm, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panelForm
            // 
            this.panelForm.BackColor = System.Drawing.Color.White;
            this.panelForm.Controls.Add(this.panelMiddle);
            this.panelForm.Controls.Add(this.panelLeftRight);
            resources.ApplyResources(this.panelForm, "panelForm");
            this.panelForm.Name = "panelForm";
            // 
            // panelMiddle
            // 
            resources.ApplyResources(this.panelMiddle, "panelMiddle");
            this.panelMiddle.Controls.Add(this.imagePreview);
            this.panelMiddle.Controls.Add(this.richTextBox1);
            this.panelMiddle.Name = "panelMiddle";
            // 
            // imagePreview
            // 
            resources.ApplyResources(this.imagePreview, "imagePreview");
            this.imagePreview.BackColor = System.Drawing.Color.White;
            this.imagePreview.DocumentToDisplay = null;
            this.imagePreview.IsDocumentClosed = false;
            this.imagePreview.Name = "imagePreview";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // panelLeftRight
            // 
            this.panelLeftRight.Controls.Add(this.tabelLayoutLeft);
            this.panelLeftRight.Controls.Add(this.panelRight);
            resources.ApplyResources(this.panelLeftRight, "panelLeftRight");
            this.panelLeftRight.Name = "panelLeftRight";
            // 
            // tabelLayoutLeft
            // 
            resources.ApplyResources(this.tabelLayoutLeft, "tabelLayoutLeft");
            this.tabelLayoutLeft.Controls.Add(this.panelLeft, 0, 0);
            this.tabelLayoutLeft.Name = "tabelLayoutLeft";
            // 
            // panelLeft
            // 
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.btnDelete);
            this.panelRight.Controls.Add(this.btnNext);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnDelete.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_del_Off_130_30;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.MouseLeave += new System.EventHandler(this.btnDelete_MouseLeave);
            this.btnDelete.MouseHover += new System.EventHandler(this.btnDelete_MouseHover);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnNext.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_ok_Off_130_30;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.MouseLeave += new System.EventHandler(this.btnNext_MouseLeave);
            this.btnNext.MouseHover += new System.EventHandler(this.btnNext_MouseHover);
            // 
            // uctPictureView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "uctPictureView";
            this.Load += new System.EventHandler(this.uctPictureView_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelForm.ResumeLayout(false);
            this.panelMiddle.ResumeLayout(false);
            this.panelLeftRight.ResumeLayout(false);
            this.tabelLayoutLeft.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolStripMenuItem cCopy;
        public System.Windows.Forms.ToolStripMenuItem cPaste;
        /// <summary>
        /// Context menu passed to every text input that IndexView.AddTextBox creates.
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip contextManagerIndex;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Created by the designer inside components, replaced by InitializeNotifyIcon and exposed
        /// through the NotifyIcon property.
        /// </summary>
        private System.Windows.Forms.NotifyIcon _notifyIcon;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelForm;
        private System.Windows.Forms.Panel panelMiddle;
        /// <summary>
        /// Viewer shared with callers through the ImagePreview property. It supplies page
        /// selection, the OCR layout of the current page and the document to send.
        /// </summary>
        private ImagePreview imagePreview;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panelLeftRight;
        private System.Windows.Forms.TableLayoutPanel tabelLayoutLeft;
        /// <summary>
        /// Holds the generated index inputs. Several methods read its children by position, so the
        /// order in which IndexView adds controls matters.
        /// </summary>
        public System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnNext;
        #endregion

        /// <summary>
        /// Give a host access to the designer buttons and the viewer. Setting one replaces only the
        /// field, not the control already placed in the layout.
        /// </summary>
        public Button BtnNext { get => btnNext; set => btnNext = value; }
        public Button BtnDelete { get => btnDelete; set => btnDelete = value; }
        public ImagePreview ImagePreview { get => imagePreview; set => imagePreview = value; }
    }
}
