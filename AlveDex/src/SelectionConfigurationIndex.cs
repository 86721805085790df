/*
 * Keeps the index dialog's option buttons in step with an IndexModel and sizes the dialog window
 * to match. Each boolean property is one button of a radio-style group: value or keyword search,
 * page or zone, line, zone or block, and four positions. Setting one true writes the choice into
 * IndexModel and clears its siblings, and the equality guard in every setter ends the resulting
 * chain of nested assignments. Several setters, and the model's PropertyChanged handler, recompute
 * frmIndex.Height from the search kind, expert mode, zone search and whether a keyword is typed.
 * SetSelectionMode reads the model back into the flags.
 */
using GalaSoft.MvvmLight.Messaging;
using OPI;
using System.Windows;
using static DRADEZA.EnumModel;

namespace AlveDex
{
    public class SelectionConfigurationIndex : PropertyChangedClass
    {
        /// <summary>
        /// Window whose Height is driven here; it is taken from IndexModel.FrmIndex in the
        /// constructor and stays null when no model is given, so the height-changing setters need a
        /// model.
        /// </summary>
        private frmIndex frmIndex;

        /// <summary>
        /// The subscription lets keyword and index-type edits made on the model reach
        /// IndexModelPropertyChanged. The search kind follows whether KeyWord holds text: with the
        /// backing default of value search true, an empty keyword leaves both setters unchanged,
        /// while a non-empty one switches to keyword search. The final height assignment overrides
        /// whatever those setters set; expert mode is still false here, so it yields 515 for value
        /// search and 565 otherwise.
        /// </summary>
        public SelectionConfigurationIndex(IndexModel indexModel)
        {
            IndexModel = indexModel;
            if (IndexModel != null)
            {
                IsSelectedPage = !string.IsNullOrEmpty(IndexModel.SelectedPage);
                frmIndex = IndexModel.FrmIndex;
                IndexModel.PropertyChanged += IndexModelPropertyChanged;
                IsSearchByValue = string.IsNullOrEmpty(IndexModel.KeyWord);
                IsSearchByKeyWord = !string.IsNullOrEmpty(IndexModel.KeyWord);
                if (IsSearchByValue)
                {
                    frmIndex.Height = IsExpertMode ? 545 : 515;
                }
                else
                {
                    frmIndex.Height = IsExpertMode ? 595 : 565;
                }
            }
        }

        /// <summary>
        /// The setters below dereference this without a check; only SetSelectionMode returns early
        /// when it is null.
        /// </summary>
        public IndexModel IndexModel { get; set; }

        /// <summary>
        /// KeyWord length recorded the last time the handler recomputed the height; starting at 0
        /// makes the first keyword change always resize.
        /// </summary>
        private int previousKeyWordLenght;
        private bool _isSearchByKeyWord;
        /// <summary>
        /// Starts true, matching the value-search label in _searchZoneLibelle, so the dialog opens
        /// in value search.
        /// </summary>
        private bool _isSearchByValue = true;
        private string _searchZoneLibelle = I18n._("AlveDex.SearchZoneValue");
        private bool _isModePage;
        private bool _isModeZone;
        private bool _byLineSearch;
        private bool _byZoneSearch;
        private bool _byBlockSearch;
        private bool _isExpertMode;
        private bool _positionButtom;
        private bool _positionTop;
        private bool _positionLeft;
        /// <summary>
        /// Right is the default position, the same one SetSelectionMode falls back to for an
        /// unrecognised PositionZone.
        /// </summary>
        private bool _positionRight = true;
        private bool _isSelectedPage;
        /// <summary>
        /// The position controls stay hidden until zone keyword search is chosen.
        /// </summary>
        private Visibility _positionsVisibility = Visibility.Collapsed;
        private bool _isEnabledExpertMode = true;

        /// <summary>
        /// Choosing value search switches the label, turns keyword search off and empties the
        /// model's keyword, ending at 515, or 545 in expert mode. Setting false changes nothing
        /// else; keyword search is only switched on through IsSearchByKeyWord.
        /// </summary>
        public bool IsSearchByValue
        {
            get
            {
                return _isSearchByValue;
            }

            set
            {
                if (_isSearchByValue != value)
                {
                    _isSearchByValue = value;

                    if (_isSearchByValue == true)
                    {
                        SearchZoneLibelle = I18n._("AlveDex.SearchZoneValue");

                        IsSearchByKeyWord = false;
                        // Writing KeyWord raises the model's PropertyChanged, so
                        // IndexModelPropertyChanged resizes first and the explicit height below
                        // then settles the result.
                        IndexModel.KeyWord = string.Empty;

                        frmIndex.Height = IsExpertMode ? 545 : 515;
                    }

                    OnPropertyChanged("IsSearchByValue");
                }
            }
        }

        public string SearchZoneLibelle
        {
            get
            {
                return _searchZoneLibelle;
            }

            set
            {
                if (_searchZoneLibelle != value)
                {
                    _searchZoneLibelle = value;
                    OnPropertyChanged("SearchZoneLibelle");
                }
            }
        }

        /// <summary>
        /// The height is recomputed whether the flag turns on or off. In expert mode, keyword
        /// search with zone search and a typed keyword gives 725, with no keyword or without zone
        /// search 605, and value search 545; without expert mode each is 30 lower, at 695, 575 and
        /// 515.
        /// </summary>
        public bool IsSearchByKeyWord
        {
            get
            {
                return _isSearchByKeyWord;
            }

            set
            {
                if (_isSearchByKeyWord != value)
                {
                    _isSearchByKeyWord = value;

                    if (_isSearchByKeyWord == true)
                    {
                        SearchZoneLibelle = I18n._("AlveDex.SearchZoneKeyWord");

                        // Re-enters IsSearchByValue with false, which only stores the field and
                        // notifies.
                        IsSearchByValue = false;
                    }

                    if (IsExpertMode)
                    {
                        if (IsSearchByKeyWord)
                        {
                            if (ByZoneSearch)
                            {
                                frmIndex.Height = string.IsNullOrEmpty(IndexModel.KeyWord) ? 605 : 725;
                            }
                            else
                            {
                                frmIndex.Height = 605;
                            }
                        }
                        else
                        {
                            frmIndex.Height = 545;
                        }
                    }
                    else
                    {
                        if (IsSearchByKeyWord)
                        {
                            if (ByZoneSearch)
                            {
                                frmIndex.Height = string.IsNullOrEmpty(IndexModel.KeyWord) ? 575 : 695;
                            }
                            else
                            {
                                frmIndex.Height = 575;
                            }
                        }
                        else
                        {
                            frmIndex.Height = 515;
                        }
                    }

                    OnPropertyChanged("IsSearchByKeyWord");
                }
            }
        }

        /// <summary>
        /// Page and zone modes form a pair: turning one on stores its SearchMode in the model and
        /// turns the other off, but turning one off leaves both false and the model's SearchMode
        /// unchanged.
        /// </summary>
        public bool IsModePage
        {
            get
            {
                return _isModePage;
            }

            set
            {
                if (_isModePage != value)
                {
                    _isModePage = value;
                    if (IsModePage)
                    {
                        IsModeZone = false;

                        IndexModel.SearchMode = SearchMode.WholePage;
                    }
                    OnPropertyChanged("IsModePage");
                }
            }
        }

        public bool IsModeZone
        {
            get
            {
                return _isModeZone;
            }
            set
            {
                if (_isModeZone != value)
                {
                    _isModeZone = value;
                    if (IsModeZone)
                    {
                        IndexModel.SearchMode = SearchMode.InSelectedZone;
                        IsModePage = false;
                    }
                    OnPropertyChanged("IsModeZone");
                }
            }
        }

        #region search KeyWord by

        /// <summary>
        /// The messenger call runs right after the field changes, before KeyWordMode is written and
        /// the siblings are cleared, so a recipient of type IndexModelVisibility reading this
        /// instance can briefly see two of the line, zone and block flags true.
        /// </summary>
        public bool ByLineSearch
        {
            get
            {
                return _byLineSearch;
            }
            set
            {
                if (_byLineSearch != value)
                {
                    _byLineSearch = value;
                    Messenger.Default.Send<SelectionConfigurationIndex, IndexModelVisibility>(this);
                    if (_byLineSearch)
                    {
                        IndexModel.KeyWordMode = KeyWordMode.ByLine;
                        ByZoneSearch = false;
                        ByBlockSearch = false;


                    }
                    OnPropertyChanged("ByLineSearch");
                }
            }
        }

        /// <summary>
        /// Only zone mode shows the position buttons and changes the height; line and block search
        /// leave both alone and rely on this setter's false branch when they clear zone search.
        /// </summary>
        public bool ByZoneSearch
        {
            get
            {
                return _byZoneSearch;
            }
            set
            {
                if (_byZoneSearch != value)
                {
                    _byZoneSearch = value;
                    Messenger.Default.Send<SelectionConfigurationIndex, IndexModelVisibility>(this);

                    if (_byZoneSearch)
                    {
                        IndexModel.KeyWordMode = KeyWordMode.ByZone;
                        ByLineSearch = false;
                        ByBlockSearch = false;

                        PositionsVisibility = Visibility.Visible;

                        // Unlike the height table elsewhere, this ignores whether a keyword is
                        // typed. Setting false gives the plain keyword height of 575 / 605. In
                        // value search the value heights of 515 / 545 apply instead.
                        frmIndex.Height = IsSearchByKeyWord ? (IsExpertMode ? 725 : 695) : (IsExpertMode ? 545 : 515);
                    }
                    else
                    {
                        PositionsVisibility = Visibility.Collapsed;

                        frmIndex.Height = IsSearchByKeyWord ? (IsExpertMode ? 605 : 575) : (IsExpertMode ? 545 : 515);
                    }

                    OnPropertyChanged("ByZoneSearch");
                }
            }
        }

        public bool ByBlockSearch
        {
            get
            {
                return _byBlockSearch;
            }
            set
            {
                if (_byBlockSearch != value)
                {
                    _byBlockSearch = value;
                    Messenger.Default.Send<SelectionConfigurationIndex, IndexModelVisibility>(this);
                    if (_byBlockSearch)
                    {
                        IndexModel.KeyWordMode = KeyWordMode.ByBlock;
                        ByLineSearch = false;
                        ByZoneSearch = false;
                    }
                    OnPropertyChanged("ByBlockSearch");
                }
            }
        }

        #endregion

        /// <summary>
        /// The flag is mirrored into IndexModel.IsExpertMode before the broadcast, so recipients
        /// see the model already updated. The heights follow the same table as IsSearchByKeyWord.
        /// </summary>
        public bool IsExpertMode
        {
            get
            {
                return _isExpertMode;
            }

            set
            {
                if (_isExpertMode != value)
                {
                    _isExpertMode = value;
                    IndexModel.IsExpertMode = _isExpertMode;

                    Messenger.Default.Send<SelectionConfigurationIndex, IndexModelVisibility>(this);
                    if (_isExpertMode)
                    {
                        if (IsSearchByKeyWord)
                        {
                            if (ByZoneSearch)
                            {
                                frmIndex.Height = string.IsNullOrEmpty(IndexModel.KeyWord) ? 605 : 725;
                            }
                            else
                            {
                                frmIndex.Height = 605;
                            }
                        }
                        else
                        {
                            frmIndex.Height = 545;
                        }
                    }
                    else
                    {
                        if (IsSearchByKeyWord)
                        {
                            if (ByZoneSearch)
                            {
                                frmIndex.Height = string.IsNullOrEmpty(IndexModel.KeyWord) ? 575 : 695;
                            }
                            else
                            {
                                frmIndex.Height = 575;
                            }
                        }
                        else
                        {
                            frmIndex.Height = 515;
                        }

                        // Leaving expert mode discards any regular expression held in the model.
                        IndexModel.Regex = string.Empty;
                    }

                    OnPropertyChanged("IsExpertMode");
                }
            }
        }

        /// <summary>
        /// The four position setters form one radio group: setting any of them true stores its
        /// PositionZone in the model and sets the other three false, and setting one false stores
        /// nothing, so all four can end up false.
        /// </summary>
        public bool PositionButtom
        {
            get
            {
                return _positionButtom;
            }

            set
            {
                if (_positionButtom != value)
                {
                    _positionButtom = value;
                    if (_positionButtom)
                    {
                        IndexModel.SelectedPosition = PositionZone.Buttom;
                        PositionLeft = false;
                        PositionTop = false;
                        PositionRight = false;
                    }
                    OnPropertyChanged("PositionButtom");
                }
            }
        }

        public bool PositionTop
        {
            get
            {
                return _positionTop;
            }

            set
            {
                if (_positionTop != value)
                {
                    _positionTop = value;
                    if (_positionTop)
                    {
                        IndexModel.SelectedPosition = PositionZone.Top;
                        PositionLeft = false;
                        PositionButtom = false;
                        PositionRight = false;
                    }
                    OnPropertyChanged("PositionTop");
                }
            }
        }

        public bool PositionRight
        {
            get
            {
                return _positionRight;
            }

            set
            {
                if (_positionRight != value)
                {
                    _positionRight = value;
                    if (_positionRight)
                    {
                        IndexModel.SelectedPosition = PositionZone.Right;
                        PositionLeft = false;
                        PositionButtom = false;
                        PositionTop = false;
                    }
                    OnPropertyChanged("PositionRight");
                }
            }
        }

        public bool PositionLeft
        {
            get
            {
                return _positionLeft;
            }

            set
            {
                if (_positionLeft != value)
                {
                    _positionLeft = value;
                    if (_positionLeft)
                    {
                        IndexModel.SelectedPosition = PositionZone.Left;
                        PositionRight = false;
                        PositionButtom = false;
                        PositionTop = false;
                    }
                    OnPropertyChanged("PositionLeft");
                }
            }
        }

        /// <summary>
        /// Unchecking clears the model's SelectedPage; checking leaves SelectedPage untouched.
        /// </summary>
        public bool IsSelectedPage
        {
            get
            {
                return _isSelectedPage;
            }

            set
            {
                if (_isSelectedPage != value)
                {
                    _isSelectedPage = value;
                    if (!_isSelectedPage)
                    {
                        // Cleared to an empty string, which the constructor and SetSelectionMode
                        // read back as no selected page.
                        IndexModel.SelectedPage = string.Empty;
                    }
                    OnPropertyChanged("IsSelectedPage");
                }
            }
        }

        public Visibility PositionsVisibility
        {
            get
            {
                return _positionsVisibility;
            }

            set
            {
                if (_positionsVisibility != value)
                {
                    _positionsVisibility = value;
                    OnPropertyChanged("PositionsVisibility");
                }
            }
        }

        /// <summary>
        /// Only ever assigned from the model's TypeIndex, and true just for IndexType.KeyWord.
        /// </summary>
        public bool IsEnabledExpertMode
        {
            get
            {
                return _isEnabledExpertMode;
            }

            set
            {
                if (_isEnabledExpertMode != value)
                {
                    _isEnabledExpertMode = value;
                    OnPropertyChanged("IsEnabledExpertMode");
                }
            }
        }

        /// <summary>
        /// Pushes the model's stored modes into the flag properties, returning early without a
        /// model. In each switch the flag set true already clears its siblings, so the following
        /// false assignments mostly do nothing. An unrecognised enum value falls back to page mode,
        /// line search or the right position, and since those setters write back, the model takes
        /// that value whenever the flag actually changes.
        /// </summary>
        public void SetSelectionMode()
        {
            if (IndexModel == null)
            {
                return;
            }
            IsSelectedPage = !string.IsNullOrEmpty(IndexModel.SelectedPage);

            switch (IndexModel.SearchMode)
            {
                case SearchMode.WholePage:
                    IsModePage = true;
                    IsModeZone = false;
                    break;
                case SearchMode.InSelectedZone:
                    IsModePage = false;
                    IsModeZone = true;
                    break;
                // Zone is cleared before page is set, so WholePage is written back into the model
                // if page mode was off.
                default:
                    IsModeZone = false;
                    IsModePage = true;
                    break;
            }

            switch (IndexModel.KeyWordMode)
            {
                case KeyWordMode.ByLine:
                    ByLineSearch = true;
                    ByBlockSearch = false;
                    ByZoneSearch = false;
                    break;
                case KeyWordMode.ByBlock:
                    ByLineSearch = false;
                    ByBlockSearch = true;
                    ByZoneSearch = false;
                    break;
                case KeyWordMode.ByZone:
                    ByLineSearch = false;
                    ByBlockSearch = false;
                    ByZoneSearch = true;
                    break;
                default:
                    ByLineSearch = true;
                    ByBlockSearch = false;
                    ByZoneSearch = false;
                    break;
            }

            switch (IndexModel.SelectedPosition)
            {
                case PositionZone.Buttom:
                    PositionButtom = true;
                    PositionTop = false;
                    PositionLeft = false;
                    PositionRight = false;
                    break;
                case PositionZone.Top:
                    PositionButtom = false;
                    PositionTop = true;
                    PositionLeft = false;
                    PositionRight = false;
                    break;
                case PositionZone.Left:
                    PositionButtom = false;
                    PositionTop = false;
                    PositionLeft = true;
                    PositionRight = false;
                    break;
                case PositionZone.Right:
                    PositionButtom = false;
                    PositionTop = false;
                    PositionLeft = false;
                    PositionRight = true;
                    break;
                default:
                    PositionButtom = false;
                    PositionTop = false;
                    PositionLeft = false;
                    PositionRight = true;
                    break;
            }

            // Assigned after the keyword mode so the final height reflects it; the setter only
            // resizes, and writes the same value back, when the flag differs.
            IsExpertMode = IndexModel.IsExpertMode;
            IsEnabledExpertMode = IndexModel.TypeIndex == IndexType.KeyWord;
        }

        /// <summary>
        /// For KeyWord the window is resized only when the text goes from empty to non-empty or
        /// back: typing 'a' into an empty box (previous 0) recomputes, typing 'ab' (previous 1,
        /// length 2) returns early, and clearing it (length 0) recomputes again. In expert zone
        /// keyword search this grows the window from 605 to 725 once a keyword appears.
        /// </summary>
        private void IndexModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!(sender is IndexModel indexModel))
            {
                return;
            }

            if (e.PropertyName == nameof(IndexModel.KeyWord))
            {
                // Both lengths positive means the text only changed while non-empty, which cannot
                // change any height, so the stored length is left as it was.
                if (previousKeyWordLenght > 0 && indexModel.KeyWord.Length > 0)
                {
                    return;
                }

                if (IsExpertMode)
                {
                    if (IsSearchByKeyWord)
                    {
                        if (ByZoneSearch)
                        {
                            frmIndex.Height = string.IsNullOrEmpty(IndexModel.KeyWord) ? 605 : 725;
                        }
                        else
                        {
                            frmIndex.Height = 605;
                        }
                    }
                    else
                    {
                        frmIndex.Height = 545;
                    }
                }
                else
                {
                    if (IsSearchByKeyWord)
                    {
                        if (ByZoneSearch)
                        {
                            frmIndex.Height = string.IsNullOrEmpty(IndexModel.KeyWord) ? 575 : 695;
                        }
                        else
                        {
                            frmIndex.Height = 575;
                        }
                    }
                    else
                    {
                        frmIndex.Height = 515;
                    }
                }

                previousKeyWordLenght = indexModel.KeyWord.Length;
            }

            // A new index type decides again whether expert mode may be used and always turns it
            // off, which also clears the model's Regex if it was on.
            if(e.PropertyName== nameof(IndexModel.TypeIndex))
            {
                IsEnabledExpertMode = indexModel.TypeIndex == IndexType.KeyWord;
                IsExpertMode = false;
            }
        }
    }
}
