/*
 * Presents one portal folder as a tree node whose children are fetched on demand from the DMS
 * manager, which is shared with every child node.
 */
using System;
using System.Windows;

namespace OBSPluginOutputOBPortal
{
    public class FolderViewModel : TreeViewItemViewModel
    {
        private readonly Folder _folder;
        private DmsManager _dmsManager;

        public FolderViewModel(Folder folder, FolderViewModel parentFolder, DmsManager dmsManager) : base(parentFolder, true)
        {
            _folder = folder;
            _dmsManager = dmsManager;
        }

        public string FolderName
        {
            get { return _folder.FolderName; }
        }
        public string FolderId
        {
            get { return _folder.FolderId; }
        }


        /// <summary>
        /// Queries the subfolders of this folder's id and adds one child node per returned
        /// key/value pair, each pointing back to this node as parent. A null result shows an error
        /// box and leaves the node without children; exceptions are only logged.
        /// </summary>
        protected override void LoadChildren()
        {
            try
            {
                var res = _dmsManager.GetSubFolders(FolderId);
                if (res == null)
                {
                    MessageBox.Show(OPI.I18n._("GESCOMUIL.Controls.Classement.FileAndFolderNaming.msgErreurBrowse"), OPI.I18n._("GESCOM100.Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                foreach (var subFolder in res)
                {
                    var f = new Folder(subFolder.Key, subFolder.Value);
                    Children.Add(new FolderViewModel(f, this, _dmsManager));
                }
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("voir config portal", GetType(), ex);
            }
        }

        internal void Update()
        {
        }
    }
}
