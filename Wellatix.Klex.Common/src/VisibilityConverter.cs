using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Wellatix.Klex.Common
{
    /// <summary>
    /// Shows an element when the bound flag is true and collapses it when it is false.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        public static VisibilityConverter Instance { get; } = new VisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
