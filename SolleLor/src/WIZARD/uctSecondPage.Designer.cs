using System.Drawing;

namespace SolleLor.WIZARD
{
    partial class uctSecondPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctSecondPage));
            this.lblWizardSecondPageInformation = new System.Windows.Forms.Label();
            this.lblWizardSecondPageTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnBack2 = new System.Windows.Forms.Button();
            this.btnNext2 = new System.Windows.Forms.Button();
            this.tableLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutRight = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.eventLog1 = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutGlobal.SuspendLayout();
            this.tableLayoutRight.SuspendLayout();
            this.tableLayoutLeft.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWizardSecondPageInformation
            // 
            resources.ApplyResources(this.lblWizardSecondPageInformation, "lblWizardSecondPageInformation");
            this.lblWizardSecondPageInformation.Name = "lblWizardSecondPageInformation";
            // 
            // lblWizardSecondPageTitle
            // 
            resources.ApplyResources(this.lblWizardSecondPageTitle, "lblWizardSecondPageTitle");
            this.lblWizardSecondPageTitle.Name = "lblWizardSecondPageTitle";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::SolleLor.Properties.Resources.screen;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnBack2
            // 
            resources.ApplyResources(this.btnBack2, "btnBack2");
            this.btnBack2.BackColor = System.Drawing.Color.Orange;
            this.btnBack2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack2.ForeColor = System.Drawing.Color.White;
            this.btnBack2.Name = "btnBack2";
            this.btnBack2.UseVisualStyleBackColor = false;
            // 
            // btnNext2
            // 
            resources.ApplyResources(this.btnNext2, "btnNext2");
            this.btnNext2.BackColor = System.Drawing.Color.YellowGreen;
            this.btnNext2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext2.ForeColor = System.Drawing.Color.White;
            this.btnNext2.Name = "btnNext2";
            this.btnNext2.UseVisualStyleBackColor = false;
            // 
            // tableLayoutGlobal
            // 
            this.tableLayoutGlobal.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutGlobal, "tableLayoutGlobal");
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutRight, 1, 0);
            this.tableLayoutGlobal.Controls.Add(this.tableLayoutLeft, 0, 0);
            this.tableLayoutGlobal.Name = "tableLayoutGlobal";
            // 
            // tableLayoutRight
            // 
            this.tableLayoutRight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutRight, "tableLayoutRight");
            this.tableLayoutRight.Controls.Add(this.pictureBox1, 0, 1);
            this.tableLayoutRight.Controls.Add(this.lblWizardSecondPageTitle, 0, 0);
            this.tableLayoutRight.Name = "tableLayoutRight";
            // 
            // tableLayoutLeft
            // 
            this.tableLayoutLeft.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutLeft, "tableLayoutLeft");
            this.tableLayoutLeft.Controls.Add(this.lblWizardSecondPageInformation, 0, 1);
            this.tableLayoutLeft.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutLeft.Name = "tableLayoutLeft";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnNext2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnBack2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // eventLog1
            // 
            this.eventLog1.SynchronizingObject = this;
            // 
            // uctSecondPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::SolleLor.Properties.Resources.backround;
            this.Controls.Add(this.tableLayoutGlobal);
            this.Name = "uctSecondPage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutGlobal.ResumeLayout(false);
            this.tableLayoutRight.ResumeLayout(false);
            this.tableLayoutRight.PerformLayout();
            this.tableLayoutLeft.ResumeLayout(false);
            this.tableLayoutLeft.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWizardSecondPageInformation;
        private System.Windows.Forms.Label lblWizardSecondPageTitle;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnBack2;
        private System.Windows.Forms.Button btnNext2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGlobal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutLeft;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Diagnostics.EventLog eventLog1;
    }
}
