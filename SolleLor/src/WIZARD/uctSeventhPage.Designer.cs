namespace SolleLor.WIZARD
{
    partial class uctSeventhPage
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
            this.lblWizardSeventhPageTitle = new System.Windows.Forms.Label();
            this.lblWizardSeventhPageInformation = new System.Windows.Forms.Label();
            this.tableLayoutOverviews = new System.Windows.Forms.TableLayoutPanel();
            this.uctOverviewInput = new SolleLor.WIZARD.uctOverview();
            this.uctOverviewOutput = new SolleLor.WIZARD.uctOverview();
            this.uctOverviewFolderNaming = new SolleLor.WIZARD.uctOverview();
            this.uctOverviewDocumentNaming = new SolleLor.WIZARD.uctOverview();
            this.btnBack7 = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.flowLayoutButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutOverviews.SuspendLayout();
            this.flowLayoutButtons.SuspendLayout();
            this.tableLayoutGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWizardSeventhPageTitle
            // 
            this.lblWizardSeventhPageTitle.AutoSize = true;
            this.lblWizardSeventhPageTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWizardSeventhPageTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblWizardSeventhPageTitle.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lblWizardSeventhPageTitle.Name = "lblWizardSeventhPageTitle";
            // 
            // lblWizardSeventhPageInformation
            // 
            this.lblWizardSeventhPageInformation.AutoSize = true;
            this.lblWizardSeventhPageInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWizardSeventhPageInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblWizardSeventhPageInformation.Margin = new System.Windows.Forms.Padding(3, 0, 3, 15);
            this.lblWizardSeventhPageInformation.Name = "lblWizardSeventhPageInformation";
            // 
            // uctOverviewInput
            // 
            this.uctOverviewInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uctOverviewInput.Name = "uctOverviewInput";
            this.uctOverviewInput.PictureBoxOverView.Image = global::SolleLor.Properties.Resources.Input_folder_Overview;
            this.uctOverviewInput.TabIndex = 0;
            // 
            // uctOverviewOutput
            // 
            this.uctOverviewOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uctOverviewOutput.Name = "uctOverviewOutput";
            this.uctOverviewOutput.PictureBoxOverView.Image = global::SolleLor.Properties.Resources.Output_folder_overview;
            this.uctOverviewOutput.TabIndex = 1;
            // 
            // uctOverviewFolderNaming
            // 
            this.uctOverviewFolderNaming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uctOverviewFolderNaming.Name = "uctOverviewFolderNaming";
            this.uctOverviewFolderNaming.PictureBoxOverView.Image = global::SolleLor.Properties.Resources.Sub_folder_Overview;
            this.uctOverviewFolderNaming.TabIndex = 2;
            // 
            // uctOverviewDocumentNaming
            // 
            this.uctOverviewDocumentNaming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uctOverviewDocumentNaming.Name = "uctOverviewDocumentNaming";
            this.uctOverviewDocumentNaming.PictureBoxOverView.Image = global::SolleLor.Properties.Resources.File_Naming_Overview;
            this.uctOverviewDocumentNaming.TabIndex = 3;
            // 
            // tableLayoutOverviews
            // 
            this.tableLayoutOverviews.ColumnCount = 2;
            this.tableLayoutOverviews.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutOverviews.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutOverviews.Controls.Add(this.uctOverviewInput, 0, 0);
            this.tableLayoutOverviews.Controls.Add(this.uctOverviewOutput, 1, 0);
            this.tableLayoutOverviews.Controls.Add(this.uctOverviewFolderNaming, 0, 1);
            this.tableLayoutOverviews.Controls.Add(this.uctOverviewDocumentNaming, 1, 1);
            this.tableLayoutOverviews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutOverviews.Name = "tableLayoutOverviews";
            this.tableLayoutOverviews.RowCount = 2;
            this.tableLayoutOverviews.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutOverviews.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // btnBack7
            // 
            this.btnBack7.BackColor = System.Drawing.Color.Orange;
            this.btnBack7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack7.ForeColor = System.Drawing.Color.White;
            this.btnBack7.Name = "btnBack7";
            this.btnBack7.Size = new System.Drawing.Size(130, 30);
            this.btnBack7.UseVisualStyleBackColor = false;
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.YellowGreen;
            this.btnFinish.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFinish.ForeColor = System.Drawing.Color.White;
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(130, 30);
            this.btnFinish.UseVisualStyleBackColor = false;
            // 
            // flowLayoutButtons
            // 
            this.flowLayoutButtons.AutoSize = true;
            this.flowLayoutButtons.Controls.Add(this.btnFinish);
            this.flowLayoutButtons.Controls.Add(this.btnBack7);
            this.flowLayoutButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutButtons.Name = "flowLayoutButtons";
            // 
            // tableLayoutGlobal
            // 
            this.tableLayoutGlobal.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutGlobal.ColumnCount = 1;
            this.tableLayoutGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutGlobal.Controls.Add(this.lblWizardSeventhPageTitle, 0, 0);
            this.tableLayoutGlobal.Controls.Add(this.lblWizardSeventhPageInformation, 0, 1);
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutOverviews, 0, 2);
            this.tableLayoutGlobal.Controls.Add(this.flowLayoutButtons, 0, 3);
            this.tableLayoutGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutGlobal.Name = "tableLayoutGlobal";
            this.tableLayoutGlobal.Padding = new System.Windows.Forms.Padding(20);
            this.tableLayoutGlobal.RowCount = 4;
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // uctSeventhPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutGlobal);
            this.Name = "uctSeventhPage";
            this.Size = new System.Drawing.Size(800, 550);
            this.tableLayoutOverviews.ResumeLayout(false);
            this.flowLayoutButtons.ResumeLayout(false);
            this.tableLayoutGlobal.ResumeLayout(false);
            this.tableLayoutGlobal.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWizardSeventhPageTitle;
        private System.Windows.Forms.Label lblWizardSeventhPageInformation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutOverviews;
        private SolleLor.WIZARD.uctOverview uctOverviewInput;
        private SolleLor.WIZARD.uctOverview uctOverviewOutput;
        private SolleLor.WIZARD.uctOverview uctOverviewFolderNaming;
        private SolleLor.WIZARD.uctOverview uctOverviewDocumentNaming;
        private System.Windows.Forms.Button btnBack7;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutButtons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGlobal;
    }
}
