/*
 * Shows the lists returned by LISTDB.GetListsManuelAndSemiAuto as a tree. Root nodes are lists
 * keyed by list ID, and child nodes are items keyed by item ID; an item that owns a sublist is
 * shown as "item:sublist". Context-menu handlers act on the node picked by the last right click.
 * Each opens a popup, copies its results into fields, then starts a BackgroundWorker whose DoWork
 * writes through LISTDB while a modal PopupProgressBar is shown. Every RunWorkerCompleted handler
 * closes the shared progressbar. Handlers that follow a change also reload the affected nodes and,
 * when portal synchronisation is enabled, chain a DMS worker that pushes the change through
 * OBPortalManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRADEZA;
using DRADEZA.Forms;
using OPI;

namespace OBSListeManager.Controls
{
    public partial class uctManuel : UserControl
    {
        /// <summary>
        /// Lists read by the last ShowList call, one root node each.
        /// </summary>
        private List<DBLIST> dbList;
        /// <summary>
        /// Last add popup shown. Its results are read from PopupAddItem's static members, not from
        /// this instance.
        /// </summary>
        private PopupAddItem popup;
        private PopupEditItem _popupEditItem;
        private PopupEditList _popupEditList;
        /// <summary>
        /// New item name taken from PopupEditItem on the UI thread before
        /// backgroundWorkerEditElement starts. It is trimmed when written.
        /// </summary>
        private string _editedItemName;
        private string _editedListName;
        /// <summary>
        /// Item ID taken from the node key. Both the edit worker and the DMS edit worker read it.
        /// </summary>
        private int _idItemToEdit;
        /// <summary>
        /// List renamed by backgroundWorkerEditList. For a root node this is the node's own ID; for
        /// a child item it is that item's sublist ID.
        /// </summary>
        private int _idListToEdit;
        /// <summary>
        /// Item ID passed to AddListDMS. The value 0 means none, and
        /// backgroundWorkerAddListeDMS_DoWork sets it back to 0 after every push.
        /// </summary>
        private int _idValueToEdit;
        private string[] editListParts;
        /// <summary>
        /// Current modal progress dialog. Each flow replaces it just before ShowDialog, and the
        /// matching completion handler closes it. Because the dialog is modal, these flows run one
        /// after another.
        /// </summary>
        public PopupProgressBar progressbar;
        /// <summary>
        /// Key of the node last clicked with either button. It is empty for the keyless heading
        /// node and null if reading it failed. The add-list, add-elements and DMS steps read it.
        /// </summary>
        public string treeView1selectedNodeName;
        /// <summary>
        /// Parent TreeNode of the last clicked node, or null for a root node. Completion handlers
        /// use it to choose between re-expanding that parent and rebuilding the whole tree.
        /// </summary>
        private TreeNode treeView1selectedNodeParentName;
        /// <summary>
        /// ID assumed for the list just created, read as LISTDB.MaxId("LIST") right after AddList
        /// succeeds.
        /// </summary>
        private int maxIdList;
        private string newListName;
        /// <summary>
        /// Node key handed to backgroundWorkerAddListeDMS. It is either a list ID or an item ID
        /// whose sublist is pushed.
        /// </summary>
        private string treeviewnodeListforDMS;
        private List<string> _itemsToImport;
        /// <summary>
        /// Key of the node an imported list is attached to, or -1 to create the list at the top
        /// level.
        /// </summary>
        private int _idItem;
        /// <summary>
        /// Shared by three flows: import stores the file name, export stores the list name, and
        /// rename stores the name shown before the popup.
        /// </summary>
        private string _listName;
        /// <summary>
        /// Visible node refreshed by expandNode; it receives the children loaded by
        /// backgroundWorkerNodExpand.
        /// </summary>
        private TreeNode treenodeExpanded;
        /// <summary>
        /// Detached node that the expand worker fills off the UI thread.
        /// </summary>
        private TreeNode treenodeForExpand;
        /// <summary>
        /// Key copied from treenodeExpanded so that DoWork never reads the visible TreeNode.
        /// </summary>
        private string treenodeNameexpanded;
        /// <summary>
        /// Detached node filled by backgroundWorkerNode; its children are moved into nodeSelected
        /// on completion.
        /// </summary>
        private TreeNode node;
        private TreeNode nodeSelected;
        /// <summary>
        /// Item name shown in PopupEditItem. The DMS edit worker also sends it.
        /// </summary>
        private string _itemName;

        /// <summary>
        /// Lets ShowDialog re-invoke itself on the parent's UI thread.
        /// </summary>
        private delegate void InvokeDelegate(Form parent);

        /// <summary>
        /// Builds the controls, fills the tree and translates the menu. Any exception is logged so
        /// that construction itself does not throw.
        /// </summary>
        public uctManuel()
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, because it fills treeView1.
                ShowList();
                Traduction();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Replaces the designer texts of six menu items with translations. The delete item's text
        /// is set on each right click instead, since it changes between list and item.
        /// </summary>
        private void Traduction()
        {
            try
            {
                ajouterToolStripMenuItem.Text = I18n._("uctManuel.ajouterToolStripMenuItem");
                AjouterElementsToolStripMenuItem.Text = I18n._("uctManuel.AjouterElementsToolStripMenuItem");
                EditElementToolStripMenuItem.Text = I18n._("uctManuel.EditElementToolStripMenuItem");
                importerToolStripMenuItem.Text = I18n._("uctManuel.importerToolStripMenuItem");
                exporterToolStripMenuItem.Text = I18n._("uctManuel.exporterToolStripMenuItem");
                RenameListToolStripMenuItem.Text = I18n._("uctManuel.renameToolStripMenuItem");
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Rebuilds only the root level and drops any loaded children. The first root node has text
        /// but no key (Name is ""), so int.Parse on its key throws in the handlers;
        /// TreeView1MouseDown's catch then gives it the fallback menu.
        /// </summary>
        public void ShowList()
        {
            try
            {
                treeView1.Nodes.Clear();
                treeView1.Nodes.Add(I18n._("frmMain.msg.ListPage"));
                dbList = LISTDB.GetListsManuelAndSemiAuto();
                if (dbList.Count > 0)
                {
                    foreach (DBLIST list in dbList)
                    {
                        // The key is the list ID as a string. Handlers get the ID back with
                        // int.Parse(Name).
                        treeView1.Nodes.Add(list.ID.ToString(), list.NAME);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Reloads the children of treeNode. The old children are cleared, and a modal dialog stays
        /// open until backgroundWorkerNodExpand_RunWorkerCompleted moves the new children in and
        /// closes it.
        /// </summary>
        private void expandNode(TreeNode treeNode)
        {
            try
            {
                treenodeExpanded = treeNode;
                treenodeNameexpanded = treeNode.Name;
                treeNode.Nodes.Clear();
                // The worker starts before the dialog exists. Its completion is delivered to this
                // UI thread and can run only once ShowDialog pumps messages, by which time
                // progressbar already refers to the new dialog. RunWorkerAsync throws
                // InvalidOperationException if the worker is still busy.
                backgroundWorkerNodExpand.RunWorkerAsync();
                progressbar = new PopupProgressBar();
                progressbar.ShowDialog();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// When called from a thread other than parent's, it re-invokes itself there through Invoke
        /// and returns. It then shows parent modally, with this control as owner.
        /// </summary>
        public void ShowDialog(Form parent)
        {
            if (parent.InvokeRequired)
            {
                parent.Invoke(new InvokeDelegate(ShowDialog), parent);
                return;
            }
            parent.ShowDialog(this);
        }

        /// <summary>
        /// Records the node's key and parent for both buttons. A right click stops after recording,
        /// so the context menu acts on that node. A left click reloads the node's children through
        /// backgroundWorkerNode.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                treeView1selectedNodeName = e.Node.Name;
            }
            catch (Exception)
            {
                treeView1selectedNodeName = null;
            }
            try
            {
                treeView1selectedNodeParentName = e.Node.Parent;
            }
            catch (Exception)
            {
                treeView1selectedNodeParentName = null;
            }
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            try
            {
                // Clearing first means repeated clicks show freshly loaded children instead of
                // adding them again.
                e.Node.Nodes.Clear();
                nodeSelected = e.Node;
                backgroundWorkerNode.RunWorkerAsync();
                progressbar = new PopupProgressBar();
                progressbar.ShowDialog();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Creates a list: at the top level, or under the selected node as its sublist. The popup
        /// collects the name and the first items.
        /// </summary>
        private void AjouterListeToolStripMenuItem1Click(object sender, EventArgs e)
        {
            if (!LISTDB.TestDBConnection())
            {
                LISTDB.DisplayErrorMessage();
                return;
            }

            string selectedName;
            List<DBLIST> lists = LISTDB.GetListsManuelAndSemiAuto();
            // selectedName is "" only when nothing is selected and no list exists.
            // contextMenuStrip1_Opening cancels the menu when nothing is selected but lists exist,
            // so the else branch has a selected node.
            if (treeView1.SelectedNode == null && lists.Count == 0)
            {
                selectedName = "";
            }
            else
            {
                selectedName = treeView1.SelectedNode.Name;
            }

            // A node with a key passes its text to the popup as the parent name. The heading node
            // and an empty tree pass "".
            popup = !string.IsNullOrEmpty(selectedName)
                ? new PopupAddItem(-1, treeView1.SelectedNode.Text)
                : new PopupAddItem(-1, "");
            popup.ShowDialog();
            // A static flag, set by the popup just closed.
            if (!PopupAddItem.Cancled)
            {
                backgroundWorkerAddList.RunWorkerAsync();
                progressbar = new PopupProgressBar();
                progressbar.ShowDialog();
            }
        }

        /// <summary>
        /// Deletes the selected node. A list node deletes its items and then the list. An item node
        /// deletes only the item, and is refused when the item is the parent of a list.
        /// </summary>
        private void SupprimerToolStripMenuItem2Click(object sender, EventArgs e)
        {
            try
            {
                if (treeView1.SelectedNode == null)
                {
                    return;
                }

                // Root nodes never count as items.
                bool isItem = false;
                // For the heading node, int.Parse("") throws here, the outer catch logs it, and
                // nothing is deleted.
                List<DBITEM> items = LISTDB.GetItemsOfList(int.Parse(treeView1.SelectedNode.Name));
                if (treeView1.SelectedNode.Parent != null)
                {
                    // FillNodeWithItems adds ':' only for items that own a sublist. Example: child
                    // "Red" (key 7) with no items is an item. Child "Red:Shades" whose sublist is
                    // 30 takes the list path and deletes list 30.
                    if (items.Count <= 0 && treeView1.SelectedNode.Text.Split(':').Length <= 1)
                    {
                        isItem = true;
                    }
                    else
                    {
                        try
                        {
                            // If this lookup throws, isItem stays false and the list path is
                            // taken.
                            if (LISTDB.GetIdSubList(int.Parse(treeView1.SelectedNode.Name)) == -1)
                            {
                                isItem = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogFileManager.Error("", GetType(), ex);
                        }
                    }
                }

                if (!isItem)
                {
                    if (MessageBox.Show(I18n._("uctList.msg.DeleteList"), I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }

                    // Works out which list ID to delete. A child without a sublist is itself a list.
                    // Otherwise the list to delete is the sublist attached to the item.
                    int idList;
                    if (treeView1.SelectedNode.Parent == null)
                    {
                        idList = int.Parse(treeView1.SelectedNode.Name);
                    }
                    else if (LISTDB.GetIdSubList(int.Parse(treeView1.SelectedNode.Name)) == -1)
                    {
                        idList = int.Parse(treeView1.SelectedNode.Name);
                    }
                    else
                    {
                        idList = LISTDB.GetIdSubList(int.Parse(treeView1.SelectedNode.Name));
                    }

                    // A list used by a workflow is refused before anything is deleted.
                    if (LISTDB.IsListUsedInWorkflow(idList))
                    {
                        MessageBox.Show(I18n._("SolleLor.msg.DeleteListImpossibleUsedInWf"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // So is a list that still has a sublist, which keeps the item/sublist pairs
                    // consistent.
                    if (LISTDB.ListHasSublist(idList))
                    {
                        MessageBox.Show(I18n._("SolleLor.msg.DeleteListImpossible"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Items are deleted before the list. The node is removed only when DeleteList
                    // reports exactly one row.
                    LISTDB.DeleteItemsOfList(idList);
                    if (LISTDB.DeleteList(idList) == 1)
                    {
                        // Captured before Remove, because a removed node no longer has a Parent.
                        TreeNode parentNode = treeView1.SelectedNode.Parent;
                        treeView1.SelectedNode.Remove();
                        if (parentNode != null)
                        {
                            // Reloading the parent shows the former owner item again as a plain
                            // "Red" instead of "Red:Shades".
                            expandNode(parentNode);
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (treeView1.SelectedNode.Name != null && MessageBox.Show(I18n._("SolleLor.msg.ComfirmDeleteItem"), I18n._("frmMain.msg.Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            int idItem = int.Parse(treeView1.SelectedNode.Name);
                            // An item that is the parent of a list keeps its node and the user
                            // sees a refusal.
                            if (LISTDB.ItemIsParentOfList(idItem))
                            {
                                MessageBox.Show(I18n._("SolleLor.msg.DeleteItemImpossible"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            else if (LISTDB.DeleteItem(idItem) == 1)
                            {
                                treeView1.SelectedNode.Remove();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", GetType(), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Sets which menu items are visible for the node under a right click. Nodes are sorted
        /// into lists, items with items or a sublist, and plain items, with a fallback when a
        /// lookup throws.
        /// </summary>
        private void TreeView1MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            // Selecting the node here makes SelectedNode the right-clicked node before
            // contextMenuStrip1_Opening runs. On empty space GetNodeAt returns null, and the next
            // step throws into the fallback.
            treeView1.SelectedNode = treeView1.GetNodeAt(e.X, e.Y);
            try
            {
                EditElementToolStripMenuItem.Visible = !LISTDB.IsListWithoutParent(int.Parse(treeView1.SelectedNode.Name));
                try
                {
                    // When a list exists with the key's ID, the list menu is used. Export is
                    // offered only if that list has items.
                    DBLIST list = LISTDB.GetListById(int.Parse(treeView1.SelectedNode.Name));
                    if (list != null)
                    {
                        RenameListToolStripMenuItem.Visible = true;
                        AjouterElementsToolStripMenuItem.Visible = true;
                        ajouterToolStripMenuItem.Visible = false;
                        exporterToolStripMenuItem.Visible = LISTDB.GetItemsOfList(list.ID).Count > 0;
                        importerToolStripMenuItem.Visible = false;
                        supprimerToolStripMenuItem.Visible = true;
                        supprimerToolStripMenuItem.Text = I18n._("uctManuel.supprimerToolStripMenuItem.DeleteList");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }

                // Otherwise the key is treated as an item ID.
                int idSubList = LISTDB.GetIdSubList(int.Parse(treeView1.SelectedNode.Name));
                // A key that has items of its own or owns a sublist gets the list menu. Export
                // depends on the sublist's items, and GetItemsOfList(-1) is asked when there is no
                // sublist.
                if (LISTDB.GetItemsOfList(int.Parse(treeView1.SelectedNode.Name)).Count > 0 || idSubList != -1)
                {
                    AjouterElementsToolStripMenuItem.Visible = true;
                    ajouterToolStripMenuItem.Visible = false;
                    supprimerToolStripMenuItem.Visible = true;
                    supprimerToolStripMenuItem.Text = I18n._("uctManuel.supprimerToolStripMenuItem.DeleteList");
                    RenameListToolStripMenuItem.Visible = true;
                    importerToolStripMenuItem.Visible = false;
                    exporterToolStripMenuItem.Visible = LISTDB.GetItemsOfList(idSubList).Count > 0;
                }
                else
                {
                    // A plain item can get a new sublist (add list uses treeView1selectedNodeName
                    // as parent), an import, or deletion.
                    AjouterElementsToolStripMenuItem.Visible = false;
                    ajouterToolStripMenuItem.Visible = true;
                    supprimerToolStripMenuItem.Visible = true;
                    supprimerToolStripMenuItem.Text = I18n._("uctManuel.supprimerToolStripMenuItem.DeleteItem");
                    RenameListToolStripMenuItem.Visible = false;
                    importerToolStripMenuItem.Visible = true;
                    exporterToolStripMenuItem.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Fallback for no node or the keyless heading node: only add list and import stay
                // visible.
                LogFileManager.Error("", GetType(), ex);
                AjouterElementsToolStripMenuItem.Visible = false;
                ajouterToolStripMenuItem.Visible = true;
                supprimerToolStripMenuItem.Visible = false;
                RenameListToolStripMenuItem.Visible = false;
                importerToolStripMenuItem.Visible = true;
                exporterToolStripMenuItem.Visible = false;
                EditElementToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Adds items to the selected list, or to the sublist of the selected item, through
        /// PopupAddItem.
        /// </summary>
        private void AjouterElementsToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                if (!LISTDB.TestDBConnection())
                {
                    LISTDB.DisplayErrorMessage();
                    return;
                }

                popup = new PopupAddItem(int.Parse(treeView1.SelectedNode.Name), treeView1.SelectedNode.Text);
                popup.ShowDialog();
                // The static flags are checked in order. DeleteItems means the popup already
                // removed items, so the node is only reloaded; then CopyItems, then Cancled.
                if (PopupAddItem.DeleteItems)
                {
                    expandNode(treeView1.SelectedNode);
                    return;
                }
                if (PopupAddItem.CopyItems)
                {
                    MessageBox.Show(I18n._("SolleLor.msg.CopiedItemsClipboard"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (PopupAddItem.Cancled)
                {
                    return;
                }

                editListParts = PopupAddItem.EditListParts;
                // An empty entry shows a message instead of starting the worker.
                if (editListParts.Length != 0)
                {
                    backgroundWorkerAddElements.RunWorkerAsync();
                    progressbar = new PopupProgressBar();
                    progressbar.ShowDialog();
                }
                else
                {
                    MessageBox.Show(I18n._("SolleLor.msg.NoItemEntred"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It reads the static results of the popup closed on the UI
        /// thread.
        /// </summary>
        private void backgroundWorkerAddList_DoWork(object sender, DoWorkEventArgs e)
        {
            newListName = PopupAddItem.ListeName;
            editListParts = PopupAddItem.EditListParts;
            if (PopupAddItem.Cancled)
            {
                return;
            }

            // With a key, the new list is attached under that ID. Without one it is a top-level
            // list.
            int result = !string.IsNullOrEmpty(treeView1selectedNodeName)
                ? LISTDB.AddList(newListName, int.Parse(treeView1selectedNodeName))
                : LISTDB.AddList(newListName);
            if (result == 1)
            {
                // The new list is taken to be the highest LIST ID. Each item is linked to the
                // highest ITEM ID right after it is inserted. Example: MaxId("LIST") returns 42,
                // then items "A" and "B" are each inserted and linked to list 42.
                maxIdList = LISTDB.MaxId("LIST");
                foreach (string item in editListParts)
                {
                    if (LISTDB.AddItem(item) == 1)
                    {
                        LISTDB.AddListItem(LISTDB.MaxId("ITEM"), maxIdList);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread and writes to whichever PopupProgressBar is current in the shared
        /// field.
        /// </summary>
        private void backgroundWorkerAddList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Closes the dialog, reports success, then refreshes either the clicked node's parent or
        /// the whole root level.
        /// </summary>
        private void backgroundWorkerAddList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            MessageBox.Show(string.Format(I18n._("SolleLor.msg.SuccessAddList"), newListName), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (treeView1selectedNodeParentName != null)
            {
                expandNode(treeView1selectedNodeParentName);
            }
            else
            {
                ShowList();
            }
            // bool.Parse throws unless the stored preference reads True or False.
            if (OBPortalManager.IsDmsRESTConfigured() && bool.Parse(PreferencesManager.GetValueOfAttribute("SynchronisedAllTime")))
            {
                // The selected key when there was one, otherwise the new top-level list's ID.
                treeviewnodeListforDMS = !string.IsNullOrEmpty(treeView1selectedNodeName) ? treeView1selectedNodeName : maxIdList.ToString();
                backgroundWorkerAddListeDMS.RunWorkerAsync();
                progressbar = new PopupProgressBar(true);
                progressbar.ShowDialog();
            }
        }

        private void backgroundWorkerAddElements_DoWork(object sender, DoWorkEventArgs e)
        {
            // Items are added to the node's sublist when it has one (not -1). Otherwise they are
            // added to the node itself. A top-level node is a list: its key is a list ID, which
            // may equal the ID of an item that carries a sublist, so no sublist is looked up.
            int idList = treeView1selectedNodeParentName == null ? -1 : LISTDB.GetIdSubList(int.Parse(treeView1selectedNodeName));
            if (idList == -1)
            {
                idList = int.Parse(treeView1selectedNodeName);
            }

            // Existing items are read once, and the comparison trims and lowercases both sides.
            // Example: with "Red" stored, " red " is skipped and "Blue" is added. Each name is
            // compared only against items stored before this run.
            List<DBITEM> existingItems = LISTDB.GetItemsOfList(idList);
            foreach (string item in editListParts)
            {
                bool alreadyExists = existingItems.Any(element => element.NAME.Trim().ToLower() == item.Trim().ToLower());
                if (!alreadyExists && LISTDB.AddItem(item) == 1)
                {
                    LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList);
                }
            }
        }

        private void backgroundWorkerAddElements_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Reloads the selected node so the new items appear, then pushes the list to the portal
        /// when synchronisation is on.
        /// </summary>
        private void backgroundWorkerAddElements_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            MessageBox.Show(I18n._("SolleLor.msg.SuccessAddItems"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            expandNode(treeView1.SelectedNode);
            if (OBPortalManager.IsDmsRESTConfigured() && bool.Parse(PreferencesManager.GetValueOfAttribute("SynchronisedAllTime")))
            {
                treeviewnodeListforDMS = treeView1selectedNodeName;
                backgroundWorkerAddListeDMS.RunWorkerAsync();
                progressbar = new PopupProgressBar(true);
                progressbar.ShowDialog();
            }
        }

        /// <summary>
        /// Adds one child per item, keyed by item ID. An item that owns a sublist is labelled
        /// "item:sublist", and the delete handler relies on that ':'.
        /// </summary>
        private void FillNodeWithItems(TreeNode target, List<DBITEM> items)
        {
            foreach (DBITEM item in items)
            {
                int idSubList = LISTDB.GetIdSubList(item.ID);
                if (idSubList == -1)
                {
                    target.Nodes.Add(item.ID.ToString(), item.NAME);
                }
                else
                {
                    // Example: item 7 "Red" whose sublist is named "Shades" appears as
                    // "Red:Shades".
                    target.Nodes.Add(item.ID.ToString(), item.NAME + ":" + LISTDB.GetListById(LISTDB.GetIdSubList(item.ID)).NAME);
                }
            }
        }

        /// <summary>
        /// Called on worker threads with a detached target. It first treats nodeName as a list ID.
        /// </summary>
        private void LoadChildNodes(TreeNode target, string nodeName)
        {
            List<DBITEM> items = LISTDB.GetItemsOfList(int.Parse(nodeName));
            if (items.Count > 0)
            {
                FillNodeWithItems(target, items);
                return;
            }

            // If that list has no items, nodeName is treated as an item, and its sublist's items
            // are shown directly under it.
            try
            {
                target.Nodes.Clear();
                int idSubList = LISTDB.GetIdSubList(int.Parse(nodeName));
                if (idSubList != -1)
                {
                    items = LISTDB.GetItemsOfList(idSubList);
                    if (items.Count > 0)
                    {
                        FillNodeWithItems(target, items);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Builds the children in a fresh TreeNode outside treeView1, so the worker never touches
        /// the control.
        /// </summary>
        private void backgroundWorkerNode_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                node = new TreeNode();
                LoadChildNodes(node, treeView1selectedNodeName);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void backgroundWorkerNode_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread. It appends each loaded child to the clicked node, then closes the
        /// dialog.
        /// </summary>
        private void backgroundWorkerNode_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (TreeNode child in node.Nodes)
            {
                nodeSelected.Nodes.Add(child);
            }
            progressbar.Close();
        }

        /// <summary>
        /// Reads only the copied key, never the visible node.
        /// </summary>
        private void backgroundWorkerNodExpand_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                treenodeForExpand = new TreeNode();
                LoadChildNodes(treenodeForExpand, treenodeNameexpanded);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void backgroundWorkerNodExpand_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Moves the loaded children into the node being refreshed, then closes the dialog.
        /// </summary>
        private void backgroundWorkerNodExpand_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (TreeNode child in treenodeForExpand.Nodes)
            {
                treenodeExpanded.Nodes.Add(child);
            }
            progressbar.Close();
        }

        /// <summary>
        /// Pushes a list to the portal. The node key is treated as an item first, and its sublist
        /// is pushed if it has one.
        /// </summary>
        private void backgroundWorkerAddListeDMS_DoWork(object sender, DoWorkEventArgs e)
        {
            int idList = LISTDB.GetIdSubList(int.Parse(treeviewnodeListforDMS));
            // True is passed only after a rename, which sends _listName. Every other caller sends
            // null as the name.
            bool sendListName = e.Argument != null && bool.Parse(e.Argument.ToString());
            string listName = sendListName ? _listName : null;

            // No sublist means the key is itself a list, so it is pushed without an item ID.
            if (idList == -1)
            {
                idList = int.Parse(treeviewnodeListforDMS);
                OBPortalManager.AddListDMS(idList, listName, null, null, null);
                _idValueToEdit = 0;
                return;
            }

            // With a sublist, the item ID defaults to the node key unless the rename flow already
            // stored one. Example: key "12" whose sublist is 30 gives AddListDMS(30, …, 12, …).
            if (!string.IsNullOrEmpty(treeView1selectedNodeName) && _idValueToEdit == 0)
            {
                _idValueToEdit = int.Parse(treeviewnodeListforDMS);
            }
            OBPortalManager.AddListDMS(idList, listName, null, _idValueToEdit, null);
            // Reset so that a later push does not reuse this item ID.
            _idValueToEdit = 0;
        }

        private void backgroundWorkerAddListeDMS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        private void backgroundWorkerAddListeDMS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
        }

        /// <summary>
        /// Blocks the menu when nothing is selected while lists exist. With no lists it still
        /// opens, so a first list can be added or imported.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = treeView1.SelectedNode == null && LISTDB.GetListsManuelAndSemiAuto().Count > 0;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Renames an item of the selected child node through PopupEditItem.
        /// </summary>
        private void EditElementToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                if (treeView1.SelectedNode.Parent == null)
                {
                    return;
                }

                // The node text may carry ":sublist". When the lookups succeed, the item and
                // parent names come from the database; when they throw, the node texts are kept.
                _itemName = treeView1.SelectedNode.Text;
                string parentListName = treeView1.SelectedNode.Parent.Text;
                _idItemToEdit = int.Parse(treeView1.SelectedNode.Name);
                int idParentList = LISTDB.GetIdParentList(_idItemToEdit);
                try
                {
                    _itemName = LISTDB.GetNameItemById(_idItemToEdit);
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }
                try
                {
                    parentListName = LISTDB.GetListById(idParentList).NAME;
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }

                _popupEditItem = new PopupEditItem(parentListName, idParentList, _itemName);
                _popupEditItem.ShowDialog();
                _editedItemName = _popupEditItem.NewItemName;
                // The worker runs only for a non-empty name that differs from the current one.
                if (!string.Equals(_popupEditItem.NewItemName, _itemName) && !string.IsNullOrEmpty(_popupEditItem.NewItemName))
                {
                    backgroundWorkerEditElement.RunWorkerAsync();
                    progressbar = new PopupProgressBar();
                    progressbar.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void backgroundWorkerEditElement_DoWork(object sender, DoWorkEventArgs e)
        {
            LISTDB.UpdateItem(_idItemToEdit, _editedItemName.Trim());
        }

        /// <summary>
        /// Reports success and reloads the parent node to show the new name.
        /// </summary>
        private void backgroundWorkerEditElement_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            MessageBox.Show(I18n._("SolleLor.msg.SuccessEditItem"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            expandNode(treeView1.SelectedNode.Parent);
            // Here synchronisation depends on the SynchronisedAllTime preference alone.
            if (bool.Parse(PreferencesManager.GetValueOfAttribute("SynchronisedAllTime")))
            {
                treeviewnodeListforDMS = treeView1selectedNodeName;
                backgroundWorkerEditListeDMS.RunWorkerAsync();
                progressbar = new PopupProgressBar(true);
                progressbar.ShowDialog();
            }
        }

        private void backgroundWorkerEditElement_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Pushes the item's parent list with _itemName and the item ID.
        /// </summary>
        private void backgroundWorkerEditListeDMS_DoWork(object sender, DoWorkEventArgs e)
        {
            OBPortalManager.AddListDMS(LISTDB.GetIdParentList(_idItemToEdit), null, _itemName, _idItemToEdit, null);
        }

        private void backgroundWorkerEditListeDMS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
        }

        private void backgroundWorkerEditListeDMS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// A child node key is an item with a sublist. In that case the sublist is
        /// renamed, while _idValueToEdit keeps the item ID for the portal push.
        /// </summary>
        private void RenameListToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                _listName = treeView1.SelectedNode.Text;
                // Both start as the node key, and for a root node they stay equal.
                _idListToEdit = _idValueToEdit = int.Parse(treeView1.SelectedNode.Name);
                if (treeView1.SelectedNode.Parent != null)
                {
                    try
                    {
                        _idListToEdit = LISTDB.GetIdSubList(_idValueToEdit);
                        DBLIST subList = LISTDB.GetListById(_idListToEdit);
                        if (subList != null)
                        {
                            _listName = LISTDB.GetListById(_idListToEdit).NAME;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("", GetType(), ex);
                    }
                }

                // Refused only when the list is both used in a workflow and of fixed depth.
                if (LISTDB.IsListUsedInWorkflow(_idListToEdit) && LISTDB.IsFixedDepthList(_idListToEdit))
                {
                    MessageBox.Show(I18n._("SolleLor.msg.EditListImpossible"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                _popupEditList = new PopupEditList(_listName, _idListToEdit);
                _popupEditList.ShowDialog();
                _editedListName = _popupEditList.NewListName;
                // Unchanged or empty names start no worker.
                if (!string.Equals(_editedListName, _listName) && !string.IsNullOrEmpty(_editedListName))
                {
                    backgroundWorkerEditList.RunWorkerAsync();
                    progressbar = new PopupProgressBar();
                    progressbar.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        private void backgroundWorkerEditList_DoWork(object sender, DoWorkEventArgs e)
        {
            LISTDB.UpdateManualListName(_idListToEdit, _editedListName);
        }

        private void backgroundWorkerEditList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Refreshes the parent when the node is a child, otherwise the root level. The push that
        /// follows passes true so that the list name is sent.
        /// </summary>
        private void backgroundWorkerEditList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            if (treeView1.SelectedNode.Parent != null)
            {
                expandNode(treeView1.SelectedNode.Parent);
            }
            else
            {
                ShowList();
            }
            if (OBPortalManager.IsDmsRESTConfigured() && bool.Parse(PreferencesManager.GetValueOfAttribute("SynchronisedAllTime")))
            {
                treeviewnodeListforDMS = treeView1selectedNodeName;
                backgroundWorkerAddListeDMS.RunWorkerAsync(true);
                progressbar = new PopupProgressBar(true);
                progressbar.ShowDialog();
            }
        }

        /// <summary>
        /// Imports a CSV file as a new list named after the file, attached under the selected node.
        /// </summary>
        private void importerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The keyless heading node yields -1, so the imported list becomes a top-level
                // list.
                _idItem = treeView1.SelectedNode.Name != "" ? int.Parse(treeView1.SelectedNode.Name) : -1;
                _itemsToImport = new List<string>();
                if (openFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Example: "Colors.csv" gives the list name "Colors".
                _listName = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
                if (string.IsNullOrEmpty(_listName))
                {
                    MessageBox.Show(I18n._("uctList.msg.InvalidEmpty"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // An existing list name stops the import before the file is read.
                if (LISTDB.IsNameListExists(_listName))
                {
                    MessageBox.Show(string.Format(I18n._("uctList.msg.ListExists"), _listName), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                _itemsToImport = Utility.GetCsvItemsWithSeparator(openFileDialog1.FileName);
                backgroundWorkerImportList.RunWorkerAsync();
                progressbar = new PopupProgressBar();
                progressbar.ShowDialog();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Exports the items of the selected list, or of the selected item's sublist, to a CSV
        /// file.
        /// </summary>
        private void ExporterToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                int idList = int.Parse(treeView1.SelectedNode.Name);
                if (treeView1.SelectedNode.Parent != null && LISTDB.GetIdSubList(idList) != -1)
                {
                    idList = LISTDB.GetIdSubList(idList);
                }
                _listName = LISTDB.GetListById(idList).NAME;
                List<DBITEM> items = LISTDB.GetItemsOfList(idList);
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The file "<folder>\<list name>.csv" is written here on the UI thread before
                    // the worker starts. The worker's completion closes the dialog and reports
                    // success.
                    Utility.WriteItems(items, folderBrowserDialog1.SelectedPath + "\\" + _listName + ".csv");
                    backgroundExportList.RunWorkerAsync();
                    progressbar = new PopupProgressBar();
                    progressbar.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Creates the list and links the given values to it as new items. Nothing is added when
        /// AddList does not report exactly one row.
        /// </summary>
        private void AddItemsToList(List<string> items, int idItem, string listName)
        {
            int result = idItem != -1 ? LISTDB.AddList(listName, idItem) : LISTDB.AddList(listName);
            if (result != 1)
            {
                return;
            }

            // The new list is taken as the highest LIST ID, as in backgroundWorkerAddList_DoWork.
            int idList = LISTDB.MaxId("LIST");
            foreach (string item in items)
            {
                // Values that are empty or longer than 100 characters are skipped. A 101-character
                // value, for example, is not imported.
                if (!string.IsNullOrEmpty(item) && item.Length <= 100)
                {
                    if (LISTDB.AddItem(item) == 1)
                    {
                        LISTDB.AddListItem(LISTDB.MaxId("ITEM"), idList);
                    }
                }
            }
        }

        private void backgroundWorkerImportList_DoWork(object sender, DoWorkEventArgs e)
        {
            AddItemsToList(_itemsToImport, _idItem, _listName);
        }

        private void backgroundWorkerImportList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Refreshes the parent of the last clicked node when it had one; otherwise it rebuilds the
        /// root level.
        /// </summary>
        private void backgroundWorkerImportList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            MessageBox.Show(string.Format(I18n._("SolleLor.msg.SuccessImportList"), _listName), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (treeView1selectedNodeParentName != null)
            {
                expandNode(treeView1selectedNodeParentName);
                return;
            }
            ShowList();
        }

        private void backgroundExportList_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundExportList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressbar.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Closes the dialog and reports the exported list name.
        /// </summary>
        private void backgroundExportList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressbar.Close();
            MessageBox.Show(string.Format(I18n._("SolleLor.msg.SuccessExportList"), _listName), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
