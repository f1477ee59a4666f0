namespace Wellatix.Klex.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Linq;

	/// <summary>
	/// A competition for exhibition registrations.
	///</summary>
	/// <remarks>
	/// Wellatix.Klex.Entities.DefaultCompetition
	///</remarks>
	public class DefaultCompetition : Competition
	{
		private AnimalStandard standard;
		private DateTime? lastCalculationDate;
		private ObservableReferenceCollection<CompetitionUnit> competitionUnits;

		/// <summary>
		/// Gets or sets the competition units.
		/// </summary>
		/// <value>
		/// The competition units.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.DefaultCompetition.CompetitionUnits
		/// </remarks>
		public IReferenceCollection<CompetitionUnit> CompetitionUnits
		{
			get
			{
				// Created lazily on first read; later reads return the same instance, so the
				// provider fills it at most once per object.
				if (this.competitionUnits == null)
				{
					this.competitionUnits = new ObservableReferenceCollection<CompetitionUnit>();
					// Any add or remove on the collection is reported as a change of the
					// CompetitionUnits property itself.
					this.competitionUnits.CollectionChanged += this.CompetitionUnits_CollectionChanged;

					if (this.ReferenceProvider != null)
					{
						ReferenceContainer container =
							new ReferenceContainer
								{
									ReferenceObject = this.competitionUnits
								};

						// The provider fills the collection in place through the container, so the
						// handler wired above fires for every unit it loads.
						this.ReferenceProvider.ProvideReference(this, container, "CompetitionUnits");
					}

					// Marks the loaded units as the unchanged baseline, so units supplied by the
					// provider are not tracked as edits.
					this.competitionUnits.AcceptChanges();
				}

				return this.competitionUnits;
			}
		}

		private void CompetitionUnits_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.OnPropertyChanged("CompetitionUnits");
		}

		/// <summary>
		/// Gets or sets the level of nodes within standard hierarchy to highest defined or evaluated level for competition ranking.
		/// </summary>
		/// <value>
		/// The ranking level.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.DefaultCompetition.RankingLevel
		/// </remarks>
		public RankingLevel RankingLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the standard.
		/// </summary>
		/// <value>
		/// The standard.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.DefaultCompetition.Standard
		/// </remarks>
		public AnimalStandard Standard
		{
			get
			{
				return this.standard;
			}

			set
			{
				// Compared before the assignment, because after SetAndNotify the field already
				// holds the new value.
				var hasStandardChanged = this.standard != value;
				this.SetAndNotify(value, ref this.standard, "Standard");

				// If animal standard has changed, then set a new rating type, if the new standard does not support to old one.
				if (hasStandardChanged)
				{
					if (this.standard == null)
					{
						// With no standard there is no list of possible rating types, so Absolute
						// is used.
						this.RatingType = RatingType.Absolute;
					}
					else if (!this.standard.PossibleRatingTypes.Contains(this.RatingType))
					{
						// Keeps the current rating type when the new standard supports it;
						// otherwise its first possible type is taken, which throws if that list is
						// empty.
						this.RatingType = this.standard.PossibleRatingTypes.First();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the type of the rating aggregation.
		/// </summary>
		/// <value>
		/// The type of the rating aggregation.
		/// </value>
		public RatingAggregationType RatingAggregationType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [has continous ranking].
		/// </summary>
		/// <value>
		///   <c>true</c> if [has continous ranking]; otherwise, <c>false</c>.
		/// </value>
		public bool HasContinousRanking
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has breed champion.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has breed champion; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Derived from <see cref="BreedChampionCode"/> != <see langword="null"/>.
		/// </remarks>
		public bool HasBreedChampion
		{
			get
			{
				// Whitespace-only codes count as no breed champion, not only null.
				return !string.IsNullOrWhiteSpace(this.BreedChampionCode);
			}
		}

		/// <summary>
		/// Gets or sets the minimum animal count for breed champion calculation.
		/// </summary>
		/// <value>
		/// The minimum animal count for breed champion calculation.
		/// </value>
		public int BreedChampionAnimalMin
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the code for breed champion, if overall ranking of breed animal is excellent.
		/// </summary>
		/// <value>
		/// The code for breed champion.
		/// </value>
		public string BreedChampionCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has color champion.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has color champion; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Derived from <see cref="ColorChampionCode"/> != <see langword="null"/>.
		/// </remarks>
		public bool HasColorChampion
		{
			get
			{
				return !string.IsNullOrWhiteSpace(this.ColorChampionCode);
			}
		}

		/// <summary>
		/// Gets or sets the minimum animal count for color champion calculation.
		/// </summary>
		/// <value>
		/// The minimum animal count for color champion calculation.
		/// </value>
		public int ColorChampionAnimalMin
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the code for color champion, if overall ranking of color animal is excellent..
		/// </summary>
		/// <value>
		/// The code for color champion.
		/// </value>
		public string ColorChampionCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the award distribution.
		/// </summary>
		/// <value>
		/// The award distribution.
		/// </value>
		public MedalDistribution AwardDistribution
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has gold.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has gold; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Derived from <see cref="GoldCode"/> != <see langword="null"/>.
		/// </remarks>
		public bool HasGold
		{
			get
			{
				return !string.IsNullOrWhiteSpace(this.GoldCode);
			}
		}

		/// <summary>
		/// Gets or sets the gold award value.
		/// </summary>
		/// <value>
		/// The gold award value.
		/// </value>
		public int GoldValue
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the gold code.
		/// </summary>
		/// <value>
		/// The gold code.
		/// </value>
		public string GoldCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has silver.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has silver; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Derived from <see cref="SilverCode"/> != <see langword="null"/>.
		/// </remarks>
		public bool HasSilver
		{
			get
			{
				return !string.IsNullOrWhiteSpace(this.SilverCode);
			}
		}

		/// <summary>
		/// Gets or sets the silver award value.
		/// </summary>
		/// <value>
		/// The silver award value.
		/// </value>
		public int SilverValue
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the silver code.
		/// </summary>
		/// <value>
		/// The silver code.
		/// </value>
		public string SilverCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has bronze.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has bronze; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// Derived from <see cref="BronzeCode"/> != <see langword="null"/>.
		/// </remarks>
		public bool HasBronze
		{
			get
			{
				return !string.IsNullOrWhiteSpace(this.BronzeCode);
			}
		}

		/// <summary>
		/// Gets or sets the bronze award value.
		/// </summary>
		/// <value>
		/// The bronze award value.
		/// </value>
		public int BronzeValue
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the bronze code.
		/// </summary>
		/// <value>
		/// The bronze code.
		/// </value>
		public string BronzeCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the number of registrations with gold price.
		/// </summary>
		/// <value>
		/// The number of registrations with gold price.
		/// </value>
		public int? GoldCount
		{
			get
			{
				// Null when no reference provider is set; otherwise the provider answers under the
				// property name.
				return this.CountAwards("GoldCount");
			}
		}

		/// <summary>
		/// Gets the number of registrations with silver price.
		/// </summary>
		/// <value>
		/// The number of registrations with silver price.
		/// </value>
		public int? SilverCount
		{
			get
			{
				return this.CountAwards("SilverCount");
			}
		}

		/// <summary>
		/// Gets the number of registrations with bronze price.
		/// </summary>
		/// <value>
		/// The number of registrations with bronze price.
		/// </value>
		public int? BronzeCount
		{
			get
			{
				return this.CountAwards("BronzeCount");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has single medal.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has single medal; otherwise, <c>false</c>.
		/// </value>
		public bool HasSingleMedal
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has swiss champion.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance has swiss champion; otherwise, <c>false</c>.
		/// </value>
		public bool HasSwissChampion
		{
			get;
			set;
		}

		public void RefreshAwardCounts()
		{
			// The counts are not stored; raising these events makes bound views read them again
			// from the provider.
			this.OnPropertyChanged("GoldCount");
			this.OnPropertyChanged("SilverCount");
			this.OnPropertyChanged("BronzeCount");
		}

		private int? CountAwards(string propertyName)
		{
			// Without a provider the count is unknown and null is returned rather than zero.
			if (ReferenceProvider == null)
			{
				return null;
			}
			
			var container = new ReferenceContainer();
			this.ReferenceProvider.ProvideReference(this, container, propertyName);
			// Unboxing throws if the provider leaves ReferenceObject null or stores anything other
			// than an int.
			return (int)container.ReferenceObject;
		}

		/// <summary>
		/// Gets all registration organizations participating in this competition.
		/// </summary>
		/// <value>
		/// The registration organizations.
		/// </value>
		public IEnumerable<Organization> RegistrationOrganizations
		{
			get
			{
				// Empty when there is no reference provider; a new list is built on every read.
				var organizations = new List<Organization>();
				
				if (this.ReferenceProvider != null)
				{
					ReferenceContainer container = new ReferenceContainer();
					container.ReferenceObject = organizations;
					this.ReferenceProvider.ProvideReference(this, container, "RegistrationOrganizations");
				}

				return organizations;
			}
		}

		/// <summary>
		/// Gets or sets the last calculation date.
		/// </summary>
		/// <value>
		/// The last calculation date.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.DefaultCompetition.LastCalculationDate
		/// </remarks>
		[Editable]
		public DateTime? LastCalculationDate
		{
			get
			{
				return this.lastCalculationDate;
			}

			set
			{
				this.SetAndNotify(value, ref this.lastCalculationDate, "LastCalculationDate");
			}
		}

		/// <summary>
		/// Calculates the ranks.
		/// </summary>
		/// <param name="registrationCompetitions">Registration competitions of a order to be ranked at the competition.</param>
		public void CalculateRanks(IEnumerable<DefaultRegistrationCompetition> registrationCompetitions)
		{
			// Each grouping key includes the unit, so registrations in different units are never
			// ranked against each other. Anonymous types compare by value, so equal member values
			// form one group.
			Func<DefaultRegistrationCompetition, object> GetGrouping(RankingLevel rankingLevel)
			{
				switch (rankingLevel)
				{
					case RankingLevel.Standard:
						return r => r.Registration.Unit;
					case RankingLevel.BreedSize:
						return r => new { r.Registration.Unit, Node = r.Registration.Node.GetAncestorNodeByLevel(NodeLevel.BreedSize) };
					case RankingLevel.Breed:
						return r => new { r.Registration.Unit, r.Registration.Breed };
					case RankingLevel.Color:
						return r => new { r.Registration.Unit, r.Registration.Node };
					case RankingLevel.AgeClass:
						return r => new { r.Registration.Unit, r.Registration.Node, r.Registration.AgeClass };
					case RankingLevel.Gender:
						return r => new { r.Registration.Unit, r.Registration.Node, r.Registration.AgeClass, r.Registration.FirstAnimalGender };
					case RankingLevel.Category:
						return r => new { r.Registration.Unit, r.Registration.Category };
					default:
						// Reached for any ranking level not listed, which stops the whole
						// calculation before any group is ranked.
						throw new ArgumentException(string.Format("No grouping defined for ranking level \"{0}\"", rankingLevel), "rankingLevel");
				}
			}

			// Group registration competitions depending on ranking level.
			// Sort registerations in a group by rating value descending.
			// Set ranks within a group.
			// Calculate awards.
			// If medal distribution is by medal count or by percent, calculate theoretical awards and round awards
			// at critical ratings.
			// If single medal competition, set an award only to the first composition if an exhibitor has more than one award result.
			Func<DefaultRegistrationCompetition, object> groupingRule = GetGrouping(this.RankingLevel);
			foreach (var grouping in registrationCompetitions.GroupBy(groupingRule))
			{
				// Ratings are sorted best first; SetRanks, SetAwards and the rounding pass all
				// rely on this order.
				var ratings = grouping.Select(i => i.CalculateRatingValue())
					.OrderByDescending(i => i)
					.ToArray();

				this.SetRanks(ratings);
				// Awards read the ranks just set, so ranking must come before awarding.
				this.SetAwards(ratings.Select(i => i.Owner).ToArray());

				if (this.AwardDistribution == MedalDistribution.ByPercent || this.AwardDistribution == MedalDistribution.ByMedalCount)
				{
					// Ranks and ByRank awards already give equal ratings the same result; only the
					// percentage and count modes can split a tie and need rounding.
					this.RoundAwardDistribution(ratings);
				}

				if (this.HasSingleMedal)
				{
					// Runs last so that only the final, rounded awards are thinned out per
					// exhibitor.
					this.RemoveAllButBestMedalPerExhibitor(ratings.Select(i => i.Owner).ToArray());
				}
			}
		}

		private void SetRanks(IEnumerable<RegistrationRating> ratings)
		{
			var i = 1;
			RegistrationRating previousRating = null;
			foreach (var registrationRating in ratings)
			{
				// Unrated entries get no rank and do not advance the counter, so they never take
				// up a place.
				if (!registrationRating.Rating.HasValue)
				{
					registrationRating.Owner.Rank = null;
					continue;
				}

				if (previousRating == null)
				{
					registrationRating.Owner.Rank = 1;
				}
				else if (registrationRating.CompareTo(previousRating) == 0)
				{
					// Equal ratings share a rank.
					registrationRating.Owner.Rank = previousRating.Owner.Rank;
				}
				else
				{
					// Continuous ranking skips places after a tie, as in 1, 1, 3; otherwise ranks
					// stay dense, as in 1, 1, 2.
					registrationRating.Owner.Rank = this.HasContinousRanking ? i : previousRating.Owner.Rank + 1;
				}

				previousRating = registrationRating;
				i++;
			}
		}

		private void SetAwards(ICollection<DefaultRegistrationCompetition> registrationCompetitions)
		{
			int indexInRankingList = 0;
			// Only ranked entries are counted for the index, but the total passed on includes
			// unranked ones. For 10 entries with 2 unrated, the last rated one is at 8 of 10,
			// which is 80 percent.
			foreach (var registrationCompetition in registrationCompetitions.Where(rc => rc.Rank.HasValue))
			{
				this.SetAward(registrationCompetition, ++indexInRankingList, registrationCompetitions.Count);
			}
		}

		/// <summary>
		/// With these two rules,
		/// 1. Two animals with the same ranking must receive the same award and
		/// 2. The number animals that receive each award must be according to the given ratio of gold-silver-bronze,
		/// it is not possible that the ratio can be exactly met in all cases.
		/// Therefore every group of equal ratings receives the award that most of its registrations
		/// received by the theoretical distribution.
		/// </summary>
		/// <param name="ratings"></param>
		private void RoundAwardDistribution(IEnumerable<RegistrationRating> ratings)
		{
			// Null before the first rated item, so the first item always opens a new group.
			double? previousRating = null;

			int goldCount = 0;
			int grandGoldCount = 0;

			int silverCount = 0;
			int grandSilverCount = 0;

			int bronzeCount = 0;
			int grandBronzeCount = 0;

			int equalRatingCount = 0;

			List<DefaultRegistrationCompetition> equalRatingRegistrations = new List<DefaultRegistrationCompetition>();

			foreach (RegistrationRating ratingItem in ratings.Concat(new RegistrationRating[] { null }))
			{
				if (ratingItem != null && !ratingItem.Rating.HasValue)
				{
					continue;
				}

				// If rating is not equal to previous rating, a group of same ratings ends an a new group begins.
				// Determine whether awarding ratio at previous group end is near to gold/silver/bronze, then set awards to gold/silver/bronze.
				// Otherwise set award to NONE.
				if (ratingItem == null || previousRating != ratingItem.Rating.Value)
				{
					// A group is decided when the next rating starts, using the tallies for that
					// group. Gold needs the most gold votes and at least as many as the entries
					// that had no award.
					if (goldCount >= silverCount && goldCount >= bronzeCount && goldCount >= equalRatingCount - (silverCount + bronzeCount + goldCount))
					{
						foreach (DefaultRegistrationCompetition equalRatingRegistration in equalRatingRegistrations)
						{
							equalRatingRegistration.Award = Award.Gold;

							// Counts are only decreased down to zero, so groups larger than their
							// tallies leave nothing behind for later groups.
							if (goldCount > 0)
							{
								goldCount--;
							}
						}
					}
					else if (silverCount >= bronzeCount && silverCount >= equalRatingCount - (silverCount + bronzeCount + goldCount))
					{
						foreach (DefaultRegistrationCompetition equalRatingRegistration in equalRatingRegistrations)
						{
							equalRatingRegistration.Award = Award.Silver;

							if (silverCount > 0)
							{
								silverCount--;
							}

							// Once a group falls below gold, any gold tally still held is cleared.
							goldCount = 0;
						}
					}
					else if (bronzeCount >= equalRatingCount - (silverCount + bronzeCount + goldCount))
					{
						foreach (DefaultRegistrationCompetition equalRatingRegistration in equalRatingRegistrations)
						{
							equalRatingRegistration.Award = Award.Bronze;

							if (bronzeCount > 0)
							{
								bronzeCount--;
							}

							goldCount = 0;
							silverCount = 0;
						}
					}
					else
					{
						foreach (DefaultRegistrationCompetition equalRatingRegistration in equalRatingRegistrations)
						{
								// A group whose majority had no award loses its awards, and all
								// tallies are reset.
								equalRatingRegistration.Award = null;
								goldCount = 0;
								silverCount = 0;
								bronzeCount = 0;
						}
					}

					// The collected group is cleared at each rating change, so each group is only
					// decided when the following rating begins or the list ends.
					equalRatingRegistrations.Clear();
					equalRatingCount = 0;

					if (ratingItem == null)
					{
						break;
					}
				}

				// collect award data
				if (ratingItem.Owner.Award == Award.Gold)
				{
					goldCount++;
					grandGoldCount++;
				}

				if (ratingItem.Owner.Award == Award.Silver)
				{
					silverCount++;
					grandSilverCount++;
				}

				if (ratingItem.Owner.Award == Award.Bronze)
				{
					bronzeCount++;
					grandBronzeCount++;
				}

				equalRatingRegistrations.Add(ratingItem.Owner);
				equalRatingCount++;

				previousRating = ratingItem.Rating.Value;
			}
		}

		/// <summary>
		/// Calculates the breed and color champions.
		/// </summary>
		/// <param name="registrationCompetitions">The registration competitions.</param>
		public void CalculateBreedAndColorChampions(IEnumerable<DefaultRegistrationCompetition> registrationCompetitions)
		{
			// Animals are grouped by the breed of their registration across all passed
			// registration competitions. CountPerBreed counts all animals, rated or not, against
			// the minimum.
			foreach (var group in registrationCompetitions.SelectMany(rc => rc.Registration.Boxes).SelectMany(b => b.Animals).GroupBy(a => a.Box.Registration.Breed).Select(c => new { Breed = c.Key, Animals = c, CountPerBreed = c.Count() }))
			{
				Animal best = null;
				bool isChampion = false;

				// Find champions
				foreach (var candidate in group.Animals.OrderByDescending(a => a.GetCalculatedRating(this.RatingType)))
				{
					// Remove breed champion attribute.
					var animalCompetition = candidate.GetAnimalCompetitionByCompetition(this);

					// If animal competition is null the animal has not shown at the exhibition.
					if (animalCompetition != null)
					{
						// Earlier champion flags are reset on every run, so the result depends
						// only on the current ratings.
						animalCompetition.IsBreedChampion = false;
					}

					var candidateRating = candidate.GetCalculatedRating(this.RatingType);
					if (this.HasBreedChampion && candidateRating != null &&
					    group.CountPerBreed >= this.BreedChampionAnimalMin)
					{
						// The first rated candidate becomes champion, and later ones do as well
						// while they tie with it. The first lower rating ends the chain for this
						// breed.
						if ((best == null || (isChampion && best.GetCalculatedRating(this.RatingType).Value == candidateRating.Value)))
						{
							if (animalCompetition == null)
							{
								// An animal without an entry for this competition gets one here so
								// that the flag can be stored.
								animalCompetition = new AnimalCompetition(candidate, this);
								candidate.AnimalCompetitions.Add(animalCompetition);
							}

							animalCompetition.IsBreedChampion = true;
							isChampion = true;
							best = candidate;
							continue;
						}
					}

					// Any candidate that is not a champion ends the tie chain, so no later
					// candidate can become champion.
					isChampion = false;
					best = candidate;
				}

				// Find champions for every color
				if (this.Standard.HasColorLevel)
				{
					foreach (var colorGroup in group.Animals.GroupBy(a => a.Color).Select(c => new { Color = c.Key, Animals = c, CountPerColor = c.Count() }))
					{
						Animal bestColor = null;
						bool isColorChampion = false;
						foreach (var candidate in colorGroup.Animals.OrderByDescending(a => a.GetCalculatedRating(this.RatingType)))
						{
							// Remove color champion attribute.
							var animalCompetition = candidate.GetAnimalCompetitionByCompetition(this);

							// If animal competition is null the animal has not shown at the exhibition.
							if (animalCompetition != null)
							{
								animalCompetition.IsColorChampion = false;
							}

							var candidateRating = candidate.GetCalculatedRating(this.RatingType);
							if (this.HasColorChampion && candidateRating != null && colorGroup.CountPerColor >= this.ColorChampionAnimalMin)
							{
								// The same tie chain rule as for breed champions, applied within
								// each colour.
								if ((bestColor == null || (isColorChampion && bestColor.GetCalculatedRating(this.RatingType).Value == candidateRating.Value)))
								{
									// Breed champions are not additionally color champions.
									// If there is only one color within the color group, don't set a color champion.
									if (colorGroup.Color.Parent.Children.Count > 1)
									{
										// Animals that are breed champions are skipped here; they
										// do not also become colour champion. This relies on the
										// breed loop above having run first.
										if (animalCompetition == null || animalCompetition.IsBreedChampion == false)
										{
											if (animalCompetition == null)
											{
												animalCompetition = new AnimalCompetition(candidate, this);
												candidate.AnimalCompetitions.Add(animalCompetition);
											}

											animalCompetition.IsColorChampion = true;
											isColorChampion = true;
											bestColor = candidate;
											continue;
										}
									}
								}
							}

							isColorChampion = false;
							bestColor = candidate;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the award.
		/// </summary>
		/// <param name="registrationCompetition">The registration competition.</param>
		/// <param name="indexInRankingList">One based index.</param>
		/// <param name="registrationCompetitionCount">The registration competition count.</param>
		private void SetAward(DefaultRegistrationCompetition registrationCompetition, int indexInRankingList, int registrationCompetitionCount)
		{
			// In rank mode each medal goes only to the one exact rank set in its value, so with
			// dense ranking, ties share the medal.
			if (this.AwardDistribution == MedalDistribution.ByRank)
			{
				if (this.HasGold && registrationCompetition.Rank == this.GoldValue)
				{
					registrationCompetition.Award = Award.Gold;
				}
				else if (this.HasSilver && registrationCompetition.Rank == this.SilverValue)
				{
					registrationCompetition.Award = Award.Silver;
				}
				else if (this.HasBronze && registrationCompetition.Rank == this.BronzeValue)
				{
					registrationCompetition.Award = Award.Bronze;
				}
				else
				{
					registrationCompetition.Award = null;
				}

				return;
			}

			// Calc count
			int count = 0;
			if (this.AwardDistribution == MedalDistribution.ByPercent)
			{
				// Position as a rounded percentage of all entries. For position 3 of 8 that is
				// 37.5, which rounds to 38 using banker's rounding.
				count = (int)Math.Round((double)indexInRankingList / (double)registrationCompetitionCount * 100, 0);
			}
			else if (this.AwardDistribution == MedalDistribution.ByMedalCount)
			{
				count = indexInRankingList;
			}

			// In any other distribution mode count stays 0, which falls in the gold band whenever
			// gold is set.
			SetPercentOrMedalCountAward(count, registrationCompetition);
		}

		/// <summary>
		/// Sets the award for registration.
		/// </summary>
		/// <param name="count">The count.</param>
		/// <param name="registrationCompetition"></param>
		private void SetPercentOrMedalCountAward(int count, DefaultRegistrationCompetition registrationCompetition)
		{
			// The values add up to cumulative bands. With gold 10, silver 20 and bronze 30, counts
			// up to 10 get gold, 11 to 30 get silver, and 31 to 60 get bronze.
			if (this.HasGold && count <= this.GoldValue)
			{
				registrationCompetition.Award = Award.Gold;
			}
			else if (this.HasSilver && count > this.GoldValue && count <= this.GoldValue + this.SilverValue)
			{
				registrationCompetition.Award = Award.Silver;
			}
			else if (this.HasBronze && count > this.GoldValue + this.SilverValue && count <= this.GoldValue + this.SilverValue + this.BronzeValue)
			{
				registrationCompetition.Award = Award.Bronze;
			}
			else
			{
				registrationCompetition.Award = null;
			}
		}

		/// <summary>
		/// Removes the second and following medal award if an exhibitor has got more than one medal.
		/// </summary>
		/// <param name="defaultRegistrationCompetitions">The ranked registration competitions.</param>
		private void RemoveAllButBestMedalPerExhibitor(ICollection<DefaultRegistrationCompetition> defaultRegistrationCompetitions)
		{
			foreach (var competitionByEachExhibitor in defaultRegistrationCompetitions.GroupBy(rc => rc.Registration.Exhibitor))
			{
				// The highest enum value of Award counts as best here, and among equal awards the
				// higher rating wins.
				var competitionsByRank = competitionByEachExhibitor.Where(rc => rc.Award.HasValue)
					.OrderByDescending(rc => (int)rc.Award.Value)
					.ThenByDescending(rc => rc.Rating).ToArray();

				var bestAward = competitionsByRank.FirstOrDefault()?.Award;
				// An exhibitor with only one medal keeps it unchanged.
				if (bestAward.HasValue && competitionsByRank.Length != 1)
				{
					foreach (var defaultRegistrationCompetition in competitionsByRank.Skip(1))
					{
						defaultRegistrationCompetition.Award = null;
					}
				}
			}
		}

		/// <summary>
		/// Creates new registration competition.
		/// </summary>
		/// <param name="registration">The registration.</param>
		/// <returns></returns>
		public override RegistrationCompetition CreateRegistrationCompetitionBase(Registration registration)
		{
			return new DefaultRegistrationCompetition(registration, this);
		}

		/// <summary>
		/// Determines whether competition contains competition unit with specified unit.
		/// </summary>
		/// <param name="unit">The unit.</param>
		internal bool ContainsCompetitionUnitWithUnit(Unit unit)
		{
			// Reads CompetitionUnits, which may load the units from the provider.
			return this.CompetitionUnits.Any(i => i.Unit.Equals(unit));
		}

		/// <summary>
		/// Gets the competition unit with the specified unit. Returns <see langword="null"/>  if competition does not contain
		/// a competition unit with the specified unit.
		/// </summary>
		/// <param name="unit">The unit.</param>
		public CompetitionUnit GetCompetitionUnitByUnit(Unit unit)
		{
			// Throws if more than one unit matches.
			return this.CompetitionUnits.SingleOrDefault(cu => cu.Unit.Equals(unit));
		}

		/// <summary>
		/// Gets the breed champions for the specified breed and registration competitions.
		/// </summary>
		/// <param name="breed">The breed.</param>
		/// <param name="registrationCompetitions">The registration competitions.</param>
		public IEnumerable<Animal> GetBreedChampions(Node breed, IEnumerable<RegistrationCompetition> registrationCompetitions)
		{
			if (!this.HasBreedChampion)
			{
				return Enumerable.Empty<Animal>();
			}

			return registrationCompetitions.Where(rc => rc.Registration.Breed.Equals(breed)).SelectMany(rc => rc.Registration.Boxes).SelectMany(b => b.Animals).Where(a => a.AnimalCompetitions.Any(ac => ac.Competition.Equals(this) && ac.IsBreedChampion));
		}

		/// <summary>
		/// Gets the color champions for the specified color and registration competitions.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="registrationCompetitions">The registration competitions.</param>
		public IEnumerable<Animal> GetColorChampions(Node color, IEnumerable<RegistrationCompetition> registrationCompetitions)
		{
			// Reads Standard only when colour champions are set; a null Standard then throws.
			if (!this.HasColorChampion || !Standard.HasColorLevel)
			{
				return Enumerable.Empty<Animal>();
			}

			return registrationCompetitions.Where(rc => rc.Registration.Node.Equals(color)).SelectMany(rc => rc.Registration.Boxes).SelectMany(b => b.Animals).Where(a => a.AnimalCompetitions.Any(ac => ac.Competition.Equals(this) && ac.IsColorChampion));
		}

		/// <summary>
		/// Gets the swiss champions.
		/// </summary>
		/// <param name="breed">The breed.</param>
		/// <param name="registrationCompetitions">The registration competitions.</param>
		public static IEnumerable<Individual> GetSwissChampions(Node breed, IEnumerable<RegistrationCompetition> registrationCompetitions)
		{
			return registrationCompetitions
				.OfType<DefaultRegistrationCompetition>()
				.Where(r => r.Registration.Breed.Equals(breed) && r.HasSwissChampionAnimal)
				.Select(rc => rc.Registration.Individual)
				.Distinct();
		}

		/// <summary>
		/// Gets a value indicating whether this instance is single boxed, which means that the cage unit has no boxes.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is single boxed; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleBoxed
		{
			get
			{
				// The backing field is read instead of the property, so the units are not loaded
				// from the provider. If they were never loaded, the result is true.
				var competitionUnits = this.competitionUnits;
				if (competitionUnits == null)
				{
					return true;
				}
				else
				{
					// All returns true when the list is empty.
					return competitionUnits.All(i => i.Unit.IsSingleBoxed);
				}
			}
		}

		public override string ToString() => Name;
	}
}
