/*
 * Holds the index model and its selection configuration for zone editing, and fills both from
 * messenger broadcasts. Each received IndexModel gets a fresh SelectionConfigurationIndex with its
 * selection mode set. A received integer marks a page as chosen and stores it on the model as
 * text. DisableControlsCommand tells whether the controls may be used by reading the shared loader
 * visibility.
 */
using FRMENGINELib;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using IndexAPI = DRADEZA.IndexAPI;
using LogFileManager = OPI.LogFileManager;
using System;
using System.ComponentModel;
using Visibility = System.Windows.Visibility;
namespace AlveDex
{
    public  class ZoneConfigurationViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private IndexModelVisibility _indexModelVisibility;
        private IndexModel _indexModel;
        /// <summary>
        /// Rebuilt from the current IndexModel on every IndexModel message.
        /// </summary>
        private SelectionConfigurationIndex _selectionConfigurationIndex;
        public ZoneConfigurationViewModel()
        {
            Messenger.Default.Register<IndexModel>(this, OnReceiveIndex);
            // Any Int32 sent on the default messenger is taken as a page number.
            Messenger.Default.Register<Int32>(this, OnReceiveIndexPage);
            Messenger.Default.Register<IndexModelVisibility>(this, OnReceiveIndexModelVisibility);
            this.DisableControlsCommand = new RelayCommand(DoDisableControlsCommand, CanDisableCommand);
        }
        public frmIndex FrmIndex
        {
            get; set;
        }
        public IndexModel IndexModel
        {
            get { return _indexModel; }
            set 
            {
                if (_indexModel == value) { return; }
                _indexModel = value;
                OnPropertyChanged("IndexModel");
            }
        }
        public SelectionConfigurationIndex SelectionConfigurationIndex
        {
            get { return _selectionConfigurationIndex; }
            set
            {
                if (_selectionConfigurationIndex == value) { return; }
                _selectionConfigurationIndex = value;
                OnPropertyChanged("SelectionConfigurationIndex");
            }
        }

        /// <summary>
        /// Receives only IndexModel messages. A null message leaves IndexModel unchanged, but a new
        /// selection configuration is still built from the previous model.
        /// </summary>
        private void OnReceiveIndex(object obj)
        {
            if (obj is IndexModel)
            {
                this.IndexModel = obj as IndexModel;
            }

            this.SelectionConfigurationIndex = new SelectionConfigurationIndex(this.IndexModel);
            this.SelectionConfigurationIndex.SetSelectionMode();
        }
        /// <summary>
        /// Requires an earlier IndexModel message, because both SelectionConfigurationIndex and
        /// IndexModel are dereferenced. Example: receiving 3 stores SelectedPage "3".
        /// </summary>
        private void OnReceiveIndexPage(int indexPage)
        {
            this.SelectionConfigurationIndex.IsSelectedPage = true;
            this.IndexModel.SelectedPage = indexPage.ToString();
        }
        private void OnReceiveIndexModelVisibility(IndexModelVisibility indexModelVisibility)
        {
            _indexModelVisibility = indexModelVisibility;
        }


        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Its availability comes from CanDisableCommand, which follows the loader on the shared
        /// visibility object.
        /// </summary>
        public RelayCommand DisableControlsCommand
        {
            get;
            set;
        }
        public void DoDisableControlsCommand()
        {
        }
        public bool CanDisableCommand()
        {
            // Controls stay enabled only while no simulation loader is showing. They also stay
            // enabled if the visibility message has not arrived yet.
            return (_indexModelVisibility == null || _indexModelVisibility.LoaderVisibility != System.Windows.Visibility.Visible);
        }
    }
}
