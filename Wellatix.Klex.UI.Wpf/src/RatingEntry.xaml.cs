/*
 * Hosts the box-oriented rating control alongside a log of recent ratings and can print that log
 * as a report. The history collection is supplied from outside through SetRatingHistoryItems. The
 * control subscribes to that collection's change events, so the paging figures in its private data
 * context are recomputed whenever entries are added, removed or cleared. Printing reads the same
 * collection, flattens it to one row per animal and shows the result in a separate report window,
 * with labels taken from the translator's captions.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RatingManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Reports;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Wellatix.Klex.UI.Wpf
{
    public partial class RatingEntry : UserControl, IRatingEntryView
    {
        public RatingEntry()
        {
            this.InitializeComponent();

            // Bindings in the control read from this private context object, and DataContextTyped
            // relies on it staying this type.
            this.DataContext = new RatingEntryDataContext();
        }

        public IBoxOrientedRatingView BoxOrientedRatingView
        {
            get
            {
                return this.boxOrientedRatingControl;
            }
        }

        RatingEntryDataContext DataContextTyped { get { return (RatingEntryDataContext)this.DataContext; } }

        private void PrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var ratingEntryLog = new RatingEntryLog();
            
            var captions = Translator.Instance.Captions;
            ratingEntryLog.NumberShortLabel = captions["box"];
            ratingEntryLog.StandardLabel = captions["standard"];
            ratingEntryLog.UnitLabel = captions["unit"];
            ratingEntryLog.BreedLabel = captions["breed"];
            ratingEntryLog.ColorLabel = captions["color"];
            ratingEntryLog.StatusLabel = captions["status"];
            ratingEntryLog.GenderLabel = captions["gender"];
            ratingEntryLog.RatingLabel = captions["rating"];
            ratingEntryLog.TitleLabel = captions["ratingEntryLog"];
            ratingEntryLog.SmallAnimalSwiss = captions["smallAnimalsSwiss"];
            ratingEntryLog.HeaderTitleLabel = captions["ratingEntryLog"];

            // Today's date as day number, full month name and four-digit year, formatted with the
            // current culture.
            ratingEntryLog.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
            ratingEntryLog.PageLabel = captions["page"];
            ratingEntryLog.FromLabel = captions["from"];
            ratingEntryLog.ExhibitionLabel = this.ExhibitionName;

            // Each history item yields one row per animal, with its box number, unit and breed
            // repeated on every row; the status text is looked up in the captions by the status
            // enum's name.
            ratingEntryLog.DataSource = DataContextTyped.RatingHistoryItems.SelectMany(historyItem => historyItem.Animals.Select(animal => new
            {
                Number = historyItem.BoxNumber,
                Unit = historyItem.UnitName,
                Breed = historyItem.BreedName,
                Color = animal.ColorName,
                Gender = animal.Gender,
                Status = captions[animal.Status.ToString()],
                Judgement = animal.Judgement,
            }));
            
            var reportWindow = new ReportWindow();
            reportWindow.Report = ratingEntryLog;
            // Show opens the report without blocking, so rating entry can go on while it is open.
            reportWindow.Show();
        }

        public string ExhibitionName { get; set; }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.boxOrientedRatingControl.FocusAndSelectBoxNumberTextBox();
        }

        public void SetRatingHistoryItems(ObservableCollection<RatingHistoryItem> items)
        {
            // Detaching from the previous collection stops its later changes from overwriting the
            // page figures of the new one.
            if (DataContextTyped.RatingHistoryItems != null)
            {
                DataContextTyped.RatingHistoryItems.CollectionChanged -= this.HistoryChanged;
            }

            items.CollectionChanged += this.HistoryChanged;

            DataContextTyped.RatingHistoryItems = items;
            // Page figures are computed right away because the subscription only reacts to later
            // changes.
            RefreshHistoryPagesInfo(items.Count);
        }

        void HistoryChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var itemCount = ((ObservableCollection<RatingHistoryItem>)sender).Count;
            RefreshHistoryPagesInfo(itemCount);
        }

        void RefreshHistoryPagesInfo(int itemCount)
        {
            // Example: 80 entries give 80 / 37 = 2 full pages and 80 % 37 = 6 lines on the last,
            // partial page; an empty log gives 0 and 0.
            int linesPerPage = 37;
            DataContextTyped.LinesPerPage = linesPerPage;
            DataContextTyped.FullPages = itemCount / linesPerPage;
            DataContextTyped.IncompletePageLines = itemCount % linesPerPage;
        }

        private void ClearRatingEntryLogButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing raises CollectionChanged, so HistoryChanged resets both page figures to
            // zero.
            DataContextTyped.RatingHistoryItems.Clear();
        }

        /// <summary>
        /// Each page-figure setter raises a property change notification so that bound displays
        /// update.
        /// </summary>
        class RatingEntryDataContext : ViewModelBase
        {
            public ObservableCollection<RatingHistoryItem> RatingHistoryItems { get; set; }

            int linesPerPage;
            public int LinesPerPage
            {
                get
                {
                    return this.linesPerPage;
                }
                set
                {
                    this.linesPerPage = value;
                    this.OnPropertyChanged("LinesPerPage");
                }
            }

            int fullPages;
            public int FullPages
            {
                get
                {
                    return this.fullPages;
                }
                set
                {
                    this.fullPages = value;
                    this.OnPropertyChanged("FullPages");
                }
            }

            int incompletePageLines;
            public int IncompletePageLines
            {
                get
                {
                    return this.incompletePageLines;
                }
                set
                {
                    this.incompletePageLines = value;
                    this.OnPropertyChanged("IncompletePageLines");
                }
            }
        }
    }
}
