/*
 * Condition met when the competition has a rating whose value compares less than or equal to
 * Rating through CompareTo; a null rating fails.
 */
using System;

namespace Wellatix.Klex.Entities.Exhibitions
{
	public class LessOrEqualRatingCondition : RegistrationCompetitionCondition
	{
		public override bool IsSatisfiedBy(DefaultRegistrationCompetition registrationCompetition)
		{
			return registrationCompetition.Rating != null && registrationCompetition.Rating.Value.CompareTo(this.Rating) <= 0;
		}

		public override string ToString()
		{
			return "<=";
		}
	}
}
