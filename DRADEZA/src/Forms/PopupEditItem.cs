/*
 * A fixed dialog that renames one item of the list with id idList. btnOK_Click trims and validates
 * the name, checking other items through LISTDB, then stores it in NewItemName and closes with OK.
 * btnCancel_Click restores the original name and closes with Cancel. NewItemName starts as the
 * original name, so closing the box any other way leaves it unchanged too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms
{
    /// <summary>
    /// Asks for the new name of one item of a list. After ShowDialog the caller reads NewItemName:
    /// it is the entered name when the user validated, and the old name when the box was cancelled,
    /// so an unchanged name means nothing to do.
    /// </summary>
    public class PopupEditItem : Form
    {
        private readonly int _idList;
        private readonly string _itemName;

        public Label lblListName;
        public Label lblItem;
        public TextBox txtItemName;
        public Button btnOK;
        public Button btnCancel;

        public string NewItemName { get; private set; }

        public PopupEditItem(string listName, int idList, string itemName)
        {
            _idList = idList;
            _itemName = itemName;
            NewItemName = itemName;
            InitializeComponent();
            // Runs after InitializeComponent so it replaces the designer's default texts. If it
            // fails, the error is logged and those texts stay.
            Traduction();
            Text = listName;
            lblListName.Text = listName;
            txtItemName.Text = itemName;
        }

        private void Traduction()
        {
            try
            {
                lblItem.Text = I18n._("elementOfList.Text");
                btnOK.Text = I18n._("Valider");
                btnCancel.Text = I18n._("btnCancel.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// The name may not be empty, and no other item of the same list may already carry it
        /// (compared trimmed and ignoring case); the box stays open otherwise.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string name = txtItemName.Text.Trim();
                if (string.IsNullOrEmpty(name))
                {
                    MessageBox.Show(I18n._("uctList.msg.InvalidEmpty"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The database check is skipped when only case or surrounding spaces changed, so
                // renaming "abc" to "ABC" is accepted and the item never matches itself.
                if (!string.Equals(name, (_itemName ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    // A null result from LISTDB is treated as an empty list, which accepts the
                    // name.
                    List<DBITEM> items = LISTDB.GetItemsOfList(_idList) ?? new List<DBITEM>();
                    // Stored names are trimmed before comparing. The typed name already was.
                    if (items.Any(item => item.NAME.Trim().ToLower() == name.ToLower()))
                    {
                        MessageBox.Show(string.Format(I18n._("PopupEditItem.msg.ItemExists"), name), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                NewItemName = name;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Errors, for example from reading the list, are logged and the box stays open
                // with NewItemName unchanged.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Resetting the name here makes a cancelled box report the old name even after earlier
            // attempts.
            NewItemName = _itemName;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// MaxLength caps the name at 100 characters. AcceptButton and CancelButton route Enter and
        /// Escape to the OK and cancel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            lblListName = new Label();
            lblItem = new Label();
            txtItemName = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblListName.AutoSize = true;
            lblListName.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblListName.ForeColor = OBSConst.gbxForeColor;
            lblListName.Location = new Point(12, 12);
            lblListName.Name = "lblListName";
            lblItem.AutoSize = true;
            lblItem.Location = new Point(12, 38);
            lblItem.Name = "lblItem";
            lblItem.Text = "Élément de liste";
            txtItemName.Location = new Point(12, 58);
            txtItemName.MaxLength = 100;
            txtItemName.Name = "txtItemName";
            txtItemName.Size = new Size(360, 23);
            txtItemName.TabIndex = 0;
            btnOK.Location = new Point(166, 94);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 28);
            btnOK.TabIndex = 1;
            btnOK.Text = "Valider";
            btnOK.Click += btnOK_Click;
            btnCancel.Location = new Point(272, 94);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 28);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Annuler";
            btnCancel.Click += btnCancel_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(384, 134);
            Controls.Add(lblListName);
            Controls.Add(lblItem);
            Controls.Add(txtItemName);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupEditItem";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
