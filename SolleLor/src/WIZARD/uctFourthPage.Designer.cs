namespace SolleLor.WIZARD
{
    partial class uctFourthPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctFourthPage));
            this.lblWizardFourthPageTitle = new System.Windows.Forms.Label();
            this.lblWizardFourthPageInformation = new System.Windows.Forms.Label();
            this.txtEditList = new System.Windows.Forms.RichTextBox();
            this.btnBack4 = new System.Windows.Forms.Button();
            this.btnSave4 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWizardFourthPageTitle
            // 
            resources.ApplyResources(this.lblWizardFourthPageTitle, "lblWizardFourthPageTitle");
            this.lblWizardFourthPageTitle.Name = "lblWizardFourthPageTitle";
            // 
            // lblWizardFourthPageInformation
            // 
            resources.ApplyResources(this.lblWizardFourthPageInformation, "lblWizardFourthPageInformation");
            this.lblWizardFourthPageInformation.Name = "lblWizardFourthPageInformation";
            // 
            // txtEditList
            // 
            this.txtEditList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtEditList, "txtEditList");
            this.txtEditList.Name = "txtEditList";
            // 
            // btnBack4
            // 
            this.btnBack4.BackColor = System.Drawing.Color.Orange;
            resources.ApplyResources(this.btnBack4, "btnBack4");
            this.btnBack4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack4.ForeColor = System.Drawing.Color.White;
            this.btnBack4.Name = "btnBack4";
            this.btnBack4.UseVisualStyleBackColor = false;
            // 
            // btnSave4
            // 
            resources.ApplyResources(this.btnSave4, "btnSave4");
            this.btnSave4.BackColor = System.Drawing.Color.SlateBlue;
            this.btnSave4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave4.ForeColor = System.Drawing.Color.White;
            this.btnSave4.Name = "btnSave4";
            this.btnSave4.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblWizardFourthPageTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtEditList, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnSave4, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblWizardFourthPageInformation, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.btnBack4, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutGlobal
            // 
            this.tableLayoutGlobal.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutGlobal, "tableLayoutGlobal");
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutGlobal.Name = "tableLayoutGlobal";
            // 
            // uctFourthPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::SolleLor.Properties.Resources.backround;
            this.Controls.Add(this.tableLayoutGlobal);
            this.Name = "uctFourthPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutGlobal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWizardFourthPageTitle;
        private System.Windows.Forms.Label lblWizardFourthPageInformation;
        private System.Windows.Forms.RichTextBox txtEditList;
        private System.Windows.Forms.Button btnBack4;
        private System.Windows.Forms.Button btnSave4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGlobal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
