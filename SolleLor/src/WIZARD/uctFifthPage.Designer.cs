namespace SolleLor.WIZARD
{
    partial class uctFifthPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctFifthPage));
            this.lblWizardFifthPageTitle = new System.Windows.Forms.Label();
            this.lblWizardFifthPageInformation = new System.Windows.Forms.Label();
            this.pictureBoxInputFolder = new System.Windows.Forms.PictureBox();
            this.btnBack5 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInputFolder)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWizardFifthPageTitle
            // 
            resources.ApplyResources(this.lblWizardFifthPageTitle, "lblWizardFifthPageTitle");
            this.lblWizardFifthPageTitle.Name = "lblWizardFifthPageTitle";
            // 
            // lblWizardFifthPageInformation
            // 
            resources.ApplyResources(this.lblWizardFifthPageInformation, "lblWizardFifthPageInformation");
            this.lblWizardFifthPageInformation.Name = "lblWizardFifthPageInformation";
            // 
            // pictureBoxInputFolder
            // 
            resources.ApplyResources(this.pictureBoxInputFolder, "pictureBoxInputFolder");
            this.pictureBoxInputFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxInputFolder.Image = global::SolleLor.Properties.Resources.input_folder;
            this.pictureBoxInputFolder.Name = "pictureBoxInputFolder";
            this.pictureBoxInputFolder.TabStop = false;
            // 
            // btnBack5
            // 
            resources.ApplyResources(this.btnBack5, "btnBack5");
            this.btnBack5.BackColor = System.Drawing.Color.Orange;
            this.btnBack5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack5.ForeColor = System.Drawing.Color.White;
            this.btnBack5.Name = "btnBack5";
            this.btnBack5.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblWizardFifthPageTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxInputFolder, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblWizardFifthPageInformation, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnBack5, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // uctFifthPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::SolleLor.Properties.Resources.backround;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "uctFifthPage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInputFolder)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWizardFifthPageTitle;
        private System.Windows.Forms.Label lblWizardFifthPageInformation;
        private System.Windows.Forms.PictureBox pictureBoxInputFolder;
        private System.Windows.Forms.Button btnBack5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    }
}
