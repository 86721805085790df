/*
 * Builds a folder naming pattern from localised system date and time labels, index names, groups
 * of names picked together, and typed static text, then writes it back to an output's
 * FolderNaming. The constructors create the controls, merge the two index lists into the static
 * ListIndex, and load the current naming into the separator and case boxes, the preview box and
 * the rows of listIndexNaming. The add, remove, move and double-click handlers edit those rows and
 * the static ConctanedIndex groups, and then rebuild the read-only preview through
 * ShowValueNaming. Validating builds a new Naming from ConcatSeparator, FormatNaming and
 * GetValueNaming, stores it on Output, and sets the public static HasChanges and IsConfigured
 * flags. ListIndex and ConctanedIndex are static, so every instance of the dialog shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms.FolderNaming
{
    public class frmFolderNaming : Form
    {
        /// <summary>
        /// Both the commit and cancel handlers reset this to false. It becomes true only when the
        /// committed Naming differs from the copy taken at the start of the commit. Being static,
        /// it keeps its value after the dialog instance is gone.
        /// </summary>
        public static bool HasChanges;
        /// <summary>
        /// Set to true by a successful commit. Nothing in this form sets it back to false.
        /// </summary>
        public static bool IsConfigured;
        /// <summary>
        /// Backing field of Output. The shown code assigns it only through the Output setter, which
        /// replaces null with a new WindowsOutput.
        /// </summary>
        private WindowsOutput _output;
        /// <summary>
        /// Holds whichever value was written last: the stored Value copied at load, or the uncased
        /// preview from ShowValueNaming. A load failure and the start of each ShowValueNaming call
        /// reset it to "".
        /// </summary>
        private string _namingValue;
        /// <summary>
        /// Static and reassigned by each constructor, so the last dialog opened decides its
        /// contents.
        /// </summary>
        public static List<Index> ListIndex;
        /// <summary>
        /// Each entry is a group of names picked together, joined with '#', for example "Nom#Date".
        /// The matching row in listIndexNaming shows the same names with the '#' removed
        /// ("NomDate"). Every lookup in this form depends on that pairing. The list is static, so
        /// it is shared by every instance of the dialog.
        /// </summary>
        public static List<string> ConctanedIndex;
        /// <summary>
        /// Owns ToolTipStaticText and is disposed with the form in Dispose.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox txtFolderName;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        private Button btnAddIndex;
        private Button btnAddAll;
        private TableLayoutPanel tableLayoutPanel5;
        private Button btnUp;
        private Button btnDown;
        private TableLayoutPanel tableLayoutPanel6;
        private GroupBox grBx1;
        private Button btnRemoveAll;
        private Button btnRemove;
        private GroupBox grBxIndex;
        private ListView listIndex;
        private TableLayoutPanel tableLayoutPanel7;
        private GroupBox gbxListNaming;
        private ListView listIndexNaming;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnValider;
        private Button btnCancel;
        private TableLayoutPanel tableLayoutPanel9;
        private GroupBox groupBox1;
        private TextBox txtStaticItem;
        /// <summary>
        /// Starts inactive. Rejected static text switches it on, and any edit of the static-text
        /// box switches it off again.
        /// </summary>
        private ToolTip ToolTipStaticText;
        private TableLayoutPanel tableLayoutPanel10;
        private Panel panel3;
        private GroupBox groupBox2;
        /// <summary>
        /// The three separator boxes map to '_' (chkSep_), '-' (chkSep1) and ' ' (chkSpaceSep)
        /// through ConcatSeparator.
        /// </summary>
        private CheckBox chkSep_;
        private CheckBox chkSep1;
        private GroupBox groupBoxMinMajNaming;
        /// <summary>
        /// The case boxes map to "Minuscule" and "Majuscule" through FormatNaming. Their handlers
        /// keep at most one of them checked.
        /// </summary>
        private CheckBox chkMin;
        private CheckBox chkMaj;
        private CheckBox chkSpaceSep;



        /// <summary>
        /// A null assignment is replaced with a new WindowsOutput, so Output is never null after it
        /// is set.
        /// </summary>
        public WindowsOutput Output
        {
            get { return _output; }
            set
            {
                if (value == null)
                    _output = new WindowsOutput();
                else
                    _output = value;
            }
        }
        /// <summary>
        /// Reads and writes the read-only preview box. The load and cancel paths set it from
        /// Utility.GetFolderFormattedName, while the editing handlers write ShowValueNaming into
        /// the box directly.
        /// </summary>
        public string NameText
        {
            get { return txtFolderName.Text; }
            set { txtFolderName.Text = value; }
        }
        /// <summary>
        /// Rebuilds the naming list from stored segments. Groups known in ConctanedIndex are kept
        /// as they are. Otherwise the first system label contained in the item wins, so the order
        /// of these tests matters. Otherwise the item is kept only if it names a known index or
        /// ends with a space, which marks static text. With no indexes known, every item is kept.
        /// </summary>
        public List<string> ListNamingItems
        {

            // There is no getter. The rows are turned back into a stored value by GetValueNaming.
            set
            {
                // Drops every current row, so the list afterwards holds only what this value
                // yields.
                listIndexNaming.Clear();
                foreach (string item in value)
                {
                    // The group test runs before the system-label tests, so a row whose joined
                    // names contain a date label is kept whole. For example, the item "NomDate" is
                    // kept when ConctanedIndex holds "Nom#Date".
                    if (ConctanedIndex.Exists(x => x.Replace("#", "").Equals(item)))
                        listIndexNaming.Items.Add(item);
                    else
                    {
                        // The test is Contains, not equality, so an item that only embeds a label
                        // is replaced by the bare label and its other text is lost. Date is tested
                        // before Date2, so an item containing both labels becomes the Date label.
                        if (item.Contains(I18n._("frmDocumentNaming.msg.Date")))
                            listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Date"));
                        else
                            if (item.Contains(I18n._("frmDocumentNaming.msg.Date2")))
                            listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Date2"));
                        else
                            if (item.Contains(I18n._("frmDocumentNaming.msg.Mois")))
                            listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Mois"));
                        else
                            if (item.Contains(I18n._("frmDocumentNaming.msg.Annee")))
                            listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Annee"));
                        else
                            if (item.Contains(I18n._("frmDocumentNaming.msg.Hour")))
                            listIndexNaming.Items.Add(I18n._("frmDocumentNaming.msg.Hour"));
                        else
                        {
                            // When indexes are known, an item that is neither a known index name
                            // nor space-ended static text is dropped without notice.
                            if (ListIndex.Count != 0)
                            {
                                foreach (Index idx in ListIndex)
                                {
                                    // The trailing-space test does not depend on idx, so static
                                    // text is added on the first pass, and the break keeps it from
                                    // being added twice.
                                    if (idx.Name.Trim() == item.Trim() || item.EndsWith(" "))
                                    {
                                        // The names are compared after Trim on both sides, so
                                        // "Client" matches an index named "Client ". The row keeps
                                        // the item text exactly as given, including any trailing
                                        // space.
                                        listIndexNaming.Items.Add(new ListViewItem(item));
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // With an empty ListIndex nothing can be checked, so the item is
                                // kept as it is.
                                listIndexNaming.Items.Add(new ListViewItem(item));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs no set-up at all. InitializeComponent is not called, so every control field stays
        /// null on an instance created this way.
        /// </summary>
        public frmFolderNaming()
        {
        }
        /// <summary>
        /// The order matters: controls must exist before translation and styling, and ListIndex and
        /// Output must be set before LoadFrmFolderNaming reads them.
        /// </summary>
        public frmFolderNaming(ref WindowsOutput output, List<Index> listIndex, List<Index> listIndexLad)
        {
            InitializeComponent();
            Traduction();
            CustomUI();
            // The merged result replaces the static ListIndex for every instance, including
            // dialogs that are already open.
            ListIndex = Utility.GetAllIndexes(listIndex, listIndexLad);
            // Output then refers to the caller's object, so the FolderNaming written on commit is
            // visible through the caller's variable. The ref parameter itself is never written
            // back. If the caller passes null, a new WindowsOutput is created that the caller
            // never sees.
            Output = output;
            LoadFrmFolderNaming();
        }
        /// <summary>
        /// The same set-up as the constructor above, for an FTPOutput, which is assigned through
        /// the WindowsOutput-typed Output property.
        /// </summary>
        public frmFolderNaming(ref FTPOutput output, List<Index> listIndex, List<Index> listIndexLad)
        {
            InitializeComponent();
            Traduction();
            CustomUI();
            ListIndex = Utility.GetAllIndexes(listIndex, listIndexLad);
            // Output then refers to the caller's FTPOutput object, so a commit changes that
            // object's FolderNaming.
            Output = output;
            LoadFrmFolderNaming();
        }

        /// <summary>
        /// ConctanedIndex is filled by the ref call inside the ListNamingItems argument before the
        /// setter runs, so the setter already sees the groups. Setting the separator and case first
        /// fires their CheckedChanged handlers against the list as it stands at that moment.
        /// </summary>
        private void LoadFrmFolderNaming()
        {
            try
            {
                if (Output != null)
                {
                    // Checking a separator box here raises its CheckedChanged handler. The box is
                    // not focused, so the handler only refreshes the preview and clears no other
                    // box.
                    ConcatSeparator = Output.FolderNaming.Separator;
                    // Starts from the stored Value, which has a different format from the preview
                    // that ShowValueNaming later puts here.
                    _namingValue = Output.FolderNaming.Value;
                    FormatNaming = Output.FolderNaming.Format;
                    // Runs before the next line refills ConctanedIndex, so it receives the groups
                    // as they stood before this load.
                    NameText = Utility.GetFolderFormattedName(Output.FolderNaming, ConctanedIndex, ListIndex);
                    ListNamingItems = Utility.GetFolderNamingItems(Output.FolderNaming.Value, ref ConctanedIndex, ListIndex);
                    // Leaves the static-text box empty, so the add button acts on the listIndex
                    // selection.
                    TxtStaticItem.Text = "";
                }
            }
            catch (Exception ex)
            {
                // On any failure the dialog falls back to an empty naming instead of staying
                // half-filled.
                _namingValue = "";
                NameText = "";
                // Replacing the static list also drops every group that other instances were
                // using.
                ConctanedIndex = new List<string>();
                // An empty list only clears the rows, because the setter adds nothing.
                ListNamingItems = new List<string>();
                TxtStaticItem.Text = "";
                LogFileManager.Info("Une erreur est survenue lors du remplisssage de la fenêtre", GetType(), ex);
            }
        }

        private void CustomUI()
        {
            // Every image here is loaded from a file path held in OBSConst. There is no try in
            // this method, so a missing file throws out of the constructor or out of the Load
            // handler.
            Icon = new Icon(OBSConst.ProductIco);

            // groupBoxs
            groupBox1.ForeColor = OBSConst.gbxForeColor;
            // Replaces the orange fore colour that InitializeComponent gives the group boxes.
            grBx1.ForeColor = OBSConst.gbxForeColor;
            groupBoxMinMajNaming.ForeColor = OBSConst.gbxForeColor;
            grBxIndex.ForeColor = OBSConst.gbxForeColor;
            gbxListNaming.ForeColor = OBSConst.gbxForeColor;
            groupBox2.ForeColor = OBSConst.gbxForeColor;

            // boutons naming
            btnAddIndex.BackgroundImage = Image.FromFile(OBSConst.btnToRightBackgroundImage);
            // These file images replace the embedded resource images that InitializeComponent
            // assigns.
            btnAddAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToRightBackgroundImage);
            btnRemove.BackgroundImage = Image.FromFile(OBSConst.btnToLeftBackgroundImage);
            btnRemoveAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToLeftBackgroundImage);
            btnUp.BackgroundImage = Image.FromFile(OBSConst.btnUpBackgroundImage);
            btnDown.BackgroundImage = Image.FromFile(OBSConst.btnDownBackgroundImage);
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }
        /// <summary>
        /// Runs after InitializeComponent, so the I18n lookups override the texts loaded from the
        /// form resources. Each text is fetched by key.
        /// </summary>
        private void Traduction()
        {
            grBxIndex.Text = I18n._("grBxIndex.Text");
            gbxListNaming.Text = I18n._("gbxListNaming.Text");
            btnValider.Text = I18n._("Valider");
            btnCancel.Text = I18n._("btnCancel.Text");
            grBx1.Text = I18n._("grBx1.Text");
            // The form caption.
            Text = I18n._("frmFolderNaming.Text");
            groupBox1.Text = I18n._("textIndex.Text");
            groupBoxMinMajNaming.Text = I18n._("groupBoxMinMajNaming.Text");
            chkMaj.Text = I18n._("chkMaj.Text");
            chkMin.Text = I18n._("chkMin.Text");
            chkSpaceSep.Text = I18n._("AlveDex.uctZoneOptions.SpaceSeparator");
            groupBox2.Text = I18n._("frmFolderNaming.groupBox2.Text");
        }

        /// <summary>
        /// Move and remove act only on a selected row, so they follow the selection state.
        /// </summary>
        private void listIndexNaming_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                // e.IsSelected describes only the item the event reports, so the buttons end in
                // the state of the last event raised for a selection change.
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
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selected row nothing moves and the preview is left as it is.
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    MoveListViewItem(listIndexNaming, true);
                    // Row order is segment order, so the preview is rebuilt after each swap.
                    txtFolderName.Text = ShowValueNaming();
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Swaps the texts of the selected row and its neighbour instead of moving the items, then
        /// selects the neighbour so the selection follows the moved text. It relies on MultiSelect
        /// being off, so SelectedItems[0] is the only selection. At either end it only refocuses
        /// the list.
        /// </summary>
        private void MoveListViewItem(ListView lv, bool moveUp)
        {
            try
            {
            
                string name;
                // SelectedItems[0] is the only selection because listIndexNaming has MultiSelect
                // off. The callers check that a row is selected before calling.
                var selIndex = lv.SelectedItems[0].Index;
                if (moveUp)
                {
                    // The top row cannot move up.
                    if (selIndex == 0)
                    {
                        lv.Focus();
                        return;
                    }

                  
                    // Only texts move and the ListViewItem objects stay where they are. Groups are
                    // matched by row text, so a group follows its text. For example, rows [A, B,
                    // C] with B selected become [B, A, C].
                    for (var i = 0; i < lv.Items[selIndex].SubItems.Count; i++)
                    {
                        name = lv.Items[selIndex - 1].SubItems[i].Text;
                        lv.Items[selIndex - 1].SubItems[i].Text = lv.Items[selIndex].SubItems[i].Text;
                        lv.Items[selIndex].SubItems[i].Text = name;
                    }
                    // With single selection on, selecting the neighbour deselects the original
                    // row, and this raises ItemSelectionChanged for both rows.
                    lv.Items[selIndex - 1].Selected = true;
                    lv.Refresh();
                    lv.Focus();
                }
                else
                {
                    // The bottom row cannot move down.
                    if (selIndex == lv.Items.Count - 1)
                    {
                        
                        lv.Focus();
                        return;
                    }

                    for (var i = 0; i < lv.Items[selIndex].SubItems.Count; i++)
                    {
                        name = lv.Items[selIndex + 1].SubItems[i].Text;
                        lv.Items[selIndex + 1].SubItems[i].Text = lv.Items[selIndex].SubItems[i].Text;
                        lv.Items[selIndex].SubItems[i].Text = name;
                    }
                    lv.Items[selIndex + 1].Selected = true;
                    lv.Refresh();
                    lv.Focus();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void btnAddIndex_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty static-text box means the button adds the selection from listIndex
                // instead.
                if (txtStaticItem.Text.Trim() == "")
                {
                    // A single selected name is added as a plain row and no group is recorded for
                    // it.
                    if (listIndex.SelectedItems.Count == 1)
                    {
                        AddItemToNamingList(listIndex.SelectedItems[0].Text);
                        listIndex.Refresh();
                        listIndex.Focus();
                    }
                    else
                    {
                        // Several selected names become a single row. The row shows them joined
                        // with nothing, and ConctanedIndex records them joined with '#', so the
                        // separator can be inserted later.
                        string itemName = "";
                        string itemNamechecked = "";
                        // Names are joined in SelectedItems order. For example, selecting "Nom"
                        // and "Date" gives the row "NomDate" and the group "Nom#Date".
                        for (int i = 0; i < listIndex.SelectedItems.Count; i++)
                        {
                            itemName += listIndex.SelectedItems[i].Text;
                            itemNamechecked += listIndex.SelectedItems[i].Text;
                            if (i + 1 < listIndex.SelectedItems.Count)
                                itemNamechecked += "#";
                        }
                        // ConctanedIndex is static and stays null until a load or an add creates
                        // it.
                        if(ConctanedIndex == null)
                        {
                            ConctanedIndex = new List<string>();
                        }
                        // Duplicates are not checked. If the same group is added twice, Find and
                        // Remove act on the first match only.
                        ConctanedIndex.Add(itemNamechecked);
                        AddItemToNamingList(itemName);
                        listIndex.Refresh();
                        listIndex.Focus();

                    }

                }
                else
                {

                    // Static text becomes a folder name, so characters that are not allowed in
                    // paths are refused and listed in the tooltip.
                    if (!Utility.ContainSpecialChar(txtStaticItem.Text))
                    {
                        // The trailing space is the marker that ShowValueNaming and
                        // ListNamingItems use to recognise static text.
                        listIndexNaming.Items.Add(new ListViewItem(txtStaticItem.Text.Trim() + " "));
                        // Clearing the text raises TextChanged, which disables the add button and
                        // hides the tooltip.
                        txtStaticItem.Focus();
                        txtStaticItem.Text = "";
                    }
                    else
                    {
                        ToolTipStaticText.Active = true;
                        ToolTipStaticText.ShowAlways = true;
                        ToolTipStaticText.Show(I18n._("frmFolderNaming.StaticTextError.SpecialChars")+ " \\, :, /, ?, *, <, >, |", txtStaticItem);
                    }

                }
                // Runs on every path, including rejected static text, so the preview always
                // matches the rows.
                txtFolderName.Text = ShowValueNaming();


            }
            catch (Exception ex)
            {
            }
        }
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selected row the button does nothing.
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    MoveListViewItem(listIndexNaming, false);
                    txtFolderName.Text = ShowValueNaming();
                }

            }
            catch (Exception ex)
            {
            }
        }
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Every listIndex row is added, including the five system labels. Rows already in
                // the naming list are not filtered, so a second click duplicates them.
                foreach (ListViewItem item in listIndex.Items)
                {
                    AddItemToNamingList(item.Text);
                }
                txtFolderName.Text = ShowValueNaming();

            }
            catch (Exception ex)
            {
            }
        }
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts on the first selected row. Single selection makes this the only one.
                if (listIndexNaming.SelectedItems.Count > 0)
                {

                    // Forgets the group whose '#'-stripped text equals the removed row, so a later
                    // row with the same text is not read as a group. Find returns null when
                    // nothing matches, and List.Remove(null) then removes nothing.
                    ConctanedIndex.Remove(ConctanedIndex.Find(x => x.Replace("#", "").Equals(listIndexNaming.SelectedItems[0].Text)));
                    listIndexNaming.Items.Remove(listIndexNaming.SelectedItems[0]);
                }
                txtFolderName.Text = ShowValueNaming();
                // The same reset of the source list colour happens after Remove All and after a
                // double-click add.
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
            }
        }
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                // The button states are reset here because clearing does not leave a selection
                // that could re-enable them.
                listIndexNaming.Items.Clear();
                btnRemove.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                // Clearing the shared static list also removes groups that other open instances
                // use.
                ConctanedIndex.Clear();
                txtFolderName.Text = ShowValueNaming();
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Every branch adds the text as a single row, so system labels and index names are stored
        /// alike.
        /// </summary>
        private void AddItemToNamingList(string itemName)
        {
            try
            {
                // These comparisons are exact and case-sensitive. The Date2 label has no branch of
                // its own and reaches the final line, which adds it the same way.
                if (itemName == I18n._("frmDocumentNaming.msg.Hour"))
                {
                    listIndexNaming.Items.Add(new ListViewItem(itemName));
                    return;
                }
                if (itemName == I18n._("frmDocumentNaming.msg.Date"))
                {
                    listIndexNaming.Items.Add(new ListViewItem(itemName));
                    return;
                }
                if (itemName == I18n._("frmDocumentNaming.msg.Mois"))
                {
                    listIndexNaming.Items.Add(new ListViewItem(itemName));
                    return;
                }
                if (itemName == I18n._("frmDocumentNaming.msg.Annee"))
                {
                    listIndexNaming.Items.Add(new ListViewItem(itemName));
                    return;
                }
                listIndexNaming.Items.Add(new ListViewItem(itemName));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// "Majuscule" wins over "Minuscule" if both are checked. Any other value clears both,
        /// which means no case change.
        /// </summary>
        public string FormatNaming
        {
            get
            {
                // This getter is what ShowValueNaming and the commit handler read to decide the
                // case.
                if (chkMaj.Checked) return "Majuscule";
                if (chkMin.Checked) return "Minuscule";
                return "";
            }
            set
            {
                // The test ignores case, so "majuscule" checks chkMaj. A null value throws at
                // ToUpper, and during load that exception lands in LoadFrmFolderNaming's catch.
                // Checking one box from here raises its handler, which clears the other box.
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
        /// The order of these tests decides the result if several boxes are checked. None checked
        /// means the group names are joined with nothing.
        /// </summary>
        public string ConcatSeparator
        {
            get
            {
                // Checking one box from code leaves the others as they are, so during a load more
                // than one box can end up checked, and this order then picks '-' over '_' over '
                // '.
                if (chkSep1.Checked) return "-";
                if (chkSep_.Checked) return "_";
                if (chkSpaceSep.Checked) return " ";
                return "";
            }
            set
            {
                // The match is exact and case-sensitive.
                switch (value)
                {
                    case "-":
                        chkSep1.Checked = true;
                        break;
                    case "_":
                        chkSep_.Checked = true;
                        break;
                    case " ":
                        chkSpaceSep.Checked = true;
                        break;
                    default:
                        chkMaj.Checked = false;
                        chkMin.Checked = false;
                        break;

                }
            }
        }
        /// <summary>
        /// Builds the on-screen preview and leaves the uncased preview in _namingValue. Rows become
        /// folder levels joined by '/'. A '#' group has its '#' replaced by the chosen separator.
        /// For example, rows "NomDate" (group "Nom#Date") and "Client " with "-" give
        /// "Nom-Date/Client". Case is applied last, through FormatNaming.
        /// </summary>
        private string ShowValueNaming()
        {
            string namingExemple = "";
            _namingValue = "";
            try
            {
                foreach (ListViewItem item in listIndexNaming.Items)
                {
                    // Exists and Find use the same test, and Find returns the first matching
                    // group.
                    if (ConctanedIndex.Exists(x => x.Replace("#", "").Equals(item.Text)))
                    {
                        namingExemple += ConctanedIndex.Find(x => x.Replace("#", "").Equals(item.Text)).Replace("#", ConcatSeparator) + "/";
                    }
                    else
                    {
                        // A trailing space marks typed static text, so it is trimmed here and
                        // never reaches the path.
                        if (item.Text.EndsWith( " "))
                            namingExemple += item.Text.Trim() + "/";
                        else namingExemple += item.Text + "/";
                    }
                }
                // Each segment is added with a trailing '/', so the last one is stripped. An empty
                // list leaves "" untouched.
                if (namingExemple.EndsWith("/"))
                    namingExemple = namingExemple.Remove(namingExemple.Length - 1, 1); ;
                // Keeps the segments before the case change is applied.
                _namingValue = namingExemple;
                return Utility.GetLowerUpperName(namingExemple, FormatNaming);
            }
            catch (Exception ex)
            {
                LogFileManager.Info("Une erreur est survenue lors de la récupération d ela valeur", GetType(), ex);
                // On error the method returns the segments built so far, uncased, and _namingValue
                // stays "".
                return namingExemple;
            }
        }

        /// <summary>
        /// Builds the stored value, which differs from the preview. Localised system-date labels
        /// become fixed tokens, so the stored value does not depend on the UI language. '#' groups
        /// keep '#' rather than the separator, and every segment, including the last, ends with
        /// '/'. For example, rows [Date label, "NomDate"] give "Date SystèmeJJ-MM-AAAA/Nom#Date/".
        /// </summary>
        public string GetValueNaming()
        {
            try
            {
                // Unlike ShowValueNaming, system labels are tested before groups here, and no
                // final '/' is removed.
                string nameValue = "";
                foreach (ListViewItem item in listIndexNaming.Items)
                {
                    // Comparisons ignore case, so a row whose text differs from a label only in
                    // case is still stored as the system token.
                    if (item.Text.ToLower() == I18n._("frmDocumentNaming.msg.Date").ToLower())
                        nameValue += "Date Système" + "JJ-MM-AAAA" + "/";
                    else
                        if (item.Text.ToLower() == I18n._("frmDocumentNaming.msg.Date2").ToLower())
                        nameValue += "Date Système" + "AAMMJJ" + "/";
                    else
                        if (item.Text.ToLower() == I18n._("frmDocumentNaming.msg.Mois").ToLower())
                        nameValue += "Mois Système/";
                    else
                        if (item.Text.ToLower() == I18n._("frmDocumentNaming.msg.Annee").ToLower())
                        nameValue += "Année Système/";
                    else
                            if (item.Text.ToLower() == I18n._("frmDocumentNaming.msg.Hour").ToLower())
                        nameValue += "Heure Système/";
                    else if (ConctanedIndex.Exists(x => x.Replace("#", "").Equals(item.Text)))
                    {
                        // Each part of a group is turned into a token the same way as a single
                        // row. For example, the group "Nom#<Hour label>" becomes "Nom#Heure
                        // Système/".
                        foreach (var id in ConctanedIndex.Find(x => x.Replace("#", "").Equals(item.Text)).Split('#'))
                        {
                            if (id.ToLower() == I18n._("frmDocumentNaming.msg.Date").ToLower())
                                nameValue += "Date Système" + "JJ-MM-AAAA" + "#";
                            else
                             if (id.ToLower() == I18n._("frmDocumentNaming.msg.Date2").ToLower())
                                nameValue += "Date Système" + "AAMMJJ" + "#";
                            else
                             if (id.ToLower() == I18n._("frmDocumentNaming.msg.Mois").ToLower())
                                nameValue += "Mois Système" + "#";
                            else
                             if (id.ToLower() == I18n._("frmDocumentNaming.msg.Annee").ToLower())
                                nameValue += "Année Système" + "#";
                            else
                             if (id.ToLower() == I18n._("frmDocumentNaming.msg.Hour").ToLower())
                                nameValue += "Heure Système" + "#";
                            else
                                nameValue += id + "#";
                        }
                        // Removes the '#' left after the last part of the group before closing the
                        // segment.
                        nameValue = nameValue.Remove(nameValue.Length - 1);
                        // Closes the group segment in the same way as every other row.
                        nameValue += "/";
                    }
                    else
                        nameValue += item.Text + "/";
                }
                // An empty list returns "", which the commit handler stores as a default Naming.
                return nameValue;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                // An error also returns "", so a failed build is committed like an empty list.
                return "";
            }

        }
        private void listIndex_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Takes the same steps as the add button, except that typed static text is
                // ignored.
                if (listIndex.SelectedItems.Count == 1)
                {
                    AddItemToNamingList(listIndex.SelectedItems[0].Text);
                    listIndex.Refresh();
                    listIndex.Focus();
                    txtFolderName.Text = ShowValueNaming();
                    listIndex.ForeColor = Color.Black;
                }
                else
                {
                    string itemName = "";
                    string itemNamechecked = "";
                    for (int i = 0; i < listIndex.SelectedItems.Count; i++)
                    {
                        itemName += listIndex.SelectedItems[i].Text;
                        itemNamechecked += listIndex.SelectedItems[i].Text;
                        if (i + 1 < listIndex.SelectedItems.Count)
                            itemNamechecked += "#";
                    }
                    if (ConctanedIndex == null)
                    {
                        ConctanedIndex = new List<string>();
                    }
                    // A group is recorded exactly as btnAddIndex_Click records one. See that
                    // method.
                    ConctanedIndex.Add(itemNamechecked);
                    AddItemToNamingList(itemName);
                    listIndex.Refresh();
                    listIndex.Focus();
                    txtFolderName.Text = ShowValueNaming();
                    listIndex.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Selecting anything in listIndex clears the preview until the next add refreshes it.
        /// </summary>
        private void listIndex_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Uses the same test as listIndex_SelectedIndexChanged, so the add button is
                // enabled when there is a selection or typed text.
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                    // Clearing the preview does not change the rows, and the next add rebuilds it.
                    txtFolderName.Text = "";
                }
                else if (txtStaticItem.Text.Trim() == "")
                    btnAddIndex.Enabled = false;
                else btnAddIndex.Enabled = true;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// A selection always enables adding. Without one, adding depends on typed static text.
        /// </summary>
        private void listIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                    txtFolderName.Text = "";
                }
                else if (txtStaticItem.Text.Trim() == "")
                    btnAddIndex.Enabled = false;
                else btnAddIndex.Enabled = true;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// CustomUI has already run in the constructor. It runs again here, reloading the button
        /// images.
        /// </summary>
        private void frmFolderNaming_Load(object sender, EventArgs e)
        {
            CustomUI();
            // Runs after the constructor, so the rows loaded there are unchanged while listIndex
            // is rebuilt.
            FillListIndex();
        }
        /// <summary>
        /// The five system date and time labels always come first. Mandatory indexes are always
        /// listed, and the others only when the plugin attribute FOLDERISINCLUDE is "true".
        /// </summary>
        private void FillListIndex()
        {
            try
            {
                // Removes the four items the designer loads from resources before the real ones
                // are added.
                listIndex.Items.Clear();
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Hour")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Date")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Mois")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Annee")));
                listIndex.Items.Add(new ListViewItem(I18n._("frmDocumentNaming.msg.Date2")));
                // If ListIndex is null the loop throws, the catch hides the error, and only the
                // five labels remain.
                foreach (Index idx in ListIndex)
                {
                    if (idx.IsMandatory)
                        listIndex.Items.Add(new ListViewItem(idx.Name));
                    else if (PluginAttributesManager.IsAttributeHasValue(@"OBSPluginOutputFolderNaming", "FOLDERISINCLUDE", "true"))
                        listIndex.Items.Add(new ListViewItem(idx.Name));
                }
            }
            catch (Exception ex)
            {
            }
        }
        //changement d'icone des boutons Folder Naming
        private void btnAddIndex_MouseHover(object sender, EventArgs e)
        {
            // Each hover loads a new image from disk, and the matching Leave handler loads the
            // normal image back. All the button pairs below work this way.
            btnAddIndex.BackgroundImage = Image.FromFile(OBSConst.btnToRightBackgroundImageMouseHover);
        }
        private void btnAddIndex_MouseLeave(object sender, EventArgs e)
        {
            btnAddIndex.BackgroundImage = Image.FromFile(OBSConst.btnToRightBackgroundImage);
        }
        private void btnAddAll_MouseHover(object sender, EventArgs e)
        {
            btnAddAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToRightBackgroundImageMouseHover);
        }
        private void btnAddAll_MouseLeave(object sender, EventArgs e)
        {
            btnAddAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToRightBackgroundImage);
        }
        private void btnRemove_MouseHover(object sender, EventArgs e)
        {
            btnRemove.BackgroundImage = Image.FromFile(OBSConst.btnToLeftBackgroundImageMouseHover);
        }
        private void btnRemove_MouseLeave(object sender, EventArgs e)
        {
            btnRemove.BackgroundImage = Image.FromFile(OBSConst.btnToLeftBackgroundImage);

        }
        private void btnRemoveAll_MouseHover(object sender, EventArgs e)
        {
            btnRemoveAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToLeftBackgroundImageMouseHover);
        }
        private void btnRemoveAll_MouseLeave(object sender, EventArgs e)
        {
            btnRemoveAll.BackgroundImage = Image.FromFile(OBSConst.btnAllToLeftBackgroundImage);
        }
        private void btnUp_MouseHover(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = Image.FromFile(OBSConst.btnUpBackgroundImageMouseOver);
        }
        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = Image.FromFile(OBSConst.btnUpBackgroundImage);
        }
        private void btnDown_MouseHover(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = Image.FromFile(OBSConst.btnDownBackgroundImageMouseOver);
        }
        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = Image.FromFile(OBSConst.btnDownBackgroundImage);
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

        private void txtStaticItem_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    try
                    {
                        // With no typed text, Enter uses only the first selected listIndex row and
                        // builds no group. When nothing is selected the index throws, the inner
                        // catch absorbs it, and neither a row nor the preview changes.
                        if (txtStaticItem.Text.Trim() == "")
                        {

                            AddItemToNamingList(listIndex.SelectedItems[0].Text);
                            listIndex.Refresh();
                            listIndex.Focus();
                        }
                        else
                        {
                            if (!Utility.ContainSpecialChar(txtStaticItem.Text))
                            {
                                // Uses the same trailing-space marker and the same character check
                                // as the add button.
                                listIndexNaming.Items.Add(new ListViewItem(txtStaticItem.Text.Trim() + " "));
                                txtStaticItem.Focus();
                                txtStaticItem.Text = "";
                            }
                            else
                            {
                                ToolTipStaticText.Active = true;
                                ToolTipStaticText.ShowAlways = true;
                                ToolTipStaticText.Show(I18n._("frmFolderNaming.StaticTextError.SpecialChars") + " \\, :, /, ?, *, <, >, |", txtStaticItem);
                            }

                        }
                        // Skipped whenever an earlier step in this block throws.
                        txtFolderName.Text = ShowValueNaming();

                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Entering the static-text box clears the listIndex selection, so the add button then acts
        /// on the typed text.
        /// </summary>
        private void txtStaticItem_Enter(object sender, EventArgs e)
        {
            listIndex.SelectedItems.Clear();
            // Uses the same enabling rule as TextChanged.
            if (txtStaticItem.Text.Trim() == "")
                btnAddIndex.Enabled = false;
            else btnAddIndex.Enabled = true;
        }

        private void txtStaticItem_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, because added static text is trimmed anyway.
            if (txtStaticItem.Text.Trim() == "")
                btnAddIndex.Enabled = false;
            else btnAddIndex.Enabled = true;
            // Hides the invalid-character tooltip as soon as the text is edited.
            ToolTipStaticText.Active = false;
        }
        /// <summary>
        /// Unchecking chkMaj fires its own handler, which refreshes the preview again. Either way
        /// at most one case option stays checked.
        /// </summary>
        private void chkMin_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Checking chkMin triggers chkMaj's handler, which leaves chkMin checked and
                // refreshes the preview again.
                if (chkMin.Checked)
                    chkMaj.Checked = false;
                txtFolderName.Text = ShowValueNaming();
            }
            catch (Exception ex)
            {
            }
        }
        private void chkMaj_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // This mirrors chkMin_CheckedChanged with the roles of the two boxes swapped.
                if (chkMaj.Checked)
                    chkMin.Checked = false;
                txtFolderName.Text = ShowValueNaming();
            }

            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Lets the user reorder the names inside one concatenated entry. A '#' entry matches the
        /// clicked row when its parts, joined with nothing, equal the row text. For example,
        /// "Nom#Date" matches a row showing "NomDate".
        /// </summary>
        private void listIndexNaming_DoubleClick(object sender, EventArgs e)
        {
            foreach (var item in ConctanedIndex)
            {

                string val = "";
                // Joining the parts with nothing gives the same text as x.Replace("#", "")
                // elsewhere in this form.
                for(int i=0;i< item.Split('#').Length;i++)
                {
                    val += item.Split('#')[i];
                }
                if(val.Equals(listIndexNaming.SelectedItems[0].Text))
                {
                    // The entry is removed and a reordered copy added while ConctanedIndex is
                    // being enumerated. The break right after this is what keeps the foreach from
                    // advancing over the changed list.
                    ConctanedIndex.Remove(item);
                    // The popup is given the original '#' string of the group.
                    frmPopupOrderConcatIndex frmPopupOrderConcatIndex = new frmPopupOrderConcatIndex(item);
                    // The items are read after the popup closes, whatever way it was closed.
                    frmPopupOrderConcatIndex.ShowDialog();
                    string itemText = "";
                    foreach (ListViewItem _item in frmPopupOrderConcatIndex.listIndex.Items)
                    {
                        itemText += _item.Text + "#";
                    }
                    // Drops the trailing '#', which assumes the popup returns at least one item.
                    itemText = itemText.Remove(itemText.Length - 1);
                    // The reordered group goes to the end of ConctanedIndex. Lookups match by
                    // text, so its position does not matter.
                    ConctanedIndex.Add(itemText);
                    // The row shows the reordered names with no separator, so it keeps matching
                    // the new entry by '#'-stripped text.
                    listIndexNaming.SelectedItems[0].Text = itemText.Replace("#","");
                    break;

                }

            }
        }

        /// <summary>
        /// Only a user click, which gives the box focus, clears the other separators. Unchecking
        /// them from code does not focus them, so their handlers only refresh the preview and do
        /// not cascade. The same holds for the two handlers below.
        /// </summary>
        private void chkSep1_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSep1.Focused)
            {
                if (chkSep_.Checked)
                    chkSep_.Checked = false;
                if (chkSpaceSep.Checked)
                    chkSpaceSep.Checked = false;
            }
            // The preview is refreshed whether the box was checked or unchecked.
            txtFolderName.Text = ShowValueNaming();
          
        }
        private void chkSep__CheckedChanged(object sender, EventArgs e)
        {
            if (chkSep_.Focused)
            {
                if (chkSep1.Checked)
                    chkSep1.Checked = false;
                if(chkSpaceSep.Checked)
                    chkSpaceSep.Checked = false;
            }
            // This mirrors chkSep1_CheckedChanged for the '_' separator.
            txtFolderName.Text = ShowValueNaming();
        }

        private void chkSpaceSep_CheckedChanged(object sender, EventArgs e)
        {
            if(chkSpaceSep.Focused)
            {
                if (chkSep1.Checked)
                    chkSep1.Checked = false;
                if (chkSep_.Checked)
                    chkSep_.Checked = false;
            }
            // This mirrors chkSep1_CheckedChanged for the space separator.
            txtFolderName.Text = ShowValueNaming();
        }

        /// <summary>
        /// Commits the dialog. The previous naming is copied before it is replaced so that
        /// HasChanges can compare old and new. An empty Value is stored as a fresh default Naming
        /// rather than as a Naming that keeps a separator or case setting. Close runs before the
        /// flags are set, so code that reacts to closing still sees the values from before this
        /// click.
        /// </summary>
        private void btnValider_MouseClick(object sender, MouseEventArgs e)
        {
            HasChanges = false;
            try
            {
                Naming backupNaming = new Naming(Output.FolderNaming);
                // Reads the current boxes and rows, so the stored Naming matches the preview
                // except for case, which is kept in Format.
                Output.FolderNaming = new Naming { Separator = ConcatSeparator, Format = FormatNaming, Value = GetValueNaming() };
                if (string.IsNullOrEmpty(Output.FolderNaming.Value))
                    Output.FolderNaming = new Naming();
                // btnValider carries DialogResult.OK from the designer, so a modal caller receives
                // OK. If an exception is thrown before this line, the dialog stays open and
                // HasChanges stays false.
                Close();
                IsConfigured = true;
                // Compared with the copy taken at entry, not with the object the dialog opened
                // with, because Output.FolderNaming has been replaced by then.
                HasChanges = !backupNaming.Equals(Output.FolderNaming);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Rebuilds the displayed name from the unchanged Output.FolderNaming, so edits made here
        /// are dropped.
        /// </summary>
        private void btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // Output.FolderNaming is not touched, so the stored naming stays as it was when the
            // dialog opened.
            HasChanges = false;
            NameText = Utility.GetFolderFormattedName(Output.FolderNaming, ConctanedIndex, ListIndex);
            // Closing a modal form this way gives the caller DialogResult.Cancel, because
            // btnCancel sets no DialogResult.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip, so it is released together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, takes sizes, texts and the four initial listIndex
        /// items from the form resources, and wires every handler. Traduction, CustomUI and
        /// FillListIndex later overwrite the texts, colours, images and items. listIndexNaming is
        /// given MultiSelect off here, and MoveListViewItem and listIndexNaming_DoubleClick depend
        /// on that.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFolderNaming));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grBx1 = new System.Windows.Forms.GroupBox();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnAddIndex = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkSpaceSep = new System.Windows.Forms.CheckBox();
            this.chkSep_ = new System.Windows.Forms.CheckBox();
            this.chkSep1 = new System.Windows.Forms.CheckBox();
            this.grBxIndex = new System.Windows.Forms.GroupBox();
            this.listIndex = new System.Windows.Forms.ListView();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxMinMajNaming = new System.Windows.Forms.GroupBox();
            this.chkMin = new System.Windows.Forms.CheckBox();
            this.chkMaj = new System.Windows.Forms.CheckBox();
            this.gbxListNaming = new System.Windows.Forms.GroupBox();
            this.listIndexNaming = new System.Windows.Forms.ListView();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtStaticItem = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ToolTipStaticText = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grBx1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grBxIndex.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBoxMinMajNaming.SuspendLayout();
            this.gbxListNaming.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel8, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grBx1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // grBx1
            // 
            this.grBx1.Controls.Add(this.txtFolderName);
            resources.ApplyResources(this.grBx1, "grBx1");
            this.grBx1.ForeColor = System.Drawing.Color.Orange;
            this.grBx1.Name = "grBx1";
            this.grBx1.TabStop = false;
            // 
            // txtFolderName
            // 
            this.txtFolderName.BackColor = System.Drawing.Color.White;
            this.txtFolderName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtFolderName, "txtFolderName");
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.ReadOnly = true;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel7, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel9, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel10, 2, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnRemoveAll, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.btnAddIndex, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnAddAll, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.btnRemove, 0, 2);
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
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.BackgroundImage = global::DRADEZA.Resource.remove_off;
            this.btnRemove.FlatAppearance.BorderSize = 0;
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnRemove.MouseLeave += new System.EventHandler(this.btnRemove_MouseLeave);
            this.btnRemove.MouseHover += new System.EventHandler(this.btnRemove_MouseHover);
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
            this.tableLayoutPanel6.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.grBxIndex, 0, 1);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkSpaceSep);
            this.groupBox2.Controls.Add(this.chkSep_);
            this.groupBox2.Controls.Add(this.chkSep1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.ForeColor = System.Drawing.Color.Orange;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkSpaceSep
            // 
            resources.ApplyResources(this.chkSpaceSep, "chkSpaceSep");
            this.chkSpaceSep.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSpaceSep.Name = "chkSpaceSep";
            this.chkSpaceSep.UseVisualStyleBackColor = true;
            this.chkSpaceSep.CheckedChanged += new System.EventHandler(this.chkSpaceSep_CheckedChanged);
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
            // grBxIndex
            // 
            this.grBxIndex.Controls.Add(this.listIndex);
            resources.ApplyResources(this.grBxIndex, "grBxIndex");
            this.grBxIndex.ForeColor = System.Drawing.Color.Orange;
            this.grBxIndex.Name = "grBxIndex";
            this.grBxIndex.TabStop = false;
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
            this.listIndex.SelectedIndexChanged += new System.EventHandler(this.listIndex_SelectedIndexChanged);
            this.listIndex.DoubleClick += new System.EventHandler(this.listIndex_DoubleClick);
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.groupBoxMinMajNaming, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.gbxListNaming, 0, 1);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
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
            this.listIndexNaming.DoubleClick += new System.EventHandler(this.listIndexNaming_DoubleClick);
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtStaticItem);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.Orange;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtStaticItem
            // 
            resources.ApplyResources(this.txtStaticItem, "txtStaticItem");
            this.txtStaticItem.Name = "txtStaticItem";
            this.txtStaticItem.TextChanged += new System.EventHandler(this.txtStaticItem_TextChanged);
            this.txtStaticItem.Enter += new System.EventHandler(this.txtStaticItem_Enter);
            this.txtStaticItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStaticItem_KeyDown);
            // 
            // tableLayoutPanel10
            // 
            resources.ApplyResources(this.tableLayoutPanel10, "tableLayoutPanel10");
            this.tableLayoutPanel10.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnValider, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.BackgroundImage = global::DRADEZA.Resource.btn_vista_ok_Off_130_30;
            this.btnValider.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.TabStop = false;
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnValider_MouseClick);
            this.btnValider.MouseLeave += new System.EventHandler(this.btnValider_MouseLeave);
            this.btnValider.MouseHover += new System.EventHandler(this.btnValider_MouseHover);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = global::DRADEZA.Resource.btn_vista_del_Off_130_30;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCancel_MouseClick);
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancel_MouseHover);
            // 
            // ToolTipStaticText
            // 
            this.ToolTipStaticText.Active = false;
            this.ToolTipStaticText.AutomaticDelay = 0;
            this.ToolTipStaticText.IsBalloon = true;
            this.ToolTipStaticText.ShowAlways = true;
            this.ToolTipStaticText.UseAnimation = false;
            // 
            // frmFolderNaming
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmFolderNaming";
            this.Load += new System.EventHandler(this.frmFolderNaming_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grBx1.ResumeLayout(false);
            this.grBx1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grBxIndex.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.groupBoxMinMajNaming.ResumeLayout(false);
            this.groupBoxMinMajNaming.PerformLayout();
            this.gbxListNaming.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Setting these only rebinds the field that the handlers use. The control already placed
        /// in the layout is not swapped.
        /// </summary>
        public Button BtnValider { get => btnValider; set => btnValider = value; }
        /// <summary>
        /// LoadFrmFolderNaming clears the static-text box through this property.
        /// </summary>
        public TextBox TxtStaticItem { get => txtStaticItem; set => txtStaticItem = value; }
        public Button BtnCancel { get => btnCancel; set => btnCancel = value; }
    }
}
