/*
 * Pairs the portal indexes offered for choice with the one currently selected. The selection
 * starts as a new empty PortalIndexModel rather than null, so bindings can read its properties
 * before anything is chosen. Changing the selection notifies views, while replacing the list
 * raises nothing.
 */
using System.Collections.ObjectModel;

namespace OBSPluginOutputOBPortal
{
    public class ListPortalIndexModel : PropertyChangedClass
    {

        private ObservableCollection<PortalIndexModel> _lstPortalIndexModel = new ObservableCollection<PortalIndexModel>();
        private PortalIndexModel _selectedPortalIndexModel = new PortalIndexModel();

        public ListPortalIndexModel()
        {
        }

        public ObservableCollection<PortalIndexModel> LstPortalIndexModel
        {
            get
            {
                return _lstPortalIndexModel;
            }
            set
            {
                _lstPortalIndexModel = value;
            }
        }

        public PortalIndexModel SelectedPortalIndexModel
        {
            get
            {
                return _selectedPortalIndexModel;
            }
            set
            {
                _selectedPortalIndexModel = value;
                OnPropertyChanged("SelectedPortalIndexModel");
            }
        }
    }
}
