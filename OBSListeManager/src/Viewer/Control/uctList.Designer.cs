namespace Viewer.Control
{
    partial class uctList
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctList));
            this.tableLayoutList = new System.Windows.Forms.TableLayoutPanel();
            this.gbxInformation = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutListCreation = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelAutomatique = new System.Windows.Forms.Panel();
            this.buttonExec = new System.Windows.Forms.Button();
            this.buttonSaveAuto = new System.Windows.Forms.Button();
            this.buttonCopyAdd = new System.Windows.Forms.Button();
            this.panelManuel = new System.Windows.Forms.Panel();
            this.checkBoxSync = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControlListe = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.splitContainerMode = new System.Windows.Forms.SplitContainer();
            this.radioButtonSemiAuto = new System.Windows.Forms.RadioButton();
            this.radioButtonAuto = new System.Windows.Forms.RadioButton();
            this.boxNewList = new System.Windows.Forms.GroupBox();
            this.labelListName = new System.Windows.Forms.Label();
            this.txtNameList = new System.Windows.Forms.TextBox();
            this.pnlGlobal = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.button5 = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSyncListsWithDMS = new System.ComponentModel.BackgroundWorker();
            this.uctManuel1 = new OBSListeManager.Controls.uctManuel();
            this.uctAddListAuto = new OBSListeManager.Controls.uctAddListAuto();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutList.SuspendLayout();
            this.gbxInformation.SuspendLayout();
            this.tableLayoutListCreation.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelAutomatique.SuspendLayout();
            this.panelManuel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabControlListe.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.splitContainerMode.Panel1.SuspendLayout();
            this.splitContainerMode.Panel2.SuspendLayout();
            this.splitContainerMode.SuspendLayout();
            this.boxNewList.SuspendLayout();
            this.pnlGlobal.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutList
            // 
            resources.ApplyResources(this.tableLayoutList, "tableLayoutList");
            this.tableLayoutList.Controls.Add(this.gbxInformation, 0, 0);
            this.tableLayoutList.Controls.Add(this.tableLayoutListCreation, 0, 1);
            this.tableLayoutList.Name = "tableLayoutList";
            // 
            // gbxInformation
            // 
            resources.ApplyResources(this.gbxInformation, "gbxInformation");
            this.gbxInformation.Controls.Add(this.pictureBox1);
            this.gbxInformation.Controls.Add(this.label1);
            this.gbxInformation.Controls.Add(this.label3);
            this.gbxInformation.ForeColor = System.Drawing.Color.Orange;
            this.gbxInformation.Name = "gbxInformation";
            this.gbxInformation.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // tableLayoutListCreation
            // 
            resources.ApplyResources(this.tableLayoutListCreation, "tableLayoutListCreation");
            this.tableLayoutListCreation.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutListCreation.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutListCreation.Name = "tableLayoutListCreation";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.panelAutomatique);
            this.panel2.Controls.Add(this.panelManuel);
            this.panel2.Name = "panel2";
            // 
            // panelAutomatique
            // 
            this.panelAutomatique.Controls.Add(this.buttonExec);
            this.panelAutomatique.Controls.Add(this.buttonSaveAuto);
            this.panelAutomatique.Controls.Add(this.buttonCopyAdd);
            resources.ApplyResources(this.panelAutomatique, "panelAutomatique");
            this.panelAutomatique.Name = "panelAutomatique";
            // 
            // buttonExec
            // 
            this.buttonExec.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.buttonExec, "buttonExec");
            this.buttonExec.FlatAppearance.BorderSize = 0;
            this.buttonExec.ForeColor = System.Drawing.Color.White;
            this.buttonExec.Name = "buttonExec";
            this.buttonExec.UseVisualStyleBackColor = false;
            this.buttonExec.MouseLeave += new System.EventHandler(this.buttonExec_MouseLeave);
            this.buttonExec.Click += new System.EventHandler(this.buttonExec_Click);
            this.buttonExec.MouseHover += new System.EventHandler(this.buttonExec_MouseHover);
            // 
            // buttonSaveAuto
            // 
            this.buttonSaveAuto.BackColor = System.Drawing.Color.White;
            this.buttonSaveAuto.BackgroundImage = OBSListeManager.Properties.Resources.btn_vista_ok_Off_130_30;
            resources.ApplyResources(this.buttonSaveAuto, "buttonSaveAuto");
            this.buttonSaveAuto.FlatAppearance.BorderSize = 0;
            this.buttonSaveAuto.ForeColor = System.Drawing.Color.White;
            this.buttonSaveAuto.Name = "buttonSaveAuto";
            this.buttonSaveAuto.UseVisualStyleBackColor = false;
            this.buttonSaveAuto.MouseLeave += new System.EventHandler(this.buttonSaveAuto_MouseLeave);
            this.buttonSaveAuto.Click += new System.EventHandler(this.buttonSaveAuto_Click);
            this.buttonSaveAuto.MouseHover += new System.EventHandler(this.buttonSaveAuto_MouseHover);
            // 
            // buttonCopyAdd
            // 
            this.buttonCopyAdd.BackColor = System.Drawing.Color.White;
            this.buttonCopyAdd.BackgroundImage = OBSListeManager.Properties.Resources.btn_vista_Add_Off_130_30;
            resources.ApplyResources(this.buttonCopyAdd, "buttonCopyAdd");
            this.buttonCopyAdd.FlatAppearance.BorderSize = 0;
            this.buttonCopyAdd.ForeColor = System.Drawing.Color.White;
            this.buttonCopyAdd.Name = "buttonCopyAdd";
            this.buttonCopyAdd.UseVisualStyleBackColor = false;
            this.buttonCopyAdd.MouseLeave += new System.EventHandler(this.buttonCopyAdd_MouseLeave);
            this.buttonCopyAdd.Click += new System.EventHandler(this.buttonCopyAdd_Click);
            this.buttonCopyAdd.MouseHover += new System.EventHandler(this.buttonCopyAdd_MouseHover);
            // 
            // panelManuel
            // 
            this.panelManuel.Controls.Add(this.checkBoxSync);
            this.panelManuel.Controls.Add(this.btnSave);
            resources.ApplyResources(this.panelManuel, "panelManuel");
            this.panelManuel.Name = "panelManuel";
            // 
            // checkBoxSync
            // 
            resources.ApplyResources(this.checkBoxSync, "checkBoxSync");
            this.checkBoxSync.ForeColor = System.Drawing.Color.Orange;
            this.checkBoxSync.Name = "checkBoxSync";
            this.checkBoxSync.UseVisualStyleBackColor = true;
            this.checkBoxSync.CheckedChanged += new System.EventHandler(this.checkBoxSync_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.White;
            this.btnSave.BackgroundImage = OBSListeManager.Properties.Resources.btn_vista_ok_Off_130_30;
            this.btnSave.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Name = "btnSave";
            this.btnSave.TabStop = false;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.MouseLeave += new System.EventHandler(this.btnSave_MouseLeave);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnSave.MouseHover += new System.EventHandler(this.btnSave_MouseHover);
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.tabControlListe);
            this.panel4.Name = "panel4";
            // 
            // tabControlListe
            // 
            this.tabControlListe.Controls.Add(this.tabPage3);
            this.tabControlListe.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControlListe, "tabControlListe");
            this.tabControlListe.Name = "tabControlListe";
            this.tabControlListe.SelectedIndex = 0;
            this.tabControlListe.SelectedIndexChanged += new System.EventHandler(this.tabControlListe_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.uctManuel1);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.splitContainerMode);
            this.tabPage2.ForeColor = System.Drawing.Color.Orange;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitContainerMode
            // 
            resources.ApplyResources(this.splitContainerMode, "splitContainerMode");
            this.splitContainerMode.Name = "splitContainerMode";
            // 
            // splitContainerMode.Panel1
            // 
            this.splitContainerMode.Panel1.Controls.Add(this.radioButtonSemiAuto);
            this.splitContainerMode.Panel1.Controls.Add(this.radioButtonAuto);
            // 
            // splitContainerMode.Panel2
            // 
            this.splitContainerMode.Panel2.Controls.Add(this.uctAddListAuto);
            // 
            // radioButtonSemiAuto
            // 
            resources.ApplyResources(this.radioButtonSemiAuto, "radioButtonSemiAuto");
            this.radioButtonSemiAuto.Name = "radioButtonSemiAuto";
            this.radioButtonSemiAuto.UseVisualStyleBackColor = true;
            this.radioButtonSemiAuto.CheckedChanged += new System.EventHandler(this.radioButtonSemiAuto_CheckedChanged);
            // 
            // radioButtonAuto
            // 
            resources.ApplyResources(this.radioButtonAuto, "radioButtonAuto");
            this.radioButtonAuto.Checked = true;
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.TabStop = true;
            this.radioButtonAuto.UseVisualStyleBackColor = true;
            this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButtonAuto_CheckedChanged);
            // 
            // boxNewList
            // 
            this.boxNewList.Controls.Add(this.labelListName);
            this.boxNewList.Controls.Add(this.txtNameList);
            resources.ApplyResources(this.boxNewList, "boxNewList");
            this.boxNewList.ForeColor = System.Drawing.Color.Orange;
            this.boxNewList.Name = "boxNewList";
            this.boxNewList.TabStop = false;
            // 
            // labelListName
            // 
            resources.ApplyResources(this.labelListName, "labelListName");
            this.labelListName.ForeColor = System.Drawing.Color.Black;
            this.labelListName.Name = "labelListName";
            // 
            // txtNameList
            // 
            resources.ApplyResources(this.txtNameList, "txtNameList");
            this.txtNameList.Name = "txtNameList";
            this.txtNameList.ShortcutsEnabled = false;
            // 
            // pnlGlobal
            // 
            resources.ApplyResources(this.pnlGlobal, "pnlGlobal");
            this.pnlGlobal.Controls.Add(this.tableLayoutList);
            this.pnlGlobal.Name = "pnlGlobal";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.button5, 2, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button5, "button5");
            this.button5.FlatAppearance.BorderSize = 0;
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.button1, 2, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button1, "button1");
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.White;
            this.button6.BackgroundImage = OBSListeManager.Properties.Resources.btn_vista_Add_Off_130_30;
            resources.ApplyResources(this.button6, "button6");
            this.button6.FlatAppearance.BorderSize = 0;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Name = "button6";
            this.button6.UseVisualStyleBackColor = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.BackgroundImage = OBSListeManager.Properties.Resources.btn_vista_Add_Off_130_30;
            resources.ApplyResources(this.button2, "button2");
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // backgroundWorkerSyncListsWithDMS
            // 
            this.backgroundWorkerSyncListsWithDMS.WorkerReportsProgress = true;
            this.backgroundWorkerSyncListsWithDMS.WorkerSupportsCancellation = true;
            this.backgroundWorkerSyncListsWithDMS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSyncListsWithDMS_DoWork);
            this.backgroundWorkerSyncListsWithDMS.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSyncListsWithDMS_RunWorkerCompleted);
            this.backgroundWorkerSyncListsWithDMS.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerSyncListsWithDMS_ProgressChanged);
            // 
            // uctManuel1
            // 
            resources.ApplyResources(this.uctManuel1, "uctManuel1");
            this.uctManuel1.Name = "uctManuel1";
            // 
            // uctAddListAuto
            // 
            resources.ApplyResources(this.uctAddListAuto, "uctAddListAuto");
            this.uctAddListAuto.BackColor = System.Drawing.Color.White;
            this.uctAddListAuto.Name = "uctAddListAuto";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // uctList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlGlobal);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "uctList";
            this.tableLayoutList.ResumeLayout(false);
            this.tableLayoutList.PerformLayout();
            this.gbxInformation.ResumeLayout(false);
            this.gbxInformation.PerformLayout();
            this.tableLayoutListCreation.ResumeLayout(false);
            this.tableLayoutListCreation.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panelAutomatique.ResumeLayout(false);
            this.panelManuel.ResumeLayout(false);
            this.panelManuel.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.tabControlListe.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.splitContainerMode.Panel1.ResumeLayout(false);
            this.splitContainerMode.Panel1.PerformLayout();
            this.splitContainerMode.Panel2.ResumeLayout(false);
            this.splitContainerMode.Panel2.PerformLayout();
            this.splitContainerMode.ResumeLayout(false);
            this.boxNewList.ResumeLayout(false);
            this.boxNewList.PerformLayout();
            this.pnlGlobal.ResumeLayout(false);
            this.pnlGlobal.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutList;
        private System.Windows.Forms.GroupBox gbxInformation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutListCreation;
        private System.Windows.Forms.GroupBox boxNewList;
        private System.Windows.Forms.Label labelListName;
        private System.Windows.Forms.TextBox txtNameList;
        private System.Windows.Forms.Panel pnlGlobal;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.SplitContainer splitContainerMode;
        private System.Windows.Forms.RadioButton radioButtonSemiAuto;
        private System.Windows.Forms.RadioButton radioButtonAuto;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private OBSListeManager.Controls.uctAddListAuto uctAddListAuto;
        private System.Windows.Forms.TabControl tabControlListe;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonSaveAuto;
        private System.Windows.Forms.Button buttonExec;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel panelAutomatique;
        private System.Windows.Forms.Panel panelManuel;
        private System.Windows.Forms.Button buttonCopyAdd;
        private System.Windows.Forms.TabPage tabPage3;
        private OBSListeManager.Controls.uctManuel uctManuel1;
        public System.Windows.Forms.CheckBox checkBoxSync;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSyncListsWithDMS;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
