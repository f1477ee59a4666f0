/*
 * Competition configured at organization level. It has ranking and standard settings and counting
 * thresholds, plus a list of the animal statuses that are counted. Its registration links are
 * plain RegistrationCompetition objects that tie the registration to this competition.
 */
using System.Collections.Generic;

namespace Wellatix.Klex.Entities
{
	public class OrganizationCompetition : Competition
	{
		private List<AnimalStatus> animalStatusToCount;

		public OrganizationCompetition()
		{
			this.animalStatusToCount = new List<AnimalStatus>();
		}

		public double? RankingListSplitLimit { get; set; }

		public AnimalStandard Standard1 { get; set; }

		public AnimalStandard Standard2 { get; set; }

		public bool MustRestrictByBreed { get; set; }

		public override RegistrationCompetition CreateRegistrationCompetitionBase(Registration registration)
		{
			return new RegistrationCompetition(registration, this);
		}

		/// <summary>
		/// Always the same list instance, created empty in the constructor; callers add and remove
		/// statuses on it directly.
		/// </summary>
		public IList<AnimalStatus> AnimalStatusToCount
		{
			get
			{
				return this.animalStatusToCount;
			}
		}

		public int MinRatedAnimalCount { get; set; }

		public int MinBreederCount { get; set; }

		public int FixAnimalCount { get; set; }

		public double RemainingAnimalsFraction { get; set; }
	}
}
