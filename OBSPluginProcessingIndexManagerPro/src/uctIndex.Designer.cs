using AxFINEREADERVISUALCOMPONENTSLib;

namespace OBSPluginProcessingIndexManagerPro
{
    partial class uctIndex
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel buttonsPanel;
        public System.Windows.Forms.Panel indexDefinitionPanel;
        private System.Windows.Forms.Button btnNewIndex;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkbxShowIndexes;
        System.Windows.Forms.ComboBox cbxIndexVisibility;
        System.Windows.Forms.CheckBox chkbxPagesToLoad;
        System.Windows.Forms.MaskedTextBox txtBoxNbrToLoad;

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctIndex));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.indexDefinitionPanel = new System.Windows.Forms.Panel();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.txtBoxNbrToLoad = new System.Windows.Forms.MaskedTextBox();
            this.chkbxPagesToLoad = new System.Windows.Forms.CheckBox();
            this.cbxIndexVisibility = new System.Windows.Forms.ComboBox();
            this.chkbxShowIndexes = new System.Windows.Forms.CheckBox();
            this.btnNewIndex = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.buttonsPanel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.Orange;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.indexDefinitionPanel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // indexDefinitionPanel
            // 
            resources.ApplyResources(this.indexDefinitionPanel, "indexDefinitionPanel");
            this.indexDefinitionPanel.ForeColor = System.Drawing.Color.Black;
            this.indexDefinitionPanel.Name = "indexDefinitionPanel";
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.txtBoxNbrToLoad);
            this.buttonsPanel.Controls.Add(this.chkbxPagesToLoad);
            this.buttonsPanel.Controls.Add(this.cbxIndexVisibility);
            this.buttonsPanel.Controls.Add(this.chkbxShowIndexes);
            this.buttonsPanel.Controls.Add(this.btnNewIndex);
            this.buttonsPanel.Controls.Add(this.btnAccept);
            this.buttonsPanel.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
            this.buttonsPanel.Name = "buttonsPanel";
            // 
            // txtBoxNbrToLoad
            // 
            this.txtBoxNbrToLoad.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtBoxNbrToLoad, "txtBoxNbrToLoad");
            this.txtBoxNbrToLoad.Name = "txtBoxNbrToLoad";
            this.txtBoxNbrToLoad.Click += new System.EventHandler(this.txtBoxNbrToLoad_Click);
            // 
            // chkbxPagesToLoad
            // 
            resources.ApplyResources(this.chkbxPagesToLoad, "chkbxPagesToLoad");
            this.chkbxPagesToLoad.ForeColor = System.Drawing.Color.Black;
            this.chkbxPagesToLoad.Name = "chkbxPagesToLoad";
            this.chkbxPagesToLoad.UseVisualStyleBackColor = true;
            this.chkbxPagesToLoad.CheckedChanged += new System.EventHandler(this.chkbxPagesToLoad_CheckedChanged);
            // 
            // cbxIndexVisibility
            // 
            this.cbxIndexVisibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIndexVisibility.FormattingEnabled = true;
            this.cbxIndexVisibility.Items.AddRange(new object[] {
            resources.GetString("cbxIndexVisibility.Items"),
            resources.GetString("cbxIndexVisibility.Items1")});
            resources.ApplyResources(this.cbxIndexVisibility, "cbxIndexVisibility");
            this.cbxIndexVisibility.Name = "cbxIndexVisibility";
            // 
            // chkbxShowIndexes
            // 
            resources.ApplyResources(this.chkbxShowIndexes, "chkbxShowIndexes");
            this.chkbxShowIndexes.ForeColor = System.Drawing.Color.Black;
            this.chkbxShowIndexes.Name = "chkbxShowIndexes";
            this.chkbxShowIndexes.UseVisualStyleBackColor = true;
            this.chkbxShowIndexes.CheckedChanged += new System.EventHandler(this.chkbxShowIndexes_CheckedChanged);
            // 
            // btnNewIndex
            // 
            resources.ApplyResources(this.btnNewIndex, "btnNewIndex");
            this.btnNewIndex.BackColor = System.Drawing.Color.White;
            this.btnNewIndex.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_new_Off_130_30;
            this.btnNewIndex.FlatAppearance.BorderSize = 0;
            this.btnNewIndex.ForeColor = System.Drawing.Color.White;
            this.btnNewIndex.Name = "btnNewIndex";
            this.btnNewIndex.UseVisualStyleBackColor = false;
            this.btnNewIndex.Click += new System.EventHandler(this.NewIndexButton_Click);
            this.btnNewIndex.MouseLeave += new System.EventHandler(this.BtnNewIndex_MouseLeave);
            this.btnNewIndex.MouseHover += new System.EventHandler(this.NewIndexButton_MouseHover);
            // 
            // btnAccept
            // 
            resources.ApplyResources(this.btnAccept, "btnAccept");
            this.btnAccept.BackColor = System.Drawing.Color.White;
            this.btnAccept.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_ok_Off_130_30;
            this.btnAccept.FlatAppearance.BorderSize = 0;
            this.btnAccept.ForeColor = System.Drawing.Color.White;
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.BtnAccept_Click);
            this.btnAccept.MouseLeave += new System.EventHandler(this.BtnAccept_MouseLeave);
            this.btnAccept.MouseHover += new System.EventHandler(this.BtnAccept_MouseHover);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_cancel_Off_130_30;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseLeave += new System.EventHandler(this.BtnCancel_MouseLeave);
            this.btnCancel.MouseHover += new System.EventHandler(this.BtnCancel_MouseHover);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 700;
            // 
            // uctIndex
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox1);
            this.Name = "uctIndex";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ControlIndex_Paint);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.buttonsPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
