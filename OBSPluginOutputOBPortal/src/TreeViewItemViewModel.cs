using System.Collections.ObjectModel;

namespace OBSPluginOutputOBPortal
{
    /// <summary>
    /// A node of the portal folder tree (ExploreDMSUserControl). With lazy loading the node holds
    /// one placeholder child, so the tree shows an expander; the first expansion removes it and
    /// calls LoadChildren, which asks the portal for the sub folders.
    /// </summary>
    public class TreeViewItemViewModel : PropertyChangedClass
    {
        private static readonly TreeViewItemViewModel DummyChild = new TreeViewItemViewModel();

        private readonly ObservableCollection<TreeViewItemViewModel> _children;
        private readonly TreeViewItemViewModel _parent;
        private bool _isExpanded;
        private bool _isSelected;

        protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool lazyLoadChildren)
        {
            _parent = parent;
            _children = new ObservableCollection<TreeViewItemViewModel>();
            if (lazyLoadChildren)
                _children.Add(DummyChild);
        }

        // The placeholder child.
        private TreeViewItemViewModel()
        {
        }

        public ObservableCollection<TreeViewItemViewModel> Children
        {
            get { return _children; }
        }

        public bool HasDummyChild
        {
            get { return Children.Count == 1 && Children[0] == DummyChild; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
                // Expanding a node opens its parents too.
                if (_isExpanded && _parent != null)
                    _parent.IsExpanded = true;
                if (HasDummyChild)
                {
                    Children.Remove(DummyChild);
                    LoadChildren();
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public TreeViewItemViewModel Parent
        {
            get { return _parent; }
        }

        /// <summary>Fills Children; called on the first expansion of a lazily loaded node.</summary>
        protected virtual void LoadChildren()
        {
        }
    }
}
