/*
 * Modal rename box for a list: the constructor fills the text box with the current name, the OK
 * handler checks the trimmed entry against three rules and only then stores it in NewListName, and
 * the Cancel handler puts the old name back. Because NewListName holds the old name from the
 * start, any close other than a passing OK leaves the caller reading the unchanged name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OPI;

namespace DRADEZA.Forms
{
    /// <summary>
    /// Asks for the new name of a list. After ShowDialog the caller reads NewListName: the entered
    /// name when the user validated, the old name when the box was cancelled.
    /// </summary>
    public class PopupEditList : Form
    {
        private readonly int _idList;
        private readonly string _listName;

        public Label lblListName;
        public TextBox txtListName;
        public Button btnOK;
        public Button btnCancel;

        public string NewListName { get; private set; }

        public PopupEditList(string listName, int idList)
        {
            _idList = idList;
            _listName = listName;
            // Set here so that closing through the title bar, which runs neither button handler,
            // still hands the old name back.
            NewListName = listName;
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the controls created there; if a
            // lookup throws, the error is logged and the designer texts stay.
            Traduction();
            Text = listName;
            txtListName.Text = listName;
        }

        private void Traduction()
        {
            try
            {
                lblListName.Text = I18n._("labelListName.Text");
                btnOK.Text = I18n._("Valider");
                btnCancel.Text = I18n._("btnCancel.Text");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// The name may not be empty nor hold a character refused in a file name, and no other list
        /// may carry it (a change of case of the list's own name is allowed).
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string name = txtListName.Text.Trim();
                if (string.IsNullOrEmpty(name))
                {
                    MessageBox.Show(I18n._("uctList.msg.InvalidEmpty"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A true result is what rejects the name here, and the refused characters are
                // appended to the message.
                if (Utility.IsValidateString(name))
                {
                    MessageBox.Show(I18n._("uctList.msg.InvalidCharacters") + "\n\\  / : * ?  \"  < > | ", I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The existence check is skipped when the entry matches the current name ignoring
                // case, so renaming "Stock" to "stock" is not refused as a clash with itself.
                if (!string.Equals(name, (_listName ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase)
                    && LISTDB.IsNameListExists(name))
                {
                    MessageBox.Show(string.Format(I18n._("uctList.msg.ListExists"), name), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Set only after every check has passed, so a rejected entry never reaches the
                // caller.
                NewListName = name;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // An exception from a check is logged and the dialog stays open with NewListName
                // unchanged.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            NewListName = _listName;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            lblListName = new Label();
            txtListName = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblListName.AutoSize = true;
            lblListName.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblListName.ForeColor = OBSConst.gbxForeColor;
            lblListName.Location = new Point(12, 12);
            lblListName.Name = "lblListName";
            lblListName.Text = "Nom de la liste";
            txtListName.Location = new Point(12, 34);
            txtListName.MaxLength = 100;
            txtListName.Name = "txtListName";
            txtListName.Size = new Size(360, 23);
            txtListName.TabIndex = 0;
            btnOK.Location = new Point(166, 70);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 28);
            btnOK.TabIndex = 1;
            btnOK.Text = "Valider";
            btnOK.Click += btnOK_Click;
            btnCancel.Location = new Point(272, 70);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 28);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Annuler";
            btnCancel.Click += btnCancel_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(384, 110);
            Controls.Add(lblListName);
            Controls.Add(txtListName);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupEditList";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
