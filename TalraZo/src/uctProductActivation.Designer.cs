namespace TalraZo
{
    partial class uctProductActivation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctProductActivation));
            this.tblyProductActivation = new System.Windows.Forms.TableLayoutPanel();
            this.headerInformation = new OPI.HeaderInformation();
            this.gbClientInfos = new System.Windows.Forms.GroupBox();
            this.groupBoxProductActivation = new System.Windows.Forms.GroupBox();
            this.uctClientInfos = new TalraZo.uctClientInfos();
            this.uctActivateLicence = new TalraZo.uctActivateLicence();
            this.tblyProductActivation.SuspendLayout();
            this.gbClientInfos.SuspendLayout();
            this.groupBoxProductActivation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblyProductActivation
            // 
            resources.ApplyResources(this.tblyProductActivation, "tblyProductActivation");
            this.tblyProductActivation.Controls.Add(this.headerInformation, 0, 0);
            this.tblyProductActivation.Controls.Add(this.gbClientInfos, 0, 1);
            this.tblyProductActivation.Controls.Add(this.groupBoxProductActivation, 0, 2);
            this.tblyProductActivation.Name = "tblyProductActivation";
            // 
            // headerInformation
            // 
            resources.ApplyResources(this.headerInformation, "headerInformation");
            this.headerInformation.BackColor = System.Drawing.Color.White;
            this.headerInformation.Name = "headerInformation";
            // 
            // gbClientInfos
            // 
            this.gbClientInfos.Controls.Add(this.uctClientInfos);
            resources.ApplyResources(this.gbClientInfos, "gbClientInfos");
            this.gbClientInfos.ForeColor = System.Drawing.Color.Orange;
            this.gbClientInfos.Name = "gbClientInfos";
            this.gbClientInfos.TabStop = false;
            // 
            // groupBoxProductActivation
            // 
            this.groupBoxProductActivation.Controls.Add(this.uctActivateLicence);
            resources.ApplyResources(this.groupBoxProductActivation, "groupBoxProductActivation");
            this.groupBoxProductActivation.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxProductActivation.Name = "groupBoxProductActivation";
            this.groupBoxProductActivation.TabStop = false;
            // 
            // uctClientInfos
            // 
            this.uctClientInfos.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.uctClientInfos, "uctClientInfos");
            this.uctClientInfos.Name = "uctClientInfos";
            // 
            // uctActivateLicence
            // 
            this.uctActivateLicence.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.uctActivateLicence, "uctActivateLicence");
            this.uctActivateLicence.Name = "uctActivateLicence";
            // 
            // uctProductActivation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblyProductActivation);
            this.Name = "uctProductActivation";
            this.tblyProductActivation.ResumeLayout(false);
            this.tblyProductActivation.PerformLayout();
            this.gbClientInfos.ResumeLayout(false);
            this.groupBoxProductActivation.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblyProductActivation;
        private System.Windows.Forms.GroupBox groupBoxProductActivation;
        private System.Windows.Forms.GroupBox gbClientInfos;
        private OPI.HeaderInformation headerInformation;
        public uctClientInfos uctClientInfos;
        public uctActivateLicence uctActivateLicence;
    }
}
