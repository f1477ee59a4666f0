/*
 * View models for a Swiss champion ranking. A shared base holds the rank, background brush and
 * champion flags, and subclasses wrap either a registration or an animal along with a status. The
 * Rank setter also notifies SortRank, which derives from it, and Highlight picks a background
 * colour by rank through HighlightColors.
 */
using System.Windows.Media;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
    class RegistrationViewModel : ItemViewModelBase
    {
        public RegistrationViewModel( DefaultRegistrationCompetition registrationCompetition)
        {
            this.RegistrationCompetition = registrationCompetition;
        }

        public DefaultRegistrationCompetition RegistrationCompetition { get; }

        public AnimalStatus? Status { get; set; }
    }

    abstract class ItemViewModelBase : ViewModelBase
    {
        private Brush background;
        private bool isSwissChampion;
        private int? rank;

        /// <summary>
        /// Items start with a transparent background, the same brush that Unhighlight restores.
        /// </summary>
        public ItemViewModelBase()
        {
            this.Background = Brushes.Transparent;
        }

        public Brush Background
        {
            get { return this.background; }
            set
            {
                this.background = value;
                this.OnPropertyChanged(nameof(this.Background));
            }
        }

        public int? Rank
        {
            get { return this.rank; }
            // Notifies even when the value is unchanged, and also notifies SortRank because that
            // property is computed from Rank.
            set
            {
                this.rank = value;
                this.OnPropertyChanged(nameof(this.Rank));
                this.OnPropertyChanged(nameof(this.SortRank));
            }
        }

        /// <summary>
        /// Unranked items get int.MaxValue, so an ascending sort puts them after every ranked one;
        /// for example, ranks 2, null, 1 sort as 1, 2, null.
        /// </summary>
        public int SortRank => this.Rank ?? int.MaxValue;

        public bool IsSwissChampion
        {
            get
            {
                return this.isSwissChampion;
            }

            set
            {
                this.isSwissChampion = value;
                this.OnPropertyChanged(nameof(this.IsSwissChampion));
            }
        }

        public bool IsSwissChampionCandidate { get; set; }

        /// <summary>
        /// Ranks beyond the colour table keep the current background.
        /// </summary>
        public void Highlight(int rank)
        {
            this.Background = HighlightColors.Change(this.Background,rank);
        }

        public void Unhighlight()
        {
            this.Background = Brushes.Transparent;
        }

        public int? BoxNumber { get; set; }

        public double? CalculatedRating { get; set; }

        public Individual Individual { get; set; }

        public string Gender { get; set; }

        public Node Breed { get; set; }

        public Node FirstAnimalColor { get; set; }

        public string AnimalColor { get; set; }

        public string BreedSizeName { get; set; }

        public string SubGroupName { get; set; }
    }

    /// <summary>
    /// Six colours, indexed by rank minus one, so rank 1 gets the first entry.
    /// </summary>
    static class HighlightColors
    {
        public static readonly Color[] Colors = new[]
        {
                Color.FromRgb(40,205,255),
                Color.FromRgb(81,205,255),
                Color.FromRgb(119,212,255),
                Color.FromRgb(155,221,255),
                Color.FromRgb(211,236,255),
                Color.FromRgb(237,245,255)
        };

        /// <summary>
        /// Extension method that converts the 1-based rank to an index. Rank 1 gives index 0 and
        /// rank 6 gives index 5, while rank 7 or more returns the old brush unchanged. A rank below
        /// 1 gives a negative index, and the array access then throws.
        /// </summary>
        public static Brush Change(this Brush oldBackground, int rank)
        {
            rank--;
            var index = rank < Colors.Length ? rank : Colors.Length - 1;
            if (rank >= Colors.Length)
            {
                return oldBackground;
            }
            return new SolidColorBrush(Colors[index]);
        }
    }

    class AnimalViewModel : ItemViewModelBase
    {
        public AnimalViewModel( Animal animal)
        {
            this.Animal = animal;
        }

        public Animal Animal { get; }

        public AnimalStatus? Status { get; set; }
    }
}
