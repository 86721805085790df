namespace OBSPluginProcessingIndexManagerPro
{
    partial class frmChoicePartOfIndex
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChoicePartOfIndex));
            this.ChoicegroupBox1 = new System.Windows.Forms.GroupBox();
            this.indexSeparator = new System.Windows.Forms.RadioButton();
            this.indexPart = new System.Windows.Forms.RadioButton();
            this.validateButton = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cancelButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ChoicegroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChoicegroupBox1
            // 
            this.ChoicegroupBox1.AccessibleDescription = null;
            this.ChoicegroupBox1.AccessibleName = null;
            resources.ApplyResources(this.ChoicegroupBox1, "ChoicegroupBox1");
            this.ChoicegroupBox1.BackgroundImage = null;
            this.ChoicegroupBox1.Controls.Add(this.indexSeparator);
            this.ChoicegroupBox1.Controls.Add(this.indexPart);
            this.ChoicegroupBox1.ForeColor = System.Drawing.Color.Orange;
            this.ChoicegroupBox1.Name = "ChoicegroupBox1";
            this.ChoicegroupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.ChoicegroupBox1, resources.GetString("ChoicegroupBox1.ToolTip"));
            // 
            // indexSeparator
            // 
            this.indexSeparator.AccessibleDescription = null;
            this.indexSeparator.AccessibleName = null;
            resources.ApplyResources(this.indexSeparator, "indexSeparator");
            this.indexSeparator.BackgroundImage = null;
            this.indexSeparator.ForeColor = System.Drawing.Color.Black;
            this.indexSeparator.Name = "indexSeparator";
            this.indexSeparator.TabStop = true;
            this.toolTip1.SetToolTip(this.indexSeparator, resources.GetString("indexSeparator.ToolTip"));
            this.indexSeparator.UseVisualStyleBackColor = true;
            // 
            // indexPart
            // 
            this.indexPart.AccessibleDescription = null;
            this.indexPart.AccessibleName = null;
            resources.ApplyResources(this.indexPart, "indexPart");
            this.indexPart.BackgroundImage = null;
            this.indexPart.ForeColor = System.Drawing.Color.Black;
            this.indexPart.Name = "indexPart";
            this.indexPart.TabStop = true;
            this.toolTip1.SetToolTip(this.indexPart, resources.GetString("indexPart.ToolTip"));
            this.indexPart.UseVisualStyleBackColor = true;
            // 
            // validateButton
            // 
            this.validateButton.AccessibleDescription = null;
            this.validateButton.AccessibleName = null;
            resources.ApplyResources(this.validateButton, "validateButton");
            this.validateButton.BackColor = System.Drawing.Color.White;
            this.validateButton.BackgroundImage = Resources.btn_vista_ok_Off_130_30;
            this.validateButton.FlatAppearance.BorderSize = 0;
            this.validateButton.ForeColor = System.Drawing.Color.White;
            this.validateButton.ImageList = this.imageList1;
            this.validateButton.Name = "validateButton";
            this.toolTip1.SetToolTip(this.validateButton, resources.GetString("validateButton.ToolTip"));
            this.validateButton.UseVisualStyleBackColor = false;
            this.validateButton.MouseLeave += new System.EventHandler(this.validateButton_MouseLeave);
            this.validateButton.Click += new System.EventHandler(this.validateButton_Click);
            this.validateButton.MouseHover += new System.EventHandler(this.validateButton_MouseHover);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "btn-vista-ok-hover-130-30.png");
            this.imageList1.Images.SetKeyName(1, "btn-vista-ok-Off-130-30.png");
            this.imageList1.Images.SetKeyName(2, "btn-vista-cancel-hover-130-30.png");
            this.imageList1.Images.SetKeyName(3, "btn-vista-cancel-Off-130-30.png");
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.BackgroundImage = Resources.btn_vista_cancel_Off_130_30;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.ForeColor = System.Drawing.Color.White;
            this.cancelButton.Name = "cancelButton";
            this.toolTip1.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseHover += new System.EventHandler(this.cancelButton_MouseHover);
            // 
            // frmChoicePartOfIndex
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(DRADEZA.OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.validateButton);
            this.Controls.Add(this.ChoicegroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChoicePartOfIndex";
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ChoicegroupBox1.ResumeLayout(false);
            this.ChoicegroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox ChoicegroupBox1;
        private System.Windows.Forms.RadioButton indexSeparator;
        private System.Windows.Forms.RadioButton indexPart;
        private System.Windows.Forms.Button validateButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList1;
    }
}
