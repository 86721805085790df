namespace SolleLor.WIZARD
{
    partial class uctOverview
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

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctOverview));
            this.pnlOverView = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.linkLblOverviewDescription = new System.Windows.Forms.LinkLabel();
            this.lblOverViewValue = new System.Windows.Forms.Label();
            this.pictureBoxOverView = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlOverView.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverView)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOverView
            // 
            resources.ApplyResources(this.pnlOverView, "pnlOverView");
            this.pnlOverView.BackgroundImage = global::SolleLor.Properties.Resources.BorderOverView1;
            this.pnlOverView.Controls.Add(this.tableLayoutPanel2);
            this.pnlOverView.Name = "pnlOverView";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.linkLblOverviewDescription, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblOverViewValue, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // linkLblOverviewDescription
            // 
            resources.ApplyResources(this.linkLblOverviewDescription, "linkLblOverviewDescription");
            this.linkLblOverviewDescription.LinkColor = System.Drawing.Color.Black;
            this.linkLblOverviewDescription.Name = "linkLblOverviewDescription";
            this.linkLblOverviewDescription.TabStop = true;
            // 
            // lblOverViewValue
            // 
            resources.ApplyResources(this.lblOverViewValue, "lblOverViewValue");
            this.lblOverViewValue.Name = "lblOverViewValue";
            // 
            // pictureBoxOverView
            // 
            resources.ApplyResources(this.pictureBoxOverView, "pictureBoxOverView");
            this.pictureBoxOverView.Name = "pictureBoxOverView";
            this.pictureBoxOverView.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.Controls.Add(this.pictureBoxOverView, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // uctOverview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlOverView);
            this.Name = "uctOverview";
            this.pnlOverView.ResumeLayout(false);
            this.pnlOverView.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverView)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlOverView;
        private System.Windows.Forms.Label lblOverViewValue;
        private System.Windows.Forms.LinkLabel linkLblOverviewDescription;
        private System.Windows.Forms.PictureBox pictureBoxOverView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
