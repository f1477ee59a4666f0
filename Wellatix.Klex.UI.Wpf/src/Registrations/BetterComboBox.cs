namespace Wellatix.Klex.UI.Wpf.Registrations
{
    /// <summary>
    /// <see cref="Wpf.BetterComboBox"/> under the namespace that the registration list's XAML maps
    /// local: to.
    /// </summary>
    public class BetterComboBox : Wpf.BetterComboBox
    {
    }
}
