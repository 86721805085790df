/*
 * Middle level of the format, type and quality tree: one document type name plus the qualities
 * offered for it. Type raises a change notification when set. The quality list starts empty, and
 * its setter swaps the instance without any event, so views only see item changes made on the
 * existing collection.
 */
using System;
using System.Collections.ObjectModel;

namespace OBSPluginOutputOBPortal
{
    public class DocTypeOutputModel : PropertyChangedClass
    {
        private string _type = null;
        private ObservableCollection<DocQualityOutputModel> _lstDocQualityOutputModel = new ObservableCollection<DocQualityOutputModel>();

        public DocTypeOutputModel()
        {            
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }
        public ObservableCollection<DocQualityOutputModel> LstDocQualityOutputModel
        {
            get
            {
                return _lstDocQualityOutputModel;
            }
            set
            {
                _lstDocQualityOutputModel = value;
            }
        }
    }
}
