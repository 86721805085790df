namespace OPI
{
	partial class HeaderInformation
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelText;
		public System.Windows.Forms.PictureBox myImage;
		public System.Windows.Forms.Label myTitle;
		public System.Windows.Forms.Label myDescription;
		public System.Windows.Forms.GroupBox myGroupBox;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderInformation));
			this.myGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanelText = new System.Windows.Forms.TableLayoutPanel();
			this.myTitle = new System.Windows.Forms.Label();
			this.myDescription = new System.Windows.Forms.Label();
			this.myImage = new System.Windows.Forms.PictureBox();
			this.myGroupBox.SuspendLayout();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanelText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myImage)).BeginInit();
			this.SuspendLayout();
			// 
			// myGroupBox
			// 
			this.myGroupBox.BackColor = System.Drawing.Color.White;
			this.myGroupBox.Controls.Add(this.tableLayoutPanelMain);
			resources.ApplyResources(this.myGroupBox, "myGroupBox");
			this.myGroupBox.ForeColor = System.Drawing.Color.Orange;
			this.myGroupBox.Name = "myGroupBox";
			this.myGroupBox.TabStop = false;
			// 
			// tableLayoutPanelMain
			// 
			resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelText, 1, 0);
			this.tableLayoutPanelMain.Controls.Add(this.myImage, 0, 0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			// 
			// tableLayoutPanelText
			// 
			resources.ApplyResources(this.tableLayoutPanelText, "tableLayoutPanelText");
			this.tableLayoutPanelText.Controls.Add(this.myTitle, 0, 0);
			this.tableLayoutPanelText.Controls.Add(this.myDescription, 0, 1);
			this.tableLayoutPanelText.Name = "tableLayoutPanelText";
			// 
			// myTitle
			// 
			resources.ApplyResources(this.myTitle, "myTitle");
			this.myTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.myTitle.Name = "myTitle";
			// 
			// myDescription
			// 
			this.myDescription.AutoEllipsis = true;
			resources.ApplyResources(this.myDescription, "myDescription");
			this.myDescription.ForeColor = System.Drawing.Color.Black;
			this.myDescription.Name = "myDescription";
			// 
			// myImage
			// 
			resources.ApplyResources(this.myImage, "myImage");
			this.myImage.Name = "myImage";
			this.myImage.TabStop = false;
			// 
			// HeaderInformation
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.myGroupBox);
			this.Name = "HeaderInformation";
			this.myGroupBox.ResumeLayout(false);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelText.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.myImage)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
