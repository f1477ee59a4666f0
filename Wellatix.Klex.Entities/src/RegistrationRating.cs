/*
 * Computes a registration's total rating in one competition from its animals' calculated ratings,
 * optionally striking one animal first, and orders registrations by that total. The constructor
 * does all the work; Rating stays null when any counted animal lacks a rating.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

[DebuggerDisplay("{Owner.Registration.Exhibitor.Individual.FullNameReversed,nq}, {Owner.Registration.Unit.Name,nq}")]
public class RegistrationRating : IComparable
{
	readonly CompetitionUnit competitionUnit;
	
	public RegistrationRating(DefaultRegistrationCompetition owner, RatingType ratingType)
	{
		Owner = owner;
		competitionUnit = Competition.GetCompetitionUnitByUnit(owner.Registration.Unit);

		// Getting animals with calculated ratings
		var animals = owner.Registration?.Boxes?.SelectMany(b => b.Animals).ToArray();
		if (animals == null) return;
		var animalsWithRatings = animals.Select(a => new
			{
				Animal = a,
				CalculatedRating = a.GetCalculatedRating(ratingType)
			}).ToArray();

		// Getting animals without a counted rating
		var uncountedAnimals = animalsWithRatings.Where(i => i.Animal.Status != AnimalStatus.Valid || i.CalculatedRating == null);

		// Strike candidates are eligible animals ordered by lowest rating, then box number, then
		// id. With exactly one male among them and HasAtLeastOneMale set on the unit, the lowest
		// female is struck so the male stays counted.
		if (competitionUnit.IsStrikeResultAllowed)
		{
			// Getting striked animal
			var strikeCandidates = animalsWithRatings.OrderBy(a => a.CalculatedRating)
				.ThenBy(a => a.Animal.Box.Number)
				.ThenBy(a => a.Animal.Id)
				.Where(a => a.Animal.Status.StrikeAnimalEligible()).ToArray();
			
			var hasSingleMale = strikeCandidates.Count(i => i.Animal.Gender == Animal.Male) == 1;
			var strikedItem = hasSingleMale && competitionUnit.HasAtLeastOneMale
				? strikeCandidates.FirstOrDefault(i => i.Animal.Gender == Animal.Female)
				: strikeCandidates.FirstOrDefault();

			// No total rating if any animal other than the striked one is not counted
			if (uncountedAnimals.Any(i => i != strikedItem)) return;

			StrikedAnimal = strikedItem?.Animal;
			StrikedAnimalRating = strikedItem?.CalculatedRating?.Value;
		}
		else
		{
			// No total rating if any animal is not counted
			if (uncountedAnimals.Any()) return;
		}

		// Calculating total rating
		var calculatedRatings = animalsWithRatings.Where(i => i.Animal != StrikedAnimal).Select(i => i.CalculatedRating.Value);
		// Average or sum over the remaining animals; ratings 95 and 94 with a struck 93 give 189
		// summed or 94.5 averaged.
		Rating = calculatedRatings.Any()
			? Competition.RatingAggregationType == RatingAggregationType.Average
				? calculatedRatings.Average()
				: calculatedRatings.Sum()
			: (double?) null;
	}

	public double? Rating { get; set; }

	public double? StrikedAnimalRating { get; set; }

	public Animal StrikedAnimal { get; set; }

	public DefaultRegistrationCompetition Owner { get; private set; }
	DefaultCompetition Competition => (DefaultCompetition) Owner.Competition;

	/// <summary>
	/// A higher total sorts after a lower one and null sorts before any value; equal totals are
	/// decided by the struck animal's rating only when the unit has HasFollowingStrikeResult set.
	/// </summary>
	public int CompareTo(object obj)
	{
		var other = (RegistrationRating) obj;

		var result = Nullable.Compare(Rating, other.Rating);
		if (result != 0) return result;
		if (!competitionUnit.HasFollowingStrikeResult) return result;
		return Nullable.Compare(StrikedAnimalRating, other.StrikedAnimalRating);
	}

	public IRating AsRating()
	{
		if (Rating == null) return null;

		if (Competition.Standard.RatingMode == RatingMode.Numeric)
			return new NumericRating(Rating.Value, "F2");

		// A verbal has to be returned from the verbals given in the competition; to be found explicitly.
		var verbalValue = (int) Math.Round(Rating.Value, 0, MidpointRounding.AwayFromZero);
		var verbal = Competition.Standard.Verbals.FirstOrDefault(v => v.Value == verbalValue);
		if (verbal != null)
			return verbal;

		throw new Exception(
			Logger.LogError(
				"Die Gesamtbewertung kann nicht in einen Begriff konvertiert werden. Anmeldung:{0}, Wertung: {1}",
				Owner.Registration.Number, Owner.Competition.Name));
	}
}
