/*
 * Three bindable Visibility values, named for varchar, date and decimal options, start collapsed
 * and raise PropertyChanged when set.
 */
using System.Windows;

namespace AlveDex
{
    public class OptionIndexVisibilityModel : PropertyChangedClass
    {
        #region Attributs

        private Visibility _optionVarcharVisibility = Visibility.Collapsed;
        private Visibility _optionDateVisibility = Visibility.Collapsed;
        private Visibility _optionDecimalVisibility = Visibility.Collapsed;
        #endregion

        #region Properties

        public Visibility OptionVarcharVisibility
        {
            get { return _optionVarcharVisibility; }
            set 
            {
                if (_optionVarcharVisibility == value) return;
                _optionVarcharVisibility = value;
                OnPropertyChanged("OptionVarcharVisibility");
            }
        }

        public Visibility OptionDateVisibility
        {
            get { return _optionDateVisibility; }
            set 
            {
                // Unlike the other two setters, this one has no equality check, so assigning the
                // current value still raises PropertyChanged.
                _optionDateVisibility = value;
                OnPropertyChanged("OptionDateVisibility");
            }
        }

        public Visibility OptionDecimalVisibility
        {
            get { return _optionDecimalVisibility; }
            set 
            {
                if (_optionDecimalVisibility == value) return;
                _optionDecimalVisibility = value;
                OnPropertyChanged("OptionDecimalVisibility");
            }
        }
        #endregion
    }
}
