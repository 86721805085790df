namespace OBSPluginProcessingIndexManagerPro
{
    partial class frmFillIndexList
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewIndex = new System.Windows.Forms.TreeView();
            this.cancelButton = new System.Windows.Forms.Button();
            this.ButtonValidateaa = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewIndex);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel2.Controls.Add(this.cancelButton);
            this.splitContainer1.Panel2.Controls.Add(this.ButtonValidateaa);
            this.splitContainer1.Size = new System.Drawing.Size(284, 262);
            this.splitContainer1.SplitterDistance = 223;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeViewIndex
            // 
            this.treeViewIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewIndex.Location = new System.Drawing.Point(0, 0);
            this.treeViewIndex.Name = "treeViewIndex";
            this.treeViewIndex.Size = new System.Drawing.Size(284, 223);
            this.treeViewIndex.TabIndex = 1;
            this.treeViewIndex.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewIndex_NodeMouseDoubleClick);
            this.treeViewIndex.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewIndex_NodeMouseClick);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_cancel_Off_130_30;
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.cancelButton.ForeColor = System.Drawing.Color.White;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(146, 2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(130, 30);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Annuler";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseHover += new System.EventHandler(this.cancelButton_MouseHover);
            // 
            // ButtonValidateaa
            // 
            this.ButtonValidateaa.BackColor = System.Drawing.Color.White;
            this.ButtonValidateaa.BackgroundImage = global::OBSPluginProcessingIndexManagerPro.Resources.btn_vista_ok_Off_130_30;
            this.ButtonValidateaa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonValidateaa.FlatAppearance.BorderSize = 0;
            this.ButtonValidateaa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonValidateaa.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonValidateaa.ForeColor = System.Drawing.Color.White;
            this.ButtonValidateaa.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ButtonValidateaa.Location = new System.Drawing.Point(8, 2);
            this.ButtonValidateaa.Name = "ButtonValidateaa";
            this.ButtonValidateaa.Size = new System.Drawing.Size(130, 30);
            this.ButtonValidateaa.TabIndex = 8;
            this.ButtonValidateaa.Text = "Valider";
            this.ButtonValidateaa.UseVisualStyleBackColor = false;
            this.ButtonValidateaa.MouseLeave += new System.EventHandler(this.ButtonValidateaa_MouseLeave);
            this.ButtonValidateaa.Click += new System.EventHandler(this.ButtonValidate_Click);
            this.ButtonValidateaa.MouseHover += new System.EventHandler(this.ButtonValidateaa_MouseHover);
            // 
            // frmFillIndexList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmFillIndexList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeViewIndex;
        private System.Windows.Forms.Button ButtonValidateaa;
        private System.Windows.Forms.Button cancelButton;


    }
}
