using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using OPI;
using System.IO;

/// <summary>
/// This library contains the modeling classes part of the full LAD solution.
/// </summary>
namespace DRADEZA
{
    #region Enums
    /// <summary>
    /// This class is mandatory to avoid a failure at the xml parse level.
    /// </summary>
    public abstract class EnumModel
    {
        /// <summary>
        /// The different access mode possible for batches list.
        /// </summary>
        public enum AccessMode
        {
            Read,
            Edit,
            // The screen states of 014's model configuration (not stored in model files).
            New,
            Modify,
            AccessModeAdd,
            View,
            Lpr
        }

        /// <summary>
        /// The different date possible format for processing. 
        /// </summary>
        public enum DateFormat
        {
            /// <summary>
            /// The underlying values are the character codes of the letters, so a value cast to
            /// char gives back 'D', 'M' or 'Y'.
            /// </summary>
            Day = 'D',
            Month = 'M',
            Year = 'Y',
            // The letters as 014 writes them: the same values, so either name's first letter is
            // the format letter.
            D = Day,
            M = Month,
            Y = Year
        }

        public enum IndexType
        {
            /// <summary>
            /// These descriptions look like resource keys for display text, not the text itself.
            /// </summary>
            [Description("LADManager.AddIndex.Decimal")]
            Decimal,

            [Description("textIndex.Text")]
            Text,

            [Description("LADManager.AddIndex.Number")]
            Number,

            [Description("LADManager.AddIndex.Date")]
            Date,

            [Description("LADManager.AddIndex.Static")]
            Static,

            // The names below each carry a Description: 014 lists every member with its
            // Description and stops at the first without one.

            // Names 008 (portal output) compares index types with (by name: ToString).
            [Description("LADManager.AddIndex.TextList")] TextList,
            [Description("LADManager.AddIndex.StaticValue")] StaticValue,
            [Description("LADManager.AddIndex.Float")] Float,
            [Description("LADManager.AddIndex.TEXT")] TEXT,
            [Description("LADManager.AddIndex.NUMBER")] NUMBER,
            [Description("LADManager.AddIndex.NUMERIC")] NUMERIC,
            [Description("LADManager.AddIndex.DATE")] DATE,
            [Description("LADManager.AddIndex.DECIMAL")] DECIMAL,
            [Description("LADManager.AddIndex.AMOUNT")] AMOUNT,
            [Description("LADManager.AddIndex.STATIC")] STATIC,
            [Description("LADManager.AddIndex.BARCODE")] BARCODE,

            // Types 024's LAD search reads (Float above too; Fixed: the model's own value, no
            // search).
            [Description("LADManager.AddIndex.Integer")] Integer,
            [Description("LADManager.AddIndex.Long")] Long,
            [Description("LADManager.AddIndex.Fixed")] Fixed,

            // Types 014's index screens name (DATE and DECIMAL above too).
            [Description("LADManager.AddIndex.KeyWord")] KeyWord,
            [Description("LADManager.AddIndex.simple")] simple,
            [Description("LADManager.AddIndex.list")] list,
            [Description("LADManager.AddIndex.value")] value,
            [Description("LADManager.AddIndex.IndexBarcode")] IndexBarcode,
            [Description("LADManager.AddIndex.FREE_INPUT")] FREE_INPUT,

            // 030 compares index types with this name.
            [Description("LADManager.AddIndex.Digit")] Digit
        }


        /// <summary>
        /// The different search mode of a document.
        /// </summary>
        public enum SearchMode
        {
            ByPage,
            ByZone,
            // The other names the parts give the same two modes (same values: a model file
            // written under one name is read under the others; files get the first name).
            // Whole page: 024 FullPage, 014 WholePage, SearchModePage, Page, Enchainee.
            FullPage = ByPage,
            WholePage = ByPage,
            SearchModePage = ByPage,
            Page = ByPage,
            Enchainee = ByPage,
            // In a zone (the keyword search zone): 024 KeyWord, 014 InSelectedZone,
            // SearchModeZone, PageExtentPercent, KEY_WORD.
            KeyWord = ByZone,
            InSelectedZone = ByZone,
            SearchModeZone = ByZone,
            PageExtentPercent = ByZone,
            KEY_WORD = ByZone
        }
        /// <summary>
        /// Represent the different positions of a zone.
        /// </summary>
        public enum PositionZone
        {
            Right,
            Left,
            Top,
            Buttom,
            // 024's spelling of the same position.
            Bottom = Buttom
        }

        /// <summary>
        /// Represent the different read orders set on the LAD index.
        /// </summary>
        public enum ReadOrder
        {
            Default,
            Asc,
            Desc,
            // The text read orders 024 compares the LadIndexTextReadOrder option with (by name).
            LTR,
            RTL,
            TTB
        }

        /// <summary>
        /// Represent the different way to search the existence of a keyword
        /// </summary>
        public enum KeyWordMode
        {
            /// <summary>
            /// No zone is filtred around the keyword
            /// detection only concerns the text line 
            /// where it is placed
            /// </summary>
            ByLine,
            /// <summary>
            /// The LAD filters a blank area around the keyword
            /// </summary>
            ByBlock,
            /// <summary>
            /// The keyword must appear on the defined zone
            /// </summary>
            ByZone,
            // The other names the parts give these modes (same values, as for SearchMode).
            // 024 CalculateSearchZone: Line, PortionOfPage, Zone; the zone placed beside the
            // keyword (PositionZone + SearchZone) is also 024 Proximity and 014 KeyWordRelative,
            // recherche, IN_ZONE.
            Line = ByLine,
            PortionOfPage = ByBlock,
            Zone = ByZone,
            Proximity = ByZone,
            KeyWordRelative = ByZone,
            recherche = ByZone,
            IN_ZONE = ByZone,
            // 024: the keyword is taken out of the text read (not written by 014).
            Contains,
            StartWith
        }
    }
    #endregion
    #region Serialized Objects

    /// <summary>
    /// This model contains the data associated with an identifier.
    /// </summary>
    [XmlRoot("Identifier")]
    public class Identifier
    {
        /// <summary>
        /// The document search mode
        /// </summary>
        public EnumModel.SearchMode SearchMode { get; set; }

        /// <summary>
        /// The keyword defined for this identifier.
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// The RegEx defined for this identifier.
        /// </summary>
        public string RegEx { get; set; }

        /// <summary>
        /// The value found.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The zone where the identifier is defined.
        /// </summary>
        [XmlElement]
        public Zone ResultZone { get; set; }

        /// <summary>
        /// The zone where the identifier is looked after.
        /// </summary>
        [XmlElement]
        public Zone SearchZone { get; set; }

        /// <summary>
        /// Find a keyWord or a regEx in a text.
        /// </summary>
        /// <param name="keyWord">The keyWord</param>
        /// <param name="regEx">The regEx value</param>
        /// <param name="text">The text</param>
        /// <returns>The value of the keyWord or the RegEx.</returns>
        private string GetValue(string keyWord, string regEx, string text)
        {
            string searchedValue = string.Empty;
            if (!String.IsNullOrEmpty(keyWord))
            {
                searchedValue = keyWord;
            }

            // A regex match takes precedence over the keyword. When the regex is set but does not
            // match, the keyword is still returned, and with neither set the result is an empty
            // string. A null text makes Regex throw.
            if (!String.IsNullOrEmpty(regEx) && Regex.IsMatch(text, regEx))
            {
                searchedValue = Regex.Match(text, regEx).Value;
            }
            return searchedValue;
        }
    }

    /// <summary>
    /// This model represent a index.
    /// </summary>
    [XmlRoot("Index")]
    public class IndexLAD
    {
        public string Name { get; set; }
        public EnumModel.IndexType Type { get; set; }

        public string Value { get; set; }

        public bool Mandatory { get; set; }

        public EnumModel.SearchMode SearchMode { get; set; }

        public EnumModel.KeyWordMode KeyWordMode { get; set; }

        public string KeyWord { get; set; }

        public string RegEx { get; set; }

        /// <summary>
        /// The page where the LAD search in, it is not used for the validator
        /// </summary>
        public string NumSelectedPage { get; set; }

        /// <summary>
        /// The page where the index is found
        /// </summary>
        public string NumResultPage { get; set; }

        /// <summary>
        /// The Zone on wich the LAD search the Index.
        /// This zone is defined in pourcentage of the size of the page.
        /// </summary>
        [XmlElement("SearchZone", typeof(Zone))]
        public Zone SearchZone { get; set; }

        /// <summary>
        /// The zone use to search the containner for the static field
        /// The zone is defined as All the result doesn't have define a result zone.
        /// </summary>
        [XmlElement("CalculatedZone", typeof(Zone))]
        public Zone CalculatedZone { get; set; }

        /// <summary>
        /// The zone where the result is found in the page.
        /// </summary>
        [XmlElement("ResultZone", typeof(Zone))]
        public Zone ResultZone { get; set; }

        /// <summary>
        /// Right, Left, Top and Buttom are the positions a zone can take.
        /// </summary>
        public EnumModel.PositionZone PositionZone { get; set; }

        /// <summary>
        /// The zone where the keyWord is found.
        /// </summary>
        [XmlElement("KeyWordZone", typeof(Zone))]
        public Zone KeyWordZone { get; set; }

        /// <summary>
        /// The zone where the presence of the keyWord is looked after.
        /// </summary>
        [XmlElement("KeyWordSearchZone", typeof(Zone))]
        public Zone KeyWordSearchZone { get; set; }

        /// <summary>
        /// XmlArrayItem is placed here as a second attribute in the same brackets.
        /// </summary>
        [XmlArray("Results"),
        XmlArrayItem(ElementName = "Result")]
        public List<string> Results { get; set; }

        /// <summary>
        /// With no name given, the XML element takes the property name, Options.
        /// </summary>
        [XmlArray]
        public List<Option> Options { get; set; }

        public IndexLAD()
        {
            // The lists start empty so that an index built in code, or read from XML without these
            // elements, can take items straight away.
            Results = new List<string>();
            Options = new List<Option>();
        }

        public IndexLAD(IndexLAD indexLad)
        {
            Name = indexLad.Name;
            Type = indexLad.Type;
            Value = indexLad.Value;
            // The Zone copy constructor reads members of its argument, so this copy throws when
            // the source has no SearchZone.
            SearchZone = new Zone(indexLad.SearchZone);
            SearchMode = indexLad.SearchMode;
            // ResultZone is shared with the source, not copied, so moving it on one index moves it
            // on the other.
            ResultZone = indexLad.ResultZone;
            // This gives a new list, but the Option objects in Options below are still the same
            // instances as the source's.
            Results = new List<string>(indexLad.Results);
            RegEx = indexLad.RegEx;
            PositionZone = indexLad.PositionZone;
            Options = new List<Option>(indexLad.Options);
            NumResultPage = indexLad.NumResultPage;
            NumSelectedPage = indexLad.NumSelectedPage;
            Mandatory = indexLad.Mandatory;
            KeyWord = indexLad.KeyWord;
            KeyWordMode = indexLad.KeyWordMode;
            KeyWordZone = indexLad.KeyWordZone == null ? null : new Zone(indexLad.KeyWordZone);
            KeyWordSearchZone = indexLad.KeyWordSearchZone == null ? null : new Zone(indexLad.KeyWordSearchZone);
            //Calculated zone doesn't not have a a copy, it is calculated from the result zones of the identifiers
            CalculatedZone = new Zone();
        }
    }

    /// <summary>
    /// This model contains the data associated with a LAD document model.
    /// </summary>
    [XmlRoot("Model")]
    public class Model
    {
        /// <summary>
        /// The unique id of the model.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name of the model.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The associated document.
        /// </summary>
        public string DocmentPath { get; set; }

        /// <summary>
        /// This attribute define if the model is starting by its identifier.
        /// </summary>
        public bool IsStartable { get; set; }

        /// <summary>
        /// The original document x resolution.
        /// </summary>
        public int XResolution { get; set; }

        /// <summary>
        /// The original document y resolution.
        /// </summary>
        public int YResolution { get; set; }

        /// <summary>
        /// All the identifiers associated with the model.
        /// </summary>
        [XmlArray("Identifiers"), XmlArrayItem("Identifier", typeof(Identifier))]
        public List<Identifier> Identifiers { get; set; }

        /// <summary>
        /// All the indexes associated with the model.
        /// </summary>
        [XmlArray("Indexes"), XmlArrayItem("Index", typeof(IndexLAD))]
        public List<IndexLAD> IndexesLad { get; set; }

        /// <summary>
        /// The parameterless constructor leaves Identifiers and IndexesLad null, so a model built
        /// this way has no lists until the XML reader fills them.
        /// </summary>
        public Model()
        {
        }

        public Model(string id, string nom, string documentPath, int xResolution, int yResolution)
        {
            Id = id;
            Name = nom;
            DocmentPath = documentPath;
            XResolution = xResolution;
            YResolution = yResolution;
            IndexesLad = new List<IndexLAD>();
            Identifiers = new List<Identifier>();
        }

        /// <summary>
        /// Save a model.
        /// </summary>
        /// <param name="model">The model to save.</param>
        /// <param name="modelPath">The path.</param>
        /// <returns>A boolean. True if ok.</returns>
        public static bool SaveModel(Model model, string modelPath)
        {
            //save the model with a filename and not the full path
            try
            {
                // This changes the model passed in. DocmentPath keeps only the file name even
                // after the save, and it stays cut down when the save fails later.
                model.DocmentPath = Path.GetFileName(model.DocmentPath);
                ObjectXMLSerializer<Model>.Save(model, modelPath);
                return true;
            }
            catch (Exception e)
            {
                // A failure is only logged and reported as false, so the caller has to check the
                // result.
                LogFileManager.Error("",typeof(Model), e);
            }

            return false;
        }

        /// <summary>
        /// Load a model.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The model associated.</returns>
        public static Model LoadModel(string path)
        {

            // The result stays null when the file is missing or cannot be read, and the error goes
            // to the log instead of the caller.
            Model model = null;
            try
            {
                model = ObjectXMLSerializer<Model>.Load(path);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(Model), e);
            }
            return model;
        }
    }

    /// <summary>
    /// This model represent an option.
    /// </summary>
    [XmlRoot("Option")]
    public class Option
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public Option() { }

        public Option(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// This model represent a zone were the documents are looking after.
    /// </summary>
    [XmlRoot("Zone")]
    public class Zone : ICloneable, INotifyPropertyChanged, IDisposable
    {
        private double _width;
        private double _height;

        private double _offsetX;

        private double _offsetY;
        /// <summary>
        /// The constant is computed as a double because 100d forces floating division. An integer
        /// 100 / 3000 would give zero.
        /// </summary>
        private const double BaseCoeffMargin = 100d / 3000;

        [XmlAttribute]
        public double X { get; set; }

        [XmlAttribute]
        public double Y { get; set; }

        [XmlAttribute]
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged("Width");
            }
        }

        [XmlAttribute]
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnPropertyChanged("Height");
            }
        }

        [XmlAttribute]
        public double OffsetX
        {
            get { return _offsetX; }
            set
            {
                _offsetX = value;
                OnPropertyChanged("OffsetX");
            }
        }

        [XmlAttribute]
        public double OffsetY
        {
            get { return _offsetY; }
            set
            {
                _offsetY = value;
                OnPropertyChanged("OffsetY");
            }
        }

        public Zone()
        {
        }

        public Zone(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Zone(double x, double y, double width, double height, double offsetX, double offsetY)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        /// <summary>
        /// Every setter raises PropertyChanged, but no one can be subscribed yet while the
        /// constructor runs. This throws when the zone passed in is null.
        /// </summary>
        public Zone(Zone zone)
        {
            X = zone.X;
            Y = zone.Y;
            Width = zone.Width;
            Height = zone.Height;
            OffsetX = zone.OffsetX;
            OffsetY = zone.OffsetY;
        }

        public object Clone()
        {
            // This is a shallow copy, so it also copies the PropertyChanged delegate. The clone
            // then notifies the same subscribers as the original.
            return this.MemberwiseClone();
        }

        public bool Equals(Zone zone)
        {
            // This compares the doubles exactly, so two zones that came out of different scaling
            // steps may differ in the last bit and fail to match. It also throws when the zone
            // passed in is null.
            return zone.X == X && zone.Y == Y && zone.Width == Width && zone.Height == Height && zone.OffsetX == OffsetX && zone.OffsetY == OffsetY;
        }

        public static bool IsNullOrEmpty(Zone zone)
        {
            if (zone == null)
            {
                return true;
            }

            // Offsets do not count here. A zone at the origin with zero size is treated as empty
            // even when it has an offset.
            return zone.X == 0 && zone.Y == 0 && zone.Width == 0 && zone.Height == 0;
        }

        public Zone ZoneRecalculatedWithResolution(double coefXResolution, double coefYResolution)
        {
            try
            {

                if (coefXResolution == 1 && coefYResolution == 1)
                {
                    // With both coefficients at 1, this returns the same instance rather than a
                    // copy, so a change to the result also changes this zone.
                    return this;
                }

                // Each axis scales by its own coefficient, with the offsets scaled too. For
                // example, (10, 20, 100, 50) with coefficients 2 and 0.5 becomes (20, 10, 200,
                // 25).
                return new Zone(X * coefXResolution, Y * coefYResolution, Width * coefXResolution, Height * coefYResolution, OffsetX * coefXResolution, OffsetY * coefYResolution);
            }
            catch (Exception e)
            {
                LogFileManager.Error("",GetType(), e);
                return null;
            }
        }


        ///<summary>
        /// Add a set margin to a zone for one page
        ///</summary>
        ///<param name="resolution"></param>
        ///<returns> a zone with margins</returns>
        public Zone AddMargin(int resolution)
        {
            // The margin is 100 units per 3000 of resolution. At 300 it comes to 10, and at 600 to
            // 20.
            double margin = BaseCoeffMargin * resolution;
            // Only the left and top edges move in by the margin, and they clamp at zero, while
            // width and height always grow by one margin. So the zone widens to the right and
            // bottom, and a zone already against the top or left edge still gets the full extra
            // size.
            return new Zone(X > margin ? X - margin : 0, Y > margin ? Y - margin : 0, Width + (margin), Height + (margin));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Handlers are read from the field twice. Removing the last handler between the check
            // and the call can make this throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void Dispose()
        {
            // No finalizer is shown and no resources are released. This call only stops the
            // collector from running any finalizer.
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
