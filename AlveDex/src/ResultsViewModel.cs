/*
 * Validates an index configuration and runs a simulated index search by sending ordered
 * notifications over the MVVM Light default messenger. The index model, the shared visibility
 * object and the index control all arrive as messages, and they must be received before
 * ViewCommand is evaluated or a run completes. ViewCommand shows the loader and starts a
 * background worker that only pauses. The worker's completion handler checks the date format and
 * the keyword zones, sends the drawing and search messages, and then hides the loader. Edits to
 * watched index properties or to the search zone reset the drawn zones, using a snapshot taken at
 * each run.
 */
using EnumModel = DRADEZA.EnumModel;
using FRMENGINELib;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using I18n = OPI.I18n;
using IndexAPI = DRADEZA.IndexAPI;
using LogFileManager = OPI.LogFileManager;
using MessageBox = System.Windows.Forms.MessageBox;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Visibility = System.Windows.Visibility;

namespace AlveDex
{
   
    class ResultsViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the uctIndex message; UpdateUI reads its DataContext, so the message must
        /// arrive before any simulation finishes.
        /// </summary>
        private uctIndex _uctIndex = null;
        /// <summary>
        /// Instance shared with other view models; its LoaderVisibility gates both this ViewCommand
        /// and the zone controls' command.
        /// </summary>
        private IndexModelVisibility _indexModelVisibility;
        /// <summary>
        /// Deep clone (Clone(true)) taken on receipt and at every completed run;
        /// IndexModelPropertyChanged compares the live model against it through EstEgale.
        /// </summary>
        private IndexModel _tempIndex = null;
        private IndexModel _indexModel;
        /// <summary>
        /// Its DoWork only waits; all searching and drawing happens in RunWorkerCompleted.
        /// </summary>
        private BackgroundWorker _backgroundWorker = new BackgroundWorker();
        private string _viewMessageError = String.Empty;
        public ResultsViewModel()
        {
            // Each registration fills one piece of state from broadcasts elsewhere; until all
            // three have arrived, methods that read them can fail.
            Messenger.Default.Register<IndexModelVisibility>(this, OnReceiveIndexModelVisibility);
            Messenger.Default.Register<IndexModel>(this, OnReceiveIndex);
            Messenger.Default.Register<uctIndex>(this, OnReceiveuctIndex);
            this.ViewCommand = new RelayCommand(DoViewCommand, CanViewCommand);

            // Removing each handler before adding it leaves exactly one subscription; on this
            // freshly created worker the removals find nothing.
            this._backgroundWorker.DoWork -= bg_DoWork;
            this._backgroundWorker.DoWork += bg_DoWork;
            this._backgroundWorker.RunWorkerCompleted -= bg_RunWorkerCompleted;
            this._backgroundWorker.RunWorkerCompleted += bg_RunWorkerCompleted;
        }

        public IndexModel IndexModel
        {
            get { return _indexModel; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (_indexModel == value) { return; }
                _indexModel = value;
                OnPropertyChanged("IndexModel");
            }
        }

        public string ViewMessageError
        {
            get { return this._viewMessageError; }
            set
            {
                if (this._viewMessageError == value) { return; }
                this._viewMessageError = value;
                OnPropertyChanged("ViewMessageError");
            }
        }

        public RelayCommand ViewCommand
        {
            get;
            set;
        }
        public void DoViewCommand()
        {
            // RunWorkerAsync throws if a run is still active. CanViewCommand guards against this
            // only through LoaderVisibility, so the loader is shown here, on the UI thread.
            _indexModelVisibility.LoaderVisibility = Visibility.Visible;
            this._backgroundWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Besides answering, each evaluation rewrites ViewMessageError, so the shown text follows
        /// the first failing check in this order. A null IndexModel returns false and leaves the
        /// message untouched.
        /// </summary>
        public bool CanViewCommand()
        {
            if (this.IndexModel != null)
            {
                // A visible loader means a run is active, and starting the worker again would
                // throw.
                if(_indexModelVisibility.LoaderVisibility == Visibility.Visible)
                {
                    return false;
                }

                if (this.IndexModel.IsExpertMode && String.IsNullOrEmpty(this.IndexModel.Regex))
                {
                    ViewMessageError = I18n._("AlveDex.SimulateErrorMessageRegex");
                    return false;
                }
           
                // Example: KeyWordMode IN_ZONE, KeyWord "Total" and a SearchZone of width 0
                // returns false with the zone-properties message. An empty keyword skips this
                // check.
                if(this.IndexModel.KeyWordMode == DRADEZA.EnumModel.KeyWordMode.IN_ZONE && !string.IsNullOrEmpty(this.IndexModel.KeyWord))
                {
                    if(this.IndexModel.SearchZone.Height == 0 || this.IndexModel.SearchZone.Width == 0)
                    {
                        ViewMessageError = I18n._("AlveDex.SimulateErrorMessageZoneProperties");
                        return false;
                    }
                }

                // Requires SelectionConfigurationIndex on the shared visibility object to be set.
                if(_indexModelVisibility.SelectionConfigurationIndex.IsSearchByKeyWord && String.IsNullOrEmpty(this.IndexModel.KeyWord))
                {
                    ViewMessageError = I18n._("AlveDex.SimulateErrorMessageKeyWord");
                    return false;
                }

                ViewMessageError = I18n._("AlveDex.SimulateResult");
                return true;
            }
            return false;
        }
        /// <summary>
        /// The snapshot is taken before the handlers are attached. The handlers are detached only
        /// in FrmIndexClosed, and SearchZone and FrmIndex must be non-null here.
        /// </summary>
        private void OnReceiveIndex(IndexModel indexModel)
        {
            this.IndexModel = indexModel;
            if (this.IndexModel != null)
            {
                _tempIndex = this.IndexModel.Clone(true) as IndexModel;
                this.IndexModel.PropertyChanged += IndexModelPropertyChanged;
                this.IndexModel.SearchZone.PropertyChanged += SearchZonePropertyChanged;
                this.IndexModel.FrmIndex.FormClosed += FrmIndexClosed;
            }
        }

        /// <summary>
        /// Valide le formatage de la date rencontré lors d'un
        /// index représentant une date
        /// </summary>
        /// <param name="date"></param>
        /// <returns>true si la date est valide</returns>
        private bool ValidateDate(string date)
        {
            // Example: "DD/MM/YYYY" gives two slashes and D=2, M=2, Y=4, and 2+2+4+2 equals its
            // length of 10, so it is valid. Lowercase "dd/mm/yyyy" counts no letters and fails
            // both tests. A null date throws inside the try, is logged, and gives false.
            try
            {
                // FirstOrDefault yields '\0' when a separator is absent from LadDateSeparators, so
                // that count then counts NUL characters.
                int countDash = date.Count(s => s == DRADEZA.IndexAPI.LadDateSeparators.FirstOrDefault(d=>d=='-'));
                int countDot = date.Count(s => s == DRADEZA.IndexAPI.LadDateSeparators.FirstOrDefault(d => d == '.'));
                int countDiag = date.Count(s => s == DRADEZA.IndexAPI.LadDateSeparators.FirstOrDefault(d => d == '/'));
                // An enum name's first character is used, so only uppercase D, M and Y are
                // counted.
                int countD = date.Count(s => s == DRADEZA.EnumModel.DateFormat.D.ToString()[0]);
                int countM = date.Count(s => s == DRADEZA.EnumModel.DateFormat.M.ToString()[0]);
                int countY = date.Count(s => s == DRADEZA.EnumModel.DateFormat.Y.ToString()[0]);

                bool separatorIsValid = (countDash == 2 && countDiag == 0 && countDot == 0) 
                    || (countDash == 0 && countDiag == 2 && countDot == 0)
                    || (countDash == 0 && countDiag == 0 && countDot == 2);

                // The +2 accounts for exactly two separators, so no other character may appear.
                bool formatSizeIsValid = countD + countM + countY + 2 == date.Count()
                    && countD >= 1 && countD <= 2
                    && countM >= 1 && countM <= 2
                    && (countY == 2 || countY == 4);

                // The second clause accepts a string made only of D, M and Y letters with no
                // separators. An empty string also passes, because 0 equals 0.
                return (separatorIsValid && formatSizeIsValid)
                    || date.Count() == countD + countM + countY;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la validation du format date.", this.GetType(), ex);
            }
            return false;
        }
        /// <summary>
        /// Sends the same three-message reset, in this order, that the keyword-not-found path in
        /// bg_RunWorkerCompleted sends.
        /// </summary>
        private void InitConfiguration() {
            Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
            Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
            Messenger.Default.Send(new NotificationMessage("InitConfiguration"));
        }
        private void UpdateUI(Form formIndex) {
            formIndex.Focus();
        }
        /// <summary>
        /// Collapsing the loader is what re-enables ViewCommand and the zone controls. Focus
        /// returns to the index form only when the control's DataContext is an IndexViewModel with
        /// a form.
        /// </summary>
        private void UpdateUI() {
            _indexModelVisibility.LoaderVisibility = Visibility.Collapsed;

            IndexViewModel itemDataContext = _uctIndex.DataContext as IndexViewModel;

            if(itemDataContext != null && itemDataContext._frmIndex != null)
            {
                this.UpdateUI(itemDataContext._frmIndex);
            }
        }
        private void OnReceiveuctIndex(uctIndex uctIndex)
        {
            _uctIndex = uctIndex;
        }


        /// <summary>
        /// Detaches from whatever IndexModel holds at closing time, not from the sender.
        /// </summary>
        private void FrmIndexClosed(object sender, FormClosedEventArgs e) 
        {
            this.IndexModel.PropertyChanged -= IndexModelPropertyChanged;
            this.IndexModel.SearchZone.PropertyChanged -= SearchZonePropertyChanged;
        }
        /// <summary>
        /// Only the listed properties count, and only when the model differs from the last
        /// snapshot. Example: after a run with KeyWord "Total", changing it to "Net" resets the
        /// zones.
        /// </summary>
        private void IndexModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.IndexModel != null && _tempIndex != null)
            {
                if (e.PropertyName == "KeyWord" || e.PropertyName == "KeyWordMode" ||
                   e.PropertyName == "SearchMode" || e.PropertyName == "TypeIndex" ||
                   e.PropertyName == "Regex" || e.PropertyName == "SelectedPosition" ||
                   e.PropertyName == "SelectedPage")
                {
                    if (!this.IndexModel.EstEgale(_tempIndex))
                    {
                        this.InitConfiguration();
                    }
                }
            }
        }
        /// <summary>
        /// Any search-zone change resets the zones unconditionally, with no snapshot comparison.
        /// </summary>
        private void SearchZonePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.InitConfiguration();
        }

        /// <summary>
        /// Runs on the worker thread. The 500 ms pause is the worker's whole job.
        /// </summary>
        private void bg_DoWork(object sender, DoWorkEventArgs e)
        {
            _indexModelVisibility.LoaderVisibility = Visibility.Visible;
            Thread.Sleep(500);
        }
        /// <summary>
        /// Each early exit calls UpdateUI before showing its message box, so the loader is hidden
        /// before the modal dialog appears. Exceptions are logged, and the loader is collapsed
        /// directly.
        /// </summary>
        private void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.IndexModel != null)
                {
                    // Refreshing the snapshot first makes later edits compare against the
                    // configuration that was just simulated.
                    _tempIndex = this.IndexModel.Clone(true) as IndexModel;

                    // If no option has the date-format name, .Value on null throws, and the catch
                    // below logs the error and hides the loader.
                    if (this.IndexModel.TypeIndex == EnumModel.IndexType.DATE && !this.ValidateDate(this.IndexModel.Options.FirstOrDefault(o => o.Name == DRADEZA.IndexAPI.LadIndexDateformat).Value))
                    {
                        this.UpdateUI();
                        MessageBox.Show(I18n._("AlveDex.ResultsViewModel.invalidDate.msg"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                    if (this.IndexModel.SearchMode.Equals(EnumModel.SearchMode.KEY_WORD))
                    {
                        if (DRADEZA.Zone.IsNullOrEmpty(this.IndexModel.KeyWordSearchZone))
                        {
                            this.UpdateUI();
                            MessageBox.Show(I18n._("AlveDex.ResultsViewModel.drawKeyWordZone.msg"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;

                        }
                        Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
                    }
                    // MVVM Light delivers Send synchronously, so KeyWordZone is checked after the
                    // keyword search just requested.
                    Messenger.Default.Send(new NotificationMessage("SearchKeyWordZone"));
                    // A keyword that is set but was not located resets the zones and stops the
                    // run.
                    if (!String.IsNullOrEmpty(this.IndexModel.KeyWord) && DRADEZA.Zone.IsNullOrEmpty(this.IndexModel.KeyWordZone))
                    {
                        Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
                        Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
                        Messenger.Default.Send(new NotificationMessage("InitConfiguration"));
                        this.UpdateUI();
                        MessageBox.Show(I18n._("AlveDex.ResultsViewModel.keyWordNotFound.msg"), I18n._("frmMain.msg.Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The shared visibility object is sent again to its recipients, this instance
                    // included.
                    Messenger.Default.Send(_indexModelVisibility);
                    // The search zone is recalculated only around a keyword that was found.
                    if (!string.IsNullOrEmpty(this.IndexModel.KeyWord) && !DRADEZA.Zone.IsNullOrEmpty(this.IndexModel.KeyWordZone))
                    {
                        Messenger.Default.Send(new NotificationMessage("CalculateSearchZone"));
                    }
                    Messenger.Default.Send(new NotificationMessage("SearchIndexValues"));
                    // Without a keyword, the result zone is searched directly.
                    if (string.IsNullOrEmpty(this.IndexModel.KeyWord))
                    {
                        Messenger.Default.Send(new NotificationMessage("SearchIndexResultZone"));
                    }
                    Messenger.Default.Send(new NotificationMessage("DrawIndexZones"));
                }
                // Also runs when IndexModel is null, so the loader is hidden in every case that
                // raises no exception.
                this.UpdateUI();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de la simulation du résultat.", this.GetType(), ex);
                if (_indexModelVisibility != null)
                {
                    _indexModelVisibility.LoaderVisibility = Visibility.Collapsed;
                }
            }
        }
        private void OnReceiveIndexModelVisibility(IndexModelVisibility indexModelVisibility) {
            _indexModelVisibility = indexModelVisibility;
        } 

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises this class's own PropertyChanged event, which maps to INotifyPropertyChanged
        /// because the class lists the interface again.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
