/*
 * Enum of two rating types: Absolute, the zero default, or Relative.
 */
namespace Wellatix.Klex.Entities
{
    public enum RatingType
    {
        Absolute,
        Relative
    }
}
