/*
 * Dialog that lets the user copy result rows into one chosen list. The constructor binds the combo
 * to the lists from LISTDB and turns the text into one ticked entry per non-blank line. OK passes
 * the entries still ticked to AddItemsToList, which filters them against the list's current items
 * and inserts the rest one by one. Cancel, or Esc through CancelButton, closes without touching
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace OBSListeManager
{
    /// <summary>
    /// Semi-automatic mode: copies the rows a request returned into a manual list. The rows come
    /// one a line (columns joined with "_"); the user picks the list and unticks the rows to leave
    /// out. A row already in the list (trimmed, ignoring case), an empty row and a row over 100
    /// characters are not added, as for the other ways of adding items.
    /// </summary>
    public class PopupAddItemsFromDB : Form
    {
        public ComboBox comboBoxLists;
        public CheckedListBox checkedListBoxItems;
        public Button btnOK;
        public Button btnCancel;
        private Label labelList;
        private Label labelItems;

        public PopupAddItemsFromDB(string items)
        {
            InitializeComponent();
            Traduction();
            try
            {
                // DisplayMember and ValueMember are set before DataSource so that the first
                // binding already shows NAME and carries ID.
                comboBoxLists.DisplayMember = "NAME";
                comboBoxLists.ValueMember = "ID";
                comboBoxLists.DataSource = LISTDB.GetListsManuelAndSemiAutoWithParent();

                // Removing "\r" first lets both "\r\n" and "\n" endings split cleanly:
                // "A_1\r\n\r\n B_2 " gives the entries "A_1" and "B_2", and the blank line is
                // dropped.
                foreach (string line in (items ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        checkedListBoxItems.Items.Add(line.Trim(), true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void Traduction()
        {
            Text = I18n._("buttonCopy.Text");
            labelList.Text = I18n._("labelListName.Text");
            labelItems.Text = I18n._("elementOfList.Text");
            btnOK.Text = I18n._("Valider");
            btnCancel.Text = I18n._("btnCancel.Text");
        }

        /// <summary>
        /// Adds the given rows to the list and returns how many were added.
        /// </summary>
        private static int AddItemsToList(int idList, IEnumerable<string> items)
        {
            List<DBITEM> existingItems = LISTDB.GetItemsOfList(idList) ?? new List<DBITEM>();
            // Names are compared trimmed and lower-cased, and the set grows as items are added, so
            // "Paris" and " paris" ticked together add only the first.
            HashSet<string> names = new HashSet<string>(existingItems.Select(element => element.NAME.Trim().ToLower()));
            int added = 0;
            foreach (string item in items)
            {
                string value = item.Trim();
                // Length is checked after trimming, so 100 characters of text with spaces around
                // them still pass.
                if (value.Length == 0 || value.Length > 100 || names.Contains(value.ToLower()))
                {
                    continue;
                }
                // The new item's id is read back with MaxId("ITEM") to link it to the list. The
                // link is tried only when AddItem returned 1, and the row counts only when both
                // calls returned 1.
                if (LISTDB.AddItem(value) == 1 && LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList) == 1)
                {
                    names.Add(value.ToLower());
                    added++;
                }
            }
            return added;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With no list selected the click does nothing and the dialog stays open.
                DBLIST list = comboBoxLists.SelectedItem as DBLIST;
                if (list == null)
                {
                    return;
                }
                // CheckedItems holds only the entries still ticked, in list order.
                List<string> items = checkedListBoxItems.CheckedItems.Cast<object>().Select(item => item.ToString()).ToList();
                if (items.Count == 0)
                {
                    MessageBox.Show(I18n._("SolleLor.msg.NoItemEntred"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                AddItemsToList(list.ID, items);
                MessageBox.Show(I18n._("SolleLor.msg.SuccessAddItems"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            labelList = new Label();
            comboBoxLists = new ComboBox();
            labelItems = new Label();
            checkedListBoxItems = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            Font boldFont = new Font("Segoe UI", 9F, FontStyle.Bold);
            labelList.AutoSize = true;
            labelList.Font = boldFont;
            labelList.ForeColor = OBSConst.gbxForeColor;
            labelList.Location = new Point(12, 12);
            labelList.Name = "labelList";
            labelList.Text = "Nom de la liste";
            comboBoxLists.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLists.Location = new Point(12, 32);
            comboBoxLists.Name = "comboBoxLists";
            comboBoxLists.Size = new Size(420, 23);
            comboBoxLists.TabIndex = 0;
            labelItems.AutoSize = true;
            labelItems.Font = boldFont;
            labelItems.ForeColor = OBSConst.gbxForeColor;
            labelItems.Location = new Point(12, 64);
            labelItems.Name = "labelItems";
            labelItems.Text = "Élément de liste";
            checkedListBoxItems.CheckOnClick = true;
            checkedListBoxItems.Location = new Point(12, 84);
            checkedListBoxItems.Name = "checkedListBoxItems";
            checkedListBoxItems.Size = new Size(420, 214);
            checkedListBoxItems.TabIndex = 1;
            btnOK.Location = new Point(226, 308);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 28);
            btnOK.TabIndex = 2;
            btnOK.Text = "Valider";
            btnOK.Click += btnOK_Click;
            btnCancel.Location = new Point(332, 308);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Annuler";
            btnCancel.Click += btnCancel_Click;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(444, 348);
            Controls.Add(labelList);
            Controls.Add(comboBoxLists);
            Controls.Add(labelItems);
            Controls.Add(checkedListBoxItems);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupAddItemsFromDB";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Copier";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
