using System;
using System.Collections.ObjectModel;
using System.Linq;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// The LAD model being configured: its id, name, sample document (and that document's
    /// resolution), its identifiers and its indexes. Saved through DRADEZA.Model.
    /// </summary>
    public class ConfigurationModel : PropertyChangedClass, ICloneable
    {
        private string _id = string.Empty;
        private string _nom = string.Empty;
        private string _documentPath = string.Empty;
        private int _xResolution;
        private int _yResolution;
        private ObservableCollection<IdentifierModel> _identificateurs = new ObservableCollection<IdentifierModel>();
        private ObservableCollection<IndexModel> _indexes = new ObservableCollection<IndexModel>();

        public string Id
        {
            get { return _id; }
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Nom
        {
            get { return _nom; }
            set
            {
                if (_nom == value) return;
                _nom = value;
                OnPropertyChanged("Nom");
            }
        }

        /// <summary>Full path of the sample document (the stored model keeps its file name only).</summary>
        public string DocumentPath
        {
            get { return _documentPath; }
            set
            {
                if (_documentPath == value) return;
                _documentPath = value;
                OnPropertyChanged("DocumentPath");
            }
        }

        public int XResolution
        {
            get { return _xResolution; }
            set
            {
                if (_xResolution == value) return;
                _xResolution = value;
                OnPropertyChanged("XResolution");
            }
        }

        public int YResolution
        {
            get { return _yResolution; }
            set
            {
                if (_yResolution == value) return;
                _yResolution = value;
                OnPropertyChanged("YResolution");
            }
        }

        public ObservableCollection<IdentifierModel> Identificateurs
        {
            get { return _identificateurs; }
            set
            {
                _identificateurs = value;
                OnPropertyChanged("Identificateurs");
            }
        }

        public ObservableCollection<IndexModel> Indexes
        {
            get { return _indexes; }
            set
            {
                _indexes = value;
                OnPropertyChanged("Indexes");
            }
        }

        /// <summary>A shallow copy: the caller gives it its own identifier and index lists.</summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Same model with the same document, identifiers and indexes (in order): false means
        /// there are unsaved edits.
        /// </summary>
        public bool Equals(ConfigurationModel model)
        {
            try
            {
                return model != null
                    && model.Id == Id
                    && model.Nom == Nom
                    && model.DocumentPath == DocumentPath
                    && model.Identificateurs.Count == Identificateurs.Count
                    && model.Indexes.Count == Indexes.Count
                    && model.Identificateurs.Zip(Identificateurs, (a, b) => a.Equals(b)).All(same => same)
                    && model.Indexes.Zip(Indexes, (a, b) => a.Equals(b)).All(same => same);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }
    }
}
