/*
 * Shows a two-row legend that pairs four icons with localized captions. The constructor builds the
 * controls, then init sets three icons from imageList by key and sets all four captions, then
 * CustomUI replaces all four icons with images read from files.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace TalraZo
{
    /// <summary>Legend user control.</summary>
    public class uctLegende : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private PictureBox pictureBoxValid;
        private PictureBox pictureBoxInvalid;
        private PictureBox pictureBoxNotConfigured;
        private Label lblValid;
        private Label lblInvalid;
        private Label lblNotConfigured;
        /// <summary>
        /// InitializeComponent gives its images the keys "configure", "valide" and "invalide", and
        /// init looks them up by these keys.
        /// </summary>
        public ImageList imageList;
        private PictureBox pictureBoxActivate;
        private Label lblActivate;

        public uctLegende()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since init uses the controls it creates.
            init();
            // Runs after init, so these file images replace the ones init took from imageList.
            CustomUI();
        }

        private void init()
        {
            try
            {
                pictureBoxValid.Image = imageList.Images["valide"];
                pictureBoxInvalid.Image = imageList.Images["invalide"];
                pictureBoxNotConfigured.Image = imageList.Images["configure"];

                lblValid.Text = I18n._("information.valide");
                lblInvalid.Text = I18n._("information.invalide");
                lblNotConfigured.Text = I18n._("information.configuration");
                lblActivate.Text = I18n._("information.activer");

                lblValid.ForeColor = System.Drawing.Color.Black;
                lblInvalid.ForeColor = System.Drawing.Color.Black;
                lblNotConfigured.ForeColor = System.Drawing.Color.Black;
                lblActivate.ForeColor = System.Drawing.Color.Black;
            }
            catch (Exception ex)
            {
                // Any exception is logged, the remaining steps of the try block are skipped, and
                // construction continues.
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void CustomUI()
        {
            // Désigner images pour les labels
            pictureBoxValid.Image = System.Drawing.Image.FromFile(OBSConst.lblValidate24BackgroundImage);
            // No exception is caught here, so a missing file throws out of the constructor.
            pictureBoxInvalid.Image = System.Drawing.Image.FromFile(OBSConst.lblCross24BackgroundImage);
            pictureBoxNotConfigured.Image = System.Drawing.Image.FromFile(OBSConst.menuHelpAide);
            pictureBoxActivate.Image = System.Drawing.Image.FromFile(OBSConst.lblActivate24BackgroundImage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // imageList was created with this container, so this also releases it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctLegende));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxValid = new System.Windows.Forms.PictureBox();
            this.lblValid = new System.Windows.Forms.Label();
            this.pictureBoxInvalid = new System.Windows.Forms.PictureBox();
            this.lblInvalid = new System.Windows.Forms.Label();
            this.pictureBoxNotConfigured = new System.Windows.Forms.PictureBox();
            this.lblNotConfigured = new System.Windows.Forms.Label();
            this.pictureBoxActivate = new System.Windows.Forms.PictureBox();
            this.lblActivate = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInvalid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNotConfigured)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivate)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 390F));
            this.tableLayoutPanel.Controls.Add(this.pictureBoxValid, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.lblValid, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxInvalid, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblInvalid, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxNotConfigured, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.lblNotConfigured, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxActivate, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.lblActivate, 3, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(800, 50);
            this.tableLayoutPanel.TabIndex = 0;
            //
            // pictureBoxValid
            //
            this.pictureBoxValid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxValid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxValid.Location = new System.Drawing.Point(0, 23);
            this.pictureBoxValid.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxValid.Name = "pictureBoxValid";
            this.pictureBoxValid.Size = new System.Drawing.Size(30, 27);
            this.pictureBoxValid.TabIndex = 0;
            this.pictureBoxValid.TabStop = false;
            //
            // lblValid
            //
            this.lblValid.AutoSize = true;
            this.lblValid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblValid.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblValid.Location = new System.Drawing.Point(42, 23);
            this.lblValid.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblValid.Name = "lblValid";
            this.lblValid.Size = new System.Drawing.Size(338, 27);
            this.lblValid.TabIndex = 3;
            this.lblValid.Text = "xxxxx";
            this.lblValid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pictureBoxInvalid
            //
            this.pictureBoxInvalid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxInvalid.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxInvalid.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxInvalid.Name = "pictureBoxInvalid";
            this.pictureBoxInvalid.Size = new System.Drawing.Size(28, 23);
            this.pictureBoxInvalid.TabIndex = 1;
            this.pictureBoxInvalid.TabStop = false;
            //
            // lblInvalid
            //
            this.lblInvalid.AutoSize = true;
            this.lblInvalid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInvalid.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblInvalid.Location = new System.Drawing.Point(42, 0);
            this.lblInvalid.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblInvalid.Name = "lblInvalid";
            this.lblInvalid.Size = new System.Drawing.Size(338, 23);
            this.lblInvalid.TabIndex = 4;
            this.lblInvalid.Text = "xxxxx";
            this.lblInvalid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pictureBoxNotConfigured
            //
            this.pictureBoxNotConfigured.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxNotConfigured.Location = new System.Drawing.Point(380, 0);
            this.pictureBoxNotConfigured.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxNotConfigured.Name = "pictureBoxNotConfigured";
            this.pictureBoxNotConfigured.Size = new System.Drawing.Size(28, 23);
            this.pictureBoxNotConfigured.TabIndex = 2;
            this.pictureBoxNotConfigured.TabStop = false;
            //
            // lblNotConfigured
            //
            this.lblNotConfigured.AutoSize = true;
            this.lblNotConfigured.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNotConfigured.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblNotConfigured.Location = new System.Drawing.Point(422, 0);
            this.lblNotConfigured.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblNotConfigured.Name = "lblNotConfigured";
            this.lblNotConfigured.Size = new System.Drawing.Size(378, 23);
            this.lblNotConfigured.TabIndex = 5;
            this.lblNotConfigured.Text = "xxxxx";
            this.lblNotConfigured.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pictureBoxActivate
            //
            this.pictureBoxActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxActivate.Image = MesRessources.activer;
            this.pictureBoxActivate.InitialImage = null;
            this.pictureBoxActivate.Location = new System.Drawing.Point(380, 23);
            this.pictureBoxActivate.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxActivate.Name = "pictureBoxActivate";
            this.pictureBoxActivate.Size = new System.Drawing.Size(28, 23);
            this.pictureBoxActivate.TabIndex = 6;
            this.pictureBoxActivate.TabStop = false;
            //
            // lblActivate
            //
            this.lblActivate.AutoSize = true;
            this.lblActivate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblActivate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblActivate.Location = new System.Drawing.Point(422, 23);
            this.lblActivate.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblActivate.Name = "lblActivate";
            this.lblActivate.Size = new System.Drawing.Size(378, 27);
            this.lblActivate.TabIndex = 7;
            this.lblActivate.Text = "xxxxx";
            this.lblActivate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // imageList
            //
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "configure");
            this.imageList.Images.SetKeyName(1, "valide");
            this.imageList.Images.SetKeyName(2, "invalide");
            //
            // uctLegende
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "uctLegende";
            this.Size = new System.Drawing.Size(800, 50);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInvalid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNotConfigured)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivate)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
