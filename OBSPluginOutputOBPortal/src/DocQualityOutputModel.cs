/*
 * Leaf of the format, type and quality tree: one quality string that raises
 * PropertyChanged("Quality") each time it is set.
 */
namespace OBSPluginOutputOBPortal
{
    public class DocQualityOutputModel : PropertyChangedClass
    {
        private string _quality = null;

        public DocQualityOutputModel()
        {            
        }

        public string Quality
        {
            get
            {
                return _quality;
            }
            set
            {
                _quality = value;
                OnPropertyChanged("Quality");
            }
        }
    }
}
