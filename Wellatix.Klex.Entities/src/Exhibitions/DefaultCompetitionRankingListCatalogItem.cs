/*
 * Holds the settings for a ranking list of competition registrations: column definitions, grouping
 * and layout flags, and filter values, each raising change notification through SetAndNotify.
 * ApplyFilterAndSorting keeps only registrations of this item's Competition, then applies each
 * filter that is set, one after another, and finally hands the result to SortRegistrations, which
 * picks an ordering from DetailSorting. The two nested comparers supply the unit-and-breed
 * ordering and the rank ordering. The LINQ chain is lazy, so most filter fields are read when the
 * result is enumerated, while the if-checks and the rank bounds are fixed at call time.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DefaultCompetitionRankingListCatalogItem : RankingListCatalogItem
    {
        /// <summary>
        /// Created in the constructor and exposed only through the read-only Columns property, so
        /// callers change its contents but never replace it.
        /// </summary>
        private ObservableReferenceCollection<RankingListColumnDefinition> columns;
        private bool hasBreedSizeGroup;
        private bool hasSubGroupGroup;
        private bool hasCategoryGroup;
        private bool hasUnitBreedGroup;
        private bool hasJudgeGroup;
        private bool hasUnitBreedColorGroup;
        private bool hasBreedColorGroup;
        private bool hasBreedImageGroup;
        private bool hasColorGroup;
        /// <summary>
        /// Backs both HasOneColumn and HasTwoColumns, so the two are always opposites.
        /// </summary>
        private bool hasTwoColumns;
        private bool showReferenceRating;
        private Node node;
        private AgeClass ageClass;
        /// <summary>
        /// A null value applies no gender filter; otherwise it is matched exactly, with ==, against
        /// the registration's first animal gender.
        /// </summary>
        private string gender;
        private RegistrationCompetitionCondition ratingCondition;
        /// <summary>
        /// With endRank, an inclusive rank window; a null bound leaves that side of the window
        /// open.
        /// </summary>
        private int? startRank;
        private int? endRank;
        private bool showOnlyYoungBreeders;
        private ChampionType showChampionType;
        private Organization organization;
        private Unit unit;
        private Category category;
        private RankingListDetailSorting detailSorting;

        public DefaultCompetitionRankingListCatalogItem()
        {
            columns = new ObservableReferenceCollection<RankingListColumnDefinition>();
            // New items sort detail rows by first box number unless DetailSorting is changed.
            detailSorting = RankingListDetailSorting.FirstBoxNumber;
        }

        #region properties

        /// <summary>
        /// Validation fails unless the list holds at least one column, with the message taken from
        /// the caption resources.
        /// </summary>
        [Editable]
        [CollectionCountValidatorAttribute(Minimum = 1,
            MessageTemplateResourceName = "rankingListColumnsNullError",
            ResourceProviderType = typeof(CaptionResourceProvider))]
        public IReferenceCollection<RankingListColumnDefinition> Columns
        {
            get { return columns; }
        }

        [Editable]
        public bool HasBreedSizeGroup
        {
            get { return hasBreedSizeGroup; }
            set { SetAndNotify(value, ref hasBreedSizeGroup, "HasBreedSizeGroup"); }
        }

        [Editable]
        public bool HasSubGroupGroup
        {
            get { return hasSubGroupGroup; }
            set { SetAndNotify(value, ref hasSubGroupGroup, "HasSubGroupGroup"); }
        }

        [Editable]
        public bool HasCategoryGroup
        {
            get { return hasCategoryGroup; }
            set { SetAndNotify(value, ref hasCategoryGroup, "HasCategoryGroup"); }
        }

        [Editable]
        public bool HasUnitBreedGroup
        {
            get { return hasUnitBreedGroup; }
            set { SetAndNotify(value, ref hasUnitBreedGroup, "HasUnitBreedGroup"); }
        }

        [Editable]
        public bool HasJudgeGroup
        {
            get { return hasJudgeGroup; }
            set { SetAndNotify(value, ref hasJudgeGroup, "HasJudgeGroup"); }
        }

        [Editable]
        public bool HasUnitBreedColorGroup
        {
            get { return hasUnitBreedColorGroup; }
            set { SetAndNotify(value, ref hasUnitBreedColorGroup, "HasUnitBreedColorGroup"); }
        }

        [Editable]
        public bool HasBreedColorGroup
        {
            get { return hasBreedColorGroup; }
            set { SetAndNotify(value, ref hasBreedColorGroup, "HasBreedColorGroup"); }
        }

        [Editable]
        public bool HasBreedImageGroup
        {
            get { return hasBreedImageGroup; }
            set { SetAndNotify(value, ref hasBreedImageGroup, "HasBreedImageGroup"); }
        }

        [Editable]
        public bool HasColorGroup
        {
            get { return hasColorGroup; }
            set { SetAndNotify(value, ref hasColorGroup, "HasColorGroup"); }
        }

        [Editable]
        public bool HasOneColumn
        {
            get { return !hasTwoColumns; }
            // Setting true stores false in the shared field, and the change is announced under the
            // name HasTwoColumns, not HasOneColumn.
            set { SetAndNotify(!value, ref hasTwoColumns, "HasTwoColumns"); }
        }

        [Editable]
        public bool HasTwoColumns
        {
            get { return hasTwoColumns; }
            set { SetAndNotify(value, ref hasTwoColumns, "HasTwoColumns"); }
        }

        [Editable]
        public bool ShowReferenceRating
        {
            get { return showReferenceRating; }
            set { SetAndNotify(value, ref showReferenceRating, "ShowReferenceRating"); }
        }

        [Editable]
        public Node Node
        {
            get { return node; }
            set { SetAndNotify(value, ref node, "Node"); }
        }

        [Editable]
        public AgeClass AgeClass
        {
            get { return ageClass; }
            set { SetAndNotify(value, ref ageClass, "AgeClass"); }
        }

        [Editable]
        public string Gender
        {
            get { return gender; }
            set { SetAndNotify(value, ref gender, "Gender"); }
        }

        [Editable]
        public RegistrationCompetitionCondition RatingCondition
        {
            get { return ratingCondition; }
            set { SetAndNotify(value, ref ratingCondition, "RatingCondition"); }
        }

        public int? StartRank
        {
            get { return startRank; }
            set { SetAndNotify(value, ref startRank, "StartRank"); }
        }

        public int? EndRank
        {
            get { return endRank; }
            set { SetAndNotify(value, ref endRank, "EndRank"); }
        }

        public Organization Organization
        {
            get { return organization; }
            set { SetAndNotify(value, ref organization, "Organization"); }
        }

        public Category Category
        {
            get { return category; }
            set { SetAndNotify(value, ref category, "Category"); }
        }

        public bool ShowOnlyYoungBreeders
        {
            get { return showOnlyYoungBreeders; }
            set { SetAndNotify(value, ref showOnlyYoungBreeders, "ShowOnlyYoungBreeders"); }
        }

        public ChampionType ShowChampionType
        {
            get { return showChampionType; }
            set { SetAndNotify(value, ref showChampionType, "ShowChampionType"); }
        }

        #endregion

        #region methods

        public int GetNextColumnSort()
        {
            // Yields one past the highest Sort in use, not one past the count: columns with Sort 1
            // and 3 give 4, and an empty list gives 1.
            return columns == null || columns.Count == 0
                ? 1
                : columns.Max(cd => cd.Sort) + 1;
        }

        #endregion

        [Editable]
        public Unit Unit
        {
            get { return unit; }
            set { SetAndNotify(value, ref unit, "Unit"); }
        }

        [Editable]
        public RankingListDetailSorting DetailSorting
        {
            get { return detailSorting; }
            set { SetAndNotify(value, ref detailSorting, "DetailSorting"); }
        }

        public IEnumerable<DefaultRegistrationCompetition> ApplyFilterAndSorting(IEnumerable<DefaultRegistrationCompetition> registrationCompetitions)
        {
            // Every later filter works only on registrations belonging to this item's Competition.
            registrationCompetitions = registrationCompetitions
                .Where(rc => rc.Competition.Equals(Competition));

            if (showOnlyYoungBreeders)
            {
                registrationCompetitions = registrationCompetitions
                    .Where(rc => rc.Registration.Exhibitor.IsIndividualYoungBreeder);
            }

            // Any ChampionType value other than these three leaves the sequence unfiltered by
            // champion status.
            if (showChampionType == ChampionType.OnlyBreedChampions)
            {
                registrationCompetitions = registrationCompetitions.Where(rc => rc.ContainsBreedChampion);
            }
            else if (showChampionType == ChampionType.OnlyColorChampions)
            {
                registrationCompetitions = registrationCompetitions.Where(rc => rc.ContainsColorChampion);
            }
            else if (showChampionType == ChampionType.BreedOrColorChampions)
            {
                registrationCompetitions = registrationCompetitions
                    .Where(rc => rc.ContainsBreedChampion || rc.ContainsColorChampion);
            }

            if (organization != null)
            {
                // Keeps a registration when the organization appears among its individual's
                // organizations.
                registrationCompetitions = registrationCompetitions
                    .Where(rc => rc.Registration.Individual.Organizations.Contains(organization));
            }

            if (unit != null)
            {
                // Called on the non-null unit, so registrations without a unit are simply dropped
                // rather than causing a null dereference here.
                registrationCompetitions = registrationCompetitions
                    .Where(rc => unit.Equals(rc.Registration.Unit));
            }

            if (category != null)
            {
                registrationCompetitions = registrationCompetitions
                    .Where(rc => category.Equals(rc.Registration.Category));
            }

            if (node != null)
            {
                // Matches the chosen node itself or any node beneath it in the hierarchy.
                registrationCompetitions = registrationCompetitions.Where(rc => rc.Registration.Node.Equals(node) || rc.Registration.Node.IsDescendantOf(node));
            }

            // Age class and gender filters are skipped entirely when the competition's standard
            // has no age class, even if values were set.
            if (CanUseAgeClassAndGenderFilters)
            {
                if (ageClass != null)
                {
                    // The static Equals lets a registration with a null age class be compared
                    // without throwing.
                    registrationCompetitions = registrationCompetitions.Where(rc => Equals(rc.Registration.AgeClass, ageClass));
                }

                if (gender != null)
                {
                    registrationCompetitions = registrationCompetitions.Where(rc => rc.Registration.FirstAnimalGender == gender);
                }
            }

            if (ratingCondition != null)
            {
                // The condition object decides per registration; this class does not inspect how.
                registrationCompetitions = registrationCompetitions.Where(rc => ratingCondition.IsSatisfiedBy(rc));
            }

            // Example: StartRank 3 and EndRank null give the window 3 to int.MaxValue. Because
            // Rank is nullable, any comparison with a null Rank is false, so unranked
            // registrations are dropped whenever either bound is set.
            if (startRank.HasValue || endRank.HasValue)
            {
                var realStartRank = startRank.HasValue ? startRank.Value : int.MinValue;
                var realEndRank = endRank.HasValue ? endRank.Value : int.MaxValue;
                registrationCompetitions = registrationCompetitions.Where(rc => rc.Rank >= realStartRank && rc.Rank <= realEndRank);
            }

            // Sorting runs last, after all filters have narrowed the sequence.
            return SortRegistrations(registrationCompetitions);
        }

        /// <summary>
        /// Casts Competition to DefaultCompetition, so this throws InvalidCastException when the
        /// competition is of another type.
        /// </summary>
        public bool CanUseAgeClassAndGenderFilters => ((DefaultCompetition)Competition).Standard.HasAgeClass;

        private IEnumerable<DefaultRegistrationCompetition> SortRegistrations(IEnumerable<DefaultRegistrationCompetition> registrationCompetitions)
        {
            switch (detailSorting)
            {
                case RankingListDetailSorting.FirstBoxNumber:
                    // Registrations whose first box has no number sort first, since OrderBy places
                    // null keys before any value.
                    return registrationCompetitions.OrderBy(rc => rc.Registration.FirstBox.Number);
                case RankingListDetailSorting.Name:
                    return registrationCompetitions.OrderBy(rc => rc.Registration.Individual.FullNameReversed);
                case RankingListDetailSorting.Rank:
                    // The whole registration is the key so RankComparer can use both Rank and
                    // first box number.
                    return registrationCompetitions.OrderBy(rc => rc, new RankComparer());
                case RankingListDetailSorting.Rating:
                    return registrationCompetitions.OrderBy(rc => rc.Rating);
                default:
                    // Any sorting value not matched above falls back to ordering by unit, then
                    // breed.
                    return registrationCompetitions.OrderBy(rc => rc.Registration, new BreedUnitComparer());
            }
        }

        public override void Accept(ICatalogItemVisitor visitor)
        {
            // Double dispatch: the visitor's overload for this concrete type is selected at
            // compile time.
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a fresh type object on every read.
        /// </summary>
        public override CatalogItemType CatalogItemType => new DefaultCompetitionRankingListCatalogItemType();

        /// <summary>
        /// Orders registrations by Unit and, only when units compare equal, by Breed, using their
        /// own CompareTo.
        /// </summary>
        private class BreedUnitComparer : IComparer<Registration>
        {
            public int Compare(Registration x, Registration y)
            {
                var unitComparison = x.Unit.CompareTo(y.Unit);
                return unitComparison == 0 ? x.Breed.CompareTo(y.Breed) : unitComparison;
            }
        }

        private class RankComparer : IComparer<DefaultRegistrationCompetition>
        {
            public int Compare(DefaultRegistrationCompetition x, DefaultRegistrationCompetition y)
            {
                // Both ranked: lower rank first; a tie is broken by first box number with a
                // missing number treated as 0. Example: ranks 2 and 2 with boxes 15 and none put
                // the one without a box first.
                if (x.Rank != null && y.Rank != null)
                {
                    return x.Rank == y.Rank ? x.Registration.FirstBox.Number.GetValueOrDefault().CompareTo(y.Registration.FirstBox.Number.GetValueOrDefault()) : x.Rank.Value.CompareTo(y.Rank.Value);
                }

                // Ranked registrations come before unranked ones; two unranked compare equal, and
                // since OrderBy is stable they keep their incoming order.
                if (x.Rank != null) { return -1;}
                if (y.Rank != null) { return 1;}
                return 0;
            }
        }
    }
}
