using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Text;
using OPI;

namespace OBSPluginInputLocalFolder
{
    partial class FrmLocalFolder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.GroupBox gBxInputLocalFolder;
        private System.Windows.Forms.Button btnCancelWorkflow;
        private System.Windows.Forms.ComboBox txtFilter;
        private System.Windows.Forms.TextBox txtpath;
        private System.Windows.Forms.Label lbfilter;
        private System.Windows.Forms.Label lbFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnValidate;
        private System.IO.FileSystemWatcher watch;
        private System.Windows.Forms.CheckBox chckBxRecursive;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        ///
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLocalFolder));
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.gBxInputLocalFolder = new System.Windows.Forms.GroupBox();
            this.chckBxRecursive = new System.Windows.Forms.CheckBox();
            this.btnCancelWorkflow = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.ComboBox();
            this.txtpath = new System.Windows.Forms.TextBox();
            this.lbfilter = new System.Windows.Forms.Label();
            this.lbFolder = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.watch = new System.IO.FileSystemWatcher();
            this.gBxInputLocalFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watch)).BeginInit();
            this.SuspendLayout();
            // 
            // gBxInputLocalFolder
            // 
            this.gBxInputLocalFolder.Controls.Add(this.chckBxRecursive);
            this.gBxInputLocalFolder.Controls.Add(this.btnCancelWorkflow);
            this.gBxInputLocalFolder.Controls.Add(this.txtFilter);
            this.gBxInputLocalFolder.Controls.Add(this.txtpath);
            this.gBxInputLocalFolder.Controls.Add(this.lbfilter);
            this.gBxInputLocalFolder.Controls.Add(this.lbFolder);
            this.gBxInputLocalFolder.Controls.Add(this.btnBrowse);
            this.gBxInputLocalFolder.Controls.Add(this.btnValidate);
            resources.ApplyResources(this.gBxInputLocalFolder, "gBxInputLocalFolder");
            this.gBxInputLocalFolder.ForeColor = System.Drawing.Color.Orange;
            this.gBxInputLocalFolder.Name = "gBxInputLocalFolder";
            this.gBxInputLocalFolder.TabStop = false;
            // 
            // chckBxRecursive
            // 
            resources.ApplyResources(this.chckBxRecursive, "chckBxRecursive");
            this.chckBxRecursive.ForeColor = System.Drawing.Color.Black;
            this.chckBxRecursive.Name = "chckBxRecursive";
            this.chckBxRecursive.UseVisualStyleBackColor = false;
            // 
            // btnCancelWorkflow
            // 
            this.btnCancelWorkflow.BackColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.BackgroundImage = global::OBSPluginInputLocalFolder.Properties.Resources.btn_vista_cancel_Off_130_30;
            resources.ApplyResources(this.btnCancelWorkflow, "btnCancelWorkflow");
            this.btnCancelWorkflow.FlatAppearance.BorderSize = 0;
            this.btnCancelWorkflow.ForeColor = System.Drawing.Color.White;
            this.btnCancelWorkflow.Name = "btnCancelWorkflow";
            this.btnCancelWorkflow.UseVisualStyleBackColor = false;
            this.btnCancelWorkflow.MouseLeave += new System.EventHandler(this.btnCancelWorkflow_MouseLeave);
            this.btnCancelWorkflow.MouseHover += new System.EventHandler(this.btnCancelWorkflow_MouseHover);
            // 
            // txtFilter
            // 
            this.txtFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.txtFilter, "txtFilter");
            this.txtFilter.FormattingEnabled = true;
            this.txtFilter.Items.AddRange(new object[] {
            resources.GetString("txtFilter.Items"),
            resources.GetString("txtFilter.Items1")});
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Tag = "";
            // 
            // txtpath
            // 
            this.txtpath.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtpath, "txtpath");
            this.txtpath.Name = "txtpath";
            // 
            // lbfilter
            // 
            resources.ApplyResources(this.lbfilter, "lbfilter");
            this.lbfilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbfilter.Name = "lbfilter";
            // 
            // lbFolder
            // 
            resources.ApplyResources(this.lbFolder, "lbFolder");
            this.lbFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbFolder.Name = "lbFolder";
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.White;
            this.btnBrowse.BackgroundImage = global::OBSPluginInputLocalFolder.Properties.Resources.btn_vista_select_Off_130_30;
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.FlatAppearance.BorderSize = 0;
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.MouseLeave += new System.EventHandler(this.btnBrowse_MouseLeave);
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnBrowse.MouseHover += new System.EventHandler(this.btnBrowse_MouseHover);
            // 
            // btnValidate
            // 
            this.btnValidate.BackColor = System.Drawing.Color.White;
            this.btnValidate.BackgroundImage = global::OBSPluginInputLocalFolder.Properties.Resources.btn_vista_ok_Off_130_30;
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.ForeColor = System.Drawing.Color.White;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.MouseLeave += new System.EventHandler(this.btnValidate_MouseLeave);
            this.btnValidate.MouseHover += new System.EventHandler(this.btnValidate_MouseHover);
            // 
            // watch
            // 
            this.watch.EnableRaisingEvents = true;
            this.watch.NotifyFilter = System.IO.NotifyFilters.Attributes;
            this.watch.SynchronizingObject = this;
            // 
            // FrmLocalFolder
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(DRADEZA.OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.gBxInputLocalFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmLocalFolder";
            this.gBxInputLocalFolder.ResumeLayout(false);
            this.gBxInputLocalFolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watch)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        public Button BtnValidate
        {
            get { return btnValidate; }
            set { btnValidate = value; }
        }

        public Button BtnCancelWorkflow
        {
            get { return btnCancelWorkflow; }
            set { btnCancelWorkflow = value; }
        }

        public FileSystemWatcher Watch
        {
            get
            {
                return watch;
            }

            set
            {
                watch = value;
            }
        }
    }
}
