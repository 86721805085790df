/*
 * Drives the dialog that names a new configured model or renames an existing one, editing a clone
 * so the original keeps its name until save. Saving rejects any display name already present in
 * the owner's ConfiguredModels, comparing exactly with string equality. A rename writes the new
 * name into the original, moves its stored FullPath to the same folder with the new name plus
 * ".xml" and updates the current model's Nom; a creation gets a new GUID id, is added to the list
 * and becomes the selected model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using OPI;

namespace AlveDex
{
    public class ModelNameViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Private variables...

        /// <summary>
        /// The model being renamed, or null when a new model is being created; this choice decides
        /// the branches of save and CanSaveCommand.
        /// </summary>
        private ConfiguredModel _oldConfiguredModel;
        private ConfiguredModel _configuredModel;
        private readonly frmModelName _frmModelName;
        private readonly ModelConfigurationViewModel _modelConfigurationViewModel;

        #endregion

        #region Constructor

        public ModelNameViewModel(frmModelName frmModelName, ConfiguredModel model, ModelConfigurationViewModel modelConfigurationViewModel)
        {
            _frmModelName = frmModelName;
            _modelConfigurationViewModel = modelConfigurationViewModel;

            if (model != null)
            {
                _oldConfiguredModel = model;
                // The clone receives the typed name, so cancelling leaves the original's name
                // unchanged.
                ConfiguredModel = model.Clone() as ConfiguredModel;
            }
            else
            {
                _oldConfiguredModel = null;
                ConfiguredModel = new ConfiguredModel();
            }

            SaveCommand = new RelayCommand(DoSaveCommand, CanSaveCommand);
            AbortCommand = new RelayCommand(DoAbortCommand);
        }


        #endregion

        #region Properties

        /// <summary>
        /// Le modèle en cours de nommage
        /// </summary>
        public ConfiguredModel ConfiguredModel
        {
            get { return _configuredModel; }
            set
            {
                if (_configuredModel == value)
                    return;
                _configuredModel = value;
                OnPropertyChanged("ConfiguredModel");
            }
        }

        #endregion

        #region Commands...

        #region SaveCommand

        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// Enregistrer le nom du modèle, ou créer le modèle s'il n'existe pas encore.
        /// </summary>
        public void DoSaveCommand()
        {
            try
            {

                ObservableCollection<ConfiguredModel> configuredModels = _modelConfigurationViewModel.ConfiguredModels;
                // Exact, case-sensitive match; "Invoices" blocks "Invoices" but not "invoices". On
                // rename the original's own name cannot match here because CanSaveCommand requires
                // a different name.
                var index = configuredModels.IndexOf(configuredModels.Where(m => m.DisplayName == ConfiguredModel.DisplayName).FirstOrDefault());
                if (index > -1)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(I18n._("LADManager.msg.ExistModel"), configuredModels[index].DisplayName),
                            I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                if (_oldConfiguredModel != null)
                {
                    _oldConfiguredModel.DisplayName = ConfiguredModel.DisplayName;
                    if (_oldConfiguredModel.FullPath != null)
                    {
                        // Only the stored path string changes: "models\A.xml" renamed to "B"
                        // becomes "models\B.xml"; no file is touched in this code.
                        _oldConfiguredModel.FullPath = Path.Combine(Path.GetDirectoryName(_oldConfiguredModel.FullPath), ConfiguredModel.DisplayName + ".xml");
                    }

                    if (_modelConfigurationViewModel.CurrentModel != null)
                    {
                        // Keeps the name of the current model in step with the new display name
                        // whenever a current model exists.
                        _modelConfigurationViewModel.CurrentModel.Nom = ConfiguredModel.DisplayName;
                    }
                }
                else
                {
                    // A fresh GUID string gives the new model an id independent of its display
                    // name.
                    ConfiguredModel.Id = Guid.NewGuid().ToString();
                    _modelConfigurationViewModel.ConfiguredModels.Add(ConfiguredModel);
                    _modelConfigurationViewModel.SelectedConfiguredModel = ConfiguredModel;
                }
                _frmModelName.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Permet de valider ou non le binding sur le bouton sauvegarder
        /// </summary>
        /// <returns>Retourne si oui ou non les champs sont remplis assez</returns>
        public bool CanSaveCommand()
        {
            if (_oldConfiguredModel != null)
            {
                // A rename is allowed only to a non-empty name different from the current one.
                return !string.IsNullOrEmpty(ConfiguredModel.DisplayName) && _oldConfiguredModel.DisplayName != ConfiguredModel.DisplayName;
            }
            else
            {
                return ConfiguredModel != null && !string.IsNullOrEmpty(ConfiguredModel.DisplayName);
            }
        }

        #endregion

        #region AbortCommand
        public RelayCommand AbortCommand { get; set; }

        /// <summary>
        ///Annuler les modifications sur le nom du modèle.
        /// </summary>
        public void DoAbortCommand()
        {
            try
            {
                // Cancelling resets the owner's IsNewModel flag before the window closes.
                _modelConfigurationViewModel.IsNewModel = false;
                _frmModelName.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        #endregion

        #endregion

        #region Methods...

        #region Notify Property Changes...

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion
    }
}
