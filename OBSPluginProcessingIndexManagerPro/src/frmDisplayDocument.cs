/*
 * Shows queued documents one at a time in a maximized window so the user can either keep each one
 * or discard it. ShowForm marshals to the UI thread and displays CurrentDocument. After that,
 * BtnNext_Click and BtnDelete_Click share one flow: they add the current document to
 * DocumentQueueToSend, dequeue the next one from DocumentQueue, and, once both the queue is empty
 * and the preview is closed, publish the send queue to PluginAPI.documentQueue and hide the form.
 * Discarded documents have their file moved to a configured folder or to the recycle bin by
 * IgnoredDocument. Closing by the user only hides the form, so the same instance can be shown
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using DRADEZA; // Gestion des documents et des index
using OPI; // Gestion du fichier de log et des préférences
namespace OBSPluginProcessingIndexManagerPro
{
    public partial class frmDisplayDocument : Form
    {
        /// <summary>
        /// Win32 values for the WM_SYSCOMMAND window message and the SC_RESTORE system command.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_RESTORE = 0xF120;
        #region Déclaration des variables
        /// <summary>
        /// Gets or sets the document queue to send.
        /// </summary>
        /// <value>
        /// The document queue to send.
        /// </value>
        public DocumentQueue DocumentQueueToSend
        {
            // Receives both kept and discarded documents; it is handed to PluginAPI.documentQueue
            // once the last document is processed.
            get;
            set;
        }

        /// <summary>
        /// The document queue.
        /// </summary>
        public DocumentQueue DocumentQueue = new DocumentQueue();

        /// <summary>
        /// Gets or sets the current document.
        /// </summary>
        /// <value>
        /// The current document.
        /// </value>
        public Document CurrentDocument
        {
            // Document shown by ShowForm; the constructor starts it as an empty Document.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [document sent].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [document sent]; otherwise, <c>false</c>.
        /// </value>
        public bool DocumentSent
        {
            // Reset to false by ShowForm and set to true when the send queue is published or the
            // form is closing, so callers can poll it to know the user is done.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [error ocured].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [error ocured]; otherwise, <c>false</c>.
        /// </value>
        public bool ErrorOcured
        {
            // Set to true by CloseForm, OnFormClosing and Dispose, so it becomes true whenever the
            // form is closed or disposed, not only after an error.
            get;
            set;
        }
        #endregion

        #region Constructeurs
        public frmDisplayDocument()
        {
            InitializeComponent();
            this.Icon = new Icon(DRADEZA.OBSConst.ProductIco);
            this.CurrentDocument = new Document();
            // The form handles the Next and Delete buttons that belong to the embedded picture
            // view, so the queue logic stays here instead of in the control.
            this.uctPictureView.BtnNext.Click += new EventHandler(this.BtnNext_Click);
            this.uctPictureView.BtnDelete.Click += new EventHandler(this.BtnDelete_Click);
            this.ErrorOcured = false;
        }
        #endregion
        #region Méthodes privées

        /// <summary>
        /// Shows the form.
        /// </summary>
        public void ShowForm()
        {
            try
            {
                // The checks run in order: this form's thread, then the main window's, then the
                // picture view's. Each check re-enters ShowForm on the thread it needs and
                // returns, so the display code below runs only on a thread that needs no
                // marshalling.
                if (this.InvokeRequired)
                {
                    // On appelle en cross-thread
                    this.Invoke(new ShowFormDelegate(ShowForm));
                    return;
                }

                // Looks up the main window by its form name; marshalling through it also makes it
                // the owner of this form.
                if (System.Windows.Forms.Application.OpenForms["frmMain"].InvokeRequired)
                {
                    // On appelle en cross-thread via la fenêtre principale
                    this.Owner = System.Windows.Forms.Application.OpenForms["frmMain"];
                    this.Owner.Invoke(new ShowFormDelegate(ShowForm));
                    return;
                }

                if (this.uctPictureView.InvokeRequired)
                {
                    // On appelle en cross-thread
                    this.uctPictureView.Invoke(new ShowFormDelegate(ShowForm));
                    return;
                }

                // Affiche le document selectionné
                this.uctPictureView.DocumentToDisplay = this.CurrentDocument;
                // Clears the completion flag for the new round of documents before the window
                // appears.
                this.DocumentSent = false;
                this.WindowState = FormWindowState.Maximized;
                // Rend la fenêtre visible maximisée
                base.Show();
                // Affiche l'icone de la zone de notification
                this.uctPictureView.DisplayNotifyIcon();
            }
            catch (Exception exc)
            {
                // Any failure during display is logged, not rethrown, so a caller on a worker
                // thread is not interrupted.
                LogFileManager.Error("ShowForm", this.GetType(), exc);
            }
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        public void CloseForm()
        {
            try
            {
                // Re-enters itself on the UI thread, using the same parameterless delegate type as
                // ShowForm.
                if (this.InvokeRequired)
                {
                    // On appelle en cross-thread
                    this.Invoke(new ShowFormDelegate(CloseForm));
                    return;
                }
                this.ErrorOcured = true;
                // The notify icon is released before Close so it does not stay in the notification
                // area after the form goes.
                this.uctPictureView.DisposeNotifyIcon(); //On libère la ressource de l'icon        
                this.Close();      
            }
            catch (Exception exc)
            {
                LogFileManager.Error("", this.GetType(), exc);
            }
        }

        /// <summary>
        /// Tente de supprimer un document
        /// Affiche le prochain document
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Does nothing when the picture view has no current document.
                if (this.uctPictureView.DocumentTobeSent != null)
                {
                    this.uctPictureView.DocumentTobeSent.IsIgnored = true;
                    // Clears the view before the file is moved away, so the preview no longer
                    // shows the file being relocated.
                    this.uctPictureView.EreaseBlank();
                    // The move result is not checked: the document is queued as ignored even if
                    // the move or recycle failed.
                    IgnoredDocument(this.uctPictureView.DocumentTobeSent);
                    // The same instance is queued and then has its File cleared, so the queued
                    // entry carries IsIgnored = true and no file.
                    this.DocumentQueueToSend.Queue.Enqueue(this.uctPictureView.DocumentTobeSent);
                    this.uctPictureView.DocumentTobeSent.File = null;

                    // With one document left, both buttons get DialogResult.OK, so the click on
                    // that last document also sets the form's DialogResult to OK.
                    if (this.DocumentQueue.Queue.Count == 1)
                    {
                        this.uctPictureView.BtnNext.DialogResult = DialogResult.OK;
                        this.uctPictureView.BtnDelete.DialogResult = DialogResult.OK;
                    }
                    // The round ends only when nothing is left to dequeue and the preview reports
                    // its document closed; the send queue is then published and the window hidden.
                    if (this.DocumentQueue.Queue.Count == 0 && this.uctPictureView.ImagePreview.IsDocumentClosed)
                    {
                        PluginAPI.documentQueue = this.DocumentQueueToSend;
                        this.DocumentSent = true;
                        this.cacher();
                    }
                    else
                    {

                        // A new document is dequeued only when the preview has closed the current
                        // one; otherwise the current document stays displayed.
                        if (this.uctPictureView.ImagePreview.IsDocumentClosed)
                        {
                            this.uctPictureView.EreaseBlank();
                            this.uctPictureView.DocumentToDisplay = this.DocumentQueue.Queue.Dequeue();
                            // The view's index list is pointed at the new document's indexes
                            // before LoadIndexToSet builds the index controls.
                            uctPictureView.ListIndex = this.uctPictureView.DocumentToDisplay.Indexes;

                            this.uctPictureView.LoadIndexToSet();
                            this.DisplayDocument();
                        }
                        // Checks whether any index was produced by a plugin whose name contains
                        // "lad" or "bar", in any case. If one was, the left panel is kept;
                        // otherwise it is cleared and the index controls are rebuilt.
                        bool displayChangeColor = false;
                        for (int i = 0; i < this.uctPictureView.DocumentToDisplay.getIndexList().Count; i++)
                        {
                            if ((this.uctPictureView.DocumentToDisplay.Indexes[i].PluginProducer.ToLower().Contains("lad")) ||
                                (this.uctPictureView.DocumentToDisplay.Indexes[i].PluginProducer.ToLower().Contains("bar")))
                            {
                                displayChangeColor = true;
                            }
                        }
                        if (!displayChangeColor)
                        {
                            this.uctPictureView.panelLeft.Controls.Clear();
                            this.uctPictureView.LoadIndexToSet();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogFileManager.Error("Erreur lors de la suppression du document", this.GetType(), exc);
            }
        }

        /// <summary>
        /// Ajoute le document courant à la file d'envoi
        /// Affiche le prochain document
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnNext_Click(object sender, System.EventArgs e)
        {
            try
            {
               
                // Same flow as BtnDelete_Click, except that the document is kept and no file is
                // moved.
                if (this.uctPictureView.DocumentTobeSent != null)
                {

                    this.uctPictureView.DocumentTobeSent.IsIgnored = false;

                    this.uctPictureView.EreaseBlank();
                    // A new Document built from the current one is queued instead of the view's
                    // own instance.
                    this.DocumentQueueToSend.Queue.Enqueue(new Document(this.uctPictureView.DocumentTobeSent));

                    if (this.DocumentQueue.Queue.Count == 1)
                    {
                        this.uctPictureView.BtnNext.DialogResult = DialogResult.OK;
                        this.uctPictureView.BtnDelete.DialogResult = DialogResult.OK;
                    }
                    if (this.DocumentQueue.Queue.Count == 0 && this.uctPictureView.ImagePreview.IsDocumentClosed)
                    {
                        PluginAPI.documentQueue = this.DocumentQueueToSend;
                        this.DocumentSent = true;
                        this.cacher();
                    }
                    else
                    {
                        if (this.uctPictureView.ImagePreview.IsDocumentClosed)
                        {
                            // Unlike the delete path, the view is not blanked again before the
                            // next document is loaded.
                            this.uctPictureView.DocumentToDisplay = this.DocumentQueue.Queue.Dequeue();
                            uctPictureView.ListIndex = this.uctPictureView.DocumentToDisplay.Indexes;
                            this.uctPictureView.LoadIndexToSet();
                            this.DisplayDocument();
                        }
                        bool displayChangeColor = false;
                        for (int i = 0; i < this.uctPictureView.DocumentToDisplay.getIndexList().Count; i++)
                        {
                            if ((this.uctPictureView.DocumentToDisplay.Indexes[i].PluginProducer.ToLower().Contains("lad"))  ||
                                 (this.uctPictureView.DocumentToDisplay.Indexes[i].PluginProducer.ToLower().Contains("bar")) )
                            {
                                displayChangeColor = true;
                            }
                        }
                        if (!displayChangeColor)
                        {
                            this.uctPictureView.panelLeft.Controls.Clear();
                            this.uctPictureView.LoadIndexToSet();
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                LogFileManager.Error("BtnNext_Click", this.GetType(), exc);
            }

        }

        /// <summary>
        /// Cachers this instance.
        /// </summary>
        public void cacher()
        {
            // Minimizing, removing the taskbar button and hiding together take the form off screen
            // without disposing it, so ShowForm can reuse it later.
            this.WindowState = FormWindowState.Minimized;
            this.ShowInTaskbar = false;
            this.Visible = false;
            this.Hide();
        }

        /// <summary>
        /// Affiche le document dans l'objet UctPictureView
        /// </summary>
        public void DisplayDocument()
        {
            try
            {
                // Rendering is delegated to the picture view; failures are logged so the button
                // handlers continue.
                this.uctPictureView.DisplayDocument();

            }
            catch (Exception exc)
            {
                LogFileManager.Error("Erreur lors de l'affichage du document", this.GetType(), exc);
              
            }
        }
        #endregion
        #region Méthodes surchargées

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {

                // Marked before the close reason is examined, so the flag is set on every close
                // path.
                this.ErrorOcured = true;
                // A close by the user is cancelled, and the preview engine objects are freed and
                // the form hidden instead. Other reasons, such as application shutdown, let the
                // close proceed.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.uctPictureView.ImagePreview.FreeEngineObjects();
                    this.cacher();
                }
                // Runs for every close reason, so the notify icon is released even when the close
                // was cancelled and the form only hidden.
                this.uctPictureView.DisposeNotifyIcon(); //On libère la ressource de l'icon   
                // Marks the round as finished so anything waiting on DocumentSent stops waiting.
                this.DocumentSent = true;
            }
            catch (Exception exc)
            {
                LogFileManager.Error("OnFormClosing", this.GetType(), exc);
            }

        }
        /// <summary>
        /// Returns true when the file was recycled or moved. It returns false when the recycle
        /// target is missing or any step throws; the exception is logged.
        /// </summary>
        public bool IgnoredDocument(Document doc)
        {
            string destination;
            string destDir;
            try
            {

                    destination = LoadDestinationOfDeletedPages();
                    // A "recycle" setting, in any case, sends the file to the recycle bin and
                    // shows only error dialogs; no folder is created.
                    if (destination.ToLower().Equals("recycle"))
                    {
                        if (System.IO.File.Exists(doc.File.FullName))
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(doc.File.FullName, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                                                               Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                            return true;
                        }
                        return false;
                    }
                    DirectoryInfo destinationDirectory;
                    // The target folder is a subfolder named by the setting, under the document's
                    // RootPath property if present, otherwise under the file's own folder.
                    if (doc.Properties.ContainsKey("RootPath"))
                    {
                            destinationDirectory = new DirectoryInfo(doc.Properties["RootPath"] + "\\" + destination + "\\");
                    }
                    else
                    {
                            destinationDirectory = new DirectoryInfo(System.IO.Path.GetDirectoryName(doc.File.FullName) + "\\" + destination + "\\");
                    }
                        if (!destinationDirectory.Exists)
                        {
                            destinationDirectory.Create();
                        }
                        // Target path without extension, for example "C:\in\Ignored\scan" for
                        // "C:\in\scan.xps" with destination "Ignored".
                        destDir = destinationDirectory.FullName + Path.GetFileNameWithoutExtension(doc.File.FullName);

                        // .xps files get a .pdf extension at the target; other files keep theirs.
                        string targetExtension = string.Equals(doc.File.Extension, ".xps", StringComparison.OrdinalIgnoreCase) ? ".pdf" : doc.File.Extension;
                        //For first file's number
                        if (System.IO.File.Exists(destDir + targetExtension))
                        {
                            // Numbering starts at 0 and is appended to the base name: if scan.pdf
                            // exists it tries scan0.pdf, then scan1.pdf, and takes the first free
                            // name.
                            int i = 0;
                            while (System.IO.File.Exists(destDir + i + targetExtension))
                            {
                                i++;
                            }
                            destDir = destDir + i + targetExtension;
                        }
                        else
                        {
                            destDir = destDir + targetExtension;
                        }
                        if (destDir.ToLower().EndsWith(".xps"))
                        {
                            destDir = destDir.Remove(destDir.Length - 4, 4) + ".pdf";
                        }
                        // Moves, rather than copies, the file, so it is no longer at its source
                        // path.
                        System.IO.File.Move(doc.File.FullName, destDir);  
                        return true;
                    
               
            }
            catch (Exception exc)
            {
                LogFileManager.Error("IgnoredDocument", this.GetType(), exc);
            }
            return false;
        }

        /// <summary>
        /// Loads the destination of deleted pages.
        /// </summary>
        /// <returns></returns>
        private string LoadDestinationOfDeletedPages()
        {
            try
            {
                // The setting is either "recycle" or a folder name that IgnoredDocument creates
                // relative to the document.
                return PreferencesManager.GetValueOfAttribute(OBSConst.DESTINATION_DELETED_PAGE_INDEXMANAGERPRO);
            }
            catch (Exception exc)
            {
                LogFileManager.Error(OBSConst.DESTINATION_DELETED_PAGE_INDEXMANAGERPRO + " key not exists in PreferenceFile", this.GetType(), exc);
                // If the key cannot be read, "Cancel" is returned. IgnoredDocument then treats it
                // as a folder name, so the file goes to a "Cancel" subfolder.
                return "Cancel";
            }

        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the 
        /// runtime from inside the finalizer and you should not reference 
        /// other objects. Only unmanaged resources can be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Dispose managed resources.
                components.Dispose();
            }
            // Set in every Dispose path, including finalization, so anything checking it sees the
            // form as ended.
            this.ErrorOcured = true;
            this.Tag = "";
            base.Dispose(disposing);
        }
        #endregion
        #region Méthodes issus du designer
        /// <summary>
        /// Exposes the designer-created picture view so other code can read or replace it.
        /// </summary>
        public uctPictureView UctPictureView
        {
            get { return uctPictureView; }
            set { uctPictureView = value; }
        }
        #endregion
        #region Delegate 
        /// <summary>
        /// permet d'appeler en cross-thread vers le thread de l'IHM
        /// </summary>
        public delegate void ShowFormDelegate();
        #endregion
        #region Déclaration des variables issus du designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Border panel that hosts the picture view.
        /// </summary>
        private Panel panelDisplayDocument;
     
        /// <summary>
        /// Embedded viewer that owns the preview, the index panel, the notify icon and the Next and
        /// Delete buttons handled here.
        /// </summary>
        private uctPictureView uctPictureView;
        #endregion
        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDisplayDocument));
            this.panelDisplayDocument = new System.Windows.Forms.Panel();
            this.uctPictureView = new uctPictureView();
            this.panelDisplayDocument.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDisplayDocument
            // 
            resources.ApplyResources(this.panelDisplayDocument, "panelDisplayDocument");
            this.panelDisplayDocument.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDisplayDocument.Controls.Add(this.uctPictureView);
            this.panelDisplayDocument.Name = "panelDisplayDocument";
            // 
            // uctPictureView
            // 
            resources.ApplyResources(this.uctPictureView, "uctPictureView");
            this.uctPictureView.BackColor = System.Drawing.Color.White;
            this.uctPictureView.DocumentToDisplay = null;
            this.uctPictureView.ListIndex = null;
            this.uctPictureView.Name = "uctPictureView";
            // 
            // frmDisplayDocument
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = new System.Drawing.Icon(DRADEZA.OBSConst.ProductIco);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.panelDisplayDocument);
            this.Name = "frmDisplayDocument";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.panelDisplayDocument.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
