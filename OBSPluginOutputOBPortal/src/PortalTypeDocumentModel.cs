/*
 * A portal document type given as an integer id, starting at 0, and a name, starting null. Setting
 * either one raises PropertyChanged with that property's name so bound views refresh.
 */
namespace OBSPluginOutputOBPortal
{
    public class PortalTypeDocumentModel : PropertyChangedClass
    {
        private int _id = 0;
        private string _name = null;

        public PortalTypeDocumentModel()
        {            
        }

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
    }
}
