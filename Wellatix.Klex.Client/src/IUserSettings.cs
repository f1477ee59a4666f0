/*
 * User preferences: culture, username, a display option, and whether to reopen the previously
 * opened exhibition directory.
 */
namespace Wellatix.Klex.Client
{
    public interface IUserSettings
    {
        bool IsSwissChampionVisible { get; set; }
        bool MustOpenPreviousExhibition { get; set; }
        string PreviousOpenExhibitionDirectory { get; set; }
        string Username { get; set; }
        string Culture { get; set; }
    }
}
