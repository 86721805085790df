namespace SolleLor.WIZARD
{
    partial class uctThirdPage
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
            this.lblWizardThirdPageTitle = new System.Windows.Forms.Label();
            this.lblWizardThirdPageInformation = new System.Windows.Forms.Label();
            this.flowLayoutSectors = new System.Windows.Forms.FlowLayoutPanel();
            this.btnBack3 = new System.Windows.Forms.Button();
            this.tableLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            this.btnLEGAL = new System.Windows.Forms.Button();
            this.btnLogistic = new System.Windows.Forms.Button();
            this.btnEmployment = new System.Windows.Forms.Button();
            this.btnHealthCare = new System.Windows.Forms.Button();
            this.btnInsurance = new System.Windows.Forms.Button();
            this.btnGovernement = new System.Windows.Forms.Button();
            this.btnHomeOffice = new System.Windows.Forms.Button();
            this.btnFinance = new System.Windows.Forms.Button();
            this.btnEducation = new System.Windows.Forms.Button();
            this.btnRetail = new System.Windows.Forms.Button();
            this.btnAssociation = new System.Windows.Forms.Button();
            this.btnConstruction = new System.Windows.Forms.Button();
            this.btnRealEstate = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.flowLayoutSectors.SuspendLayout();
            this.tableLayoutGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWizardThirdPageTitle
            // 
            this.lblWizardThirdPageTitle.AutoSize = true;
            this.lblWizardThirdPageTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWizardThirdPageTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblWizardThirdPageTitle.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lblWizardThirdPageTitle.Name = "lblWizardThirdPageTitle";
            // 
            // lblWizardThirdPageInformation
            // 
            this.lblWizardThirdPageInformation.AutoSize = true;
            this.lblWizardThirdPageInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWizardThirdPageInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblWizardThirdPageInformation.Margin = new System.Windows.Forms.Padding(3, 0, 3, 15);
            this.lblWizardThirdPageInformation.Name = "lblWizardThirdPageInformation";
            // 
            // btnLEGAL
            // 
            this.btnLEGAL.BackColor = System.Drawing.Color.SteelBlue;
            this.btnLEGAL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLEGAL.ForeColor = System.Drawing.Color.White;
            this.btnLEGAL.Margin = new System.Windows.Forms.Padding(6);
            this.btnLEGAL.Name = "btnLEGAL";
            this.btnLEGAL.Size = new System.Drawing.Size(170, 40);
            this.btnLEGAL.TabIndex = 0;
            this.btnLEGAL.Tag = "Legal";
            this.btnLEGAL.UseVisualStyleBackColor = false;
            // 
            // btnLogistic
            // 
            this.btnLogistic.BackColor = System.Drawing.Color.SteelBlue;
            this.btnLogistic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLogistic.ForeColor = System.Drawing.Color.White;
            this.btnLogistic.Margin = new System.Windows.Forms.Padding(6);
            this.btnLogistic.Name = "btnLogistic";
            this.btnLogistic.Size = new System.Drawing.Size(170, 40);
            this.btnLogistic.TabIndex = 1;
            this.btnLogistic.Tag = "Logistic";
            this.btnLogistic.UseVisualStyleBackColor = false;
            // 
            // btnEmployment
            // 
            this.btnEmployment.BackColor = System.Drawing.Color.SteelBlue;
            this.btnEmployment.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEmployment.ForeColor = System.Drawing.Color.White;
            this.btnEmployment.Margin = new System.Windows.Forms.Padding(6);
            this.btnEmployment.Name = "btnEmployment";
            this.btnEmployment.Size = new System.Drawing.Size(170, 40);
            this.btnEmployment.TabIndex = 2;
            this.btnEmployment.Tag = "Employment";
            this.btnEmployment.UseVisualStyleBackColor = false;
            // 
            // btnHealthCare
            // 
            this.btnHealthCare.BackColor = System.Drawing.Color.SteelBlue;
            this.btnHealthCare.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHealthCare.ForeColor = System.Drawing.Color.White;
            this.btnHealthCare.Margin = new System.Windows.Forms.Padding(6);
            this.btnHealthCare.Name = "btnHealthCare";
            this.btnHealthCare.Size = new System.Drawing.Size(170, 40);
            this.btnHealthCare.TabIndex = 3;
            this.btnHealthCare.Tag = "HealthCare";
            this.btnHealthCare.UseVisualStyleBackColor = false;
            // 
            // btnInsurance
            // 
            this.btnInsurance.BackColor = System.Drawing.Color.SteelBlue;
            this.btnInsurance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInsurance.ForeColor = System.Drawing.Color.White;
            this.btnInsurance.Margin = new System.Windows.Forms.Padding(6);
            this.btnInsurance.Name = "btnInsurance";
            this.btnInsurance.Size = new System.Drawing.Size(170, 40);
            this.btnInsurance.TabIndex = 4;
            this.btnInsurance.Tag = "Insurance";
            this.btnInsurance.UseVisualStyleBackColor = false;
            // 
            // btnGovernement
            // 
            this.btnGovernement.BackColor = System.Drawing.Color.SteelBlue;
            this.btnGovernement.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGovernement.ForeColor = System.Drawing.Color.White;
            this.btnGovernement.Margin = new System.Windows.Forms.Padding(6);
            this.btnGovernement.Name = "btnGovernement";
            this.btnGovernement.Size = new System.Drawing.Size(170, 40);
            this.btnGovernement.TabIndex = 5;
            this.btnGovernement.Tag = "Governement";
            this.btnGovernement.UseVisualStyleBackColor = false;
            // 
            // btnHomeOffice
            // 
            this.btnHomeOffice.BackColor = System.Drawing.Color.SteelBlue;
            this.btnHomeOffice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHomeOffice.ForeColor = System.Drawing.Color.White;
            this.btnHomeOffice.Margin = new System.Windows.Forms.Padding(6);
            this.btnHomeOffice.Name = "btnHomeOffice";
            this.btnHomeOffice.Size = new System.Drawing.Size(170, 40);
            this.btnHomeOffice.TabIndex = 6;
            this.btnHomeOffice.Tag = "HomeOffice";
            this.btnHomeOffice.UseVisualStyleBackColor = false;
            // 
            // btnFinance
            // 
            this.btnFinance.BackColor = System.Drawing.Color.SteelBlue;
            this.btnFinance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFinance.ForeColor = System.Drawing.Color.White;
            this.btnFinance.Margin = new System.Windows.Forms.Padding(6);
            this.btnFinance.Name = "btnFinance";
            this.btnFinance.Size = new System.Drawing.Size(170, 40);
            this.btnFinance.TabIndex = 7;
            this.btnFinance.Tag = "Finance";
            this.btnFinance.UseVisualStyleBackColor = false;
            // 
            // btnEducation
            // 
            this.btnEducation.BackColor = System.Drawing.Color.SteelBlue;
            this.btnEducation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEducation.ForeColor = System.Drawing.Color.White;
            this.btnEducation.Margin = new System.Windows.Forms.Padding(6);
            this.btnEducation.Name = "btnEducation";
            this.btnEducation.Size = new System.Drawing.Size(170, 40);
            this.btnEducation.TabIndex = 8;
            this.btnEducation.Tag = "Education";
            this.btnEducation.UseVisualStyleBackColor = false;
            // 
            // btnRetail
            // 
            this.btnRetail.BackColor = System.Drawing.Color.SteelBlue;
            this.btnRetail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRetail.ForeColor = System.Drawing.Color.White;
            this.btnRetail.Margin = new System.Windows.Forms.Padding(6);
            this.btnRetail.Name = "btnRetail";
            this.btnRetail.Size = new System.Drawing.Size(170, 40);
            this.btnRetail.TabIndex = 9;
            this.btnRetail.Tag = "Retail";
            this.btnRetail.UseVisualStyleBackColor = false;
            // 
            // btnAssociation
            // 
            this.btnAssociation.BackColor = System.Drawing.Color.SteelBlue;
            this.btnAssociation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAssociation.ForeColor = System.Drawing.Color.White;
            this.btnAssociation.Margin = new System.Windows.Forms.Padding(6);
            this.btnAssociation.Name = "btnAssociation";
            this.btnAssociation.Size = new System.Drawing.Size(170, 40);
            this.btnAssociation.TabIndex = 10;
            this.btnAssociation.Tag = "Association";
            this.btnAssociation.UseVisualStyleBackColor = false;
            // 
            // btnConstruction
            // 
            this.btnConstruction.BackColor = System.Drawing.Color.SteelBlue;
            this.btnConstruction.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConstruction.ForeColor = System.Drawing.Color.White;
            this.btnConstruction.Margin = new System.Windows.Forms.Padding(6);
            this.btnConstruction.Name = "btnConstruction";
            this.btnConstruction.Size = new System.Drawing.Size(170, 40);
            this.btnConstruction.TabIndex = 11;
            this.btnConstruction.Tag = "Construction";
            this.btnConstruction.UseVisualStyleBackColor = false;
            // 
            // btnRealEstate
            // 
            this.btnRealEstate.BackColor = System.Drawing.Color.SteelBlue;
            this.btnRealEstate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRealEstate.ForeColor = System.Drawing.Color.White;
            this.btnRealEstate.Margin = new System.Windows.Forms.Padding(6);
            this.btnRealEstate.Name = "btnRealEstate";
            this.btnRealEstate.Size = new System.Drawing.Size(170, 40);
            this.btnRealEstate.TabIndex = 12;
            this.btnRealEstate.Tag = "RealEstate";
            this.btnRealEstate.UseVisualStyleBackColor = false;
            // 
            // btnDefault
            // 
            this.btnDefault.BackColor = System.Drawing.Color.SteelBlue;
            this.btnDefault.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDefault.ForeColor = System.Drawing.Color.White;
            this.btnDefault.Margin = new System.Windows.Forms.Padding(6);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(170, 40);
            this.btnDefault.TabIndex = 13;
            this.btnDefault.Tag = "Default";
            this.btnDefault.UseVisualStyleBackColor = false;
            // 
            // flowLayoutSectors
            // 
            this.flowLayoutSectors.AutoScroll = true;
            this.flowLayoutSectors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutSectors.Name = "flowLayoutSectors";
            this.flowLayoutSectors.Controls.Add(this.btnLEGAL);
            this.flowLayoutSectors.Controls.Add(this.btnLogistic);
            this.flowLayoutSectors.Controls.Add(this.btnEmployment);
            this.flowLayoutSectors.Controls.Add(this.btnHealthCare);
            this.flowLayoutSectors.Controls.Add(this.btnInsurance);
            this.flowLayoutSectors.Controls.Add(this.btnGovernement);
            this.flowLayoutSectors.Controls.Add(this.btnHomeOffice);
            this.flowLayoutSectors.Controls.Add(this.btnFinance);
            this.flowLayoutSectors.Controls.Add(this.btnEducation);
            this.flowLayoutSectors.Controls.Add(this.btnRetail);
            this.flowLayoutSectors.Controls.Add(this.btnAssociation);
            this.flowLayoutSectors.Controls.Add(this.btnConstruction);
            this.flowLayoutSectors.Controls.Add(this.btnRealEstate);
            this.flowLayoutSectors.Controls.Add(this.btnDefault);
            // 
            // btnBack3
            // 
            this.btnBack3.BackColor = System.Drawing.Color.Orange;
            this.btnBack3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack3.ForeColor = System.Drawing.Color.White;
            this.btnBack3.Name = "btnBack3";
            this.btnBack3.Size = new System.Drawing.Size(130, 30);
            this.btnBack3.UseVisualStyleBackColor = false;
            // 
            // tableLayoutGlobal
            // 
            this.tableLayoutGlobal.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutGlobal.ColumnCount = 1;
            this.tableLayoutGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutGlobal.Controls.Add(this.lblWizardThirdPageTitle, 0, 0);
            this.tableLayoutGlobal.Controls.Add(this.lblWizardThirdPageInformation, 0, 1);
            this.tableLayoutGlobal.Controls.Add(this.flowLayoutSectors, 0, 2);
            this.tableLayoutGlobal.Controls.Add(this.btnBack3, 0, 3);
            this.tableLayoutGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutGlobal.Name = "tableLayoutGlobal";
            this.tableLayoutGlobal.Padding = new System.Windows.Forms.Padding(20);
            this.tableLayoutGlobal.RowCount = 4;
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // uctThirdPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutGlobal);
            this.Name = "uctThirdPage";
            this.Size = new System.Drawing.Size(800, 550);
            this.flowLayoutSectors.ResumeLayout(false);
            this.tableLayoutGlobal.ResumeLayout(false);
            this.tableLayoutGlobal.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWizardThirdPageTitle;
        private System.Windows.Forms.Label lblWizardThirdPageInformation;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutSectors;
        private System.Windows.Forms.Button btnBack3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGlobal;
        private System.Windows.Forms.Button btnLEGAL;
        private System.Windows.Forms.Button btnLogistic;
        private System.Windows.Forms.Button btnEmployment;
        private System.Windows.Forms.Button btnHealthCare;
        private System.Windows.Forms.Button btnInsurance;
        private System.Windows.Forms.Button btnGovernement;
        private System.Windows.Forms.Button btnHomeOffice;
        private System.Windows.Forms.Button btnFinance;
        private System.Windows.Forms.Button btnEducation;
        private System.Windows.Forms.Button btnRetail;
        private System.Windows.Forms.Button btnAssociation;
        private System.Windows.Forms.Button btnConstruction;
        private System.Windows.Forms.Button btnRealEstate;
        private System.Windows.Forms.Button btnDefault;
    }
}
