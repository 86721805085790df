namespace OBSListeManager.Controls
{
    public partial class uctManuel : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Verwendete Ressourcen entsorgen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ajouterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AjouterElementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exporterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supprimerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerAddList = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerAddElements = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEditElement = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerNode = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerNodExpand = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerAddListeDMS = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEditListeDMS = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEditList = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorkerImportList = new System.ComponentModel.BackgroundWorker();
            this.backgroundExportList = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(853, 344);
            this.treeView1.TabIndex = 0;
            this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView1MouseDown);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AjouterElementsToolStripMenuItem,
            this.ajouterToolStripMenuItem,
            this.RenameListToolStripMenuItem,
            this.importerToolStripMenuItem,
            this.exporterToolStripMenuItem,
            this.EditElementToolStripMenuItem,
            this.supprimerToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(186, 180);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // ajouterToolStripMenuItem
            // 
            this.ajouterToolStripMenuItem.Name = "ajouterToolStripMenuItem";
            this.ajouterToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.ajouterToolStripMenuItem.Text = "Ajouter liste";
            this.ajouterToolStripMenuItem.Click += new System.EventHandler(this.AjouterListeToolStripMenuItem1Click);
            // 
            // AjouterElementsToolStripMenuItem
            // 
            this.AjouterElementsToolStripMenuItem.Name = "AjouterElementsToolStripMenuItem";
            this.AjouterElementsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.AjouterElementsToolStripMenuItem.Text = "Ajouter des éléments";
            this.AjouterElementsToolStripMenuItem.Click += new System.EventHandler(this.AjouterElementsToolStripMenuItemClick);
            // 
            // RenameListToolStripMenuItem
            // 
            this.RenameListToolStripMenuItem.Name = "RenameListToolStripMenuItem";
            this.RenameListToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.RenameListToolStripMenuItem.Text = "Renommer la liste";
            this.RenameListToolStripMenuItem.Click += new System.EventHandler(this.RenameListToolStripMenuItemClick);
            // 
            // EditElementToolStripMenuItem
            // 
            this.EditElementToolStripMenuItem.Name = "EditElementToolStripMenuItem";
            this.EditElementToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.EditElementToolStripMenuItem.Text = "Modifier un élément";
            this.EditElementToolStripMenuItem.Click += new System.EventHandler(this.EditElementToolStripMenuItemClick);
            // 
            // importerToolStripMenuItem
            // 
            this.importerToolStripMenuItem.Name = "importerToolStripMenuItem";
            this.importerToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.importerToolStripMenuItem.Text = "Importer";
            this.importerToolStripMenuItem.Click += new System.EventHandler(this.importerToolStripMenuItem_Click);
            // 
            // exporterToolStripMenuItem
            // 
            this.exporterToolStripMenuItem.Name = "exporterToolStripMenuItem";
            this.exporterToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.exporterToolStripMenuItem.Text = "Exporter";
            this.exporterToolStripMenuItem.Click += new System.EventHandler(this.ExporterToolStripMenuItemClick);
            // 
            // supprimerToolStripMenuItem
            // 
            this.supprimerToolStripMenuItem.Name = "supprimerToolStripMenuItem";
            this.supprimerToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.supprimerToolStripMenuItem.Text = "Supprimer";
            this.supprimerToolStripMenuItem.Click += new System.EventHandler(this.SupprimerToolStripMenuItem2Click);
            // 
            // backgroundWorkerAddList
            // 
            this.backgroundWorkerAddList.WorkerReportsProgress = true;
            this.backgroundWorkerAddList.WorkerSupportsCancellation = true;
            this.backgroundWorkerAddList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAddList_DoWork);
            this.backgroundWorkerAddList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAddList_RunWorkerCompleted);
            this.backgroundWorkerAddList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerAddList_ProgressChanged);
            // 
            // backgroundWorkerAddElements
            // 
            this.backgroundWorkerAddElements.WorkerReportsProgress = true;
            this.backgroundWorkerAddElements.WorkerSupportsCancellation = true;
            this.backgroundWorkerAddElements.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAddElements_DoWork);
            this.backgroundWorkerAddElements.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAddElements_RunWorkerCompleted);
            this.backgroundWorkerAddElements.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerAddElements_ProgressChanged);
            // 
            // backgroundWorkerEditElement
            // 
            this.backgroundWorkerEditElement.WorkerReportsProgress = true;
            this.backgroundWorkerEditElement.WorkerSupportsCancellation = true;
            this.backgroundWorkerEditElement.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEditElement_DoWork);
            this.backgroundWorkerEditElement.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEditElement_RunWorkerCompleted);
            this.backgroundWorkerEditElement.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerEditElement_ProgressChanged);
            // 
            // backgroundWorkerNode
            // 
            this.backgroundWorkerNode.WorkerReportsProgress = true;
            this.backgroundWorkerNode.WorkerSupportsCancellation = true;
            this.backgroundWorkerNode.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerNode_DoWork);
            this.backgroundWorkerNode.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerNode_RunWorkerCompleted);
            this.backgroundWorkerNode.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerNode_ProgressChanged);
            // 
            // backgroundWorkerNodExpand
            // 
            this.backgroundWorkerNodExpand.WorkerReportsProgress = true;
            this.backgroundWorkerNodExpand.WorkerSupportsCancellation = true;
            this.backgroundWorkerNodExpand.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerNodExpand_DoWork);
            this.backgroundWorkerNodExpand.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerNodExpand_RunWorkerCompleted);
            this.backgroundWorkerNodExpand.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerNodExpand_ProgressChanged);
            // 
            // backgroundWorkerAddListeDMS
            // 
            this.backgroundWorkerAddListeDMS.WorkerReportsProgress = true;
            this.backgroundWorkerAddListeDMS.WorkerSupportsCancellation = true;
            this.backgroundWorkerAddListeDMS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAddListeDMS_DoWork);
            this.backgroundWorkerAddListeDMS.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAddListeDMS_RunWorkerCompleted);
            this.backgroundWorkerAddListeDMS.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerAddListeDMS_ProgressChanged);
            // 
            // backgroundWorkerEditListeDMS
            // 
            this.backgroundWorkerEditListeDMS.WorkerReportsProgress = true;
            this.backgroundWorkerEditListeDMS.WorkerSupportsCancellation = true;
            this.backgroundWorkerEditListeDMS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEditListeDMS_DoWork);
            this.backgroundWorkerEditListeDMS.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEditListeDMS_RunWorkerCompleted);
            this.backgroundWorkerEditListeDMS.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerEditListeDMS_ProgressChanged);
            // 
            // backgroundWorkerEditList
            // 
            this.backgroundWorkerEditList.WorkerReportsProgress = true;
            this.backgroundWorkerEditList.WorkerSupportsCancellation = true;
            this.backgroundWorkerEditList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEditList_DoWork);
            this.backgroundWorkerEditList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEditList_RunWorkerCompleted);
            this.backgroundWorkerEditList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerEditList_ProgressChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "CSV Files (*.csv)|*.csv";
            // 
            // backgroundWorkerImportList
            // 
            this.backgroundWorkerImportList.WorkerReportsProgress = true;
            this.backgroundWorkerImportList.WorkerSupportsCancellation = true;
            this.backgroundWorkerImportList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerImportList_DoWork);
            this.backgroundWorkerImportList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerImportList_RunWorkerCompleted);
            this.backgroundWorkerImportList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerImportList_ProgressChanged);
            // 
            // backgroundExportList
            // 
            this.backgroundExportList.WorkerReportsProgress = true;
            this.backgroundExportList.WorkerSupportsCancellation = true;
            this.backgroundExportList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundExportList_DoWork);
            this.backgroundExportList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundExportList_RunWorkerCompleted);
            this.backgroundExportList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundExportList_ProgressChanged);
            // 
            // uctManuel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Name = "uctManuel";
            this.Size = new System.Drawing.Size(853, 344);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ajouterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AjouterElementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RenameListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditElementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supprimerToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAddList;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAddElements;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEditElement;
        private System.ComponentModel.BackgroundWorker backgroundWorkerNode;
        private System.ComponentModel.BackgroundWorker backgroundWorkerNodExpand;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAddListeDMS;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEditListeDMS;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEditList;
        private System.Windows.Forms.ToolStripMenuItem importerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exporterToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerImportList;
        private System.ComponentModel.BackgroundWorker backgroundExportList;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
