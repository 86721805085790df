/*
 * Drives the dialog that creates or edits one identifier of the current configured model, working
 * on a clone so the original object is left as it was until save. A test search runs through the
 * BackgroundWorker: DoViewCommand shows the loader, bg_RunWorkerCompleted rejects a Value already
 * used by another identifier, snapshots the model and broadcasts SearchIdentifierZone and
 * DrawIdentifierZones, then UpdateUI hides the loader. A later change to the clone that differs
 * from that snapshot clears the drawn zones and resets ResultZone, which CanSaveCommand checks.
 * Saving writes the clone into Identificateurs at the original's position or appends it, while
 * aborting or closing the window restores the previous selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using OBSPluginConfigurationLAD;
using static DRADEZA.EnumModel;
using OPI;


namespace AlveDex
{
    public class IdentifierViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Private variables...

        /// <summary>
        /// Owner of the identifier list: save edits CurrentModel.Identificateurs, and both save and
        /// abort reset its AccessMode and SelectedIdentifier.
        /// </summary>
        private ModelConfigurationViewModel _modelConfigurationViewModel;
        /// <summary>
        /// The instance passed to the constructor, null when a new identifier is being created; it
        /// decides replace-or-append in DoSaveCommand, is the selection Abort restores, and lets an
        /// unchanged Value pass the duplicate check.
        /// </summary>
        private IdentifierModel _oldIdentifier;
        private frmIdentifier _frmIdentifier;
        private bool _isExpertMode;
        private bool _isCheckedModeZone;
        /// <summary>
        /// Snapshot of the model as of loading or the last accepted search;
        /// IdentifierModelPropertyChanged compares the working copy against it with EstEgale.
        /// </summary>
        private IdentifierModel _tempIdentifierModel = new IdentifierModel();
        /// <summary>
        /// Working copy bound to the view; replaced by a clone in Init when an identifier is being
        /// edited, otherwise this fresh instance is the one saved.
        /// </summary>
        private IdentifierModel _identifierModel = new IdentifierModel();
        /// <summary>
        /// Page mode is the default, so _isCheckedModeZone starts false and the two flags are
        /// always opposite.
        /// </summary>
        private bool _isCheckedModePage = true;
        /// <summary>
        /// Acts as the busy flag: Visible from DoViewCommand until UpdateUI, and every Can method
        /// returns false while it is Visible.
        /// </summary>
        private Visibility _loaderVisibility = Visibility.Collapsed;
        private string _toolTipSave;
        private string _toolTipView;
        private bool _disableControl;
        /// <summary>
        /// Runs the test search; its DoWork only shows the loader and pauses, and the real work
        /// happens in RunWorkerCompleted.
        /// </summary>
        private BackgroundWorker _backgroundWorker = new BackgroundWorker();


        #endregion

        #region Constructor

        public IdentifierViewModel(frmIdentifier frmIdentifier, IdentifierModel identifierModel, ModelConfigurationViewModel modelConfigurationModel)
        {
            // Init must run first because it swaps IdentifierModel for the clone; subscribing
            // afterwards attaches the handler to the object actually edited and keeps the mode
            // settings applied in Init from clearing zones.
            Init(frmIdentifier, identifierModel, modelConfigurationModel);
            IdentifierModel.PropertyChanged += IdentifierModelPropertyChanged;
            IdentifierModel.frmIdentifier = frmIdentifier;
            //Envoi du nouveau identificateur afin de le positionner sur les previews de la documentPreviewViewModel
            Messenger.Default.Send<IdentifierModel, OBSPluginConfigurationLAD.uctDocumentPreview>(IdentifierModel);
            // With no identifier to edit, previews are cleared of zones left by a previous edit.
            if (identifierModel == null)
            {
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
            }
            // Removing each handler before adding it keeps exactly one subscription per event.
            _backgroundWorker.DoWork -= bg_DoWork;
            _backgroundWorker.DoWork += bg_DoWork;
            _backgroundWorker.RunWorkerCompleted -= bg_RunWorkerCompleted;
            _backgroundWorker.RunWorkerCompleted += bg_RunWorkerCompleted;
            // Hooks the window's close button so closing is refused while a search runs and
            // otherwise behaves like abort.
            _frmIdentifier.FormClosing -= _frmIdentifier_FormClosing;
            _frmIdentifier.FormClosing += _frmIdentifier_FormClosing;
        }


        #endregion

        #region Properties...

        public IdentifierModel IdentifierModel
        {
            get { return _identifierModel; }
            set
            {
                if (_identifierModel == value) return;
                _identifierModel = value;
                OnPropertyChanged("IdentifierModel");
            }
        }

        public bool IsExpertMode
        {
            get { return _isExpertMode; }
            set
            {
                if (_isExpertMode == value) return;
                _isExpertMode = value;
                // Turning expert mode on clears KeyWord and turning it off clears Regex, so only
                // the criterion of the active mode keeps a value.
                if (_isExpertMode)
                {
                    IdentifierModel.KeyWord = string.Empty;
                }
                else
                {
                    IdentifierModel.Regex = string.Empty;
                }
                OnPropertyChanged("IsExpertMode");
                // IsExpertModeInverter is derived from IsExpertMode and has no setter, so its
                // change is raised here.
                OnPropertyChanged("IsExpertModeInverter");
            }
        }

        public bool IsExpertModeInverter
        {
            get { return !IsExpertMode; }
        }

        public bool IsCheckedModePage
        {
            get { return _isCheckedModePage; }
            set
            {
                // Ignored while the loader is visible, so the search mode cannot change during a
                // running search.
                if (_isCheckedModePage == value || LoaderVisibility == Visibility.Visible) return;
                _isCheckedModePage = value;
                if (_isCheckedModePage)
                {
                    IdentifierModel.SearchMode = SearchMode.SearchModePage;
                    // Page mode searches the whole page, so any previously chosen zone is dropped;
                    // zone mode keeps SearchZone.
                    IdentifierModel.SearchZone = null;
                }
                else
                {
                    IdentifierModel.SearchMode = SearchMode.SearchModeZone;
                }
                // The two flags drive each other: setting page true sets zone false, whose setter
                // sets page to true again and returns at the equality check, so the recursion
                // stops after one step.
                IsCheckedModeZone = !_isCheckedModePage;
                OnPropertyChanged("IsCheckedModePage");
            }
        }

        public bool IsCheckedModeZone
        {
            get { return _isCheckedModeZone; }
            set
            {
                if (_isCheckedModeZone == value || LoaderVisibility == Visibility.Visible) return;
                _isCheckedModeZone = value;
                // Mirrors IsCheckedModePage; the model's SearchMode is updated only inside that
                // setter.
                IsCheckedModePage = !_isCheckedModeZone;
                OnPropertyChanged("IsCheckedModeZone");
            }
        }

        /// <summary>
        /// Tooltip du boutton sauvegarder
        /// </summary>
        public string ToolTipSave
        {
            get { return _toolTipSave; }
            set
            {
                if (_toolTipSave == value)
                    return;
                _toolTipSave = value;
                OnPropertyChanged("ToolTipSave");
            }
        }

        /// <summary>
        /// Tooltip boutton valider zone
        /// </summary>
        public string ToolTipView
        {
            get { return _toolTipView; }
            set
            {
                if (_toolTipView == value)
                    return;
                _toolTipView = value;
                OnPropertyChanged("ToolTipView");
            }
        }
        
        /// <summary>
        /// Bound to the loader in the view; the mode setters and all commands read it to block
        /// edits during a search.
        /// </summary>
        public Visibility LoaderVisibility
        {
            get
            {
                return _loaderVisibility;
            }
            set
            {
                if (_loaderVisibility == value) return;
                _loaderVisibility = value;
                OnPropertyChanged("LoaderVisibility");
            }
        }

        public bool DisableControl
        {
            get
            {
                return _disableControl;
            }
            set
            {
                // Unlike the other setters there is no equality check, so every assignment raises
                // the notification.
                _disableControl = value;
                OnPropertyChanged("DisableControl");
            }
        }

        #endregion

        #region Commands...


        #region DisableControlsCommand

        public RelayCommand DisableControlsCommand { get; set; }

        /// <summary>
        /// Execute does nothing; only CanDisableCommand matters, returning false while the loader
        /// is visible.
        /// </summary>
        public void DoDisableControlsCommand() { }

        public bool CanDisableCommand()
        {
            return LoaderVisibility != Visibility.Visible;
        }

        #endregion

        #region SaveCommand

        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// Enregistrer l'identificateur.
        /// </summary>
        public void DoSaveCommand()
        {
            try
            {
                //s'il existe déjà un identifiant, le mettre a jour, sinon
                //en creer un
                int index = 0;
                // Editing: the clone takes the original's position in the list; creating: it is
                // appended at the end.
                if (_oldIdentifier != null)
                {
                    index = _modelConfigurationViewModel.CurrentModel.Identificateurs.IndexOf(_oldIdentifier);
                    _modelConfigurationViewModel.CurrentModel.Identificateurs.Remove(_oldIdentifier);
                    _modelConfigurationViewModel.CurrentModel.Identificateurs.Insert(index, IdentifierModel);
                }
                else
                {
                    _modelConfigurationViewModel.CurrentModel.Identificateurs.Add(IdentifierModel);
                }

                // ferme la fenetre
                _frmIdentifier.Close();
                _modelConfigurationViewModel.AccessMode = AccessMode.AccessModeAdd;
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                //Désabonne le viewModel du modèle de l'identificateur
                IdentifierModel.PropertyChanged -= IdentifierModelPropertyChanged;
                _modelConfigurationViewModel.SelectedIdentifier = IdentifierModel;

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Permet de valider ou non le binding sur le bouton sauvegarder
        /// </summary>
        /// <returns>Retourne si oui ou non un identifiant est selectionné</returns>
        public bool CanSaveCommand()
        {
            // ResultZone is filled by the test search and reset by IdentifierModelPropertyChanged,
            // so saving needs a search done after the last edit.
            bool isResultZoneEmptyOrNull = DRADEZA.Zone.IsNullOrEmpty(IdentifierModel.ResultZone);

            var canSave = !isResultZoneEmptyOrNull && LoaderVisibility != Visibility.Visible;
            // Side effect of the CanExecute check: the save button tooltip shows why saving is
            // refused, or the plain save label.
            ToolTipSave = !canSave ? I18n._("AlveDex.uctIdentifier.btnEnregistrer.ErrorMessage") : I18n._("btnSave.Text");

            return canSave;
        }
        #endregion

        #region AbortCommand
        public RelayCommand AbortCommand { get; set; }

        /// <summary>
        ///Annuler les modifications sur l'indentifiant.
        /// </summary>
        public void DoAbortCommand()
        {
            try
            {
                _frmIdentifier.Close();
                Abort();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public bool CanAbort()
        {
            return LoaderVisibility != Visibility.Visible;
        }
        #endregion

        #region ViewCommand
        public RelayCommand ViewCommand { get; set; }

        /// <summary>
        /// Parcourir les zones avec la valeur du ou des mots actuellement saisie.
        /// </summary>
        public void DoViewCommand()
        {
            // RunWorkerAsync throws if the worker is already busy. The disabled state of the
            // command while the loader is visible is what prevents a second start, so the loader
            // is shown here, on the UI thread, before the worker starts.
            LoaderVisibility = Visibility.Visible;
            // The worker reports back in bg_RunWorkerCompleted, which performs the duplicate check
            // and sends the search messages.
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Permet de valider ou non le binding sur le bouton valider zone
        /// </summary>
        /// <returns>Retourne si oui ou non il y a un keyword sélectionné</returns>
        public bool CanViewCommand()
        {
            // Tooltip precedence: an error for the active mode is set first and replaced by the
            // success text only if canDo holds; if the loader alone blocks, the previous tooltip
            // remains.
            if (string.IsNullOrEmpty(IdentifierModel.KeyWord) && !IsExpertMode)
            {
                ToolTipView = I18n._("AlveDex.SimulateErrorMessageKeyword");
            }

            if (IsExpertMode && string.IsNullOrEmpty(IdentifierModel.Regex))
            {
                ToolTipView = I18n._("AlveDex.SimulateErrorMessageRegex");
            }

            // Enabled with a non-empty KeyWord, or in expert mode with a non-empty Regex, and
            // never while searching; for example expert mode with Regex "^A" and the loader
            // collapsed gives true.
            var canDo = ((!string.IsNullOrEmpty(IdentifierModel.KeyWord)) || (IsExpertMode && !string.IsNullOrEmpty(IdentifierModel.Regex))) && LoaderVisibility != Visibility.Visible;
            if (canDo)
            {
                ToolTipView = I18n._("AlveDex.SimulateResult");
            }

            return canDo;
        }
        #endregion

        #endregion

        #region Methods...

        /// <summary>
        /// Initialiser l'état de l'UI de la vue
        /// </summary>
        /// <param name="frmIdentifier"></param>
        /// <param name="identifierModel"></param>
        /// <param name="modelConfigurationViewModel"></param>
        private void Init(frmIdentifier frmIdentifier, IdentifierModel identifierModel, ModelConfigurationViewModel modelConfigurationViewModel)
        {
            // Commands are created before any state is set so the view can bind to them.
            SaveCommand = new RelayCommand(DoSaveCommand, CanSaveCommand);
            AbortCommand = new RelayCommand(DoAbortCommand, CanAbort);
            ViewCommand = new RelayCommand(DoViewCommand, CanViewCommand);
            // Sent to uctDocumentPreview recipients only, through MVVM Light's target-type
            // overload of Send.
            Messenger.Default.Send<IdentifierViewModel, OBSPluginConfigurationLAD.uctDocumentPreview>(this);
            DisableControlsCommand = new RelayCommand(DoDisableControlsCommand, CanDisableCommand);
            // A null argument leaves the field as it is.
            if (modelConfigurationViewModel != null)
            { _modelConfigurationViewModel = modelConfigurationViewModel; }
            _frmIdentifier = frmIdentifier;
            _oldIdentifier = identifierModel;
            if (identifierModel != null)
            {
                // Two separate clones: the working copy bound to the view and the snapshot it is
                // compared with, so edits to one never affect the other.
                IdentifierModel = identifierModel.Clone() as IdentifierModel;
                _tempIdentifierModel = identifierModel.Clone() as IdentifierModel;

                if (IdentifierModel != null)
                {
                    // Since _isCheckedModePage starts true, the page case changes nothing; the
                    // zone case sets zone true, which sets page false and SearchMode to
                    // SearchModeZone.
                    if (IdentifierModel.SearchMode == SearchMode.SearchModePage)
                    {
                        IsCheckedModePage = true;
                    }
                    else
                    {
                        IsCheckedModeZone = true;
                    }
                    // Going from false to true here clears KeyWord through the IsExpertMode
                    // setter; a false value leaves both criteria untouched.
                    IsExpertMode = IdentifierModel.IsExpertMode;
                }
            }
        }

        private void UpdateUI()
        {
            // Ends the busy state so commands and mode switches are enabled again, then gives
            // focus back to the identifier window.
            LoaderVisibility = Visibility.Collapsed;
            if (_frmIdentifier != null)
            {
                _frmIdentifier.Focus();
            }
        }

        /// <summary>
        /// Leaves Identificateurs unchanged; it clears previews, resets the access mode, detaches
        /// the change handler and selects the original identifier again, which is null for a new
        /// one.
        /// </summary>
        private void Abort()
        {
            try
            {
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                _modelConfigurationViewModel.AccessMode = AccessMode.AccessModeAdd;
                IdentifierModel.PropertyChanged -= IdentifierModelPropertyChanged;
                _modelConfigurationViewModel.SelectedIdentifier = _oldIdentifier;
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
        /// Because the class lists INotifyPropertyChanged itself and declares its own event,
        /// bindings that subscribe through the interface receive this event rather than the one
        /// inherited from ViewModelBase.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Events

        /// <summary>
        /// Met à jour l'affichage dans la fenetre des identifiants à chaque modification
        /// </summary>
        /// <param name="sender">Objet Model</param>
        /// <param name="e">Sender</param>
        private void IdentifierModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // si le model a changé alors effacer toutes les zones affichées
            if (IdentifierModel != null && !IdentifierModel.EstEgale(_tempIdentifierModel))
            {
                // Once the model differs from the last searched snapshot, the drawn results no
                // longer match, so previews are cleared and the search zone redrawn.
                Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));

                Messenger.Default.Send(new NotificationMessage("DrawSearchZone"));
                // An empty result zone forces a new test search before CanSaveCommand can allow
                // saving.
                IdentifierModel.ResultZone = new DRADEZA.Zone();
            }
        }

        /// <summary>
        /// Afficher le loader pendant la recherche
        /// </summary>
        private void bg_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only shows the loader and waits 500 ms before completion; the duplicate check and
            // search messages follow in bg_RunWorkerCompleted.
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                LoaderVisibility = Visibility.Visible;
                Thread.Sleep(500);
            }));
        }


        /// <summary>
        /// Rechercher la zone de l'identifiant correspondant
        /// </summary>
        private void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Counts identifiers of the current model sharing this Value; only a count of
                // exactly one is treated as a conflict.
                int identifierValue = _modelConfigurationViewModel.CurrentModel.Identificateurs.Count(
                    i => i.Value == IdentifierModel.Value);

                // Control l'existence d'un index similaire
                if ((identifierValue == 1 && _oldIdentifier == null) || (identifierValue == 1 && _oldIdentifier != null && IdentifierModel.Value != _oldIdentifier.Value))
                {
                    // Conflict when creating and the Value exists once, or when editing and the
                    // Value was changed to one already used; for example, editing an identifier
                    // while keeping its own Value "X" passes even though the count is 1.
                    UpdateUI();
                    System.Windows.Forms.MessageBox.Show(I18n._("AlveDex.IdentifierViewModel.addNewIdentifier.msg"),
                        I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                // The snapshot taken before searching becomes the reference for detecting later
                // edits in IdentifierModelPropertyChanged.
                _tempIdentifierModel = IdentifierModel.Clone() as IdentifierModel;
                // The search is requested before drawing, so the drawn zones reflect that search.
                Messenger.Default.Send(new NotificationMessage("SearchIdentifierZone"));
                Messenger.Default.Send(new NotificationMessage("DrawIdentifierZones"));

            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            // Reached after success or a logged exception; the conflict path has already called
            // UpdateUI before returning.
            UpdateUI();
        }

        //Au clic sur la croix de la fenetre
        private void _frmIdentifier_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Also reached when DoSaveCommand or DoAbortCommand calls Close; a close is cancelled
            // only while a search is running.
            if (CanAbort())
            {
                Abort();
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
