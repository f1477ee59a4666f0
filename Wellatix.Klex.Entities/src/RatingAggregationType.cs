/*
 * Enum choosing how ratings combine: Average, the zero default, or Sum.
 */
namespace Wellatix.Klex.Entities
{
    public enum RatingAggregationType
    {
        Average,
        Sum
    }
}
