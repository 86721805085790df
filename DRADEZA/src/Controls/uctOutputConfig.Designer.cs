namespace DRADEZA.Controls
{
    partial class uctOutputConfig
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
            this.tblLayoutGlobal = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDocumentQuality = new System.Windows.Forms.Label();
            this.lblTypeSortie = new System.Windows.Forms.Label();
            this.cbxOutputType = new System.Windows.Forms.ComboBox();
            this.cbxDocType = new System.Windows.Forms.ComboBox();
            this.cbxDocQuality = new System.Windows.Forms.ComboBox();
            this.lblDocumentType = new System.Windows.Forms.Label();
            this.cbxOutputPDFAType = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblConversiontype = new System.Windows.Forms.Label();
            this.lblInputType = new System.Windows.Forms.Label();
            this.toolTipOutputConfig = new System.Windows.Forms.ToolTip(this.components);
            this.tblLayoutGlobal.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblLayoutGlobal
            // 
            this.tblLayoutGlobal.AutoSize = true;
            this.tblLayoutGlobal.ColumnCount = 2;
            this.tblLayoutGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayoutGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayoutGlobal.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tblLayoutGlobal.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tblLayoutGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayoutGlobal.Location = new System.Drawing.Point(0, 0);
            this.tblLayoutGlobal.Name = "tblLayoutGlobal";
            this.tblLayoutGlobal.RowCount = 1;
            this.tblLayoutGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayoutGlobal.Size = new System.Drawing.Size(548, 97);
            this.tblLayoutGlobal.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblDocumentQuality, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTypeSortie, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbxOutputType, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbxDocType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbxDocQuality, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDocumentType, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbxOutputPDFAType, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(166, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(379, 91);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblDocumentQuality
            // 
            this.lblDocumentQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDocumentQuality.AutoSize = true;
            this.lblDocumentQuality.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDocumentQuality.Location = new System.Drawing.Point(3, 68);
            this.lblDocumentQuality.Name = "lblDocumentQuality";
            this.lblDocumentQuality.Size = new System.Drawing.Size(170, 15);
            this.lblDocumentQuality.TabIndex = 9;
            this.lblDocumentQuality.Text = "Qualité du document";
            // 
            // lblTypeSortie
            // 
            this.lblTypeSortie.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTypeSortie.AutoSize = true;
            this.lblTypeSortie.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeSortie.ForeColor = System.Drawing.Color.Black;
            this.lblTypeSortie.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTypeSortie.Location = new System.Drawing.Point(3, 7);
            this.lblTypeSortie.Name = "lblTypeSortie";
            this.lblTypeSortie.Size = new System.Drawing.Size(170, 15);
            this.lblTypeSortie.TabIndex = 4;
            this.lblTypeSortie.Text = "Veuillez choisir le type de sortie";
            // 
            // cbxOutputType
            // 
            this.cbxOutputType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbxOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOutputType.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.cbxOutputType.FormattingEnabled = true;
            this.cbxOutputType.Location = new System.Drawing.Point(179, 4);
            this.cbxOutputType.Name = "cbxOutputType";
            this.cbxOutputType.Size = new System.Drawing.Size(95, 21);
            this.cbxOutputType.TabIndex = 5;
            this.cbxOutputType.SelectedIndexChanged += new System.EventHandler(this.cbxOutputType_SelectedIndexChanged);
            // 
            // cbxDocType
            // 
            this.cbxDocType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbxDocType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDocType.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxDocType.FormattingEnabled = true;
            this.cbxDocType.Location = new System.Drawing.Point(179, 34);
            this.cbxDocType.Name = "cbxDocType";
            this.cbxDocType.Size = new System.Drawing.Size(95, 21);
            this.cbxDocType.TabIndex = 6;
            this.cbxDocType.SelectedIndexChanged += new System.EventHandler(this.cbxDocType_SelectedIndexChanged);
            // 
            // cbxDocQuality
            // 
            this.cbxDocQuality.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbxDocQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDocQuality.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.cbxDocQuality.FormattingEnabled = true;
            this.cbxDocQuality.Location = new System.Drawing.Point(179, 65);
            this.cbxDocQuality.Name = "cbxDocQuality";
            this.cbxDocQuality.Size = new System.Drawing.Size(95, 21);
            this.cbxDocQuality.TabIndex = 7;
            // 
            // lblDocumentType
            // 
            this.lblDocumentType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDocumentType.AutoSize = true;
            this.lblDocumentType.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDocumentType.Location = new System.Drawing.Point(3, 37);
            this.lblDocumentType.Name = "lblDocumentType";
            this.lblDocumentType.Size = new System.Drawing.Size(170, 15);
            this.lblDocumentType.TabIndex = 8;
            this.lblDocumentType.Text = "Type de document";
            // 
            // cbxOutputPDFAType
            // 
            this.cbxOutputPDFAType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbxOutputPDFAType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOutputPDFAType.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.cbxOutputPDFAType.FormattingEnabled = true;
            this.cbxOutputPDFAType.Location = new System.Drawing.Point(280, 4);
            this.cbxOutputPDFAType.Name = "cbxOutputPDFAType";
            this.cbxOutputPDFAType.Size = new System.Drawing.Size(95, 21);
            this.cbxOutputPDFAType.TabIndex = 5;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lblConversiontype, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblInputType, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.04255F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65.95745F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(157, 91);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblConversiontype
            // 
            this.lblConversiontype.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblConversiontype.AutoSize = true;
            this.lblConversiontype.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConversiontype.ForeColor = System.Drawing.Color.Black;
            this.lblConversiontype.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConversiontype.Location = new System.Drawing.Point(3, 7);
            this.lblConversiontype.Name = "lblConversiontype";
            this.lblConversiontype.Size = new System.Drawing.Size(118, 15);
            this.lblConversiontype.TabIndex = 2;
            this.lblConversiontype.Text = "Le type d'entrée est : ";
            // 
            // lblInputType
            // 
            this.lblInputType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInputType.AutoSize = true;
            this.lblInputType.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblInputType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInputType.Location = new System.Drawing.Point(127, 6);
            this.lblInputType.Name = "lblInputType";
            this.lblInputType.Size = new System.Drawing.Size(27, 17);
            this.lblInputType.TabIndex = 7;
            this.lblInputType.Text = "TIF";
            // 
            // toolTipOutputConfig
            // 
            this.toolTipOutputConfig.IsBalloon = true;
            // 
            // uctOutputConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblLayoutGlobal);
            this.Name = "uctOutputConfig";
            this.Size = new System.Drawing.Size(548, 97);
            this.tblLayoutGlobal.ResumeLayout(false);
            this.tblLayoutGlobal.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tblLayoutGlobal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblTypeSortie;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblConversiontype;
        public System.Windows.Forms.ComboBox cbxOutputType;
        private System.Windows.Forms.ComboBox cbxDocType;
        private System.Windows.Forms.ComboBox cbxDocQuality;
        private System.Windows.Forms.Label lblDocumentType;
        private System.Windows.Forms.Label lblInputType;
        private System.Windows.Forms.Label lblDocumentQuality;
        private System.Windows.Forms.ToolTip toolTipOutputConfig;
        public System.Windows.Forms.ComboBox cbxOutputPDFAType;
    }
}
