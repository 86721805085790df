/*
 * Node of a folder tree whose id and name are fixed at construction; children are added through
 * SubFolders, a list created once and never replaced.
 */
using System.Collections.Generic;

namespace OBSPluginOutputOBPortal
{
    public class Folder
    {
        private readonly List<Folder> _subFolders = new List<Folder>();

        public Folder(string folderId, string folderName)
        {
            FolderName = folderName;
            FolderId = folderId;
        }
        public List<Folder> SubFolders => _subFolders;

        public string FolderName { get; private set; }
        public string FolderId { get; private set; }
    }
}
