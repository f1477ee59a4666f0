using System;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Registration in a default competition, holding its awards, rank and ratings.
    /// </summary>
    public class DefaultRegistrationCompetition : RegistrationCompetition
    {
        private readonly DefaultCompetition competition;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultRegistrationCompetition"/> class.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <param name="competition">The competition.</param>
        public DefaultRegistrationCompetition(Registration registration, DefaultCompetition competition)
            : base(registration, competition)
        {
            if (registration == null)
            {
                throw new ArgumentNullException("registration");
            }
            this.competition = competition ?? throw new ArgumentNullException("competition");
            // Subscribes only to animals present when created; animals added later do not raise
            // rating changes.
            foreach (var animal in registration.Boxes.SelectMany(b => b.Animals))
            {
                animal.PropertyChanged += animal_PropertyChanged;
            }
        }

        void animal_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Judgement")
            {
                OnPropertyChanged("Rating");
                OnPropertyChanged("AbsoluteRating");
                OnPropertyChanged("RelativeRating");
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var rc = obj as DefaultRegistrationCompetition;
            // Two instances are equal when registration and competition match, whatever their
            // other state.
            return ((rc != null) &&
                (rc.Competition != null) &&
                (rc.Registration != null) &&
                (this.competition != null) &&
                (this.Registration != null) &&
                this.Registration.Equals(rc.Registration) &&
                this.competition.Equals(rc.competition));
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            if ((this.Registration != null) && (this.competition != null))
            {
                // Product of the id hashes, so a pair gives the same hash in either order; a null
                // part falls back to the base hash.
                return (this.Registration.Id.GetHashCode() * this.competition.Id.GetHashCode()).GetHashCode();
            }
            return base.GetHashCode();
        }

        private string otherAward;

        private int? rank;

        /// <summary>
        /// Gets or sets the other award.
        /// </summary>
        /// <value>The other award.</value>
        [Editable]
        [ValidatorComposition(CompositionType.Or)]
        [NotNullValidator(Negated = true)]
        [StringLengthValidator(15)]
        public string OtherAward
        {
            get { return this.otherAward; }
            set
            {
                if (this.otherAward != value)
                {
                    this.SetAndNotify(value, ref this.otherAward, "OtherAward");

                    OnPropertyChanged("Awards");
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        /// <value>The rank.</value>
        [Editable]
        public int? Rank
        {
            get { return rank; }
            set
            {
                this.SetAndNotify(value, ref rank, "Rank");
            }
        }

        private Award? award;

        /// <summary>
        /// Gets the rank gender.
        /// </summary>
        public string RankGender
        {
            get
            {
                if ((this.Registration == null) || (this.Registration.FirstBox == null))
                {
                    return null;
                }
                // Sort key of zero-padded rank plus gender, so males come before females at equal
                // rank; e.g. rank 3 male gives "0000000003-0" and no rank sorts last.
                var gender = (this.Registration.FirstBox.Animals.First().Gender == "m") ? "-0" : "-1";
                if (this.rank.HasValue)
                {
                    return this.rank.Value.ToString().PadLeft(10, '0') + gender;
                }
                else
                {
                    return int.MaxValue.ToString().PadLeft(10, '0') + gender;
                }
            }
        }

        /// <summary>
        /// Gets or sets the award.
        /// </summary>
        /// <value>The award.</value>
        [Editable]
        public Award? Award
        {
            get { return this.award; }
            set
            {
                if (this.award != value)
                {
                    this.SetAndNotify(value, ref this.award, "Award");
                    OnPropertyChanged("Awards");
                }
            }
        }

        private bool isSwissChampion;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is swiss champion.
        /// </summary>
        /// <value><c>true</c> if this instance is swiss champion; otherwise, <c>false</c>.</value>
        [Editable]
        public bool IsSwissChampion
        {
            get { return this.isSwissChampion; }
            set
            {
                SetAndNotify(value, ref this.isSwissChampion, "IsSwissChampion");
            }
        }

        /// <summary>
        /// Gets the champion awards.
        /// </summary>
        public string Winners
        {
            get
            {
                return FindAwards(onlyChampions: true);
            }
        }

        /// <summary>
        /// Gets the awards.
        /// </summary>
        public string Awards
        {
            get
            {
                return FindAwards(onlyChampions: false);
            }
        }

        string FindAwards(bool onlyChampions)
        {
            var result = new StringBuilder();
            const string separator = ", ";

            // Champions-only text leaves out the medal and other award.
            if (!onlyChampions)
            {
                if (this.Award.HasValue)
                {
                    switch (this.Award.Value)
                    {
                        case Entities.Award.Gold:
                            result.Append(this.competition.GoldCode);
                            break;

                        case Entities.Award.Silver:
                            result.Append(this.competition.SilverCode);
                            break;

                        case Entities.Award.Bronze:
                            result.Append(this.competition.BronzeCode);
                            break;
                    }
                }

                if (!string.IsNullOrEmpty(this.OtherAward))
                {
                    AppendWithSeparatorAndTrim(result, separator, this.OtherAward);
                }
            }

            // One code is added for every animal that is champion in this competition, so several
            // champions repeat the code.
            foreach (var animalCompetition in this.Registration.Boxes.SelectMany(b => b.Animals).SelectMany(a => a.AnimalCompetitions).Where(ac => ac.Competition.Equals(this.Competition)))
            {
                if (animalCompetition.IsBreedChampion)
                {
                    AppendWithSeparatorAndTrim(result, separator, this.competition.BreedChampionCode);
                }

                // Colour champions are shown only when the standard has a colour level.
                if (this.competition.Standard.HasColorLevel && animalCompetition.IsColorChampion)
                {
                    AppendWithSeparatorAndTrim(result, separator, this.competition.ColorChampionCode);
                }
            }

            return result.ToString();
        }

        static void AppendWithSeparatorAndTrim(StringBuilder stringBuilder, string separator, string value)
        {
            // Blank values are skipped and the separator goes only between entries.
            if ((value != null) && (value.Trim() != String.Empty))
            {
                if (stringBuilder.Length != 0)
                {
                    stringBuilder.Append(separator);
                }
                stringBuilder.Append(value.Trim());
            }
        }

        /// <summary>
        /// Gets the rating.
        /// </summary>
        /// <value>The rating.</value>
        public IRating Rating
        {
            get
            {
                return new RegistrationRating(this, this.competition.RatingType).AsRating();
            }
        }

        /// <summary>
        /// Gets the absolute rating.
        /// </summary>
        /// <value>The absolute rating.</value>
        public IRating AbsoluteRating
        {
            get
            {
                return new RegistrationRating(this, RatingType.Absolute).AsRating();
            }
        }

        /// <summary>
        /// Gets the relative rating.
        /// </summary>
        /// <value>The relative rating.</value>
        public IRating RelativeRating
        {
            get
            {
                return new RegistrationRating(this, RatingType.Relative).AsRating();
            }
        }

        /// <summary>
        /// Calculates the rating value.
        /// </summary>
        /// <param name="ratingType">Type of the rating.</param>
        /// <returns>Returns the rating value corresponding to the RatingType.</returns>
        public RegistrationRating CalculateRatingValue(RatingType ratingType)
        {
            return new RegistrationRating(this, ratingType);
        }

        /// <summary>
        /// Calculates the rating value.
        /// </summary>
        public RegistrationRating CalculateRatingValue()
        {
            return new RegistrationRating(this, competition.RatingType);
        }

        /// <summary>
        /// Gets a value indicating whether this instance has swiss champion animal.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has swiss champion animal; otherwise, <c>false</c>.
        /// </value>
        public bool HasSwissChampionAnimal
        {
            get
            {
                return this.Registration.Boxes.SelectMany(b => b.Animals).Any(a => a.AnimalCompetitions.Any(ac => ac.IsSwissChampion && ac.Competition.Equals(this.Competition)));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance contains at least one breed champion.
        /// </summary>
        /// <value>
        /// <c>true</c> if containes at least one breed champion; otherwise, <c>false</c>.
        /// </value>
        internal bool ContainsBreedChampion
        {
            get
            {
                // Looks at every animal entry for this competition.
                return this.Registration.Boxes.SelectMany(b => b.Animals).SelectMany(a => a.AnimalCompetitions).Any(ac => ac.Competition.Equals(this.competition) && ac.IsBreedChampion);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance contains at least one color champion.
        /// </summary>
        /// <value>
        /// <c>true</c> if containes at least one color champion; otherwise, <c>false</c>.
        /// </value>
        internal bool ContainsColorChampion
        {
            get
            {
                return this.Registration.Boxes.SelectMany(b => b.Animals).SelectMany(a => a.AnimalCompetitions).Any(ac => ac.Competition.Equals(this.competition) && ac.IsColorChampion);
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>
        /// The <see cref="ValidationResults" />.
        /// </returns>
        public ValidationResults Validate()
        {
            return Validation.Validate(this);
        }
    }
}
