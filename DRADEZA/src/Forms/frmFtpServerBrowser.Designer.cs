namespace DRADEZA.Forms
{
    partial class frmFtpServerBrowser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode rootNode = new System.Windows.Forms.TreeNode("Root");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFtpServerBrowser));
            this.trvFtp = new System.Windows.Forms.TreeView();
            this.btnCancelWorkflow = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // trvFtp
            // 
            this.trvFtp.Location = new System.Drawing.Point(2, 1);
            this.trvFtp.Name = "trvFtp";
            rootNode.Name = "Root";
            rootNode.Text = "Root";
            this.trvFtp.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            rootNode});
            this.trvFtp.Size = new System.Drawing.Size(268, 280);
            this.trvFtp.TabIndex = 2;
            this.trvFtp.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.trvFtp_AfterCollapse);
            this.trvFtp.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.trvFtp_AfterExpand);
            // 
            // btnCancelWorkflow
            // 
            this.btnCancelWorkflow.BackColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.BackgroundImage = global::DRADEZA.Resource.btn_vista_del_Off_130_30;
            this.btnCancelWorkflow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancelWorkflow.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelWorkflow.FlatAppearance.BorderSize = 0;
            this.btnCancelWorkflow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelWorkflow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnCancelWorkflow.ForeColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancelWorkflow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancelWorkflow.Location = new System.Drawing.Point(138, 287);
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
            this.btnValidate.BackgroundImage = global::DRADEZA.Resource.btn_vista_ok_Off_130_30;
            this.btnValidate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValidate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnValidate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnValidate.Location = new System.Drawing.Point(3, 287);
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
            this.ClientSize = new System.Drawing.Size(273, 322);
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

        private System.Windows.Forms.TreeView trvFtp;
        private System.Windows.Forms.Button btnCancelWorkflow;
        private System.Windows.Forms.Button btnValidate;
    }
}
