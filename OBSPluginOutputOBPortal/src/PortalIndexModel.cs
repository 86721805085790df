/*
 * Bindable description of one portal-side index: name, index type, mandatory flag, portal id and
 * enabled flag. Each setter raises PropertyChanged with its property's own name and does not check
 * whether the value changed.
 */
namespace OBSPluginOutputOBPortal
{
    public class PortalIndexModel : PropertyChangedClass
    {
        #region Property

        private string _name;
        private string _typeIndex;
        private bool _isMandatory;
        private int _idIndexPortal;
        /// <summary>
        /// Starts true, unlike the other fields, so a new index stays enabled until a caller turns
        /// it off.
        /// </summary>
        private bool _isEnabled = true;

        #endregion Property

        #region Public Property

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

        /// <summary>
        /// The type is exposed as TypeIndex here but as Type on OBSIndexModel, so a binding path
        /// written for one class does not resolve on the other.
        /// </summary>
        public string TypeIndex
        {
            get
            {
                return _typeIndex;
            }
            set
            {
                _typeIndex = value;
                OnPropertyChanged("TypeIndex");
            }
        }

        public bool IsMandatory
        {
            get
            {
                return _isMandatory;
            }
            set
            {
                _isMandatory = value;
                OnPropertyChanged("IsMandatory");
            }
        }

        public int IdIndexPortal
        {
            get
            {
                return _idIndexPortal;
            }
            set
            {
                _idIndexPortal = value;
                OnPropertyChanged("IdIndexPortal");
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        #endregion Public Property
    }
}
