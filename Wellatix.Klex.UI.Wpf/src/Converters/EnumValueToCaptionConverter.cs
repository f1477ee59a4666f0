using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.UI.Wpf.Converters
{
    /// <summary>
    /// Shows an enum value as its caption, looked up by the member's name. The captions are kept
    /// once read; <see cref="ResetCaptions"/> forgets them after a language change.
    /// </summary>
    public class EnumValueToCaptionConverter : IValueConverter
    {
        private readonly Dictionary<string, string> captions = new Dictionary<string, string>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var key = value.ToString();
            string caption;
            if (!this.captions.TryGetValue(key, out caption))
            {
                caption = Translator.Instance.Captions[key];
                this.captions[key] = caption;
            }

            return caption;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public void ResetCaptions()
        {
            this.captions.Clear();
        }
    }
}
