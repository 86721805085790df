/*
 * Turns a capture index type into a bitmap for a WPF binding. It compares the value's string form
 * against fixed names, checked in order, and returns an icon from the Resources/Images folder.
 * Conversion runs one way only.
 */
using DRADEZA;
using static DRADEZA.EnumModel;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace OBSPluginOutputOBPortal
{
    /// <summary>
    /// Picks the mapping icon for a capture index type. It accepts both literal type names and
    /// IndexType names, since both kinds of string can arrive here.
    /// </summary>
    public class TypeIndexToImageConverter : IValueConverter
    {
        /// <summary>
        /// Every call builds a new BitmapImage, and no image is cached between calls.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value gives no image, so the bound element shows nothing rather than the text
            // icon used for unknown names.
            if (value == null)
                return null;

            // Non-string values are matched through ToString. Example: an IndexType.DATE enum
            // value becomes its name and takes the date branch.
            string type = value.ToString();
            // Comparisons are case-sensitive, so a differently cased name falls through to the
            // text icon.
            if ((type == "text") || (type == "alphanumeric") ||
                (type == "formated") || (type == "SpoolPrint") ||
                (type == IndexType.TEXT.ToString()))
            {
                // The final else returns this same text icon, so text types and unknown names look
                // alike.
                return new BitmapImage(new Uri("../Resources/Images/association-text.png", UriKind.RelativeOrAbsolute));
            }
            else if ((type == "number") || (type == "numeric") ||
                (type == IndexType.NUMBER.ToString()))
                return new BitmapImage(new Uri("../Resources/Images/association-entier.png", UriKind.RelativeOrAbsolute));
            else if ((type == "date") || (type == IndexType.DATE.ToString()))
                return new BitmapImage(new Uri("../Resources/Images/association-date.png", UriKind.RelativeOrAbsolute));
            else if ((type == "static") || (type == IndexType.STATIC.ToString()))
                return new BitmapImage(new Uri("../Resources/Images/association-static.png", UriKind.RelativeOrAbsolute));
            else if ((type == "decimal") || (type == "montant") ||
                (type == IndexType.AMOUNT.ToString()))
            {
                // "decimal", "montant" and the IndexType.AMOUNT name all share this icon.
                return new BitmapImage(new Uri("../Resources/Images/association-decimal.png", UriKind.RelativeOrAbsolute));
            }
            else if ((type == "list") || (type == "SubListIndex"))
                return new BitmapImage(new Uri("../Resources/Images/association-liste.png", UriKind.RelativeOrAbsolute));
            else if (type == "barcode")
                return new BitmapImage(new Uri("../Resources/Images/association-barcode.png", UriKind.RelativeOrAbsolute));
            else if (type == "IndexFromSql")
                return new BitmapImage(new Uri("../Resources/Images/association-sql.png", UriKind.RelativeOrAbsolute));
            else if (type == "FileToIndex")
                return new BitmapImage(new Uri("../Resources/Images/association-index-file-name.png", UriKind.RelativeOrAbsolute));
            else
                return new BitmapImage(new Uri("../Resources/Images/association-text.png", UriKind.RelativeOrAbsolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack always throws, so a binding that writes back through this converter
            // raises an exception, and bindings must only read from the source.
            throw new NotImplementedException();
        }
    }
}
