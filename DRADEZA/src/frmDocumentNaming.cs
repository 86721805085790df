/*
 * Lets the user compose a document naming pattern from an ordered list of system date and time
 * tokens, index names and free text, and pick one separator and an optional case. The constructors
 * build the static ListIndex and load the current Output.DocumentNaming into the controls. The
 * Load event then fills the list of available items and loads the naming again. Every change calls
 * ShowValueNaming, which rebuilds the preview in txtFileName and also rewrites NamingValue.
 * Validation checks NamingValue for forbidden characters and stores a Naming built by
 * GetValueNaming. It reports through the static HasChanges and IsConfigured flags, which all
 * instances share.
 */
using OPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRADEZA
{
    public class frmDocumentNaming : Form
    {
        #region Attributes

        /// <summary>
        /// Shared by all instances: validation sets it to true only when the stored Naming differs
        /// from the one before, and validation or cancel reset it to false before that, so callers
        /// read it after the dialog closes.
        /// </summary>
        public static bool HasChanges;
        /// <summary>
        /// Set to true only by a successful validation and never set back to false in this class.
        /// </summary>
        public static bool IsConfigured;

        /// <summary>
        /// Sortie ( Output )
        /// </summary>
        private WindowsOutput _output;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Read-only preview of the assembled name. NameText also reads and writes it.
        /// </summary>
        private TextBox txtFileName;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox groupBox1;
        /// <summary>
        /// The four separator boxes (chkSep_, chkSep1, chkSepPoint, chkSpaceSep) act as a radio
        /// group through their CheckedChanged handlers, so at most one stays checked after user
        /// clicks.
        /// </summary>
        private CheckBox chkSep_;
        private CheckBox chkSep1;
        private GroupBox groupBoxMinMajNaming;
        private CheckBox chkMin;
        private CheckBox chkMaj;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        private Button btnAddIndex;
        private Button btnAddAll;
        private TableLayoutPanel tableLayoutPanel5;
        private Button btnUp;
        private Button btnDown;
        private Button btnValider;
        private TableLayoutPanel tableLayoutPanel6;
        /// <summary>
        /// Source list: FillListIndex fills it with five localized system tokens followed by the
        /// allowed index names.
        /// </summary>
        private ListView listIndex;
        /// <summary>
        /// Free text entry. Its text is added to the naming list with one trailing space, which
        /// marks it as free text when the list is reloaded.
        /// </summary>
        private TextBox txtStaticItem;
        private Button btnCancel;
        private Button btnRemoveAll;
        private Button btnRemove;
        private GroupBox groupBox3;
        private GroupBox groupExistantIndexes;
        private GroupBox groupBox5;
        private TableLayoutPanel tableLayoutPanel8;
        private GroupBox gbxListNaming;
        /// <summary>
        /// The ordered naming items. MultiSelect is false in the designer, so SelectedItems[0] is
        /// the only selected item.
        /// </summary>
        private ListView listIndexNaming;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private CheckBox chkSepPoint;
        private CheckBox chkSpaceSep;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// With the parameterized constructors it is assigned at once. With the parameterless one
        /// it stays null, and LoadFrmDocumentNaming then skips loading.
        /// </summary>
        public WindowsOutput Output
        {
            get { return _output; }
            // Assigning null stores a new WindowsOutput, so after any assignment the getter never
            // returns null.
            set { _output = value ?? new WindowsOutput(); }
        }

        /// <summary>
        /// Value to save for Naming part
        /// </summary>
        private string NamingValue { get; set; }

        /// <summary>
        /// Name to display to user
        /// </summary>
        public string NameText
        {
            get { return txtFileName.Text; }
            set { txtFileName.Text = value; }
        }

        /// <summary>
        /// List of all index  /!\ Editable, so static list /!\
        /// </summary>
        public static List<Index> ListIndex { get; set; }

        /// <summary>
        /// The separator to display and to save
        /// </summary>
        private string Separator
        {
            // Returns the first checked box in the order dash, underscore, dot, space, or "" when
            // none is checked. The order only matters if several boxes are checked from code.
            get
            {
                if (chkSep1.Checked) return "-";
                if (chkSep_.Checked) return "_";
                if (chkSepPoint.Checked) return ".";
                if (chkSpaceSep.Checked) return " ";
                return "";
            }
            // A known value checks one box, and that box's CheckedChanged handler unchecks the
            // others and refreshes the preview. Any other value, including "", unchecks all four.
            set
            {
                switch (value)
                {
                    case "-":
                        chkSep1.Checked = true;
                        break;

                    case "_":
                        chkSep_.Checked = true;
                        break;

                    case ".":
                        chkSepPoint.Checked = true;
                        break;
                    case " ":
                        chkSpaceSep.Checked = true;
                        break;

                    default:
                        chkSep1.Checked = false;
                        chkSep_.Checked = false;
                        chkSepPoint.Checked = false;
                        chkSpaceSep.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Upper case wins if both boxes are checked. When neither is checked it returns "", and
        /// ShowValueNaming then leaves the name's case unchanged.
        /// </summary>
        private string FormatNaming
        {
            get
            {
                if (chkMaj.Checked) return "Majuscule";
                return chkMin.Checked ? "Minuscule" : "";
            }
            set
            {
                // The match ignores case, so "majuscule" also checks chkMaj. A null value throws
                // on ToUpper, and in LoadFrmDocumentNaming that falls into the catch that resets
                // the form.
                switch (value.ToUpper())
                {
                    case "MAJUSCULE":
                        chkMaj.Checked = true;
                        break;

                    case "MINUSCULE":
                        chkMin.Checked = true;
                        break;

                    default:
                        chkMaj.Checked = false;
                        chkMin.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Need to format the list for display
        /// </summary>
        public List<string> ListNamingItems
        {
            // Rebuilds listIndexNaming from stored item strings. An item that contains a localized
            // token label is replaced by that exact label; the checks run in order and the first
            // match wins. Other items are kept only if they match an index or are free text.
            set
            {
                listIndexNaming.Items.Clear();
                foreach (string item in value)
                {
                    if (item.Contains(I18n._("frmDocumentNaming.msg.Date")))
                    {
                        listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Date")); //date Auto
                    }
                    else if (item.Contains(I18n._("frmDocumentNaming.msg.Date2")))
                    {
                        listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Date2")); //date Auto
                    }
                    else if (item.Contains(I18n._("frmDocumentNaming.msg.Mois")))
                    {
                        listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Mois")); //mois Auto
                    }
                    else if (item.Contains(I18n._("frmDocumentNaming.msg.Annee")))
                    {
                        listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Annee")); //Annee Auto
                    }
                    else if (item.Contains(I18n._("frmDocumentNaming.msg.Hour")))
                    {
                        listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Hour")); //Hour Auto
                    }
                    else
                    {
                        // When ListIndex holds indexes, an item is added only if its trimmed text
                        // equals an index name or it ends with a space. For example "Ref " is kept
                        // as free text, while "Ref" is dropped unless an index is named "Ref". An
                        // empty ListIndex keeps every item.
                        if (ListIndex.Count != 0)
                        {
                            foreach (Index i in ListIndex)
                            {
                                if (i.Name.Trim() == item.Trim() || item.EndsWith(" "))
                                {
                                    listIndexNaming.Items.Add(new ListViewItem(item));
                                    break;
                                }
                            }
                        }
                        else
                            listIndexNaming.Items.Add(new ListViewItem(item));
                    }
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Builds no controls and sets no output, so every control field stays null.
        /// </summary>
        public frmDocumentNaming()
        {
        }

        /// <summary>
        /// InitializeComponent must run first because Traduction and CustomUI set properties on the
        /// controls. ListIndex must be set before LoadFrmDocumentNaming, since the preview and the
        /// list are rebuilt against it.
        /// </summary>
        public frmDocumentNaming(ref WindowsOutput output, List<Index> listIndex, List<Index> listIndexLad)
        {
            InitializeComponent();
            Traduction();
            CustomUI();
            Output = output;
            // ListIndex is static, so each new dialog replaces the list seen by every instance.
            ListIndex = Utility.GetAllIndexes(listIndex, listIndexLad);
            LoadFrmDocumentNaming();
        }

        /// <summary>
        /// Same sequence as the WindowsOutput constructor; the FTPOutput is assigned through the
        /// WindowsOutput-typed Output property.
        /// </summary>
        public frmDocumentNaming(ref FTPOutput output, List<Index> listIndex, List<Index> listIndexLad)
        {
            InitializeComponent();
            Traduction();
            CustomUI();
            Output = output;
            ListIndex = Utility.GetAllIndexes(listIndex, listIndexLad);
            LoadFrmDocumentNaming();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Runs from the constructor and again from Load. Each button image is read from the path
        /// in OBSConst through Image.FromFile, which throws if the file is missing.
        /// </summary>
        private void CustomUI()
        {
            Icon = new Icon(OBSConst.ProductIco);
            groupBox1.ForeColor = OBSConst.gbxForeColor;
            groupBox3.ForeColor = OBSConst.gbxForeColor;
            groupBoxMinMajNaming.ForeColor = OBSConst.gbxForeColor;
            groupExistantIndexes.ForeColor = OBSConst.gbxForeColor;
            gbxListNaming.ForeColor = OBSConst.gbxForeColor;
            groupBox5.ForeColor = OBSConst.gbxForeColor;
            btnAddIndex.BackgroundImage = Image.FromFile(OBSConst.btnToRightBackgroundImage);
            btnAddAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToRightBackgroundImage);
            btnRemove.BackgroundImage = Image.FromFile(OBSConst.btnToLeftBackgroundImage);
            btnRemoveAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToLeftBackgroundImage);
            btnUp.BackgroundImage = Image.FromFile(OBSConst.btnUpBackgroundImage);
            btnDown.BackgroundImage = Image.FromFile(OBSConst.btnDownBackgroundImage);
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Replaces the captions from the designer resources with strings looked up by key through
        /// I18n._.
        /// </summary>
        private void Traduction()
        {
            groupBoxMinMajNaming.Text = I18n._("groupBoxMinMajNaming.Text");
            groupBox3.Text = I18n._("groupBox3.Text");
            chkMaj.Text = I18n._("chkMaj.Text");
            groupExistantIndexes.Text = I18n._("grBxIndex.Text");
            chkMin.Text = I18n._("chkMin.Text");
            chkSpaceSep.Text = I18n._("AlveDex.uctZoneOptions.SpaceSeparator");
            Text = I18n._("frmDocumentNaming.Text");
            groupBox1.Text = I18n._("lblValueSeparator.Text");
            btnValider.Text = I18n._("Valider");
            groupBox5.Text = I18n._("textIndex.Text");
            btnCancel.Text = I18n._("btnCancel.Text");
            gbxListNaming.Text = I18n._("gbxListNaming.Text");
        }

        /// <summary>
        /// Checking this box unchecks the other three. Their own handlers then only refresh the
        /// preview, because they are now unchecked. Unchecking the active box leaves no separator,
        /// so the items are joined with "".
        /// </summary>
        private void chkSep1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSep1.Checked)
                {
                    chkSep_.Checked = false;
                    chkSepPoint.Checked = false;
                    chkSpaceSep.Checked = false;
                }
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Same radio logic as chkSep1_CheckedChanged, for the underscore separator.
        /// </summary>
        private void chkSep__CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSep_.Checked)
                {
                    chkSep1.Checked = false;
                    chkSepPoint.Checked = false;
                    chkSpaceSep.Checked = false;
                }
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Same radio logic, for the dot separator.
        /// </summary>
        private void chkSepPoint_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSepPoint.Checked)
                {
                    chkSep_.Checked = false;
                    chkSep1.Checked = false;
                    chkSpaceSep.Checked = false;
                }
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Same radio logic, for the space separator.
        /// </summary>
        private void chkSpaceSep_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSpaceSep.Checked)
                {
                    chkSep_.Checked = false;
                    chkSep1.Checked = false;
                    chkSepPoint.Checked = false;
                }
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Upper and lower case exclude each other. With both unchecked the preview keeps the
        /// items' own case.
        /// </summary>
        private void chkMaj_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkMaj.Checked) chkMin.Checked = false;
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void chkMin_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkMin.Checked) chkMaj.Checked = false;
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Up, down and remove work on SelectedItems[0], so they are enabled only while an item is
        /// selected. When the selection moves, the deselect event fires before the select event, so
        /// the buttons end enabled.
        /// </summary>
        private void listIndexNaming_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                if (e.IsSelected)
                {
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                    btnRemove.Enabled = true;
                }
                else
                {
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                    btnRemove.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                // MoveListViewItem reads SelectedItems[0], so it is called only when something is
                // selected.
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    MoveListViewItem(listIndexNaming, true);
                    txtFileName.Text = ShowValueNaming();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Swaps the sub-item texts of the selected row and its neighbour instead of moving
        /// ListViewItem objects, then selects the neighbour. For example, with [A,B,C] and B
        /// selected (i=1), moving up gives [B,A,C] with index 0 selected. At the top or bottom it
        /// only focuses the list.
        /// </summary>
        private void MoveListViewItem(ListView lv, bool moveUp)
        {
            try
            {
                string sTemp;
                // Throws when nothing is selected; the exception is caught and logged below.
                int i = lv.SelectedItems[0].Index;
                if (moveUp)
                {
                    if (i == 0)
                    {
                        lv.Focus();
                        return;
                    }
                    // In List view each row has one sub-item, and SubItems[0] is the item's Text,
                    // so this loop swaps the visible labels.
                    for (int NumColumns = 0; NumColumns < lv.Items[i].SubItems.Count; NumColumns++)
                    {
                        sTemp = lv.Items[i - 1].SubItems[NumColumns].Text;
                        lv.Items[i - 1].SubItems[NumColumns].Text = lv.Items[i].SubItems[NumColumns].Text;
                        lv.Items[i].SubItems[NumColumns].Text = sTemp;
                    }
                    // Because listIndexNaming is single-select, selecting the neighbour clears the
                    // old selection, so the moved text stays selected.
                    lv.Items[i - 1].Selected = true;
                    lv.Refresh();
                    lv.Focus();
                }
                else
                {
                    if (i == lv.Items.Count - 1)
                    {
                        lv.Focus();
                        return;
                    }
                    for (int NumColumns = 0; NumColumns < lv.Items[i].SubItems.Count; NumColumns++)
                    {
                        sTemp = lv.Items[i + 1].SubItems[NumColumns].Text;
                        lv.Items[i + 1].SubItems[NumColumns].Text = lv.Items[i].SubItems[NumColumns].Text;
                        lv.Items[i].SubItems[NumColumns].Text = sTemp;
                    }
                    lv.Items[i + 1].Selected = true;
                    lv.Refresh();
                    lv.Focus();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void btnAddIndex_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank free text means the selected available item is added. Otherwise the
                // trimmed text is added with a trailing space, so that ListNamingItems keeps it as
                // free text on reload.
                if (txtStaticItem.Text.Trim() == "")
                {
                    // Throws if nothing is selected in listIndex; the exception is caught and
                    // logged.
                    AddItemToNamingList(listIndex.SelectedItems[0].Text);
                    listIndex.Refresh();
                    listIndex.Focus();
                }
                else
                {
                    if (ItemsContainValue(txtStaticItem.Text.Trim()))
                        listIndexNaming.Items.Add(new ListViewItem(txtStaticItem.Text.Trim() + @" "));
                    else
                        listIndexNaming.Items.Add(new ListViewItem(txtStaticItem.Text.Trim() + @" "));

                    // Clearing the text raises TextChanged, which disables btnAddIndex until new
                    // text or a selection exists.
                    txtStaticItem.Focus();
                    txtStaticItem.Text = "";
                }

                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the texts in listIndex. Returns false when there is
        /// no match or if reading the items throws.
        /// </summary>
        private bool ItemsContainValue(string value)
        {
            try
            {
                for (int i = 0; i < listIndex.Items.Count; i++)
                {
                    if (listIndex.Items[i].Text == value) return true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

            return false;
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                // MoveListViewItem reads SelectedItems[0], so it is called only when something is
                // selected.
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    MoveListViewItem(listIndexNaming, false);
                    txtFileName.Text = ShowValueNaming();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Appends every available item in listIndex order, system tokens included, with no
        /// duplicate check, so a second click adds them all again.
        /// </summary>
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem item in listIndex.Items)
                {
                    AddItemToNamingList(item.Text);
                }
                txtFileName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// The preview is refreshed even when nothing was selected and nothing was removed.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    listIndexNaming.Items.Remove(listIndexNaming.SelectedItems[0]);
                }
                txtFileName.Text = ShowValueNaming();
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                // After clearing there is no selection, so the buttons that need one are disabled
                // directly.
                listIndexNaming.Items.Clear();
                btnRemove.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                txtFileName.Text = ShowValueNaming();
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Appends one item with the given text; it does not check for duplicates or refresh the
        /// preview.
        /// </summary>
        private void AddItemToNamingList(string itemName)
        {
            try
            {
                listIndexNaming.Items.Add(new ListViewItem(itemName));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Get the name to display
        /// </summary>
        /// <returns></returns>
        private string ShowValueNaming()
        {
            // Joins the item texts with Separator to build the preview and applies the chosen case
            // to the preview only. As a side effect it rebuilds NamingValue, where each item is
            // followed by the separator (none for the last) and "@". For example, with "ab" and
            // "cd", "_" and Majuscule, it returns "AB_CD" and NamingValue becomes "ab_@cd@".
            string name = "";
            // NamingValue is cleared first so that it reflects only the current list.
            // btnValider_Click checks this value, so it holds whatever the last refresh built, or
            // the stored value after loading.
            NamingValue = "";

            try
            {
                for (int i = 0; i < listIndexNaming.Items.Count; i++)
                {
                    if (i + 1 < listIndexNaming.Items.Count)
                    {
                        name += listIndexNaming.Items[i].Text + Separator;
                        NamingValue = NamingValue + listIndexNaming.Items[i].Text + Separator + "@";
                    }
                    else
                    {
                        name += listIndexNaming.Items[i].Text;
                        NamingValue = NamingValue + listIndexNaming.Items[i].Text + "@";
                    }
                }

                switch (FormatNaming.ToUpper())
                {
                    case ("MAJUSCULE"):
                        return name.ToUpper();

                    case ("MINUSCULE"):
                        return name.ToLower();

                    default:
                        return name;
                }
            }
            catch (Exception ex)
            {
                // On failure it returns the part of the name built so far, without the case
                // change.
                LogFileManager.Error("", GetType(), ex);
                return name;
            }
        }

        /// <summary>
        /// Construct the value to save
        /// </summary>
        /// <returns></returns>
        public string GetValueNaming()
        {
            // Builds the value to store, with one "@"-terminated field per item and a bracketed
            // separator field between items. Localized token labels are stored as fixed internal
            // names, so the stored value does not depend on the UI language. For example, the Date
            // label followed by "Ref" with "-" gives "Date SystèmeJJMMAAAA@[-]@Ref@"; with no
            // separator the field is empty: "Date SystèmeJJMMAAAA@@Ref@".
            try
            {
                string vNaming = "";
                string sep = Separator;
                // Same bracketing as GetSeparatorToSave, used for the token branches.
                if (sep != "") sep = "[" + sep + "]";

                for (int i = 0; i < listIndexNaming.Items.Count; i++)
                {
                    if (i + 1 < listIndexNaming.Items.Count)
                    {
                        // Token labels are matched here by exact equality, while ListNamingItems
                        // matches them with Contains.
                        if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Date"))
                            vNaming += "Date SystèmeJJMMAAAA@" + sep + "@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Date2"))
                            vNaming += "Date SystèmeAAMMJJ@" + sep + "@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Mois"))
                            vNaming += "Mois Système@" + sep + "@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Annee"))
                            vNaming += "Année Système@" + sep + "@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Hour"))
                            vNaming += "Heure Système@" + sep + "@";
                        else
                            vNaming += listIndexNaming.Items[i].Text + "@" + GetSeparatorToSave() + "@";
                    }
                    else
                    {
                        // The last item gets no separator field after it.
                        if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Date"))
                            vNaming += "Date SystèmeJJMMAAAA@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Date2"))
                            vNaming += "Date SystèmeAAMMJJ@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Mois"))
                            vNaming += "Mois Système@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Annee"))
                            vNaming += "Année Système@";
                        else if (listIndexNaming.Items[i].Text == I18n._("frmDocumentNaming.msg.Hour"))
                            vNaming += "Heure Système@";
                        else
                            vNaming = vNaming + listIndexNaming.Items[i].Text + "@";
                    }
                }
                // An empty list returns "", and btnValider_Click turns that into a default Naming.
                return vNaming;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                return "";
            }
        }

        /// <summary>
        /// Get the separator, surrounded by [ ]
        /// </summary>
        /// <returns></returns>
        private string GetSeparatorToSave()
        {
            // For example "_" becomes "[_]". With no separator it returns "", so a free text item
            // followed by another item stores an empty "@@" field.
            string sep = Separator;
            if (sep != "") return "[" + sep + "]";

            return "";
        }

        /// <summary>
        /// Clears the selection in listIndex, so the add action uses either the free text or a list
        /// selection. The button is enabled only if the box already holds non-blank text.
        /// </summary>
        private void txtStaticItem_Enter(object sender, EventArgs e)
        {
            listIndex.SelectedItems.Clear();
            if (txtStaticItem.Text.Trim() != "")
            {
                btnAddIndex.Enabled = true;
                return;
            }
            btnAddIndex.Enabled = false;
        }

        /// <summary>
        /// Enables the add button only when the text is not blank, so adding an empty item needs a
        /// list selection.
        /// </summary>
        private void txtStaticItem_TextChanged(object sender, EventArgs e)
        {
            if (txtStaticItem.Text.Trim() != "")
            {
                btnAddIndex.Enabled = true;
                return;
            }
            btnAddIndex.Enabled = false;
        }

        /// <summary>
        /// Adds the double-clicked item, which is the selected one, and refreshes the preview.
        /// </summary>
        private void listIndex_DoubleClick_1(object sender, EventArgs e)
        {
            try
            {
                AddItemToNamingList(listIndex.SelectedItems[0].Text);
                listIndex.Refresh();
                listIndex.Focus();
                txtFileName.Text = ShowValueNaming();
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// A selection in listIndex takes priority: it enables adding and clears the free text.
        /// With no selection, the button follows whether the free text is blank.
        /// </summary>
        private void listIndex_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                    txtStaticItem.Text = "";
                    return;
                }

                if (txtStaticItem.Text.Trim() != "")
                {
                    btnAddIndex.Enabled = true;
                    return;
                }
                btnAddIndex.Enabled = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Same enabling rules as listIndex_ItemChecked, applied whenever the selection in
        /// listIndex changes.
        /// </summary>
        private void listIndex_ItemSelectionChanged_1(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                    txtStaticItem.Text = "";
                    return;
                }

                if (txtStaticItem.Text.Trim() != "")
                {
                    btnAddIndex.Enabled = true;
                    return;
                }

                btnAddIndex.Enabled = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Pressing Enter in the free text box does the same as btnAddIndex_Click: blank text adds
        /// the selected list item, otherwise the trimmed text is added with a trailing space.
        /// </summary>
        private void txtStaticItem_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    try
                    {
                        if (txtStaticItem.Text.Trim() == "")
                        {
                            AddItemToNamingList(listIndex.SelectedItems[0].Text);
                            listIndex.Refresh();
                            listIndex.Focus();
                        }
                        else
                        {
                            if (ItemsContainValue(txtStaticItem.Text.Trim()))
                                listIndexNaming.Items.Add(new ListViewItem(txtStaticItem.Text.Trim() + " "));
                            else
                                listIndexNaming.Items.Add(new ListViewItem(txtStaticItem.Text.Trim() + " "));
                            txtStaticItem.Focus();
                            txtStaticItem.Text = "";
                        }

                        txtFileName.Text = ShowValueNaming();
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", GetType(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Runs after the constructor, when the form is first shown. It sets up the visuals again,
        /// replaces the designer's sample items with the real available items, and loads the stored
        /// naming a second time.
        /// </summary>
        private void frmDocumentNaming_Load(object sender, EventArgs e)
        {
            CustomUI();
            FillListIndex();
            LoadFrmDocumentNaming();
        }

        /// <summary>
        /// Load data in id card
        /// </summary>
        private void LoadFrmDocumentNaming()
        {
            // Setting FormatNaming and Separator raises CheckedChanged, and those handlers rebuild
            // NameText and NamingValue from the list as it is, often empty. For that reason
            // NamingValue and NameText are assigned after them from the stored naming, and
            // ListNamingItems refills the list last without touching the preview.
            try
            {
                if (Output != null)
                {
                    //Format
                    FormatNaming = Output.DocumentNaming.Format;

                    //Separator
                    Separator = Output.DocumentNaming.Separator;

                    //Value
                    NamingValue = Output.DocumentNaming.Value;

                    //Name
                    NameText = Utility.GetDocFormattedName(Output.DocumentNaming, ListIndex);

                    //List
                    ListNamingItems = Utility.GetDocNamingItems(Output.DocumentNaming.Value, ListIndex);
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading resets the controls to an empty naming and logs the
                // error at Info level instead of Error.
                FormatNaming = "";
                Separator = "";
                NamingValue = "";
                NameText = "";
                ListNamingItems = new List<string>();
                LogFileManager.Info("Une erreur est survenue lors du remplisssage de la fenêtre", GetType(), ex);
            }
        }

        /// <summary>
        /// The five system tokens always come first in a fixed order. Mandatory indexes are always
        /// listed. Optional indexes are listed only when the plugin attribute DOCSISINCLUDE is
        /// "true"; this is checked again for each index with the same arguments.
        /// </summary>
        private void FillListIndex()
        {
            try
            {
                listIndex.Items.Clear();
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Hour")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Date")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Mois")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Annee")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Date2")));
                foreach (Index i in ListIndex)
                {
                    if (i.IsMandatory)
                        listIndex.Items.Add(new ListViewItem(i.Name));
                    else if (PluginAttributesManager.IsAttributeHasValue("OBSPluginOutputDocumentNaming", "DOCSISINCLUDE", "true"))
                        listIndex.Items.Add(new ListViewItem(i.Name));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #region UI Behaviour

        /// <summary>
        /// The hover handlers below load the hover image from file, and each MouseLeave handler
        /// reloads the normal image from its OBSConst path.
        /// </summary>
        private void btnAddIndex_MouseHover(object sender, EventArgs e)
        {
            btnAddIndex.BackgroundImage = Image.FromFile(OBSConst.btnToRightBackgroundImageMouseHover);
        }

        private void btnDown_MouseHover(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = Image.FromFile(OBSConst.btnDownBackgroundImageMouseOver);
        }

        private void btnUp_MouseHover(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = Image.FromFile(OBSConst.btnUpBackgroundImageMouseOver);
        }

        private void btnAddAll_MouseHover(object sender, EventArgs e)
        {
            btnAddAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToRightBackgroundImageMouseHover);
        }

        private void btnRemove_MouseHover(object sender, EventArgs e)
        {
            btnRemove.BackgroundImage = Image.FromFile(OBSConst.btnToLeftBackgroundImageMouseHover);
        }

        private void btnRemoveAll_MouseHover(object sender, EventArgs e)
        {
            btnRemoveAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToLeftBackgroundImageMouseHover);
        }

        private void btnAddIndex_MouseLeave(object sender, EventArgs e)
        {
            btnAddIndex.BackgroundImage = Image.FromFile(OBSConst.btnToRightBackgroundImage);
        }

        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = Image.FromFile(OBSConst.btnUpBackgroundImage);
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = Image.FromFile(OBSConst.btnDownBackgroundImage);
        }

        private void btnAddAll_MouseLeave(object sender, EventArgs e)
        {
            btnAddAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToRightBackgroundImage);
        }

        private void btnRemove_MouseLeave(object sender, EventArgs e)
        {
            btnRemove.BackgroundImage = Image.FromFile(OBSConst.btnToLeftBackgroundImage);
        }

        private void btnRemoveAll_MouseLeave(object sender, EventArgs e)
        {
            btnRemoveAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToLeftBackgroundImage);
        }

        private void btnValider_MouseHover(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValider_MouseLeave(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancel_MouseHover(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        #endregion UI Behaviour

        #region Close Button

        /// <summary>
        /// Snapshots the current Naming, then rejects the pattern if NamingValue contains a
        /// forbidden character. Otherwise it replaces Output.DocumentNaming with a new Naming from
        /// the current format, separator and encoded value, closes the form and sets the static
        /// flags.
        /// </summary>
        private void btnValider_Click(object sender, MouseEventArgs e)
        {
            HasChanges = false;
            try
            {
                Naming myNameOld = new Naming(Output.DocumentNaming);
                string myName = NamingValue.Trim();
                
                // Six characters are checked: / \ * ? | and :. For example, free text "a/b" makes
                // NamingValue contain "/", so the message box is shown and the dialog stays open.
                if (!myName.Contains(@"/") && !myName.Contains(@"\") && !myName.Contains("*") && !myName.Contains("?") && !myName.Contains("|") && !myName.Contains(":"))
                {
                    Output.DocumentNaming = new Naming { Format = FormatNaming, Separator = Separator, Value = GetValueNaming() };
                    
                    // An empty item list encodes to "", which is stored as a default Naming
                    // instead of a Naming with an empty value.
                    if (string.IsNullOrEmpty(Output.DocumentNaming.Value)) Output.DocumentNaming = new Naming();

                    // The flags are assigned after Close in the same handler, so they are set
                    // before the handler returns to any caller.
                    Close();

                    IsConfigured = true;
                    // Uses Naming.Equals between the snapshot and the new object, so re-validating
                    // an unchanged pattern leaves HasChanges false.
                    HasChanges = !myNameOld.Equals(Output.DocumentNaming);
                }
                else
                    MessageBox.Show(I18n._("FrmDocumentNaming.msg.UnvalidNaming") + "\n" + @"\  / : * ?  " + '\u0022' + "  < > | ", I18n._("frmMain.msg.Information"), MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Leaves Output.DocumentNaming untouched, resets the preview from the stored naming so
        /// that NameText matches what was saved, and closes.
        /// </summary>
        private void btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            HasChanges = false;
            NameText = Utility.GetDocFormattedName(Output.DocumentNaming, ListIndex);
            Close();
        }
        #endregion Close Button

        #endregion Methods

        #region Designer

        /// <summary>
        /// Disposes the designer container, if any, before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The sample items placed in listIndex here are cleared and replaced by
        /// FillListIndex on Load. Validate and cancel are wired to MouseClick rather than Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentNaming));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkSepPoint = new System.Windows.Forms.CheckBox();
            this.chkSep_ = new System.Windows.Forms.CheckBox();
            this.chkSep1 = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBoxMinMajNaming = new System.Windows.Forms.GroupBox();
            this.chkMin = new System.Windows.Forms.CheckBox();
            this.chkMaj = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddIndex = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.groupExistantIndexes = new System.Windows.Forms.GroupBox();
            this.listIndex = new System.Windows.Forms.ListView();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtStaticItem = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.gbxListNaming = new System.Windows.Forms.GroupBox();
            this.listIndexNaming = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnValider = new System.Windows.Forms.Button();
            this.chkSpaceSep = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxMinMajNaming.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.groupExistantIndexes.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.gbxListNaming.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkSpaceSep);
            this.groupBox1.Controls.Add(this.chkSepPoint);
            this.groupBox1.Controls.Add(this.chkSep_);
            this.groupBox1.Controls.Add(this.chkSep1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.Orange;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkSepPoint
            // 
            resources.ApplyResources(this.chkSepPoint, "chkSepPoint");
            this.chkSepPoint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSepPoint.Name = "chkSepPoint";
            this.chkSepPoint.UseVisualStyleBackColor = true;
            this.chkSepPoint.CheckedChanged += new System.EventHandler(this.chkSepPoint_CheckedChanged);
            // 
            // chkSep_
            // 
            resources.ApplyResources(this.chkSep_, "chkSep_");
            this.chkSep_.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSep_.Name = "chkSep_";
            this.chkSep_.UseVisualStyleBackColor = true;
            this.chkSep_.CheckedChanged += new System.EventHandler(this.chkSep__CheckedChanged);
            // 
            // chkSep1
            // 
            resources.ApplyResources(this.chkSep1, "chkSep1");
            this.chkSep1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSep1.Name = "chkSep1";
            this.chkSep1.UseVisualStyleBackColor = true;
            this.chkSep1.CheckedChanged += new System.EventHandler(this.chkSep1_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBoxMinMajNaming);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // groupBoxMinMajNaming
            // 
            this.groupBoxMinMajNaming.Controls.Add(this.chkMin);
            this.groupBoxMinMajNaming.Controls.Add(this.chkMaj);
            resources.ApplyResources(this.groupBoxMinMajNaming, "groupBoxMinMajNaming");
            this.groupBoxMinMajNaming.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxMinMajNaming.Name = "groupBoxMinMajNaming";
            this.groupBoxMinMajNaming.TabStop = false;
            // 
            // chkMin
            // 
            resources.ApplyResources(this.chkMin, "chkMin");
            this.chkMin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkMin.Name = "chkMin";
            this.chkMin.UseVisualStyleBackColor = true;
            this.chkMin.CheckedChanged += new System.EventHandler(this.chkMin_CheckedChanged);
            // 
            // chkMaj
            // 
            resources.ApplyResources(this.chkMaj, "chkMaj");
            this.chkMaj.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkMaj.Name = "chkMaj";
            this.chkMaj.UseVisualStyleBackColor = true;
            this.chkMaj.CheckedChanged += new System.EventHandler(this.chkMaj_CheckedChanged);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel8, 2, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnRemoveAll, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.btnAddAll, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.btnRemove, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.btnAddIndex, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // btnRemoveAll
            // 
            resources.ApplyResources(this.btnRemoveAll, "btnRemoveAll");
            this.btnRemoveAll.BackColor = System.Drawing.Color.White;
            this.btnRemoveAll.BackgroundImage = global::DRADEZA.Resource.remove2_over;
            this.btnRemoveAll.FlatAppearance.BorderSize = 0;
            this.btnRemoveAll.ForeColor = System.Drawing.Color.White;
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.UseVisualStyleBackColor = false;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            this.btnRemoveAll.MouseLeave += new System.EventHandler(this.btnRemoveAll_MouseLeave);
            this.btnRemoveAll.MouseHover += new System.EventHandler(this.btnRemoveAll_MouseHover);
            // 
            // btnAddAll
            // 
            resources.ApplyResources(this.btnAddAll, "btnAddAll");
            this.btnAddAll.BackColor = System.Drawing.Color.White;
            this.btnAddAll.BackgroundImage = global::DRADEZA.Resource.add2_off;
            this.btnAddAll.FlatAppearance.BorderSize = 0;
            this.btnAddAll.ForeColor = System.Drawing.Color.White;
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.UseVisualStyleBackColor = false;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            this.btnAddAll.MouseLeave += new System.EventHandler(this.btnAddAll_MouseLeave);
            this.btnAddAll.MouseHover += new System.EventHandler(this.btnAddAll_MouseHover);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.BackgroundImage = global::DRADEZA.Resource.remove_off;
            this.btnRemove.FlatAppearance.BorderSize = 0;
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnRemove.MouseLeave += new System.EventHandler(this.btnRemove_MouseLeave);
            this.btnRemove.MouseHover += new System.EventHandler(this.btnRemove_MouseHover);
            // 
            // btnAddIndex
            // 
            resources.ApplyResources(this.btnAddIndex, "btnAddIndex");
            this.btnAddIndex.BackColor = System.Drawing.Color.White;
            this.btnAddIndex.BackgroundImage = global::DRADEZA.Resource.add_off;
            this.btnAddIndex.FlatAppearance.BorderSize = 0;
            this.btnAddIndex.ForeColor = System.Drawing.Color.White;
            this.btnAddIndex.Name = "btnAddIndex";
            this.btnAddIndex.UseVisualStyleBackColor = false;
            this.btnAddIndex.Click += new System.EventHandler(this.btnAddIndex_Click);
            this.btnAddIndex.MouseLeave += new System.EventHandler(this.btnAddIndex_MouseLeave);
            this.btnAddIndex.MouseHover += new System.EventHandler(this.btnAddIndex_MouseHover);
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.btnUp, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnDown, 0, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.BackColor = System.Drawing.Color.White;
            this.btnUp.BackgroundImage = global::DRADEZA.Resource.btn_up_off;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.ForeColor = System.Drawing.Color.White;
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnUp.MouseLeave += new System.EventHandler(this.btnUp_MouseLeave);
            this.btnUp.MouseHover += new System.EventHandler(this.btnUp_MouseHover);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.BackColor = System.Drawing.Color.White;
            this.btnDown.BackgroundImage = global::DRADEZA.Resource.btn_down_off;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.ForeColor = System.Drawing.Color.White;
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.MouseLeave += new System.EventHandler(this.btnDown_MouseLeave);
            this.btnDown.MouseHover += new System.EventHandler(this.btnDown_MouseHover);
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.groupExistantIndexes, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.groupBox5, 0, 1);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // groupExistantIndexes
            // 
            this.groupExistantIndexes.Controls.Add(this.listIndex);
            resources.ApplyResources(this.groupExistantIndexes, "groupExistantIndexes");
            this.groupExistantIndexes.ForeColor = System.Drawing.Color.Orange;
            this.groupExistantIndexes.Name = "groupExistantIndexes";
            this.groupExistantIndexes.TabStop = false;
            // 
            // listIndex
            // 
            resources.ApplyResources(this.listIndex, "listIndex");
            this.listIndex.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listIndex.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listIndex.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listIndex.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listIndex.Items3")))});
            this.listIndex.Name = "listIndex";
            this.listIndex.UseCompatibleStateImageBehavior = false;
            this.listIndex.View = System.Windows.Forms.View.List;
            this.listIndex.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listIndex_ItemChecked);
            this.listIndex.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listIndex_ItemSelectionChanged_1);
            this.listIndex.DoubleClick += new System.EventHandler(this.listIndex_DoubleClick_1);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtStaticItem);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.ForeColor = System.Drawing.Color.Orange;
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // txtStaticItem
            // 
            resources.ApplyResources(this.txtStaticItem, "txtStaticItem");
            this.txtStaticItem.Name = "txtStaticItem";
            this.txtStaticItem.TextChanged += new System.EventHandler(this.txtStaticItem_TextChanged);
            this.txtStaticItem.Enter += new System.EventHandler(this.txtStaticItem_Enter);
            this.txtStaticItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStaticItem_KeyDown);
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.gbxListNaming, 0, 1);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // gbxListNaming
            // 
            this.gbxListNaming.Controls.Add(this.listIndexNaming);
            resources.ApplyResources(this.gbxListNaming, "gbxListNaming");
            this.gbxListNaming.ForeColor = System.Drawing.Color.Orange;
            this.gbxListNaming.Name = "gbxListNaming";
            this.gbxListNaming.TabStop = false;
            // 
            // listIndexNaming
            // 
            resources.ApplyResources(this.listIndexNaming, "listIndexNaming");
            this.listIndexNaming.MultiSelect = false;
            this.listIndexNaming.Name = "listIndexNaming";
            this.listIndexNaming.UseCompatibleStateImageBehavior = false;
            this.listIndexNaming.View = System.Windows.Forms.View.List;
            this.listIndexNaming.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listIndexNaming_ItemSelectionChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtFileName);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.ForeColor = System.Drawing.Color.Orange;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFileName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImage = global::DRADEZA.Resource.btn_vista_del_Off_130_30;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCancel_MouseClick);
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancel_MouseHover);
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.BackgroundImage = global::DRADEZA.Resource.btn_vista_ok_Off_130_30;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.TabStop = false;
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnValider_Click);
            this.btnValider.MouseLeave += new System.EventHandler(this.btnValider_MouseLeave);
            this.btnValider.MouseHover += new System.EventHandler(this.btnValider_MouseHover);
            // 
            // chkSpaceSep
            // 
            resources.ApplyResources(this.chkSpaceSep, "chkSpaceSep");
            this.chkSpaceSep.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSpaceSep.Name = "chkSpaceSep";
            this.chkSpaceSep.UseVisualStyleBackColor = true;
            this.chkSpaceSep.CheckedChanged += new System.EventHandler(this.chkSpaceSep_CheckedChanged);
            // 
            // frmDocumentNaming
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnValider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmDocumentNaming";
            this.Load += new System.EventHandler(this.frmDocumentNaming_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBoxMinMajNaming.ResumeLayout(false);
            this.groupBoxMinMajNaming.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.groupExistantIndexes.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.gbxListNaming.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Designer

        #region Additional designer code

        /// <summary>
        /// Gives outside code access to the validate button. The setter only replaces the field;
        /// the control already on the form and its handlers stay as they are.
        /// </summary>
        public Button BtnValider
        {
            get { return btnValider; }
            set { btnValider = value; }
        }

        /// <summary>
        /// Gives outside code access to the cancel button. Replacing it also changes only the
        /// field, not the control on the form.
        /// </summary>
        public Button BtnCancel
        {
            get { return btnCancel; }
            set { btnCancel = value; }
        }

        #endregion Additional designer code
    }
}
