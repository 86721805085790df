/*
 * Drives the dialog that creates or edits an index of the current configured model, working on a
 * clone made with Clone(false) while the original is kept in _copiedIndexModel. Index types come
 * from the IndexType enum with translated descriptions, and choosing one updates the model's
 * TypeIndex and the IndexModelVisibility state that controls the form. Saving refuses a name
 * already used by another index, forces barcode indexes to be mandatory, then puts the clone at
 * the original's position in Indexes or appends it. Cancelling or closing the window leaves
 * Indexes unchanged and restores the previous selection, except while the loader in
 * IndexModelVisibility is visible, when closing is refused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using static DRADEZA.EnumModel;
using OPI;

namespace AlveDex
{
    public class IndexViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Private variables...

        /// <summary>
        /// Owner whose CurrentModel.Indexes list is edited on save and whose AccessMode and
        /// SelectedIndex are reset on save or abort.
        /// </summary>
        private readonly ModelConfigurationViewModel _modelConfigurationViewModel;
        private IndexModel _configuredIndexModel = new IndexModel();
        /// <summary>
        /// The index passed to the constructor, null when creating; it decides replace-or-append,
        /// the name-conflict exemption and the selection restored by Abort.
        /// </summary>
        private IndexModel _copiedIndexModel;
        public frmIndex _frmIndex;
        private List<TypeIndexModel> _typesIndex;
        private string _saveMessageError = string.Empty;
        private TypeIndexModel _selectedTypeIndex = new TypeIndexModel();
        /// <summary>
        /// Shared visibility state; its LoaderVisibility is the busy flag read by every CanExecute
        /// method here.
        /// </summary>
        private IndexModelVisibility _indexModelVisibility = new IndexModelVisibility();

        #endregion

        #region Constructor

        public IndexViewModel(frmIndex frmIndex, IndexModel selectedIndex, ModelConfigurationViewModel modelConfigurationViewModel, Grid gridLoading)
        {
            // Broadcasts the visibility state object before anything else is configured.
            Messenger.Default.Send(IndexModelVisibility);

            if (selectedIndex != null)
            {
                // Edits happen on the clone, so the original stays in the list unchanged until
                // save replaces it.
                ConfiguredIndexModel = selectedIndex.Clone(false) as IndexModel;
                _copiedIndexModel = selectedIndex;
            }
            else
            {
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
            }

            _modelConfigurationViewModel = modelConfigurationViewModel;
            _frmIndex = frmIndex;
            _frmIndex.Height = 150;

            // Uses the field, so on creation the fresh IndexModel from the field initializer is
            // the one given the form and broadcast.
            _configuredIndexModel.FrmIndex = _frmIndex;
            Messenger.Default.Send(_configuredIndexModel);
            SaveCommand = new RelayCommand(DoSaveCommand, CanSaveCommand);
            AbortCommand = new RelayCommand(DoAbortCommand, CanAbortCommand);
            DisableControlsCommand = new RelayCommand(DoDisableControlsCommand, CanDisableCommand);
            // Assigning through the property runs its setter, which writes the type into the model
            // and updates visibility for the form.
            SelectedTypeIndex = TypesIndex.FirstOrDefault(e => e.TypeIndex == _configuredIndexModel.TypeIndex);
            _frmIndex.FormClosing -= _frmIndex_FormClosing;
            _frmIndex.FormClosing += _frmIndex_FormClosing;
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Index en cours de configuration
        /// </summary>
        public IndexModel ConfiguredIndexModel
        {
            get { return _configuredIndexModel; }
            set
            {
                if (_configuredIndexModel == value)
                    return;
                _configuredIndexModel = value;
                OnPropertyChanged("ConfiguredIndexModel");
            }
        }

        /// <summary>
        /// Le message d'erreur lié au bouton enregistrer
        /// </summary>
        public string SaveMessageError
        {
            get { return _saveMessageError; }
            set
            {
                if (_saveMessageError == value) return;
                _saveMessageError = value;
                OnPropertyChanged("SaveMessageError");
            }
        }

        /// <summary>
        /// Les types d'index 
        /// </summary>
        public List<TypeIndexModel> TypesIndex
        {
            get
            {
                // Built lazily and rebuilt while empty; if an exception hits the very first enum
                // value, the empty list is retried on the next read.
                if ((_typesIndex == null) || (!_typesIndex.Any()))
                {
                    _typesIndex = new List<TypeIndexModel>();
                    try
                    {
                        foreach (IndexType indexType in Enum.GetValues(typeof(IndexType)))
                        {
                            var fi = typeof(IndexType).GetField(indexType.ToString());

                            // A value without a Description attribute makes da null; the exception
                            // is caught and logged, and the entries added before it are kept.
                            var da = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(fi,
                                typeof(System.ComponentModel.DescriptionAttribute));
                            var indexTypeModel = new TypeIndexModel()
                            {
                                TypeIndex = indexType,
                                DisplayName = I18n._(da.Description)
                            };

                            _typesIndex.Add(indexTypeModel);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error("Une erreur est survenue lors de la récupération des types d'index", GetType(), ex);
                    }
                }

                return _typesIndex;
            }
        }

        /// <summary>
        /// Le type d'index sélectionné
        /// </summary>
        public TypeIndexModel SelectedTypeIndex
        {
            get { return _selectedTypeIndex; }
            set
            {
                if (_selectedTypeIndex == value)
                    return;

                _selectedTypeIndex = value;
                // The change is raised before the model and visibility are updated.
                OnPropertyChanged("SelectedTypeIndex");

                ConfiguredIndexModel.TypeIndex = _selectedTypeIndex.TypeIndex;
                IndexModelVisibility.IsSelectedTabConfig = true;
                // Switches the form to its configuration tab and lets IndexModelVisibility adapt
                // the controls to the chosen type.
                IndexModelVisibility.ChangeIndexModelVisivility(_selectedTypeIndex, _frmIndex);
            }
        }

        public IndexModelVisibility IndexModelVisibility
        {
            get { return _indexModelVisibility; }
            set
            {
                if (_indexModelVisibility == value)
                    return;
                _indexModelVisibility = value;
                OnPropertyChanged("IndexModelVisibility");
            }
        }

        #endregion

        #region Commands...

        #region SaveCommand

        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// Enregistrer l'index.
        /// </summary>
        public void DoSaveCommand()
        {
            try
            {
                // Control l'existence d'un index similaire
                if ((_modelConfigurationViewModel.CurrentModel.Indexes.Count(i => i.Nom == ConfiguredIndexModel.Nom) == 1 && _copiedIndexModel == null) ||
                    (_copiedIndexModel != null && _modelConfigurationViewModel.CurrentModel.Indexes.Count(i => i.Nom == ConfiguredIndexModel.Nom) == 1 && ConfiguredIndexModel.Nom != _copiedIndexModel.Nom))
                {
                    // Conflict when creating and the name exists once, or when editing and the
                    // name was changed to one already used; for example, renaming an index to
                    // "Date" while another index is named "Date" stops here.
                    System.Windows.Forms.MessageBox.Show(I18n._("LADManager.AddNewIndex"),
                                I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                // les index de types code barre sont forcement obligatoires pour être détecté 
                // forcer l'obligatoire comme cela meme si la checkbox est decochée 
                // par defaut il n'y a pas d'autre type d'index à forcer mais si le user en rajoute
                // il ne faut pas oublier d'ajouter le forcage pour que l'enregistrement se déroule 
                // dans de bonnes conditions
                if (ConfiguredIndexModel != null && ConfiguredIndexModel.TypeIndex == IndexType.IndexBarcode)
                {
                    // Runs after the conflict check, so a rejected save leaves IsMandatory as the
                    // user set it.
                    ConfiguredIndexModel.IsMandatory = true;
                }

                //s'il existe déjà un index, le mettre a jour, sinon en creer un
                int index = 0;
                if (_copiedIndexModel != null)
                {
                    // The clone takes the original's position so the order of Indexes is
                    // preserved.
                    index = _modelConfigurationViewModel.CurrentModel.Indexes.IndexOf(_copiedIndexModel);
                    _modelConfigurationViewModel.CurrentModel.Indexes.Remove(_copiedIndexModel);
                    _modelConfigurationViewModel.CurrentModel.Indexes.Insert(index, ConfiguredIndexModel);
                }
                else
                {
                    _modelConfigurationViewModel.CurrentModel.Indexes.Add(ConfiguredIndexModel);
                }

                // Closing raises _frmIndex_FormClosing, which runs Abort when the loader is
                // hidden; the last line then selects the saved clone over the original Abort
                // selected.
                _frmIndex.Close();
                _modelConfigurationViewModel.AccessMode = AccessMode.AccessModeAdd;
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                _modelConfigurationViewModel.SelectedIndex = ConfiguredIndexModel;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Permet de valider ou non le binding sur le bouton sauvegarder
        /// </summary>
        /// <returns>Retourne si oui ou non un index est selectionné</returns>
        public bool CanSaveCommand()
        {
            if (ConfiguredIndexModel != null)
            {
                // Checks run in order Value, Nom, loader; the loader check returns false without
                // changing SaveMessageError, so the last message stays shown.
                if (string.IsNullOrEmpty(ConfiguredIndexModel.Value))
                {
                    SaveMessageError = I18n._("AlveDex.uctIndex.btnEnregistrer.ErrorMessage");
                    return false;
                }
                if (string.IsNullOrEmpty(ConfiguredIndexModel.Nom))
                {
                    SaveMessageError = I18n._("AlveDex.uctIndex.btnEnregistrer.ErrorNameMessage");
                    return false;
                }
                if (IndexModelVisibility.LoaderVisibility == System.Windows.Visibility.Visible)
                {
                    return false;
                }

            }
            // Reached when all checks pass or when ConfiguredIndexModel is null, in which case
            // saving is allowed.
            SaveMessageError = I18n._("btnSave.Text");
            return true;
        }
        #endregion

        #region AbortCommand
        public RelayCommand AbortCommand { get; set; }

        /// <summary>
        ///Annuler les modifications sur l'index.
        /// </summary>
        public void DoAbortCommand()
        {
            try
            {
                _frmIndex.Close();
                Abort();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public bool CanAbortCommand()
        {
            return IndexModelVisibility.LoaderVisibility != System.Windows.Visibility.Visible;
        }
        #endregion
        #region DisableControlsCommand

        public RelayCommand DisableControlsCommand { get; set; }

        /// <summary>
        /// Execute does nothing; only CanDisableCommand matters, returning false while the loader
        /// is visible.
        /// </summary>
        public void DoDisableControlsCommand() { }

        public bool CanDisableCommand()
        {
            return IndexModelVisibility.LoaderVisibility != System.Windows.Visibility.Visible;
        }

        #endregion

        #endregion

        #region Methods...

        /// <summary>
        /// Annuler les modifications sur le model
        /// </summary>
        private void Abort()
        {
            try
            {
                // Indexes is untouched; only the access mode, previews and selection are reset,
                // selecting null when a new index was being created.
                _modelConfigurationViewModel.AccessMode = AccessMode.AccessModeAdd;
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                _modelConfigurationViewModel.SelectedIndex = _copiedIndexModel;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #region Notify Property Changes...

        /// <summary>
        /// Fonction lancée lors la modification d'une valeur de la VM
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The class lists INotifyPropertyChanged itself, so bindings that subscribe through the
        /// interface receive this event rather than the inherited one.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        //Au clic sur la croix de la fenetre
        private void _frmIndex_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Also reached through Close in the save and abort commands; a close is cancelled only
            // while the loader is visible.
            if (CanAbortCommand())
            {
                Abort();
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion
    }
}
