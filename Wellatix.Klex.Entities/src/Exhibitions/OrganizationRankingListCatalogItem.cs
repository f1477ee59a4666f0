/*
 * Builds an organization ranking for an organization competition as one or two DataTables. A
 * single LINQ query walks each registration whose unit uses one of the competition's standards,
 * pairs its animals with the exhibitor's organizations taking part, and groups them per
 * organization. It then picks which animals to count and sums their ratings. GetData writes one
 * row per organization, placing it in the first or second table by the share of animals outside
 * Standard1. GetTableIncludingRanks sorts each table by rating and assigns ranks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation;


namespace Wellatix.Klex.Entities.Exhibitions
{
	public class OrganizationRankingListCatalogItem : RankingListCatalogItem
	{
		private const String rankColumnName = "Rank";
		private const String organizationColumnName = "OrganizationName";
		private const String registeredCountColumnName = "RegisteredCount";
		private const String firstStandardRegisteredCountColumnName = "FirstStandardRegisteredCount";
		private const String totalCountedColumnName = "TotalCounted";
		private const String nullCountColumnName = "NullCount";
		private const String ratingColumnName = "Rating";
		private const String animalsWithRequiredStatusCountColumnName = "AnimalsWithRequiredStatus";

		public DataTable[] GetData()
		{
			var competition = (OrganizationCompetition) this.Competition;

			// An animal is emitted once per matching competition organization of its exhibitor, so
			// it can count toward several organizations. Organizations below MinBreederCount
			// distinct exhibitors or MinRatedAnimalCount status-qualified animals are dropped by
			// the final where.
			var ratedAnimals = from standard in GetUsedStandars()
						join registrationCompetition in competition.RegistrationCompetitions on
						standard equals registrationCompetition.Registration.Unit.Standard
						from animal in registrationCompetition.Registration.Boxes.SelectMany(b => b.Animals)
						from registrationOrganization in registrationCompetition.Registration.Exhibitor.Individual.Organizations
						join competitionOrganization in competition.CompetitionOrganizations on
						registrationOrganization equals competitionOrganization.Organization
						where
							!competition.MustRestrictByBreed
								   || competitionOrganization.Breeds.Contains(registrationCompetition.Registration.Breed)
						select new { Organization = competitionOrganization.Organization, Standard = standard, Animal = animal } into inner
						group inner by inner.Organization into g
						let allAnimalsOfOrganization = from e in g select e.Animal
						let animalsWithRequiredStatus = from animal in allAnimalsOfOrganization
														where competition.AnimalStatusToCount.Contains(GetRealAnimalStatus(animal))
														select new { Animal = animal, Rating = animal.GetCalculatedRating(competition.RatingType) }
						let animalsWithRequiredStatusCount = animalsWithRequiredStatus.Count()
						let exhibitorCount = allAnimalsOfOrganization.Select(animal => animal.Box.Registration.Exhibitor.Id).Distinct().Count()
						let animalsToUseCount = competition.FixAnimalCount + (int)Math.Round((animalsWithRequiredStatusCount - competition.FixAnimalCount) * competition.RemainingAnimalsFraction, 0, MidpointRounding.AwayFromZero)
						let animalsToCount = (from atc in animalsWithRequiredStatus
											  where !(exhibitorCount < competition.MinBreederCount)
													&& !(animalsWithRequiredStatusCount < competition.MinRatedAnimalCount)
											  orderby atc.Animal.Status, atc.Rating descending
											  select atc).Take(animalsToUseCount)
						let ratedAnimalsToCount = from atc in animalsToCount
												  where atc.Animal.Status == AnimalStatus.Valid && atc.Rating != null
												  select atc
						where !(exhibitorCount < competition.MinBreederCount)
							&& !(animalsWithRequiredStatusCount < competition.MinRatedAnimalCount)
						select new
						{
							organization = g.Key,
							registeredAnimalCount = g.Count(),
							totalRating = ratedAnimalsToCount.Sum(ra => ra.Rating.Value),
							animalsToUseCount = animalsToCount.Count(),
							animalsWithRequiredStatusCount,
							usedZeroCount = animalsToCount.Count() - ratedAnimalsToCount.Count(),
							firstStandardRegisteredAnimalCount = g.Count(i => i.Standard.Equals(competition.Standard1))
						};

			var reportSource = CreateReportSourceTable();
			var reportSource2 = CreateReportSourceTable();

			// Skipping organizations with no counted animals keeps the rating division below from
			// dividing by zero.
			foreach (var ratedAnimalsOrganization in ratedAnimals.Where(e => e.animalsToUseCount != 0))
			{
				// registeredAnimalCount is at least one because every group has members; e.g. 10
				// registered, 6 in Standard1 gives 0.4.
				var otherStandardAnimalsFraction =
					((double)ratedAnimalsOrganization.registeredAnimalCount - ratedAnimalsOrganization.firstStandardRegisteredAnimalCount) /
					ratedAnimalsOrganization.registeredAnimalCount;

				DataTable dataTableToUse;
				// A split needs both a limit and a second standard; at or above the limit the
				// organization goes to the second table.
				if (competition.RankingListSplitLimit.HasValue && competition.Standard2 != null && otherStandardAnimalsFraction >= competition.RankingListSplitLimit.Value)
				{
					dataTableToUse = reportSource2;
				}
				else
				{
					dataTableToUse = reportSource;
				}

				DataRow row = dataTableToUse.NewRow();
				row[organizationColumnName] = ratedAnimalsOrganization.organization.Name;
				row[registeredCountColumnName] = ratedAnimalsOrganization.registeredAnimalCount;
				row[animalsWithRequiredStatusCountColumnName] = ratedAnimalsOrganization.animalsWithRequiredStatusCount;
				row[totalCountedColumnName] = ratedAnimalsOrganization.animalsToUseCount;
				row[nullCountColumnName] = ratedAnimalsOrganization.usedZeroCount;
				// The rating is the average over every counted animal, with unrated ones
				// contributing zero.
				row[ratingColumnName] = ratedAnimalsOrganization.totalRating / ratedAnimalsOrganization.animalsToUseCount;
				dataTableToUse.Rows.Add(row);
			}

			return new[]{
				GetTableIncludingRanks(reportSource),
				competition.RankingListSplitLimit.HasValue && competition.Standard2 != null ? GetTableIncludingRanks(reportSource2) : null
			};
		}

		/// <summary>
		/// Standard1 is always included; Standard2 only when set, and the query joins registrations
		/// against this list.
		/// </summary>
		private List<AnimalStandard> GetUsedStandars()
		{
			var competition = (OrganizationCompetition)this.Competition;

			var usedStandards = new List<AnimalStandard>();
			usedStandards.Add(competition.Standard1);

			if (competition.Standard2 != null)
			{
				usedStandards.Add(competition.Standard2);
			}

			return usedStandards;
		}

		private DataTable CreateReportSourceTable()
		{
			return new DataTable("OrganizationRankingList")
			{
				Columns =
				{
					{ rankColumnName, typeof (int) },
					{ organizationColumnName, typeof (string) },
					{ registeredCountColumnName, typeof (int) },
					{ animalsWithRequiredStatusCountColumnName, typeof(int) },
					{ firstStandardRegisteredCountColumnName, typeof (int) },
					{ totalCountedColumnName, typeof (int) },
					{ nullCountColumnName, typeof (int) },
					{ ratingColumnName, typeof (double) }
				}
			};
		}

		/// <summary>
		/// Returns a sorted copy, leaving the source untouched; equal ratings share a rank and the
		/// next distinct rating takes its position, e.g. 9, 9, 7 gives ranks 1, 1, 3.
		/// </summary>
		private DataTable GetTableIncludingRanks(DataTable source)
		{
			var sortedView = new DataView(source)
			{
				Sort = "Rating desc"
			};
			var copy = sortedView.ToTable();
			var previousRating = 0d;
			var currentRank = 1;
			var previousRank = 1;
			foreach (DataRow row in copy.Rows)
			{
				var ratingToUse = (double)row[ratingColumnName];
				
				// The currentRank check forces the first row to rank 1 whatever its rating; later
				// rows keep the previous rank unless their rating is lower.
				if (ratingToUse < previousRating || currentRank == 1)
				{
					previousRank = currentRank;
				}

				row[rankColumnName] = previousRank;
				previousRating = ratingToUse;
				currentRank++;
			}
			return copy;
		}

		private AnimalStatus GetRealAnimalStatus(Animal animal)
		{
			// An animal marked Valid but lacking a judgement counts as NotRated, so
			// AnimalStatusToCount decides whether it is counted.
			if (animal.Status == AnimalStatus.Valid && animal.Judgement == null)
			{
				return AnimalStatus.NotRated;
			}
			return animal.Status;
		}

		/// <summary>
		/// Each read returns a new type instance.
		/// </summary>
		public override CatalogItemType CatalogItemType
		{
			get { return new OrganizationRankingListCatalogItemType(); }
		}

		/// <summary>
		/// Lets the visitor dispatch to its overload for this concrete item type.
		/// </summary>
		public override void Accept(ICatalogItemVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override ValidationResults Validate()
		{
			// Runs the Enterprise Library validators for this item's type and returns their
			// results.
			return Validation.Validate(this);
		}
	}
}
