/*
 * Builds a small dialog that lists the parts of a '#'-separated string in order. Up and down
 * buttons move the selected part one place, and OK closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms.FolderNaming
{
    /// <summary>
    /// Lets the user reorder the index names of a concatenated group ("Nom#Date"). The caller
    /// reads the new order from listIndex after the dialog closes.
    /// </summary>
    public class frmPopupOrderConcatIndex : Form
    {
        public ListView listIndex;
        private Button btnUp;
        private Button btnDown;
        private Button btnOK;

        public frmPopupOrderConcatIndex(string concatenatedIndex)
        {
            listIndex = new ListView { View = View.List, MultiSelect = false, HideSelection = false, Dock = DockStyle.Fill };
            // Split keeps empty parts, so "Nom##Date" gives three items, one of them empty. A
            // string without '#' gives a single item.
            foreach (string name in concatenatedIndex.Split('#'))
            {
                listIndex.Items.Add(name);
            }
            btnUp = new Button { Text = "↑", Dock = DockStyle.Top };
            btnDown = new Button { Text = "↓", Dock = DockStyle.Top };
            btnOK = new Button { Text = I18n._("frmPopupOrderConcatIndex.btnOK"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            btnUp.Click += (s, e) => Move(-1);
            btnDown.Click += (s, e) => Move(1);
            Panel buttons = new Panel { Dock = DockStyle.Right, Width = 40 };
            // Docking lays out later-added controls first, so btnUp ends up above btnDown.
            buttons.Controls.Add(btnDown);
            buttons.Controls.Add(btnUp);
            // listIndex is added first, so its Fill docking takes only the space left by the
            // button panel and OK.
            Controls.Add(listIndex);
            Controls.Add(buttons);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            Text = I18n._("frmPopupOrderConcatIndex.Title");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            Width = 300;
            Height = 250;
        }

        /// <summary>
        /// For items A, B, C with C selected, Move(-1) takes index 2 to target 1, giving A, C, B. A
        /// target outside the list, or having nothing selected, changes nothing.
        /// </summary>
        private void Move(int offset)
        {
            if (listIndex.SelectedItems.Count == 0) return;
            int index = listIndex.SelectedItems[0].Index;
            int target = index + offset;
            if (target < 0 || target >= listIndex.Items.Count) return;
            ListViewItem item = listIndex.Items[index];
            listIndex.Items.RemoveAt(index);
            listIndex.Items.Insert(target, item);
            // The item lost its selection when it was removed, so it is reselected. Focus returns
            // to the list for further moves.
            item.Selected = true;
            listIndex.Focus();
        }
    }
}
