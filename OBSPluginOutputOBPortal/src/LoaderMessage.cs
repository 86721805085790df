/*
 * Bindable busy state: a message, starting empty, and a flag, starting false, each raising
 * PropertyChanged with its own name on every set, even when the value is unchanged.
 */
using GalaSoft.MvvmLight;

namespace OBSPluginOutputOBPortal
{
    public class LoaderMessage : PropertyChangedClass
    {
        string _message = string.Empty;

        public string Message
        {
            get
            {
                return _message;
            }

            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        bool _isbusy;
        public bool IsBusy
        {
            get
            {
                return _isbusy;
            }

            set
            {
                _isbusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
    }
}
