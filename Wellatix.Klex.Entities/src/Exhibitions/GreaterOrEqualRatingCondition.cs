/*
 * Condition met when the competition has a rating whose value is at least Rating; e.g. 8.5 passes
 * a threshold of 8.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public class GreaterOrEqualRatingCondition : RegistrationCompetitionCondition
	{
		public override bool IsSatisfiedBy(DefaultRegistrationCompetition registrationCompetition)
		{
			return registrationCompetition.Rating != null && registrationCompetition.Rating.Value >= this.Rating;
		}

		public override string ToString()
		{
			return ">=";
		}
	}
}
