/*
 * Provides the dialog where a separator and up to IndexNumbers index names are chosen for the
 * file-name-to-index plugin. The eight designer rows are dropped and replaced at runtime by
 * IndexNumbers label/textbox pairs named "lblIndexName"+rank and "txtIndexName"+rank, and
 * FillIndexValueName and GetIndexValue find rows only through that key. The plugin's FillAdminUI
 * sets IndexNumbers, then calls InitializeIndexList, then fills each rank, in that order. The
 * validation button gets no click handler here; the plugin attaches its own through BtnValider,
 * reads the values back and closes the form.
 */
using DRADEZA;
using OPI;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OBSPluginProcessingFileName2Index
{
    public class frmFileNameToIndex : Form
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox grpIndexNames;
        private Label lblIndexName8;
        private TextBox txtIndexName8;
        private Label lblIndexName7;
        private TextBox txtIndexName7;
        private Label lblIndexName6;
        private TextBox txtIndexName6;
        private Label lblIndexName5;
        private TextBox txtIndexName5;
        private Label lblIndexName4;
        private TextBox txtIndexName4;
        private Label lblValueSeparator;
        private Label lblIndexName3;
        private Label lblIndexName2;
        private Label lblIndexName1;
        private TextBox txtIndexName3;
        private TextBox txtIndexName2;
        private TextBox txtIndexName1;
        private ComboBox cmbSeparator;
        private Panel panelValidation;
        private Button btnCancel;
        private Button btnValider;

        /// <summary>
        /// Nombre d'index à afficher
        /// </summary>
        public int IndexNumbers { get; set; }

        /// <summary>
        /// constructeur de la classe frmFileNameToIndex.cs
        /// </summary>
        public frmFileNameToIndex()
        {
            InitializeComponent();

            // IndexNumbers is still 0 here, so this call only removes the designer rows and
            // creates none.
            InitializeIndexList();

            Traduction();

            // design du form
            CustomUI();
        }

        /// <summary>
        /// Permet d'initialiser la liste des index
        /// </summary>
        public void InitializeIndexList()
        {
            int index = 1;
            // Removal stops at the first missing rank, so it deletes rows 1 to 8 on the first call
            // and exactly the previously built rows on later calls; lblValueSeparator and
            // cmbSeparator never match the key and stay.
            while (grpIndexNames.Controls.ContainsKey("txtIndexName" + index))
            {
                grpIndexNames.Controls.RemoveByKey("txtIndexName" + index);
                grpIndexNames.Controls.RemoveByKey("lblIndexName" + index);
                index++;
            }

            // Rows are spaced 22 pixels apart; rank 3, for example, puts its label at y = 69 + 44
            // = 113 and its textbox at y = 64 + 44 = 108.
            for (int i = 1; i <= IndexNumbers; i++)
            {
                Label label = new Label
                {
                    Name = "lblIndexName" + i,
                    Text = I18n._("lblIndexNameFromFile.Text") + i,
                    Location = new Point(60, 69 + ((i - 1) * 22)),
                    Font = new Font("Segoe UI", 8F, FontStyle.Regular),
                    ForeColor = Color.Black
                };
                TextBox textbox = new TextBox
                {
                    Name = "txtIndexName" + i,
                    Location = new Point(171, 64 + ((i - 1) * 22)),
                    Size = new Size(231, 23),
                    ForeColor = Color.Black
                };
                grpIndexNames.Controls.Add(label);
                grpIndexNames.Controls.Add(textbox);
            }
        }

        /// <summary>
        /// Permet de personnaliser l'interface graphique selon les besoins clients
        /// </summary>
        void CustomUI()
        {
            grpIndexNames.ForeColor = OBSConst.gbxForeColor;
            // The button images are read from files on every call, including each hover and leave
            // below, so a missing image file throws from the constructor.
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);

        }

        /// <summary>
        /// Permet de traduire les textes de l'interface graphique
        /// </summary>
        private void Traduction()
        {
            Text = I18n._("FrmFileNameToIndex.Text");
            grpIndexNames.Text = I18n._("grpIndexNames.Text");
            lblValueSeparator.Text = I18n._("lblValueSeparator.Text");
            btnValider.Text = I18n._("btnValider.Text");
            btnCancel.Text = I18n._("btnCancel.Text");
        }

        /// <summary>
        /// Remplit les index avec les valeurs saisies
        /// </summary>
        public void FillIndexValueName(int nameRank, string nameValue)
        {
            try
            {
                // The keyed indexer yields null for a rank with no row, so the Text assignment
                // throws and is only logged; ranks outside 1..IndexNumbers leave nothing filled.
                TextBox txtIndex = (TextBox)grpIndexNames.Controls["txtIndexName" + nameRank];
                txtIndex.Text = nameValue;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Retourne les valeurs des index
        /// </summary>
        public string GetIndexValue(int nameRank)
        {
            try
            {
                TextBox txtIndex = (TextBox)grpIndexNames.Controls["txtIndexName" + nameRank];
                return txtIndex.Text;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }

            // An empty name is returned for a missing row, which the plugin's AddIndexes skips, so
            // such a rank creates no index.
            return "";
        }

        private void BtnValider_MouseHover(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void BtnValider_MouseLeave(object sender, EventArgs e)
        {
            btnValider.BackgroundImage = Image.FromFile(OBSConst.btnOKBackgroundImage);
        }

        private void btnCancel_MouseHover(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void BtnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Image.FromFile(OBSConst.btnCancelBackgroundImage);
        }

        /// <summary>
        /// Cancel only closes the form; Config and the plugin's index list are changed solely by
        /// the plugin's handler on btnValider.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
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
        /// The separator items loaded here are cleared and replaced by FillAdminUI with the
        /// authorized characters minus the illegal ones.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFileNameToIndex));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panelValidation = new Panel();
            this.btnCancel = new Button();
            this.btnValider = new Button();
            this.grpIndexNames = new GroupBox();
            this.lblIndexName8 = new Label();
            this.txtIndexName8 = new TextBox();
            this.lblIndexName7 = new Label();
            this.txtIndexName7 = new TextBox();
            this.lblIndexName6 = new Label();
            this.txtIndexName6 = new TextBox();
            this.lblIndexName5 = new Label();
            this.txtIndexName5 = new TextBox();
            this.lblIndexName4 = new Label();
            this.txtIndexName4 = new TextBox();
            this.lblValueSeparator = new Label();
            this.lblIndexName3 = new Label();
            this.lblIndexName2 = new Label();
            this.lblIndexName1 = new Label();
            this.txtIndexName3 = new TextBox();
            this.txtIndexName2 = new TextBox();
            this.txtIndexName1 = new TextBox();
            this.cmbSeparator = new ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelValidation.SuspendLayout();
            this.grpIndexNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelValidation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.grpIndexNames, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelValidation
            // 
            this.panelValidation.Controls.Add(this.btnCancel);
            this.panelValidation.Controls.Add(this.btnValider);
            resources.ApplyResources(this.panelValidation, "panelValidation");
            this.panelValidation.Name = "panelValidation";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.MouseLeave += new EventHandler(this.BtnCancel_MouseLeave);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseHover += new EventHandler(this.btnCancel_MouseHover);
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = Color.White;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.TabStop = false;
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseLeave += new EventHandler(this.BtnValider_MouseLeave);
            this.btnValider.MouseHover += new EventHandler(this.BtnValider_MouseHover);
            // 
            // grpIndexNames
            // 
            resources.ApplyResources(this.grpIndexNames, "grpIndexNames");
            this.grpIndexNames.Controls.Add(this.lblIndexName8);
            this.grpIndexNames.Controls.Add(this.txtIndexName8);
            this.grpIndexNames.Controls.Add(this.lblIndexName7);
            this.grpIndexNames.Controls.Add(this.txtIndexName7);
            this.grpIndexNames.Controls.Add(this.lblIndexName6);
            this.grpIndexNames.Controls.Add(this.txtIndexName6);
            this.grpIndexNames.Controls.Add(this.lblIndexName5);
            this.grpIndexNames.Controls.Add(this.txtIndexName5);
            this.grpIndexNames.Controls.Add(this.lblIndexName4);
            this.grpIndexNames.Controls.Add(this.txtIndexName4);
            this.grpIndexNames.Controls.Add(this.lblValueSeparator);
            this.grpIndexNames.Controls.Add(this.lblIndexName3);
            this.grpIndexNames.Controls.Add(this.lblIndexName2);
            this.grpIndexNames.Controls.Add(this.lblIndexName1);
            this.grpIndexNames.Controls.Add(this.txtIndexName3);
            this.grpIndexNames.Controls.Add(this.txtIndexName2);
            this.grpIndexNames.Controls.Add(this.txtIndexName1);
            this.grpIndexNames.Controls.Add(this.cmbSeparator);
            this.grpIndexNames.ForeColor = Color.Orange;
            this.grpIndexNames.Name = "grpIndexNames";
            this.grpIndexNames.TabStop = false;
            // 
            // lblIndexName8
            // 
            resources.ApplyResources(this.lblIndexName8, "lblIndexName8");
            this.lblIndexName8.ForeColor = Color.Black;
            this.lblIndexName8.Name = "lblIndexName8";
            // 
            // txtIndexName8
            // 
            resources.ApplyResources(this.txtIndexName8, "txtIndexName8");
            this.txtIndexName8.Name = "txtIndexName8";
            // 
            // lblIndexName7
            // 
            resources.ApplyResources(this.lblIndexName7, "lblIndexName7");
            this.lblIndexName7.ForeColor = Color.Black;
            this.lblIndexName7.Name = "lblIndexName7";
            // 
            // txtIndexName7
            // 
            resources.ApplyResources(this.txtIndexName7, "txtIndexName7");
            this.txtIndexName7.Name = "txtIndexName7";
            // 
            // lblIndexName6
            // 
            resources.ApplyResources(this.lblIndexName6, "lblIndexName6");
            this.lblIndexName6.ForeColor = Color.Black;
            this.lblIndexName6.Name = "lblIndexName6";
            // 
            // txtIndexName6
            // 
            resources.ApplyResources(this.txtIndexName6, "txtIndexName6");
            this.txtIndexName6.Name = "txtIndexName6";
            // 
            // lblIndexName5
            // 
            resources.ApplyResources(this.lblIndexName5, "lblIndexName5");
            this.lblIndexName5.ForeColor = Color.Black;
            this.lblIndexName5.Name = "lblIndexName5";
            // 
            // txtIndexName5
            // 
            resources.ApplyResources(this.txtIndexName5, "txtIndexName5");
            this.txtIndexName5.Name = "txtIndexName5";
            // 
            // lblIndexName4
            // 
            resources.ApplyResources(this.lblIndexName4, "lblIndexName4");
            this.lblIndexName4.ForeColor = Color.Black;
            this.lblIndexName4.Name = "lblIndexName4";
            // 
            // txtIndexName4
            // 
            resources.ApplyResources(this.txtIndexName4, "txtIndexName4");
            this.txtIndexName4.Name = "txtIndexName4";
            // 
            // lblValueSeparator
            // 
            resources.ApplyResources(this.lblValueSeparator, "lblValueSeparator");
            this.lblValueSeparator.ForeColor = Color.Black;
            this.lblValueSeparator.Name = "lblValueSeparator";
            // 
            // lblIndexName3
            // 
            resources.ApplyResources(this.lblIndexName3, "lblIndexName3");
            this.lblIndexName3.ForeColor = Color.Black;
            this.lblIndexName3.Name = "lblIndexName3";
            // 
            // lblIndexName2
            // 
            resources.ApplyResources(this.lblIndexName2, "lblIndexName2");
            this.lblIndexName2.ForeColor = Color.Black;
            this.lblIndexName2.Name = "lblIndexName2";
            // 
            // lblIndexName1
            // 
            resources.ApplyResources(this.lblIndexName1, "lblIndexName1");
            this.lblIndexName1.ForeColor = Color.Black;
            this.lblIndexName1.Name = "lblIndexName1";
            // 
            // txtIndexName3
            // 
            resources.ApplyResources(this.txtIndexName3, "txtIndexName3");
            this.txtIndexName3.Name = "txtIndexName3";
            // 
            // txtIndexName2
            // 
            resources.ApplyResources(this.txtIndexName2, "txtIndexName2");
            this.txtIndexName2.Name = "txtIndexName2";
            // 
            // txtIndexName1
            // 
            resources.ApplyResources(this.txtIndexName1, "txtIndexName1");
            this.txtIndexName1.Name = "txtIndexName1";
            // 
            // cmbSeparator
            // 
            this.cmbSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSeparator.FormattingEnabled = true;
            this.cmbSeparator.Items.AddRange(new object[] {
                resources.GetString("cmbSeparator.Items"),
                resources.GetString("cmbSeparator.Items1"),
                resources.GetString("cmbSeparator.Items2"),
                resources.GetString("cmbSeparator.Items3"),
                resources.GetString("cmbSeparator.Items4"),
                resources.GetString("cmbSeparator.Items5")});
            resources.ApplyResources(this.cmbSeparator, "cmbSeparator");
            this.cmbSeparator.Name = "cmbSeparator";
            // 
            // frmFileNameToIndex
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = new Icon(OBSConst.ProductIco);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "frmFileNameToIndex";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelValidation.ResumeLayout(false);
            this.grpIndexNames.ResumeLayout(false);
            this.grpIndexNames.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Liste des séparateurs
        /// </summary>
        public ComboBox CmbSeparator
        {
            // Exposed so the plugin can rebuild the item list and read Text as the separator it
            // stores under the Separator key.
            get { return cmbSeparator; }
            set { cmbSeparator = value; }
        }

        /// <summary>
        /// Bouton de validation
        /// </summary>
        public Button BtnValider
        {
            // Exposed so the plugin can subscribe to Click; the form itself wires only hover and
            // leave on this button.
            get { return btnValider; }
            set { btnValider = value; }
        }
    }
}
