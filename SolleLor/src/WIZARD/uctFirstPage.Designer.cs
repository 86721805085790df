namespace SolleLor.WIZARD
{
    partial class uctFirstPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctFirstPage));
            this.btnNext1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutRight = new System.Windows.Forms.TableLayoutPanel();
            this.lblWizardFirstPageTitle = new System.Windows.Forms.Label();
            this.lblWizardFirstPageIndication = new System.Windows.Forms.Label();
            this.lblWizardFirstPageInformation = new System.Windows.Forms.Label();
            this.tableLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutLeft = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.btnNext1)).BeginInit();
            this.tableLayoutRight.SuspendLayout();
            this.tableLayoutGlobal.SuspendLayout();
            this.tableLayoutLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext1
            // 
            this.btnNext1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext1.Image = global::SolleLor.Properties.Resources.wizard;
            resources.ApplyResources(this.btnNext1, "btnNext1");
            this.btnNext1.Name = "btnNext1";
            this.btnNext1.TabStop = false;
            // 
            // tableLayoutRight
            // 
            resources.ApplyResources(this.tableLayoutRight, "tableLayoutRight");
            this.tableLayoutRight.Controls.Add(this.lblWizardFirstPageTitle, 0, 0);
            this.tableLayoutRight.Controls.Add(this.lblWizardFirstPageIndication, 0, 2);
            this.tableLayoutRight.Controls.Add(this.lblWizardFirstPageInformation, 0, 1);
            this.tableLayoutRight.Name = "tableLayoutRight";
            // 
            // lblWizardFirstPageTitle
            // 
            resources.ApplyResources(this.lblWizardFirstPageTitle, "lblWizardFirstPageTitle");
            this.lblWizardFirstPageTitle.Name = "lblWizardFirstPageTitle";
            // 
            // lblWizardFirstPageIndication
            // 
            resources.ApplyResources(this.lblWizardFirstPageIndication, "lblWizardFirstPageIndication");
            this.lblWizardFirstPageIndication.Name = "lblWizardFirstPageIndication";
            // 
            // lblWizardFirstPageInformation
            // 
            this.lblWizardFirstPageInformation.AutoEllipsis = true;
            resources.ApplyResources(this.lblWizardFirstPageInformation, "lblWizardFirstPageInformation");
            this.lblWizardFirstPageInformation.Name = "lblWizardFirstPageInformation";
            // 
            // tableLayoutGlobal
            // 
            resources.ApplyResources(this.tableLayoutGlobal, "tableLayoutGlobal");
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutRight, 1, 0);
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutLeft, 0, 0);
            this.tableLayoutGlobal.Name = "tableLayoutGlobal";
            // 
            // tableLayoutLeft
            // 
            resources.ApplyResources(this.tableLayoutLeft, "tableLayoutLeft");
            this.tableLayoutLeft.Controls.Add(this.btnNext1, 0, 1);
            this.tableLayoutLeft.Name = "tableLayoutLeft";
            // 
            // uctFirstPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutGlobal);
            this.Name = "uctFirstPage";
            ((System.ComponentModel.ISupportInitialize)(this.btnNext1)).EndInit();
            this.tableLayoutRight.ResumeLayout(false);
            this.tableLayoutRight.PerformLayout();
            this.tableLayoutGlobal.ResumeLayout(false);
            this.tableLayoutLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox btnNext1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutRight;
        private System.Windows.Forms.Label lblWizardFirstPageTitle;
        private System.Windows.Forms.Label lblWizardFirstPageIndication;
        private System.Windows.Forms.Label lblWizardFirstPageInformation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGlobal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutLeft;
    }
}
