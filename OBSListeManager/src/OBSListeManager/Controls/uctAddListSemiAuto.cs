/*
 * Holds the inputs another control reads: DBMS type, server, port, database, login, password and
 * request text, plus a grid that receives the results. Its own logic is display only: the DBMS
 * combo toggles the port row and empties the grid on every change, and the labels get translated
 * texts and the shared colour in place of the designer's orange.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;

namespace OBSListeManager.Controls
{

    /// <summary>
    /// UC for the semi-automatic mode: a request is run on a server (MySQL, SQL Serveur) and its
    /// result rows are copied into manual lists. Nothing is saved here: uctList reads the public
    /// fields, runs the request, fills dataGridViewRtSemiAuto and copies the rows.
    /// </summary>
    public class uctAddListSemiAuto : UserControl
    {
        /// <summary>
        /// Construction order as in uctAddListAuto: build controls, translate labels, then select
        /// "SQL SERVER" (which hides the port field), and finally apply colours.
        /// </summary>
        public uctAddListSemiAuto()
        {
            InitializeComponent();
            Traduction();
            //set default value for sgbd
            comboBoxSgbdSemiAuto.SelectedItem = "SQL SERVER";
            // Runs last so that OBSConst.gbxForeColor replaces the orange that InitializeComponent
            // gives every label.
            CustomUI();
        }

        /// <summary>
        /// Set language of the UC
        /// </summary>
        private void Traduction()
        {
            try
            {
                LabelSgbd.Text = OPI.I18n._("LabelSgbd.Text");
                LabelServeur.Text = OPI.I18n._("LabelServeur.Text");
                LabelPortSemiAuto.Text = OPI.I18n._("LabelPort.Text");
                LabelDatabase.Text = OPI.I18n._("LabelDatabase.Text");
                LabelLogin.Text = OPI.I18n._("LabelLogin.Text");
                LabelPwd.Text = OPI.I18n._("LabelPwd.Text");
                labelRequetes.Text = OPI.I18n._("uctAddListAuto.labelRequetes");
                labelResult.Text = OPI.I18n._("uctAddListAuto.labelResult");
            }
            catch (Exception Ex)
            {
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        //Customizes colors
        private void CustomUI()
        {
            LabelSgbd.ForeColor = OBSConst.gbxForeColor;
            LabelServeur.ForeColor = OBSConst.gbxForeColor;
            LabelDatabase.ForeColor = OBSConst.gbxForeColor;
            LabelPortSemiAuto.ForeColor = OBSConst.gbxForeColor;
            LabelLogin.ForeColor = OBSConst.gbxForeColor;
            LabelPwd.ForeColor = OBSConst.gbxForeColor;
            labelRequetes.ForeColor = OBSConst.gbxForeColor;
            labelResult.ForeColor = OBSConst.gbxForeColor;
        }

        /// <summary>
        /// Only MySQL shows a port field. The grid is cleared on each change because its rows came
        /// from the previous connection settings.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null before any choice; the text must equal the "MySQL" entry
                // exactly, so "SQL SERVER" and no choice both hide the port row.
                bool isMySql = comboBoxSgbdSemiAuto.SelectedItem != null && comboBoxSgbdSemiAuto.SelectedItem.ToString() == "MySQL";
                LabelPortSemiAuto.Visible = isMySql;
                txtBoxPortSemiAuto.Visible = isMySql;
                dataGridViewRtSemiAuto.DataSource = null;
            }
            catch (Exception Ex)
            {
                OPI.LogFileManager.Error("", GetType(), Ex);
            }
        }

        /// <summary>
        /// Event that silently ignores data errors on the datagrid
        /// </summary>
        private void dataGridViewRtSemiAuto_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        #region DESIGNER

        protected override void Dispose(bool disposing)
        {
            // components is the container created first in InitializeComponent; it is disposed
            // only on an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tableLayoutPanel2 stacks five rows: 74 px for the three 24 px connection rows, 20 px for
        /// each label, and the rest split 40/60 between request and results. At the default 344 px
        /// that leaves 230 px, so about 92 px for the request and 138 px for the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            tableLayoutPanel2 = new TableLayoutPanel();
            labelResult = new Label();
            labelRequetes = new Label();
            richTextBoxReqSemiAuto = new RichTextBox();
            dataGridViewRtSemiAuto = new DataGridView();
            tableLayoutPanel1 = new TableLayoutPanel();
            txtBoxPwdSemiAuto = new TextBox();
            LabelPwd = new Label();
            txtBoxUserSemiAuto = new TextBox();
            LabelLogin = new Label();
            txtBoxDBSemiAuto = new TextBox();
            LabelDatabase = new Label();
            txtBoxServerSemiAuto = new TextBox();
            LabelServeur = new Label();
            txtBoxPortSemiAuto = new TextBox();
            comboBoxSgbdSemiAuto = new ComboBox();
            LabelSgbd = new Label();
            LabelPortSemiAuto = new Label();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewRtSemiAuto).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            Font boldFont = new Font("Segoe UI", 9F, FontStyle.Bold);
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 0);
            tableLayoutPanel2.Controls.Add(labelRequetes, 0, 1);
            tableLayoutPanel2.Controls.Add(richTextBoxReqSemiAuto, 0, 2);
            tableLayoutPanel2.Controls.Add(labelResult, 0, 3);
            tableLayoutPanel2.Controls.Add(dataGridViewRtSemiAuto, 0, 4);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 74F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            tableLayoutPanel2.Size = new Size(853, 344);
            tableLayoutPanel2.TabIndex = 95;
            // 
            // labelRequetes / labelResult
            // 
            labelRequetes.AutoSize = true;
            labelRequetes.Dock = DockStyle.Left;
            labelRequetes.Font = boldFont;
            labelRequetes.ForeColor = Color.Orange;
            labelRequetes.Name = "labelRequetes";
            labelRequetes.Text = "Requête SQL :";
            labelResult.AutoSize = true;
            labelResult.Dock = DockStyle.Left;
            labelResult.Font = boldFont;
            labelResult.ForeColor = Color.Orange;
            labelResult.Name = "labelResult";
            labelResult.Text = "Résultats :";
            // 
            // richTextBoxReqSemiAuto
            // 
            richTextBoxReqSemiAuto.Dock = DockStyle.Fill;
            richTextBoxReqSemiAuto.Name = "richTextBoxReqSemiAuto";
            richTextBoxReqSemiAuto.TabIndex = 9;
            richTextBoxReqSemiAuto.Text = "";
            // 
            // dataGridViewRtSemiAuto
            // 
            dataGridViewRtSemiAuto.AllowUserToAddRows = false;
            dataGridViewRtSemiAuto.AllowUserToDeleteRows = false;
            dataGridViewRtSemiAuto.AllowUserToResizeRows = false;
            dataGridViewRtSemiAuto.BackgroundColor = Color.White;
            dataGridViewRtSemiAuto.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewRtSemiAuto.Dock = DockStyle.Fill;
            dataGridViewRtSemiAuto.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataGridViewRtSemiAuto.Name = "dataGridViewRtSemiAuto";
            dataGridViewRtSemiAuto.RowHeadersVisible = false;
            dataGridViewRtSemiAuto.TabIndex = 89;
            dataGridViewRtSemiAuto.DataError += new DataGridViewDataErrorEventHandler(dataGridViewRtSemiAuto_DataError);
            // 
            // tableLayoutPanel1: SGBD / port, server / login, database / password
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tableLayoutPanel1.Controls.Add(LabelSgbd, 0, 0);
            tableLayoutPanel1.Controls.Add(comboBoxSgbdSemiAuto, 1, 0);
            tableLayoutPanel1.Controls.Add(LabelPortSemiAuto, 2, 0);
            tableLayoutPanel1.Controls.Add(txtBoxPortSemiAuto, 3, 0);
            tableLayoutPanel1.Controls.Add(LabelServeur, 0, 1);
            tableLayoutPanel1.Controls.Add(txtBoxServerSemiAuto, 1, 1);
            tableLayoutPanel1.Controls.Add(LabelLogin, 2, 1);
            tableLayoutPanel1.Controls.Add(txtBoxUserSemiAuto, 3, 1);
            tableLayoutPanel1.Controls.Add(LabelDatabase, 0, 2);
            tableLayoutPanel1.Controls.Add(txtBoxDBSemiAuto, 1, 2);
            tableLayoutPanel1.Controls.Add(LabelPwd, 2, 2);
            tableLayoutPanel1.Controls.Add(txtBoxPwdSemiAuto, 3, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.TabIndex = 94;
            foreach (Label label in new[] { LabelSgbd, LabelPortSemiAuto, LabelServeur, LabelLogin, LabelDatabase, LabelPwd })
            {
                label.Anchor = AnchorStyles.Right;
                label.AutoSize = true;
                label.Font = boldFont;
                label.ForeColor = Color.Orange;
                label.TextAlign = ContentAlignment.TopRight;
            }
            LabelSgbd.Name = "LabelSgbd";
            LabelSgbd.Text = "Type du SGBD";
            LabelPortSemiAuto.Name = "LabelPortSemiAuto";
            LabelPortSemiAuto.Text = "Port";
            LabelPortSemiAuto.Visible = false;
            LabelServeur.Name = "LabelServeur";
            LabelServeur.Text = "Serveur";
            LabelLogin.Name = "LabelLogin";
            LabelLogin.Text = "Nom d'utilisateur";
            LabelDatabase.Name = "LabelDatabase";
            LabelDatabase.Text = "Base de données";
            LabelPwd.Name = "LabelPwd";
            LabelPwd.Text = "Mot de passe";
            // 
            // comboBoxSgbdSemiAuto
            // 
            comboBoxSgbdSemiAuto.Dock = DockStyle.Top;
            comboBoxSgbdSemiAuto.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSgbdSemiAuto.Font = boldFont;
            comboBoxSgbdSemiAuto.FormattingEnabled = true;
            comboBoxSgbdSemiAuto.Items.AddRange(new object[] { "MySQL", "SQL SERVER" });
            comboBoxSgbdSemiAuto.Name = "comboBoxSgbdSemiAuto";
            comboBoxSgbdSemiAuto.TabIndex = 3;
            comboBoxSgbdSemiAuto.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            // 
            // text boxes
            // 
            foreach (TextBox textBox in new[] { txtBoxPortSemiAuto, txtBoxServerSemiAuto, txtBoxUserSemiAuto, txtBoxDBSemiAuto, txtBoxPwdSemiAuto })
            {
                textBox.Dock = DockStyle.Fill;
                textBox.Font = boldFont;
            }
            txtBoxPortSemiAuto.Name = "txtBoxPortSemiAuto";
            txtBoxPortSemiAuto.TabIndex = 4;
            txtBoxPortSemiAuto.Visible = false;
            txtBoxServerSemiAuto.Name = "txtBoxServerSemiAuto";
            txtBoxServerSemiAuto.TabIndex = 5;
            txtBoxUserSemiAuto.Name = "txtBoxUserSemiAuto";
            txtBoxUserSemiAuto.TabIndex = 6;
            txtBoxDBSemiAuto.Name = "txtBoxDBSemiAuto";
            txtBoxDBSemiAuto.TabIndex = 7;
            txtBoxPwdSemiAuto.Name = "txtBoxPwdSemiAuto";
            txtBoxPwdSemiAuto.PasswordChar = '*';
            txtBoxPwdSemiAuto.TabIndex = 8;
            // 
            // uctAddListSemiAuto
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel2);
            Name = "uctAddListSemiAuto";
            Size = new Size(853, 344);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewRtSemiAuto).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Public so that rows can be bound from outside; EditProgrammatically and the disabled add
        /// and delete options keep the grid read-only for the user.
        /// </summary>
        public DataGridView dataGridViewRtSemiAuto;
        public RichTextBox richTextBoxReqSemiAuto;
        private Label LabelSgbd;
        public ComboBox comboBoxSgbdSemiAuto;
        public TextBox txtBoxServerSemiAuto;
        private Label LabelServeur;
        private Label LabelLogin;
        public TextBox txtBoxUserSemiAuto;
        private Label LabelPwd;
        /// <summary>
        /// PasswordChar only masks the display; Text still holds the typed password.
        /// </summary>
        public TextBox txtBoxPwdSemiAuto;
        private Label LabelDatabase;
        public TextBox txtBoxDBSemiAuto;
        /// <summary>
        /// Hiding the port field for SQL SERVER does not clear it, so Text may still hold a port
        /// typed while MySQL was chosen.
        /// </summary>
        public TextBox txtBoxPortSemiAuto;
        private Label LabelPortSemiAuto;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label labelResult;
        private Label labelRequetes;
        private System.ComponentModel.IContainer components;
    }
}
