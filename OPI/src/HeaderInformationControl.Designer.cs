using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace OPI
{
	/// <summary>
	/// Gère les informations dans un bandeau d'informations en haut de la page
	/// </summary>
	public class HeaderInformationControl : UserControl
	{
		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanelText;
		private TableLayoutPanel tableLayoutPanelMain;
		public PictureBox myImage;
		public Label myTitle;
		public Panel myPanel;
		public GroupBox myGroupBox;

		/// <summary>
		/// Crée une nouvelle classe de type HeaderInformationControl
		/// </summary>
		public HeaderInformationControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(HeaderInformationControl));
			this.myImage = new PictureBox();
			this.myTitle = new Label();
			this.tableLayoutPanelText = new TableLayoutPanel();
			this.myPanel = new Panel();
			this.tableLayoutPanelMain = new TableLayoutPanel();
			this.myGroupBox = new GroupBox();
			((ISupportInitialize)(this.myImage)).BeginInit();
			this.tableLayoutPanelText.SuspendLayout();
			this.tableLayoutPanelMain.SuspendLayout();
			this.myGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// myImage
			// 
			this.myImage.BackgroundImageLayout = ImageLayout.Center;
			this.myImage.Image = ((Image)(resources.GetObject("myImage.Image")));
			this.myImage.ImeMode = ImeMode.NoControl;
			this.myImage.Location = new Point(5, 5);
			this.myImage.Margin = new Padding(5);
			this.myImage.Name = "myImage";
			this.myImage.Size = new Size(90, 90);
			this.myImage.SizeMode = PictureBoxSizeMode.CenterImage;
			this.myImage.TabIndex = 8;
			this.myImage.TabStop = false;
			// 
			// myTitle
			// 
			this.myTitle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.myTitle.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.myTitle.ForeColor = SystemColors.ControlText;
			this.myTitle.ImeMode = ImeMode.NoControl;
			this.myTitle.Location = new Point(1, 1);
			this.myTitle.Margin = new Padding(1);
			this.myTitle.Name = "myTitle";
			this.myTitle.Padding = new Padding(1);
			this.myTitle.Size = new Size(292, 22);
			this.myTitle.TabIndex = 3;
			this.myTitle.Text = "title";
			// 
			// tableLayoutPanelText
			// 
			this.tableLayoutPanelText.ColumnCount = 1;
			this.tableLayoutPanelText.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelText.Controls.Add(this.myTitle, 0, 0);
			this.tableLayoutPanelText.Controls.Add(this.myPanel, 0, 1);
			this.tableLayoutPanelText.Dock = DockStyle.Fill;
			this.tableLayoutPanelText.Location = new Point(100, 0);
			this.tableLayoutPanelText.Margin = new Padding(0);
			this.tableLayoutPanelText.Name = "tableLayoutPanelText";
			this.tableLayoutPanelText.RowCount = 2;
			this.tableLayoutPanelText.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelText.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelText.Size = new Size(294, 101);
			this.tableLayoutPanelText.TabIndex = 7;
			// 
			// myPanel
			// 
			this.myPanel.Dock = DockStyle.Top;
			this.myPanel.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.myPanel.Location = new Point(0, 24);
			this.myPanel.Margin = new Padding(0);
			this.myPanel.Name = "myPanel";
			this.myPanel.Size = new Size(294, 77);
			this.myPanel.TabIndex = 4;
			// 
			// tableLayoutPanelMain
			// 
			this.tableLayoutPanelMain.ColumnCount = 2;
			this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelText, 1, 0);
			this.tableLayoutPanelMain.Controls.Add(this.myImage, 0, 0);
			this.tableLayoutPanelMain.Dock = DockStyle.Fill;
			this.tableLayoutPanelMain.Location = new Point(3, 19);
			this.tableLayoutPanelMain.Margin = new Padding(0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 1;
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelMain.Size = new Size(394, 101);
			this.tableLayoutPanelMain.TabIndex = 7;
			// 
			// myGroupBox
			// 
			this.myGroupBox.BackColor = Color.White;
			this.myGroupBox.Controls.Add(this.tableLayoutPanelMain);
			this.myGroupBox.Dock = DockStyle.Fill;
			this.myGroupBox.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
			this.myGroupBox.ForeColor = Color.Orange;
			this.myGroupBox.Location = new Point(0, 0);
			this.myGroupBox.Name = "myGroupBox";
			this.myGroupBox.Size = new Size(400, 123);
			this.myGroupBox.TabIndex = 10;
			this.myGroupBox.TabStop = false;
			this.myGroupBox.Text = "Information";
			// 
			// HeaderInformationControl
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(this.myGroupBox);
			this.Font = new Font("Segoe UI", 9F);
			this.Name = "HeaderInformationControl";
			this.Size = new Size(400, 123);
			((ISupportInitialize)(this.myImage)).EndInit();
			this.tableLayoutPanelText.ResumeLayout(false);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.myGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
