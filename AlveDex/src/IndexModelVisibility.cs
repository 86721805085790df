/*
 * IndexModelVisibility drives the index form's layout. It shows or collapses the mandatory, value,
 * configuration, results and options sections, and sets the form height from the index type and
 * the current SelectionConfigurationIndex. The selection arrives through the MVVM Light messenger
 * registered in the constructor, and ChangeIndexModelVisivility keeps the first form it is given
 * in _frmIndex. The simple and list paths and the IsSelectedTabConfig setter read the selection
 * and its IndexModel, and the setter writes to _frmIndex. A selection must therefore have arrived,
 * and ChangeIndexModelVisivility must have run once, before the configuration tab is toggled.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using static DRADEZA.EnumModel;
using OBSPluginConfigurationLAD;

namespace AlveDex
{
    public class IndexModelVisibility : PropertyChangedClass
    {
        #region Attributs

        /// <summary>
        /// Kept from the first call to ChangeIndexModelVisivility. Later calls with another form do
        /// not replace it.
        /// </summary>
        private frmIndex _frmIndex;
        /// <summary>
        /// Every section starts collapsed until ChangeIndexModelVisivility picks a layout, and the
        /// configuration tab starts selected.
        /// </summary>
        private Visibility _mandatoryVisibility = Visibility.Collapsed;
        private Visibility _valueVisibility = Visibility.Collapsed;
        private Visibility _configVisibility = Visibility.Collapsed;
        private Visibility _resultsVisibility = Visibility.Collapsed;
        private Visibility _isOptionVisible = Visibility.Collapsed;
        private Visibility _loaderVisibility = Visibility.Collapsed;
        private bool _isSelectedTabConfig = true;
        #endregion

        #region Constructeur

        public IndexModelVisibility()
        {
            // Registers this instance for every SelectionConfigurationIndex sent on the default
            // messenger. The handler ignores null messages, so the previous selection stays in
            // place.
            Messenger.Default.Register<SelectionConfigurationIndex>(this, OnReceiveSelectionConfigurationModel);
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Selection de l'index pour le modifier
        /// </summary>
        /// <param name="selectionConfigurationIndex"></param>
        private void OnReceiveSelectionConfigurationModel(SelectionConfigurationIndex selectionConfigurationIndex)
        {
            if (selectionConfigurationIndex == null) return;
            SelectionConfigurationIndex = selectionConfigurationIndex;
        }

        /// <summary>
        /// Sets section visibility for the given type, then picks a form height. On the
        /// configuration tab the height is written to the frmIndex argument, while the off-tab and
        /// value paths write to the stored _frmIndex.
        /// </summary>
        public void ChangeIndexModelVisivility(TypeIndexModel typeIndexModel, frmIndex frmIndex)
        {
            if (_frmIndex == null)
            {
                _frmIndex = frmIndex;
            }

            switch (typeIndexModel.TypeIndex)
            {
                case IndexType.simple:
                    IsOptionVisible = Visibility.Collapsed;
                    MandatoryVisibility = Visibility.Visible;
                    ValueVisibility = Visibility.Collapsed;
                    ConfigVisibility = Visibility.Visible;
                    ResultsVisibility = Visibility.Visible;
                    // Simple indexes always switch to the configuration tab. If the tab was off,
                    // the IsSelectedTabConfig setter first applies its own height, which the table
                    // below then overrides.
                    IsSelectedTabConfig = true;
                    if (_isSelectedTabConfig)
                    {
                        // Heights for simple indexes, given as normal or expert mode. Keyword
                        // search by zone gives 595 or 625 with an empty keyword, and 695 or 745
                        // with a keyword. Keyword search without a zone gives 575 or 625, and no
                        // keyword search gives 515 or 545. For example, by-zone search with a
                        // keyword and expert mode off ends at 695.
                        if (SelectionConfigurationIndex.IsSearchByKeyWord)
                        {
                            if (SelectionConfigurationIndex.ByZoneSearch)
                            {
                                if (string.IsNullOrEmpty(
                                    SelectionConfigurationIndex.IndexModel.KeyWord))
                                {
                                    if (SelectionConfigurationIndex.IsExpertMode)
                                    {
                                        frmIndex.Height = 625;
                                    }
                                    else
                                    {
                                        frmIndex.Height = 595;
                                    }
                                }
                                if (!string.IsNullOrEmpty(SelectionConfigurationIndex.IndexModel.KeyWord))
                                {
                                    if (SelectionConfigurationIndex.IsExpertMode)
                                    {
                                        frmIndex.Height = 745;
                                    }
                                    else
                                    {
                                        frmIndex.Height = 695;
                                    }
                                }
                            }
                            else
                            {
                                if (SelectionConfigurationIndex.IsExpertMode)
                                {
                                    frmIndex.Height = 625;
                                }
                                else
                                {
                                    frmIndex.Height = 575;
                                }
                            }
                        }
                        else
                        {
                            if (SelectionConfigurationIndex.IsExpertMode)
                            {
                                frmIndex.Height = 545;
                            }
                            else
                            {
                                frmIndex.Height = 515;
                            }
                        }
                    }
                    else
                    {
                        _frmIndex.Height = 435;
                    }
                    break;
                // List indexes and any type not listed share this layout, which is the only one
                // that shows the options section.
                case IndexType.list:
                default:
                    MandatoryVisibility = Visibility.Visible;
                    ValueVisibility = Visibility.Collapsed;
                    ConfigVisibility = Visibility.Visible;
                    ResultsVisibility = Visibility.Visible;
                    IsOptionVisible = Visibility.Visible;
                    // This is the simple-index table, except that expert mode gives 725 with a
                    // keyword and 605 for keyword search without a zone. Unlike the simple case
                    // the current tab is kept, and away from the configuration tab the height is
                    // 435.
                    if (_isSelectedTabConfig)
                    {
                        if (SelectionConfigurationIndex.IsSearchByKeyWord)
                        {
                            if (SelectionConfigurationIndex.ByZoneSearch)
                            {
                                if (string.IsNullOrEmpty(
                                    SelectionConfigurationIndex.IndexModel.KeyWord))
                                {
                                    frmIndex.Height = SelectionConfigurationIndex.IsExpertMode ? 625 : 595;
                                }

                                if (!string.IsNullOrEmpty(SelectionConfigurationIndex.IndexModel.KeyWord))
                                {
                                    frmIndex.Height = SelectionConfigurationIndex.IsExpertMode
                                        ? 725
                                        : 695;
                                    return;
                                }
                            }
                            else
                            {
                                frmIndex.Height = SelectionConfigurationIndex.IsExpertMode ? 605 : 575;
                            }
                        }
                        else
                        {
                            frmIndex.Height = SelectionConfigurationIndex.IsExpertMode ? 545 : 515;
                        }
                    }
                    else
                    {
                        _frmIndex.Height = 435;
                    }

                    break;
                // Value indexes show only the value field, at a fixed height of 195.
                // IsOptionVisible and the selected tab keep their previous values, and the
                // selection is not read.
                case IndexType.value:
                    MandatoryVisibility = Visibility.Collapsed;
                    ValueVisibility = Visibility.Visible;
                    ConfigVisibility = Visibility.Collapsed;
                    ResultsVisibility = Visibility.Collapsed;
                    _frmIndex.Height = 195;
                    break;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set by the messenger handler, and null until the first non-null selection arrives.
        /// </summary>
        public SelectionConfigurationIndex SelectionConfigurationIndex { get; set; }

        /// <summary>
        /// Visibilité du champ Obligatoire
        /// </summary>
        public Visibility MandatoryVisibility
        {
            get { return _mandatoryVisibility; }
            set
            {
                if (_mandatoryVisibility == value) return;
                _mandatoryVisibility = value;
                OnPropertyChanged("MandatoryVisibility");
            }
        }

        /// <summary>
        /// Visibilité du champ valeur
        /// </summary>
        public Visibility ValueVisibility
        {
            get { return _valueVisibility; }
            set
            {
                if (_valueVisibility == value) return;
                _valueVisibility = value;
                OnPropertyChanged("ValueVisibility");
            }
        }

        /// <summary>
        /// Visibilité de la partie configuration
        /// </summary>
        public Visibility ConfigVisibility
        {
            get { return _configVisibility; }
            set
            {
                if (_configVisibility == value) return;
                _configVisibility = value;
                OnPropertyChanged("ConfigVisibility");
            }
        }

        /// <summary>
        /// Visibilité de la partie résultat
        /// </summary>
        public Visibility ResultsVisibility
        {
            get { return _resultsVisibility; }
            set
            {
                if (_resultsVisibility == value) return;
                _resultsVisibility = value;
                OnPropertyChanged("ResultsVisibility");
            }
        }

        /// <summary>
        /// Visibilité de la partie options
        /// </summary>
        public Visibility IsOptionVisible
        {
            get { return _isOptionVisible; }
            set
            {
                if (_isOptionVisible == value) return;
                _isOptionVisible = value;
                OnPropertyChanged("IsOptionVisible");
            }
        }

        /// <summary>
        /// Loader
        /// </summary>
        public Visibility LoaderVisibility
        {
            get { return _loaderVisibility; }
            set
            {
                if (_loaderVisibility == value) return;
                _loaderVisibility = value;
                OnPropertyChanged("LoaderVisibility");
            }
        }

        /// <summary>
        /// Changing tabs resizes the stored form. Turning the tab on picks a height from expert
        /// mode, keyword search, zone search and keyword. Expert mode gives 725 for by-zone search
        /// with a keyword, 605 for other keyword searches and 545 without keyword search. Normal
        /// mode gives 695, 575 and 515 for the same cases. Turning the tab off gives 405, and
        /// assigning the current value changes nothing.
        /// </summary>
        public bool IsSelectedTabConfig
        {
            get { return _isSelectedTabConfig; }
            set
            {
                if (_isSelectedTabConfig == value) return;
                _isSelectedTabConfig = value;
                if (_isSelectedTabConfig)
                {
                    if (SelectionConfigurationIndex.IsExpertMode)
                    {
                        if (SelectionConfigurationIndex.IsSearchByKeyWord)
                        {
                            if (SelectionConfigurationIndex.ByZoneSearch)
                            {
                                _frmIndex.Height = string.IsNullOrEmpty(SelectionConfigurationIndex.IndexModel.KeyWord)
                                    ? 605
                                    : 725;
                            }
                            else
                            {
                                _frmIndex.Height = 605;
                            }
                        }
                        else
                        {
                            _frmIndex.Height = 545;
                        }
                    }
                    else
                    {
                        if (SelectionConfigurationIndex.IsSearchByKeyWord)
                        {
                            if (SelectionConfigurationIndex.ByZoneSearch)
                            {
                                _frmIndex.Height = string.IsNullOrEmpty(SelectionConfigurationIndex.IndexModel.KeyWord)
                                    ? 575
                                    : 695;
                            }
                            else
                            {
                                _frmIndex.Height = 575;
                            }
                        }
                        else
                        {
                            _frmIndex.Height = 515;
                        }

                        // Outside expert mode, returning to the configuration tab empties the
                        // model's regex, and the Regex setter notifies bindings of the cleared
                        // value.
                        SelectionConfigurationIndex.IndexModel.Regex = string.Empty;
                    }
                }
                else
                {
                    _frmIndex.Height = 405;
                }

                OnPropertyChanged("IsSelectedTabConfig");
            }
        }
        #endregion
    }
}
