namespace Wellatix.Klex.UI.Wpf
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// A combo box whose selection can be cleared again with Delete or Backspace. The lists that use
    /// it read no selection as "all", which a plain combo box cannot return to once an item is
    /// chosen.
    /// </summary>
    public class BetterComboBox : ComboBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!this.IsEditable && (e.Key == Key.Delete || e.Key == Key.Back) && this.SelectedIndex >= 0)
            {
                this.SelectedIndex = -1;
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }
    }
}
