using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Wellatix.Klex.Common
{
    /// <summary>
    /// Shows an element only when the bound value is set: null, false, zero and an empty text
    /// collapse it.
    /// </summary>
    public class GlobalVisibilityConverter : IValueConverter
    {
        public static GlobalVisibilityConverter Instance { get; } = new GlobalVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isSet = value != null && !value.Equals(false) && !value.Equals(0) && !value.Equals(string.Empty);
            return isSet ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
