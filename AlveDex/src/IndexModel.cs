/*
 * IndexModel holds the bindable state of one index definition: its name, type, keyword and search
 * settings, regex, pages, position, zones, options and extracted results. An instance is built
 * empty, from a stored IndexLAD, or from another IndexModel, and ConvertIndexModelToIndexLad maps
 * it back to an IndexLAD. Most setters return early on an unchanged value before raising
 * PropertyChanged. The mode setters also reset dependent zones and SelectedPage broadcasts through
 * the MVVM Light messenger, so the order of assignments matters. Equals and EstEgale compare
 * instances at two levels of detail, and Clone(bool) makes copies that do not share zones or
 * results.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using DRADEZA;
using static DRADEZA.EnumModel;
using OBSPluginConfigurationLAD;
using OPI;

namespace AlveDex
{
    public class IndexModel : PropertyChangedClass, ICloneable
    {
        #region Attributs

        private string _nom;
        private IndexType _typeIndex;
        private string _value;
        private bool _isMandatory;
        private SearchMode _searchMode;
        private KeyWordMode _keyWordMode;
        private string _keyWord = string.Empty;
        private bool _isExpertMode;
        private string _regex = string.Empty;
        private string _selectedPage = string.Empty;
        private string _resultPage = string.Empty;
        private PositionZone _selectedPosition;
        /// <summary>
        /// Zones start as empty instances, so a default-built model exposes no null zone unless a
        /// setter later assigns one.
        /// </summary>
        private Zone _searchZone = new Zone();
        private Zone _keyWordZone = new Zone();
        private Zone _keyWordSearchZone = new Zone();
        private Zone _calculatedZone = new Zone();
        private Zone _resultZone = new Zone();

        #endregion

        #region Constructeur

        public IndexModel()
        {
            // Results has no initializer, so it is still null on entry and gets its collection
            // here.
            if (Results == null)
            {
                Results = new ObservableCollection<string>();
            }

            if (Options == null)
            {
                Options = new ObservableCollection<Option>();
            }

            // New models start as list indexes, so Value reads from Results until the type becomes
            // value.
            TypeIndex = IndexType.list;
        }

        public IndexModel(IndexLAD index)
        {
            if (Results == null)
            {
                Results = new ObservableCollection<string>();
            }

            Nom = index.Name;
            IsMandatory = index.Mandatory;
            KeyWord = index.KeyWord;
            // SearchMode and KeyWordMode are assigned before the zones below because their setters
            // can replace SearchZone or KeyWordSearchZone with empty zones. Assigning the stored
            // zones afterwards keeps them.
            SearchMode = index.SearchMode;
            KeyWordMode = index.KeyWordMode;
            Regex = index.RegEx;
            // Expert mode is not stored. It is inferred as on whenever the stored regex is neither
            // null nor empty.
            IsExpertMode = !string.IsNullOrEmpty(index.RegEx);
            Results.Clear();
            foreach (var result in index.Results)
            {
                Results.Add(result);
            }

            SelectedPage = index.NumSelectedPage;
            ResultPage = index.NumResultPage;
            SelectedPosition = index.PositionZone;
            TypeIndex = index.Type;
            // Zones missing from the stored index become empty zones, so later code can call
            // members on them.
            SearchZone = index.SearchZone ?? new Zone();
            KeyWordZone = index.KeyWordZone ?? new Zone();
            KeyWordSearchZone = index.KeyWordSearchZone ?? new Zone();
            CalculatedZone = index.CalculatedZone ?? new Zone();
            ResultZone = index.ResultZone ?? new Zone();
            Options = new ObservableCollection<Option>();
            foreach (var option in index.Options)
            {
                Options.Add(option);
            }
            // Value is copied only for value-type indexes, and only after TypeIndex is set. For
            // other types the getter reads Results instead.
            if (TypeIndex == IndexType.value)
            {
                Value = index.Value;
            }
        }

		/// <summary>
		/// Copies the settings of another model. Zones are assigned directly rather than cloned as
		/// in Clone(bool), Options starts as a new empty collection, and IsExpertMode and Value are
		/// not copied.
		/// </summary>
		public IndexModel(IndexModel index)
		{
			if (Results == null)
			{
				Results = new ObservableCollection<string>();
			}
			Options = new ObservableCollection<Option>();
			Nom = index.Nom;
			IsMandatory = index.IsMandatory;
			KeyWord = index.KeyWord;
			SearchMode = index.SearchMode;
			KeyWordMode = index.KeyWordMode;
			Regex = index.Regex;
			Results.Clear();
			foreach (var result in index.Results)
			{
				Results.Add(result);
			}
			SelectedPage = index.SelectedPage;
			ResultPage = index.ResultPage;
			SelectedPosition = index.SelectedPosition;
			TypeIndex = index.TypeIndex;
			SearchZone = index.SearchZone;
			CalculatedZone = index.CalculatedZone;
			ResultZone = index.ResultZone;
			KeyWordZone = index.KeyWordZone;
			KeyWordSearchZone = index.KeyWordSearchZone;
		}

		#endregion

		#region Properties

		public frmIndex FrmIndex { get; set; }

        /// <summary>
        /// Nom de l'index
        /// </summary>
        public string Nom
        {
            get { return _nom; }
            set
            {
                if (_nom == value) return;
                _nom = value;
                OnPropertyChanged("Nom");
            }
        }

        /// <summary>
        /// Type de l'index
        /// </summary>
        public IndexType TypeIndex
        {
            get { return _typeIndex; }
            set
            {
                if (_typeIndex == value) return;
                _typeIndex = value;
                OnPropertyChanged("TypeIndex");
                // Value depends on TypeIndex through its getter, so bindings on Value are
                // refreshed whenever the type changes.
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Valeur de l'index
        /// </summary>
        public string Value
        {
            // For value-type indexes this returns _value. Otherwise it returns the first extracted
            // result, for example Results ["12", "15"] gives "12", or null when Results is null or
            // empty.
            get
            {
                if (TypeIndex == IndexType.value)
                {
                    return _value;
                }

                if (Results != null && Results.Any())
                    return Results[0];
                return null;
            }
            set
            {
                // There is no equality check here, so every assignment raises PropertyChanged.
                // _value is stored even while the getter ignores it for non-value types.
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Champ obligatoire
        /// </summary>
        public bool IsMandatory
        {
            get { return _isMandatory; }
            set
            {
                if (_isMandatory == value) return;
                _isMandatory = value;
                OnPropertyChanged("IsMandatory");
            }
        }

        /// <summary>
        /// Mode de recherche
        /// </summary>
        public SearchMode SearchMode
        {
            get { return _searchMode; }
            set
            {
                if (_searchMode == value) return;
                _searchMode = value;
                // Switching to Enchainee discards any keyword search zone by assigning a fresh
                // empty Zone, which raises its own notification before SearchMode's.
                if (_searchMode.Equals(SearchMode.Enchainee))
                    KeyWordSearchZone = new Zone();
                OnPropertyChanged("SearchMode");
            }
        }

        /// <summary>
        /// Mode du mot clé
        /// </summary>
        public KeyWordMode KeyWordMode
        {
            get { return _keyWordMode; }
            set
            {
                if (_keyWordMode == value) return;
                _keyWordMode = value;
                // Any keyword mode other than recherche replaces SearchZone with an empty Zone, so
                // leaving recherche drops the previous search zone.
                if (_keyWordMode != KeyWordMode.recherche)
                    SearchZone = new Zone();
                OnPropertyChanged("KeyWordMode");
            }
        }

        /// <summary>
        /// Mot clé
        /// </summary>
        public string KeyWord
        {
            get { return _keyWord; }
            set
            {
                if (_keyWord == value) return;
                _keyWord = value;
                OnPropertyChanged("KeyWord");
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no PropertyChanged, so bindings are not
        /// told when it changes.
        /// </summary>
        public bool IsExpertMode
        {
            get { return _isExpertMode; }
            set
            {
                if (_isExpertMode == value) return;
                _isExpertMode = value;
            }
        }

        /// <summary>
        /// Expression régulière
        /// </summary>
        public string Regex
        {
            get { return _regex; }
            set
            {
                if (_regex == value) return;
                _regex = value;
                OnPropertyChanged("Regex");
            }
        }

        public ObservableCollection<string> NumPages { get; set; }

        /// <summary>
        /// Page sélectionnée
        /// </summary>
        public string SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                if (_selectedPage == value) return;
                _selectedPage = value;
                // The new page goes through the MVVM Light default messenger to recipients of type
                // uctDocumentPreview, before PropertyChanged is raised. Because of the early
                // return above, re-selecting the same page sends nothing.
                Messenger.Default.Send<string, uctDocumentPreview>(_selectedPage);
                OnPropertyChanged("SelectedPage");
            }
        }

        /// <summary>
        /// Page des Résultats
        /// </summary>
        public string ResultPage
        {
            get { return _resultPage; }
            set
            {
                if (_resultPage == value) return;
                _resultPage = value;
                OnPropertyChanged("ResultPage");
            }
        }

        /// <summary>
        /// Position de zone recherchée
        /// </summary>
        public PositionZone SelectedPosition
        {
            get { return _selectedPosition; }
            set
            {
                if (_selectedPosition == value) return;
                _selectedPosition = value;
                OnPropertyChanged("SelectedPosition");
            }
        }

        /// <summary>
        /// Zone de recherche
        /// </summary>
        public Zone SearchZone
        {
            get { return _searchZone; }
            set
            {
                // This setter and the KeyWordSearchZone setter have no equality guard, so every
                // assignment raises PropertyChanged, including the resets done by the mode
                // setters.
                _searchZone = value;
                OnPropertyChanged("SearchZone");
            }
        }

        /// <summary>
        /// Zone du mot clé
        /// </summary>
        public Zone KeyWordZone
        {
            get { return _keyWordZone; }
            set
            {
                if (_keyWordZone == value) return;
                _keyWordZone = value;
                OnPropertyChanged("KeyWordZone");
            }
        }

        /// <summary>
        /// Zone de recherche du mot clé
        /// </summary>
        public Zone KeyWordSearchZone
        {
            get { return _keyWordSearchZone; }
            set
            {
                _keyWordSearchZone = value;
                OnPropertyChanged("KeyWordSearchZone");
            }
        }

        /// <summary>
        /// Zone calculée
        /// </summary>
        public Zone CalculatedZone
        {
            get { return _calculatedZone; }
            set
            {
                if (_calculatedZone == value) return;
                _calculatedZone = value;
                OnPropertyChanged("CalculatedZone");
            }
        }

        public Zone ResultZone
        {
            get { return _resultZone; }
            set
            {
                if (_resultZone == value) return;
                _resultZone = value;
                OnPropertyChanged("ResultZone");
            }
        }

        public ObservableCollection<Option> Options { get; set; }

        public ObservableCollection<string> Results { get; set; }
        #endregion

        #region Methodes

        /// <summary>
        /// Builds an IndexLAD from the current state. Value goes through its getter, so non-value
        /// indexes store their first result. ToList copies Options and Results into new lists,
        /// while the zones are passed as the same Zone references. If anything throws, for example
        /// ToList on a null Options, the error is logged and an empty IndexLAD is returned.
        /// </summary>
        public IndexLAD ConvertIndexModelToIndexLad()
        {
            try
            {
                var index = new IndexLAD
                {
                    Name = Nom,
                    Type = TypeIndex,
                    KeyWord = KeyWord,
                    Value = Value,
                    RegEx = Regex,
                    KeyWordMode = KeyWordMode,
                    KeyWordSearchZone = KeyWordSearchZone,
                    KeyWordZone = KeyWordZone,
                    SearchMode = SearchMode,
                    SearchZone = SearchZone,
                    CalculatedZone = CalculatedZone,
                    ResultZone = ResultZone,
                    Mandatory = IsMandatory,
                    PositionZone = SelectedPosition,
                    NumSelectedPage = SelectedPage,
                    NumResultPage = ResultPage,
                    Options = Options.ToList(),
                    Results = Results.ToList()
                };
                return index;
            }
            catch (Exception e)
            {
                LogFileManager.Error("Une exception est survenue lors de la convertion d'un indexModel to IndexLad", GetType(), e);
            }

            // Reached only after a logged exception, so callers get a default IndexLAD rather than
            // null.
            return new IndexLAD();
        }

        /// <summary>
        /// This overloads object.Equals rather than overriding it, so it runs only when called with
        /// an IndexModel. Strings and enums go through the static object.Equals, so nulls compare
        /// without throwing. Zones use the argument's zone Equals, and Results must match in order.
        /// ResultPage, CalculatedZone, ResultZone, Options and IsExpertMode are not compared. A
        /// null argument or null zone throws inside the try, which is logged and yields false.
        /// </summary>
        public bool Equals(IndexModel indexModel)
        {
            try
            {
                return Equals(indexModel._nom, _nom) &&
                       Equals(indexModel._typeIndex, _typeIndex) &&
                       Equals(indexModel._value, _value) &&
                       indexModel._isMandatory.Equals(_isMandatory) &&
                       Equals(indexModel._searchMode, _searchMode) &&
                       Equals(indexModel._keyWordMode, _keyWordMode) &&
                       Equals(indexModel._keyWord, _keyWord) &&
                       Equals(indexModel._regex, _regex) &&
                       Equals(indexModel._selectedPage, _selectedPage) &&
                       Equals(indexModel._selectedPosition, _selectedPosition) &&
                       indexModel._searchZone.Equals(_searchZone) &&
                       indexModel._keyWordZone.Equals(_keyWordZone) &&
                       indexModel._keyWordSearchZone.Equals(_keyWordSearchZone) &&
                       indexModel.Results.SequenceEqual(Results);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }

        /// <summary>
        /// This is a narrower check than Equals. Only type, search and keyword modes, regex,
        /// keyword, position and selected page must match, so models with different names, zones or
        /// results can still count as equal. Strings are compared with ==, which is ordinal and
        /// treats null and empty as different.
        /// </summary>
        public bool EstEgale(IndexModel indexModel)
        {
            try
            {
                var keyWord = indexModel._regex == _regex;
                var regex = indexModel._keyWord == _keyWord;
                return Equals(indexModel._typeIndex, _typeIndex) &&
                       Equals(indexModel._searchMode, _searchMode) &&
                       Equals(indexModel._keyWordMode, _keyWordMode) &&
                       keyWord &&
                       regex &&
                       Equals(indexModel._selectedPosition, _selectedPosition) &&
                       Equals(indexModel._selectedPage, _selectedPage);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }

		public object Clone(bool modify)
		{
			try
			{
				// MemberwiseClone copies every field by reference. The steps below therefore
				// replace the zones and Results, while Options, NumPages and FrmIndex stay shared
				// with the source.
				var indexModel = (IndexModel)this.MemberwiseClone();

				// When modify is set, a null regex or keyword becomes an empty string on the copy,
				// so the == checks in EstEgale see "" rather than null.
				if (modify)
				{
					if (string.IsNullOrEmpty(indexModel.Regex))
					{
						indexModel.Regex = string.Empty;
					}
					if (string.IsNullOrEmpty(indexModel.KeyWord))
					{
						indexModel.KeyWord = string.Empty;
					}
				}
				if (SearchZone != null)
				{
					// Each non-null zone is replaced with its own Zone.Clone() copy, so edits to
					// the clone's zones do not reach this instance.
					var SearchZoneClone = (Zone)SearchZone.Clone();
					indexModel.SearchZone = new Zone();
					indexModel.SearchZone = SearchZoneClone;
				}
				if (KeyWordZone != null)
				{
					var KeyWordZoneClone = (Zone)KeyWordZone.Clone();
					indexModel.KeyWordZone = new Zone();
					indexModel.KeyWordZone = KeyWordZoneClone;
				}
				if (KeyWordSearchZone != null)
				{
					var KeyWordSearchZoneClone = (Zone)KeyWordSearchZone.Clone();
					indexModel.KeyWordSearchZone = new Zone();
					indexModel.KeyWordSearchZone = KeyWordSearchZoneClone;
				}
				if (ResultZone != null)
				{
					var ResultZoneClone = (Zone)ResultZone.Clone();
					indexModel.ResultZone = new Zone();
					indexModel.ResultZone = ResultZoneClone;
				}
				if (CalculatedZone != null)
				{
					var CalculatedZoneClone = (Zone)CalculatedZone.Clone();
					indexModel.CalculatedZone = new Zone();
					indexModel.CalculatedZone = CalculatedZoneClone;
				}
				if (Results != null)
				{
					// A fresh collection holding the same strings means that adding or removing
					// results on the clone leaves this model's list unchanged.
					indexModel.Results = new ObservableCollection<string>();
					foreach (var res in Results)
					{
						indexModel.Results.Add(res);
					}
				}
				return indexModel;
			}
			catch (Exception ex)
			{
				LogFileManager.Error("Une erreur est survenue lors du clone de l'indexModel", GetType(), ex);
			}
			// Reached only when cloning threw. The error is logged and a new default model is
			// returned instead of null.
			return new IndexModel();
		}

		public object Clone()
		{
			return new object();
		}

		#endregion
	}
}
