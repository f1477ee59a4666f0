/*
 * Text box that blocks typed input other than digits and one decimal separator of the current
 * culture, while keeping the standard TextBox style.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Threading;

    internal class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            // Without this, the derived type would look for a style keyed by its own type and lose
            // the TextBox look.
            this.SetResourceReference(TextBox.StyleProperty, typeof(TextBox));
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Marking the event handled keeps the text from being inserted.
            e.Handled = !this.AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        private bool AreAllValidNumericChars(string str)
        {
            var decimalSeperator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // The separator passes only when typed alone and only while the text has none yet; in
            // en-US, typing "." into "12" is accepted, into "1.2" it is refused.
            if (str == decimalSeperator && !this.Text.Contains(decimalSeperator))
            {
                return true;
            }

            foreach (char c in str)
            {
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
