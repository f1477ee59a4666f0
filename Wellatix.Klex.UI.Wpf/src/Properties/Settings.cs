using Wellatix.Klex.Client;

namespace Wellatix.Klex.UI.Wpf.Properties
{
    /// <summary>
    /// The user's settings are the client's settings: IUserSettingsService.Get returns Default.
    /// </summary>
    internal sealed partial class Settings : IUserSettings
    {
    }
}
