using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls
{
    partial class frmFtpServerBrowser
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
            TreeNode node20 = new TreeNode("Root");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFtpServerBrowser));
            this.trvFtp = new System.Windows.Forms.TreeView();
            this.btnCancelWorkflow = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // trvFtp
            // 
            this.trvFtp.Location = new System.Drawing.Point(1, 1);
            this.trvFtp.Name = "trvFtp";
            node20.Name = "Root";
            node20.Text = "Root";
            this.trvFtp.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            node20});
            this.trvFtp.Size = new System.Drawing.Size(263, 280);
            this.trvFtp.TabIndex = 2;
            this.trvFtp.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.trvFtp_AfterCollapse);
            this.trvFtp.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.trvFtp_AfterExpand);
            // 
            // btnCancelWorkflow
            // 
            this.btnCancelWorkflow.BackColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancelWorkflow.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelWorkflow.FlatAppearance.BorderSize = 0;
            this.btnCancelWorkflow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelWorkflow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnCancelWorkflow.ForeColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancelWorkflow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancelWorkflow.Location = new System.Drawing.Point(134, 287);
            this.btnCancelWorkflow.Name = "btnCancelWorkflow";
            this.btnCancelWorkflow.Size = new System.Drawing.Size(130, 30);
            this.btnCancelWorkflow.TabIndex = 40;
            this.btnCancelWorkflow.Text = "Annuler";
            this.btnCancelWorkflow.UseVisualStyleBackColor = false;
            this.btnCancelWorkflow.MouseLeave += new System.EventHandler(this.btnCancelWorkflow_MouseLeave);
            this.btnCancelWorkflow.Click += new System.EventHandler(this.btnCancelWorkflow_Click);
            this.btnCancelWorkflow.MouseHover += new System.EventHandler(this.btnCancelWorkflow_MouseHover);
            // 
            // btnValidate
            // 
            this.btnValidate.BackColor = System.Drawing.Color.White;
            this.btnValidate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValidate.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnValidate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnValidate.Location = new System.Drawing.Point(1, 287);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(130, 30);
            this.btnValidate.TabIndex = 41;
            this.btnValidate.Text = "Valider";
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.MouseLeave += new System.EventHandler(this.btnValidate_MouseLeave);
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            this.btnValidate.MouseHover += new System.EventHandler(this.btnValidate_MouseHover);
            // 
            // frmFtpServerBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancelWorkflow;
            this.ClientSize = new System.Drawing.Size(265, 322);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.btnCancelWorkflow);
            this.Controls.Add(this.trvFtp);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFtpServerBrowser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ftp Browser";
            this.Load += new System.EventHandler(this.frmFtpServerBrowser_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private TreeView trvFtp;
        private Button btnCancelWorkflow;
        private Button btnValidate;
    }
}
