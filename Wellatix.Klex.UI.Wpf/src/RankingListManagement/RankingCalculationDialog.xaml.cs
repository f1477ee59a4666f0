/*
 * Lets the user choose to calculate rankings for one category or for all of them. Competition must
 * be set before the window renders, because OnContentRendered reads its registrations to fill the
 * category list. After a true DialogResult, the caller reads CalculateForSingleCategory and
 * SelectedCategory.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement
{
    /// <summary>
    /// Logique d'interaction pour RankingCalculationDialog.xaml
    /// </summary>
    public partial class RankingCalculationDialog : Window
    {
        public RankingCalculationDialog() {
            InitializeComponent();
        }

        public DefaultCompetition Competition { get; set; }

        public bool CalculateForSingleCategory => singleRadioButton.IsChecked == true;

        public Category SelectedCategory => categoryDropDown.SelectedItem as Category;

        protected override void OnContentRendered(System.EventArgs e) {
            base.OnContentRendered(e);

            // Gathers the categories of all registrations, drops nulls, removes duplicates and
            // sorts by name.
            var categories = Competition.RegistrationCompetitions.Select(rc => rc.Registration.Category)
                                        .Where(c => c != null).Distinct().OrderBy(c => c.CategoryName).ToList();
            categoryDropDown.ItemsSource = categories;

            // With no categories only "all" can work; with exactly one, it is preselected.
            if (categories.Count == 0) {
                categoryGrid.Visibility = Visibility.Collapsed;
                singleRadioButton.IsEnabled = false;
                allRadioButton.IsChecked = true;
            } else if (categories.Count == 1)
                categoryDropDown.SelectedItem = categories.First();

            RefreshCalculateButtonEnabled();
        }


        private void categoryDropDown_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Choosing a category also switches the dialog to single-category mode.
            singleRadioButton.IsChecked = true;
            RefreshCalculateButtonEnabled();
        }

        private void singleRadioButton_Checked(object sender, RoutedEventArgs e) => RefreshCalculateButtonEnabled();
        private void allRadioButton_Checked(object sender, RoutedEventArgs e) => RefreshCalculateButtonEnabled();

        private void RefreshCalculateButtonEnabled() {
            // Enabled for "all", or when a category is chosen; single mode with no selection stays
            // disabled.
            calculateButton.IsEnabled = allRadioButton.IsChecked == true || categoryDropDown.SelectedItem != null;
        }

        private void calculateButton_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
            Close();
        }
    }
}
