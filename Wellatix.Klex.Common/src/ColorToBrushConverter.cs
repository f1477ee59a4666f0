using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Wellatix.Klex.Common
{
    /// <summary>
    /// Paints the bound colour: a solid brush of it, or no brush for no colour.
    /// </summary>
    public class ColorToBrushConverter : IValueConverter
    {
        public static ColorToBrushConverter Instance { get; } = new ColorToBrushConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : new SolidColorBrush((Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
