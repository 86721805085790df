namespace TalraZo
{
    partial class uctPluginsActivation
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

        #region Code généré par le Concepteur de composants

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPluginsActivation));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.gbxConversion = new System.Windows.Forms.GroupBox();
            this.gbxOutput = new System.Windows.Forms.GroupBox();
            this.gbxInput = new System.Windows.Forms.GroupBox();
            this.gbxProcessing = new System.Windows.Forms.GroupBox();
            this.headerInformationControl = new OPI.HeaderInformationControl();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.gbxConversion, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.gbxOutput, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.gbxInput, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.gbxProcessing, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.headerInformationControl, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // gbxConversion
            // 
            resources.ApplyResources(this.gbxConversion, "gbxConversion");
            this.gbxConversion.ForeColor = System.Drawing.Color.Orange;
            this.gbxConversion.Name = "gbxConversion";
            this.gbxConversion.TabStop = false;
            // 
            // gbxOutput
            // 
            resources.ApplyResources(this.gbxOutput, "gbxOutput");
            this.gbxOutput.ForeColor = System.Drawing.Color.Orange;
            this.gbxOutput.Name = "gbxOutput";
            this.gbxOutput.TabStop = false;
            // 
            // gbxInput
            // 
            resources.ApplyResources(this.gbxInput, "gbxInput");
            this.gbxInput.ForeColor = System.Drawing.Color.Orange;
            this.gbxInput.Name = "gbxInput";
            this.gbxInput.TabStop = false;
            // 
            // gbxProcessing
            // 
            resources.ApplyResources(this.gbxProcessing, "gbxProcessing");
            this.gbxProcessing.ForeColor = System.Drawing.Color.Orange;
            this.gbxProcessing.Name = "gbxProcessing";
            this.gbxProcessing.TabStop = false;
            // 
            // headerInformationControl
            // 
            this.headerInformationControl.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.headerInformationControl, "headerInformationControl");
            this.headerInformationControl.Name = "headerInformationControl";
            // 
            // uctPluginsActivation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "uctPluginsActivation";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        public System.Windows.Forms.GroupBox gbxOutput;
        public System.Windows.Forms.GroupBox gbxProcessing;
        public System.Windows.Forms.GroupBox gbxConversion;
        public System.Windows.Forms.GroupBox gbxInput;
        private OPI.HeaderInformationControl headerInformationControl;
    }
}
