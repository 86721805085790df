/*
 * Builds the index-entry form on a parent control one row at a time: each AddTextBox or
 * AddComboBox call places a wrapped label, a mandatory asterisk, an input control and a type image
 * at running coordinates, then moves those coordinates down for the next row, so rows appear in
 * call order. Masked text boxes get key, click and drop handlers that manage a leading '+' or '-'
 * in numeric masks and decide where the caret lands. Combo boxes are either single lists or, in
 * fixed-depth mode, a chain linked by Tag strings and by the index list kept in _listOfIndex, so
 * choosing an item in one combo reloads and enables the next. The static cmb field records the
 * combo last clicked or typed in, and FillComboBoxValue writes into it from outside.
 * defineCultureSeparators replaces the thread culture that later date formatting and date masks
 * rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using OPI;
using System.Globalization;
using System.Threading;
using DRADEZA;
using CustomComboBox;

namespace OBSPluginProcessingIndexManagerPro
{
    /// <summary>
    /// Holds the layout cursor and the controls of the row being built; one instance lays out many
    /// rows, so its position fields carry state from one Add call to the next.
    /// </summary>
    public class IndexView
    {
        /// <summary>
        /// Tab index for the next input control; each Add method assigns it and then increments it,
        /// so tab order follows call order.
        /// </summary>
        public int indexcontrol;
        public string namecontrol = "";
        public string typecontrol = "";
        /// <summary>
        /// Labels sit at X 5 and inputs at X 100; both Y values start at 50 and grow by 30 per row,
        /// plus extra pixels when a label wraps onto several lines.
        /// </summary>
        public int locationLabelX = 5;
        public int locationLabelY = 50;
        public int locationTextX = 100;
        public int locationTextY = 50;
        /// <summary>
        /// Maximum characters per label line, counting the space after each word; captions longer
        /// than this go through CreateMultilineText.
        /// </summary>
        private int maxLineLength = 13;
        /// <summary>
        /// Line count of the label being built; the Add methods reset it to 1, the wrapping methods
        /// raise it, and it drives the extra vertical offset of the row.
        /// </summary>
        private int labelLineNumber = 1;
        /// <summary>
        /// Size given to every masked text box; the image column is placed just past its 240-pixel
        /// width.
        /// </summary>
        public System.Drawing.Size size;
        /// <summary>
        /// Refers to the text box of the most recent row only; each AddTextBox call replaces it
        /// with a new control.
        /// </summary>
        public MaskedTextBox textBox = new MaskedTextBox();
        public CustomComboBox.CustomComboBox comboBox;
        private ToolTip toolTip = new ToolTip();
        public Label label;
        /// <summary>
        /// Set by defineCultureSeparators from a date mask; keeps its previous value when the mask
        /// is not one of the listed forms.
        /// </summary>
        public char separatorDate = ' ';
        /// <summary>
        /// Filled from the culture's number decimal separator when defineCultureSeparators sees a
        /// Decimal index.
        /// </summary>
        private string decimalSeparator = ".";
        /// <summary>
        /// Characters that textBox_Click treats as trailing separators when deciding where to put
        /// the caret.
        /// </summary>
        private List<char> separators = new List<char> { '/', '-', '.', ',', '_','%' };
        /// <summary>
        /// Points to the image of the latest row only; earlier images stay in the parent's control
        /// collection.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox;
        /// <summary>
        /// Whether date text boxes start with today's date; true unless the preference read in the
        /// constructor says otherwise.
        /// </summary>
        public bool prefillDate = true;
        /// <summary>
        /// Names of single-list combos whose click opens the frmFillIndexList dialog; these combos
        /// are left without a DataSource.
        /// </summary>
        private List<string> ListIncludeItem;
        /// <summary>
        /// Names of combos created with IncludeAllPath; ComboBoxClick passes membership as a flag
        /// to the dialog.
        /// </summary>
        private List<string> ListIncludeAllPath;
        /// <summary>
        /// Entries are a combo name followed by its separator, such as "Dept-", so ComboBoxClick
        /// can test the separator with a single Contains call.
        /// </summary>
        private List<string> ListSeparator;
        /// <summary>
        /// Shared by all combo tooltip handlers; each one resets the delays before setting the
        /// text.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Static, so it is shared by every IndexView: it holds the combo last clicked or typed in,
        /// and FillComboBoxValue and the single-list tooltip handlers act on it rather than on
        /// their sender.
        /// </summary>
        private static CustomComboBox.CustomComboBox cmb;
        /// <summary>
        /// Full index list, stored only by the fixed-depth branch of AddComboBox; the chain
        /// handlers search it for SubListIndex entries whose PARENT_LIST_NAME names the root combo.
        /// </summary>
        List<DRADEZA.Index> _listOfIndex;
        public IndexView()
        {
            // Text boxes take this size; combo boxes are given no explicit size and keep their own
            // default.
            size = new Size(240, 30);
            ListIncludeItem = new List<string>();
            ListIncludeAllPath = new List<string>();
            ListSeparator = new List<string>();
            // Runs at construction so prefillDate is settled before the first AddTextBox call.
            LoadPreFillIndexDateOption();
        }
        private void IndicationFormat(object sender, EventArgs e)
        {
        }
        private void LoadPreFillIndexDateOption()
        {
            try
            {
                // Boolean.Parse accepts only "True" or "False" in any letter case; a missing key
                // or any other text throws, the catch logs it, and prefillDate keeps its default
                // of true.
                prefillDate = Boolean.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_PREFILL_DATE_INDEX));
            }
            catch (Exception exp)
            {
                LogFileManager.Error(OBSConst.PREF_OBS_PREFILL_DATE_INDEX + " key not exists in PreferenceFile", this.GetType(), exp);
            }
        }
        #region Text

        /// <summary>
        /// Adds one masked text box row at the current layout position and advances the position
        /// for the next row; this overload also fills today's date into date fields when prefill is
        /// on.
        /// </summary>
        public void AddTextBox(string textcaption, Control parent, ContextMenuStrip c, string mask, string tooltips, TheIndexTypes typeIndex, bool mandatory)
        {
            // Reset so the wrap offset applied below reflects only this row's caption.
            labelLineNumber = 1;
            label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(locationLabelX, locationLabelY);
            label.Parent = parent;
            label.Name = textcaption;
            label.UseMnemonic = false;
            // The label's Y moves on now, while the text box below still uses locationTextY, which
            // moves only at the end of the method.
            locationLabelY += 30;
            // The asterisk goes 20 pixels left of the input at the same Y; AddMandatoryLabel draws
            // one even for optional fields.
            AddMandatoryLabel(parent, locationTextX, locationTextY, mandatory);
            textBox = new MaskedTextBox();
            textBox.Height = 30;
            textBox.Width = 240;
            textBox.Name = textcaption;
            
            textBox.AsciiOnly = false;
            textBox.AllowDrop = true;
            textBox.TabIndex = indexcontrol;
            //Ajout du context menu au niveau du text box
            textBox.ContextMenuStrip = new ContextMenuStrip();
            textBox.ContextMenuStrip = c;
            // The mask is set before any prefilled text so the date is fitted into the mask
            // positions.
            textBox.Mask = mask;
            // The date format is picked by matching the tooltip string exactly; any other tooltip
            // leaves prefilledDate empty.
            if (typeIndex == TheIndexTypes.Date)
            {
                string prefilledDate = "";
                if (prefillDate)
                {
                    switch (tooltips)
                    {
                        case "Date(jj/mm/aaaa)":
                            // In a .NET custom date format, '/' is replaced by the current
                            // culture's date separator, so the output follows whatever
                            // defineCultureSeparators last set on the thread.
                            prefilledDate = DateTime.Today.ToString("dd/MM/yyyy");
                            break;
                        case "Date(jj/mm/aa)":
                            prefilledDate = DateTime.Today.ToString("dd/MM/yy");
                            break;
                        case "Date(DD/MM/YYYY)":
                            prefilledDate = DateTime.Today.ToString("dd/MM/yyyy");
                            break;
                        case "Date(YYYY-MM-DD)":
                            prefilledDate = DateTime.Today.ToString("yyyy-MM-dd");
                            break;
                        case "Date(dd.mm.(yy)yy)":
                            prefilledDate = DateTime.Today.ToString("dd.MM.yy");
                            break;
                        case "Date(dd.mm.yyyy)":
                            prefilledDate = DateTime.Today.ToString("dd.MM.yyyy");
                            break;
                    }
                    // Runs whenever prefill is on, so an unmatched tooltip assigns an empty string
                    // to the box.
                    textBox.Text = prefilledDate;
                }
            }
            // A space as prompt makes unfilled positions look blank, and textBox_Click skips
            // trailing spaces when it places the caret.
            textBox.PromptChar = ' ';
            textBox.SelectionStart = 0;
            //TextBox events
            textBox.Click += new EventHandler(this.textBox_Click);
            // The three key handlers return at once for an empty mask, so plain boxes only get the
            // caret placement of textBox_Click and the drop handler.
            textBox.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
            textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            textBox.KeyUp += new KeyEventHandler(this.textBox_KeyUp);
            textBox.SuspendLayout();
            // With SkipLiterals on, typing a literal such as a separator at a literal position
            // moves past it instead of being rejected.
            textBox.SkipLiterals = true;
            textBox.Size = size;
            textBox.TextAlign = HorizontalAlignment.Left;
            textBox.AllowDrop = true;
            textBox.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            textBox.Location = new System.Drawing.Point(locationTextX, locationTextY);
            textBox.Parent = parent;
            // The image is placed at the row's Y before any wrap offset is added, so it stays
            // level with the unshifted row.
            DisplayImageIndex(typeIndex.ToString(), parent);
            // CreateMultilineText also moves both Y counters down by 7 pixels per label line and
            // sets labelLineNumber for the check below.
            if (textcaption.Length > maxLineLength) label.Text = CreateMultilineText(textcaption);
            else label.Text = textcaption;
            // For a two-line label, (2-1)*7/2 is 3 in integer arithmetic, so the box drops 3
            // pixels; with CreateMultilineText's 14 and the 30 below, the next row starts 47
            // pixels lower instead of 30.
            if (labelLineNumber > 1)
            {
                textBox.Location = new System.Drawing.Point(textBox.Location.X, textBox.Location.Y + (labelLineNumber - 1) * 7 / 2);
                locationTextY += (labelLineNumber - 1) * 7 / 2;
                locationLabelY += (labelLineNumber - 1) * 7 / 2;
            }
            // Base row pitch of 30 pixels, shared by labels and inputs.
            locationTextY += 30;
            indexcontrol++;
        }

        /// <summary>
        /// After the key is processed, edits the mask itself for Delete in a numeric mask that
        /// begins with '+' or '-', so the sign is removed as a mask literal rather than as typed
        /// text.
        /// </summary>
        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                string mask = (sender as MaskedTextBox).Mask;

                if (string.IsNullOrEmpty(mask))
                {
                    return;
                }

                // Index of a leading sign in the mask: 0 when the mask starts with '-' or '+',
                // otherwise -1; a sign at any other position is not considered.
                int sign = -1;

                if ((sender as MaskedTextBox).Mask.IndexOf("-") == 0)
                {
                    sign = (sender as MaskedTextBox).Mask.IndexOf("-");
                }
                else if ((sender as MaskedTextBox).Mask.IndexOf("+") == 0) sign = (sender as MaskedTextBox).Mask.IndexOf("+");
                int selectionStart = (sender as MaskedTextBox).SelectionStart;
                string concernedText = (sender as MaskedTextBox).Text.ToString();
                // Applies only to masks with '#' positions and no 'a' or '/' characters, which
                // leaves out alphanumeric and date masks.
                if (e.KeyCode == Keys.Back && mask.IndexOf("#") >= 0
                                           && mask.IndexOf("a") < 0
                                           && mask.IndexOf("/") < 0 && sign >= 0
                                           && selectionStart > 0)
                {
                    if (selectionStart == sign)
                    {
                        (sender as MaskedTextBox).Mask = (sender as MaskedTextBox).Mask.Remove(sign, 1);
                        (sender as MaskedTextBox).SelectionStart = selectionStart;
                        e.Handled = true;

                    }
                    else if (selectionStart < sign)
                    {
                        (sender as MaskedTextBox).Mask = (sender as MaskedTextBox).Mask.Remove(selectionStart, 1);
                        (sender as MaskedTextBox).Mask += "#";
                        (sender as MaskedTextBox).SelectionStart = selectionStart;

                    }
                }
                // Example with mask "-####": Delete with the caret at 1, just after the sign,
                // removes it, giving "####" with the caret at 0; with the caret at 0 the sign is
                // removed and a '#' appended, giving "#####".
                if (e.KeyCode == Keys.Delete && mask.IndexOf("#") >= 0
                                           && mask.IndexOf("a") < 0
                                           && mask.IndexOf("/") < 0 && sign <= 0
                                           && selectionStart <= sign + 1)
                {
                    if (selectionStart == sign + 1)
                    {
                        (sender as MaskedTextBox).Mask = (sender as MaskedTextBox).Mask.Remove(sign, 1);
                        (sender as MaskedTextBox).SelectionStart = sign;

                    }
                    else
                    {
                        (sender as MaskedTextBox).Mask = (sender as MaskedTextBox).Mask.Remove(selectionStart, 1);
                        (sender as MaskedTextBox).Mask += "#";
                        (sender as MaskedTextBox).SelectionStart = selectionStart;
                    }
                    e.Handled = true;
                }

            }
            catch (Exception exp)
            {
                // Errors are logged and the key is otherwise left to the control's normal
                // handling.
                LogFileManager.Error("", this.GetType(), exp);
            }
        }

        /// <summary>
        /// Before the control acts on a key, marks Backspace at or just after the leading sign and
        /// Delete on the sign as handled, so the control's own deletion is skipped; the mask change
        /// for Delete then happens in textBox_KeyUp.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                string mask = (sender as MaskedTextBox).Mask;

                if (string.IsNullOrEmpty(mask))
                {
                    return;
                }

                int sign = -1;

                if ((sender as MaskedTextBox).Mask.IndexOf("-") == 0)
                {
                    sign = (sender as MaskedTextBox).Mask.IndexOf("-");
                }
                else if ((sender as MaskedTextBox).Mask.IndexOf("+") == 0) sign = (sender as MaskedTextBox).Mask.IndexOf("+");
                int selectionStart = (sender as MaskedTextBox).SelectionStart;
                string concernedText = (sender as MaskedTextBox).Text.ToString();
                // With mask "-####" (sign 0) Backspace is stopped at caret 0 or 1; with no sign
                // (-1) only at caret 0.
                if (e.KeyCode == Keys.Back && mask.IndexOf("#") >= 0
                                           && mask.IndexOf("a") < 0
                                           && mask.IndexOf("/") < 0 && sign <= 0
                                           && selectionStart <= sign + 1)
                {


                    e.Handled = true;
                }
                // Delete is stopped only with the caret on the sign itself at index 0; without a
                // sign the test selectionStart <= -1 cannot pass.
                if (e.KeyCode == Keys.Delete && mask.IndexOf("#") >= 0
                                           && mask.IndexOf("a") < 0
                                           && mask.IndexOf("/") < 0 && sign <= 0
                                           && selectionStart <= sign)
                {

                    e.Handled = true;
                }
                // End puts the caret at the length of the current Text, which is where
                // textBox_Click also sends it for text without trailing separators.
                if (e.KeyCode == Keys.End)
                {
                    (sender as MaskedTextBox).SelectionStart = (sender as MaskedTextBox).Text.Length;
                    e.Handled = true;
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        /// <summary>
        /// Replaces the whole text with the dropped text; the mask then decides which of its
        /// characters are kept.
        /// </summary>
        private void textBox_DragDrop(object sender, DragEventArgs e)
        {
            string concernedText = (string)e.Data.GetData(DataFormats.Text).ToString();
            ((MaskedTextBox)sender).Text = concernedText;


        }
        /// <summary>
        /// Typing '-' or '+' with the caret at the start of a numeric mask inserts that sign as the
        /// mask's first character, the counterpart of the removal in textBox_KeyUp.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {

                MaskedTextBox mtb = (MaskedTextBox)sender;

                string concretMask = mtb.Mask;

                if (string.IsNullOrEmpty(concretMask))
                {
                    return;
                }
                string concernedText = mtb.Text;
                int sign = -1;

                if ((sender as MaskedTextBox).Mask.IndexOf("-") == 0)
                {
                    sign = (sender as MaskedTextBox).Mask.IndexOf("-");
                }
                else if ((sender as MaskedTextBox).Mask.IndexOf("+") == 0) sign = (sender as MaskedTextBox).Mask.IndexOf("+");
                int endPos = mtb.Text.Length;
                // Requires existing text, a caret inside the mask, '#' positions and no 'a' or
                // '/', the same mask filter the other key handlers use.
                if (concernedText.Length > 0
                    && ((MaskedTextBox)sender).SelectionStart < concretMask.Length
                    && concretMask.IndexOf("#") >= 0
                    && concretMask.IndexOf("a") < 0
                    && concretMask.IndexOf("/") < 0
                    && sign <= 0)
                {
                    // Example: mask "####" holding "12" and '-' typed at caret 0: the mask becomes
                    // "-####" and the caret moves to just after the '-' in the new text.
                    if (e.KeyChar == '-' || e.KeyChar == '+')
                    {
                        char kekey = e.KeyChar;
                        // move the select position
                        if (((MaskedTextBox)sender).SelectionStart == 0)
                        {
                            ((MaskedTextBox)sender).Mask = ((MaskedTextBox)sender).Mask.Insert(((MaskedTextBox)sender).SelectionStart, kekey.ToString());
                            ((MaskedTextBox)sender).SelectionStart = ((MaskedTextBox)sender).Text.IndexOf(kekey) + 1;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The log message carries the box name so the failing field can be found.
                LogFileManager.Error("Erreur est survenue lors de keyPress dans le MaskedTextBox : " + (sender as MaskedTextBox).Name, this.GetType(), exp);
            }
        }
        /// <summary>
        /// On click the caret goes to the end of the text, or, when the text ends in separators or
        /// spaces, to the first character of that trailing run.
        /// </summary>
        private void textBox_Click(object sender, EventArgs e)
        {
            ((MaskedTextBox)sender).SelectionStart = 0;
            try
            {


                // Empty text leaves the caret at 0, set just above.
                if (((MaskedTextBox)sender).Text.Length == 0) return;
                if (!separators.Contains(((MaskedTextBox)sender).Text[((MaskedTextBox)sender).Text.Length - 1]))
                {
                    ((MaskedTextBox)sender).SelectionStart = ((MaskedTextBox)sender).Text.Length;
                }
                else
                {
                    // Example: text "12-" ends with '-', so the loop sets the caret to 2 and stops
                    // at '2'; text "12" gets the caret at 2 from the branch above instead.
                    for (int i = ((MaskedTextBox)sender).Text.Length - 1; i >= 0 && (separators.Contains(((MaskedTextBox)sender).Text[i]) || ((MaskedTextBox)sender).Text[i] == ' '); i--)
                    {
                        ((MaskedTextBox)sender).SelectionStart = i;
                    }

                }
            }

            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        #endregion
        #region Combo



        /// <summary>
        /// on change de valeur dans la combobox
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts on the static cmb, not on sender, so it does nothing until some combo has
                // been clicked or typed in.
                if (cmb == null) return;

                //ToolTip
                toolTip1.AutoPopDelay = 5000;
                // Zero delays show the tooltip at once; AutoPopDelay hides it after 5000 ms.
                toolTip1.InitialDelay = 0;
                toolTip1.ReshowDelay = 0;
                // SelectedText is the highlighted part of the edit text, so this tooltip can be
                // empty even with an item chosen; the value-changed handler uses Text instead.
                toolTip1.ShowAlways = false;

                // Set up the ToolTip text for the commobox.
                toolTip1.SetToolTip(cmb, cmb.SelectedText);
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }

        }

        /// <summary>
        /// on change de valeur dans la combobox
        /// </summary>
        private void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Same as the handler above, but the tooltip shows cmb.Text, the text currently
                // displayed.
                if (cmb == null) return;

                //ToolTip
                toolTip1.AutoPopDelay = 5000;
                toolTip1.InitialDelay = 0;
                toolTip1.ReshowDelay = 0;
                toolTip1.ShowAlways = false;

                // Set up the ToolTip text for the commobox.
                toolTip1.SetToolTip(cmb, cmb.Text);
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        /// <summary>
        /// cette methode recupere les sous listes d'un fichier d'index (cas des profondeurs)
        /// </summary>
        private void comboBox_SelectedValueChanged_fixed_depth(object sender, EventArgs e)
        {
            // Wired to TextChanged of chain combos: when the text is emptied while the selected
            // item is the placeholder with ID -1, every chain combo from the next one onward is
            // unbound, and the next one is rebound to this combo's items minus that placeholder.
            try
            {
                CustomComboBox.CustomComboBox cmb = sender as CustomComboBox.CustomComboBox;
                // This local cmb hides the static field, so the handler works on its sender.
                if (cmb == null) return;

                //ToolTip
                toolTip1.AutoPopDelay = 5000;
                toolTip1.InitialDelay = 0;
                toolTip1.ReshowDelay = 0;
                toolTip1.ShowAlways = false;
                // Set up the ToolTip text for the commobox.
                toolTip1.SetToolTip(cmb, cmb.Text);
                // Chain combos carry a Tag only once set up: the root holds its list id, such as
                // "7", and each loaded sublist holds its sublist id and root name, such as
                // "12-Region"; an untagged combo is skipped.
                if (cmb.Tag != null && !string.IsNullOrEmpty(cmb.Tag.ToString()))
                {
                    List<DRADEZA.Index> indexes = new List<Index>();
                    string[] temp = cmb.Tag.ToString().Split('-');

                    // A Tag without '-' marks the root, whose sublists are the SubListIndex
                    // entries naming it as PARENT_LIST_NAME; the first of them in _listOfIndex
                    // order is the next combo.
                    if (temp.Length == 1)
                    {
                        indexes = this._listOfIndex.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(cmb.Name));
                        List<DRADEZA.DBITEM> comboItems = null;
                        // The current items are copied so the placeholder can be dropped without
                        // changing this combo's own list.
                        foreach (DRADEZA.DBITEM dbitem in cmb.Items)
                        {
                            if (comboItems == null) comboItems = new List<DBITEM>();
                            comboItems.Add(dbitem);
                        }
                        //on recupere la premiere combo
                        CustomComboBox.CustomComboBox first = new CustomComboBox.CustomComboBox();

                        //load it
                        first.FormattingEnabled = true;
                        first.DropDown += new EventHandler(this.comboBox_DropDown);
                        first.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                        first.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                        bool isAValue = false; bool valueChanged = false;
                        // Walks the siblings in collection order, which is the order AddComboBox
                        // added them; from the first sublist onward every sublist combo of this
                        // root is unbound.
                        foreach (System.Windows.Forms.Control c in cmb.Parent.Controls)
                        {
                            if (indexes.Count > 0 && c.Name == indexes[0].Name)
                                if (c is CustomComboBox.CustomComboBox)
                                {
                                    // Only the placeholder state counts: selected item ID -1 with
                                    // empty SelectedText. Example: items [(-1,"old"),(3,"A")]
                                    // become [(3,"A")] for the next combo.
                                    if (cmb.SelectedItem != null && ((DRADEZA.DBITEM)cmb.SelectedItem).ID == -1 && cmb.SelectedText == string.Empty)
                                    {
                                        comboItems.RemoveAt(0);
                                        valueChanged = true;
                                        first = (CustomComboBox.CustomComboBox)c;
                                    }
                                    else valueChanged = false;
                                    isAValue = true;
                                }
                            if (isAValue)
                                if (c is CustomComboBox.CustomComboBox && indexes.Exists(idx => idx.Name == c.Name))
                                {
                                    ((CustomComboBox.CustomComboBox)c).DataSource = null;
                                }
                        }
                        // SelectedIndex -1 leaves the rebound combo with nothing chosen after
                        // binding.
                        if (valueChanged)
                        {
                            first.DataSource = comboItems;
                            first.ValueMember = "ID";
                            first.DisplayMember = "NAME";
                            first.SelectedIndex = -1;

                        }
                        // loading done
                    }
                    else
                    {
                        // For a sublist combo the root name is the Tag's second part, and the next
                        // combo is the entry after this one in the root's sublist order; for the
                        // last sublist name_idx stays null, no sibling matches and nothing is
                        // rebound.
                        indexes = this._listOfIndex.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(temp[1]));

                        //on recupere l'index le la combo ajusquent
                        string name_idx = null;
                        for (int y = 0; y < indexes.Count; y++)
                        {
                            if (indexes[y].Name.Equals(cmb.Name) && y + 1 < indexes.Count) name_idx = indexes[y + 1].Name;
                        }

                        //on recupere les elements de la combo
                        List<DRADEZA.DBITEM> comboItems = null;

                        foreach (DRADEZA.DBITEM dbitem in cmb.Items)
                        {
                            if (comboItems == null) comboItems = new List<DBITEM>();
                            comboItems.Add(dbitem);
                        }
                        //on recupere la deuxieme combo
                        CustomComboBox.CustomComboBox second = new CustomComboBox.CustomComboBox();

                        //load it
                        second.FormattingEnabled = true;
                        second.DropDown += new EventHandler(this.comboBox_DropDown);
                        second.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                        second.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);

                        bool isAValue = false; bool valueChanged = false;
                        // Same walk as in the root case, but the rebuild starts at the combo that
                        // follows this one.
                        foreach (System.Windows.Forms.Control c in cmb.Parent.Controls)
                        {
                            if (c.Name == name_idx && c is CustomComboBox.CustomComboBox)
                            {
                                if (cmb.SelectedItem != null && ((DRADEZA.DBITEM)cmb.SelectedItem).ID == -1 && cmb.SelectedText == string.Empty)
                                {
                                    comboItems.RemoveAt(0);
                                    valueChanged = true;
                                    second = (CustomComboBox.CustomComboBox)c;
                                }
                                else valueChanged = false;
                                isAValue = true;
                            }
                            if (isAValue)
                                if (c is CustomComboBox.CustomComboBox && indexes.Exists(idx => idx.Name == c.Name))
                                {
                                    ((CustomComboBox.CustomComboBox)c).DataSource = null;
                                }
                        }
                        if (valueChanged)
                        {
                            second.DataSource = comboItems;
                            second.ValueMember = "ID";
                            second.DisplayMember = "NAME";
                            second.SelectedIndex = -1;

                        }
                        // loading done

                    }
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        /// <summary>
        /// Gere l'affichage de chaque option dont la profondeur est fixe
        /// </summary>
        private void comboBox_SelectedIndexChanged_fixed_depth(object sender, EventArgs e)
        {
            // Wired to SelectedIndexChanged of chain combos: loads the next combo with the items
            // of the chosen item's sublist, unbinds all later chain combos, tags the next combo
            // with the sublist id and root name, and enables it.
            try
            {
                //ToolTip
                toolTip1.AutoPopDelay = 5000;
                toolTip1.InitialDelay = 0;
                toolTip1.ReshowDelay = 0;
                toolTip1.ShowAlways = false;
                // A local cmb again, so the sender is used rather than the static field.
                CustomComboBox.CustomComboBox cmb = sender as CustomComboBox.CustomComboBox;
                if (cmb != null)
                {
                    // Set up the ToolTip text for the commobox.
                    toolTip1.SetToolTip(cmb, cmb.SelectedText);
                    // A combo without a Tag, such as a sublist not yet loaded, makes ToString
                    // throw here; the catch logs it and nothing is loaded.
                    if (!string.IsNullOrEmpty(cmb.Tag.ToString()))
                    {
                        List<DRADEZA.Index> indexes = new List<Index>();
                        string[] temp = cmb.Tag.ToString().Split('-');
                        if (temp.Length == 1)
                        {
                            // Root case: the first SubListIndex entry naming this combo as parent
                            // is the one to load. With nothing selected, SelectedItem is null, the
                            // ID read on the next line throws and the catch logs it.
                            indexes = this._listOfIndex.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(cmb.Name));
                            //on recupere les elements de la sous liste dont l'id parent est 0 (cas par default)
                            List<DRADEZA.DBITEM> items = DRADEZA.LISTDB.GetItemsOfList(DRADEZA.LISTDB.GetIdSubList((((DRADEZA.DBITEM)(cmb.SelectedItem)).ID)));
                            // Stays null unless the target combo already shows text; then it
                            // becomes a copy of items, possibly with that text added in front as a
                            // placeholder.
                            List<DRADEZA.DBITEM> comboItems = null;
                            //on recupere la premiere combo
                            CustomComboBox.CustomComboBox first = new CustomComboBox.CustomComboBox();

                            //load it
                            first.FormattingEnabled = true;
                            first.DropDown += new EventHandler(this.comboBox_DropDown);
                            first.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                            first.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                            bool isAValue = false;
                            foreach (System.Windows.Forms.Control c in cmb.Parent.Controls)
                            {
                                // The target's typed text is read in the same pass that later
                                // unbinds it, so the capture must come before the DataSource reset
                                // below.
                                if (indexes.Count > 0 && c.Name == indexes[0].Name && c is CustomComboBox.CustomComboBox)
                                {
                                    first = c as CustomComboBox.CustomComboBox;
                                    isAValue = true;
                                    #region Only for simulated editable
                                    if (!string.IsNullOrEmpty(c.Text))
                                    {
                                        if (comboItems == null) comboItems = new List<DRADEZA.DBITEM>(items);
                                        // Example: items [(4,"North"),(5,"South")] and target text
                                        // "West" give comboItems
                                        // [(-1,"West"),(4,"North"),(5,"South")]; target text
                                        // "North" matches an item, so no placeholder is added.
                                        if (items.Find(t => t.NAME == first.Text) == null)
                                            comboItems.Insert(0, new DRADEZA.DBITEM(-1, first.Text));
                                    }
                                    #endregion

                                }


                                // From the target onward every sublist combo of this root is
                                // unbound, and also disabled when the IsNotListEditable preference
                                // is false.
                                if (isAValue)
                                    if (c is CustomComboBox.CustomComboBox && indexes.Exists(idx => idx.Name == c.Name))
                                    {
                                        ((CustomComboBox.CustomComboBox)c).DataSource = null;
                                        // A missing or non-boolean preference makes Parse throw,
                                        // so the outer catch ends the reload before the target is
                                        // bound.
                                        if (!Boolean.Parse(PreferencesManager.GetValueOfAttribute("IsNotListEditable"))) c.Enabled = false;
                                    }
                            }
                            first.DataSource = items;
                            first.ValueMember = "ID";
                            first.DisplayMember = "NAME";
                            // comboItems is longer than items only when a placeholder was
                            // inserted; the combo then shows the typed text as item 0, otherwise
                            // it starts with nothing selected.
                            if (comboItems != null && items.Count < comboItems.Count)
                            {
                                first.DataSource = comboItems;
                                first.SelectedIndex = 0;
                            }
                            else first.SelectedIndex = -1;
                            comboItems = null;

                            // Example: choosing an item whose sublist id is 12 in root "Region"
                            // tags the next combo "12-Region", which the handlers read back by
                            // splitting on '-'.
                            first.Tag = DRADEZA.LISTDB.GetIdSubList((((DRADEZA.DBITEM)(cmb.SelectedItem)).ID)) + "-" + cmb.Name;
                            // The target is enabled even if the preference check in the loop
                            // disabled it.
                            if (!first.Enabled) first.Enabled = true;
                            // loading done
                        }
                        else
                        {
                            // Sublist case: the sublist set comes from the root name in temp[1],
                            // and name_idx is the entry after this combo in that set.
                            indexes = this._listOfIndex.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(temp[1]));

                            //on recupere l'index le la combo ajusquent
                            string name_idx = null;
                            for (int y = 0; y < indexes.Count; y++)
                            {
                                if (indexes[y].Name.Equals(cmb.Name) && y + 1 < indexes.Count) name_idx = indexes[y + 1].Name;
                            }

                            //on recupere les elements de la sous liste dont l'id parent est celui de cmb.SelectItem.ID
                            List<DRADEZA.DBITEM> items = DRADEZA.LISTDB.GetItemsOfList(DRADEZA.LISTDB.GetIdSubList((((DRADEZA.DBITEM)(cmb.SelectedItem)).ID)));
                            List<DRADEZA.DBITEM> comboItems = null;
                            //on recupere la deuxieme combo
                            CustomComboBox.CustomComboBox second = new CustomComboBox.CustomComboBox();

                            //load it
                            second.FormattingEnabled = true;
                            second.DropDown += new EventHandler(this.comboBox_DropDown);
                            second.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                            second.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                            bool isAValue = false;
                            foreach (System.Windows.Forms.Control c in cmb.Parent.Controls)
                            {
                                if (c.Name == name_idx && c is CustomComboBox.CustomComboBox)
                                {

                                    second = c as CustomComboBox.CustomComboBox;
                                    isAValue = true;
                                    #region Only for simulated editable
                                    if (!string.IsNullOrEmpty(c.Text))
                                    {
                                        if (comboItems == null) comboItems = new List<DRADEZA.DBITEM>(items);
                                        if (items.Find(t => t.NAME == second.Text) == null)
                                            comboItems.Insert(0, new DRADEZA.DBITEM(-1, second.Text));
                                    }
                                    #endregion
                                }
                                if (isAValue)
                                    if (c is CustomComboBox.CustomComboBox && indexes.Exists(idx => idx.Name == c.Name))
                                    {
                                        ((CustomComboBox.CustomComboBox)c).DataSource = null;
                                    }
                            }
                            second.DataSource = items;
                            second.ValueMember = "ID";
                            second.DisplayMember = "NAME";
                            if (comboItems != null && items.Count < comboItems.Count)
                            {
                                second.DataSource = comboItems;
                                second.SelectedIndex = 0;
                            }
                            else second.SelectedIndex = -1;
                            comboItems = null;

                            // The root name is carried forward unchanged, so every combo in the
                            // chain looks up the same sublist set.
                            second.Tag = DRADEZA.LISTDB.GetIdSubList((((DRADEZA.DBITEM)(cmb.SelectedItem)).ID)) + "-" + temp[1];

                            if (!second.Enabled) second.Enabled = true;
                            // loading done

                        }
                    }
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }

        /// <summary>
        /// Shows the current text as tooltip on hover and points autocomplete at the list items;
        /// comboBox_DropDown separately sets the autocomplete mode to None.
        /// </summary>
        private void comboBox_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                //ToolTip
                toolTip1.AutoPopDelay = 5000;
                toolTip1.InitialDelay = 0;
                toolTip1.ReshowDelay = 0;
                toolTip1.ShowAlways = false;
                CustomComboBox.CustomComboBox cmb = (CustomComboBox.CustomComboBox)sender;
                toolTip1.SetToolTip(cmb, cmb.Text);
                if (cmb.AutoCompleteSource != AutoCompleteSource.ListItems)
                    cmb.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }

        ///<summary>
        /// this methode is called if hierarchical_depth == FIXED, here we add subLists as subcontrols of the first list
        /// </summary>
        public void AddComboBox(List<DRADEZA.Index> indexes, string textcaption, Control parent, int idList, bool mandatory, bool includeAllItem, bool IncludeAllPath, string separator, bool fixedDepth, int depth, int maxDropDownItems)
        {
            // Fixed depth builds depth rows in one call: the root combo bound to list idList, then
            // one empty combo per sublist; otherwise a single combo row is built, bound to its
            // list unless includeAllItem is set.
            try
            {
                if (fixedDepth)
                {
                    _listOfIndex = indexes;
                    // Row i uses subLists[i-1], so depth may be at most the sublist count plus
                    // one; beyond that the index throws and the outer catch stops adding rows.
                    List<DRADEZA.Index> subLists = indexes.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(textcaption));

                    for (int i = 0; i < depth; i++)
                    {
                        labelLineNumber = 1;
                        label = new System.Windows.Forms.Label();
                        label.AutoSize = true;
                        label.Location = new System.Drawing.Point(locationLabelX, locationLabelY);
                        label.Parent = parent;
                        label.UseMnemonic = false;
                        AddMandatoryLabel(parent, locationTextX, locationTextY, mandatory);
                        locationLabelY += 30;
                        comboBox = new CustomComboBox.CustomComboBox();

                        comboBox.FormattingEnabled = true;
                        comboBox.MaxDropDownItems = maxDropDownItems;
                        comboBox.TabIndex = indexcontrol;

                        comboBox.Location = new System.Drawing.Point(locationTextX, locationTextY);

                        comboBox.DropDown += new EventHandler(this.comboBox_DropDown);
                        comboBox.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                        comboBox.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                        comboBox.Click += new EventHandler(this.ComboBoxClick);

                        comboBox.Parent = parent;

                        // SelectedIndexChanged loads the next combo in the chain; TextChanged
                        // handles an emptied placeholder.
                        comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged_fixed_depth);
                        comboBox.TextChanged += new EventHandler(comboBox_SelectedValueChanged_fixed_depth);
                        comboBox.MouseEnter += new EventHandler(this.comboBox_MouseEnter);

                        DisplayImageIndex("list", parent);
                        // In this branch captions are wrapped further down, so labelLineNumber is
                        // still 1 here and only CreateMultilineText's 7-pixel-per-line advance
                        // moves the next row.
                        if (labelLineNumber > 1)
                        {
                            comboBox.Location = new System.Drawing.Point(comboBox.Location.X, comboBox.Location.Y + (labelLineNumber - 1) * 7 / 2);
                            locationTextY += (labelLineNumber - 1) * 7 / 2;
                            locationLabelY += (labelLineNumber - 1) * 7 / 2;
                        }
                        locationTextY += 30;
                        indexcontrol++;

                        // Row 0 is the root: its Name and Tag let the chain handlers find it and
                        // its list id.
                        if (i == 0)
                        {
                            label.Name = textcaption;
                            comboBox.Name = textcaption;
                            // A Tag without '-' is what marks the root for the chain handlers.
                            comboBox.Tag = idList.ToString();

                            // Name is assigned before '&' is doubled, so lookups by name use the
                            // original caption.
                            textcaption = textcaption.Replace("&", "&&");

                            label.Text = textcaption.Length > maxLineLength ? this.CreateMultilineText(textcaption) : textcaption;
                            // The list id is read back from the Tag, so the bound list and the Tag
                            // always agree.
                            List<DRADEZA.DBITEM> items = DRADEZA.LISTDB.GetItemsOfList(Int32.Parse(comboBox.Tag.ToString()));
                            comboBox.DataSource = items;
                            comboBox.ValueMember = "ID";
                            comboBox.DisplayMember = "NAME";
                            try
                            {
                                // Binding a non-empty DataSource selects its first item, and -1
                                // starts the row empty; the chain handler attached above also runs
                                // on these selection changes.
                                comboBox.SelectedIndex = -1;
                            }
                            catch (Exception exp)
                            {
                                LogFileManager.Error("AddComboBox", this.GetType(), exp);
                            }
                        }
                        else
                        {
                            // on ne doit pas synchroniser les sous listes, donc leur combo seront disable (user case#3014)
                            if (!Boolean.Parse(PreferencesManager.GetValueOfAttribute("IsNotListEditable"))) comboBox.Enabled = false;
                            // Sublist rows get neither Tag nor items here; the chain handler tags
                            // and fills each one when the row above it gets a selection.
                            label.Name = subLists[i - 1].Name;
                            comboBox.Name = subLists[i - 1].Name;
                            textcaption = subLists[i - 1].Name.Replace("&", "&&");
                            label.Text = textcaption.Length > maxLineLength ? this.CreateMultilineText(textcaption) : textcaption;
                        }
                    }

                }
                else
                {
                    // Single-list rows get tooltip handlers only, with no chain loading.
                    labelLineNumber = 1;
                    label = new System.Windows.Forms.Label();
                    label.AutoSize = true;
                    label.Location = new System.Drawing.Point(locationLabelX, locationLabelY);
                    label.Parent = parent;
                    label.Name = textcaption;
                    label.UseMnemonic = false;
                    AddMandatoryLabel(parent, locationTextX, locationTextY, mandatory);
                    locationLabelY += 30;
                    comboBox = new CustomComboBox.CustomComboBox();

                    comboBox.FormattingEnabled = true;
                    comboBox.MaxDropDownItems = maxDropDownItems;
                    comboBox.Name = textcaption;
                    comboBox.Tag = idList.ToString();
                    comboBox.TabIndex = indexcontrol;

                    comboBox.Location = new System.Drawing.Point(locationTextX, locationTextY);

                    comboBox.DropDown += new EventHandler(this.comboBox_DropDown);
                    comboBox.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                    comboBox.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                    comboBox.Click += new EventHandler(this.ComboBoxClick);

                    comboBox.Parent = parent;

                    comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
                    comboBox.SelectedValueChanged += new EventHandler(comboBox_SelectedValueChanged);
                    comboBox.MouseEnter += new EventHandler(this.comboBox_MouseEnter);

                    DisplayImageIndex("list", parent);
                    //Add the control names in explorer of items to delete duplication
                    if (includeAllItem)
                        ListIncludeItem.Add(comboBox.Name);
                    // Example: name "Dept" with separator "-" stores "Dept-", so ComboBoxClick
                    // passes "-" as delimiter; any other separator leads to "_".
                    if (IncludeAllPath)
                    {
                        ListIncludeAllPath.Add(comboBox.Name);
                        ListSeparator.Add(comboBox.Name + separator);
                    }
                    textcaption = textcaption.Replace("&", "&&");
                    label.Text = textcaption.Length > maxLineLength ? this.CreateMultilineText(textcaption) : textcaption;
                    if (labelLineNumber > 1)
                    {
                        comboBox.Location = new System.Drawing.Point(comboBox.Location.X, comboBox.Location.Y + (labelLineNumber - 1) * 7 / 2);
                        locationTextY += (labelLineNumber - 1) * 7 / 2;
                        locationLabelY += (labelLineNumber - 1) * 7 / 2;
                    }
                    locationTextY += 30;
                    indexcontrol++;
                    // includeAllItem combos stay unbound, which leaves their Items open to
                    // FillComboBoxValue, since Items cannot be changed while a DataSource is set.
                    if (!includeAllItem)
                    {
                        List<DRADEZA.DBITEM> items = DRADEZA.LISTDB.GetItemsOfList(Int32.Parse(comboBox.Tag.ToString()));
                        comboBox.DataSource = items;
                        comboBox.ValueMember = "ID";
                        comboBox.DisplayMember = "NAME";
                    }
                    try
                    {
                        comboBox.SelectedIndex = -1;
                    }
                    catch (Exception exp)
                    {
                        LogFileManager.Error("AddComboBox", this.GetType(), exp);
                    }

                }
            }
            catch (Exception exp)
            {
                // Failures are logged; controls already added for this call stay on the parent.
                LogFileManager.Error("", typeof(IndexView), exp);
            }
        }


        /// <summary>
        /// cette methode est destinée pour la gestion des key down dans la combobox
        /// </summary>
        private void comboBox_Keydown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter closes the open list.
                if (e.KeyCode == Keys.Return)
                {
                    //On annule le drop down de la combobox
                    (sender as CustomComboBox.CustomComboBox).DroppedDown = false;
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", typeof(IndexView), exp);
            }
        }
        /// <summary>
        /// cette methode est destinée pour la gestion des KeyPress dans la combobox
        /// </summary>
        private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing also sets the static cmb, so FillComboBoxValue and the single-list tooltip
            // handlers act on this combo from now on.
            cmb = sender as CustomComboBox.CustomComboBox;
            if (cmb != null)
            {
                // Enter ('\r', key code 13) closes the list; any other key opens it so matching
                // entries are visible while typing.
                if (e.KeyChar == Convert.ToChar(Keys.Return))
                {
                    ((CustomComboBox.CustomComboBox)cmb).DroppedDown = false;
                    return;
                }
                //Ce code accelère la recherche d'une element dans la combobox
                ((CustomComboBox.CustomComboBox)cmb).DroppedDown = true;
            }

        }
        /// <summary>
        /// Cette methode est destinée pour le click sur la combobox
        /// </summary>
        private void ComboBoxClick(object sender, EventArgs e)
        {
            try
            {
                // Clicking records the combo in the static cmb before anything else.
                cmb = sender as CustomComboBox.CustomComboBox;
                if (cmb != null)
                {
                    //delimiter la sous sous chaine ou la sous chaine a inserer
                    string delimiter = ListSeparator.Contains(cmb.Name + "-") ? "-" : "_";
                    //Ajout de a comboBox.Name dans une list pour eviter la répétition dans la fenetre d'exploration
                    if (ListIncludeItem.Contains(cmb.Name))
                    {
                        // The dialog receives the list id from the Tag, the combo name, both
                        // include flags and the delimiter.
                        frmFillIndexList theList = new frmFillIndexList(cmb.Tag.ToString(), cmb.Name, ListIncludeItem.Contains(cmb.Name), ListIncludeAllPath.Contains(cmb.Name), delimiter);
                        theList.StartPosition = FormStartPosition.Manual;
                        // The offsets come from the combo's position inside its parent, while a
                        // form with StartPosition Manual takes Location in screen coordinates.
                        int positionX = cmb.Location.X + 850;
                        int positionY = cmb.Location.Y + 50;
                        theList.Location = new Point(positionX, positionY);
                        // Pulls the dialog up so its bottom lines up with the parent's height.
                        // Example: parent height 600, positionY 550, dialog height 300 gives Y 550
                        // + (600 - 550 - 300) = 300.
                        if (positionY + theList.Height > cmb.Parent.Height) theList.Location = new Point(positionX, positionY + (cmb.Parent.Height - positionY - theList.Height));
                        // ShowDialog blocks until the dialog closes, so the tooltip refresh below
                        // runs only afterwards.
                        theList.ShowDialog();
                    }
                }
                // The tooltip refresh from the static cmb also runs for combos that are not in
                // ListIncludeItem.
                comboBox_SelectedIndexChanged(cmb, e);
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }

        /// <summary>
        /// Remplir la combo de choix dans le cas de l'indexage par explorer ou rechercher l'element cliqué
        /// </summary>
        /// <param name="listIndexValue"></param>
        public static void FillComboBoxValue(string listIndexValue)
        {
            // Works on the static cmb, so some combo must have been clicked or typed in first;
            // Items.Clear throws on a combo with a DataSource, so only unbound combos can take the
            // value, which becomes the single, selected item.
            cmb.Items.Clear();
            cmb.Items.Add(listIndexValue);
            cmb.SelectedIndex = 0;
        }

        private void comboBox_DropDown(object sender, EventArgs e)
        {

            ((CustomComboBox.CustomComboBox)sender).AutoCompleteMode = AutoCompleteMode.None;
            // Autocomplete is switched off while the list is open, and UpdateDropDownWidth sizes
            // the list to its widest item.
            UpdateDropDownWidth((CustomComboBox.CustomComboBox)sender);
            try
            {
                // Proceeds only for a tagged combo whose item 0 is a placeholder with ID -1 that
                // no longer matches the displayed text.
                if (((CustomComboBox.CustomComboBox)sender).Items.Count > 0 && (((CustomComboBox.CustomComboBox)sender).Items[0] as DRADEZA.DBITEM).ID == -1 &&
                   ((CustomComboBox.CustomComboBox)sender).Text != (((CustomComboBox.CustomComboBox)sender).Items[0] as DRADEZA.DBITEM).NAME &&
                   !string.IsNullOrEmpty(((CustomComboBox.CustomComboBox)sender).Tag.ToString()))
                {
                    List<DRADEZA.Index> indexes = new List<Index>();
                    string[] temp = ((CustomComboBox.CustomComboBox)sender).Tag.ToString().Split('-');

                    // Root case: the target is the first sublist of this combo, as in the other
                    // chain handlers.
                    if (temp.Length == 1)
                    {
                        indexes = this._listOfIndex.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(((CustomComboBox.CustomComboBox)sender).Name));
                        List<DRADEZA.DBITEM> comboItems = null;
                        //on recupere les elements de la premiere combo
                        foreach (DRADEZA.DBITEM dbitem in ((CustomComboBox.CustomComboBox)sender).Items)
                        {
                            if (comboItems == null) comboItems = new List<DBITEM>();
                            comboItems.Add(dbitem);
                        }

                        //on recupere la premiere combo
                        CustomComboBox.CustomComboBox first = new CustomComboBox.CustomComboBox();

                        //load it
                        first.FormattingEnabled = true;
                        first.DropDown += new EventHandler(this.comboBox_DropDown);
                        first.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                        first.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                        //delete the previuous item text if the combo if editable and add the new one in the top of list
                        bool isAValue = false; bool valueChanged = false;
                        foreach (System.Windows.Forms.Control c in cmb.Parent.Controls)
                        {
                            if (c.Name == indexes[0].Name  
                                    && c is CustomComboBox.CustomComboBox)
                            {
                                // Example: items [(-1,"old"),(3,"A")] and text "new" rebind the
                                // target to [(-1,"new"),(3,"A")] with item 0 selected; with empty
                                // text the list becomes [(3,"A")] and nothing is selected.
                                if (((DRADEZA.DBITEM)((CustomComboBox.CustomComboBox)sender).Items[0]).ID == -1 && ((CustomComboBox.CustomComboBox)sender).Text != (((CustomComboBox.CustomComboBox)sender).Items[0] as DRADEZA.DBITEM).NAME)
                                {
                                    comboItems.RemoveAt(0);
                                    if (((CustomComboBox.CustomComboBox)sender).Text != string.Empty)
                                    {
                                        comboItems.Insert(0, new DRADEZA.DBITEM(-1, ((CustomComboBox.CustomComboBox)sender).Text));
                                        isAValue = true;
                                    }
                                    valueChanged = true;
                                    first = (CustomComboBox.CustomComboBox)c;
                                }
                                else valueChanged = false;
                            }
                        }
                        if (valueChanged)
                        {
                            first.DataSource = comboItems;
                            first.ValueMember = "ID";
                            first.DisplayMember = "NAME";
                            if (isAValue)
                                first.SelectedIndex = 0;
                            else first.SelectedIndex = -1;
                        }

                    }
                    else
                    {
                        // Sublist case: the target is picked by name_idx among the sender's
                        // siblings, with the same placeholder rebuild as in the root case.
                        indexes = this._listOfIndex.FindAll(idx => idx.Type == "SubListIndex" && idx.Properties["PARENT_LIST_NAME"].Equals(temp[1]));

                        //on recupere l'index le la combo ajusquent
                        string name_idx = null;
                        for (int y = 0; y < indexes.Count; y++)
                        {
                            if (indexes[y].Name.Equals(((CustomComboBox.CustomComboBox)sender).Name) && y + 1 < indexes.Count) name_idx = indexes[y].Name;
                        }
                        //on recupere les elements de la deuxieme combo
                        List<DRADEZA.DBITEM> comboItems = null;
                        foreach (DRADEZA.DBITEM dbitem in ((CustomComboBox.CustomComboBox)sender).Items)
                        {
                            if (comboItems == null) comboItems = new List<DBITEM>();
                            comboItems.Add(dbitem);
                        }
                        //on recupere la deuxieme combo
                        CustomComboBox.CustomComboBox second = new CustomComboBox.CustomComboBox();

                        //load it
                        second.FormattingEnabled = true;
                        second.DropDown += new EventHandler(this.comboBox_DropDown);
                        second.KeyDown += new KeyEventHandler(this.comboBox_Keydown);
                        second.KeyPress += new KeyPressEventHandler(this.comboBox_KeyPress);
                        bool isAValue = false; bool valueChanged = false;
                        foreach (System.Windows.Forms.Control c in ((CustomComboBox.CustomComboBox)sender).Parent.Controls)
                        {
                            if (c.Name == name_idx && c is CustomComboBox.CustomComboBox)
                            {
                                if (((DRADEZA.DBITEM)((CustomComboBox.CustomComboBox)sender).Items[0]).ID == -1 && ((CustomComboBox.CustomComboBox)sender).Text != (((CustomComboBox.CustomComboBox)sender).Items[0] as DRADEZA.DBITEM).NAME)
                                {
                                    comboItems.RemoveAt(0);
                                    if (((CustomComboBox.CustomComboBox)sender).Text != string.Empty)
                                    {
                                        comboItems.Insert(0, new DRADEZA.DBITEM(-1, ((CustomComboBox.CustomComboBox)sender).Text));
                                        isAValue = true;
                                    }
                                    valueChanged = true;
                                    second = (CustomComboBox.CustomComboBox)c;
                                }
                                else valueChanged = false;
                            }
                        }
                        if (valueChanged)
                        {
                            second.DataSource = comboItems;
                            second.ValueMember = "ID";
                            second.DisplayMember = "NAME";
                            if (isAValue)
                                second.SelectedIndex = 0;
                            else second.SelectedIndex = -1;
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }

        #endregion
        #region label

        /// <summary>
        /// Cette methode est destinée à adapter le label dans plusieurs lignes
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string CreateMultilineText(string text)
        {
            // Wraps words greedily into lines of at most maxLineLength characters, each word
            // counted with its trailing space; a word that cannot fit on an empty line is cut by
            // returnLineParts. It counts lines in labelLineNumber and moves both Y counters down 7
            // pixels per line, and the Add methods call it after placing the control, so only
            // later rows move.
            try
            {
                double lineNumberPrecise = (double)((double)text.Length / (double)maxLineLength);
                labelLineNumber = (int)lineNumberPrecise;
                if (lineNumberPrecise >= labelLineNumber) labelLineNumber++;
                string[] splittedText = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string words = "";
                string result = "";
                labelLineNumber = 1;
                for (int i = 0; i < splittedText.Length; i++)
                {
                    // Example "Invoice number total": "Invoice " uses 8; "number" would reach 15,
                    // so a line break is added; "number " uses 7 and "total " brings it to 13,
                    // giving two lines.
                    if (words.Length + splittedText[i].Length + 1 <= maxLineLength)
                    {
                        words = words + splittedText[i] + " ";
                        result = result + splittedText[i] + " ";
                    }
                    else
                    {
                        // A word of 13 or more characters cannot fit even on an empty line, since
                        // its length plus 1 exceeds 13, so it is split; a 12-character word still
                        // fits.
                        if (words == "")
                        {
                            // words takes the whole split text, which is longer than a line, so
                            // the next word always starts a new line.
                            words = returnLineParts(splittedText[i], 0);
                            result += words;
                        }
                        else
                        {
                            result += "\n";
                            words = "";
                            // i-- retries the same word on the fresh line.
                            i--;
                        }
                        labelLineNumber++;
                    }
                }
                // Example: a two-line caption moves both counters 14 pixels.
                locationLabelY += labelLineNumber * 7;
                locationTextY += labelLineNumber * 7;
                return result;
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
                // On error the caption is returned unwrapped and the Y counters are left as they
                // were, since they move only after the loop.
                return text;
            }
        }
        /// <summary>
        /// Cette methode est destinée à adapter la coupure du label
        /// </summary>
        /// <param name="textToDevide"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private string returnLineParts(string textToDevide, int offset)
        {
            try
            {
                // Cuts a long word into pieces of maxLineLength - 1 characters, each followed by
                // '-' and a line break, and ends with the rest and a space; each break adds 1 to
                // labelLineNumber.
                int i = 0;
                string ret = textToDevide.Substring(0, maxLineLength - offset - 1) + "-" + "\n";
                labelLineNumber++;
                i = maxLineLength - offset - 1;
                string lastString = textToDevide.Substring(i, textToDevide.Length - maxLineLength + offset + 1);
                // Loops while at least 13 characters remain from i. Example for 30 characters:
                // pieces 0-11 before the loop and 12-23 in it, then i = 24 fails i < 18 and the
                // 6-character rest follows; two breaks.
                for (; i < textToDevide.Length - maxLineLength + 1; i = i + maxLineLength - 1)
                {
                    ret = ret + textToDevide.Substring(i, maxLineLength - 1) + "-" + "\n";
                    labelLineNumber++;
                }
                // The trailing space matches the word spacing that CreateMultilineText adds.
                ret = ret + textToDevide.Substring(i, textToDevide.Length - i) + " ";
                return ret;

            }
            catch (Exception exp)
            {
                LogFileManager.Error("Erreur est survenue lors de la création du Label multiligne du Label : " + label.Name, this.GetType(), exp);
                // On error the word is returned unsplit, though labelLineNumber may already have
                // been raised.
                return textToDevide;
            }
        }
        #endregion
        /// <summary>
        /// Définition des separateur s'ils sont modifies dans le registre
        /// </summary>
        /// <param name="mask"></param>
        public void defineCultureSeparators(string mask, TheIndexTypes indexType)
        {
            try
            {
                // Works on a copy of the thread culture and assigns it back at the end, so the
                // chosen date separator affects later formatting on this thread, such as the '/'
                // in AddTextBox's prefill formats and the '/' placeholder in date masks.
                CultureInfo culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone(); // Culture régionale du poste

                if (indexType == TheIndexTypes.Date)
                {
                    // Only these exact masks change the separator; any other Date mask leaves both
                    // the culture and separatorDate as they were.
                    switch (mask)
                    {
                        case "00/00/0000":
                            {
                                separatorDate = '/';
                                culture.DateTimeFormat.DateSeparator = "/";
                                break;
                            }
                        case "00/00/00":
                            {
                                separatorDate = '/';
                                culture.DateTimeFormat.DateSeparator = "/";
                                break;
                            }
                        case "0000-00-00":
                            {
                                separatorDate = '-';
                                culture.DateTimeFormat.DateSeparator = "-";
                                break;
                            }
                        case "00.00.9900":
                            {
                                separatorDate = '.';
                                culture.DateTimeFormat.DateSeparator = ".";
                                break;
                            }
                        case "00.00.0000":
                            {
                                separatorDate = '.';
                                culture.DateTimeFormat.DateSeparator = ".";
                                break;
                            }
                    }
                }

                if (indexType == TheIndexTypes.Decimal)
                {
                    // The decimal separator is only read, not changed.
                    decimalSeparator = culture.NumberFormat.NumberDecimalSeparator;
                }
                // Runs for every index type, so the thread culture is replaced by a clone even
                // when nothing was changed.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }

        public void AddMandatoryLabel(Control parent, int x, int y, bool mandatory)
        {
            try
            {

                // Every row gets a 15 by 15 bold '*'; for optional fields it is transparent but
                // still occupies the spot 20 pixels left of the input.
                System.Windows.Forms.Label label = new Label() { Text = "*", TextAlign = ContentAlignment.MiddleCenter, Size = new Size(15, 15) };
                label.ForeColor = mandatory ? Color.Red : Color.Transparent;
                label.Font = new System.Drawing.Font(label.Font.FontFamily, 9f, System.Drawing.FontStyle.Bold);
                label.Location = new Point(x - 20, y);
                label.Parent = parent;
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        #region Prévisualisation des images associées
        /// <summary>
        /// Prévisualiser l'image associée à l'index
        /// </summary>
        /// <param name="typeIndex"></param>
        /// <param name="parent"></param>
        private void DisplayImageIndex(string typeIndex, Control parent)
        {
            try
            {
                // Each call replaces the field with a new 24 by 24 PictureBox; the previous one
                // stays on the parent.
                this.pictureBox = new System.Windows.Forms.PictureBox();
                this.pictureBox.Size = new Size(24, 24);
                // X is 245 past the input's X, beyond its 240-pixel width, at the current row Y;
                // text boxes pass the index type name, combos pass "list", and the name is
                // upper-cased for the image lookup.
                this.pictureBox.Location = new System.Drawing.Point(locationTextX + 245, locationTextY);
                this.pictureBox.Image = OBSPluginProcessingIndexManagerPro.GetIndexImageByType(typeIndex.ToUpper());
                this.pictureBox.Parent = parent;
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        #endregion
        /// <summary>
        /// Dates may be force to no readable (someone else will do this job based on parameters).
        /// </summary>
        internal void AddTextBox(string textcaption, Control parent, ContextMenuStrip c, string mask, string tooltips, TheIndexTypes typeIndex, bool mandatory, bool readOnlyExternalIndexes)
        {
            // Builds the same row as the public overload, without a date prefill and with the box
            // made read-only when readOnlyExternalIndexes is set; errors are logged instead of
            // thrown.
            try
            {
                labelLineNumber = 1;
                label = new System.Windows.Forms.Label();
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(locationLabelX, locationLabelY);
                label.Parent = parent;
                label.Name = textcaption;
                label.UseMnemonic = false;
                locationLabelY += 30;
                AddMandatoryLabel(parent, locationTextX, locationTextY, mandatory);
                textBox = new MaskedTextBox();
                textBox.Name = textcaption;

                textBox.AsciiOnly = false;
                textBox.AllowDrop = true;
                textBox.TabIndex = indexcontrol;
                textBox.ReadOnly = readOnlyExternalIndexes;
                //Ajout du context menu au niveau du text box
                textBox.ContextMenuStrip = new ContextMenuStrip();
                textBox.ContextMenuStrip = c;
                textBox.Mask = mask;
                if(typeIndex == TheIndexTypes.Date)
                {
                    // Example: "0000-00-00" becomes "0000/00/00" and "00.00.0000" becomes
                    // "00/00/0000". In a MaskedTextBox mask '/' is the date separator of the
                    // control's culture, the current culture by default, so
                    // defineCultureSeparators decides what is shown; the '/' also makes the
                    // sign-handling key handlers skip these boxes.
                    textBox.Mask = mask.Replace('.', '/').Replace('-','/');
                }
                textBox.PromptChar = ' ';
                textBox.SelectionStart = 0;
                //TextBox events
                textBox.Click += new EventHandler(this.textBox_Click);
                textBox.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
                textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
                textBox.KeyUp += new KeyEventHandler(this.textBox_KeyUp);
                textBox.SuspendLayout();
                textBox.SkipLiterals = true;
                textBox.Size = size;
                textBox.TextAlign = HorizontalAlignment.Left;
                textBox.AllowDrop = true;
                textBox.DragDrop += new DragEventHandler(this.textBox_DragDrop);
                textBox.Location = new System.Drawing.Point(locationTextX, locationTextY);
                textBox.Parent = parent;
                DisplayImageIndex(typeIndex.ToString(), parent);
                // Same wrap and offset rules as the public overload.
                if (textcaption.Length > maxLineLength) label.Text = CreateMultilineText(textcaption);
                else label.Text = textcaption;
                if (labelLineNumber > 1)
                {
                    textBox.Location = new System.Drawing.Point(textBox.Location.X, textBox.Location.Y + (labelLineNumber - 1) * 7 / 2);
                    locationTextY += (labelLineNumber - 1) * 7 / 2;
                    locationLabelY += (labelLineNumber - 1) * 7 / 2;
                }
                locationTextY += 30;
                indexcontrol++;
            }
            catch (Exception exp)
            {
                LogFileManager.Error("", this.GetType(), exp);
            }
        }
        /// <summary>
        /// Update the dropdown width of the combo box.
        /// </summary>
        private void UpdateDropDownWidth(CustomComboBox.CustomComboBox combo)
        {
            // Resets the list width to 121 on each opening, then widens it to the widest item text
            // plus 30 pixels, capped at the working-area width of the screen showing the combo; a
            // narrower result keeps 121.
            combo.DropDownWidth = 121;
            int maxWidth = combo.DropDownWidth;
            Graphics g = combo.CreateGraphics();
            float itemWidth = 0;
            int valueWidth = 0;

            // Go through each item in the combo box and find out the biggest width
            foreach (var item in combo.Items)
            {
                // Items added as plain strings by FillComboBoxValue are measured by their own text.
                itemWidth = Math.Max(itemWidth, g.MeasureString(item is DBITEM ? ((DBITEM)item).NAME.ToString() : item.ToString(), combo.Font).Width);
            }

            itemWidth = itemWidth + 30;
            // decimal.Round uses banker's rounding, so 200.5 becomes 200 and 201.5 becomes 202.
            // Example: widest text 180.4 pixels gives 210.4, rounded to 210, which exceeds 121 and
            // is used.
            valueWidth = (int)decimal.Round((decimal)itemWidth, 0);

            // Make sure the width doesnt roll off the screen
            if (valueWidth > Screen.GetWorkingArea(combo).Width)
            {
                valueWidth = Screen.GetWorkingArea(combo).Width;
            }
            // If the biggest width is greater than the default control width then set the new width
            if (valueWidth > maxWidth)
            {
                combo.DropDownWidth = valueWidth;
            }
            // The Graphics from CreateGraphics is disposed once all items are measured.
            g.Dispose();
        }
    }
}
