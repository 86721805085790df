namespace SolleLor
{
    partial class uctPluginProcessing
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPluginProcessing));
            this.checkBoxPluginProcessing = new System.Windows.Forms.CheckBox();
            this.linkLabelPluginProcessing = new System.Windows.Forms.LinkLabel();
            this.pictureBoxPluginProcessing = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPluginProcessing)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxPluginProcessing
            // 
            resources.ApplyResources(this.checkBoxPluginProcessing, "checkBoxPluginProcessing");
            this.checkBoxPluginProcessing.Name = "checkBoxPluginProcessing";
            this.checkBoxPluginProcessing.UseVisualStyleBackColor = true;
            // 
            // linkLabelPluginProcessing
            // 
            this.linkLabelPluginProcessing.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelPluginProcessing, "linkLabelPluginProcessing");
            this.linkLabelPluginProcessing.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelPluginProcessing.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelPluginProcessing.LinkColor = System.Drawing.Color.Black;
            this.linkLabelPluginProcessing.Name = "linkLabelPluginProcessing";
            this.linkLabelPluginProcessing.TabStop = true;
            // 
            // pictureBoxPluginProcessing
            // 
            this.pictureBoxPluginProcessing.Image = global::SolleLor.Properties.Resources.croix_16;
            resources.ApplyResources(this.pictureBoxPluginProcessing, "pictureBoxPluginProcessing");
            this.pictureBoxPluginProcessing.Name = "pictureBoxPluginProcessing";
            this.pictureBoxPluginProcessing.TabStop = false;
            // 
            // uctPluginProcessing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBoxPluginProcessing);
            this.Controls.Add(this.linkLabelPluginProcessing);
            this.Controls.Add(this.checkBoxPluginProcessing);
            this.Name = "uctPluginProcessing";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPluginProcessing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxPluginProcessing;
        private System.Windows.Forms.LinkLabel linkLabelPluginProcessing;
        private System.Windows.Forms.PictureBox pictureBoxPluginProcessing;
    }
}
