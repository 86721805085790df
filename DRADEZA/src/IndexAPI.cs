/*
 * Shared constants. The index type names are matched against Index.Type, the property keys are
 * used in Index.Properties, and the LAD option names, highlight colors, part labels and predefined
 * date formats are kept here. Members marked const are compiled into each caller. The static
 * fields are read at run time and any code can reassign them. Several keys appear under two names
 * with the same text, so either name reaches the same entry.
 */
using System;
using System.Collections.Generic;
using static DRADEZA.EnumModel;

namespace DRADEZA
{
    public static class IndexAPI
    {
        #region CONST

        /// <summary>
        /// Type Number
        /// </summary>
        public const string INDEX_TYPE_NUMBER = "number";
       
        /// <summary>
        /// Type names are compared exactly in most places, so the stored text must match these
        /// values character for character.
        /// </summary>
        public const string INDEX_TYPE_DECIMAL = "decimal";
        public const string INDEX_TYPE_STATIC_INDEX = "static";
        /// <summary>
        /// Type Date
        /// </summary>
        public const string INDEX_TYPE_DATE = "date";
        /// <summary>
        /// Type Number
        /// </summary>
        public const string INDEX_TYPE_NUMERIC = "numeric";
        /// <summary>
        /// Index(IndexLAD) uses this value for Text. Document.GetIndexType maps "numeric" to
        /// "number" and reports "decimal" and "text" as "string".
        /// </summary>
        public const string INDEX_TYPE_TEXT = "text";

        public const string INDEX_TYPE_ALPHA_NUMERIC = "alphanumeric";

        public const string INDEX_TYPE_MONTANT = "montant";

        public const string INDEX_TYPE_LIST = "list";
        /// <summary>
        /// getIndexValuesForDB compares this type ignoring case and turns commas into dots for it.
        /// </summary>
        public const string INDEX_TYPE_FORMATED = "formated";
        public const string INDEX_TYPE_BARCODE = "barcode";
        public const string INDEX_TYPE_SPOOLPRINT = "SpoolPrint";

        public const string INDEX_TYPE_FILE_2_INDEX = "FileToIndex";
        public const string INDEX_TYPE_LAD_BARCODE = "LadBarCode";
        public const string INDEX_TYPE_LAD_ICR = "LadICR";
        public const string INDEX_TYPE_LAD_OMR = "LadOMR";
        public const string INDEX_TYPE_SUBLIST = "SubListIndex";

        public const string INDEX_TYPE_INDEX_FROM_SQL = "IndexFromSql";
        /// <summary>
        /// Zone keys are static rather than const, so they are read when used and can be changed at
        /// run time.
        /// </summary>
        public static string ZONE_TOP = "TOP";
        public static string ZONE_LEFT = "LEFT";
        public static string ZONE_WIDTH = "WIDTH";
        public static string ZONE_HEIGTH = "HEIGTH";
        public static string PAGE_OF_SELECTED_ZONE = "PAGE_OF_SELECTED_ZONE";
        public static string LAD_TEMPLATE_FILE = "LAD_TEMPLATE_FILE";
        public static string LAD_File_Model = "LAD_File_Model";

        public static string LAD_INDEX_TYPE = "LAD_INDEX_TYPE";
        /// <summary>
        /// Same text as LadIndexminsize below, so both names refer to the same property entry.
        /// </summary>
        public static string LAD_INDEX_MIN_SIZE = "LAD_INDEX_MIN_SIZE";
        public static string LAD_INDEX_MAX_SIZE = "LAD_INDEX_MAX_SIZE";
        public static string LAD_INDEX_USE_DICTIONARY = "LAD_INDEX_USE_DICTIONARY";
        public static string LAD_INDEX_USE_RISK_RATE = "LAD_INDEX_USE_RISK_RATE";
        public static string LAD_INDEX_Delete_Space = "LAD_INDEX_Delete_Space";
        public static string LAD_INDEX_BARCODE_TYPE = "LAD_INDEX_BARCODE_TYPE";
        public static string LAD_INDEX_OMR_LIST_LENGTH = "OMR_LIST_LENGTH";
        public static string LAD_INDEX_OMR_FOUND_VALUES_NBR = "NBR_FOUND_OMR_VALUES";
        public const string INDEX_PROPERTY_DATE_FORMAT = "DATE_FORMAT";
        /// <summary>
        /// Written with this spelling by Index(IndexLAD); lookups must use the same text.
        /// </summary>
        public const string INDEX_PROPERTY_LENGHT = "LENGHT";
        /// <summary>
        /// Key read by getIndexValuesForDB to choose a date rewrite, and set by Index(IndexLAD) for
        /// date indexes.
        /// </summary>
        public const string INDEX_PROPERTY_FORMAT = "INDEX_FORMAT";
        public const string INDEX_PROPERTY_LIST_NAME = "LIST_NAME";


        public const string IncludeAllItem = "INCLUDE_ALL_ITEM";
        public const string IncludeAllPathIndex = "INCLUDE_ALL_PATH_INDEX";
        public const string IndexSeparator = "INDEX_SEPARATOR";
        public const string INDEX_PROPERTY_SEPARATOR = "SEPARATOR";
        public const string FixedDepth = "FIXED_DEPTH";
        /// <summary>
        /// PARENT_LIST_NAME and LEVEL are the only two properties that Index.Clone carries over.
        /// </summary>
        public const string ParentListName = "PARENT_LIST_NAME";
        public const string Level = "LEVEL";

        /// <summary>
        /// The three characters accepted between date parts.
        /// </summary>
        public static List<char> LadDateSeparators = new List<char>() { '.', '-', '/' };
        public static string LadIndexminsize = "LAD_INDEX_MIN_SIZE";
        public static string LadIndexMaxsize = "LAD_INDEX_MAX_SIZE";
        public static string LadIndexDeleteSpace = "LAD_INDEX_DELETE_SPACE";
        public static string LadIndexConcatValues = "LAD_INDEX_CONCAT_VALUES";
        public static string LadIndexTextReadOrder = "LAD_INDEX_READ_ORDER";
        /// <summary>
        /// Option name that Index(IndexLAD) searches for to set the date format of a date index.
        /// </summary>
        public static string LadIndexDateformat = "LAD_DATE_FORMAT";
        public static string LadIndexDecimalSeparator = "LAD_DECIMAL_SEPARATOR";
        public static string LadIndexDecimalThousandsSeparator = "LAD_DECIMAL_THOUSANDS_SEPARATOR";
        public static string LadIndexDecimalNoSeparator = "NoSeparator";
        /// <summary>
        /// Each color is parsed from hexadecimal text once, when the type is first initialized, and
        /// stored boxed as object, so readers must unbox it to int.
        /// </summary>
        public static object IndexSearchBlockColor = int.Parse("ff", System.Globalization.NumberStyles.HexNumber);
        public static object IndexKeyWordBlockColor = int.Parse("ff0000", System.Globalization.NumberStyles.HexNumber);
        public static object IndexSearchKeyWordBlockColor = int.Parse("0E7F06", System.Globalization.NumberStyles.HexNumber);
        public static object IndexValueBlockColor = int.Parse("ffff00", System.Globalization.NumberStyles.HexNumber);
        public static object IdentifierSearchBlockColor = int.Parse("0E7F06", System.Globalization.NumberStyles.HexNumber);
        public static object IdentifierResultBlockColor = int.Parse("ff", System.Globalization.NumberStyles.HexNumber);
        public const string PART_TYPE_TEXT = "Texte";
        public const string PART_TYPE_NUMBER = "Nombre";
        public const string PART_TYPE_TEXTANDNUMBER = "Texte et Nombre";
        public const string PART_TYPE_SEPARATOR = "Separator";
        /// <summary>
        /// Assigned to PluginProducer by Index(IndexLAD).
        /// </summary>
        public static string PluginProducerLadManager = "LAD Manager";
        public const string INDEX_NAME_DOCUMENTNAMING = "DOCUMENTNAMING";

        /// <summary>
        /// Holds nine formats. getIndexValuesForDB rearranges the five with separators into
        /// year-month-day, keeps "D(UK: YYYY-MM-DD)" as it is, and for the three compact formats
        /// only replaces commas.
        /// </summary>
        public static List<string> PredefinedDateFormat = new List<string>() { "D(FR: jj/mm/aaaa)", "D(FR: jj/mm/aa)", "D(UK: YYYY-MM-DD)", "D(UK: DD/MM/YYYY)", "D(DE: dd.mm.(yy)yy)", "D(DE: dd.mm.yyyy)", "D(FR: aaaammjj)", "D(FR: jjmmaaaa)", "D(FR: mmjjaaaa)" };        
        #endregion CONST
    }
}
