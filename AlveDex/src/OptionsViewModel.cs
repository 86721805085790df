/*
 * Edits the parsing options of one index received over the MVVM Light messenger and writes every
 * change straight back into that index's Options list as name/value pairs. OnReceiveIndex loads
 * the stored options into the bound properties, sets the panel visibilities and any missing
 * defaults, then listens for the index's type changing. Each property setter stores its value,
 * replaces the matching Option through AddOption and raises PropertyChanged. The shared _setFromUI
 * flag separates user edits from programmatic loading: only user edits broadcast the three reset
 * messages in InitConfiguration, and loading turns the flag off around its property writes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using static DRADEZA.EnumModel;
using OPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace AlveDex
{
    /// <summary>
    /// OptionsViewModel
    /// </summary>
    internal class OptionsViewModel : ViewModelBase, INotifyPropertyChanged
    {

        #region Properties

        /// <summary>
        /// Index being edited, set by OnReceiveIndex; null until the first message arrives, in
        /// which case AddOption writes nothing.
        /// </summary>
        private IndexModel _indexModel;

        private DecimalSeparatorModel _selectedDecimalSeparator;

        private DecimalSeparatorModel _selectedThousandsSeparator;

        private string _dateFormat;

        private bool _isDeleteSpaces;

        private bool _isConcatValues;

        private int _minLenght;

        private int _maxLenght;

        private Tuple<ReadOrder, string> _selectedReadOrder;

        /// <summary>
        /// Holds the visibility of the text, date and decimal option panels, switched by InitUI
        /// according to the index type.
        /// </summary>
        private OptionIndexVisibilityModel _optionIndexVisibilityModel = new OptionIndexVisibilityModel();

        private readonly List<DecimalSeparatorModel> _decimalSeparators = new List<DecimalSeparatorModel>();

        private List<DecimalSeparatorModel> _decimalThousandsSeparators = new List<DecimalSeparatorModel>();

        private readonly List<string> _datesFormat = new List<string>();

        /// <summary>
        /// The read order choices, filled on first access by the ReadOrder getter.
        /// </summary>
        private readonly List<Tuple<ReadOrder, string>> _readOrder = new List<Tuple<ReadOrder, string>>();

        /// <summary>
        /// Static, so one flag is shared by every instance; true means a setter call comes from the
        /// user and must trigger InitConfiguration.
        /// </summary>
        private static bool _setFromUI = true;

        /// <summary>
        /// Cached result of the last ReadOrderVisibility read; the getter recomputes it from
        /// preferences every time.
        /// </summary>
        private Visibility _readOrderVisibility = Visibility.Collapsed;

        #endregion

        #region Constructors

        /// <summary>
        /// Only registers for incoming IndexModel messages; nothing is loaded until one is
        /// received.
        /// </summary>
        public OptionsViewModel()
        {
            Init();
        }

        public OptionIndexVisibilityModel OptionIndexVisibilityModel
        {
            get { return _optionIndexVisibilityModel; }
            set
            {
                if (_optionIndexVisibilityModel == value)
                {
                    return;
                }

                _optionIndexVisibilityModel = value;
                OnPropertyChanged(nameof(OptionIndexVisibilityModel));
            }
        }

        /// <summary>
        /// Filled lazily on first read with point and comma, so later reads return the same
        /// instances that IsEnabled is toggled on.
        /// </summary>
        public List<DecimalSeparatorModel> DecimalSeparators
        {
            get
            {
                if (_decimalSeparators.Any())
                {
                    return _decimalSeparators;
                }

                _decimalSeparators.Add(new DecimalSeparatorModel
                {
                    DisplayValue = I18n._("AlveDex.uctZoneOptions.PointSeparator"),
                    Value = ".",
                    IsEnabled = true
                });

                _decimalSeparators.Add(new DecimalSeparatorModel
                {
                    DisplayValue = I18n._("AlveDex.uctZoneOptions.CommaSeparator"),
                    Value = ",",
                    IsEnabled = true
                });

                return _decimalSeparators;
            }
        }

        /// <summary>
        /// Same lazy pattern as DecimalSeparators, but adds a space entry stored as "s" and a
        /// no-separator entry, so it holds four choices.
        /// </summary>
        public List<DecimalSeparatorModel> DecimalThousandsSeparators
        {
            get
            {
                if (_decimalThousandsSeparators.Any())
                {
                    return _decimalThousandsSeparators;
                }

                _decimalThousandsSeparators.Add(new DecimalSeparatorModel
                {
                    DisplayValue = I18n._("AlveDex.uctZoneOptions.PointSeparator"),
                    Value = ".",
                    IsEnabled = true
                });

                _decimalThousandsSeparators.Add(new DecimalSeparatorModel
                {
                    DisplayValue = I18n._("AlveDex.uctZoneOptions.CommaSeparator"),
                    Value = ",",
                    IsEnabled = true
                });

                _decimalThousandsSeparators.Add(new DecimalSeparatorModel
                {
                    DisplayValue = I18n._("AlveDex.uctZoneOptions.SpaceSeparator"),
                    Value = "s",
                    IsEnabled = true
                });

                _decimalThousandsSeparators.Add(new DecimalSeparatorModel
                {
                    DisplayValue = I18n._("AlveDex.uctZoneOptions.NoSeparator"),
                    Value = IndexAPI.LadIndexDecimalNoSeparator,
                    IsEnabled = true
                });

                return _decimalThousandsSeparators;
            }
        }

        public DecimalSeparatorModel SelectedDecimalSeparator
        {
            get { return _selectedDecimalSeparator; }
            // The value must not be null, since its Value is read right after it is stored.
            set
            {
                _selectedDecimalSeparator = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                // Disables the same character in the thousands list so both separators cannot
                // match; e.g. choosing "," leaves ".", "s" and no-separator enabled and ","
                // disabled.
                var thousandSep = DecimalThousandsSeparators.FirstOrDefault(e => e.Value == _selectedDecimalSeparator.Value);

                if (thousandSep != null)
                {
                    foreach (DecimalSeparatorModel s in DecimalThousandsSeparators)
                    {
                        s.IsEnabled = s.Value != thousandSep.Value;
                    }
                }

                AddOption(IndexAPI.LadIndexDecimalSeparator, _selectedDecimalSeparator.Value);

                OnPropertyChanged(nameof(SelectedDecimalSeparator));
            }
        }

        public DecimalSeparatorModel SelectedThousandsSeparator
        {
            get { return _selectedThousandsSeparator; }
            set
            {
                _selectedThousandsSeparator = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                // Space and no-separator have no counterpart in DecimalSeparators, so decimalSep
                // is null for them and every decimal separator is re-enabled.
                DecimalSeparatorModel decimalSep = DecimalSeparators.FirstOrDefault(e => e.Value == _selectedThousandsSeparator.Value);


                foreach (DecimalSeparatorModel s in DecimalSeparators)
                {
                    if (decimalSep != null)
                    {
                        s.IsEnabled = s.Value != decimalSep.Value;
                    }
                    else
                    {
                        s.IsEnabled = true;
                    }
                }

                AddOption(IndexAPI.LadIndexDecimalThousandsSeparator, _selectedThousandsSeparator.Value);

                OnPropertyChanged(nameof(SelectedThousandsSeparator));
            }
        }

        public List<string> DatesFormat
        {
            get
            {
                // Twelve fixed patterns built once; InitUI uses the first, "DD/MM/YYYY", as the
                // default for date indexes.
                if (!_datesFormat.Any())
                {
                    _datesFormat.Add("DD/MM/YYYY");
                    _datesFormat.Add("MM/DD/YYYY");
                    _datesFormat.Add("YYYY/MM/DD");
                    _datesFormat.Add("DD-MM-YYYY");
                    _datesFormat.Add("MM-DD-YYYY");
                    _datesFormat.Add("YYYY-MM-DD");
                    _datesFormat.Add("DD.MM.YYYY");
                    _datesFormat.Add("MM.DD.YYYY");
                    _datesFormat.Add("YYYY.MM.DD");
                    _datesFormat.Add("YYYYMMDD");
                    _datesFormat.Add("DDMMYYYY");
                    _datesFormat.Add("MMDDYYYY");
                }

                return _datesFormat;
            }
        }

        public string DateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                AddOption(IndexAPI.LadIndexDateformat, _dateFormat);

                OnPropertyChanged(nameof(DateFormat));
            }
        }

        public bool IsDeleteSpaces
        {
            get { return _isDeleteSpaces; }
            set
            {
                _isDeleteSpaces = value;


                if (_setFromUI)
                {
                    InitConfiguration();
                }
                
                // Booleans are stored as "True" or "False", which bool.Parse in ReadOptions reads
                // back.
                AddOption(IndexAPI.LadIndexDeleteSpace, IsDeleteSpaces.ToString());

                OnPropertyChanged(nameof(IsDeleteSpaces));
            }
        }

        public bool IsConcatValues
        {
            get { return _isConcatValues; }
            set
            {
                _isConcatValues = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                AddOption(IndexAPI.LadIndexConcatValues, IsConcatValues.ToString());

                OnPropertyChanged(nameof(IsConcatValues));
            }
        }

        public int MinLenght
        {
            get { return _minLenght; }
            set
            {
                _minLenght = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                // Keeps min no greater than max by raising max through its own setter; e.g. max 5
                // and min set to 8 makes max 8, writes both options and, from the UI, sends the
                // reset messages twice.
                if (_minLenght > MaxLenght)
                {
                    MaxLenght = _minLenght;
                }

                AddOption(IndexAPI.LadIndexminsize, _minLenght.ToString());

                OnPropertyChanged(nameof(MinLenght));
            }
        }

        public int MaxLenght
        {
            get { return _maxLenght; }
            set
            {
                _maxLenght = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                AddOption(IndexAPI.LadIndexMaxsize, _maxLenght.ToString());

                OnPropertyChanged(nameof(MaxLenght));
            }
        }

        /// <summary>
        /// Pairs each ReadOrder value with its translated label; filled lazily with Default first,
        /// which InitReadOrderOption uses as the fallback.
        /// </summary>
        public List<Tuple<ReadOrder, string>> ReadOrder
        {
            get
            {
                if (_readOrder.Any())
                {
                    return _readOrder;
                }

                _readOrder.Add(new Tuple<ReadOrder, string>(DRADEZA.EnumModel.ReadOrder.Default, I18n._("AlveDex.uctZoneOptions.DefaultReadOrder")));
                _readOrder.Add(new Tuple<ReadOrder, string>(DRADEZA.EnumModel.ReadOrder.Asc, I18n._("AlveDex.uctZoneOptions.AscReadOrder")));
                _readOrder.Add(new Tuple<ReadOrder, string>(DRADEZA.EnumModel.ReadOrder.Desc, I18n._("AlveDex.uctZoneOptions.DescReadOrder")));
                return _readOrder;
            }
        }

        /// <summary>
        /// Variable stockant l'item selectionné dans la combo des ordres de lecture
        /// </summary>
        public Tuple<ReadOrder, string> SelectedReadOrder
        {
            get
            {
                return _selectedReadOrder;
            }
            set
            {
                _selectedReadOrder = value;

                if (_setFromUI)
                {
                    InitConfiguration();
                }

                // Stored under the enum name, which LoadReadOption matches against to restore the
                // selection.
                AddOption(IndexAPI.LadIndexTextReadOrder, _selectedReadOrder.Item1.ToString());

                OnPropertyChanged(nameof(SelectedReadOrder));
            }
        }

        public Visibility ReadOrderVisibility
        {
            get
            {
                // A missing or unparsable preference leaves val false, so the read order option is
                // hidden unless the preference is exactly a boolean true.
                bool.TryParse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_ABBYY_ARABIC_LICENSE), out bool val);
                _readOrderVisibility = val ? Visibility.Visible : Visibility.Collapsed;
                return _readOrderVisibility;
            }
            set
            {
                _readOrderVisibility = value;
                OnPropertyChanged(nameof(ReadOrderVisibility));
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// This method allows you to initialize the viewmodel
        /// </summary>                
        private void Init()
        {
            // OnReceiveIndex runs whenever any sender publishes an IndexModel on the default
            // messenger.
            Messenger.Default.Register(this, new Action<IndexModel>(OnReceiveIndex));
        }

        /// <summary>
        /// Shows only the option panel matching the index type and fills defaults for options the
        /// index does not yet hold; callers clear _setFromUI around it so these defaults raise no
        /// reset messages.
        /// </summary>
        private void InitUI(IndexType typeIndexModel)
        {
            switch (typeIndexModel)
            {
                case IndexType.FREE_INPUT:
                    OptionIndexVisibilityModel.OptionVarcharVisibility = Visibility.Visible;
                    OptionIndexVisibilityModel.OptionDateVisibility = Visibility.Collapsed;
                    OptionIndexVisibilityModel.OptionDecimalVisibility = Visibility.Collapsed;
                    // The guard is needed because InitReadOrderOption reads _indexModel.Options.
                    if (_indexModel != null)
                    {
                        InitReadOrderOption();
                    }
                    break;

                case IndexType.DECIMAL:
                    OptionIndexVisibilityModel.OptionVarcharVisibility = Visibility.Collapsed;
                    OptionIndexVisibilityModel.OptionDateVisibility = Visibility.Collapsed;
                    OptionIndexVisibilityModel.OptionDecimalVisibility = Visibility.Visible;

                    if (_indexModel != null)
                    {
                        Option decOption = _indexModel.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDecimalSeparator);
                        Option decThousandsOption = _indexModel.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDecimalThousandsSeparator);

                        // A missing or empty stored value falls back to comma for decimals and,
                        // below, space for thousands; setting space afterwards re-enables both
                        // decimal separators.
                        if (decOption == null || string.IsNullOrEmpty(decOption.Value))
                        {
                            SelectedDecimalSeparator = DecimalSeparators.FirstOrDefault(e => e.Value == ",");
                        }

                        if (decThousandsOption == null || string.IsNullOrEmpty(decThousandsOption.Value))
                        {
                            SelectedThousandsSeparator = DecimalThousandsSeparators.FirstOrDefault(d => d.Value == "s");
                        }
                        
                        InitReadOrderOption();
                    }
                    break;

                case IndexType.DATE:
                    OptionIndexVisibilityModel.OptionVarcharVisibility = Visibility.Collapsed;
                    OptionIndexVisibilityModel.OptionDateVisibility = Visibility.Visible;
                    OptionIndexVisibilityModel.OptionDecimalVisibility = Visibility.Collapsed;

                    if (_indexModel != null)
                    {
                        // Only the option's existence is checked here, unlike the decimal case,
                        // which also treats an empty value as missing.
                        if (_indexModel.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDateformat) == null)
                        {
                            DateFormat = DatesFormat.First();
                        }
                        InitReadOrderOption();
                    }
                    break;

                // Any other index type hides all three panels and sets no defaults.
                default:
                    OptionIndexVisibilityModel.OptionVarcharVisibility = Visibility.Collapsed;
                    OptionIndexVisibilityModel.OptionDateVisibility = Visibility.Collapsed;
                    OptionIndexVisibilityModel.OptionDecimalVisibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Order matters: options are read before InitUI so that defaults are only added for values
        /// still absent, and the flag stays false across both so loading sends no reset messages.
        /// </summary>
        private void OnReceiveIndex(IndexModel indexModel)
        {
            _indexModel = indexModel;
            _setFromUI = false;
            ReadOptions(_indexModel);
            InitUI(_indexModel.TypeIndex);
            _setFromUI = true;
            // Subscribed after loading so the writes above do not reach IndexModelPropertyChanged.
            _indexModel.PropertyChanged += IndexModelPropertyChanged;
        }

        /// <summary>
        /// Reacts only to a change of index type, resetting the options to that type's defaults;
        /// errors are logged and not rethrown.
        /// </summary>
        private void IndexModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName != nameof(IndexModel.TypeIndex))
                {
                    return;
                }

                if (_indexModel.Options != null
                    && _indexModel.Options.Any())
                {
                    // Options from the previous type are dropped so InitUI sees an empty list and
                    // adds fresh defaults for the new type.
                    _indexModel.Options.Clear();
                }
                _setFromUI = false;
                InitUI(_indexModel.TypeIndex);
                _setFromUI = true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'evénement IndexModelPropertyChanged", GetType(), ex);
            }
        }

        /// <summary>
        /// Copies stored option values into the bound properties for the index's type; each setter
        /// writes the same option back through AddOption, so loading replaces each entry with an
        /// equal one.
        /// </summary>
        private void ReadOptions(IndexModel index)
        {
            try
            {
                // si l'index ou les options ne sont pas valides on quitte 
                if (index == null || index.Options == null || !index.Options.Any())
                {
                    return;
                }

                switch (index.TypeIndex)
                {
                    case IndexType.FREE_INPUT:
                        {
                            // Max is read before min so the MinLenght setter compares against the
                            // loaded maximum and only raises it when the stored min exceeds it.
                            Option maxOption = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LAD_INDEX_MAX_SIZE);
                            string valeurMaxOption = maxOption?.Value ?? string.Empty;

                            if (!string.IsNullOrEmpty(valeurMaxOption))
                            {
                                // A non-numeric value makes int.Parse throw; the catch below logs
                                // it and the options after it in this case are not read.
                                MaxLenght = int.Parse(valeurMaxOption);
                            }

                            Option minOption = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LAD_INDEX_MIN_SIZE);
                            string valeurMinOption = minOption?.Value ?? string.Empty;

                            if (!string.IsNullOrEmpty(valeurMinOption))
                            {
                                MinLenght = int.Parse(valeurMinOption);
                            }

                            Option option1 = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDeleteSpace);
                            string deleteSpaceValue = option1?.Value ?? string.Empty;

                            if (!string.IsNullOrEmpty(deleteSpaceValue))
                            {
                                // bool.Parse accepts "True" or "False" in any letter case; other
                                // text throws and ends the reading as above.
                                IsDeleteSpaces = bool.Parse(deleteSpaceValue);
                            }

                            Option option = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexConcatValues);
                            string concatValuesValue = option?.Value ?? string.Empty;

                            if (!string.IsNullOrEmpty(concatValuesValue))
                            {
                                IsConcatValues = bool.Parse(concatValuesValue);
                            }

                            LoadReadOption(index);
                            break;
                        }

                    case IndexType.DECIMAL:
                        {
                            Option opDecimalSeparator = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDecimalSeparator);
                            string decimalSeparator = opDecimalSeparator?.Value ?? string.Empty;
                            Option opDecimalThousandsSeparator = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDecimalThousandsSeparator);
                            string decimalThosandsSeparator = opDecimalThousandsSeparator?.Value ?? string.Empty;

                            if (!string.IsNullOrEmpty(decimalSeparator))
                            {
                                // A stored value missing from the list yields null here, and the
                                // setter reads its Value at once.
                                SelectedDecimalSeparator = DecimalSeparators.FirstOrDefault(s => s.Value == decimalSeparator);
                            }

                            if (!string.IsNullOrEmpty(decimalThosandsSeparator))
                            {
                                SelectedThousandsSeparator = DecimalThousandsSeparators.FirstOrDefault(s => s.Value == decimalThosandsSeparator);
                            }
                            LoadReadOption(index);
                            break;
                        }

                    case IndexType.DATE:
                        {
                            Option dateFormatOption = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexDateformat);
                            string dateFormatValue = dateFormatOption?.Value ?? string.Empty;

                            if (!string.IsNullOrEmpty(dateFormatValue))
                            {
                                DateFormat = dateFormatValue;
                            }
                            LoadReadOption(index);
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }

            catch (Exception e)
            {
                // The index type is only added to the log when an index was given.
                if (index != null)
                {
                    LogFileManager.Error("Une erreur est survenue lors de la récupération des options de l'index de type " + index.TypeIndex, GetType(), e);
                }
            }
        }

        /// <summary>
        /// True when the current index already holds an option with this name; false when no index
        /// has been received.
        /// </summary>
        private bool OptionExist(string optionName)
        {
            return _indexModel != null && _indexModel.Options.FirstOrDefault(o => o.Name == optionName) != null;
        }


        /// <summary>
        /// Replaces rather than appends: the first option with the same name is removed before the
        /// new pair is added, so one entry per name is kept when the list started that way.
        /// </summary>
        private void AddOption(string optionName, string valeur)
        {
            try
            {
                if (OptionExist(optionName))
                {
                    Option option = _indexModel.Options.FirstOrDefault(o => o.Name == optionName);
                    if (option != null)
                    {
                        _indexModel?.Options.Remove(option);
                    }
                }

                _indexModel?.Options.Add(new Option { Name = optionName, Value = valeur });
            }
            catch (Exception ex)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'ajour de l'option.", GetType(), ex);
            }
        }

        /// <summary>
        /// Broadcasts three notification strings, in this order, through the default messenger
        /// after every user edit of an option.
        /// </summary>
        private void InitConfiguration()
        {
            Messenger.Default.Send(new NotificationMessage("DeleteAllZones"));
            Messenger.Default.Send(new NotificationMessage("DrawKeyWordSearchZone"));
            Messenger.Default.Send(new NotificationMessage("InitConfiguration"));
        }

        /// <summary>
        /// Resets the selection to Default when the index has no stored read order, and also
        /// whenever the preference hides the option, so a hidden read order is always stored as
        /// Default.
        /// </summary>
        private void InitReadOrderOption()
        {
            if(_indexModel.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexTextReadOrder) == null|| ReadOrderVisibility == Visibility.Collapsed)
            {
                SelectedReadOrder = ReadOrder.First();
            }
        }

        /// <summary>
        /// Restores the read order by comparing the stored text with each enum name; an empty or
        /// missing value leaves the current selection untouched.
        /// </summary>
        private void LoadReadOption(IndexModel index)
        {
            var optionReadOrder = index.Options.FirstOrDefault(o => o.Name == IndexAPI.LadIndexTextReadOrder);
            if (!string.IsNullOrEmpty(optionReadOrder?.Value))
            {
                SelectedReadOrder = ReadOrder.FirstOrDefault(order => order.Item1.ToString() == optionReadOrder.Value);
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this class's PropertyChanged event for the bound property that changed; with no
        /// subscribers nothing is raised.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
