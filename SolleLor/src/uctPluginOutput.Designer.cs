namespace SolleLor
{
    partial class uctPluginOutput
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPluginOutput));
            this.checkBoxPluginOutput = new System.Windows.Forms.CheckBox();
            this.linkLabelPluginOutPut = new System.Windows.Forms.LinkLabel();
            this.pictureBoxPluginOutput = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPluginOutput)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxPluginOutput
            // 
            resources.ApplyResources(this.checkBoxPluginOutput, "checkBoxPluginOutput");
            this.checkBoxPluginOutput.Name = "checkBoxPluginOutput";
            this.checkBoxPluginOutput.UseVisualStyleBackColor = true;
            // 
            // linkLabelPluginOutPut
            // 
            this.linkLabelPluginOutPut.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelPluginOutPut, "linkLabelPluginOutPut");
            this.linkLabelPluginOutPut.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelPluginOutPut.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelPluginOutPut.LinkColor = System.Drawing.Color.Black;
            this.linkLabelPluginOutPut.Name = "linkLabelPluginOutPut";
            this.linkLabelPluginOutPut.TabStop = true;
            // 
            // pictureBoxPluginOutput
            // 
            resources.ApplyResources(this.pictureBoxPluginOutput, "pictureBoxPluginOutput");
            this.pictureBoxPluginOutput.Image = global::SolleLor.Properties.Resources.croix_16;
            this.pictureBoxPluginOutput.Name = "pictureBoxPluginOutput";
            this.pictureBoxPluginOutput.TabStop = false;
            // 
            // uctPluginOutput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBoxPluginOutput);
            this.Controls.Add(this.linkLabelPluginOutPut);
            this.Controls.Add(this.checkBoxPluginOutput);
            this.Name = "uctPluginOutput";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPluginOutput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxPluginOutput;
        private System.Windows.Forms.LinkLabel linkLabelPluginOutPut;
        private System.Windows.Forms.PictureBox pictureBoxPluginOutput;
    }
}
