namespace SolleLor
{
    partial class uctPluginInput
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPluginInput));
            this.radioButtonPluginInput = new System.Windows.Forms.RadioButton();
            this.linkLabelPluginInput = new System.Windows.Forms.LinkLabel();
            this.pictureBoxPluginInput = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPluginInput)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonPluginInput
            // 
            resources.ApplyResources(this.radioButtonPluginInput, "radioButtonPluginInput");
            this.radioButtonPluginInput.Name = "radioButtonPluginInput";
            this.radioButtonPluginInput.TabStop = true;
            this.radioButtonPluginInput.UseVisualStyleBackColor = true;
            // 
            // linkLabelPluginInput
            // 
            this.linkLabelPluginInput.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelPluginInput, "linkLabelPluginInput");
            this.linkLabelPluginInput.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelPluginInput.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelPluginInput.LinkColor = System.Drawing.Color.Black;
            this.linkLabelPluginInput.Name = "linkLabelPluginInput";
            this.linkLabelPluginInput.TabStop = true;
            // 
            // pictureBoxPluginInput
            // 
            resources.ApplyResources(this.pictureBoxPluginInput, "pictureBoxPluginInput");
            this.pictureBoxPluginInput.Image = global::SolleLor.Properties.Resources.croix_16;
            this.pictureBoxPluginInput.Name = "pictureBoxPluginInput";
            this.pictureBoxPluginInput.TabStop = false;
            // 
            // uctPluginInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBoxPluginInput);
            this.Controls.Add(this.linkLabelPluginInput);
            this.Controls.Add(this.radioButtonPluginInput);
            this.Name = "uctPluginInput";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPluginInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonPluginInput;
        private System.Windows.Forms.LinkLabel linkLabelPluginInput;
        public System.Windows.Forms.PictureBox pictureBoxPluginInput;
    }
}
