namespace Wellatix.Klex.UI.Wpf.Registrations
{
    using System.Windows.Controls;

    /// <summary>
    /// The line below the registration list that sums up its state. The list sets only its
    /// visibility, so it has no members of its own.
    /// </summary>
    public class StateSummary : Control
    {
    }
}
