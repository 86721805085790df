namespace SolleLor
{
    partial class frmAbout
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.lblSplash = new System.Windows.Forms.Label();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.lblUrl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSplash
            // 
            resources.ApplyResources(this.lblSplash, "lblSplash");
            this.lblSplash.BackColor = System.Drawing.Color.Transparent;
            this.lblSplash.ForeColor = System.Drawing.Color.Black;
            this.lblSplash.Name = "lblSplash";
            this.lblSplash.Click += new System.EventHandler(this.lblSplash_Click);
            // 
            // lblCopyRight
            // 
            resources.ApplyResources(this.lblCopyRight, "lblCopyRight");
            this.lblCopyRight.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCopyRight.ForeColor = System.Drawing.Color.White;
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Click += new System.EventHandler(this.lblCopyRight_Click);
            // 
            // lblUrl
            // 
            resources.ApplyResources(this.lblUrl, "lblUrl");
            this.lblUrl.BackColor = System.Drawing.Color.Transparent;
            this.lblUrl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblUrl.ForeColor = System.Drawing.Color.White;
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Click += new System.EventHandler(this.lblUrl_Click);
            // 
            // frmAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.lblSplash);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Click += new System.EventHandler(this.frmAbout_new_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSplash;
        private System.Windows.Forms.Label lblCopyRight;
        private System.Windows.Forms.Label lblUrl;
    }
}
