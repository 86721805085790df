namespace OBSPluginProcessingIndexManagerPro
{
    partial class uctListIndex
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctListIndex));
            this.indexName = new System.Windows.Forms.Label();
            this.listIndexLabel = new System.Windows.Forms.Label();
            this.listIndex = new System.Windows.Forms.ComboBox();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabelConfigure = new System.Windows.Forms.LinkLabel();
            this.labelMandatory = new System.Windows.Forms.Label();
            this.pictureBoxIndexList = new System.Windows.Forms.PictureBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.editIndexButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIndexList)).BeginInit();
            this.SuspendLayout();
            // 
            // indexName
            // 
            resources.ApplyResources(this.indexName, "indexName");
            this.indexName.BackColor = System.Drawing.Color.White;
            this.indexName.Name = "indexName";
            // 
            // listIndexLabel
            // 
            resources.ApplyResources(this.listIndexLabel, "listIndexLabel");
            this.listIndexLabel.Name = "listIndexLabel";
            // 
            // listIndex
            // 
            this.listIndex.BackColor = System.Drawing.Color.White;
            this.listIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.listIndex.FormattingEnabled = true;
            this.listIndex.Items.AddRange(new object[] {
            resources.GetString("listIndex.Items"),
            resources.GetString("listIndex.Items1"),
            resources.GetString("listIndex.Items2"),
            resources.GetString("listIndex.Items3"),
            resources.GetString("listIndex.Items4"),
            resources.GetString("listIndex.Items5"),
            resources.GetString("listIndex.Items6"),
            resources.GetString("listIndex.Items7")});
            resources.ApplyResources(this.listIndex, "listIndex");
            this.listIndex.Name = "listIndex";
            this.listIndex.SelectedIndexChanged += new System.EventHandler(this.listIndex_SelectedIndexChanged);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "btn-delete-hover-30-30.gif");
            this.imgList.Images.SetKeyName(1, "btn-delete-Off-30-30.gif");
            this.imgList.Images.SetKeyName(2, "btn-select-hover-30-30.gif");
            this.imgList.Images.SetKeyName(3, "btn-select-Off-30-30.gif");
            // 
            // linkLabelConfigure
            // 
            resources.ApplyResources(this.linkLabelConfigure, "linkLabelConfigure");
            this.linkLabelConfigure.Name = "linkLabelConfigure";
            this.linkLabelConfigure.TabStop = true;
            this.linkLabelConfigure.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPrdFixe_LinkClicked);
            // 
            // labelMandatory
            // 
            resources.ApplyResources(this.labelMandatory, "labelMandatory");
            this.labelMandatory.ForeColor = System.Drawing.Color.Red;
            this.labelMandatory.Name = "labelMandatory";
            // 
            // pictureBoxIndexList
            // 
            this.pictureBoxIndexList.Image = Resources.index_list;
            resources.ApplyResources(this.pictureBoxIndexList, "pictureBoxIndexList");
            this.pictureBoxIndexList.Name = "pictureBoxIndexList";
            this.pictureBoxIndexList.TabStop = false;
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.White;
            this.btnDown.BackgroundImage = Resources.btn_delete_Off_30_30;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.ForeColor = System.Drawing.Color.White;
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.MouseLeave += new System.EventHandler(this.btnDown_MouseLeave);
            this.btnDown.MouseHover += new System.EventHandler(this.btnDown_MouseHover);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.White;
            this.btnUp.BackgroundImage = Resources.btn_select_Off_30_30;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.ForeColor = System.Drawing.Color.White;
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnUp.MouseLeave += new System.EventHandler(this.btnUp_MouseLeave);
            this.btnUp.MouseHover += new System.EventHandler(this.btnUp_MouseHover);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.White;
            this.btnDelete.BackgroundImage = Resources.btn_delete_Off_30_30;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete1_Click);
            this.btnDelete.MouseLeave += new System.EventHandler(this.BtnDelete_MouseLeave);
            this.btnDelete.MouseHover += new System.EventHandler(this.BtnDelete_MouseHover);
            // 
            // editIndexButton
            // 
            this.editIndexButton.BackColor = System.Drawing.Color.White;
            this.editIndexButton.BackgroundImage = Resources.btn_select_Off_30_30;
            resources.ApplyResources(this.editIndexButton, "editIndexButton");
            this.editIndexButton.FlatAppearance.BorderSize = 0;
            this.editIndexButton.ForeColor = System.Drawing.Color.White;
            this.editIndexButton.Name = "editIndexButton";
            this.editIndexButton.UseVisualStyleBackColor = false;
            this.editIndexButton.Click += new System.EventHandler(this.EditIndexButton_Click);
            this.editIndexButton.MouseLeave += new System.EventHandler(this.EditIndexButton_MouseLeave);
            this.editIndexButton.MouseHover += new System.EventHandler(this.EditIndexButton_MouseHover);
            // 
            // uctListIndex
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelMandatory);
            this.Controls.Add(this.pictureBoxIndexList);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.linkLabelConfigure);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.editIndexButton);
            this.Controls.Add(this.listIndex);
            this.Controls.Add(this.listIndexLabel);
            this.Controls.Add(this.indexName);
            this.Name = "uctListIndex";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIndexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label indexName;
        private System.Windows.Forms.Label listIndexLabel;
        public System.Windows.Forms.ComboBox listIndex;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button editIndexButton;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.LinkLabel linkLabelConfigure;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.PictureBox pictureBoxIndexList;
        private System.Windows.Forms.Label labelMandatory;
    }
}
