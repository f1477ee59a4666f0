/*
 * Enum of seven ranking levels; Standard is the zero default.
 */
namespace Wellatix.Klex.Entities
{
    public enum RankingLevel
    {
        Standard,
        BreedSize,
        Breed,
        Color,
        Category,
        AgeClass,
        Gender
    }
}
