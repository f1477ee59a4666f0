/*
 * Two competition kinds; Standard is the first member, value zero, and so the default.
 */
namespace Wellatix.Klex.Client.ExhibitionManagement.ExhibitionDataManagement
{
    public enum CompetitionType
    {
        Standard,
        Organization
    }
}
