/*
 * Holds the top-level folder nodes for the root-folder picker, wrapping each given Folder as a
 * parentless FolderViewModel that shares one DmsManager; the collection is fixed at construction.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace OBSPluginOutputOBPortal
{
    public class RootFolderViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private readonly ReadOnlyCollection<FolderViewModel> _folders;

        public RootFolderViewModel(List<Folder> folders, DmsManager dmsManager)
        {
            _folders = new ReadOnlyCollection<FolderViewModel>(folders.Select(folder => new FolderViewModel(folder, null, dmsManager)).ToList());
        }

        public ReadOnlyCollection<FolderViewModel> Folders
        {
            get { return _folders; }
        }
    }
}
