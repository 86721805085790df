/*
 * Backs the model configuration form: it lists configured models, loads the selected one from its
 * XML file into an editable ConfigurationModel, and writes it back on save. Loading and saving
 * each take a deep snapshot of the edited model, and comparing the live model with that snapshot
 * is how unsaved changes are detected when the selection changes or the form closes. Commands open
 * child forms for identifiers and indexes, copy a PDF or TIFF sample document into the model's
 * folder, and delete models together with their folders. The document preview control is driven
 * only through Messenger notifications such as LoadDocument, UnloadDocument and the zone drawing
 * messages. Closing the form runs through the FormClosing handler, which can cancel the close
 * after asking the user.
 */
using CommonControls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using static DRADEZA.EnumModel;
using OBSPluginConfigurationLAD;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using OPI;

namespace AlveDex
{
    /// <summary>
    /// Raises its own PropertyChanged event through the OnPropertyChanged helpers at the end of the
    /// class, and hooks itself to the owning form's Shown and FormClosing events in the
    /// constructor.
    /// </summary>
    public class ModelConfigurationViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by Abort and read by the FormClosing handler; it is false only after the user
        /// refuses to discard unsaved changes, which keeps the form open.
        /// </summary>
        private bool _canCloseForm = true;
        /// <summary>
        /// Clone of the selection as it was before each assignment to SelectedConfiguredModel; used
        /// to compare Ids and to revert the selection when the user refuses to leave it. It is
        /// cleared when a new model is aborted or a model is deleted.
        /// </summary>
        private ConfiguredModel _previousSelectedConfiguredModel;
        /// <summary>
        /// Deep snapshot of CurrentModel taken after each load, save or abort; a difference from
        /// CurrentModel, found through Equals, means there are unsaved edits, and Abort restores
        /// CurrentModel from it.
        /// </summary>
        private ConfigurationModel _oldSelectedConfigurationModel;

        /// <summary>
        /// Set to true in the SelectedConfiguredModel setter when the user answers No to leaving a
        /// model with unsaved changes.
        /// </summary>
        public bool KeepOldSelectedModel = false;
        /// <summary>
        /// True from AddNewModel until the new model is saved, aborted or deleted, or until
        /// DoEditModelCommand finds its file on disk; it changes how LoadFileForModel builds paths,
        /// whether Abort prompts, and which success message is shown.
        /// </summary>
        public bool IsNewModel = false;
        private frmIdentifier _frmIdentifier;
        private frmIndex _frmIndex;
        private frmModelName _frmModelName;
        /// <summary>
        /// True while an identifier or index form is open; the FormClosed handlers reset it, and
        /// while it is true the main form refuses to close.
        /// </summary>
        public bool ChildWindowDisplayed = false;
        /// <summary>
        /// Filled by WorkflowAPI.IsModelUsed and inserted into the in-use and save messages.
        /// </summary>
        string workflowsNames;
        private frmModel _frmModel;
        #region Properties

        private DRADEZA.EnumModel.AccessMode _accessMode;

        /// <summary>
        /// Has no field of its own, so the AccessMode setter raises its change notification; the
        /// add and edit commands in this class set AccessMode to New, which makes this false.
        /// </summary>
        public bool IsConfigurationEnabled
        {
            get { return  AccessMode == DRADEZA.EnumModel.AccessMode.Modify;}
        }

        public DRADEZA.EnumModel.AccessMode AccessMode
        {
            get { return _accessMode; }
            set 
            {
                _accessMode = value;
                OnPropertyChanged("IsConfigurationEnabled");
            }
        }

        /// <summary>
        /// Result of the last CheckModelUsed call; while true, RemoveModelCommand is disabled. It
        /// is reset to false when the selection is cleared or has no file path.
        /// </summary>
        private bool _isModelUsed = false;
        private ConfiguredModel _selectedConfiguredModel;
        private ObservableCollection<ConfiguredModel> _configuredModels = new ObservableCollection<ConfiguredModel>();
        private object _currDocument;
        private ConfigurationModel _currentModel = new ConfigurationModel();
        private IdentifierModel _selectedIdentifier;
        private IndexModel _selectedIndex;
        private string _infoMessageDeleteModel;

        /// <summary>
        /// ConfiguredModels takes the collection exposed by ConfiguredModel.ConfiguredModels, so
        /// removals made here act on that collection.
        /// </summary>
        public ModelConfigurationViewModel(frmModel frmModel)
        {
            ConfiguredModels = ConfiguredModel.ConfiguredModels;
            // Removing each handler before adding it keeps a single subscription. The handlers are
            // attached to the collections of the ConfigurationModel present at construction; a
            // different instance later assigned to CurrentModel gets no handler from this code.
            CurrentModel.Identificateurs.CollectionChanged -= Identificateurs_CollectionChanged;
            CurrentModel.Identificateurs.CollectionChanged += Identificateurs_CollectionChanged;
            CurrentModel.Indexes.CollectionChanged -= Indexes_CollectionChanged;
            CurrentModel.Indexes.CollectionChanged += Indexes_CollectionChanged;
            this._frmModel = frmModel;
            // Each RelayCommand pairs an action with an optional CanExecute predicate;
            // AddModelCommand, AbortCommand and DropDownClosedCommand have none, so they are
            // always enabled.
            AddModelCommand = new RelayCommand(DoAddModelCommand);
            EditModelCommand = new RelayCommand(DoEditModelCommand, CanEditModelCommand);
            RemoveModelCommand = new RelayCommand(DoRemoveModelCommand, CanRemoveModelCommand);
            SelectFileForModelCommand = new RelayCommand(DoSelectFileForModelCommand, CanSelectFileForModelCommand);
            AddIdentifierCommand = new RelayCommand(DoAddIdentifierCommand, CanAddIdentifierCommand);
            EditIdentifierCommand = new RelayCommand(DoEditIdentifierCommand, CanEditIdentifierCommand);
            RemoveIdentifierCommand = new RelayCommand(DoRemoveIdentifierCommand, CanRemoveIdentifierCommand);
            AddIndexCommand = new RelayCommand(DoAddIndexCommand, CanAddIndexCommand);
            AddIndexCommand = new RelayCommand(DoAddIndexCommand, CanAddIndexCommand);
            EditIndexCommand = new RelayCommand(DoEditIndexCommand, CanEditIndexCommand);
            RemoveIndexCommand = new RelayCommand(DoRemoveIndexCommand, CanRemoveIndexCommand);
            SaveCommand = new RelayCommand(DoSaveCommand, CanSaveCommand);
            AbortCommand = new RelayCommand(DoAbortCommand);
            DropDownClosedCommand = new RelayCommand(DoDropDownClosedCommand);
            // FormClosing routes every close, including AbortCommand, through Abort; Shown
            // refreshes the in-use state for a model that is already selected when the form opens.
            this._frmModel.FormClosing -= _frmModel_FormClosing;
            this._frmModel.FormClosing += _frmModel_FormClosing;
            this._frmModel.Shown -= _frmModel_Shown;
            this._frmModel.Shown += _frmModel_Shown;
        }

        /// <summary>
        /// With no selection there is no Id to look up, so the in-use state stays as it is.
        /// </summary>
        private void _frmModel_Shown(object sender, EventArgs e)
        {
            if (SelectedConfiguredModel == null) return;
            CheckModelUsed(SelectedConfiguredModel.Id);
        }

        /// <summary>
        /// Clears the flag set when the child form was shown, so the main form can close again.
        /// </summary>
        private void _frmIndex_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            ChildWindowDisplayed = false;
        }

        private void _frmIdentifier_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            ChildWindowDisplayed = false;
        }

        public ObservableCollection<ConfiguredModel> ConfiguredModels
        {
            get { return _configuredModels ; }
            set { _configuredModels = value; }
        }
        
        /// <summary>
        /// Switching models is where unsaved work is guarded: before loading the new entry the
        /// setter may prompt, revert to the previous entry, or discard a pending new model. It then
        /// loads the model file into CurrentModel and takes a fresh snapshot.
        /// </summary>
        public ConfiguredModel SelectedConfiguredModel
        {
            get { return _selectedConfiguredModel; }
            set          
            {
                try
                {
                    // The clone is taken before the equality check, so even assigning the current
                    // value again refreshes _previousSelectedConfiguredModel.
                    if (_selectedConfiguredModel != null)
                        _previousSelectedConfiguredModel = _selectedConfiguredModel.Clone() as ConfiguredModel;

                    if (_selectedConfiguredModel == value)
                        return;
                    
                    _selectedConfiguredModel = value;
                    // An entry without FullPath, such as a new model before a document is chosen,
                    // takes the else branch, which empties CurrentModel instead of loading a file.
                    if (_selectedConfiguredModel != null && _selectedConfiguredModel.FullPath != null)
                    {
                          // Prompts when the previous model was loaded and CurrentModel no longer
                          // equals its snapshot, or when the previous one is a new model with no
                          // snapshot yet. For example, after renaming an identifier in model A,
                          // selecting B asks first; selecting B with no edits does not.
                          if (((_oldSelectedConfigurationModel != null && _previousSelectedConfiguredModel != null && !_oldSelectedConfigurationModel.Equals(CurrentModel)) )  || (_oldSelectedConfigurationModel == null && _previousSelectedConfiguredModel != null && IsNewModel))   
                          {
                                // The same Id means the same model is being reselected, so nothing
                                // is reloaded and the edits are kept.
                                if (_selectedConfiguredModel.Id == _previousSelectedConfiguredModel.Id)
                                    return;

                                // On No, the field receives the clone of the previous entry rather
                                // than the list item, and the early return also skips the change
                                // notifications at the end of the setter.
                                if (System.Windows.Forms.MessageBox.Show(String.Format(I18n._("AlveDex.ModelConfigurationViewModel.cancelEditModel.msg"), _previousSelectedConfiguredModel.DisplayName), I18n._("Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                                {
                                    _selectedConfiguredModel= _previousSelectedConfiguredModel;
                                    KeepOldSelectedModel = true;
                                    return;
                                }

                                // Leaving an unsaved new model removes its list entry and its
                                // folder. First throws if the Id is not in the list, which is
                                // caught below, so the load of the new selection is skipped.
                                if (IsNewModel)
                                {
                                    var cf = ConfiguredModels.Where(cf2 => cf2.Id == _previousSelectedConfiguredModel.Id).First();
                                    AbortAddNewModel(cf);
                                }
                          }

                        // The document path is stored in the XML and combined with MODELS_PATH and
                        // the model Id to get a full path; if the stored path is already absolute,
                        // Path.Combine returns it unchanged.
                        Model model = DRADEZA.Model.LoadModel(_selectedConfiguredModel.FullPath);  
                        model.DocmentPath = System.IO.Path.Combine(System.IO.Path.Combine(DRADEZA.OBSConst.MODELS_PATH, model.Id), model.DocmentPath);
                        GetConfigurationModelFromModel(model);
                        // This snapshot is the baseline that later edits are compared against.
                        _oldSelectedConfigurationModel = KeepPreviousConfigurationModel();
                                
                        Messenger.Default.Send<NotificationMessage, uctDocumentPreview>(new NotificationMessage("LoadDocument"));
                    }
                    else
                    {
                        // CurrentModel is emptied in place, not replaced, so the collection
                        // handlers attached in the constructor and existing bindings keep working.
                        if (_previousSelectedConfiguredModel != null)
                        {
                            CurrentModel.Identificateurs.Clear();
                            CurrentModel.Indexes.Clear();
                            CurrentModel.Nom = string.Empty;
                            CurrentModel.DocumentPath = string.Empty;
                            CurrentModel.Id = string.Empty;

                            Messenger.Default.Send<NotificationMessage, uctDocumentPreview>(new NotificationMessage("UnloadDocument"));
                        }
                        _isModelUsed = false;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so the notifications below are still
                    // raised.
                    LogFileManager.Error("", this.GetType(), ex);
                }
                OnPropertyChanged("SelectedConfiguredModel");
                OnPropertyChanged("NbIdentifiers");
                OnPropertyChanged("NbIndexes");
                OnPropertyChanged("VisibilityNbIndexes");
                OnPropertyChanged("VisibilityNbIdentifiers");
            }
        }

        /// <summary>
        /// Asks the workflow API whether any workflow uses the model, stores the answer in
        /// _isModelUsed and fills InfoMessageDeleteModel with the workflow names, or with an empty
        /// string when the model is unused. An empty Id returns early and leaves the previous state
        /// untouched.
        /// </summary>
        public void CheckModelUsed(string idModel)
        {
            try
            {
                if (string.IsNullOrEmpty(idModel))
                    return;

                _isModelUsed = WorkflowAPI.IsModelUsed(idModel, out workflowsNames);
                InfoMessageDeleteModel = _isModelUsed ? String.Format(I18n._("AlveDex.ModelConfigurationViewModel.ModelUsedInRule"), workflowsNames ) : string.Empty; 
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public object CurrentDocument
        {
            get { return _currDocument; }
            set
            {
                if (_currDocument == value)
                    return;

                _currDocument = value;
                OnPropertyChanged("CurrentDocument");
            }
        }

        /// <summary>
        /// Equality here is by reference; a new instance raises the count and visibility
        /// notifications too, because they are computed from the current instance.
        /// </summary>
        public ConfigurationModel CurrentModel
        {
            get { return _currentModel; }
            set
            {
                if (_currentModel == value)
                    return;

                _currentModel = value;
                OnPropertyChanged("CurrentModel");
                OnPropertyChanged("NbIdentifiers");
                OnPropertyChanged("NbIndexes");
                OnPropertyChanged("VisibilityNbIndexes");
                OnPropertyChanged("VisibilityNbIdentifiers");
            }
        }

        /// <summary>
        /// For example, 3 identifiers give "(3)"; the text has no format placeholders, so
        /// String.Format returns it unchanged.
        /// </summary>
        public string NbIdentifiers
        {
            get { return String.Format("(" + CurrentModel.Identificateurs.Count + ")");}
        }

        public string NbIndexes
        {
            get { return String.Format("(" + CurrentModel.Indexes.Count + ")"); }
        }

        /// <summary>
        /// Collapsed when nothing is selected, the entry has no file path yet, or there are no
        /// indexes; for example, 2 indexes on a saved model give Visible, 0 give Collapsed.
        /// </summary>
        public System.Windows.Visibility VisibilityNbIndexes
        {
            get 
            {
                return SelectedConfiguredModel == null ||string.IsNullOrEmpty(SelectedConfiguredModel.FullPath) || CurrentModel == null || CurrentModel.Indexes.Count <= 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; 
            }
        }

        public System.Windows.Visibility VisibilityNbIdentifiers
        {
            get 
            {
                return SelectedConfiguredModel == null || string.IsNullOrEmpty(SelectedConfiguredModel.FullPath) || CurrentModel == null || CurrentModel.Identificateurs.Count <= 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; 
            }
        }


        /// <summary>
        /// Only one of identifier and index is selected at a time. A non-null identifier is sent to
        /// the preview, first the string "1" and then the identifier, after which a broadcast asks
        /// for its zones to be drawn; null clears all zones.
        /// </summary>
        public IdentifierModel SelectedIdentifier
        {
            get { return _selectedIdentifier; }
            set
            {
                _selectedIdentifier = value;
                // Clearing SelectedIndex re-enters its setter, which sends a null index and
                // DeleteAllZones; that runs before this setter draws the identifier zones, so the
                // drawing is not erased.
                if (_selectedIndex != null && _selectedIdentifier!=null)
                {
                    SelectedIndex = null;
                }

                if(_selectedIdentifier != null)
                {
                    Messenger.Default.Send<string, uctDocumentPreview>("1");
                    Messenger.Default.Send<IdentifierModel, uctDocumentPreview>(_selectedIdentifier);
                    Messenger.Default.Send(new NotificationMessage("DrawIdentifierZones"));
                }
                else
                {
                    Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                }
                OnPropertyChanged("SelectedIdentifier");
                OnPropertyChanged("SelectedIndex");
            }
        }
        /// <summary>
        /// The index is sent to the preview even when it is null. Property notifications are raised
        /// only on the non-null path; the null path sends DeleteAllZones.
        /// </summary>
        public IndexModel SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                // Clearing SelectedIdentifier makes that setter send DeleteAllZones before this
                // one sends DrawIndexZones.
                if (_selectedIndex != null && _selectedIdentifier != null)
                {
                    SelectedIdentifier = null;
                }
                Messenger.Default.Send<IndexModel, uctDocumentPreview>(_selectedIndex);

                if (_selectedIndex != null)
                {
                    Messenger.Default.Send(new NotificationMessage("DrawIndexZones"));
                    OnPropertyChanged("SelectedIndex");
                    OnPropertyChanged("SelectedIdentifier");
                }
                else
                {
                    Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                }
            }
        }

        /// <summary>
        /// Set by CheckModelUsed: it holds the workflow names when the model is in use and is empty
        /// otherwise.
        /// </summary>
        public string InfoMessageDeleteModel
        {
            get { return _infoMessageDeleteModel; }
            set { _infoMessageDeleteModel = value; OnPropertyChanged("InfoMessageDeleteModel"); }
        }
        #endregion

        #region Commands
        public RelayCommand AddModelCommand { get; set; }
        public void DoAddModelCommand()
        {
            try
            {
                AddNewModel();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// If a new model is still pending, the user must confirm discarding it; No leaves
        /// everything as it was. frmModelName then opens modally with null, and IsNewModel is set
        /// before it is shown.
        /// </summary>
        private void AddNewModel()
        {
            if (IsNewModel)
            {
                if (System.Windows.Forms.MessageBox.Show(String.Format(I18n._("AlveDex.ModelConfigurationViewModel.cancelEditModel.msg"), SelectedConfiguredModel.DisplayName), I18n._("Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;

                var cf = ConfiguredModels.Where(cf2 => cf2.Id == SelectedConfiguredModel.Id).First();
                AbortAddNewModel(cf);
            }
            _frmModelName = new frmModelName(null, this);
            IsNewModel = true;
            _frmModelName.ShowDialog();
      
        }

        public RelayCommand EditModelCommand { get; set; }
        /// <summary>
        /// IsNewModel is cleared only when the model file exists, so a new model that has not been
        /// saved stays new while its name is edited.
        /// </summary>
        public void DoEditModelCommand()
        {
            try
            {
                if (System.IO.File.Exists(SelectedConfiguredModel.FullPath))
                    IsNewModel = false;
                _frmModelName = new frmModelName(SelectedConfiguredModel, this);
                    _frmModelName.ShowDialog();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public bool CanEditModelCommand()
        {
            return SelectedConfiguredModel != null;
        }

        public RelayCommand RemoveModelCommand { get; set; }
        public void DoRemoveModelCommand()
        {
            try
            {
                DeleteConfiguredModel();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        /// <summary>
        /// A model used by a workflow cannot be removed; _isModelUsed is refreshed by
        /// CheckModelUsed on form show, on drop-down close and after save.
        /// </summary>
        public bool CanRemoveModelCommand()
        {
            return SelectedConfiguredModel != null && !_isModelUsed;
        }


        public RelayCommand AddIdentifierCommand { get; set; }
        /// <summary>
        /// The child form is modeless; ChildWindowDisplayed keeps the main form from closing until
        /// the child's FormClosed handler clears it.
        /// </summary>
        public void DoAddIdentifierCommand()
        {
            try
            {
                AccessMode = DRADEZA.EnumModel.AccessMode.New;
                ChildWindowDisplayed = true;
                _frmIdentifier = new frmIdentifier(null, this);
                _frmIdentifier.FormClosed += _frmIdentifier_FormClosed;
                _frmIdentifier.Show();
                
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Identifiers can be added only once the model has a document to draw zones on.
        /// </summary>
        public bool CanAddIdentifierCommand()
        {
            return SelectedConfiguredModel != null && !string.IsNullOrEmpty(CurrentModel.DocumentPath);
        }

        public RelayCommand EditIdentifierCommand { get; set; }
        public void DoEditIdentifierCommand()
        {
            try
            {
                // Uses the same AccessMode as the add command; the form receives
                // SelectedIdentifier instead of null.
                AccessMode = DRADEZA.EnumModel.AccessMode.New;
                ChildWindowDisplayed = true;
                _frmIdentifier = new frmIdentifier(SelectedIdentifier, this);
                _frmIdentifier.FormClosed += _frmIdentifier_FormClosed;
                _frmIdentifier.Show();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public bool CanEditIdentifierCommand()
        {
            return (SelectedIdentifier != null) && (SelectedConfiguredModel != null);
        }

        public RelayCommand RemoveIdentifierCommand { get; set; }
        public void DoRemoveIdentifierCommand()
        {
            try
            {
                // Removing the item raises CollectionChanged, which refreshes the identifier count
                // and its visibility.
                if (System.Windows.Forms.MessageBox.Show(I18n._("AlveDex.ModelConfigurationViewModel.deleteIdentifier.msg"), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    CurrentModel.Identificateurs.Remove(SelectedIdentifier);
                    Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public bool CanRemoveIdentifierCommand()
        {
            return (SelectedIdentifier != null) && (SelectedConfiguredModel != null);
        }

        public RelayCommand AddIndexCommand { get; set; }
        public void DoAddIndexCommand()
        {
            try
            {
                AccessMode = DRADEZA.EnumModel.AccessMode.New;
                ChildWindowDisplayed = true;
                _frmIndex = new frmIndex(null, this);
                _frmIndex.FormClosed += _frmIndex_FormClosed;
                _frmIndex.Show();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public bool CanAddIndexCommand()
        {
            return SelectedConfiguredModel != null && !string.IsNullOrEmpty(CurrentModel.DocumentPath);

        }

        public RelayCommand EditIndexCommand { get; set; }
        public void DoEditIndexCommand()
        {
            try
            {
                AccessMode = DRADEZA.EnumModel.AccessMode.New;
                ChildWindowDisplayed = true;
                _frmIndex = new frmIndex(SelectedIndex, this);
                _frmIndex.FormClosed += _frmIndex_FormClosed;
                _frmIndex.Show();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Unlike the other identifier and index predicates, this one does not require a selected
        /// configured model.
        /// </summary>
        public bool CanEditIndexCommand()
        {
            return (SelectedIndex != null);
        }

        public RelayCommand RemoveIndexCommand { get; set; }
        public void DoRemoveIndexCommand()
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show(I18n._("LADManager.msg.DeleteIndex"), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    CurrentModel.Indexes.Remove(SelectedIndex);
                    Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public bool CanRemoveIndexCommand()
        {
            return (SelectedIndex != null) && (SelectedConfiguredModel != null);
        }

        public RelayCommand SaveCommand { get; set; }
        /// <summary>
        /// Turns CurrentModel into a Model, checks its identifiers, writes it to the selected
        /// entry's FullPath, reports the result, refreshes the in-use state and takes a new
        /// snapshot.
        /// </summary>
        public void DoSaveCommand()
        {
            try
            {
                Model model = GetModelFromConfigurationModel();
                // Null only when the Model constructor threw; an exception while copying
                // identifiers or indexes returns a partly filled model.
                if (model != null)
                {
                    if (!DRADEZA.Utility.CheckModelValidIdentifiers(model))
                    {
                         System.Windows.Forms.MessageBox.Show(I18n._("AlveDex.ModelConfigurationViewModel.ModelWithSameIdentifiersExists"), I18n._("LADManager.error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }

                    if (DRADEZA.Model.SaveModel(model, SelectedConfiguredModel.FullPath))
                    {
                        // The message is chosen before IsNewModel is cleared below, so a first
                        // save shows the creation text.
                        var msg = string.Format(IsNewModel ? I18n._("LADManager.msg.success"): I18n._("AlveDex.ModelConfigurationViewModel.editModelOk.msg"), CurrentModel.Nom);
                        CheckModelUsed(SelectedConfiguredModel.Id);
                        // A saved model that workflows use gets an extra paragraph naming those
                        // workflows.
                        if (_isModelUsed)
                        {
                            msg += "\n\n" + String.Format(I18n._("AlveDex.ModelConfigurationViewModel.AskCheckRulesConfig"), workflowsNames);

                        }
                        IsNewModel = false;
                        System.Windows.Forms.MessageBox.Show(msg, I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // Runs only after a successful save, with the folder built from
                        // MODELS_PATH and the model Id, the current document path and the XML
                        // path.
                        DRADEZA.Utility.DeleteOldFiles(System.IO.Path.Combine(DRADEZA.OBSConst.MODELS_PATH, CurrentModel.Id), CurrentModel.DocumentPath, SelectedConfiguredModel.FullPath);
                        // The new baseline means closing or switching right after a save does not
                        // prompt.
                        _oldSelectedConfigurationModel = KeepPreviousConfigurationModel();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format(I18n._("AlveDex.ModelConfigurationViewModel.saveModelKO.msg"), CurrentModel.Nom), I18n._("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Both lists must be non-empty; for example, 2 identifiers and 0 indexes keep Save
        /// disabled.
        /// </summary>
        public bool CanSaveCommand()
        {
            return SelectedConfiguredModel != null && CurrentModel != null && CurrentModel.Identificateurs.Count > 0 && CurrentModel.Indexes.Count > 0;
        }

        public RelayCommand AbortCommand { get; set; }
        /// <summary>
        /// Only closes the form; the discard prompt runs in Abort through the FormClosing handler.
        /// </summary>
        public void DoAbortCommand()
        {
            try
            {
                _frmModel.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Prompts when CurrentModel differs from its snapshot or the model is new. Yes either
        /// removes the new model or restores the snapshot, while No sets _canCloseForm to false so
        /// FormClosing cancels.
        /// </summary>
        private void Abort()
        {
            try
            {
                _canCloseForm = true;
                if ((CurrentModel != null && _oldSelectedConfigurationModel != null && !CurrentModel.Equals(_oldSelectedConfigurationModel)) || IsNewModel)
                {
                    if (System.Windows.Forms.MessageBox.Show(String.Format(I18n._("AlveDex.ModelConfigurationViewModel.cancelConfigureModel.msg"), SelectedConfiguredModel.DisplayName), I18n._("Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (IsNewModel)
                        {
                            AbortAddNewModel(SelectedConfiguredModel);
                        }
                        else
                        {
                            // When the document was replaced during editing, the preview is
                            // unloaded and DeleteOldFiles is called with the snapshot's document
                            // path before the snapshot is restored.
                            if (CurrentModel.DocumentPath != _oldSelectedConfigurationModel.DocumentPath)
                            {
                                Messenger.Default.Send<NotificationMessage, uctDocumentPreview>(new NotificationMessage("UnloadDocument"));
                                var prevDocumentPath = _oldSelectedConfigurationModel.DocumentPath;
                                DRADEZA.Utility.DeleteOldFiles(System.IO.Path.Combine(DRADEZA.OBSConst.MODELS_PATH, CurrentModel.Id), prevDocumentPath, SelectedConfiguredModel.FullPath);
                                // CurrentModel now is the snapshot object itself; the fresh clone
                                // taken below keeps later edits from changing the baseline.
                                CurrentModel = _oldSelectedConfigurationModel;
                                
                            }
                            else
                            {
                                CurrentModel = _oldSelectedConfigurationModel;
                            }
                            // Restores the list entry's display name from the restored name,
                            // undoing a rename made during the edit.
                            AbortConfiguredModelChanges();
                            _oldSelectedConfigurationModel = KeepPreviousConfigurationModel();
                        }
                    }
                    else
                    {
                        _canCloseForm = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void AbortConfiguredModelChanges()
        {
                SelectedConfiguredModel.DisplayName = CurrentModel.Nom;
        
        }

        /// <summary>
        /// Unloads the preview, removes the entry and its folder, and leaves the new-model state.
        /// DocumentPath is set to an empty string elsewhere, and an empty string is not null, so
        /// the unload is still sent then.
        /// </summary>
        private void AbortAddNewModel(ConfiguredModel configuredModel)
        {
            try
            {
                if (CurrentModel.DocumentPath != null)
                {
                    Messenger.Default.Send<NotificationMessage, uctDocumentPreview>(new NotificationMessage("UnloadDocument"));
                }
                RemoveConfiguredModel(configuredModel);
                _previousSelectedConfiguredModel = null;
                IsNewModel = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        private void RemoveConfiguredModel(ConfiguredModel configuredModel)
        {
            try
            {
                // The entry leaves the list before its folder MODELS_PATH\Id is deleted with
                // everything inside it.
                ConfiguredModels.Remove(configuredModel);
                DRADEZA.Utility.DeleteDirectory(System.IO.Path.Combine(DRADEZA.OBSConst.MODELS_PATH, configuredModel.Id));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        public RelayCommand SelectFileForModelCommand { get; set; }
        /// <summary>
        /// Only PDF and TIFF files are offered; an existing model asks before its document is
        /// replaced, while a new model takes the file at once.
        /// </summary>
        public void DoSelectFileForModelCommand()
        {
            System.Windows.Forms.OpenFileDialog frmDoc = new System.Windows.Forms.OpenFileDialog();
            frmDoc.Filter = @"PDF Files|*.pdf|TIFF (*.tif,*.tiff)|*.tif;*.tiff";
            if (frmDoc.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var filePath = frmDoc.FileName;
                if (!IsNewModel)
                {
                    if (System.Windows.Forms.MessageBox.Show(String.Format(I18n._("AlveDex.ModelConfigurationViewModel.modifyFileModel.msg"), SelectedConfiguredModel.DisplayName), I18n._("Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        LoadFileForModel(filePath);
                    }
                }
                else
                {
                    LoadFileForModel(filePath);
                }
            }
        }

        /// <summary>
        /// Copies the chosen file into the model's folder and points CurrentModel.DocumentPath at
        /// the copy. For an existing model, the folder comes from CurrentModel.Id and the preview
        /// is unloaded first; for a new model, the Id and name come from the list entry.
        /// </summary>
        private void LoadFileForModel(string filePathModel)
        {
            try
            {
                string parentFilePath;
                System.IO.FileInfo fi = new System.IO.FileInfo(filePathModel);
                if (!IsNewModel)
                {
                    parentFilePath = System.IO.Path.Combine(DRADEZA.OBSConst.MODELS_PATH, CurrentModel.Id);
                    Messenger.Default.Send<NotificationMessage, uctDocumentPreview>(new NotificationMessage("UnloadDocument"));
                }
                else
                {
                    CurrentModel.Id = SelectedConfiguredModel.Id;
                    CurrentModel.Nom = SelectedConfiguredModel.DisplayName;
                    parentFilePath = System.IO.Path.Combine(DRADEZA.OBSConst.MODELS_PATH, CurrentModel.Id);
                    SelectedConfiguredModel.FullPath = System.IO.Path.Combine(parentFilePath, SelectedConfiguredModel.DisplayName +".xml");
                }

                DRADEZA.Utility.CreateDirectory(parentFilePath);

                // GetNewFileName picks the file name inside the folder from the source file's
                // name.
                var destinationFilePath = System.IO.Path.Combine(parentFilePath, DRADEZA.Utility.GetNewFileName(parentFilePath, fi.Name));
                // CopyTo without overwrite throws if the destination exists; the catch logs it and
                // DocumentPath keeps its old value.
                fi.CopyTo(destinationFilePath);
                CurrentModel.DocumentPath = destinationFilePath;
                Messenger.Default.Send<NotificationMessage, uctDocumentPreview>(new NotificationMessage("LoadDocument"));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        
        public bool CanSelectFileForModelCommand()
        {
            return SelectedConfiguredModel != null;
        }

        public RelayCommand DropDownClosedCommand { get; set; }
        /// <summary>
        /// Refreshes the in-use state after the model drop-down closes, which enables or disables
        /// RemoveModelCommand.
        /// </summary>
        public void DoDropDownClosedCommand()
        {
            try
            {
                if (SelectedConfiguredModel == null)
                    return;

                CheckModelUsed(SelectedConfiguredModel.Id);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        #endregion

        #region Fonctions

        /// <summary>
        /// Fills the existing CurrentModel in place, clearing both lists before adding, so each Add
        /// raises CollectionChanged and the counts follow.
        /// </summary>
        private void GetConfigurationModelFromModel(DRADEZA.Model model)
        {
            try
            {
                CurrentModel.Id = model.Id;
                CurrentModel.Nom = model.Name;
                CurrentModel.DocumentPath = model.DocmentPath;
                CurrentModel.Identificateurs.Clear();
                CurrentModel.Indexes.Clear();

                foreach (Identifier identifier in model.Identifiers)
                {
                    CurrentModel.Identificateurs.Add(new IdentifierModel(identifier));
                }

                foreach (IndexLAD index in model.IndexesLad)
                {
                    CurrentModel.Indexes.Add(new IndexModel(index));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }

        /// <summary>
        /// Copies CurrentModel deeply: the clone gets new collections holding clones of each
        /// identifier and index, so editing the live items does not change the snapshot.
        /// </summary>
        private ConfigurationModel KeepPreviousConfigurationModel()
        {
            ConfigurationModel model = new ConfigurationModel();
            try
            {
                
                model = CurrentModel.Clone() as ConfigurationModel;
                // A Clone result that is not a ConfigurationModel gives null, which is returned;
                // Abort's change check then sees no snapshot.
                if (model != null)
                {
                    model.Identificateurs = new ObservableCollection<IdentifierModel>();
                    model.Indexes = new ObservableCollection<IndexModel>();

                    foreach (IdentifierModel identifier in CurrentModel.Identificateurs)
                    {
                        model.Identificateurs.Add(identifier.Clone() as IdentifierModel); ;
                    }

                    foreach (IndexModel index in CurrentModel.Indexes)
                    {
                        model.Indexes.Add(index.Clone(false) as IndexModel); ;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }

            // After an exception this is either the fresh empty model or a partly filled clone.
            return model;

        }

        /// <summary>
        /// Reverse of GetConfigurationModelFromModel, also carrying the X and Y resolution; returns
        /// null only if the Model constructor throws.
        /// </summary>
        private DRADEZA.Model GetModelFromConfigurationModel()
        {
            DRADEZA.Model model = null;
            try
            {
                model = new DRADEZA.Model(CurrentModel.Id, CurrentModel.Nom, CurrentModel.DocumentPath, CurrentModel.XResolution, CurrentModel.YResolution); 

                foreach (IdentifierModel identifier in CurrentModel.Identificateurs)
                {
                    model.Identifiers.Add(identifier.ConvertIdentifierModelToIdentifier());
                }

                foreach (IndexModel index in CurrentModel.Indexes)
                {
                    model.IndexesLad.Add(index.ConvertIndexModelToIndexLad());
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }

            return model;
        }

        /// <summary>
        /// After a confirmed delete, the snapshot, the previous selection and the new-model flag
        /// are reset so the next selection change or close does not prompt about the deleted model.
        /// </summary>
        private void DeleteConfiguredModel()
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show(String.Format(I18n._("LADManager.msg.Deletemodel"), SelectedConfiguredModel.DisplayName), I18n._("frmMain.msg.Information"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    RemoveConfiguredModel(SelectedConfiguredModel);
                    _oldSelectedConfigurationModel = null;
                    _previousSelectedConfiguredModel = null;
                    IsNewModel = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
        #endregion

        #region Événements
        /// <summary>
        /// Keeps the identifier count and its visibility in step with additions and removals.
        /// </summary>
        private void Identificateurs_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("NbIdentifiers");
            OnPropertyChanged("VisibilityNbIdentifiers");
        }

        private void Indexes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("NbIndexes");
            OnPropertyChanged("VisibilityNbIndexes");
        }

        /// <summary>
        /// A close is cancelled without a prompt while a child form is open; otherwise Abort may
        /// ask about unsaved changes and cancels the close if the user keeps them.
        /// </summary>
        private void _frmModel_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (ChildWindowDisplayed)
            {
                e.Cancel = true;
                return;
            }

            Abort();

            if (!_canCloseForm)
                e.Cancel = true;
        }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Builds the event arguments from the property name; nothing is raised when no handler is
        /// attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

}
