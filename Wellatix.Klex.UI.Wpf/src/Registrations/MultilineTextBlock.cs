namespace Wellatix.Klex.UI.Wpf.Registrations
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A text block that wraps its text onto as many lines as its height allows.
    /// </summary>
    public class MultilineTextBlock : TextBlock
    {
        public MultilineTextBlock()
        {
            this.TextWrapping = TextWrapping.Wrap;
        }
    }
}
