/*
 * Condition met only when the competition has a rating whose value exactly equals Rating; a null
 * rating fails.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public class EqualRatingCondition : RegistrationCompetitionCondition
	{
		public override bool IsSatisfiedBy(DefaultRegistrationCompetition registrationCompetition)
		{
			return registrationCompetition.Rating != null && registrationCompetition.Rating.Value == this.Rating;
		}

		public override string ToString()
		{
			return "=";
		}
	}
}
