namespace AlveDex
{
    /// <summary>
    /// One choice of the decimal and thousands separator lists of a decimal LAD index: the text
    /// shown, the value stored in the index's options, and whether it can be chosen (a
    /// separator taken by one list is greyed out in the other).
    /// </summary>
    public class DecimalSeparatorModel : PropertyChangedClass
    {
        private string _displayValue;
        private string _value;
        private bool _isEnabled = true;

        public string DisplayValue
        {
            get { return _displayValue; }
            set
            {
                if (_displayValue == value) return;
                _displayValue = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public override string ToString()
        {
            return DisplayValue;
        }
    }
}
