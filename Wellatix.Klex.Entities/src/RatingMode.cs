/*
 * Enum of two rating modes: Numeric, the zero default, or Verbals.
 */
namespace Wellatix.Klex.Entities
{
    public enum RatingMode
    {
        Numeric,
        Verbals
    }
}
