using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms
{
    /// <summary>
    /// List manager popup, in two modes. With idList -1 it asks for a new list: its name and its
    /// first items, one a line. With a list (or an item carrying a sub-list) it shows the items
    /// already there, lets the user delete or copy them, and asks for new items one a line.
    /// The caller reads the outcome from the static fields after ShowDialog: Cancled, DeleteItems
    /// and CopyItems say what was done, ListeName and EditListParts hold what was entered.
    /// </summary>
    public class PopupAddItem : Form
    {
        /// <summary>True unless the user validated, deleted or copied (closing the box cancels).</summary>
        public static bool Cancled = true;
        /// <summary>True when items of the list were deleted: the caller reloads the node.</summary>
        public static bool DeleteItems;
        /// <summary>True when items were copied to the clipboard: the caller only reports it.</summary>
        public static bool CopyItems;
        /// <summary>Name of the new list (new-list mode only).</summary>
        public static string ListeName = string.Empty;
        /// <summary>The entered lines, trimmed, empty lines left out.</summary>
        public static string[] EditListParts = new string[0];

        private readonly int _idList;
        private readonly int _idListOfItems;

        public Label lblListName;
        public TextBox txtListName;
        public Label lblItems;
        public TextBox txtItems;
        public ListBox lstExistingItems;
        public Button btnDelete;
        public Button btnCopy;
        public Button btnOK;
        public Button btnCancel;

        /// <summary>
        /// idList is -1 for a new list, whose parent's text is listName ("" at the top level);
        /// otherwise it is the node's key and listName its text.
        /// </summary>
        public PopupAddItem(int idList, string listName)
        {
            Cancled = true;
            DeleteItems = false;
            CopyItems = false;
            ListeName = string.Empty;
            EditListParts = new string[0];

            _idList = idList;
            InitializeComponent();
            Traduction();

            bool newList = idList == -1;
            lblListName.Visible = newList;
            txtListName.Visible = newList;
            lstExistingItems.Visible = !newList;
            btnDelete.Visible = !newList;
            btnCopy.Visible = !newList;
            if (newList)
            {
                // Without the existing items, the items box moves up under the name.
                lblItems.Top = 64;
                txtItems.Top = 84;
                btnOK.Top = btnCancel.Top = 244;
                ClientSize = new Size(ClientSize.Width, 284);
            }
            Text = newList
                ? (string.IsNullOrEmpty(listName) ? lblBoxNewList : lblBoxNewList + " - " + listName)
                : listName;

            if (!newList)
            {
                // A list node (its text is the list's name) shows its own items; an item node
                // shows the items of the sub-list it carries, as the add-items worker does.
                DBLIST list = LISTDB.GetListById(idList);
                _idListOfItems = list != null && list.NAME == listName ? idList : LISTDB.GetIdSubList(idList);
                if (_idListOfItems == -1)
                {
                    _idListOfItems = idList;
                }
                LoadExistingItems();
            }
        }

        private string lblBoxNewList = "Nouvelle liste";

        private void Traduction()
        {
            try
            {
                lblBoxNewList = I18n._("boxNewList.Text");
                lblListName.Text = I18n._("labelListName.Text");
                lblItems.Text = I18n._("elementOfList.Text");
                btnDelete.Text = I18n._("btnDelete.Text");
                btnCopy.Text = I18n._("buttonCopy.Text");
                btnOK.Text = I18n._("Valider");
                btnCancel.Text = I18n._("btnCancel.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void LoadExistingItems()
        {
            lstExistingItems.DataSource = null;
            List<DBITEM> items = LISTDB.GetItemsOfList(_idListOfItems) ?? new List<DBITEM>();
            lstExistingItems.DisplayMember = "NAME";
            lstExistingItems.ValueMember = "ID";
            lstExistingItems.DataSource = items;
            lstExistingItems.ClearSelected();
        }

        /// <summary>The lines of the items box, trimmed, without the empty ones.</summary>
        private string[] EnteredLines()
        {
            return txtItems.Text.Replace("\r", string.Empty).Split('\n')
                .Select(line => line.Trim())
                .Where(line => line.Length > 0)
                .ToArray();
        }

        /// <summary>
        /// A new list needs a name that is not empty, holds no character refused in a file name
        /// and is not already taken by another list; the box stays open otherwise.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (_idList == -1)
                {
                    string name = txtListName.Text.Trim();
                    if (string.IsNullOrEmpty(name))
                    {
                        MessageBox.Show(I18n._("uctList.msg.InvalidEmpty"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (Utility.IsValidateString(name))
                    {
                        MessageBox.Show(I18n._("uctList.msg.InvalidCharacters") + "\n\\  / : * ?  \"  < > | ", I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (LISTDB.IsNameListExists(name))
                    {
                        MessageBox.Show(string.Format(I18n._("uctList.msg.ListExists"), name), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    ListeName = name;
                }
                EditListParts = EnteredLines();
                Cancled = false;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancled = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Deletes the selected items after a confirmation. An item that carries a sub-list is kept
        /// (its sub-list has to go first), as in the tree's own delete.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                List<DBITEM> selected = lstExistingItems.SelectedItems.Cast<DBITEM>().ToList();
                if (selected.Count == 0)
                {
                    return;
                }
                if (MessageBox.Show(I18n._("SolleLor.msg.ComfirmDeleteItem"), I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                bool refused = false;
                foreach (DBITEM item in selected)
                {
                    if (LISTDB.ItemIsParentOfList(item.ID))
                    {
                        refused = true;
                        continue;
                    }
                    LISTDB.DeleteItem(item.ID);
                }
                if (refused)
                {
                    MessageBox.Show(I18n._("SolleLor.msg.DeleteItemImpossible"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                DeleteItems = true;
                Cancled = false;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>Copies the selected items, or all of them when none is selected, one a line.</summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            try
            {
                IEnumerable<DBITEM> items = lstExistingItems.SelectedItems.Count > 0
                    ? lstExistingItems.SelectedItems.Cast<DBITEM>()
                    : lstExistingItems.Items.Cast<DBITEM>();
                string text = string.Join(Environment.NewLine, items.Select(item => item.NAME));
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }
                Clipboard.SetText(text);
                CopyItems = true;
                Cancled = false;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void InitializeComponent()
        {
            lblListName = new Label();
            txtListName = new TextBox();
            lblItems = new Label();
            txtItems = new TextBox();
            lstExistingItems = new ListBox();
            btnDelete = new Button();
            btnCopy = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            Font labelFont = new Font("Segoe UI", 9F, FontStyle.Bold);
            // 
            // lblListName / txtListName
            // 
            lblListName.AutoSize = true;
            lblListName.Font = labelFont;
            lblListName.ForeColor = OBSConst.gbxForeColor;
            lblListName.Location = new Point(12, 12);
            lblListName.Name = "lblListName";
            lblListName.Text = "Nom de la liste";
            txtListName.Location = new Point(12, 32);
            txtListName.Name = "txtListName";
            txtListName.Size = new Size(420, 23);
            txtListName.MaxLength = 100;
            txtListName.TabIndex = 0;
            // 
            // lstExistingItems (existing items, add-items mode)
            // 
            lstExistingItems.Location = new Point(12, 12);
            lstExistingItems.Name = "lstExistingItems";
            lstExistingItems.Size = new Size(420, 108);
            lstExistingItems.SelectionMode = SelectionMode.MultiExtended;
            lstExistingItems.TabIndex = 1;
            btnDelete.Location = new Point(12, 124);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(100, 26);
            btnDelete.Text = "Supprimer";
            btnDelete.Click += btnDelete_Click;
            btnCopy.Location = new Point(118, 124);
            btnCopy.Name = "btnCopy";
            btnCopy.Size = new Size(100, 26);
            btnCopy.Text = "Copier";
            btnCopy.Click += btnCopy_Click;
            // 
            // lblItems / txtItems (new items, one a line)
            // 
            lblItems.AutoSize = true;
            lblItems.Font = labelFont;
            lblItems.ForeColor = OBSConst.gbxForeColor;
            lblItems.Location = new Point(12, 156);
            lblItems.Name = "lblItems";
            lblItems.Text = "Élément de liste";
            txtItems.Location = new Point(12, 176);
            txtItems.Multiline = true;
            txtItems.AcceptsReturn = true;
            txtItems.ScrollBars = ScrollBars.Vertical;
            txtItems.Name = "txtItems";
            txtItems.Size = new Size(420, 150);
            txtItems.TabIndex = 2;
            // 
            // btnOK / btnCancel
            // 
            btnOK.Location = new Point(226, 336);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 28);
            btnOK.Text = "Valider";
            btnOK.TabIndex = 3;
            btnOK.Click += btnOK_Click;
            btnCancel.Location = new Point(332, 336);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 28);
            btnCancel.Text = "Annuler";
            btnCancel.TabIndex = 4;
            btnCancel.Click += btnCancel_Click;
            // 
            // PopupAddItem
            // 
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(444, 376);
            Controls.Add(lblListName);
            Controls.Add(txtListName);
            Controls.Add(lstExistingItems);
            Controls.Add(btnDelete);
            Controls.Add(btnCopy);
            Controls.Add(lblItems);
            Controls.Add(txtItems);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupAddItem";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
