namespace SolleLor
{
    partial class uctWorflowCreation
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
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctWorflowCreation));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAdvancedParameters = new System.Windows.Forms.Panel();
            this.panelValidate = new System.Windows.Forms.Panel();
            this.btnCancelWorkflow = new System.Windows.Forms.Button();
            this.btnSaveWorkflow = new System.Windows.Forms.Button();
            this.panelWorkflowName = new System.Windows.Forms.Panel();
            this.gbxWorkflowName = new System.Windows.Forms.GroupBox();
            this.txtWorkflowName = new System.Windows.Forms.TextBox();
            this.panelOutputPlugins = new System.Windows.Forms.Panel();
            this.gbxOutputPlugins = new System.Windows.Forms.GroupBox();
            this.panelInputPlugins = new System.Windows.Forms.Panel();
            this.gbxInputPlugins = new System.Windows.Forms.GroupBox();
            this.panelProcessingPlugins = new System.Windows.Forms.Panel();
            this.gbxProcessingPlugins = new System.Windows.Forms.GroupBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chkbxDeleteBlankPages = new System.Windows.Forms.CheckBox();
            this.chkbxAutomaticOrientation = new System.Windows.Forms.CheckBox();
            this.gbxAdvancedParameters = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlAdvancedParameters.SuspendLayout();
            this.panelValidate.SuspendLayout();
            this.panelWorkflowName.SuspendLayout();
            this.gbxWorkflowName.SuspendLayout();
            this.panelOutputPlugins.SuspendLayout();
            this.panelInputPlugins.SuspendLayout();
            this.panelProcessingPlugins.SuspendLayout();
            this.gbxAdvancedParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pnlAdvancedParameters, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panelValidate, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.panelWorkflowName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelOutputPlugins, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panelInputPlugins, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelProcessingPlugins, 0, 2);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(635, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlAdvancedParameters
            // 
            this.pnlAdvancedParameters.Controls.Add(this.gbxAdvancedParameters);
            resources.ApplyResources(this.pnlAdvancedParameters, "pnlAdvancedParameters");
            this.pnlAdvancedParameters.Name = "pnlAdvancedParameters";
            // 
            // panelValidate
            // 
            resources.ApplyResources(this.panelValidate, "panelValidate");
            this.panelValidate.Controls.Add(this.btnCancelWorkflow);
            this.panelValidate.Controls.Add(this.btnSaveWorkflow);
            this.panelValidate.Name = "panelValidate";
            // 
            // btnCancelWorkflow
            // 
            resources.ApplyResources(this.btnCancelWorkflow, "btnCancelWorkflow");
            this.btnCancelWorkflow.BackColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.FlatAppearance.BorderSize = 0;
            this.btnCancelWorkflow.ForeColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.Name = "btnCancelWorkflow";
            this.btnCancelWorkflow.UseVisualStyleBackColor = false;
            this.btnCancelWorkflow.MouseLeave += new System.EventHandler(this.btnCancelWorkflow_MouseLeave);
            this.btnCancelWorkflow.Click += new System.EventHandler(this.btnCancelWorkflow_Click);
            this.btnCancelWorkflow.MouseHover += new System.EventHandler(this.btnCancelWorkflow_MouseHover);
            // 
            // btnSaveWorkflow
            // 
            resources.ApplyResources(this.btnSaveWorkflow, "btnSaveWorkflow");
            this.btnSaveWorkflow.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSaveWorkflow.FlatAppearance.BorderSize = 0;
            this.btnSaveWorkflow.ForeColor = System.Drawing.Color.White;
            this.btnSaveWorkflow.Name = "btnSaveWorkflow";
            this.btnSaveWorkflow.UseVisualStyleBackColor = false;
            this.btnSaveWorkflow.MouseLeave += new System.EventHandler(this.btnSaveWorkflow_MouseLeave);
            this.btnSaveWorkflow.Click += new System.EventHandler(this.btnSaveWorkflow_Click);
            this.btnSaveWorkflow.MouseHover += new System.EventHandler(this.btnSaveWorkflow_MouseHover);
            // 
            // panelWorkflowName
            // 
            resources.ApplyResources(this.panelWorkflowName, "panelWorkflowName");
            this.panelWorkflowName.Controls.Add(this.gbxWorkflowName);
            this.panelWorkflowName.Name = "panelWorkflowName";
            // 
            // gbxWorkflowName
            // 
            resources.ApplyResources(this.gbxWorkflowName, "gbxWorkflowName");
            this.gbxWorkflowName.Controls.Add(this.txtWorkflowName);
            this.gbxWorkflowName.ForeColor = System.Drawing.Color.Orange;
            this.gbxWorkflowName.MinimumSize = new System.Drawing.Size(315, 0);
            this.gbxWorkflowName.Name = "gbxWorkflowName";
            this.gbxWorkflowName.TabStop = false;
            // 
            // txtWorkflowName
            // 
            this.txtWorkflowName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtWorkflowName, "txtWorkflowName");
            this.txtWorkflowName.ForeColor = System.Drawing.Color.Black;
            this.txtWorkflowName.Name = "txtWorkflowName";
            // 
            // panelOutputPlugins
            // 
            resources.ApplyResources(this.panelOutputPlugins, "panelOutputPlugins");
            this.panelOutputPlugins.Controls.Add(this.gbxOutputPlugins);
            this.panelOutputPlugins.Name = "panelOutputPlugins";
            // 
            // gbxOutputPlugins
            // 
            resources.ApplyResources(this.gbxOutputPlugins, "gbxOutputPlugins");
            this.gbxOutputPlugins.ForeColor = System.Drawing.Color.Orange;
            this.gbxOutputPlugins.Name = "gbxOutputPlugins";
            this.gbxOutputPlugins.TabStop = false;
            // 
            // panelInputPlugins
            // 
            resources.ApplyResources(this.panelInputPlugins, "panelInputPlugins");
            this.panelInputPlugins.Controls.Add(this.gbxInputPlugins);
            this.panelInputPlugins.Name = "panelInputPlugins";
            // 
            // gbxInputPlugins
            // 
            resources.ApplyResources(this.gbxInputPlugins, "gbxInputPlugins");
            this.gbxInputPlugins.ForeColor = System.Drawing.Color.Orange;
            this.gbxInputPlugins.Name = "gbxInputPlugins";
            this.gbxInputPlugins.TabStop = false;
            // 
            // panelProcessingPlugins
            // 
            resources.ApplyResources(this.panelProcessingPlugins, "panelProcessingPlugins");
            this.panelProcessingPlugins.Controls.Add(this.gbxProcessingPlugins);
            this.panelProcessingPlugins.Name = "panelProcessingPlugins";
            // 
            // gbxProcessingPlugins
            // 
            resources.ApplyResources(this.gbxProcessingPlugins, "gbxProcessingPlugins");
            this.gbxProcessingPlugins.ForeColor = System.Drawing.Color.Orange;
            this.gbxProcessingPlugins.Name = "gbxProcessingPlugins";
            this.gbxProcessingPlugins.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "valider_24.png");
            this.imageList1.Images.SetKeyName(1, "croix_24.png");
            // 
            // chkbxDeleteBlankPages
            // 
            resources.ApplyResources(this.chkbxDeleteBlankPages, "chkbxDeleteBlankPages");
            this.chkbxDeleteBlankPages.ForeColor = System.Drawing.Color.Black;
            this.chkbxDeleteBlankPages.Name = "chkbxDeleteBlankPages";
            this.chkbxDeleteBlankPages.UseVisualStyleBackColor = true;
            // 
            // chkbxAutomaticOrientation
            // 
            resources.ApplyResources(this.chkbxAutomaticOrientation, "chkbxAutomaticOrientation");
            this.chkbxAutomaticOrientation.ForeColor = System.Drawing.Color.Black;
            this.chkbxAutomaticOrientation.Name = "chkbxAutomaticOrientation";
            this.chkbxAutomaticOrientation.UseVisualStyleBackColor = true;
            // 
            // gbxAdvancedParameters
            // 
            resources.ApplyResources(this.gbxAdvancedParameters, "gbxAdvancedParameters");
            this.gbxAdvancedParameters.Controls.Add(this.chkbxAutomaticOrientation);
            this.gbxAdvancedParameters.Controls.Add(this.chkbxDeleteBlankPages);
            this.gbxAdvancedParameters.ForeColor = System.Drawing.Color.Orange;
            this.gbxAdvancedParameters.Name = "gbxAdvancedParameters";
            this.gbxAdvancedParameters.TabStop = false;
            // 
            // uctWorflowCreation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "uctWorflowCreation";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlAdvancedParameters.ResumeLayout(false);
            this.pnlAdvancedParameters.PerformLayout();
            this.panelValidate.ResumeLayout(false);
            this.panelWorkflowName.ResumeLayout(false);
            this.panelWorkflowName.PerformLayout();
            this.gbxWorkflowName.ResumeLayout(false);
            this.gbxWorkflowName.PerformLayout();
            this.panelOutputPlugins.ResumeLayout(false);
            this.panelOutputPlugins.PerformLayout();
            this.panelInputPlugins.ResumeLayout(false);
            this.panelInputPlugins.PerformLayout();
            this.panelProcessingPlugins.ResumeLayout(false);
            this.panelProcessingPlugins.PerformLayout();
            this.gbxAdvancedParameters.ResumeLayout(false);
            this.gbxAdvancedParameters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelWorkflowName;
        private System.Windows.Forms.Panel panelOutputPlugins;
        private System.Windows.Forms.GroupBox gbxOutputPlugins;
        private System.Windows.Forms.Panel panelInputPlugins;
        private System.Windows.Forms.GroupBox gbxInputPlugins;
        private System.Windows.Forms.Panel panelProcessingPlugins;
        private System.Windows.Forms.GroupBox gbxProcessingPlugins;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox gbxWorkflowName;
        private System.Windows.Forms.TextBox txtWorkflowName;
        public System.Windows.Forms.TextBox TxtWorkflowName
        {
            get { return txtWorkflowName; }
            set { txtWorkflowName = value; }
        }
        private System.Windows.Forms.Panel panelValidate;
        private System.Windows.Forms.Panel pnlAdvancedParameters;
        private System.Windows.Forms.Button btnCancelWorkflow;
        private System.Windows.Forms.Button btnSaveWorkflow;
        private System.Windows.Forms.GroupBox gbxAdvancedParameters;
        private System.Windows.Forms.CheckBox chkbxAutomaticOrientation;
        private System.Windows.Forms.CheckBox chkbxDeleteBlankPages;
        #endregion
    }
}
