/*
 * Abstract rating threshold test; subclasses compare a competition's rating against Rating.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public abstract class RegistrationCompetitionCondition
	{
		public double Rating
		{
			get;
			set;
		}

		public abstract bool IsSatisfiedBy(DefaultRegistrationCompetition registrationCompetition);
	}
}
