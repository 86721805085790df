namespace SolleLor.WIZARD
{
    partial class uctSixthPage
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
            this.lblWizardSixthPageTitle = new System.Windows.Forms.Label();
            this.lblWizardSixthPageInformation = new System.Windows.Forms.Label();
            this.pictureBoxOutputFolder = new System.Windows.Forms.PictureBox();
            this.btnBack6 = new System.Windows.Forms.Button();
            this.tableLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOutputFolder)).BeginInit();
            this.tableLayoutGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWizardSixthPageTitle
            // 
            this.lblWizardSixthPageTitle.AutoSize = true;
            this.lblWizardSixthPageTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWizardSixthPageTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblWizardSixthPageTitle.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lblWizardSixthPageTitle.Name = "lblWizardSixthPageTitle";
            // 
            // lblWizardSixthPageInformation
            // 
            this.lblWizardSixthPageInformation.AutoSize = true;
            this.lblWizardSixthPageInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWizardSixthPageInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblWizardSixthPageInformation.Margin = new System.Windows.Forms.Padding(3, 0, 3, 15);
            this.lblWizardSixthPageInformation.Name = "lblWizardSixthPageInformation";
            // 
            // pictureBoxOutputFolder
            // 
            this.pictureBoxOutputFolder.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxOutputFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxOutputFolder.Image = global::SolleLor.Properties.Resources.output_folder;
            this.pictureBoxOutputFolder.Name = "pictureBoxOutputFolder";
            this.pictureBoxOutputFolder.Size = new System.Drawing.Size(128, 128);
            this.pictureBoxOutputFolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxOutputFolder.TabStop = false;
            // 
            // btnBack6
            // 
            this.btnBack6.BackColor = System.Drawing.Color.Orange;
            this.btnBack6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack6.ForeColor = System.Drawing.Color.White;
            this.btnBack6.Name = "btnBack6";
            this.btnBack6.Size = new System.Drawing.Size(130, 30);
            this.btnBack6.UseVisualStyleBackColor = false;
            // 
            // tableLayoutGlobal
            // 
            this.tableLayoutGlobal.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutGlobal.ColumnCount = 1;
            this.tableLayoutGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutGlobal.Controls.Add(this.lblWizardSixthPageTitle, 0, 0);
            this.tableLayoutGlobal.Controls.Add(this.lblWizardSixthPageInformation, 0, 1);
            this.tableLayoutGlobal.Controls.Add(this.pictureBoxOutputFolder, 0, 2);
            this.tableLayoutGlobal.Controls.Add(this.btnBack6, 0, 3);
            this.tableLayoutGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutGlobal.Name = "tableLayoutGlobal";
            this.tableLayoutGlobal.Padding = new System.Windows.Forms.Padding(20);
            this.tableLayoutGlobal.RowCount = 4;
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // uctSixthPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutGlobal);
            this.Name = "uctSixthPage";
            this.Size = new System.Drawing.Size(800, 550);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOutputFolder)).EndInit();
            this.tableLayoutGlobal.ResumeLayout(false);
            this.tableLayoutGlobal.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWizardSixthPageTitle;
        private System.Windows.Forms.Label lblWizardSixthPageInformation;
        private System.Windows.Forms.PictureBox pictureBoxOutputFolder;
        private System.Windows.Forms.Button btnBack6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGlobal;
    }
}
