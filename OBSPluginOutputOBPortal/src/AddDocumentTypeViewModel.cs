/*
 * Drives the window that creates a portal document type for the selected workflow model and links
 * each index field to portal metadata. The add command chains two background workers. The first
 * sends a naming grammar built from the chosen root folder and the naming templates, and its
 * completion handler stores the returned document type and starts the second. The second fills a
 * shared list with one created or reused metadata entry per index, and its completion handler
 * turns that list into a PortalOutput, replaces any output for the same model and closes the
 * window. Loader state and the chosen root folder arrive as messenger messages.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using DRADEZA.CoreDMS;
using DRADEZA.ExceptionsOBS;
using OPI;
using OpenBeeApi.Common;
using OpenBeeApi.Common.Serialisation;
using OpenBeeApi.WSRestV2Response.DocumentTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace OBSPluginOutputOBPortal
{
    public class AddDocumentTypeViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private DmsManager _dmsManager = null;
        private FrmAddDocumentType _window = null;
        private MappingViewModel _mappingViewModel;
        /// <summary>
        /// Localized detail appended to the failure message box. Each completion handler resets it
        /// to null first, so a result of an unrecognised type shows only the generic heading.
        /// </summary>
        private object error;
        /// <summary>
        /// Set by the document type completion handler before the metadata worker starts, and read
        /// by that worker and by its completion handler.
        /// </summary>
        private DocumentTypeObject documentTypeObject;
        private string _folderNaming;
        private string _documentNaming;
        private ContextMenu _folderNamingContextMenu;
        private ContextMenu _documentNamingContextMenu;
        private string _message;
        private RootFolderViewModel _rootFolderViewModel;

        /// <summary>
        /// Runs the document type creation. It is chained to the metadata worker only when it
        /// yields a DocumentTypeObject.
        /// </summary>
        private BackgroundWorker docType = new BackgroundWorker();
        private BackgroundWorker metadata = new BackgroundWorker();
        /// <summary>
        /// Shared between the metadata worker and its completion handler. It is cleared at the
        /// start of each metadata run, so it only holds entries from the latest attempt.
        /// </summary>
        private List<Metadata> metadatas = new List<Metadata>();

        /// <summary>
        /// Root folder id placed in the grammar tree. It stays "1" until a "SelectedRootFolder"
        /// notification supplies a folder.
        /// </summary>
        private string _folderId = "1";
        private string _rootFolder = "/";
        /// <summary>
        /// Cleared when the folder picker is opened and set again when a folder selection arrives,
        /// so Browse is disabled while the picker is shown.
        /// </summary>
        private bool _canBrowse = true;
        private Visibility _loaderVisibility = Visibility.Collapsed;




        /// <summary>
        /// Leaves every dependency and command null. Only the three-argument constructor creates
        /// the commands and messenger registrations.
        /// </summary>
        public AddDocumentTypeViewModel() { }
        public AddDocumentTypeViewModel(DmsManager dmsManager, MappingViewModel mappingViewModel, FrmAddDocumentType frmAddDocumentType)
        {
            _dmsManager = dmsManager;
            _mappingViewModel = mappingViewModel;
            _window = frmAddDocumentType;
            BrowseCommand = new RelayCommand(DoBrowseCommand, CanBrowseCommand);
            AddDocumentTypeCommand = new RelayCommand(DoAddDocumentTypeCommand, CanAddDocumentTypeCommand);
            TextChangedCommandFolderNaming = new RelayCommand<TextBox>(TextChangedFolderNaming);
            TextChangedCommandDocumentNaming = new RelayCommand<TextBox>(TextChangedDocumentNaming);

            // Loader messages and folder notifications from any sender reach this instance through
            // the default messenger.
            Messenger.Default.Register<LoaderMessage>(this, UpdateLoader);
            Messenger.Default.Register<NotificationMessage<Folder>>(this, message =>
            {
                switch (message.Notification)
                {
                    case "SelectedRootFolder":
                        var folder = message.Content;
                        if (folder != null)
                        {
                            _folderId = folder.FolderId;
                            RootFolder = "/" + folder.FolderName;
                            _canBrowse = true;
                        }
                        // Runs even when the notification carries no folder. It returns the window
                        // to the narrow width that DoBrowseCommand checks before widening.
                        _window.Width = 500;
                        break;
                }
            });
        }

        public string RootFolder
        {
            get { return _rootFolder; }
            // The event is raised on every set, including when the value is unchanged.
            set { if (_rootFolder != value) { _rootFolder = value; } OnPropertyChanged("RootFolder"); }
        }
        public string FolderNaming
        {
            get { return _folderNaming; }
            set { if (_folderNaming != value) { _folderNaming = value; } OnPropertyChanged("FolderNaming"); }
        }
        public string DocumentNaming
        {
            get { return _documentNaming; }
            set { if (_documentNaming != value) { _documentNaming = value; } OnPropertyChanged("DocumentNaming"); }
        }

        public ContextMenu FolderNamingContextMenu
        {
            // Rebuilt from the current index list on every read. The value given to the setter is
            // stored but not returned.
            get { return AddFolderNamingContextMenu(); }
            set { _folderNamingContextMenu = value; OnPropertyChanged("FolderNamingContextMenu"); }
        }
        public ContextMenu DocumentNamingContextMenu
        {
            get { return AddDocumentNamingContextMenu(); }
            set { _documentNamingContextMenu = value; OnPropertyChanged("DocumentNamingContextMenu"); }
        }


        public Visibility LoaderVisibility
        {
            get { return _loaderVisibility; }
            set { _loaderVisibility = value; OnPropertyChanged("LoaderVisibility"); }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }

        /// <summary>
        /// Builds one clickable entry per index of the selected model. Each entry shows the token
        /// "&lt;Name&gt;", and clicking it appends that token to DocumentNaming, so an index named
        /// Client adds "&lt;Client&gt;".
        /// </summary>
        private ContextMenu AddDocumentNamingContextMenu()
        {
            var folderNamingContextMenu = new ContextMenu();
            foreach (var item in _mappingViewModel.ObsIndexModels)
            {
                var menuItem = new TextBlock();
                menuItem.Text = "<" + item.Name + ">";
                menuItem.MouseUp += DocumentNamingItemClick;
                folderNamingContextMenu.Items.Add(menuItem);
            }
            return folderNamingContextMenu;
        }
        private void DocumentNamingItemClick(object sender, RoutedEventArgs e)
        {
            var selectedItem = ((TextBlock)sender).Text.ToString();
            DocumentNaming += selectedItem;
        }
        /// <summary>
        /// Works like the document menu, but each token starts with "/". Clicking Year then Client
        /// on an empty FolderNaming yields "/&lt;Year&gt;/&lt;Client&gt;", one path level per
        /// index.
        /// </summary>
        private ContextMenu AddFolderNamingContextMenu()
        {
            var folderNamingContextMenu = new ContextMenu();
            foreach (var item in _mappingViewModel.ObsIndexModels)
            {
                var menuItem = new TextBlock();
                menuItem.Text = "/<" + item.Name + ">";
                menuItem.MouseUp += FolderNamingItemClick;
                folderNamingContextMenu.Items.Add(menuItem);
            }
            return folderNamingContextMenu;
        }
        private void FolderNamingItemClick(object sender, RoutedEventArgs e)
        {
            var selectedItem = ((TextBlock)sender).Text.ToString();
            FolderNaming += selectedItem;
        }


        /// <summary>
        /// A busy message shows the loader with its text. A null or idle message only collapses the
        /// loader and leaves the last text in Message. The update is queued through BeginInvoke on
        /// the current thread's dispatcher.
        /// </summary>
        private void UpdateLoader(LoaderMessage loaderMessage)
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                if (loaderMessage != null && loaderMessage.IsBusy)
                {
                    LoaderVisibility = Visibility.Visible;
                    Message = loaderMessage.Message;
                }
                else
                {
                    LoaderVisibility = Visibility.Collapsed;
                }
            }));
        }

        public RelayCommand AddDocumentTypeCommand { get; set; }
        /// <summary>
        /// Each handler is removed before being added, so repeated clicks keep exactly one
        /// subscription. Without the removal, every run would fire the handlers once more for each
        /// earlier click.
        /// </summary>
        public void DoAddDocumentTypeCommand()
        {
            docType.DoWork -= new DoWorkEventHandler(docType_DoWork);
            docType.DoWork += new DoWorkEventHandler(docType_DoWork);
            docType.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(docType_RunWorkerCompleted);
            docType.RunWorkerCompleted += new RunWorkerCompletedEventHandler(docType_RunWorkerCompleted);

            metadata.DoWork -= new DoWorkEventHandler(metadata_DoWork);
            metadata.DoWork += new DoWorkEventHandler(metadata_DoWork);
            metadata.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(metadata_RunWorkerCompleted);
            metadata.RunWorkerCompleted += new RunWorkerCompletedEventHandler(metadata_RunWorkerCompleted);

            // Shows the loader before the worker starts; each failure path below sends an idle
            // message to hide it again.
            Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage { IsBusy = true, Message = I18n._("OBSPluginOutputOBPortal.MappingViewModel.Msg.AddDocType") });
            docType.RunWorkerAsync();
        }
        /// <summary>
        /// Builds the naming grammar on the worker thread. Its name is the DocumentNaming template,
        /// and its tree prefixes FolderNaming with the root folder id, so id "42" and FolderNaming
        /// "&lt;Year&gt;/&lt;Client&gt;" give "idFolder&lt;42&gt;/&lt;Year&gt;/&lt;Client&gt;". The
        /// call's return value, or a thrown exception, becomes the worker result.
        /// </summary>
        private void docType_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var grammar = new Grammar();
                grammar.name = DocumentNaming;
                grammar.tree = "idFolder" + "<" + _folderId + ">" + "/" + FolderNaming;
                e.Result = _dmsManager.AddDocumentType(_mappingViewModel.SelectedWorkflowModel.Name, grammar, "1");
            }
            catch (Exception ex)
            {
                e.Result = ex;
                LogFileManager.Error("", GetType(), ex);
                Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage {IsBusy = false, Message = string.Empty});
            }
        }
        /// <summary>
        /// Continues to the metadata step only when the result's exact runtime type is
        /// DocumentTypeObject. Otherwise it hides the loader and shows an error whose detail is the
        /// server error text for a WebException, the mapped message for an ObException, or nothing
        /// for any other result.
        /// </summary>
        private void docType_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                error = null;
                if (e.Result != null && e.Result.GetType() == typeof(DocumentTypeObject))
                {
                    documentTypeObject = e.Result as DocumentTypeObject;
                    metadata.RunWorkerAsync();
                }
                else
                {
                    if (e.Result != null)
                    {
                        if (e.Result.GetType() == typeof(WebException))
                            error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                        if (e.Result.GetType() == typeof(ObException))
                            error = ObExceptionManager.AddDocTypeError(e.Result as ObException);
                    }
                    Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage { IsBusy = false, Message = string.Empty });
                    System.Windows.MessageBox.Show(I18n._("MappingViewModel.AddDocTypeError") + Environment.NewLine + error, I18n._("LADManager.error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage { IsBusy = false, Message = string.Empty });
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Resolves one portal metadata id per index of the selected model and records it in
        /// metadatas. When the document type has no metadata yet, every index gets a newly created
        /// entry. When it already has some, an entry with the same name is reused and only
        /// unmatched indexes are created. A failure stops the loop and leaves a non-null result,
        /// which the completion handler treats as an error.
        /// </summary>
        private void metadata_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                metadatas.Clear();
                string id = string.Empty;
                Metadatas metadata = null;
                string values = string.Empty;
                List<string> items = new List<string>();
                foreach (OBSIndexModel obsIndexModel in _mappingViewModel.ObsIndexModels)
                {
                    // Reset per index because VerifyList appends the list's item names to items.
                    values = string.Empty;
                    items.Clear();
                    if (documentTypeObject != null && !documentTypeObject.metadatas.Any())
                    {
                        #region if Object does NOT EXIT
                        // List indexes need a portal list first. An empty id from VerifyList makes
                        // the DMS manager's last error the result and ends the loop.
                        if (obsIndexModel.Type == "list")
                        {
                            values = VerifyList(items, obsIndexModel);
                            if (String.IsNullOrEmpty(values)) { e.Result = _dmsManager.LastError; break; }
                        }

                        // The result is checked by exact type for WebException or ObException.
                        // Anything else is taken, through ToString, as the new metadata id.
                        var res = _dmsManager.AddDocumentTypeMetadata(obsIndexModel, documentTypeObject.id, values);
                        if (res.GetType() == typeof(WebException) || res.GetType() == typeof(ObException))
                        { e.Result = res; break; }
                        id = res.ToString();

                        #endregion
                    }
                    else
                    {
                        #region if Object exist
                        if (documentTypeObject != null)
                        {
                            // Matching is by exact name and takes the first metadata of the
                            // document type that carries the index's name.
                            metadata = documentTypeObject.metadatas.FirstOrDefault(z => z.metadata.name == obsIndexModel.Name);
                            if (metadata == null)
                            {
                                if (obsIndexModel.Type == "list")
                                {
                                    values = VerifyList(items, obsIndexModel);
                                    if (String.IsNullOrEmpty(values)) { e.Result = _dmsManager.LastError; break; }
                                }
                                var res = _dmsManager.AddDocumentTypeMetadata(obsIndexModel, documentTypeObject.id, values);
                                if (res.GetType() == typeof(WebException) || res.GetType() == typeof(ObException))
                                { e.Result = res; break; }
                                id = res.ToString();
                            }
                            else
                            {
                                // An existing metadata is reused by id. The entry recorded below
                                // still takes the mandatory flag and type from the index, not from
                                // the portal.
                                id = metadata.metadata.id;
                            }
                        }

                        #endregion
                    }
                    // The type is the index type converted by SwitchTypeIndexToDmsType and stored
                    // as text, which the completion handler parses back into DMSType ignoring
                    // case.
                    if (!String.IsNullOrEmpty(id))
                    {
                        metadatas.Add(new Metadata
                        {
                            id = id,
                            name = obsIndexModel.Name,
                            mandatory = obsIndexModel.IsMandatory,
                            type = _dmsManager.SwitchTypeIndexToDmsType(obsIndexModel.Type).ToString()
                        });
                    }
                    // Without an id, an existing match is copied as the portal returned it. With
                    // neither an id nor a match, the last DMS error ends the run.
                    if (String.IsNullOrEmpty(id))
                    {
                        if (metadata != null)
                            metadatas.Add(metadata.metadata);
                        else
                        {
                            e.Result = _dmsManager.LastError;
                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions become the result so the completion handler reports them; the loader
                // is hidden here as well.
                e.Result = ex;
                LogFileManager.Error("", GetType(), ex);
                Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage { IsBusy = false, Message = string.Empty });
            }
        }
        /// <summary>
        /// Any non-null result means the metadata step failed. On success, the selected format,
        /// type, quality and model ids plus one Index per recorded metadata form a PortalOutput,
        /// which replaces any existing output for the same model before the window closes.
        /// </summary>
        private void metadata_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                error = null;
                if (e.Result != null)
                {
                    // A non-empty LastError on the DMS manager overrides the server error text,
                    // because it is checked second.
                    if (e.Result.GetType() == typeof(WebException))
                        error = I18n._("OBSPluginOutputOBPortal.WebExceptionManager.ServerError");
                    if (!String.IsNullOrEmpty(_dmsManager.LastError))
                        error = ObExceptionManager.AddMetadataError(_dmsManager.LastError);
                    Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage {IsBusy = false, Message = string.Empty});
                    System.Windows.MessageBox.Show(I18n._("MappingViewModel.AddMetadataError") + Environment.NewLine + error, I18n._("frmSharePointSettings.msg.error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    var currentPortalOutput = new PortalOutput();
                    currentPortalOutput.Indexes = new List<Index>();
                    // A missing format output stops here with an error, and no output is stored.
                    if (_mappingViewModel.SelectedDocFormatOutputModel == null ||
                        _mappingViewModel.SelectedDocFormatOutputModel.FormatOutput == null)
                    {
                        Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage { IsBusy = false, Message = string.Empty });
                        LogFileManager.Info("Format ouput non spécifié", GetType());
                        System.Windows.MessageBox.Show(I18n._("MappingViewModel.NotValidAssociationOutputType"), I18n._("frmSharePointSettings.msg.error"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                        return;
                    }
                    currentPortalOutput.DocFormat = _mappingViewModel.SelectedDocFormatOutputModel.FormatOutput;
                    currentPortalOutput.DocType = _mappingViewModel.SelectedDocTypeOutputModel.Type;
                    // Quality is optional and stays unset when nothing is selected.
                    if (_mappingViewModel.SelectedDocQualityOutputModel != null)
                        currentPortalOutput.DocQuality = _mappingViewModel.SelectedDocQualityOutputModel.Quality;
                    currentPortalOutput.IdModel = _mappingViewModel.SelectedWorkflowModel.Id;

                    // The portal id must parse as an int. A non-numeric id throws, and the outer
                    // handler only logs it and hides the loader.
                    currentPortalOutput.IdDocumentType = int.Parse(documentTypeObject.id);
                    foreach (OBSIndexModel obsIndex in _mappingViewModel.ObsIndexModels)
                    {
                        // LastOrDefault picks the most recently added entry when a name occurs
                        // more than once. Indexes with no recorded metadata get no Index.
                        var metadata = metadatas.LastOrDefault(m => m.name == obsIndex.Name);
                        if (metadata != null)
                        {
                            var index = new Index
                            {
                                DMSIndex = new DMSIndex
                                {
                                    DMSType =
                                        (DMSType)
                                            Enum.Parse(typeof(DMSType), metadata.type,
                                                true),
                                    ID = metadata.id,
                                    Mandatory = metadata.mandatory,
                                    Name = metadata.name
                                },
                                IsMandatory = obsIndex.IsMandatory,
                                Name = obsIndex.Name,
                                Type = obsIndex.Type
                            };
                            currentPortalOutput.Indexes.Add(index);
                        }
                    }
                    // Keeps a single output per model id by removing the previous one before
                    // adding the new one.
                    var old = _mappingViewModel.ObsPluginOutputObPortal.Outputs.FirstOrDefault(p => p.IdModel == currentPortalOutput.IdModel);
                    if (old != null) _mappingViewModel.ObsPluginOutputObPortal.Outputs.Remove(old);
                    _mappingViewModel.ObsPluginOutputObPortal.Outputs.Add(currentPortalOutput);

                    if (_mappingViewModel.SelectedWorkflowModel.IsModel)
                    {
                        _mappingViewModel.SelectedWorkflowModel = null;
                    }
                    // Listeners are told to refresh before the confirmation is shown and the
                    // window is closed.
                    Messenger.Default.Send(new NotificationMessage("Refresh"));
                    Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage { IsBusy = false, Message = string.Empty });

                    System.Windows.MessageBox.Show(I18n._("MappingViewModel.ConfirmationAddDocumentType"), I18n._("Information"),
                       MessageBoxButton.OK,
                       MessageBoxImage.Information);

                    _window.Close();
                    _mappingViewModel.hasModifications = false;
                    _mappingViewModel.hasModificationsOnOutputs = false;

                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
                Messenger.Default.Send<LoaderMessage, AddDocumentTypeViewModel>(new LoaderMessage {IsBusy = false, Message = string.Empty});
            }
        }
        /// <summary>
        /// Add is enabled only when both naming templates are non-empty. The root folder already
        /// has the default id "1", so no selection is needed.
        /// </summary>
        public bool CanAddDocumentTypeCommand()
        {
            return !string.IsNullOrEmpty(FolderNaming) && !string.IsNullOrEmpty(DocumentNaming);
        }


        public RelayCommand BrowseCommand { get; set; }
        /// <summary>
        /// Widens the window from 500 to 750 to reveal the folder picker. The exact-width check
        /// keeps repeated calls from widening it further, and a later folder selection restores 500
        /// and re-enables Browse.
        /// </summary>
        public void DoBrowseCommand()
        {
            try
            {
                if (_window.Width == 500) { _window.Width += 250; }
                _canBrowse = false;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }
        public Boolean CanBrowseCommand()
        {
            return _canBrowse;
        }

        public RootFolderViewModel RootFolderViewModel
        {
            get { return _rootFolderViewModel; }
            set { _rootFolderViewModel = value; OnPropertyChanged("RootFolderViewModel"); }
        }

        public RelayCommand<TextBox> TextChangedCommandFolderNaming { get; set; }
        /// <summary>
        /// Normalises the folder template on each text change. Doubled slashes collapse once, a
        /// leading slash is dropped, and a trailing "//" loses its last slash. Tokens for known
        /// indexes are swapped to "#Name#" around ReplaceIllegalChar and restored afterwards, so
        /// "/&lt;Year&gt;//&lt;Client&gt;" reaches ReplaceIllegalChar as "#Year#/#Client#". The
        /// caret moves to the end because the text is rewritten.
        /// </summary>
        private void TextChangedFolderNaming(TextBox text)
        {
            try
            {
                if (text != null)
                {
                    // Replace works on non-overlapping pairs, so "///" becomes "//" and the
                    // trailing check below can still see a doubled slash.
                    text.Text = text.Text.Replace(@"//", @"/");
                    if (text.Text.StartsWith("/")) { text.Text = text.Text.Remove(0, 1); }
                    if (text.Text.EndsWith("//")) { text.Text = text.Text.Remove(text.Text.Length - 1, 1); }
                    var newText = text.Text;
                    foreach (var item in _mappingViewModel.ObsIndexModels)
                    {
                        newText = newText.Replace("<" + item.Name + ">", "#" + item.Name + "#");
                    }
                    newText = Utility.ReplaceIllegalChar(true, newText, string.Empty);
                    foreach (var item in _mappingViewModel.ObsIndexModels)
                    {
                        newText = newText.Replace("#" + item.Name + "#", "<" + item.Name + ">");
                    }
                    text.Text = newText;
                    text.CaretIndex = text.Text.Length;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public RelayCommand<TextBox> TextChangedCommandDocumentNaming { get; set; }
        /// <summary>
        /// Applies the same token shielding as the folder handler, without the slash handling and
        /// with false as ReplaceIllegalChar's first argument.
        /// </summary>
        private void TextChangedDocumentNaming(TextBox text)
        {
            try
            {
                if (text != null)
                {
                    var newText = text.Text;
                    foreach (var item in _mappingViewModel.ObsIndexModels)
                    {
                        newText = newText.Replace("<" + item.Name + ">", "#" + item.Name + "#");
                    }
                    newText = Utility.ReplaceIllegalChar(false, newText, string.Empty);
                    foreach (var item in _mappingViewModel.ObsIndexModels)
                    {
                        newText = newText.Replace("#" + item.Name + "#", "<" + item.Name + ">");
                    }
                    text.Text = newText;
                    text.CaretIndex = text.Text.Length;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Because the class lists INotifyPropertyChanged itself, bindings reach this event through
        /// the interface, and every property here raises it.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns the portal list id for a list-typed index, or an empty string on failure. The
        /// OBS list named by IdList is matched by name against the portal lists already loaded. If
        /// none matches, a portal list with that name is created from the OBS list's item names,
        /// which are also appended to values. A non-numeric IdList throws inside the try and yields
        /// an empty string.
        /// </summary>
        private string VerifyList(List<string> values, OBSIndexModel obsIndexModel)
        {
            var listId = string.Empty;
            try
            {
                var dbList = LISTDB.GetListById(Int32.Parse(obsIndexModel.IdList));
                var nomList = dbList != null ? dbList.NAME : string.Empty;
                //si on trouve une liste portal avec le nom de la liste OBS
                if (_mappingViewModel.portalLists != null && _mappingViewModel.portalLists.Any())
                {
                    var list = _mappingViewModel.portalLists.FirstOrDefault(l => l.name == nomList);
                    listId = list != null ? list.id : string.Empty;
                }
                if (string.IsNullOrEmpty(listId))
                {
                    values.AddRange(LISTDB.GetItemsOfList(int.Parse(obsIndexModel.IdList)).Select(l => l.NAME));
                    var items = values.Select(item => new ListValue
                    {
                        name = item
                    }).ToList();
                    var res = DmsHelper.AddList(nomList, items);
                    // A failed creation returns empty, and a result that is not a string also
                    // leaves the id empty.
                    if (res.GetType() == typeof(WebException) || res.GetType() == typeof(ObException))
                        return string.Empty;
                    if (res.GetType() == typeof(string))
                        listId = res.ToString();
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            return listId;
        }
    }
}
