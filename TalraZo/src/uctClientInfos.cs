/*
 * Shows the customer's contact and reseller details in a grid of label and field pairs, two pairs
 * per row, and keeps ClientManager.Client in step with them. The constructor builds the controls
 * in code, sets their translated captions, then fills them from the client. All eleven fields
 * share one TextChanged handler, which copies the whole form into the client. The loading flag is
 * the only state shared between filling and that handler, and it stops the handler from running
 * while fields are being filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace TalraZo
{
    /// <summary>
    /// Customer details of the product activation page. Every change is written at once into
    /// ClientManager.Client, which the activations send; the save button checks the details
    /// (ClientManager.isClientValid) and writes Client.xml.
    /// </summary>
    public class uctClientInfos : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private Label lblFullName;
        private Label lblCompany;
        private Label lblMail;
        private Label lblTel;
        private Label lblFax;
        private Label lblAdresse;
        private Label lblCodePostal;
        private Label lblVille;
        private Label lblPays;
        private Label lblNomRevendeur;
        private Label lblEmailRevendeur;
        public TextBox txtFullName;
        public TextBox txtCompany;
        public TextBox txtMail;
        public TextBox txtTel;
        public TextBox txtFax;
        public TextBox txtAdresse;
        public TextBox txtCodePostal;
        public TextBox txtVille;
        public ComboBox cbxPays;
        public TextBox txtNomRevendeur;
        public TextBox txtEmailRevendeur;
        public Button btnSave;
        private Panel pnlButtons;

        // Set while the fields are filled from the client, so that filling writes nothing back.
        private bool loading;

        public uctClientInfos()
        {
            // Errors are logged and not rethrown, so a failure leaves a half-built control on the
            // page instead of an exception.
            try
            {
                InitializeComponent();
                // traduction and init must follow InitializeComponent, since both write into the
                // controls it creates.
                traduction();
                init();
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        /// <summary>
        /// Fills the country list and the fields from the current client (loaded from Client.xml
        /// when no client is loaded yet).
        /// </summary>
        public void init()
        {
            try
            {
                // Raised before any field is set: each assignment below fires field_TextChanged,
                // which would otherwise copy half-filled fields over the client. The finally block
                // clears it even when loading fails.
                loading = true;
                if (ClientManager.Client == null)
                {
                    ClientManager.init();
                }
                if (PaysManager.Pays == null)
                {
                    PaysManager.init();
                }

                // A null ApplicationLang counts as empty and gets the English list. For example
                // "fr-FR" upper-cases to "FR-FR", starts with "FR" and gets PaysFR.
                List<string> pays = (I18n.ApplicationLang ?? string.Empty).ToUpper().StartsWith("FR") ? PaysManager.Pays.PaysFR : PaysManager.Pays.PaysEN;
                cbxPays.Items.Clear();
                foreach (string p in pays)
                {
                    cbxPays.Items.Add(p);
                }

                Client client = ClientManager.Client;
                txtFullName.Text = client.FullName;
                txtCompany.Text = client.Company;
                txtMail.Text = client.Mail;
                txtTel.Text = client.Tel;
                txtFax.Text = client.Fax;
                txtAdresse.Text = client.Adresse;
                txtCodePostal.Text = client.CodePostal;
                txtVille.Text = client.Ville;
                // Text is set rather than SelectedItem, so a saved country missing from the list
                // still shows in the DropDown-style box.
                cbxPays.Text = client.Pays;
                txtNomRevendeur.Text = client.NomRevendeur;
                txtEmailRevendeur.Text = client.EmailRevendeur;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
            finally
            {
                loading = false;
            }
        }

        /// <summary>
        /// Writes the fields into ClientManager.Client.
        /// </summary>
        private void field_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // With no client loaded, typing changes nothing.
                if (loading || ClientManager.Client == null)
                {
                    return;
                }
                Client client = ClientManager.Client;
                // All fields are copied, trimmed, on any change to any one of them. The boxes
                // themselves keep their untrimmed text.
                client.FullName = txtFullName.Text.Trim();
                client.Company = txtCompany.Text.Trim();
                client.Mail = txtMail.Text.Trim();
                client.Tel = txtTel.Text.Trim();
                client.Fax = txtFax.Text.Trim();
                client.Adresse = txtAdresse.Text.Trim();
                client.CodePostal = txtCodePostal.Text.Trim();
                client.Ville = txtVille.Text.Trim();
                client.Pays = cbxPays.Text.Trim();
                client.NomRevendeur = txtNomRevendeur.Text.Trim();
                client.EmailRevendeur = txtEmailRevendeur.Text.Trim();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Calling the handler pushes the current fields into the client before validation.
                // loading is false here, so this writes unless no client is loaded.
                field_TextChanged(sender, e);
                if (!ClientManager.isClientValid())
                {
                    // An invalid client is only reported, and nothing is written to disk.
                    MessageBox.Show(I18n._("customer.invalid"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    ClientManager.saveClientInXML(true);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void traduction()
        {
            try
            {
                lblFullName.Text = I18n._("uctClientInfos.lblFullName");
                lblCompany.Text = I18n._("uctClientInfos.lblCompany");
                lblMail.Text = I18n._("uctClientInfos.lblMail");
                lblTel.Text = I18n._("uctClientInfos.lblTel");
                lblFax.Text = I18n._("uctClientInfos.lblFax");
                lblAdresse.Text = I18n._("uctClientInfos.lblAdresse");
                lblCodePostal.Text = I18n._("uctClientInfos.lblCodePostal");
                lblVille.Text = I18n._("uctClientInfos.lblVille");
                lblPays.Text = I18n._("uctClientInfos.lblPays");
                lblNomRevendeur.Text = I18n._("uctClientInfos.lblNomRevendeur");
                lblEmailRevendeur.Text = I18n._("uctClientInfos.lblEmailRevendeur");
                btnSave.Text = I18n._("save");
            }
            catch (Exception e)
            {
                LogFileManager.Error("", this.GetType(), e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels fill their table cell at a fixed size, with text centred vertically on the left.
        /// </summary>
        private Label newLabel(string name)
        {
            Label label = new Label();
            label.Name = name;
            label.AutoSize = false;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.ForeColor = Color.Black;
            label.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            return label;
        }

        private TextBox newTextBox(string name)
        {
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Dock = DockStyle.Fill;
            textBox.Font = new Font("Segoe UI", 9F);
            // Every box built here feeds the client through this handler. cbxPays is not built
            // here and is wired on its own in InitializeComponent.
            textBox.TextChanged += new EventHandler(this.field_TextChanged);
            return textBox;
        }

        /// <summary>
        /// There are six rows of 29 pixels. The 120-pixel label columns are fixed, and the two
        /// field columns share the rest of the width equally. Row 4 holds only the country pair.
        /// The Fill table is added before the bottom panel, so docking places the panel first and
        /// the table takes only the space left above it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.lblFullName = newLabel("lblFullName");
            this.lblCompany = newLabel("lblCompany");
            this.lblMail = newLabel("lblMail");
            this.lblTel = newLabel("lblTel");
            this.lblFax = newLabel("lblFax");
            this.lblAdresse = newLabel("lblAdresse");
            this.lblCodePostal = newLabel("lblCodePostal");
            this.lblVille = newLabel("lblVille");
            this.lblPays = newLabel("lblPays");
            this.lblNomRevendeur = newLabel("lblNomRevendeur");
            this.lblEmailRevendeur = newLabel("lblEmailRevendeur");
            this.txtFullName = newTextBox("txtFullName");
            this.txtCompany = newTextBox("txtCompany");
            this.txtMail = newTextBox("txtMail");
            this.txtTel = newTextBox("txtTel");
            this.txtFax = newTextBox("txtFax");
            this.txtAdresse = newTextBox("txtAdresse");
            this.txtCodePostal = newTextBox("txtCodePostal");
            this.txtVille = newTextBox("txtVille");
            this.txtNomRevendeur = newTextBox("txtNomRevendeur");
            this.txtEmailRevendeur = newTextBox("txtEmailRevendeur");
            this.cbxPays = new ComboBox();
            this.btnSave = new Button();
            this.pnlButtons = new Panel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxPays: a country of the list or any other typed in
            // 
            this.cbxPays.Name = "cbxPays";
            this.cbxPays.Dock = DockStyle.Fill;
            this.cbxPays.DropDownStyle = ComboBoxStyle.DropDown;
            this.cbxPays.Font = new Font("Segoe UI", 9F);
            this.cbxPays.TextChanged += new EventHandler(this.field_TextChanged);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.Location = new Point(637, 3);
            this.btnSave.Size = new Size(117, 27);
            this.btnSave.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnSave.ForeColor = Color.Black;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // pnlButtons: below the fields
            // 
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Size = new Size(760, 33);
            this.pnlButtons.Controls.Add(this.btnSave);
            // 
            // tableLayoutPanel: label, field, label, field on each row
            // 
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel.RowCount = 6;
            for (int i = 0; i < 6; i++)
            {
                this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            }
            this.tableLayoutPanel.Controls.Add(this.lblFullName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.txtFullName, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.lblCompany, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.txtCompany, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.lblMail, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.txtMail, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.lblTel, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.txtTel, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.lblAdresse, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.txtAdresse, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.lblFax, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.txtFax, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.lblCodePostal, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.txtCodePostal, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.lblVille, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.txtVille, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.lblPays, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.cbxPays, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.lblNomRevendeur, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.txtNomRevendeur, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.lblEmailRevendeur, 2, 5);
            this.tableLayoutPanel.Controls.Add(this.txtEmailRevendeur, 3, 5);
            // 
            // uctClientInfos
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.pnlButtons);
            this.Font = new Font("Segoe UI", 9F);
            this.Name = "uctClientInfos";
            this.Size = new Size(760, 210);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
