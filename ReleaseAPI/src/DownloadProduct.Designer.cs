using System.Drawing;
using System.Windows.Forms;

namespace ReleaseAPI {
    public partial class DownloadProduct {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProduct));
            this.panel = new System.Windows.Forms.Panel();
            this.btnFermer = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.lblDownload = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.btnFermer);
            this.panel.Controls.Add(this.btnDownload);
            this.panel.Name = "panel";
            // 
            // btnFermer
            // 
            this.btnFermer.BackColor = System.Drawing.Color.Transparent;
            this.btnFermer.BackgroundImage = Ressources.btn_vista_del_Off_130_30;
            resources.ApplyResources(this.btnFermer, "btnFermer");
            this.btnFermer.FlatAppearance.BorderSize = 0;
            this.btnFermer.ForeColor = System.Drawing.Color.White;
            this.btnFermer.Name = "btnFermer";
            this.btnFermer.UseVisualStyleBackColor = false;
            this.btnFermer.MouseLeave += new System.EventHandler(this.btnFermer_MouseLeave);
            this.btnFermer.Click += new System.EventHandler(this.btnFermer_Click);
            this.btnFermer.MouseHover += new System.EventHandler(this.btnFermer_MouseHover);
            // 
            // btnDownload
            // 
            resources.ApplyResources(this.btnDownload, "btnDownload");
            this.btnDownload.BackColor = System.Drawing.Color.Transparent;
            this.btnDownload.BackgroundImage = Ressources.btn_vista_new_Off_130_30;
            this.btnDownload.FlatAppearance.BorderSize = 0;
            this.btnDownload.ForeColor = System.Drawing.Color.White;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.MouseLeave += new System.EventHandler(this.btnDownload_MouseLeave);
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.btnDownload.MouseHover += new System.EventHandler(this.btnDownload_MouseHover);
            // 
            // lblDownload
            // 
            this.lblDownload.BackColor = System.Drawing.Color.White;
            this.lblDownload.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.lblDownload, "lblDownload");
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.ReadOnly = true;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.lblDownload, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // DownloadProduct
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadProduct";
            this.panel.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Button btnFermer;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.RichTextBox lblDownload;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    }
}
