using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DRADEZA;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// An entry of the list of LAD models: its id, the name shown and the path of its XML file
    /// (MODELS_PATH\&lt;id&gt;\&lt;name&gt;.xml; null until a new model gets its sample document).
    /// </summary>
    public class ConfiguredModel : PropertyChangedClass, ICloneable
    {
        private string _id;
        private string _displayName;
        private string _fullPath;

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

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName == value) return;
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public string FullPath
        {
            get { return _fullPath; }
            set
            {
                if (_fullPath == value) return;
                _fullPath = value;
                OnPropertyChanged("FullPath");
            }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// The models saved under OBSConst.MODELS_PATH, read afresh at each call (one folder per
        /// model id, holding the model's XML file and its sample document), sorted by name.
        /// </summary>
        public static ObservableCollection<ConfiguredModel> ConfiguredModels
        {
            get
            {
                ObservableCollection<ConfiguredModel> models = new ObservableCollection<ConfiguredModel>();
                try
                {
                    if (!Directory.Exists(OBSConst.MODELS_PATH))
                        return models;
                    foreach (DirectoryInfo folder in new DirectoryInfo(OBSConst.MODELS_PATH).GetDirectories())
                    {
                        foreach (FileInfo file in folder.GetFiles("*.xml"))
                        {
                            Model model = null;
                            try
                            {
                                model = ObjectXMLSerializer<Model>.Load(file.FullName);
                            }
                            catch (Exception)
                            {
                            }
                            if (model == null || string.IsNullOrEmpty(model.Id) || models.Any(m => m.Id == model.Id))
                                continue;
                            models.Add(new ConfiguredModel { Id = model.Id, DisplayName = model.Name, FullPath = file.FullName });
                        }
                    }
                    return new ObservableCollection<ConfiguredModel>(models.OrderBy(m => m.DisplayName, StringComparer.CurrentCultureIgnoreCase));
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", typeof(ConfiguredModel), ex);
                }
                return models;
            }
        }
    }
}
