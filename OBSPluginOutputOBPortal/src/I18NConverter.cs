/*
 * Translates a resource key for WPF bindings, taking the key from the converter parameter rather
 * than the bound value, which is ignored. An empty key yields an empty string.
 */
using OPI;
using System;
using System.Globalization;
using System.Windows.Data;

namespace OBSPluginOutputOBPortal
{
    public class I18NConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string key = parameter.ToString();
            if (string.IsNullOrEmpty(key))
                return string.Empty;
            return I18n._(key);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
