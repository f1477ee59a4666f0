/*
 * Enum of four champion restrictions; NoRestrictions is the zero default.
 */
namespace Wellatix.Klex.Entities
{
    public enum ChampionType
    {
        NoRestrictions,
        OnlyBreedChampions,
        OnlyColorChampions,
        BreedOrColorChampions
    }
}
