using System;
using DRADEZA;
using OPI;
using static DRADEZA.EnumModel;

namespace AlveDex
{
    /// <summary>
    /// View model of one identifier of a LAD model: the word (or, in expert mode, the regular
    /// expression) that tells the model's documents apart, where it is looked for (the whole
    /// page or a search zone) and the zone where the test search found it. Converts to and from
    /// the stored DRADEZA.Identifier.
    /// </summary>
    public class IdentifierModel : PropertyChangedClass, ICloneable
    {
        private SearchMode _searchMode = SearchMode.SearchModePage;
        private string _keyWord = string.Empty;
        private string _regex = string.Empty;
        private string _value;
        private bool _isExpertMode;
        private Zone _searchZone = new Zone();
        private Zone _resultZone = new Zone();

        public IdentifierModel()
        {
        }

        public IdentifierModel(Identifier identifier)
        {
            SearchMode = identifier.SearchMode;
            KeyWord = identifier.KeyWord ?? string.Empty;
            Regex = identifier.RegEx ?? string.Empty;
            // Expert mode is not stored: an identifier with a regular expression is one.
            IsExpertMode = !string.IsNullOrEmpty(identifier.RegEx);
            Value = identifier.Value;
            SearchZone = identifier.SearchZone ?? new Zone();
            ResultZone = identifier.ResultZone ?? new Zone();
        }

        /// <summary>The edit window showing this identifier (brought back to front after a search).</summary>
        public frmIdentifier frmIdentifier { get; set; }

        public SearchMode SearchMode
        {
            get { return _searchMode; }
            set
            {
                if (_searchMode == value) return;
                _searchMode = value;
                OnPropertyChanged("SearchMode");
            }
        }

        public string KeyWord
        {
            get { return _keyWord; }
            set
            {
                if (_keyWord == value) return;
                _keyWord = value;
                OnPropertyChanged("KeyWord");
                OnPropertyChanged("Value");
            }
        }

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

        /// <summary>
        /// The text that identifies the documents: the keyword itself, or in expert mode the text
        /// the regular expression matched on the sample (set by the test search).
        /// </summary>
        public string Value
        {
            get { return IsExpertMode ? _value : KeyWord; }
            set
            {
                if (_value == value) return;
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public bool IsExpertMode
        {
            get { return _isExpertMode; }
            set
            {
                if (_isExpertMode == value) return;
                _isExpertMode = value;
                OnPropertyChanged("IsExpertMode");
                OnPropertyChanged("Value");
            }
        }

        public Zone SearchZone
        {
            get { return _searchZone; }
            set
            {
                _searchZone = value;
                OnPropertyChanged("SearchZone");
            }
        }

        /// <summary>
        /// Setting a zone equal to the current one changes nothing: clearing an already empty
        /// result (as each edit does) raises no second change.
        /// </summary>
        public Zone ResultZone
        {
            get { return _resultZone; }
            set
            {
                if (_resultZone == value || (_resultZone != null && value != null && _resultZone.Equals(value))) return;
                _resultZone = value;
                OnPropertyChanged("ResultZone");
            }
        }

        public Identifier ConvertIdentifierModelToIdentifier()
        {
            try
            {
                return new Identifier
                {
                    SearchMode = SearchMode,
                    KeyWord = KeyWord,
                    RegEx = IsExpertMode ? Regex : null,
                    Value = Value,
                    SearchZone = SearchZone,
                    ResultZone = ResultZone
                };
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            return new Identifier();
        }

        /// <summary>
        /// Same search: mode, keyword, regular expression and search zone (not the result of the
        /// search). An edit that changes any of them makes the result stale.
        /// </summary>
        public bool EstEgale(IdentifierModel identifierModel)
        {
            try
            {
                return identifierModel != null
                    && identifierModel._searchMode == _searchMode
                    && identifierModel._isExpertMode == _isExpertMode
                    && (identifierModel._keyWord ?? string.Empty) == (_keyWord ?? string.Empty)
                    && (identifierModel._regex ?? string.Empty) == (_regex ?? string.Empty)
                    && SameZone(identifierModel._searchZone, _searchZone);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }

        /// <summary>Same identifier, its found value and result zone included.</summary>
        public bool Equals(IdentifierModel identifierModel)
        {
            return EstEgale(identifierModel)
                && identifierModel.Value == Value
                && SameZone(identifierModel._resultZone, _resultZone);
        }

        private static bool SameZone(Zone a, Zone b)
        {
            if (Zone.IsNullOrEmpty(a) || Zone.IsNullOrEmpty(b))
                return Zone.IsNullOrEmpty(a) && Zone.IsNullOrEmpty(b);
            return a.Equals(b);
        }

        /// <summary>A copy with its own zones, so editing it leaves this one as it was.</summary>
        public object Clone()
        {
            try
            {
                IdentifierModel clone = (IdentifierModel)MemberwiseClone();
                clone._searchZone = _searchZone == null ? null : (Zone)_searchZone.Clone();
                clone._resultZone = _resultZone == null ? null : (Zone)_resultZone.Clone();
                return clone;
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            return new IdentifierModel();
        }
    }
}
