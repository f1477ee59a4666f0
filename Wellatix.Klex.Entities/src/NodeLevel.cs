/*
 * Enum of four node levels, numbered BreedSize, SubGroup, Breed, Color.
 */
namespace Wellatix.Klex.Entities
{
    public enum NodeLevel
    {
        BreedSize,
        SubGroup,
        Breed,
        Color
    }
}
