namespace OBSPluginProcessingIndexManagerPro
{
    partial class uctPartOfIndex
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctPartOfIndex));
            this.btnDelete1 = new System.Windows.Forms.Button();
            this.lengthLabel1 = new System.Windows.Forms.Label();
            this.typeLabel1 = new System.Windows.Forms.Label();
            this.partType = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.parLength = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parLength)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelete1
            // 
            resources.ApplyResources(this.btnDelete1, "btnDelete1");
            this.btnDelete1.ForeColor = System.Drawing.Color.Transparent;
            this.btnDelete1.Name = "btnDelete1";
            this.btnDelete1.UseVisualStyleBackColor = true;
            this.btnDelete1.Click += new System.EventHandler(this.btnDelete1_Click);
            // 
            // lengthLabel1
            // 
            resources.ApplyResources(this.lengthLabel1, "lengthLabel1");
            this.lengthLabel1.Name = "lengthLabel1";
            // 
            // typeLabel1
            // 
            resources.ApplyResources(this.typeLabel1, "typeLabel1");
            this.typeLabel1.Name = "typeLabel1";
            // 
            // partType
            // 
            this.partType.BackColor = System.Drawing.Color.White;
            this.partType.FormattingEnabled = true;
            resources.ApplyResources(this.partType, "partType");
            this.partType.Items.AddRange(new object[] {
            resources.GetString("partType.Items"),
            resources.GetString("partType.Items1"),
            resources.GetString("partType.Items2")});
            this.partType.Name = "partType";
            this.partType.SelectedIndexChanged += new System.EventHandler(this.partType_SelectedIndexChanged);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button1, "button1");
            this.button1.ForeColor = System.Drawing.Color.Transparent;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Transparent;
            this.button2.CausesValidation = false;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.button2, "button2");
            this.button2.ForeColor = System.Drawing.Color.Transparent;
            this.button2.ImageList = this.imageList1;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.MouseLeave += new System.EventHandler(this.button2_MouseLeave);
            this.button2.Click += new System.EventHandler(this.btnDelete1_Click);
            this.button2.MouseHover += new System.EventHandler(this.button2_MouseHover);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "btn-delete-hover-30-30.gif");
            this.imageList1.Images.SetKeyName(1, "btn-delete-Off-30-30.gif");
            // 
            // parLength
            // 
            resources.ApplyResources(this.parLength, "parLength");
            this.parLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.parLength.Name = "parLength";
            this.parLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // uctPartOfIndex
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.parLength);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnDelete1);
            this.Controls.Add(this.lengthLabel1);
            this.Controls.Add(this.typeLabel1);
            this.Controls.Add(this.partType);
            this.Name = "uctPartOfIndex";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnDelete1;
        private System.Windows.Forms.Label lengthLabel1;
        private System.Windows.Forms.Label typeLabel1;
        public System.Windows.Forms.ComboBox partType;
        public int rangOfPart;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.NumericUpDown parLength;
    }
}
