/*
 * Extension test that counts every status except IncorrectDelivery as StrikeAnimalEligible.
 */
namespace Wellatix.Klex.Entities
{
    public static class AnimalStatusExtensions
    {
        public static bool StrikeAnimalEligible(this AnimalStatus status)
        {
            return status != AnimalStatus.IncorrectDelivery;
        }
    }
}
