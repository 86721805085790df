namespace OBSPluginProcessingIndexManagerPro
{
    partial class frmIndexManager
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIndexManager));
            this.panelIndexManager = new System.Windows.Forms.Panel();
            this.uctIndex1 = new global::OBSPluginProcessingIndexManagerPro.uctIndex();
            this.panelIndexManager.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelIndexManager
            // 
            resources.ApplyResources(this.panelIndexManager, "panelIndexManager");
            this.panelIndexManager.Controls.Add(this.uctIndex1);
            this.panelIndexManager.Name = "panelIndexManager";
            // 
            // uctIndex1
            // 
            this.uctIndex1.BackColor = System.Drawing.Color.White;
            this.uctIndex1.ChkbxPagesToLoadChecked = false;
            this.uctIndex1.ChkbxShowIndexesChecked = false;
            resources.ApplyResources(this.uctIndex1, "uctIndex1");
            this.uctIndex1.Name = "uctIndex1";
            // 
            // frmIndexManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelIndexManager);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIndexManager";
            this.panelIndexManager.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelIndexManager;
        private uctIndex uctIndex1;


    }
}
