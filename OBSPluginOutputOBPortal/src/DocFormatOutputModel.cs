/*
 * Holds one output format name and the document types offered under it, the top of a format, type
 * and quality tree built with DocTypeOutputModel and DocQualityOutputModel. Setting FormatOutput
 * notifies bound views, but replacing the list raises nothing, so bindings only follow changes
 * made to the existing collection.
 */
using System.Collections.ObjectModel;

namespace OBSPluginOutputOBPortal
{
    public class DocFormatOutputModel : PropertyChangedClass
    {
        private string _formatOutput = null;
        private ObservableCollection<DocTypeOutputModel> _lstDocTypeOutputModel = new ObservableCollection<DocTypeOutputModel>();

        public DocFormatOutputModel()
        {            
        }

        public DocFormatOutputModel(string formatOutput)
        {
            this.FormatOutput = formatOutput;
        }
        
        public string FormatOutput
        {
            get
            {
                return _formatOutput;
            }
            set
            {
                _formatOutput = value;
                OnPropertyChanged("FormatOutput");
            }
        }
        public ObservableCollection<DocTypeOutputModel> LstDocTypeOutputModel
        {
            get
            {
                return _lstDocTypeOutputModel;
            }
            set
            {
                _lstDocTypeOutputModel = value;
            }
        }
    }
}
