namespace OBSPluginProcessingSpoolPrint
{
    partial class FrmSettingSpoolPrint
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSettingSpoolPrint));
            this.gbxSpoolType = new System.Windows.Forms.GroupBox();
            this.listBxSpoolTypes = new System.Windows.Forms.ListBox();
            this.gbxIndexNames = new System.Windows.Forms.GroupBox();
            this.txtNomIndex10 = new System.Windows.Forms.TextBox();
            this.lblNomIndex10 = new System.Windows.Forms.Label();
            this.txtNomIndex9 = new System.Windows.Forms.TextBox();
            this.lblNomIndex9 = new System.Windows.Forms.Label();
            this.txtNomIndex8 = new System.Windows.Forms.TextBox();
            this.lblNomIndex8 = new System.Windows.Forms.Label();
            this.txtNomIndex7 = new System.Windows.Forms.TextBox();
            this.lblNomIndex7 = new System.Windows.Forms.Label();
            this.txtSpoolType = new System.Windows.Forms.TextBox();
            this.lblSpoolType = new System.Windows.Forms.Label();
            this.txtNomIndex6 = new System.Windows.Forms.TextBox();
            this.txtNomIndex5 = new System.Windows.Forms.TextBox();
            this.txtNomIndex4 = new System.Windows.Forms.TextBox();
            this.txtNomIndex3 = new System.Windows.Forms.TextBox();
            this.txtNomIndex2 = new System.Windows.Forms.TextBox();
            this.txtNomIndex1 = new System.Windows.Forms.TextBox();
            this.lblNomIndex6 = new System.Windows.Forms.Label();
            this.lblNomIndex5 = new System.Windows.Forms.Label();
            this.lblNomIndex4 = new System.Windows.Forms.Label();
            this.lblNomIndex3 = new System.Windows.Forms.Label();
            this.lblNomIndex2 = new System.Windows.Forms.Label();
            this.lblNomIndex1 = new System.Windows.Forms.Label();
            this.cbxIndexSeperater = new System.Windows.Forms.ComboBox();
            this.indexSeparater = new System.Windows.Forms.Label();
            this.cmdAnnuler = new System.Windows.Forms.Button();
            this.cmdValider = new System.Windows.Forms.Button();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.gbxSpoolType.SuspendLayout();
            this.gbxIndexNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxSpoolType
            // 
            this.gbxSpoolType.AccessibleDescription = null;
            this.gbxSpoolType.AccessibleName = null;
            resources.ApplyResources(this.gbxSpoolType, "gbxSpoolType");
            this.gbxSpoolType.BackgroundImage = null;
            this.gbxSpoolType.Controls.Add(this.listBxSpoolTypes);
            this.gbxSpoolType.ForeColor = System.Drawing.Color.Orange;
            this.gbxSpoolType.Name = "gbxSpoolType";
            this.gbxSpoolType.TabStop = false;
            // 
            // listBxSpoolTypes
            // 
            this.listBxSpoolTypes.AccessibleDescription = null;
            this.listBxSpoolTypes.AccessibleName = null;
            resources.ApplyResources(this.listBxSpoolTypes, "listBxSpoolTypes");
            this.listBxSpoolTypes.BackgroundImage = null;
            this.listBxSpoolTypes.Font = null;
            this.listBxSpoolTypes.FormattingEnabled = true;
            this.listBxSpoolTypes.Name = "listBxSpoolTypes";
            this.listBxSpoolTypes.SelectedIndexChanged += new System.EventHandler(this.listBxSpoolTypes_SelectedIndexChanged);
            // 
            // gbxIndexNames
            // 
            this.gbxIndexNames.AccessibleDescription = null;
            this.gbxIndexNames.AccessibleName = null;
            resources.ApplyResources(this.gbxIndexNames, "gbxIndexNames");
            this.gbxIndexNames.BackgroundImage = null;
            this.gbxIndexNames.Controls.Add(this.txtNomIndex10);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex10);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex9);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex9);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex8);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex8);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex7);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex7);
            this.gbxIndexNames.Controls.Add(this.txtSpoolType);
            this.gbxIndexNames.Controls.Add(this.lblSpoolType);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex6);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex5);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex4);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex3);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex2);
            this.gbxIndexNames.Controls.Add(this.txtNomIndex1);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex6);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex5);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex4);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex3);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex2);
            this.gbxIndexNames.Controls.Add(this.lblNomIndex1);
            this.gbxIndexNames.Controls.Add(this.cbxIndexSeperater);
            this.gbxIndexNames.Controls.Add(this.indexSeparater);
            this.gbxIndexNames.ForeColor = System.Drawing.Color.Orange;
            this.gbxIndexNames.Name = "gbxIndexNames";
            this.gbxIndexNames.TabStop = false;
            // 
            // txtNomIndex10
            // 
            this.txtNomIndex10.AccessibleDescription = null;
            this.txtNomIndex10.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex10, "txtNomIndex10");
            this.txtNomIndex10.BackgroundImage = null;
            this.txtNomIndex10.Font = null;
            this.txtNomIndex10.Name = "txtNomIndex10";
            // 
            // lblNomIndex10
            // 
            this.lblNomIndex10.AccessibleDescription = null;
            this.lblNomIndex10.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex10, "lblNomIndex10");
            this.lblNomIndex10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex10.Name = "lblNomIndex10";
            // 
            // txtNomIndex9
            // 
            this.txtNomIndex9.AccessibleDescription = null;
            this.txtNomIndex9.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex9, "txtNomIndex9");
            this.txtNomIndex9.BackgroundImage = null;
            this.txtNomIndex9.Font = null;
            this.txtNomIndex9.Name = "txtNomIndex9";
            // 
            // lblNomIndex9
            // 
            this.lblNomIndex9.AccessibleDescription = null;
            this.lblNomIndex9.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex9, "lblNomIndex9");
            this.lblNomIndex9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex9.Name = "lblNomIndex9";
            // 
            // txtNomIndex8
            // 
            this.txtNomIndex8.AccessibleDescription = null;
            this.txtNomIndex8.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex8, "txtNomIndex8");
            this.txtNomIndex8.BackgroundImage = null;
            this.txtNomIndex8.Font = null;
            this.txtNomIndex8.Name = "txtNomIndex8";
            // 
            // lblNomIndex8
            // 
            this.lblNomIndex8.AccessibleDescription = null;
            this.lblNomIndex8.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex8, "lblNomIndex8");
            this.lblNomIndex8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex8.Name = "lblNomIndex8";
            // 
            // txtNomIndex7
            // 
            this.txtNomIndex7.AccessibleDescription = null;
            this.txtNomIndex7.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex7, "txtNomIndex7");
            this.txtNomIndex7.BackgroundImage = null;
            this.txtNomIndex7.Font = null;
            this.txtNomIndex7.Name = "txtNomIndex7";
            // 
            // lblNomIndex7
            // 
            this.lblNomIndex7.AccessibleDescription = null;
            this.lblNomIndex7.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex7, "lblNomIndex7");
            this.lblNomIndex7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex7.Name = "lblNomIndex7";
            // 
            // txtSpoolType
            // 
            this.txtSpoolType.AccessibleDescription = null;
            this.txtSpoolType.AccessibleName = null;
            resources.ApplyResources(this.txtSpoolType, "txtSpoolType");
            this.txtSpoolType.BackgroundImage = null;
            this.txtSpoolType.Font = null;
            this.txtSpoolType.Name = "txtSpoolType";
            // 
            // lblSpoolType
            // 
            this.lblSpoolType.AccessibleDescription = null;
            this.lblSpoolType.AccessibleName = null;
            resources.ApplyResources(this.lblSpoolType, "lblSpoolType");
            this.lblSpoolType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSpoolType.Name = "lblSpoolType";
            // 
            // txtNomIndex6
            // 
            this.txtNomIndex6.AccessibleDescription = null;
            this.txtNomIndex6.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex6, "txtNomIndex6");
            this.txtNomIndex6.BackgroundImage = null;
            this.txtNomIndex6.Font = null;
            this.txtNomIndex6.Name = "txtNomIndex6";
            // 
            // txtNomIndex5
            // 
            this.txtNomIndex5.AccessibleDescription = null;
            this.txtNomIndex5.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex5, "txtNomIndex5");
            this.txtNomIndex5.BackgroundImage = null;
            this.txtNomIndex5.Font = null;
            this.txtNomIndex5.Name = "txtNomIndex5";
            // 
            // txtNomIndex4
            // 
            this.txtNomIndex4.AccessibleDescription = null;
            this.txtNomIndex4.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex4, "txtNomIndex4");
            this.txtNomIndex4.BackgroundImage = null;
            this.txtNomIndex4.Font = null;
            this.txtNomIndex4.Name = "txtNomIndex4";
            // 
            // txtNomIndex3
            // 
            this.txtNomIndex3.AccessibleDescription = null;
            this.txtNomIndex3.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex3, "txtNomIndex3");
            this.txtNomIndex3.BackgroundImage = null;
            this.txtNomIndex3.Font = null;
            this.txtNomIndex3.Name = "txtNomIndex3";
            // 
            // txtNomIndex2
            // 
            this.txtNomIndex2.AccessibleDescription = null;
            this.txtNomIndex2.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex2, "txtNomIndex2");
            this.txtNomIndex2.BackgroundImage = null;
            this.txtNomIndex2.Font = null;
            this.txtNomIndex2.Name = "txtNomIndex2";
            // 
            // txtNomIndex1
            // 
            this.txtNomIndex1.AccessibleDescription = null;
            this.txtNomIndex1.AccessibleName = null;
            resources.ApplyResources(this.txtNomIndex1, "txtNomIndex1");
            this.txtNomIndex1.BackgroundImage = null;
            this.txtNomIndex1.Font = null;
            this.txtNomIndex1.Name = "txtNomIndex1";
            // 
            // lblNomIndex6
            // 
            this.lblNomIndex6.AccessibleDescription = null;
            this.lblNomIndex6.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex6, "lblNomIndex6");
            this.lblNomIndex6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex6.Name = "lblNomIndex6";
            // 
            // lblNomIndex5
            // 
            this.lblNomIndex5.AccessibleDescription = null;
            this.lblNomIndex5.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex5, "lblNomIndex5");
            this.lblNomIndex5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex5.Name = "lblNomIndex5";
            // 
            // lblNomIndex4
            // 
            this.lblNomIndex4.AccessibleDescription = null;
            this.lblNomIndex4.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex4, "lblNomIndex4");
            this.lblNomIndex4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex4.Name = "lblNomIndex4";
            // 
            // lblNomIndex3
            // 
            this.lblNomIndex3.AccessibleDescription = null;
            this.lblNomIndex3.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex3, "lblNomIndex3");
            this.lblNomIndex3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex3.Name = "lblNomIndex3";
            // 
            // lblNomIndex2
            // 
            this.lblNomIndex2.AccessibleDescription = null;
            this.lblNomIndex2.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex2, "lblNomIndex2");
            this.lblNomIndex2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex2.Name = "lblNomIndex2";
            // 
            // lblNomIndex1
            // 
            this.lblNomIndex1.AccessibleDescription = null;
            this.lblNomIndex1.AccessibleName = null;
            resources.ApplyResources(this.lblNomIndex1, "lblNomIndex1");
            this.lblNomIndex1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNomIndex1.Name = "lblNomIndex1";
            // 
            // cbxIndexSeperater
            // 
            this.cbxIndexSeperater.AccessibleDescription = null;
            this.cbxIndexSeperater.AccessibleName = null;
            resources.ApplyResources(this.cbxIndexSeperater, "cbxIndexSeperater");
            this.cbxIndexSeperater.BackgroundImage = null;
            this.cbxIndexSeperater.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIndexSeperater.Font = null;
            this.cbxIndexSeperater.FormattingEnabled = true;
            this.cbxIndexSeperater.Items.AddRange(new object[] {
            resources.GetString("cbxIndexSeperater.Items"),
            resources.GetString("cbxIndexSeperater.Items1"),
            resources.GetString("cbxIndexSeperater.Items2"),
            resources.GetString("cbxIndexSeperater.Items3")});
            this.cbxIndexSeperater.Name = "cbxIndexSeperater";
            // 
            // indexSeparater
            // 
            this.indexSeparater.AccessibleDescription = null;
            this.indexSeparater.AccessibleName = null;
            resources.ApplyResources(this.indexSeparater, "indexSeparater");
            this.indexSeparater.ForeColor = System.Drawing.SystemColors.ControlText;
            this.indexSeparater.Name = "indexSeparater";
            // 
            // cmdAnnuler
            // 
            this.cmdAnnuler.AccessibleDescription = null;
            this.cmdAnnuler.AccessibleName = null;
            resources.ApplyResources(this.cmdAnnuler, "cmdAnnuler");
            this.cmdAnnuler.BackColor = System.Drawing.Color.White;
            this.cmdAnnuler.BackgroundImage = global::OBSPluginProcessingSpoolPrint.Properties.Resources.btn_vista_cancel_Off_130_30;
            this.cmdAnnuler.FlatAppearance.BorderSize = 0;
            this.cmdAnnuler.ForeColor = System.Drawing.Color.White;
            this.cmdAnnuler.Name = "cmdAnnuler";
            this.cmdAnnuler.UseVisualStyleBackColor = false;
            this.cmdAnnuler.MouseLeave += new System.EventHandler(this.cmdAnnuler_MouseLeave);
            this.cmdAnnuler.Click += new System.EventHandler(this.cmdAnnuler_Click);
            this.cmdAnnuler.MouseHover += new System.EventHandler(this.cmdAnnuler_MouseHover);
            // 
            // cmdValider
            // 
            this.cmdValider.AccessibleDescription = null;
            this.cmdValider.AccessibleName = null;
            resources.ApplyResources(this.cmdValider, "cmdValider");
            this.cmdValider.BackgroundImage = global::OBSPluginProcessingSpoolPrint.Properties.Resources.btn_vista_ok_Off_130_30;
            this.cmdValider.FlatAppearance.BorderSize = 0;
            this.cmdValider.ForeColor = System.Drawing.Color.White;
            this.cmdValider.Name = "cmdValider";
            this.cmdValider.UseVisualStyleBackColor = true;
            this.cmdValider.MouseLeave += new System.EventHandler(this.cmdValider_MouseLeave);
            this.cmdValider.Click += new System.EventHandler(this.cmdValider_Click);
            this.cmdValider.MouseHover += new System.EventHandler(this.cmdValider_MouseHover);
            // 
            // cmdDelete
            // 
            this.cmdDelete.AccessibleDescription = null;
            this.cmdDelete.AccessibleName = null;
            resources.ApplyResources(this.cmdDelete, "cmdDelete");
            this.cmdDelete.BackgroundImage = global::OBSPluginProcessingSpoolPrint.Properties.Resources.btn_vista_delete_Off_130_30;
            this.cmdDelete.FlatAppearance.BorderSize = 0;
            this.cmdDelete.ForeColor = System.Drawing.Color.White;
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.MouseLeave += new System.EventHandler(this.cmdDelete_MouseLeave);
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            this.cmdDelete.MouseHover += new System.EventHandler(this.cmdDelete_MouseHover);
            // 
            // FrmSettingSpoolPrint
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(DRADEZA.OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.cmdAnnuler);
            this.Controls.Add(this.cmdValider);
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.gbxIndexNames);
            this.Controls.Add(this.gbxSpoolType);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettingSpoolPrint";
            this.Load += new System.EventHandler(this.FrmSettingSpoolPrint_Load);
            this.gbxSpoolType.ResumeLayout(false);
            this.gbxIndexNames.ResumeLayout(false);
            this.gbxIndexNames.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbxSpoolType;
        private System.Windows.Forms.ListBox listBxSpoolTypes;
        private System.Windows.Forms.GroupBox gbxIndexNames;
        private System.Windows.Forms.Button cmdValider;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdAnnuler;
        private System.Windows.Forms.Label indexSeparater;
        private System.Windows.Forms.Label lblNomIndex6;
        private System.Windows.Forms.Label lblNomIndex5;
        private System.Windows.Forms.Label lblNomIndex4;
        private System.Windows.Forms.Label lblNomIndex3;
        private System.Windows.Forms.Label lblNomIndex2;
        private System.Windows.Forms.Label lblNomIndex1;
        private System.Windows.Forms.ComboBox cbxIndexSeperater;
        private System.Windows.Forms.TextBox txtNomIndex6;
        private System.Windows.Forms.TextBox txtNomIndex5;
        private System.Windows.Forms.TextBox txtNomIndex4;
        private System.Windows.Forms.TextBox txtNomIndex3;
        private System.Windows.Forms.TextBox txtNomIndex2;
        private System.Windows.Forms.TextBox txtNomIndex1;
        private System.Windows.Forms.TextBox txtSpoolType;
        private System.Windows.Forms.Label lblSpoolType;
        private System.Windows.Forms.TextBox txtNomIndex10;
        private System.Windows.Forms.Label lblNomIndex10;
        private System.Windows.Forms.TextBox txtNomIndex9;
        private System.Windows.Forms.Label lblNomIndex9;
        private System.Windows.Forms.TextBox txtNomIndex8;
        private System.Windows.Forms.Label lblNomIndex8;
        private System.Windows.Forms.TextBox txtNomIndex7;
        private System.Windows.Forms.Label lblNomIndex7;
    }
}
