using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Wellatix.Klex.Common
{
    /// <summary>
    /// The background of a registration's cell in the registration list's payment column. No
    /// registration holds a payment state, so none is marked: the cell keeps its own background.
    /// </summary>
    public class RegistrationBrushConverter : IValueConverter
    {
        public static RegistrationBrushConverter Instance { get; } = new RegistrationBrushConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
