/*
 * Lets the user build an ordered list of index names by picking from a list of available indexes.
 * On Load, FillListIndex fills the left list from ListIndex and the right list from
 * SelectedIndexes, so both must be set first, normally through the three-argument constructor. The
 * add buttons and double-click copy names from left to right, while the remove, up and down
 * buttons edit the right list in place. Valider copies the right list, in its displayed order,
 * back into SelectedIndexes before closing with DialogResult.OK. Most handlers catch and discard
 * every exception, so a failing step simply leaves the lists as they were.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace DRADEZA.Forms
{
    public partial class frmIndexesToKeywords : Form
    {
        #region Attributs
        /// <summary>
        /// Culture courante de l'application
        /// </summary>
        public static System.Globalization.CultureInfo language;

        /// <summary>
        /// Property contenant le nom de la structure de naming
        /// </summary>
        public string NamingValue { get; set; }

        /// <summary>
        /// Property contenant la liste des items disponibles
        /// </summary>
        public List<Index> ListIndex { get; set; }

        /// <summary>
        /// Liste des index actuellement sélectionnés
        /// </summary>
        public List<string> SelectedIndexes { get; set; }

        /// <summary>
        /// Array eventuel éléments naming existants
        /// </summary>
        public List<string> ListNamingItems
        {
            // Clears the right list, then adds each given name only if it matches, after trimming
            // both sides, the Name of an entry in ListIndex. The break stops at the first match,
            // so a name is added once even when ListIndex holds it twice. The untrimmed text is
            // what gets added: " A" matching index "A" shows as " A". ListIndex must already be
            // set. FillListIndex clears this list again on Load, so names set before the form
            // loads are replaced by SelectedIndexes.
            set
            {
                listIndexNaming.Clear();
                foreach (var item in value)
                {
                    foreach (var i in ListIndex)
                    {
                        if (i.Name.Trim() == item.Trim())
                        {
                            listIndexNaming.Items.Add(new ListViewItem(item));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bouton de validation
        /// </summary>
        public Button BtnValider
        {
            // Assigning this only changes the field; the control already placed in the layout
            // keeps its position and its handlers.
            get { return btnValider; }
            set { btnValider = value; }
        }

        /// <summary>
        /// Bouton d'annulation
        /// </summary>
        public Button BtnCancel
        {
            // Same as BtnValider: a new Button assigned here is not added to the form.
            get { return btnCancel; }
            set { btnCancel = value; }
        }
        #endregion

        /// <summary>
        /// Méthode d'initialisation d'objet
        /// </summary>
        public frmIndexesToKeywords()
        {
            // The field is static, so it holds the culture of the thread that built the most
            // recent instance.
            language = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Must run before Traduction and CustomUI, which set properties on the controls it
            // creates.
            InitializeComponent();

            // There is no try here, so an icon file that cannot be loaded makes the constructor
            // throw.
            this.Icon = new Icon(OBSConst.ProductIco);

            Traduction();
            CustomUI();
        }

        /// <summary>
        /// The dialog as the outputs open it: the indexes already chosen (copied, so the caller's
        /// list is left alone when the dialog is cancelled) and the indexes to choose from, the
        /// workflow's followed by the LAD model's.
        /// </summary>
        public frmIndexesToKeywords(List<string> selectedIndexes, List<Index> listIndex, List<Index> listIndexesLad = null)
            : this()
        {
            // A null list becomes an empty one, so FillListIndex can iterate it without throwing.
            SelectedIndexes = selectedIndexes != null ? new List<string>(selectedIndexes) : new List<string>();
            ListIndex = Utility.GetAllIndexes(listIndex, listIndexesLad);
        }

        #region Methods

        /// <summary>
        /// Méthode visant à traduire l'interface / attributer les libellés
        /// </summary>
        private void Traduction()
        {
            // Index
            grBxIndex.Text                  = I18n._("grBxIndex.Text");
            // Labels come from I18n keys; the OK button uses the key "Valider" rather than a
            // control-name key.
            gbxListNaming.Text              = I18n._("gbxListNaming.Text");
            btnValider.Text                 = I18n._("Valider");
            btnCancel.Text                  = I18n._("btnCancel.Text");

            // Fenêtre
            this.Text                       = I18n._("frmIndexesToKeywords.Text");
        }
        
         /// <summary>
        /// Méhode personnalisant l'UI
        /// </summary>
        private void CustomUI()
        {
            // These run after InitializeComponent, so they replace the Orange colour and resource
            // images set by the designer.
            grBxIndex.ForeColor                     = OBSConst.gbxForeColor;
            gbxListNaming.ForeColor                 = OBSConst.gbxForeColor;

            // Boutons
            btnAddIndex.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnToRightBackgroundImage);
            // Image.FromFile throws FileNotFoundException for a missing path, and nothing here
            // catches it.
            btnAddAll.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnAllToRightBackgroundImage);
            btnRemove.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnToLeftBackgroundImage);
            btnRemoveAll.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnAllToLeftBackgroundImage);
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImage);
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImage);
            btnValider.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void listIndexNaming_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                // With MultiSelect off there is at most one selected row, and each selection
                // change raises this event per item, so the buttons end up in the state of the
                // last item reported.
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
            catch (Exception)
            {
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                // MoveListViewItem reads SelectedItems[0], so a move is only attempted when a row
                // is selected.
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    MoveListViewItem(listIndexNaming, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Méthode permettant de déplacer l'élément de la liste sélectionnée dans la liste
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="moveUp"></param>
        private void MoveListViewItem(ListView lv, bool moveUp)
        {
            try
            {
                // Instead of moving ListViewItem objects, this swaps the text of each subitem
                // between the selected row and its neighbour. Example with [A,B,C] and B selected
                // (index 1) moving up: rows 0 and 1 exchange texts, giving [B,A,C], and row 0 is
                // then selected.
                int myIndex = lv.SelectedItems[0].Index;

                if (moveUp)
                {
                    // The top row has nothing above it, so only the focus is restored.
                    if (myIndex == 0)
                    {
                        lv.Focus();
                        return;
                    }
                    // Loops over the selected row's subitems; rows built from a single string have
                    // one, and the neighbour is assumed to have at least as many.
                    for (int i = 0; i < lv.Items[myIndex].SubItems.Count; i++)
                    {
                        string tmp = lv.Items[myIndex - 1].SubItems[i].Text;
                        lv.Items[myIndex - 1].SubItems[i].Text = lv.Items[myIndex].SubItems[i].Text;
                        lv.Items[myIndex].SubItems[i].Text = tmp;
                    }
                    // Moves the highlight along with the text; because listIndexNaming has
                    // MultiSelect off, selecting row myIndex-1 deselects row myIndex.
                    lv.Items[myIndex - 1].Selected = true;
                    lv.Refresh();
                    lv.Focus();
                }
                else
                {
                    // Moving the last row down is a no-op: with [A,B,C] and C at index 2 =
                    // Count-1, it returns.
                    if (myIndex == lv.Items.Count - 1)
                    {
                        lv.Focus();
                        return;
                    }
                    for (int i = 0; i < lv.Items[myIndex].SubItems.Count; i++)
                    {
                        string tmp = lv.Items[myIndex + 1].SubItems[i].Text;
                        lv.Items[myIndex + 1].SubItems[i].Text = lv.Items[myIndex].SubItems[i].Text;
                        lv.Items[myIndex].SubItems[i].Text = tmp;
                    }
                    lv.Items[myIndex + 1].Selected = true;
                    lv.Refresh();
                    lv.Focus();
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnAddIndex_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected item is added. With nothing selected, SelectedItems[0]
                // throws, the catch swallows it, and nothing is added.
                AddItemToNamingList(listIndex.SelectedItems[0].Text);

                listIndex.Refresh();
                listIndex.Focus();

            }
            catch (Exception)
            {
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                // Same guard as btnUp_Click, because MoveListViewItem needs a selected row.
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    MoveListViewItem(listIndexNaming, false);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds every available name in display order, including those already on the
                // right: right [A] plus left [A,B] gives [A,A,B].
                foreach (ListViewItem test in listIndex.Items)
                {
                    AddItemToNamingList(test.Text);
                }
            }
            catch (Exception)
            {
            }
           
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (listIndexNaming.SelectedItems.Count > 0)
                {
                    // Only the first selected row is removed; with MultiSelect off it is the only
                    // one.
                    listIndexNaming.Items.Remove(listIndexNaming.SelectedItems[0]);
                }
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception)
            {
            }
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                // No row stays selected after Clear, so the buttons that need a selection are
                // disabled here.
                listIndexNaming.Items.Clear();
                btnRemove.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                listIndex.ForeColor = Color.Black;
            }
            catch (Exception)
            {
            }
          
        }

        /// <summary>
        /// Méthode permettant d'ajouter un item dans la liste de droite
        /// </summary>
        /// <param name="itemName">Le nom de l'item</param>
        private void AddItemToNamingList(string itemName)
        {
            try
            {
                // The name is added as given, with no check for duplicates or for the characters
                // ContainSpecialChar looks for.
                listIndexNaming.Items.Add(new ListViewItem(itemName));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Récupère les index séléctionés
        /// </summary>
        public void GetSelectedItems()
        {
            try
            {
                // Starts a fresh list and reads rows in display order. Up and down swap row texts,
                // so reordering shows up here. If it fails midway, the error is logged and
                // SelectedIndexes may hold only part of the list.
                SelectedIndexes = new List<string>();
                foreach (ListViewItem listItem in listIndexNaming.Items)
                {
                    SelectedIndexes.Add(listItem.Text);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void listIndex_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-click does the same as the add button, and an empty selection is
                // swallowed in the same way.
                AddItemToNamingList(listIndex.SelectedItems[0].Text);

                listIndex.Refresh();
                listIndex.Focus();
                listIndex.ForeColor = Color.Black;

            }
            catch (Exception)
            {
            }
        }

        private void listIndex_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Enables the add button only while the left list has a selection, the same rule
                // as listIndex_SelectedIndexChanged.
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                }
                else
                {
                    btnAddIndex.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void listIndex_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                // Same rule as listIndex_SelectedIndexChanged: the add button follows whether the
                // left list has a selection.
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                }
                else
                {
                    btnAddIndex.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void listIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (listIndex.SelectedItems.Count > 0)
                {
                    btnAddIndex.Enabled = true;
                }
                else
                {
                    btnAddIndex.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the text contains any of the nine characters that Windows does not
        /// allow in file names, so "a:b" gives true. A null argument throws inside Contains, and
        /// the catch returns true, so null is treated as containing one.
        /// </summary>
        private bool ContainSpecialChar(string item)
        {
            try
            {
                if (item.Contains("\\") || item.Contains("/") || item.Contains(":") || item.Contains("*") || item.Contains("?") || item.Contains("\"") || item.Contains("<") || item.Contains(">") || item.Contains("|"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }
        #endregion

        private void frmFolderNaming_Load(object sender, EventArgs e)
        {
            // Runs after construction, so ListIndex and SelectedIndexes values set between the
            // constructor and showing the dialog are the ones displayed.
            FillListIndex();
        }

        private void FillListIndex()
        {
            try
            {
                // The left list shows each index's Name in ListIndex order. If ListIndex is null,
                // the exception is swallowed after this Clear and the right list is left
                // untouched.
                listIndex.Items.Clear();
                foreach (var index in ListIndex)
                {
                    listIndex.Items.Add(new ListViewItem(index.Name));
                }
                listIndexNaming.Items.Clear();
                foreach (var index in SelectedIndexes)
                {
                    // Items.Add(string) creates an item with that text, matching what
                    // GetSelectedItems later reads back.
                    listIndexNaming.Items.Add(index);
                }
            }
            catch (Exception)
            {
            }
        }

        #region Méthodes gérant le mouseHover and mouseOut pour les différents boutons
        /// <summary>
        /// Each hover or leave handler loads a fresh image from disk, using the same OBSConst paths
        /// as CustomUI for the normal state.
        /// </summary>
        private void btnAddIndex_MouseHover(object sender, EventArgs e)
        {
            btnAddIndex.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnToRightBackgroundImageMouseHover);
        }

        private void btnAddIndex_MouseLeave(object sender, EventArgs e)
        {
            btnAddIndex.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnToRightBackgroundImage);
        }

        private void btnAddAll_MouseHover(object sender, EventArgs e)
        {
            btnAddAll.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnAllToRightBackgroundImageMouseHover);
        }

        private void btnAddAll_MouseLeave(object sender, EventArgs e)
        {
            btnAddAll.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnAllToRightBackgroundImage);
        }

        private void btnRemove_MouseHover(object sender, EventArgs e)
        {
            btnRemove.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnToLeftBackgroundImageMouseHover);
        }

        private void btnRemove_MouseLeave(object sender, EventArgs e)
        {
            btnRemove.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnToLeftBackgroundImage);
        }

        private void btnRemoveAll_MouseHover(object sender, EventArgs e)
        {
            btnRemoveAll.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnAllToLeftBackgroundImageMouseHover);
        }

        private void btnRemoveAll_MouseLeave(object sender, EventArgs e)
        {
            btnRemoveAll.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnAllToLeftBackgroundImage);
        }

        private void btnUp_MouseHover(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImageMouseOver);
        }

        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            btnUp.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnUpBackgroundImage);
        }

        private void btnDown_MouseHover(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImageMouseOver);
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            btnDown.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnDownBackgroundImage);
        }

        private void btnValider_MouseHover(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void btnValider_MouseLeave(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancel_MouseHover(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = System.Drawing.Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // GetSelectedItems must run before Close so the caller can read SelectedIndexes after
            // ShowDialog returns. The designer already gives this button DialogResult.OK.
            GetSelectedItems();
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling GetSelectedItems, so SelectedIndexes keeps the copy made by
            // the constructor; a modal form closed this way returns DialogResult.Cancel.
            this.Close();
        }
        #endregion
    }
}
