namespace TalraZo
{
    partial class uctActivateLicence
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TalraZo.uctActivateLicence));
            this.panel = new System.Windows.Forms.Panel();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.radOnline = new System.Windows.Forms.RadioButton();
            this.pictStatus = new System.Windows.Forms.PictureBox();
            this.radManual = new System.Windows.Forms.RadioButton();
            this.lblMachineID = new System.Windows.Forms.Label();
            this.lblMachineKey = new System.Windows.Forms.Label();
            this.txtMachineID = new System.Windows.Forms.TextBox();
            this.txtMachineKey = new System.Windows.Forms.TextBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.lblLicenceKey = new System.Windows.Forms.Label();
            this.txtActivationKey = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.panel.SuspendLayout();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.Transparent;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Controls.Add(this.groupBox);
            this.panel.Controls.Add(this.btnActivate);
            this.panel.Controls.Add(this.lblLicenceKey);
            this.panel.Controls.Add(this.txtActivationKey);
            this.panel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.panel.Location = new System.Drawing.Point(3, 3);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(572, 204);
            this.panel.TabIndex = 0;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.BackColor = System.Drawing.Color.White;
            this.groupBox.Controls.Add(this.radOnline);
            this.groupBox.Controls.Add(this.pictStatus);
            this.groupBox.Controls.Add(this.radManual);
            this.groupBox.Controls.Add(this.lblMachineID);
            this.groupBox.Controls.Add(this.lblMachineKey);
            this.groupBox.Controls.Add(this.txtMachineID);
            this.groupBox.Controls.Add(this.txtMachineKey);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.groupBox.ForeColor = System.Drawing.Color.Orange;
            this.groupBox.Location = new System.Drawing.Point(11, 36);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(558, 162);
            this.groupBox.TabIndex = 53;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Activation Method";
            // 
            // radOnline
            //
            this.radOnline.AutoSize = true;
            this.radOnline.Checked = true;
            this.radOnline.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);            
            this.radOnline.ForeColor = System.Drawing.Color.Black;
            this.radOnline.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radOnline.Location = new System.Drawing.Point(7, 23);
            this.radOnline.Name = "radOnline";
            this.radOnline.Size = new System.Drawing.Size(119, 19);
            this.radOnline.TabIndex = 2;
            this.radOnline.TabStop = true;
            this.radOnline.Text = "&Online activation";
            this.radOnline.UseVisualStyleBackColor = true;
            // 
            // pictStatus
            // 
            this.pictStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictStatus.Location = new System.Drawing.Point(469, 23);
            this.pictStatus.Name = "pictStatus";
            this.pictStatus.Size = new System.Drawing.Size(36, 37);
            this.pictStatus.TabIndex = 44;
            this.pictStatus.TabStop = false;
            // 
            // radManual
            //
            this.radManual.AutoSize = true;
            this.radManual.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.radManual.ForeColor = System.Drawing.Color.Black;
            this.radManual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radManual.Location = new System.Drawing.Point(7, 48);
            this.radManual.Name = "radManual";
            this.radManual.Size = new System.Drawing.Size(123, 19);
            this.radManual.TabIndex = 3;
            this.radManual.Text = "&Manual activation";
            this.radManual.UseVisualStyleBackColor = true;            
            this.radManual.CheckedChanged += new System.EventHandler(this.radManual_CheckedChanged);
            // 
            // lblMachineID
            // 
            
            this.lblMachineID.AutoSize = true;
            this.lblMachineID.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblMachineID.ForeColor = System.Drawing.Color.Black;
            this.lblMachineID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMachineID.Location = new System.Drawing.Point(25, 80);
            this.lblMachineID.Name = "lblMachineID";
            this.lblMachineID.Size = new System.Drawing.Size(70, 15);
            this.lblMachineID.TabIndex = 4;
            this.lblMachineID.Text = "M&achine ID";
            // 
            // lblMachineKey
            //
            this.lblMachineKey.AutoSize = true;
            this.lblMachineKey.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblMachineKey.ForeColor = System.Drawing.Color.Black;
            this.lblMachineKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMachineKey.Location = new System.Drawing.Point(25, 110);
            this.lblMachineKey.Name = "lblMachineKey";
            this.lblMachineKey.Size = new System.Drawing.Size(78, 15);
            this.lblMachineKey.TabIndex = 6;
            this.lblMachineKey.Text = "Ma&chine Key";
            // 
            // txtMachineID
            // 
            this.txtMachineID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMachineID.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMachineID.Location = new System.Drawing.Point(190, 77);
            this.txtMachineID.Name = "txtMachineID";
            this.txtMachineID.ReadOnly = true;
            this.txtMachineID.Size = new System.Drawing.Size(341, 23);
            this.txtMachineID.TabIndex = 5;
            // 
            // txtMachineKey
            // 
            this.txtMachineKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMachineKey.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMachineKey.Location = new System.Drawing.Point(190, 107);
            this.txtMachineKey.Name = "txtMachineKey";
            this.txtMachineKey.ReadOnly = true;
            this.txtMachineKey.Size = new System.Drawing.Size(341, 23);
            this.txtMachineKey.TabIndex = 7;
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActivate.BackColor = System.Drawing.Color.Transparent;
            this.btnActivate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnActivate.BackgroundImage")));
            this.btnActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnActivate.FlatAppearance.BorderSize = 0;
            this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActivate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnActivate.ForeColor = System.Drawing.Color.White;
            this.btnActivate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnActivate.Location = new System.Drawing.Point(444, 1);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(117, 29);
            this.btnActivate.TabIndex = 54;
            this.btnActivate.Text = "Activer";
            this.btnActivate.UseVisualStyleBackColor = false;
            this.btnActivate.MouseLeave += new System.EventHandler(this.btnActivate_MouseLeave);
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            this.btnActivate.MouseHover += new System.EventHandler(this.btnActivate_MouseHover);
            // 
            // lblLicenceKey
            // 
            this.lblLicenceKey.AutoSize = true;
            this.lblLicenceKey.BackColor = System.Drawing.Color.Transparent;
            this.lblLicenceKey.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblLicenceKey.ForeColor = System.Drawing.Color.Black;
            this.lblLicenceKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLicenceKey.Location = new System.Drawing.Point(17, 7);
            this.lblLicenceKey.Name = "lblLicenceKey";
            this.lblLicenceKey.Size = new System.Drawing.Size(72, 15);
            this.lblLicenceKey.TabIndex = 51;
            this.lblLicenceKey.Text = "&License Key";
            // 
            // txtActivationKey
            // 
            this.txtActivationKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActivationKey.BackColor = System.Drawing.Color.White;
            this.txtActivationKey.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtActivationKey.ForeColor = System.Drawing.Color.Black;
            this.txtActivationKey.Location = new System.Drawing.Point(128, 3);
            this.txtActivationKey.Name = "txtActivationKey";
            this.txtActivationKey.Size = new System.Drawing.Size(304, 23);
            this.txtActivationKey.TabIndex = 52;
            this.txtActivationKey.TextChanged += new System.EventHandler(this.txtActivationKey_TextChanged);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // imgList
            //
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "certificate.ico");
            this.imgList.Images.SetKeyName(1, "certificate_add.ico");
            this.imgList.Images.SetKeyName(2, "certificate_broken.ico");
            this.imgList.Images.SetKeyName(3, "certificate_delete.ico");
            this.imgList.Images.SetKeyName(4, "certificate_error.ico");
            this.imgList.Images.SetKeyName(5, "certificate_information.ico");
            this.imgList.Images.SetKeyName(6, "certificate_new.ico");
            this.imgList.Images.SetKeyName(7, "certificate_ok.ico");
            this.imgList.Images.SetKeyName(8, "certificate_preferences.ico");
            this.imgList.Images.SetKeyName(9, "certificate_refresh.ico");
            this.imgList.Images.SetKeyName(10, "certificate_view.ico");
            this.imgList.Images.SetKeyName(11, "certificate_warning.ico");
            // 
            // uctActivateLicence
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "uctActivateLicence";
            this.Size = new System.Drawing.Size(576, 244);            
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.GroupBox groupBox;        
        private System.Windows.Forms.RadioButton radOnline;
        private System.Windows.Forms.PictureBox pictStatus;        
        private System.Windows.Forms.RadioButton radManual;
        private System.Windows.Forms.Label lblMachineID;        
        private System.Windows.Forms.Label lblMachineKey;        
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox txtMachineID;
        private System.Windows.Forms.TextBox txtMachineKey;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Label lblLicenceKey;
        private System.Windows.Forms.TextBox txtActivationKey;
        private System.Windows.Forms.ImageList imgList;
    }
}
