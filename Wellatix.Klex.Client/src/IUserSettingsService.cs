/*
 * Loads user settings and saves a changed settings object back.
 */
namespace Wellatix.Klex.Client
{
    public interface IUserSettingsService
    {
        IUserSettings Get();
        void Save(IUserSettings changedSettings);
    }
}
