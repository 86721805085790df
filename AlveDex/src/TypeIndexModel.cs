/*
 * Pairs a display text with an IndexType value, raising OnPropertyChanged for either property only
 * when the assigned value differs from the stored one.
 */
using static DRADEZA.EnumModel;

namespace AlveDex
{
    public class TypeIndexModel : PropertyChangedClass
    {
        private string _displayName;
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        private IndexType _typeIndex;

        /// <summary>
        /// The enum is compared by value, so reassigning the same index type sends no notification.
        /// </summary>
        public IndexType TypeIndex
        {
            get
            {
                return _typeIndex;
            }
            set
            {
                if (_typeIndex != value)
                {
                    _typeIndex = value;
                    OnPropertyChanged("TypeIndex");
                }
            }
        }
    }
}
