/*
 * Enum of five detail sort keys; FirstBoxNumber is the zero default.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public enum RankingListDetailSorting
    {
        FirstBoxNumber,
        BreedUnit,
        Name,
        Rating,
        Rank
    }
}
