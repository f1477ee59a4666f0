/*
 * Enum of three medal distribution methods; ByPercent is the zero default.
 */
namespace Wellatix.Klex.Entities
{
    public enum MedalDistribution
    {
        ByPercent,
        ByMedalCount,
        ByRank
    }
}
