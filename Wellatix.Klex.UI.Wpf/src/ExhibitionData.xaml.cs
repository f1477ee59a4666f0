/*
 * A WPF view that shows one exhibition by holding it as its DataContext, reports the current row
 * in its competition, room, category and judge grids, and raises events for the update and status
 * buttons for outside code to handle. Its two rating-list buttons gather every animal from every
 * judge's boxes and pass them to the report presenter, with or without gender.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Interaction logic for ExhibitionData.xaml
    /// </summary>
    public partial class ExhibitionData : IExhibitionDataView
    {
        public event EventHandler StatusButtonClicked;

        public ExhibitionData()
        {
            InitializeComponent();

            // Sorts the category grid by its "Sort" member from the start.
            categoryGrid.SortDescriptors.Add(new Telerik.Windows.Data.SortDescriptor {Member = "Sort"});
        }

        public Exhibition Exhibition
        {
            // Returns null when DataContext is unset; any other non-Exhibition object makes the
            // cast throw.
            get { return (Exhibition) DataContext; }
            set
            {
                // Only reassigns when a different instance is given, so setting the same
                // exhibition again does not rebind.
                if (value != DataContext)
                {
                    DataContext = value;
                }
            }
        }

        public Competition SelectedCompetition
        {
            // Null when no row is selected; each Selected property casts its grid's SelectedItem
            // in the same way.
            get { return (Competition) competitionGrid.SelectedItem; }
        }

        public Room SelectedExhibitionRoom
        {
            get { return (Room) exhibitionRoomGrid.SelectedItem; }
        }

        public Category SelectedCategory
        {
            get { return (Category) categoryGrid.SelectedItem; }
        }

        public Judge SelectedJudge
        {
            get { return (Judge) judgeGrid.SelectedItem; }
        }

        public void SetPlanningDatabaseDate(DateTime date)
        {
            // Formats with the current culture's default date and time pattern.
            lastUpdateDateTextBlock.Text = date.ToString();
        }


        public event EventHandler UpdateNowButtonClicked;
        private void updateNow_Click(object sender, RoutedEventArgs e)
        {
            // Passes the button and routed args on unchanged; nothing happens without subscribers.
            UpdateNowButtonClicked?.Invoke(sender, e);
        }

        private void printRatingListWithoutGender_Click(object sender, RoutedEventArgs e)
        {
            // Flattens judges, then boxes, then animals into one array; SelectMany keeps
            // duplicates, and a null Exhibition throws.
            var animals =
                Exhibition
                    .Judges
                    .SelectMany(j => j.Boxes)
                    .SelectMany(b => b.Animals)
                    .ToArray();

            RatingListReportPresenter.ShowReportWithoutGender(animals);
        }

        private void printRatingListWithGender_Click(object sender, RoutedEventArgs e)
        {
            // Collects the animals exactly as the ungendered list does; only the report call
            // differs.
            var animals =
                Exhibition
                    .Judges
                    .SelectMany(j => j.Boxes)
                    .SelectMany(b => b.Animals)
                    .ToArray();

            RatingListReportPresenter.ShowReportWithGender(animals);
        }

        private void statusButton_Click(object sender, RoutedEventArgs e)
        {
            OnStatusButtonClicked();
        }

        private void OnStatusButtonClicked()
        {
            // Raises with the view as sender and empty args, unlike UpdateNowButtonClicked, which
            // forwards the button's.
            StatusButtonClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
