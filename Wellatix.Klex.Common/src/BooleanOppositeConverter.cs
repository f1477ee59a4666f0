/*
 * Inverts the bound boolean for one-way WPF bindings, with one shared Instance for every use.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Wellatix.Klex.Common
{
    /// <summary>
    /// Gives the opposite of the bound flag.
    /// </summary>
    public class BooleanOppositeConverter : IValueConverter
    {
        public static BooleanOppositeConverter Instance { get; } = new BooleanOppositeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws when the bound value is null or not a bool.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
