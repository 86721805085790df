/*
 * Picks the icon shown for a DMS index type in WPF bindings by matching the type's name against
 * DMSType values and building a BitmapImage from a relative resource path. Text and characters
 * share one icon, as do simple and multi lists. Converting back is unsupported.
 */
using DRADEZA;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace OBSPluginOutputOBPortal
{
    public class TypeDmsToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null type shows no image at all.
            if (value == null)
                return null;

            // Comparing by ToString lets the bound value be either a DMSType or its name as a
            // string.
            string type = value.ToString();
            // Any name not listed below falls back to the text icon, the same one used for STRING
            // and CHARACTERS.
            if (type == DMSType.STRING.ToString() || type == DMSType.CHARACTERS.ToString())
                return new BitmapImage(new Uri("../Resources/Images/association-text.png", UriKind.RelativeOrAbsolute));
            else if (type == DMSType.INTEGER.ToString())
                return new BitmapImage(new Uri("../Resources/Images/association-entier.png", UriKind.RelativeOrAbsolute));
            else if (type == DMSType.DATE.ToString())
                return new BitmapImage(new Uri("../Resources/Images/association-date.png", UriKind.RelativeOrAbsolute));
            else if (type == DMSType.STATIC.ToString())
                return new BitmapImage(new Uri("../Resources/Images/association-static.png", UriKind.RelativeOrAbsolute));
            else if (type == DMSType.DECIMAL.ToString())
                return new BitmapImage(new Uri("../Resources/Images/association-decimal.png", UriKind.RelativeOrAbsolute));
            else if (type == DMSType.MULTI_LIST.ToString() ||
                type == DMSType.SIMPLE_LIST.ToString())
                return new BitmapImage(new Uri("../Resources/Images/association-liste.png", UriKind.RelativeOrAbsolute));
            else
                return new BitmapImage(new Uri("../Resources/Images/association-text.png", UriKind.RelativeOrAbsolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
