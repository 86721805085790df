/*
 * Shows the items of a list as a tree in a small dialog and passes the chosen item's text to
 * IndexView.FillComboBoxValue. The parameterised constructor stores the path options and fills the
 * root level from LISTDB.GetItemsOfList. When item clicks are allowed, a single click on a node
 * loads that item's sub-list as its children, so the tree grows one level per click. Validating or
 * double-clicking builds the node's name or its full path, passes it on and closes the dialog.
 * Database and selection errors are logged and leave the dialog open.
 */
using DRADEZA;
using OPI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBSPluginProcessingIndexManagerPro
{
    public partial class frmFillIndexList : Form
    {
        /// <summary>
        /// Only the parameterised constructor sets these; the parameterless one leaves
        /// includeAllPath false, so the node's own text is returned and separator is never read.
        /// </summary>
        private Boolean includeAllPath;
        private string separator;

        public frmFillIndexList()
        {
            InitializeComponent();
            this.Traduction();
            this.CustomUI();
        }

        void CustomUI()
        {
            this.ButtonValidateaa.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
            this.cancelButton.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImage);
        }


        private void Traduction()
        {
            this.ButtonValidateaa.Text = I18n._("btnValider.Text");
            this.cancelButton.Text = I18n._("btnCancel.Text");
        }

        /// <summary>
        /// idList must parse as an integer; the parse runs outside any try, so a non-numeric value
        /// throws out of the constructor. When IncludeAllItem is false the click handler is
        /// detached, so nodes never get children and only root items can be chosen.
        /// </summary>
        public frmFillIndexList(string idList, string nameList, Boolean IncludeAllItem, Boolean IncludeALLPath, string Separator)
        {
            InitializeComponent();
            this.Traduction();
            this.CustomUI();
            this.Text = "Index : " + nameList;
            if (!IncludeAllItem)
            {
                this.treeViewIndex.NodeMouseClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewIndex_NodeMouseClick);
            }
            this.includeAllPath = IncludeALLPath;
            this.separator = Separator;
            this.FillTreeView(Int32.Parse(idList));
        }

        /// <summary>
        /// Each node's key (Name) is the item ID and its label is NAME; the click handler parses
        /// that key to find the sub-list.
        /// </summary>
        private void FillTreeView(int idList)
        {
            try
            {
                foreach (DRADEZA.DBITEM dbitem in DRADEZA.LISTDB.GetItemsOfList(idList))
                {
                    treeViewIndex.Nodes.Add(Convert.ToString(dbitem.ID), dbitem.NAME);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void ButtonValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // With no node selected, SelectedNode is null; the exception is caught and logged
                // and the dialog stays open.
                string nodes;
                // FullPath joins labels with the tree's PathSeparator, a backslash by default,
                // which is swapped for the caller's separator: parent "A", child "B" and separator
                // " / " give "A / B".
                if (!this.includeAllPath)
                {
                    nodes = this.treeViewIndex.SelectedNode.Text;
                }
                else
                {
                    nodes = this.treeViewIndex.SelectedNode.FullPath.Replace("\\", this.separator);
                }

                IndexView.FillComboBoxValue(nodes);
                this.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);

            }
        }
        private void treeViewIndex_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Clearing first makes a repeated click reload the sub-list instead of adding the
                // same children twice.
                e.Node.Nodes.Clear();

                // -1 is taken as no sub-list, so the node stays a leaf.
                int idSubList = DRADEZA.LISTDB.GetIdSubList(Int32.Parse(e.Node.Name));
                if (idSubList != -1)
                {
                    foreach (DRADEZA.DBITEM dbitem in DRADEZA.LISTDB.GetItemsOfList(idSubList))
                    {
                        e.Node.Nodes.Add(Convert.ToString(dbitem.ID), dbitem.NAME);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Each hover and leave reloads the button image from its file path.
        /// </summary>
        private void ButtonValidateaa_MouseHover(object sender, EventArgs e)
        {
            this.ButtonValidateaa.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImageMouseHover);
        }

        private void ButtonValidateaa_MouseLeave(object sender, EventArgs e)
        {
            this.ButtonValidateaa.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnOKBackgroundImage);
        }

        private void cancelButton_MouseHover(object sender, EventArgs e)
        {
            this.cancelButton.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImageMouseHover);
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.cancelButton.BackgroundImage = Image.FromFile(DRADEZA.OBSConst.btnCancelBackgroundImage);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Dispose();
        }

        private void treeViewIndex_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                string nodes;
                // Same result as the Valider button, so a double-click chooses a node in one step.
                if (!this.includeAllPath)
                {
                    nodes = this.treeViewIndex.SelectedNode.Text;
                }
                else
                {
                    nodes = this.treeViewIndex.SelectedNode.FullPath.Replace("\\", this.separator);
                }

                IndexView.FillComboBoxValue(nodes);
                this.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);

            }
        }
    }
}
