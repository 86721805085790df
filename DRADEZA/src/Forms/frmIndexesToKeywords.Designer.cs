namespace DRADEZA.Forms
{
    partial class frmIndexesToKeywords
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

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIndexesToKeywords));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnAddIndex = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.grBxIndex = new System.Windows.Forms.GroupBox();
            this.listIndex = new System.Windows.Forms.ListView();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.gbxListNaming = new System.Windows.Forms.GroupBox();
            this.listIndexNaming = new System.Windows.Forms.ListView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnValider = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.grBxIndex.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.gbxListNaming.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel7, 2, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.btnRemoveAll, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.btnAddIndex, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnAddAll, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.btnRemove, 0, 2);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // btnRemoveAll
            // 
            resources.ApplyResources(this.btnRemoveAll, "btnRemoveAll");
            this.btnRemoveAll.BackColor = System.Drawing.Color.White;
            this.btnRemoveAll.BackgroundImage = global::DRADEZA.Resource.remove2_off;
            this.btnRemoveAll.FlatAppearance.BorderSize = 0;
            this.btnRemoveAll.ForeColor = System.Drawing.Color.White;
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.UseVisualStyleBackColor = false;
            this.btnRemoveAll.MouseLeave += new System.EventHandler(this.btnRemoveAll_MouseLeave);
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            this.btnRemoveAll.MouseHover += new System.EventHandler(this.btnRemoveAll_MouseHover);
            // 
            // btnAddIndex
            // 
            resources.ApplyResources(this.btnAddIndex, "btnAddIndex");
            this.btnAddIndex.BackColor = System.Drawing.Color.White;
            this.btnAddIndex.BackgroundImage = global::DRADEZA.Resource.add_off;
            this.btnAddIndex.FlatAppearance.BorderSize = 0;
            this.btnAddIndex.ForeColor = System.Drawing.Color.White;
            this.btnAddIndex.Name = "btnAddIndex";
            this.btnAddIndex.UseVisualStyleBackColor = false;
            this.btnAddIndex.MouseLeave += new System.EventHandler(this.btnAddIndex_MouseLeave);
            this.btnAddIndex.Click += new System.EventHandler(this.btnAddIndex_Click);
            this.btnAddIndex.MouseHover += new System.EventHandler(this.btnAddIndex_MouseHover);
            // 
            // btnAddAll
            // 
            resources.ApplyResources(this.btnAddAll, "btnAddAll");
            this.btnAddAll.BackColor = System.Drawing.Color.White;
            this.btnAddAll.BackgroundImage = global::DRADEZA.Resource.add2_off;
            this.btnAddAll.FlatAppearance.BorderSize = 0;
            this.btnAddAll.ForeColor = System.Drawing.Color.White;
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.UseVisualStyleBackColor = false;
            this.btnAddAll.MouseLeave += new System.EventHandler(this.btnAddAll_MouseLeave);
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            this.btnAddAll.MouseHover += new System.EventHandler(this.btnAddAll_MouseHover);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.BackgroundImage = global::DRADEZA.Resource.remove_off;
            this.btnRemove.FlatAppearance.BorderSize = 0;
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.MouseLeave += new System.EventHandler(this.btnRemove_MouseLeave);
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnRemove.MouseHover += new System.EventHandler(this.btnRemove_MouseHover);
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.btnUp, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnDown, 0, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.BackColor = System.Drawing.Color.White;
            this.btnUp.BackgroundImage = global::DRADEZA.Resource.btn_up_off;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.ForeColor = System.Drawing.Color.White;
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.MouseLeave += new System.EventHandler(this.btnUp_MouseLeave);
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnUp.MouseHover += new System.EventHandler(this.btnUp_MouseHover);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.BackColor = System.Drawing.Color.White;
            this.btnDown.BackgroundImage = global::DRADEZA.Resource.btn_down_off;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.ForeColor = System.Drawing.Color.White;
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.MouseLeave += new System.EventHandler(this.btnDown_MouseLeave);
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.MouseHover += new System.EventHandler(this.btnDown_MouseHover);
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.grBxIndex, 0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // grBxIndex
            // 
            this.grBxIndex.Controls.Add(this.listIndex);
            resources.ApplyResources(this.grBxIndex, "grBxIndex");
            this.grBxIndex.ForeColor = System.Drawing.Color.Orange;
            this.grBxIndex.Name = "grBxIndex";
            this.grBxIndex.TabStop = false;
            // 
            // listIndex
            // 
            resources.ApplyResources(this.listIndex, "listIndex");
            this.listIndex.Name = "listIndex";
            this.listIndex.UseCompatibleStateImageBehavior = false;
            this.listIndex.View = System.Windows.Forms.View.List;
            this.listIndex.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listIndex_ItemChecked);
            this.listIndex.SelectedIndexChanged += new System.EventHandler(this.listIndex_SelectedIndexChanged);
            this.listIndex.DoubleClick += new System.EventHandler(this.listIndex_DoubleClick);
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.gbxListNaming, 0, 1);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // gbxListNaming
            // 
            this.gbxListNaming.Controls.Add(this.listIndexNaming);
            resources.ApplyResources(this.gbxListNaming, "gbxListNaming");
            this.gbxListNaming.ForeColor = System.Drawing.Color.Orange;
            this.gbxListNaming.Name = "gbxListNaming";
            this.gbxListNaming.TabStop = false;
            // 
            // listIndexNaming
            // 
            resources.ApplyResources(this.listIndexNaming, "listIndexNaming");
            this.listIndexNaming.MultiSelect = false;
            this.listIndexNaming.Name = "listIndexNaming";
            this.listIndexNaming.UseCompatibleStateImageBehavior = false;
            this.listIndexNaming.View = System.Windows.Forms.View.List;
            this.listIndexNaming.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listIndexNaming_ItemSelectionChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnValider, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnValider
            // 
            resources.ApplyResources(this.btnValider, "btnValider");
            this.btnValider.BackColor = System.Drawing.Color.White;
            this.btnValider.BackgroundImage = global::DRADEZA.Resource.btn_vista_ok_Off_130_30;
            this.btnValider.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnValider.FlatAppearance.BorderSize = 0;
            this.btnValider.ForeColor = System.Drawing.Color.White;
            this.btnValider.Name = "btnValider";
            this.btnValider.TabStop = false;
            this.btnValider.UseVisualStyleBackColor = false;
            this.btnValider.MouseLeave += new System.EventHandler(this.btnValider_MouseLeave);
            this.btnValider.Click += new System.EventHandler(this.btnValider_Click);
            this.btnValider.MouseHover += new System.EventHandler(this.btnValider_MouseHover);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = global::DRADEZA.Resource.btn_vista_del_Off_130_30;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseHover += new System.EventHandler(this.btnCancel_MouseHover);
            // 
            // frmIndexesToKeywords
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmIndexesToKeywords";
            this.Load += new System.EventHandler(this.frmFolderNaming_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.grBxIndex.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.gbxListNaming.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button btnAddIndex;
        private System.Windows.Forms.Button btnAddAll;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.GroupBox grBxIndex;
        private System.Windows.Forms.ListView listIndex;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.GroupBox gbxListNaming;
        private System.Windows.Forms.ListView listIndexNaming;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;



    }
}
