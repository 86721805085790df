/*
 * Backs the portal mapping form, where the user maps a workflow, or each of its models, to a
 * portal document type. For each mapping the user also picks an output format, type and quality,
 * and links each plugin index to a portal index; the result is stored as a PortalOutput in
 * ObsPluginOutputObPortal.Outputs. When the form is shown, a BackgroundWorker fetches document
 * types and lists through DmsManager, and InitDataMapping then fills the collections and selects a
 * workflow model. Setters cascade: the model loads its indexes and restores its saved output,
 * which sets format, type, quality and portal type in turn, and the portal type rebuilds the
 * per-index candidate lists. The flags hasModifications and hasModificationsOnOutputs record
 * unsaved edits and drive the save prompt shown on switching model, refreshing or closing.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using DRADEZA.CoreDMS;
using DRADEZA.ExceptionsOBS;
using static DRADEZA.EnumModel;
using DRADEZA.Forms;
using TalraZo;
using OPI;
using OpenBeeApi.Common;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Control = System.Windows.Controls.Control;
using MessageBox = System.Windows.MessageBox;

namespace OBSPluginOutputOBPortal
{
    /// <summary>
    /// View model raising change notifications by property name through OnPropertyChanged, so each
    /// name string must match its property exactly for a binding to refresh.
    /// </summary>
    public class MappingViewModel : PropertyChangedClass
    {
        #region Attributes

        /// <summary>
        /// Host form: its Shown event starts the initial load, its Closing event prompts to save,
        /// and its BeginInvoke defers reverting a rejected model selection. Handlers use it without
        /// null checks, so a form must be passed in.
        /// </summary>
        private FrmMappingPortal _frmMapping;
        /// <summary>
        /// Indexes produced by the other checked plugins, assigned from outside;
        /// LoadIndexOfObsWorkflowModel filters it without a null check, so it must be set before
        /// any workflow model is selected.
        /// </summary>
        public List<Index> ListIndexInCheckedPlugins;
        private readonly DmsManager _dmsManager = new DmsManager();

        /// <summary>
        /// Portal document types kept after fetching, filtered to those whose rule is active;
        /// source of PortalTypeDocumentModels and of the metadata listed for the chosen type.
        /// </summary>
        private List<DocumentType> _docTypes = new List<DocumentType>();
        /// <summary>
        /// Portal lists fetched by the load worker; fetched again when empty or when
        /// OBPortalManager.ObListsSyncronized is set.
        /// </summary>
        public List<ListsObject> portalLists = new List<ListsObject>();

        /// <summary>
        /// Error text built when a fetch fails and shown once the worker completes. Being an
        /// object, += concatenates as strings, so a null value becomes just the new line followed
        /// by the appended message.
        /// </summary>
        private object _error;
        /// <summary>
        /// Runs a document type refresh off the UI thread; the completed handler fills
        /// PortalTypeDocumentModels and reselects the model.
        /// </summary>
        private readonly BackgroundWorker _listDmsTypes = new BackgroundWorker();
        /// <summary>
        /// Runs the initial fetch of document types and lists; its completed handler calls
        /// InitDataMapping.
        /// </summary>
        private BackgroundWorker _loadData = new BackgroundWorker();

        /// <summary>
        /// LAD indexes of the selected model wrapped as DRADEZA.Index, rebuilt on each model change
        /// and handed to the keywords dialog.
        /// </summary>
        private List<DRADEZA.Index> _indexOfModelLad = new List<DRADEZA.Index>();
        /// <summary>
        /// Names of the indexes written as PDF keywords; loaded from the saved output, replaced by
        /// the keywords dialog, and copied into the output on save.
        /// </summary>
        private List<string> _selectedIndexKeyWords = new List<string>();

        private ObservableCollection<DocFormatOutputModel> _lstDocFormatOutputModel =
            new ObservableCollection<DocFormatOutputModel>();

        /// <summary>
        /// Format, type and quality selections start as empty models rather than null, so their
        /// setters always find a previous value to compare against.
        /// </summary>
        private DocFormatOutputModel _selectedDocFormatOutputModel = new DocFormatOutputModel();
        private DocTypeOutputModel _selectedDocTypeOutputModel = new DocTypeOutputModel();
        /// <summary>
        /// Saved output matching the selected workflow model, or null when that model has none.
        /// Setters compare the current choices with it to decide whether outputs were modified, and
        /// a successful save replaces it.
        /// </summary>
        private PortalOutput _selectedPortalOutput;
        /// <summary>
        /// AddIndexesToKeywords value read from the saved output;
        /// DoCheckUncheckKeyWordsForPdfCommand compares the checkbox against it.
        /// </summary>
        private bool _currOutputUserKeyWords;
        private string _docFormatInput;
        private string _selectedPdfaOption;
        private Visibility _pdfaOptionsVisibility = Visibility.Collapsed;
        private DocQualityOutputModel _selectedDocQualityOutputModel = new DocQualityOutputModel();
        private Visibility _docTypeOutputVisibility;
        private Visibility _docQualityOutputVisibility;
        /// <summary>
        /// True when the workflow carries LAD models; set false by GetObsWorkflowModels or after a
        /// failed load, and it switches the label shown by LibelleModel.
        /// </summary>
        private bool _wfHasModels;
        private Visibility _loaderVisibility = Visibility.Collapsed;
        private string _loaderContent;

        private ObservableCollection<OBSWorkflowModel> _obsWorkflowModels =
            new ObservableCollection<OBSWorkflowModel>();

        private OBSWorkflowModel _selectedWorkflowModel = new OBSWorkflowModel();

        private ObservableCollection<PortalTypeDocumentModel> _portalTypeDocumentModels =
            new ObservableCollection<PortalTypeDocumentModel>();

        /// <summary>
        /// Portal document type chosen for the current model; its setter rebuilds
        /// AllPortalIndexModels and ListFiltredPortalIndexModels.
        /// </summary>
        private PortalTypeDocumentModel _selectedPortalTypeDocumentModel;

        /// <summary>
        /// Indexes available for the selected model: other plugins' indexes first, then the model's
        /// LAD indexes. Position in this collection is the key into ListFiltredPortalIndexModels.
        /// </summary>
        private ObservableCollection<OBSIndexModel> _obsIndexModels = new ObservableCollection<OBSIndexModel>();

        /// <summary>
        /// Holds one entry per ObsIndexModels item at the same position, each with the portal
        /// indexes compatible with that index's type and the one chosen. FillPortalIndex, save and
        /// the disable command all pair the two collections through IndexOf.
        /// </summary>
        private ObservableCollection<ListPortalIndexModel> _listFiltredPortalIndexModels =
            new ObservableCollection<ListPortalIndexModel>();

        /// <summary>
        /// Every metadata field of the chosen portal document type; the filtered lists hold
        /// references to these same objects.
        /// </summary>
        private ObservableCollection<PortalIndexModel> _allPortalIndexModels =
            new ObservableCollection<PortalIndexModel>();

        private bool _addIndexesToKeyWords;

        /// <summary>
        /// Set by index mapping, portal type and keyword edits; either this or
        /// hasModificationsOnOutputs makes a model switch, refresh or close ask to save first.
        /// </summary>
        public bool hasModifications;
        /// <summary>
        /// Set when format, type, quality or PDF/A option differs from the saved output; cleared
        /// together with hasModifications after a save, discard or reload.
        /// </summary>
        public bool hasModificationsOnOutputs;

        /// <summary>
        /// Plugin whose Outputs list holds the saved mappings; must be assigned before the form is
        /// shown, since the load and save paths dereference it.
        /// </summary>
        public OBSPluginOutputOBPortal ObsPluginOutputObPortal;

        #endregion

        #region Constructeur

        /// <summary>
        /// Hooks the form, creates the commands, attaches the worker handlers and subscribes to
        /// messenger notifications. A null form leaves _frmMapping null and the form hooks are
        /// skipped.
        /// </summary>
        public MappingViewModel(FrmMappingPortal frmMappingPortal)
        {
            try
            {
                if (frmMappingPortal != null)
                    _frmMapping = frmMappingPortal;
                if (_frmMapping != null)
                {
                    // Detaching before attaching keeps each handler attached once for this
                    // instance.
                    _frmMapping.Shown -= FrmMappingPortalLoaded;
                    _frmMapping.Shown += FrmMappingPortalLoaded;
                    _frmMapping.Closing -= FrmMappingClosing;
                    _frmMapping.Closing += FrmMappingClosing;
                }
                AddDocTypeCommand = new RelayCommand(DoAddDocTypeCommand, CanAddDocTypeCommand);
                RefreshDocTypesCommand = new RelayCommand(DoRefreshDocTypesCommand, CanRefreshDocTypesCommand);
                SaveCommand = new RelayCommand(DoSaveCommand, CanSaveCommand);
                DeleteCommand = new RelayCommand(DoDeleteCommand, CanDeleteCommand);
                CloseCommand = new RelayCommand(DoCloseCommand, CanCloseCommand);
                DisableSelectedIndexPortalCommand = new RelayCommand<object>(DoDisableSelectedIndexPortalCommand);
                ConfigureKeyWordsForPdfCommand = new RelayCommand(DoConfigureKeyWordsForPdfCommand);
                CheckUncheckKeyWordsForPdfCommand = new RelayCommand(DoCheckUncheckKeyWordsForPdfCommand);
                _loadData.DoWork -= loadData_DoWork;
                _loadData.DoWork += loadData_DoWork;
                _loadData.RunWorkerCompleted -= loadData_RunWorkerCompleted;
                _loadData.RunWorkerCompleted += loadData_RunWorkerCompleted;
                _listDmsTypes.DoWork -= listDmsTypes_DoWork;
                _listDmsTypes.DoWork += listDmsTypes_DoWork;
                _listDmsTypes.RunWorkerCompleted -= listDmsTypes_RunWorkerCompleted;
                _listDmsTypes.RunWorkerCompleted += listDmsTypes_RunWorkerCompleted;
                // A "Refresh" notification sent through Messenger.Default reloads document types
                // through the same background path as the refresh command; other notifications are
                // ignored.
                Messenger.Default.Register<NotificationMessage>(this, message =>
                {
                    switch (message.Notification)
                    {
                        case "Refresh":
                            RefreshDocTypes();
                            break;
                    }
                });
            }
            catch (Exception exception)
            {
                // A failure while wiring is logged and swallowed, so the instance may exist with
                // only part of its commands and handlers in place.
                LogFileManager.Error("", GetType(), exception);
            }
        }

        #endregion

        #region Proprietes

        public string LibelleModel
        {
            // Chooses the label key by WfHasModels; the WfHasModels setter raises the change for
            // this property.
            get { return WfHasModels ? I18n._("uctMappingPortal.Model") : I18n._("uctMappingPortal.Regle"); }
        }

        /// <summary>
        /// True only when every workflow model is mapped and every saved output is marked valid.
        /// With no models and an empty Outputs list both All checks hold, so the result is true.
        /// </summary>
        public bool IsConfiguredPlugin
        {
            get
            {
                var isValideWorkflow = ObsWorkflowModels.All(m => m.IsMappedModel);
                var isValideOutPut = false;

                // Outputs is only read once every model is mapped, thanks to short-circuit
                // evaluation.
                if (isValideWorkflow && ObsPluginOutputObPortal.Outputs != null)
                    isValideOutPut = ObsPluginOutputObPortal.Outputs.All(o => o.IsValide);
                return isValideWorkflow && isValideOutPut;
            }
        }

        /// <summary>
        /// Input format of incoming documents. Setting a non-null value rebuilds the output formats
        /// allowed for it and reselects one; the getter turns null into an empty string, so the
        /// ToUpper calls in FillDocType receive a string.
        /// </summary>
        public string DocFormatInput
        {
            get { return _docFormatInput ?? string.Empty; }
            set
            {
                _docFormatInput = value;
                if (_docFormatInput != null)
                    InitOutputFormat();
                OnPropertyChanged("DocFormatInput");
            }
        }

        /// <summary>
        /// Output formats allowed for DocFormatInput, rebuilt by InitOutputFormat.
        /// </summary>
        public ObservableCollection<DocFormatOutputModel> LstDocFormatOutputModel
        {
            get { return _lstDocFormatOutputModel; }
        }

        /// <summary>
        /// Besides storing the format, rebuilds the type list for it, which cascades to quality,
        /// and updates visibility and keyword settings.
        /// </summary>
        public DocFormatOutputModel SelectedDocFormatOutputModel
        {
            get { return _selectedDocFormatOutputModel; }
            set
            {
                try
                {
                    // With no previous format, any non-empty new format counts as a general
                    // modification.
                    if (_selectedDocFormatOutputModel == null)
                    {
                        if (value != null && !string.IsNullOrEmpty(value.FormatOutput)) hasModifications = true;
                    }
                    else if (SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name) &&
                             value != null && !string.IsNullOrEmpty(value.FormatOutput))
                    {
                        // Only a change between two non-empty formats counts. With a saved output
                        // the flag follows whether the new format differs from the saved one:
                        // saved PDF, picking WORD sets it true, picking PDF again sets it false.
                        // Without a saved output any change sets it.
                        if (!string.IsNullOrEmpty(_selectedDocFormatOutputModel.FormatOutput) &&
                            _selectedDocFormatOutputModel.FormatOutput != value.FormatOutput)
                            if (_selectedPortalOutput != null)
                                hasModificationsOnOutputs = _selectedPortalOutput.DocFormat != value.FormatOutput;
                            else
                                hasModificationsOnOutputs = true;
                    }
                    else
                    {
                        // With no named workflow model or an empty new format, output changes are
                        // not tracked and the flag is cleared.
                        hasModificationsOnOutputs = false;
                    }
                    _selectedDocFormatOutputModel = value;
                    if (_selectedDocFormatOutputModel != null)
                        FillDocType(_selectedDocFormatOutputModel.FormatOutput.ToUpper());
                    SetDocTypeOutputVisibility();
                    SetQualityOutputVisibility();
                    // Drops the keywords option when the new format is neither PDF nor PDFA.
                    SetAddIndexToKeyWords();
                    OnPropertyChanged("SelectedDocFormatOutputModel");
                    // These properties are computed or have setters that raise nothing, so they
                    // are announced here after the format change.
                    OnPropertyChanged("DocTypeOutputVisibility");
                    OnPropertyChanged("CanConfigureKeyWordsForPdf");
                    OnPropertyChanged("AddIndexesToKeyWords");
                    OnPropertyChanged("PdfaOptionsVisibility");
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }
            }
        }

        /// <summary>
        /// Null values are ignored, so clearing a bound selection keeps the previous type.
        /// </summary>
        public DocTypeOutputModel SelectedDocTypeOutputModel
        {
            get { return _selectedDocTypeOutputModel; }
            set
            {
                try
                {
                    if (value == null) return;
                    if (_selectedDocTypeOutputModel != null)
                    {
                        if (SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name))
                        {
                            // A type change counts only between two non-empty types; with a saved
                            // output the flag is true when format or type differs from it, so
                            // returning to the saved pair clears it.
                            if (!string.IsNullOrEmpty(_selectedDocTypeOutputModel.Type) &&
                                _selectedDocTypeOutputModel.Type != value.Type)
                                if (_selectedPortalOutput != null)
                                    hasModificationsOnOutputs =
                                        _selectedPortalOutput.DocFormat !=
                                        SelectedDocFormatOutputModel.FormatOutput ||
                                        _selectedPortalOutput.DocType != value.Type;
                                else
                                    hasModificationsOnOutputs = true;
                        }
                        else
                        {
                            hasModificationsOnOutputs = false;
                        }
                    }
                    _selectedDocTypeOutputModel = value;
                    // Every type change rebuilds the quality list and resets quality to Standard;
                    // FillOutputTypeLists sets quality after type, so a saved quality overrides
                    // that default.
                    FillQualityOutput();
                    SetDocTypeOutputVisibility();
                    SetQualityOutputVisibility();
                    OnPropertyChanged("SelectedDocTypeOutputModel");
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }
            }
        }

        /// <summary>
        /// Builds a new collection from OBSConst.DOC_TYPE_PDFA_LIST on every read.
        /// </summary>
        public ObservableCollection<string> LstPdfaOptions
        {
            get { return new ObservableCollection<string>(OBSConst.DOC_TYPE_PDFA_LIST); }
        }

        /// <summary>
        /// With a saved output the flag is only ever raised here: once a different option is picked
        /// it stays set until a save, discard or reload clears it. Without a saved output any
        /// assignment, including the default set by FillDocType for PDFA, marks outputs modified.
        /// </summary>
        public string SelectedPdfaOption
        {
            get { return _selectedPdfaOption; }
            set
            {
                if (SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name))
                    if (_selectedPortalOutput != null)
                        hasModificationsOnOutputs = hasModificationsOnOutputs || _selectedPdfaOption != value;
                    else
                        hasModificationsOnOutputs = true;
                else
                    hasModificationsOnOutputs = false;
                _selectedPdfaOption = value;
                OnPropertyChanged("SelectedPdfaOption");
            }
        }

        /// <summary>
        /// Its setter raises no change; the format setter announces PdfaOptionsVisibility after
        /// FillDocType has set it.
        /// </summary>
        public Visibility PdfaOptionsVisibility
        {
            get { return _pdfaOptionsVisibility; }
            set { _pdfaOptionsVisibility = value; }
        }

        /// <summary>
        /// Null is ignored. A quality change counts only between two non-empty qualities; with a
        /// saved output the flag is true when format, type or quality differs from the saved
        /// values.
        /// </summary>
        public DocQualityOutputModel SelectedDocQualityOutputModel
        {
            get { return _selectedDocQualityOutputModel; }
            set
            {
                if (value == null) return;
                if (_selectedDocQualityOutputModel != null)
                {
                    if (SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name))
                    {
                        if (!string.IsNullOrEmpty(_selectedDocQualityOutputModel.Quality) &&
                            _selectedDocQualityOutputModel.Quality != value.Quality)
                            if (_selectedPortalOutput != null)
                                hasModificationsOnOutputs =
                                    _selectedPortalOutput.DocFormat !=
                                    SelectedDocFormatOutputModel.FormatOutput ||
                                    _selectedPortalOutput.DocType != SelectedDocTypeOutputModel.Type ||
                                    _selectedPortalOutput.DocQuality != value.Quality;
                            else
                                hasModificationsOnOutputs = true;
                    }
                    else
                    {
                        hasModificationsOnOutputs = false;
                    }
                }
                _selectedDocQualityOutputModel = value;
                OnPropertyChanged("SelectedDocQualityOutputModel");
            }
        }

        public Visibility DocTypeOutputVisibility
        {
            get { return _docTypeOutputVisibility; }
            set
            {
                _docTypeOutputVisibility = value;
                OnPropertyChanged("DocTypeOutputVisibility");
            }
        }

        public Visibility DocQualityOutputVisibility
        {
            get { return _docQualityOutputVisibility; }
            set
            {
                _docQualityOutputVisibility = value;
                OnPropertyChanged("DocQualityOutputVisibility");
            }
        }

        public bool WfHasModels
        {
            get { return _wfHasModels; }
            set
            {
                _wfHasModels = value;
                OnPropertyChanged("WfHasModels");
                OnPropertyChanged("LibelleModel");
            }
        }

        public string LoaderContent
        {
            get { return _loaderContent; }
            set
            {
                _loaderContent = value;
                OnPropertyChanged("LoaderContent");
            }
        }

        /// <summary>
        /// Enables portal type selection only for a named workflow model; the workflow model setter
        /// raises its change.
        /// </summary>
        public bool CanSelectPortalModel
        {
            get { return SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name); }
        }

        public Visibility LoaderVisibility
        {
            get { return _loaderVisibility; }
            set
            {
                _loaderVisibility = value;
                OnPropertyChanged("LoaderVisibility");
            }
        }

        public ObservableCollection<OBSWorkflowModel> ObsWorkflowModels
        {
            get { return _obsWorkflowModels; }
            set { _obsWorkflowModels = value; }
        }

        /// <summary>
        /// Switching models may prompt to save the previous one; Yes saves, No discards, Cancel
        /// keeps the previous model.
        /// </summary>
        public OBSWorkflowModel SelectedWorkflowModel
        {
            get { return _selectedWorkflowModel; }
            set
            {
                try
                {
                    // Kept so the previous model can be saved or restored after the prompt.
                    var origValue = _selectedWorkflowModel;
                    // The field changes before the prompt, but format, index and portal selections
                    // still belong to the previous model, so saving origValue stores what the user
                    // edited.
                    _selectedWorkflowModel = value;
                    if (hasModifications || hasModificationsOnOutputs)
                    {
                        // A null value, as set after a delete or a refresh, skips the prompt; the
                        // reload below then clears the flags.
                        if (value != null)
                        {
                            var dialogResult = System.Windows.Forms.MessageBox.Show(I18n._("SolleLor.Message.SaveModification"),
                                I18n._("Confirmation"),
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.Yes)
                            {
                                if (!SaveObsWorkflowModel(origValue))
                                {
                                    // The revert is posted to the form's message loop so it runs
                                    // after this setter returns; restoring inside the setter would
                                    // leave the control showing the new item.
                                    _frmMapping.BeginInvoke(new Action(() =>
                                    {
                                        _selectedWorkflowModel = origValue;
                                        OnPropertyChanged("SelectedWorkflowModel");
                                    }));
                                    return;
                                }
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                _frmMapping.BeginInvoke(new Action(() =>
                                {
                                    _selectedWorkflowModel = origValue;
                                    OnPropertyChanged("SelectedWorkflowModel");
                                }));
                                return;
                            }
                            // Reached after No or a successful save; the previous model's edits
                            // are discarded or stored.
                            hasModifications = false;
                            hasModificationsOnOutputs = false;
                        }
                    }
                    // Cleared before reloading so choices made while loading are not compared with
                    // the previous model's output.
                    _selectedPortalOutput = null;
                    // Indexes are loaded first because the portal type setter builds one candidate
                    // list per ObsIndexModels entry.
                    LoadIndexOfObsWorkflowModel();
                    // Clearing the portal type empties the candidate lists;
                    // FillMappingDataFromPortalOutputs then selects the saved type, if any.
                    if (SelectedPortalTypeDocumentModel != null && !string.IsNullOrEmpty(SelectedPortalTypeDocumentModel.Name)) SelectedPortalTypeDocumentModel = null;
                    FillMappingDataFromPortalOutputs();
                    OnPropertyChanged("SelectedWorkflowModel");
                    OnPropertyChanged("CanSelectPortalModel");
                    OnPropertyChanged("CanConfigureKeyWordsForPdf");
                    OnPropertyChanged("AddIndexesToKeyWords");
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }
            }
        }

        public ObservableCollection<PortalTypeDocumentModel> PortalTypeDocumentModels
        {
            get { return _portalTypeDocumentModels; }
            set { _portalTypeDocumentModels = value; }
        }

        /// <summary>
        /// Setting a type rebuilds every candidate list from that type's metadata and restores
        /// saved index mappings when the type matches the saved output.
        /// </summary>
        public PortalTypeDocumentModel SelectedPortalTypeDocumentModel
        {
            get { return _selectedPortalTypeDocumentModel; }
            set
            {
                try
                {
                    _selectedPortalTypeDocumentModel = value;

                    // Null clears the candidate lists; an Id of 0 leaves them unchanged.
                    if (_selectedPortalTypeDocumentModel == null && ListFiltredPortalIndexModels != null)
                    {
                        ListFiltredPortalIndexModels.Clear();
                    }
                    if (_selectedPortalTypeDocumentModel != null && _selectedPortalTypeDocumentModel.Id != 0)
                    {
                        AllPortalIndexModels.Clear();
                        if (ListFiltredPortalIndexModels != null) ListFiltredPortalIndexModels.Clear();
                        // The type is looked up by Id in _docTypes, whose ids are strings; an Id
                        // not found there makes the dereference throw, and the catch logs it with
                        // the lists already cleared.
                        foreach (var metadata in
                            _docTypes.FirstOrDefault(
                                t => t.type.id == _selectedPortalTypeDocumentModel.Id.ToString())
                                .type.metadatas)
                        {
                            // Metadata holding a list is typed LIST whatever its declared type,
                            // and its id must parse as an int.
                            AllPortalIndexModels.Add(new PortalIndexModel
                            {
                                IdIndexPortal = int.Parse(metadata.metadata.id),
                                IsMandatory = metadata.metadata.mandatory,
                                Name = metadata.metadata.name,
                                TypeIndex =
                                    metadata.metadata.list == null
                                        ? metadata.metadata.type
                                        : DMSType.LIST.ToString()
                            });
                        }
                        // Each plugin index gets a list starting with a blank PortalIndexModel,
                        // which has IdIndexPortal 0 and means no mapping, followed by the portal
                        // indexes compatible with its type.
                        foreach (var obsIndexModel in ObsIndexModels)
                        {
                            var lstTypedFilter = GetListFiltredIndexes(obsIndexModel.Type);
                            if (ListFiltredPortalIndexModels != null)
                            {
                                ListFiltredPortalIndexModels.Add(new ListPortalIndexModel());
                                ListFiltredPortalIndexModels[ObsIndexModels.IndexOf(obsIndexModel)]
                                    .LstPortalIndexModel.Add(new PortalIndexModel());
                                foreach (var indexModel in lstTypedFilter)
                                    ListFiltredPortalIndexModels[ObsIndexModels.IndexOf(obsIndexModel)]
                                        .LstPortalIndexModel.Add(indexModel);
                            }
                        }
                        // Picking the saved type restores its index mappings and is not a change;
                        // any other type counts as a modification.
                        if (_selectedPortalOutput != null && _selectedPortalOutput.IdDocumentType ==
                            _selectedPortalTypeDocumentModel.Id)
                        {
                            hasModifications = false;
                            FillPortalIndex();
                        }
                        else
                        {
                            hasModifications = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", GetType(), ex);
                }
                // Raised even after a logged exception, so the view shows the stored selection.
                OnPropertyChanged("SelectedPortalTypeDocumentModel");
            }
        }

        public ObservableCollection<OBSIndexModel> ObsIndexModels
        {
            get { return _obsIndexModels; }
            set { _obsIndexModels = value; }
        }

        public ObservableCollection<ListPortalIndexModel> ListFiltredPortalIndexModels
        {
            get { return _listFiltredPortalIndexModels; }
            set { _listFiltredPortalIndexModels = value; }
        }

        public ObservableCollection<PortalIndexModel> AllPortalIndexModels
        {
            get { return _allPortalIndexModels; }
            set { _allPortalIndexModels = value; }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Asks LicenceManager which formats DocFormatInput can be converted to, then selects the
        /// saved output's format for the current model, or the input format itself when nothing is
        /// saved.
        /// </summary>
        private void InitOutputFormat()
        {
            try
            {
                List<string> conversionTypes = LicenceManager.GetConversionTypes(DocFormatInput);
                LstDocFormatOutputModel.Clear();
                foreach (string conversionType in conversionTypes)
                {
                    LstDocFormatOutputModel.Add(new DocFormatOutputModel(conversionType));
                }
                DRADEZA.Output portalOutputExist = null;
                if (SelectedWorkflowModel != null && ObsPluginOutputObPortal != null &&
                    ObsPluginOutputObPortal.Outputs != null && ObsPluginOutputObPortal.Outputs.Any())
                {
                    // A model with an Id looks for its own output; a whole-workflow mapping, whose
                    // Id is empty, takes the first output.
                    portalOutputExist = !string.IsNullOrEmpty(SelectedWorkflowModel.Id)
                        ? ObsPluginOutputObPortal.Outputs.FirstOrDefault(
                            p => p.IdModel == SelectedWorkflowModel.Id)
                        : ObsPluginOutputObPortal.Outputs[0];
                }
                if (portalOutputExist != null)
                {
                    // If the saved or input format is missing from the allowed list,
                    // FirstOrDefault gives null and no format is selected. For example, input PDF
                    // with no saved output selects PDF only when LicenceManager lists PDF.
                    SelectedDocFormatOutputModel =
                        LstDocFormatOutputModel.FirstOrDefault(
                            s => s.FormatOutput == portalOutputExist.DocFormat);
                }
                else
                {
                    SelectedDocFormatOutputModel =
                        LstDocFormatOutputModel.FirstOrDefault(x => x.FormatOutput == DocFormatInput);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Replaces the type choices of the selected format and selects the first one. PDF gets
        /// Image and Text/Image from TIF input, and Default, Image and Text/Image from PDF input.
        /// Formats not listed leave the choices unchanged.
        /// </summary>
        private void FillDocType(string outputType)
        {
            try
            {
                // Collapsed by default; only the PDFA case shows the PDF/A options.
                PdfaOptionsVisibility = Visibility.Collapsed;
                switch (outputType)
                {
                    case "WORD":
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Clear();
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                        {
                            Type = "WORD 2007"
                        });
                        SelectedDocTypeOutputModel = SelectedDocFormatOutputModel.LstDocTypeOutputModel.First();
                        break;
                    case "EXCEL":
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Clear();
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                        {
                            Type = "Excel 97-2003"
                        });
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                        {
                            Type = "Excel 2007"
                        });
                        SelectedDocTypeOutputModel = SelectedDocFormatOutputModel.LstDocTypeOutputModel.First();
                        break;
                    case "PDFA":
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Clear();
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                        {
                            Type = "Text/Image"
                        });
                        SelectedDocTypeOutputModel = SelectedDocFormatOutputModel.LstDocTypeOutputModel.First();
                        PdfaOptionsVisibility = Visibility.Visible;
                        // Every switch to PDFA resets the option to the default;
                        // FillOutputTypeLists then puts back a saved option.
                        SelectedPdfaOption = OBSConst.DEFAULT_DOC_TYPE_PDFA;
                        break;
                    case "PDF":
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.Clear();
                        if (DocFormatInput.ToUpper() == "TIF")
                        {
                            SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                            {
                                Type = "Image"
                            });
                            SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                            {
                                Type = "Text/Image"
                            });
                        }
                        else
                        {
                            if (DocFormatInput.ToUpper() == "PDF")
                            {
                                SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                                {
                                    Type = "Default"
                                });
                                SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                                {
                                    Type = "Image"
                                });
                                SelectedDocFormatOutputModel.LstDocTypeOutputModel.Add(new DocTypeOutputModel
                                {
                                    Type = "Text/Image"
                                });
                            }
                        }
                        SelectedDocTypeOutputModel = SelectedDocFormatOutputModel.LstDocTypeOutputModel.First();
                        break;
                    // TIF has neither type nor quality; the current objects are blanked rather
                    // than replaced, and both visibility methods then hide their controls.
                    case "TIF":
                        SelectedDocTypeOutputModel.Type = null;
                        SelectedDocQualityOutputModel.Quality = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Offers Low, Standard and High for the selected type and preselects Standard; any failure
        /// is ignored.
        /// </summary>
        private void FillQualityOutput()
        {
            try
            {
                SelectedDocTypeOutputModel.LstDocQualityOutputModel.Clear();
                SelectedDocTypeOutputModel.LstDocQualityOutputModel.Add(new DocQualityOutputModel { Quality = "Low" });
                SelectedDocTypeOutputModel.LstDocQualityOutputModel.Add(new DocQualityOutputModel { Quality = "Standard" });
                SelectedDocTypeOutputModel.LstDocQualityOutputModel.Add(new DocQualityOutputModel { Quality = "High" });
                SelectedDocQualityOutputModel =
                    SelectedDocTypeOutputModel.LstDocQualityOutputModel.Where(e => e.Quality == "Standard")
                        .First();
            }
            catch (Exception)
            {
                //ignored
            }
        }

        /// <summary>
        /// Quality is shown only for a non-TIF format with a chosen type that is not Default, Excel
        /// 97-2003 or Excel 2007. For example, PDF with Image shows it, PDF with Default hides it,
        /// and EXCEL with Excel 2007 hides it.
        /// </summary>
        private void SetQualityOutputVisibility()
        {
            try
            {
                DocQualityOutputVisibility = SelectedDocFormatOutputModel != null &&
                                             SelectedDocTypeOutputModel != null && 
                                             SelectedDocFormatOutputModel.FormatOutput != "TIF" &&
                                             !string.IsNullOrEmpty(SelectedDocTypeOutputModel.Type) &&
                                             SelectedDocTypeOutputModel.Type != "Default".Trim() && !SelectedDocTypeOutputModel.Type.Trim().Equals("Excel 97-2003".Trim())
                    && !SelectedDocTypeOutputModel.Type.Trim().Equals("Excel 2007".Trim())
                                                 ? Visibility.Visible
                                                 : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Type is shown for any selected format except TIF.
        /// </summary>
        private void SetDocTypeOutputVisibility()
        {
            DocTypeOutputVisibility = SelectedDocFormatOutputModel != null &&
                                      SelectedDocFormatOutputModel.FormatOutput != "TIF"
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        /// <summary>
        /// Keeps the keywords option only for PDF and PDFA. Switching to WORD clears it, and
        /// switching back to PDF does not set it again.
        /// </summary>
        private void SetAddIndexToKeyWords()
        {
            var tmpBackup = AddIndexesToKeyWords;
            AddIndexesToKeyWords = SelectedDocFormatOutputModel != null && (SelectedDocFormatOutputModel.FormatOutput ==
                                                                            "PDF" || SelectedDocFormatOutputModel.FormatOutput == "PDFA") && tmpBackup;
        }

        /// <summary>
        /// Runs when the initial load completes. It resets the flags, rebuilds the portal types and
        /// workflow models, and marks every saved output valid.
        /// </summary>
        public void InitDataMapping()
        {
            try
            {
                hasModifications = false;
                hasModificationsOnOutputs = false;
                // Defaults to true; GetObsWorkflowModels sets it false when the workflow has no
                // LAD models.
                WfHasModels = true;
                ObsWorkflowModels.Clear();
                ObsIndexModels.Clear();
                PortalTypeDocumentModels.Clear();
                foreach (
                    var dt in
                        _docTypes.Where(t => t.type.rule.active)
                    )
                {
                    // Portal types must be filled before the workflow models, because selecting a
                    // model restores its saved type from this collection.
                    PortalTypeDocumentModels.Add(new PortalTypeDocumentModel
                    {
                        Id = int.Parse(dt.type.id),
                        Name = dt.type.name
                    });
                }
                GetObsWorkflowModels(ObsPluginOutputObPortal.SelectedModelsLad, ObsPluginOutputObPortal.WorkflowName);
                // Decides whether a successful save closes the form or only confirms.
                hasLadModel = !string.IsNullOrEmpty(ObsPluginOutputObPortal.SelectedModelsLad);
                foreach (var output in ObsPluginOutputObPortal.Outputs)
                {
                    output.IsValide = true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Builds one entry per selected LAD model, each carrying its saved portal type id, and
        /// selects the model of the first saved output. Without models it builds a single entry,
        /// with an empty Id, named after the workflow.
        /// </summary>
        public void GetObsWorkflowModels(string selectedModelsLad, string workflowName)
        {
            try
            {
                if (!string.IsNullOrEmpty(selectedModelsLad))
                {
                    foreach (var model in Utility.GetSelectedModels(selectedModelsLad))
                    {
                        var obsWorkflowModel = new OBSWorkflowModel(model.Id, model.Name);
                        // Every output must be a PortalOutput, or Cast throws and the catch logs
                        // it.
                        if (ObsPluginOutputObPortal.Outputs.Cast<PortalOutput>().Any(p => p.IdModel == model.Id))
                        {
                            var outputTmp = ObsPluginOutputObPortal.Outputs.Cast<PortalOutput>().FirstOrDefault(
                                    p => p.IdModel == model.Id);
                            if (outputTmp != null)
                                obsWorkflowModel.IdTypeDocPortal = outputTmp.IdDocumentType;
                        }

                        ObsWorkflowModels.Add(obsWorkflowModel);
                    }
                    // When no model matches the first output's IdModel, FirstOrDefault gives null
                    // and nothing is selected.
                    if (ObsPluginOutputObPortal.Outputs.Any() && ObsPluginOutputObPortal.Outputs.Count > 0)
                        SelectedWorkflowModel =
                            ObsWorkflowModels.FirstOrDefault(
                                model => model.Id == ObsPluginOutputObPortal.Outputs[0].IdModel);
                }
                else
                {
                    var obsWorkflowModel = new OBSWorkflowModel(string.Empty, workflowName);
                    ObsWorkflowModels.Add(obsWorkflowModel);
                    SelectedWorkflowModel = _obsWorkflowModels.FirstOrDefault();
                    WfHasModels = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Rebuilds the indexes offered for mapping. Indexes from plugins other than the LAD
        /// manager, matched case-insensitively, come first; for a model, its LAD settings' indexes
        /// follow. This order fixes each index's position in ListFiltredPortalIndexModels.
        /// </summary>
        private void LoadIndexOfObsWorkflowModel()
        {
            try
            {
                ObsIndexModels.Clear();
                _indexOfModelLad.Clear();
                // Without a named model the lists stay empty.
                if (SelectedWorkflowModel == null || string.IsNullOrEmpty(SelectedWorkflowModel.Name)) return;
                foreach (
                    var i in
                        ListIndexInCheckedPlugins.Where(
                            i => i.PluginProducer.ToLower() != IndexAPI.PluginProducerLadManager.ToLower())
                    )
                {
                    var currTypeLabel = string.Empty;
                    // Only list indexes carry a label, taken from their LIST_NAME property when
                    // present.
                    if (i.Type == "list" && i.Properties != null)
                    {
                        if (i.Properties.ContainsKey("LIST_NAME")) currTypeLabel = i.Properties["LIST_NAME"];
                    }
                    var obsIndexModel = new OBSIndexModel(i.Name, i.Type, i.IsMandatory, i.PluginProducer, currTypeLabel);
                    ObsIndexModels.Add(obsIndexModel);
                }
                if (SelectedWorkflowModel.IsModel)
                {
                    foreach (var indexLad in Utility.GetModelSettings(SelectedWorkflowModel.Id).IndexesLad)
                    {
                        var obsIndexModel = new OBSIndexModel(indexLad.Name, indexLad.Type.ToString(), indexLad.Mandatory, IndexAPI.PluginProducerLadManager, string.Empty);
                        ObsIndexModels.Add(obsIndexModel);
                        _indexOfModelLad.Add(new DRADEZA.Index(indexLad));
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Restores the saved mapping of the selected model: output format, type and quality,
        /// portal type with index mappings, and keyword settings.
        /// </summary>
        private void FillMappingDataFromPortalOutputs()
        {
            try
            {
                // Cleared first so a model without saved keywords starts with none.
                _selectedIndexKeyWords.Clear();
                if (SelectedWorkflowModel == null) return;
                GetSelectedPortalOutput();
                FillOutputTypeLists();
                if (_selectedPortalOutput != null)
                {
                    if (_portalTypeDocumentModels != null && _portalTypeDocumentModels.Count() > 0)
                    {
                        SelectedPortalTypeDocumentModel =
                            _portalTypeDocumentModels.FirstOrDefault(
                                typeOfdocument => typeOfdocument.Id == _selectedPortalOutput.IdDocumentType);
                        if (SelectedPortalTypeDocumentModel != null)
                            SelectedWorkflowModel.IdTypeDocPortal = SelectedPortalTypeDocumentModel.Id;
                    }
                    // The flag is stored as the text written by bool.ToString on save and parsed
                    // back with bool.Parse; an empty value keeps the current setting. The parsed
                    // value also becomes the baseline for the keywords checkbox.
                    if (!string.IsNullOrEmpty(_selectedPortalOutput.AddIndexesToKeywords))
                        _currOutputUserKeyWords = AddIndexesToKeyWords =
                            bool.Parse(_selectedPortalOutput.AddIndexesToKeywords);
                    if (AddIndexesToKeyWords && _selectedPortalOutput.SelectedIndexes != null)
                        _selectedIndexKeyWords = _selectedPortalOutput.SelectedIndexes.ToList();
                }
                else
                {
                    // No saved output means the model has no portal type.
                    SelectedWorkflowModel.IdTypeDocPortal = 0;
                }
                // The setters called above set the flags, so they are cleared once loading is
                // done.
                hasModifications = false;
                hasModificationsOnOutputs = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// A whole-workflow mapping uses the output with an empty IdModel, and a model uses the
        /// output with its Id. With no outputs the field keeps its value, which the model setter
        /// has just cleared.
        /// </summary>
        private void GetSelectedPortalOutput()
        {
            try
            {
                if (SelectedWorkflowModel == null) return;
                if (ObsPluginOutputObPortal.Outputs.Any())
                {
                    if (!SelectedWorkflowModel.IsModel)
                        _selectedPortalOutput = (PortalOutput)
                            ObsPluginOutputObPortal.Outputs.FirstOrDefault(o => string.IsNullOrEmpty(o.IdModel));
                    else
                        _selectedPortalOutput = (PortalOutput)
                            ObsPluginOutputObPortal.Outputs.FirstOrDefault(o => o.IdModel == SelectedWorkflowModel.Id);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Sets format, PDF/A option, type and quality from the saved output in that order, since
        /// each setter rebuilds the next list before the saved value is searched for.
        /// </summary>
        private void FillOutputTypeLists()
        {
            try
            {
                if (_selectedPortalOutput == null) return;
                if (LstDocFormatOutputModel != null)
                {
                    SelectedDocFormatOutputModel =
                        LstDocFormatOutputModel.FirstOrDefault(
                            format => format.FormatOutput == _selectedPortalOutput.DocFormat);
                    if (SelectedDocFormatOutputModel != null &&
                        !string.IsNullOrEmpty(SelectedDocFormatOutputModel.FormatOutput) &&
                        SelectedDocFormatOutputModel.FormatOutput.ToUpper().Equals("PDFA"))
                        SelectedPdfaOption = _selectedPortalOutput.DocPDFAType != null
                            ? _selectedPortalOutput.DocPDFAType
                            : OBSConst.DEFAULT_DOC_TYPE_PDFA;
                }
                // A saved type or quality missing from the rebuilt list gives null, which those
                // setters ignore, so the cascade's defaults remain.
                if (SelectedDocFormatOutputModel != null && SelectedDocFormatOutputModel.LstDocTypeOutputModel != null)
                    SelectedDocTypeOutputModel =
                        SelectedDocFormatOutputModel.LstDocTypeOutputModel.FirstOrDefault(
                            outType => outType.Type == _selectedPortalOutput.DocType);
                if (SelectedDocTypeOutputModel != null && SelectedDocTypeOutputModel.LstDocQualityOutputModel != null)
                    SelectedDocQualityOutputModel =
                        SelectedDocTypeOutputModel.LstDocQualityOutputModel.FirstOrDefault(
                            q => q.Quality == _selectedPortalOutput.DocQuality);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Selects, for each plugin index, the portal index recorded under the same name in the
        /// saved output and disables it. The candidate lists share PortalIndexModel objects, so the
        /// disabled entry is disabled in every list.
        /// </summary>
        private void FillPortalIndex()
        {
            try
            {
                if (_selectedPortalOutput == null) return;
                if (SelectedPortalTypeDocumentModel == null) return;
                foreach (var obsIndexModel in ObsIndexModels)
                {
                    if (ListFiltredPortalIndexModels != null)
                    {
                        var listIndexModel = ListFiltredPortalIndexModels[ObsIndexModels.IndexOf(obsIndexModel)];
                        //get index on plugin output regarding plugin index name
                        var portalIndex = _selectedPortalOutput.Indexes.FirstOrDefault(i => i.Name == obsIndexModel.Name);
                        if (portalIndex != null && portalIndex.DMSIndex != null)
                        {
                            var portalIndexModel = listIndexModel.LstPortalIndexModel.FirstOrDefault(
                                    indexPortal => indexPortal.IdIndexPortal == int.Parse(portalIndex.DMSIndex.ID));
                            if (portalIndexModel != null)
                            {
                                listIndexModel.SelectedPortalIndexModel = portalIndexModel;
                                portalIndexModel.IsEnabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Maps a plugin index type to the portal index types it can feed. Text-like types take
        /// TEXT, LIST, FORMATED or ALPHANUMERIC; numeric, date and decimal take their own type;
        /// static and IndexFromSql take all. An unknown type gets an empty list, leaving only the
        /// blank choice.
        /// </summary>
        private List<PortalIndexModel> GetListFiltredIndexes(string type)
        {
            try
            {
                if (type == "text" || type == "alphanumeric" || type == "formated" || type == "SpoolPrint" ||
                    type == IndexType.BARCODE.ToString() || type == "FileToIndex" || type == "list" ||
                    type == "SubListIndex")
                    return
                        AllPortalIndexModels.Where(
                                i =>
                                    i.TypeIndex == DMSType.TEXT.ToString() ||
                                    i.TypeIndex == DMSType.LIST.ToString() ||
                                    i.TypeIndex == DMSType.FORMATED.ToString() ||
                                    i.TypeIndex == DMSType.ALPHANUMERIC.ToString())
                            .ToList();
                if (type == "number" || type == "numeric" || type == IndexType.NUMERIC.ToString())
                    return AllPortalIndexModels.Where(i => i.TypeIndex == DMSType.NUMERIC.ToString()).ToList();
                if (type == "date" || type == IndexType.DATE.ToString())
                    return AllPortalIndexModels.Where(i => i.TypeIndex == DMSType.DATE.ToString()).ToList();
                if (type == "static" || type == IndexType.STATIC.ToString() || type == "IndexFromSql")
                    return AllPortalIndexModels.ToList();
                if (type == "decimal" || type == "montant" || type == IndexType.DECIMAL.ToString())
                    return AllPortalIndexModels.Where(i => i.TypeIndex == DMSType.DECIMAL.ToString()).ToList();
                if (type == "barcode" || type == "IndexFromSql")
                    return AllPortalIndexModels.Where(i => i.TypeIndex == DMSType.TEXT.ToString()).ToList();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return new List<PortalIndexModel>();
        }

        /// <summary>
        /// Clears the keywords option after a model's mapping is deleted.
        /// </summary>
        private void InitControls()
        {
            try
            {
                AddIndexesToKeyWords = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion

        #region Click Events

        /// <summary>
        /// Fetches document types when none are cached or when the portal configuration has
        /// changed, and lists when none are cached or when they were synchronized. Since &amp;&amp;
        /// binds tighter than ||, a null _docTypes still fetches when the configuration flag is
        /// set.
        /// </summary>
        private void loadData_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                LoaderContent = I18n._("lblLoading.Text");
                LoaderVisibility = Visibility.Visible;
                if (_docTypes != null && _docTypes.Any() == false || OBPortalManager.PortalConfigHasChanged)
                {
                    // GetDocumentTypes returns either the list or an exception object, so the
                    // result is told apart by its exact type.
                    var result = _dmsManager.GetDocumentTypes();
                    if (result != null && result.GetType() == typeof(List<DocumentType>))
                    {
                        // Only types with an active rule are kept, and the flag is cleared once
                        // the fetch succeeds.
                        _docTypes = ((List<DocumentType>)result).Where(t => t.type.rule.active).ToList();
                        OBPortalManager.PortalConfigHasChanged = false;
                    }
                    else
                    {
                        // Builds the error text: a server error for WebException, a specific
                        // message for ObException, and in every case the association-not-allowed
                        // note.
                        _error = null;
                        if (result != null && result.GetType() == typeof(WebException))
                            _error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                        if (result != null && result.GetType() == typeof(ObException))
                            _error = ObExceptionManager.GetTypesDocumentsError((ObException)result);
                        _error += Environment.NewLine +
                                  I18n._("OBSPluginOutputOBPortal.MappingViewModel.AssociationNotAllowed");
                    }
                }
                if (portalLists != null && portalLists.Any() == false || OBPortalManager.ObListsSyncronized)
                {
                    var result = _dmsManager.GetLists();
                    if (result != null && result.GetType() == typeof(List<ListsObject>))
                    {
                        // A successful list fetch also clears the synchronization flag, so the
                        // next load uses the cached lists.
                        portalLists = (List<ListsObject>)result;
                        OBPortalManager.ObListsSyncronized = false;
                    }
                    else
                    {
                        _error = null;
                        if (result != null && result.GetType() == typeof(WebException))
                            _error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                    }
                }
            }
            catch (Exception exception)
            {
                LoaderVisibility = Visibility.Collapsed;
                LogFileManager.Error("", GetType(), exception);
            }
        }

        private void loadData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Mapping data is initialized even after a failed fetch, with whatever types are
                // cached.
                InitDataMapping();
                if (_docTypes != null && _docTypes.Count() == 0 &&
                    _error != null)
                {
                    WfHasModels = false;
                    System.Windows.Forms.MessageBox.Show(
                        I18n._("OBSPluginOutputOBPortal.MappingViewModel.DocumentsTypesErrorMessage") +
                        Environment.NewLine + _error, I18n._("LADManager.error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                LoaderVisibility = Visibility.Collapsed;
                _frmMapping.Focus();
            }
            catch (Exception exception)
            {
                LoaderVisibility = Visibility.Collapsed;
                LogFileManager.Error("", GetType(), exception);
            }
        }

        /// <summary>
        /// Form.Shown is raised only on the first display of a form, so the initial load starts
        /// once.
        /// </summary>
        private void FrmMappingPortalLoaded(object sender, EventArgs e)
        {
            _loadData.RunWorkerAsync();
        }

        /// <summary>
        /// A Yes closes the form only when the save succeeds. The settings are
        /// validated on every close, including when the close is cancelled.
        /// </summary>
        private void FrmMappingClosing(object sender, EventArgs e)
        {
            // No discards pending edits and lets the form close.
            if (hasModifications || hasModificationsOnOutputs)
            {
                var dialogResult = System.Windows.Forms.MessageBox.Show(I18n._("SolleLor.Message.SaveModification"),
                    I18n._("Confirmation"),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    if (!SaveObsWorkflowModel(SelectedWorkflowModel))
                        ((FormClosingEventArgs)e).Cancel = true;
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    ((FormClosingEventArgs)e).Cancel = true;
                }
            }
            ObsPluginOutputObPortal.Validate();
        }

        public RelayCommand ConfigureKeyWordsForPdfCommand { get; set; }

        /// <summary>
        /// Opens the keywords dialog on the current selection. A result that differs in content or
        /// order, as SequenceEqual compares both, is taken and marks a modification.
        /// </summary>
        public void DoConfigureKeyWordsForPdfCommand()
        {
            try
            {
                var frmIndexesToKeywords = new frmIndexesToKeywords(_selectedIndexKeyWords, ListIndexInCheckedPlugins,
                    _indexOfModelLad);
                frmIndexesToKeywords.ShowDialog();
                if (!_selectedIndexKeyWords.SequenceEqual(frmIndexesToKeywords.SelectedIndexes))
                {
                    hasModifications = true;
                    _selectedIndexKeyWords = frmIndexesToKeywords.SelectedIndexes.ToList();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Keywords can be configured only for a named model with PDF or PDFA output.
        /// </summary>
        public bool CanConfigureKeyWordsForPdf
        {
            get
            {
                return SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name) &&
                       SelectedDocFormatOutputModel != null && (SelectedDocFormatOutputModel.FormatOutput == "PDF" ||
                                                                SelectedDocFormatOutputModel.FormatOutput == "PDFA");
            }
        }

        /// <summary>
        /// Bound to the keywords checkbox; set from the saved output, cleared for non-PDF formats,
        /// and stored as text on save.
        /// </summary>
        public bool AddIndexesToKeyWords
        {
            get { return _addIndexesToKeyWords; }
            set
            {
                _addIndexesToKeyWords = value;
                OnPropertyChanged("AddIndexesToKeyWords");
            }
        }

        public RelayCommand AddDocTypeCommand { get; set; }

        /// <summary>
        /// After confirmation, opens the form that creates a portal document type, passing the
        /// manager and this view model.
        /// </summary>
        public void DoAddDocTypeCommand()
        {
            try
            {
                if (
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.MessageBoxAddDocuentType"),
                                                         I18n._("Title.NewDocType"),
                                                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    var frmAddDocType = new FrmAddDocumentType(_dmsManager, this) { Width = 500, Height = 360 };
                    frmAddDocType.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Adding a type is offered only for a named model that is not yet mapped.
        /// </summary>
        public bool CanAddDocTypeCommand()
        {
            return SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name) &&
                   !SelectedWorkflowModel.IsMappedModel;
        }

        public RelayCommand RefreshDocTypesCommand { get; set; }

        /// <summary>
        /// Before refreshing, pending edits go through the same Yes, No and Cancel prompt as a
        /// model switch; a failed save or Cancel stops the refresh.
        /// </summary>
        public void DoRefreshDocTypesCommand()
        {
            try
            {
                if (hasModifications || hasModificationsOnOutputs)
                {
                    var dialogResult = System.Windows.Forms.MessageBox.Show(I18n._("SolleLor.Message.SaveModification"),
                        I18n._("Confirmation"),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        if (!SaveObsWorkflowModel(SelectedWorkflowModel)) return;
                    }
                    else if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    hasModifications = false;
                    hasModificationsOnOutputs = false;
                }
                RefreshDocTypes();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Empties the type list at once and refetches in the background. RunWorkerAsync throws
        /// InvalidOperationException when a refresh is still running.
        /// </summary>
        private void RefreshDocTypes()
        {
            PortalTypeDocumentModels.Clear();
            _listDmsTypes.RunWorkerAsync();
        }

        /// <summary>
        /// Unlike the initial load, a refresh always fetches. e.Result carries the list or the
        /// exception object to the completed handler.
        /// </summary>
        private void listDmsTypes_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                LoaderContent = I18n._("OBSPluginOutputOBPortal.MappingViewModel.Msg.RefreshDocumentTypes");
                LoaderVisibility = Visibility.Visible;
                e.Result = _dmsManager.GetDocumentTypes();
                if (e.Result!=null && e.Result.GetType() == typeof(List<DocumentType>))
                {
                    _docTypes =((List<DocumentType>) e.Result).Where(t => t.type.rule.active).ToList();
                }
            }
            catch (Exception exception)
            {
                e.Result = exception;
                LoaderVisibility = Visibility.Collapsed;
                LogFileManager.Error("", GetType(), exception);
            }
        }

        private void listDmsTypes_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // On success the type list is rebuilt from the refetched types.
                if (e.Result!=null && e.Result.GetType() == typeof(List<DocumentType>))
                {
                    foreach (var dt in _docTypes)
                    {
                        PortalTypeDocumentModels.Add(new PortalTypeDocumentModel
                        {
                            Id = int.Parse(dt.type.id),
                            Name = dt.type.name
                        });
                    }
                    // A model is deselected so its mapping must be picked again; a whole-workflow
                    // entry is set again, which reloads its saved mapping against the new types.
                    if (SelectedWorkflowModel != null)
                        SelectedWorkflowModel = SelectedWorkflowModel.IsModel ? null : SelectedWorkflowModel;
                    LoaderVisibility = Visibility.Collapsed;
                    _frmMapping.Focus();
                }
                else
                {
                    // A null result leaves _error as it was before the message is shown.
                    if (e.Result != null)
                    {
                        if (e.Result.GetType() == typeof(WebException))
                            _error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                        if (e.Result.GetType() == typeof(ObException))
                            _error = ObExceptionManager.GetTypesDocumentsError((ObException)e.Result);
                        _error += Environment.NewLine +
                                  I18n._("OBSPluginOutputOBPortal.MappingViewModel.AssociationNotAllowed");
                    }
                    _frmMapping.Focus();
                    LoaderVisibility = Visibility.Collapsed;
                    System.Windows.Forms.MessageBox.Show(
                        I18n._("OBSPluginOutputOBPortal.MappingViewModel.DocumentsTypesErrorMessage") +
                        Environment.NewLine + _error, I18n._("LADManager.error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public bool CanRefreshDocTypesCommand()
        {
            return true;
        }

        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// Validates and saves the current model. SaveObsWorkflowModel returns false after a logged
        /// exception.
        /// </summary>
        public void DoSaveCommand()
        {
            SaveObsWorkflowModel(SelectedWorkflowModel);
        }

        /// <summary>
        /// Validates in order: a model is given, a format is chosen, a portal type is chosen, every
        /// mandatory plugin index is mapped, and every mandatory portal index is used. Each failure
        /// shows a message and returns false. On success it builds a new PortalOutput and stores it
        /// in place of the old one.
        /// </summary>
        private bool SaveObsWorkflowModel(OBSWorkflowModel obsWfModel)
        {
            try
            {
                // The current output stays invalid if validation fails, so IsConfiguredPlugin
                // reports the plugin as not configured.
                if (_selectedPortalOutput != null) _selectedPortalOutput.IsValide = false;
                // This query is only evaluated in the final mandatory check, after the mapped
                // portal indexes are collected.
                var portalIndexModelList = AllPortalIndexModels.Where(p => p.IsMandatory);
                if (obsWfModel == null)
                {
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.NoModelSelectionned"),
                                                         I18n._("frmSharePointSettings.msg.error"),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                var currentPortalOutput = new PortalOutput();
                // A whole-workflow mapping leaves IdModel null, which selects the replace-all
                // branch below.
                if (obsWfModel.IsModel)
                    currentPortalOutput.IdModel = obsWfModel.Id;
                if (SelectedDocFormatOutputModel == null || SelectedDocFormatOutputModel.FormatOutput == null)
                {
                    LogFileManager.Info("Format ouput non spécifié", GetType());
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.NotValidAssociationOutputType"),
                        I18n._("frmSharePointSettings.msg.error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                currentPortalOutput.DocFormat = SelectedDocFormatOutputModel.FormatOutput;
                if (currentPortalOutput.DocFormat.ToUpper().Equals("PDFA"))
                    currentPortalOutput.DocPDFAType = SelectedPdfaOption;
                // For TIF the type is null, as FillDocType blanked it.
                currentPortalOutput.DocType = SelectedDocTypeOutputModel.Type;
                if (SelectedDocQualityOutputModel != null)
                    currentPortalOutput.DocQuality = SelectedDocQualityOutputModel.Quality;
                if (SelectedPortalTypeDocumentModel == null)
                {
                    LogFileManager.Info("Type de document non spécifié", GetType());
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.NotValidAssociationDocType"),
                        I18n._("frmSharePointSettings.msg.error"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Written as "True" or "False", which FillMappingDataFromPortalOutputs reads back
                // with bool.Parse.
                currentPortalOutput.AddIndexesToKeywords = AddIndexesToKeyWords.ToString();
                if (AddIndexesToKeyWords) currentPortalOutput.SelectedIndexes = _selectedIndexKeyWords.ToList();
                currentPortalOutput.IdDocumentType = SelectedPortalTypeDocumentModel.Id;
                obsWfModel.IdTypeDocPortal = SelectedPortalTypeDocumentModel.Id;
                currentPortalOutput.Indexes = new List<Index>();
                var portalIndexModels = new List<PortalIndexModel>();
                foreach (var obsIndexModel in ObsIndexModels)
                {
                    var index = new Index
                    {
                        Name = obsIndexModel.Name,
                        IsMandatory = obsIndexModel.IsMandatory,
                        Type = obsIndexModel.Type,
                        PluginProducer = obsIndexModel.PluginProducer,
                    };
                    // The candidate list at the same position holds this index's selection.
                    var indexPortal = ListFiltredPortalIndexModels[ObsIndexModels.IndexOf(obsIndexModel)].SelectedPortalIndexModel;
                    // IdIndexPortal 0 is the blank entry and counts as unmapped.
                    if (indexPortal != null && indexPortal.IdIndexPortal != 0)
                    {
                        portalIndexModels.Add(indexPortal);
                        // TypeIndex is parsed case-insensitively and must name a DMSType member.
                        index.DMSIndex = new DMSIndex((DMSType)Enum.Parse(typeof(DMSType), indexPortal.TypeIndex, true), indexPortal.IsMandatory,
                            indexPortal.IdIndexPortal.ToString(), indexPortal.Name);
                    }
                    else if (obsIndexModel.IsMandatory)
                    {
                        LogFileManager.Info("Index obs obligatoire non asscoié", GetType());
                        System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.NotValidAssociationMandatoryRuleIndex"),
                                                             I18n._("frmSharePointSettings.msg.error"),
                                                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    currentPortalOutput.Indexes.Add(index);
                }
                // Mandatory portal indexes are compared as instances from AllPortalIndexModels,
                // which the selections also are. For example, with mandatory A and B and only A
                // mapped, B remains and saving fails.
                if (portalIndexModelList.Except(portalIndexModels).Any())
                {
                    LogFileManager.Info("index portal obligatoire non asscoié", GetType());
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.NotValidAssociationMandatoryPortalIndex"),
                                                         I18n._("frmSharePointSettings.msg.error"),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (currentPortalOutput.IdModel != null)
                {
                    // A model mapping removes any whole-workflow output, then replaces the output
                    // with the same IdModel.
                    RemoveWorkflowMapping();
                    ObsPluginOutputObPortal.Outputs.Remove(
                        ObsPluginOutputObPortal.Outputs.FirstOrDefault(
                            output => output.IdModel == currentPortalOutput.IdModel));
                    ObsPluginOutputObPortal.Outputs.Add(currentPortalOutput);
                }
                else
                {
                    // A whole-workflow mapping replaces every output with this single one.
                    ObsPluginOutputObPortal.Outputs.Clear();
                    ObsPluginOutputObPortal.Outputs.Add(currentPortalOutput);
                }
                hasModifications = false;
                hasModificationsOnOutputs = false;
                // The new output becomes the baseline for change detection.
                _selectedPortalOutput = currentPortalOutput;
                _selectedPortalOutput.IsValide = true;
                ObsPluginOutputObPortal.Validate();
                // Without LAD models a successful save closes the form; the flags are already
                // cleared, so the closing handler does not prompt again.
                if (hasLadModel == false)
                    _frmMapping.Close();
                else
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.AssociationSaved"), I18n._("Information"),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                // Callers treat false as a failed save: the model switch is reverted and the close
                // is cancelled.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the output with a null IdModel, so a whole-workflow mapping does not remain next
        /// to model mappings.
        /// </summary>
        private void RemoveWorkflowMapping()
        {
            try
            {
                var portalOutput =
                    (PortalOutput)ObsPluginOutputObPortal.Outputs.FirstOrDefault(output => output.IdModel == null);
                if (portalOutput != null)
                    ObsPluginOutputObPortal.Outputs.Remove(portalOutput);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Saving needs a named workflow model.
        /// </summary>
        public bool CanSaveCommand()
        {
            return SelectedWorkflowModel != null && !string.IsNullOrEmpty(SelectedWorkflowModel.Name);
        }

        public RelayCommand DeleteCommand { get; set; }

        /// <summary>
        /// Only Yes deletes; No and Cancel both keep the mapping. A model loses only its own
        /// output; a whole-workflow mapping clears all outputs and its portal type.
        /// </summary>
        public void DoDeleteCommand()
        {
            try
            {
                if (
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.DeleteAssociation"),
                                                         I18n._("Confirmation"),
                                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    if (SelectedWorkflowModel.IsModel)
                    {
                        ObsPluginOutputObPortal.Outputs.Remove(
                            ObsPluginOutputObPortal.Outputs.FirstOrDefault(
                                output => output.IdModel == SelectedWorkflowModel.Id));
                    }
                    else
                    {
                        ObsPluginOutputObPortal.Outputs.Clear();
                        SelectedPortalTypeDocumentModel = null;
                    }
                    System.Windows.Forms.MessageBox.Show(I18n._("MappingViewModel.AssociationDeleted"),
                                                         I18n._("Information"),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SelectedWorkflowModel.IdTypeDocPortal = 0;
                    if (SelectedWorkflowModel.IsModel)
                    {
                        // Deselecting the model empties its indexes and keywords through the
                        // workflow model setter before the keywords option is cleared.
                        SelectedWorkflowModel = null;
                        InitControls();
                    }
                    // No saved output remains, so later edits are compared against nothing.
                    _selectedPortalOutput = null;
                    hasModifications = false;
                    hasModificationsOnOutputs = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Deleting needs a model that is already mapped.
        /// </summary>
        public bool CanDeleteCommand()
        {
            return SelectedWorkflowModel != null && SelectedWorkflowModel.IsMappedModel;
        }

        public RelayCommand CloseCommand { get; set; }

        public void DoCloseCommand()
        {
            _frmMapping.Close();
        }

        public bool CanCloseCommand()
        {
            return true;
        }

        public RelayCommand<object> DisableSelectedIndexPortalCommand { get; set; }

        /// <summary>
        /// Receives the combo box SelectionChangedEventArgs. The portal index that was deselected
        /// is enabled again and the newly chosen one is disabled in every candidate list, so each
        /// portal index is mapped to at most one plugin index.
        /// </summary>
        public void DoDisableSelectedIndexPortalCommand(object obj)
        {
            try
            {
                var e = obj as SelectionChangedEventArgs;
                if (e == null) return;
                PortalIndexModel portalIndexModel = null;
                PortalIndexModel oldIndex = null;
                PortalIndexModel newIndex = null;
                if (e.RemovedItems != null && e.RemovedItems.Count > 0)
                    oldIndex = e.RemovedItems[0] as PortalIndexModel;
                if (e.AddedItems != null && e.AddedItems.Count > 0)
                    newIndex = e.AddedItems[0] as PortalIndexModel;

                foreach (var listFiltredPortalIndexModel in ListFiltredPortalIndexModels)
                {
                    if (oldIndex != null)
                    {
                        portalIndexModel =
                            listFiltredPortalIndexModel.LstPortalIndexModel.FirstOrDefault(
                                i => i.IdIndexPortal == oldIndex.IdIndexPortal);
                        if (portalIndexModel != null)
                            portalIndexModel.IsEnabled = true;
                    }
                    // The blank entry has no name and is never disabled.
                    if (newIndex != null && !string.IsNullOrEmpty(newIndex.Name))
                    {
                        portalIndexModel =
                            listFiltredPortalIndexModel.LstPortalIndexModel.FirstOrDefault(
                                i => i.IdIndexPortal == newIndex.IdIndexPortal);
                        if (portalIndexModel != null)
                            portalIndexModel.IsEnabled = false;
                    }
                }
                // With a saved output, hasModifications is recomputed from scratch by comparing
                // each selection's id with the saved DMS ID as text. For example, saved id 12 and
                // chosen 15 sets it; choosing 12 again clears it if the other indexes match.
                if (_selectedPortalOutput != null)
                {
                    hasModifications = false;
                    foreach (var obsIndexModel in ObsIndexModels)
                    {
                        if ((ListFiltredPortalIndexModels != null) & ListFiltredPortalIndexModels.Count() > 0)
                        {
                            var selectedPortalIndexModel =
                                ListFiltredPortalIndexModels[ObsIndexModels.IndexOf(obsIndexModel)]
                                    .SelectedPortalIndexModel;
                            if (selectedPortalIndexModel != null)
                            {
                                var index =
                                    _selectedPortalOutput.Indexes.FirstOrDefault(i => i.Name == obsIndexModel.Name);
                                if (index != null)
                                {
                                    var indexDms = index.DMSIndex;
                                    if (indexDms != null)
                                    {
                                        if (selectedPortalIndexModel.IdIndexPortal.ToString() != indexDms.ID)
                                            hasModifications = true;
                                    }
                                    else
                                    {
                                        hasModifications = true;
                                    }
                                }
                                else if (selectedPortalIndexModel.IdIndexPortal != 0)
                                {
                                    hasModifications = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public RelayCommand CheckUncheckKeyWordsForPdfCommand { get; set; }
        /// <summary>
        /// Set by InitDataMapping from the selected LAD models; decides whether a successful save
        /// closes the form.
        /// </summary>
        public bool hasLadModel { get; private set; }

        /// <summary>
        /// Marks a modification when the checkbox differs from the saved value, or when it matches
        /// but the keyword list differs from the saved one in content or order.
        /// </summary>
        public void DoCheckUncheckKeyWordsForPdfCommand()
        {
            try
            {
                hasModifications = _currOutputUserKeyWords != AddIndexesToKeyWords ||
                                   (_currOutputUserKeyWords == AddIndexesToKeyWords &&
                                    !_selectedIndexKeyWords.SequenceEqual(_selectedPortalOutput.SelectedIndexes));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion
    }
}
