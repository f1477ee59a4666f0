/*
 * Holds the summed gold, silver and bronze counts as bindable properties. Each setter stores the
 * value and raises a change notification only when it differs from the current one, so assigning
 * the same number again updates nothing. RefreshAwardTotals in the ranking list resets all three
 * to zero and then adds each competition's counts, so every += there raises a notification.
 */
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement
{
    class AwardTotals : ViewModelBase
    {
        /// <summary>
        /// Backing fields start at 0, which is also the value RefreshAwardTotals resets them to
        /// before summing.
        /// </summary>
        private int goldCount;
        private int silverCount;
        private int bronzeCount;

        public int GoldCount
        {
            get
            {
                return this.goldCount;
            }

            set
            {
                if (this.goldCount != value)
                {
                    this.goldCount = value;
                    this.OnPropertyChanged("GoldCount");
                }
            }
        }

        public int SilverCount
        {
            get
            {
                return this.silverCount;
            }

            set
            {
                if (this.silverCount != value)
                {
                    this.silverCount = value;
                    this.OnPropertyChanged("SilverCount");
                }
            }
        }

        public int BronzeCount
        {
            get
            {
                return this.bronzeCount;
            }

            set
            {
                if (this.bronzeCount != value)
                {
                    this.bronzeCount = value;
                    this.OnPropertyChanged("BronzeCount");
                }
            }
        }
    }
}
