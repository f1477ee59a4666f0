/*
 * Code-behind for a ranking view in which the selected row of the competition grid decides which
 * registrations the ranking grid shows. The constructor wires the buttons to commands. Award and
 * calculation actions change nothing here: they raise events (AllocateAwardsClicked,
 * CalculateSingleCategory, CalculateAllCategories, EditClicked) for a listener, then refresh the
 * ranking grid and the footer summary. A change of competition rebuilds the ranking grid's source,
 * rating columns, grouping and sort. Exhibition, which is the DataContext itself, has to be set
 * before the control loads, because the Loaded handlers read Exhibition.Competitions.
 */
using Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement
{
	public partial class RankingList : UserControl, IRankingListView
	{
		/// <summary>
		/// Built around the competition grid, while the award and edit commands are built around
		/// the ranking grid.
		/// </summary>
		private ICommand calculateRanksCommand;

		private ICommand editCommand;

		/// <summary>
		/// The event data is the Award that was chosen, or null when awards are being removed.
		/// </summary>
		public event EventHandler<DataEventArgs> AllocateAwardsClicked;

		private ICommand allocateGoldCommand;

		private ICommand allocateSilverCommand;

		private ICommand allocateBronzeCommand;

		private ICommand removeAwardsCommand;

		public RankingList()
		{
			// Must run first, because the named grids and buttons used below are assigned by
			// InitializeComponent.
			this.InitializeComponent();
			this.calculateRanksCommand = new ItemCommand(delegate
			{
				this.OnCalculateRankingButtonClicked();
			}, this.competitionGrid);
			this.calculateRankingButton.Command = this.calculateRanksCommand;
			// Each award button gets a command built with the ranking grid and its own Award; the
			// handler it calls sends the same Award in AllocateAwardsClicked.
			this.allocateGoldCommand = new AssignAwardCommand(this.rankingGrid, Award.Gold, this.OnGoldButtonClicked);
			this.allocateGoldButton.Command = this.allocateGoldCommand;
			this.allocateSilverCommand = new AssignAwardCommand(this.rankingGrid, Award.Silver, this.OnSilverButtonClicked);
			this.allocateSilverButton.Command = this.allocateSilverCommand;
			this.allocateBronzeCommand = new AssignAwardCommand(this.rankingGrid, Award.Bronze, this.OnBronzeButtonClicked);
			this.allocateBronzeButton.Command = this.allocateBronzeCommand;
			// A null award marks the removal command, matching the null that
			// OnRemoveAwardsButtonClicked sends.
			this.removeAwardsCommand = new AssignAwardCommand(this.rankingGrid, null, this.OnRemoveAwardsButtonClicked);
			this.removeAwardsButton.Command = this.removeAwardsCommand;
			// No button is bound to this command; RankingGrid_MouseDoubleClick hands it to
			// GridViewHelper instead.
			this.editCommand = new ItemCommand(delegate
			{
				this.OnEditClicked();
			}, this.rankingGrid);
		}

		/// <summary>
		/// With no subscriber nothing happens, not even the summary refresh; with one, the footer
		/// is recounted after the listener has handled the event.
		/// </summary>
		private void OnRemoveAwardsButtonClicked()
		{
			if (this.AllocateAwardsClicked != null)
			{
				this.AllocateAwardsClicked(this, new DataEventArgs(null));
				this.RefreshRankingSummaryInfo();
			}
		}

		private void OnBronzeButtonClicked()
		{
			if (this.AllocateAwardsClicked != null)
			{
				this.AllocateAwardsClicked(this, new DataEventArgs(Award.Bronze));
				this.RefreshRankingSummaryInfo();
			}
		}

		private void OnSilverButtonClicked()
		{
			if (this.AllocateAwardsClicked != null)
			{
				this.AllocateAwardsClicked(this, new DataEventArgs(Award.Silver));
				this.RefreshRankingSummaryInfo();
			}
		}

		private void OnGoldButtonClicked()
		{
			if (this.AllocateAwardsClicked != null)
			{
				this.AllocateAwardsClicked(this, new DataEventArgs(Award.Gold));
				this.RefreshRankingSummaryInfo();
			}
		}

		public event EventHandler EditClicked;
		public event EventHandler CalculateAllCategories;
		public event EventHandler<GenericDataEventArgs<Category>> CalculateSingleCategory;

		public Exhibition Exhibition
		{
			// The getter casts DataContext. The setter compares references and only on a new
			// object rebinds the competition grid, which lists DefaultCompetition items alone.
			get { return (Exhibition)DataContext; }
			set
			{
				if (value != DataContext)
				{
					DataContext = value;
					this.competitionGrid.ItemsSource = Exhibition.Competitions.OfType<DefaultCompetition>();
				}
			}
		}
		
		public DefaultRegistrationCompetition SelectedRegistrationCompetition 
		{ 
			// Null when no row is selected.
			get { return (DefaultRegistrationCompetition)this.rankingGrid.SelectedItem; }
			}

		public IEnumerable<DefaultRegistrationCompetition> SelectedRegistrationCompetitions
		{
            get { return this.rankingGrid.SelectedItems.Cast<DefaultRegistrationCompetition>(); }
		}

        private void OnEditClicked()
        {
            if (this.EditClicked != null)
            {
                EditClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Looks up the "awardTotals" resource, zeroes it and sums over every DefaultCompetition;
        /// null counts add nothing. Example: competitions with GoldCount 3, 2 and null give
        /// GoldCount 5.
        /// </summary>
        public void RefreshAwardTotals()
        {
            AwardTotals awardTotals = (AwardTotals)FindResource("awardTotals");
            awardTotals.GoldCount = 0;
            awardTotals.SilverCount = 0;
            awardTotals.BronzeCount = 0;
            foreach (var competition in Exhibition.Competitions.OfType<DefaultCompetition>())
            {
                if (competition.GoldCount != null)
                {
                    awardTotals.GoldCount += competition.GoldCount.Value;
                }
                if (competition.SilverCount != null)
                {
                    awardTotals.SilverCount += competition.SilverCount.Value;
                }
                if (competition.BronzeCount != null)
                {
                    awardTotals.BronzeCount += competition.BronzeCount.Value;
                }
            }
        }

        /// <summary>
        /// Returns early when no competition is selected or when the dialog is closed without
        /// confirmation; result != true covers both false and null. Otherwise it raises the
        /// single-category or all-categories event, depending on the dialog choice.
        /// </summary>
        private void OnCalculateRankingButtonClicked()
        {
            if (SelectedCompetition == null)
            {
                return;
            }
            var dlg = new RankingCalculationDialog();
            dlg.Owner = Application.Current.MainWindow;
            dlg.Competition = this.SelectedCompetition;
            var result = dlg.ShowDialog();
            if (result != true)
            {
                return;
            }
            if (dlg.CalculateForSingleCategory)
            {
                if (this.CalculateSingleCategory != null)
                {
                    this.CalculateSingleCategory(this, new GenericDataEventArgs<Category>(dlg.SelectedCategory));
                }
            }
            else
            {
                if (this.CalculateAllCategories != null)
                {
                    this.CalculateAllCategories(this, EventArgs.Empty);
                }
            }
            // Rebinds the ranking grid after the listener has recalculated, then reapplies the
            // sort and recounts the footer.
            this.rankingGrid.ItemsSource = SelectedCompetition.RegistrationCompetitions;
            this.SortRankingGrid();
            this.RefreshRankingSummaryInfo();
        }

        public DefaultCompetition SelectedCompetition
        {
            get { return (DefaultCompetition)this.competitionGrid.SelectedItem; }
        }

        /// <summary>
        /// Clearing first leaves exactly one sort descriptor, on RankGender, however often this
        /// runs.
        /// </summary>
        public void SortRankingGrid()
        {
            this.rankingGrid.SortDescriptors.Clear();
            this.rankingGrid.SortDescriptors.Add(new SortDescriptor() { Member = "RankGender" });    
        }

        private void RefreshRankingSummaryInfo()
        {
            // With no competition selected, the footer texts are reset and the method returns.
            if (this.SelectedCompetition == null)
            {
                this.tbNumberRegistrations.Text = "0";
                this.tbNumberOfGoldInfo.Text = "-";
                this.tbNumberOfSilverInfo.Text = "-";
                this.tbNumberOfBronzeInfo.Text = "-";
                return;
            }
            // Counts come from the grid's Items rather than the competition's collection;
            // RankingGrid_Filtered reruns this method after every filter change.
            var registrations = this.rankingGrid.Items.Cast<DefaultRegistrationCompetition>().ToList();
            var registrationCount = rankingGrid.Items.Count;
            var goldCount = 0;
            var silverCount = 0;
            var bronzeCount = 0;
            // An award is counted only when the competition has a count set for it; otherwise it
            // stays 0 and, with registrations present, shows as "0 (0.00 %)".
            if (this.SelectedCompetition.GoldCount != null)
            {
                goldCount = registrations.Count(r => r.Award == Award.Gold);    
            }
            if (this.SelectedCompetition.SilverCount != null)
            {
                silverCount = registrations.Count(r => r.Award == Award.Silver);
            }
            if (this.SelectedCompetition.BronzeCount != null)
            {
                bronzeCount = registrations.Count(r => r.Award == Award.Bronze);
            }
            this.tbNumberRegistrations.Text = registrationCount.ToString();
            // Dashes replace the figures when there are no rows, so the division below never runs
            // with a zero divisor.
            if (registrationCount == 0)
            {
                this.tbNumberOfGoldInfo.Text = "-";
                this.tbNumberOfSilverInfo.Text = "-";
                this.tbNumberOfBronzeInfo.Text = "-";
            }
            else
            {
                // P2 formats the share as a percentage with two decimals in the current culture; 3
                // gold of 40 rows gives 0.075, shown as "3 (7.50 %)".
                this.tbNumberOfGoldInfo.Text = goldCount + " (" + String.Format("{0:P2}", (double)goldCount / (double)registrationCount) + ")";
                this.tbNumberOfSilverInfo.Text = silverCount + " (" + String.Format("{0:P2}", (double)silverCount / (double)registrationCount) + ")";
                this.tbNumberOfBronzeInfo.Text = bronzeCount + " (" + String.Format("{0:P2}", (double)bronzeCount / (double)registrationCount) + ")";
            }
        }

        private void competitionGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (this.SelectedCompetition != null)
            {
                // Rebinding comes first, because the column, grouping and sort steps below apply
                // to the new list.
                this.rankingGrid.ItemsSource = SelectedCompetition.RegistrationCompetitions.Cast<DefaultRegistrationCompetition>();
                // The rating column is right-aligned for the Numeric rating mode and left-aligned
                // for every other mode.
                if (this.SelectedCompetition.Standard.RatingMode == RatingMode.Numeric)
                {
                    absoluteRatingColumn.TextAlignment = TextAlignment.Right;
                }
                else
                {
                    absoluteRatingColumn.TextAlignment = TextAlignment.Left;
                }
                this.AddOrRemoveRelativeRatingColumn();
                this.colorColumn.IsVisible = this.SelectedCompetition.Standard.HasColorLevel;
                // Grouping always starts with Registration.Unit. Standard adds nothing more, and
                // any level not listed falls to the default, Category. For example, Gender gives
                // Unit, Node, AgeClass, FirstAnimalGender.
                this.rankingGrid.GroupDescriptors.Clear();
                var unitGroupDescriptor = new GroupDescriptor { Member = "Registration.Unit" };
                this.rankingGrid.GroupDescriptors.Add(unitGroupDescriptor);
                if (this.SelectedCompetition.RankingLevel != RankingLevel.Standard)
                {
                    switch (this.SelectedCompetition.RankingLevel)
                    {
                        case RankingLevel.Color:
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.Node" });
                            break;
                        case RankingLevel.Breed:
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.Breed" });
                            break;
                        case RankingLevel.BreedSize:
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.BreedSize" });
                            break;
                        case RankingLevel.AgeClass:
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.Node" });
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.AgeClass" });
                            break;
                        case RankingLevel.Gender:
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.Node" });
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.AgeClass" });
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.FirstAnimalGender" });
                            break;
                        default:
                            this.rankingGrid.GroupDescriptors.Add(new GroupDescriptor { Member = "Registration.Category" });
                            break;
                    }
                }
                // Sorting is reapplied after regrouping, rows selected in the previous list are
                // dropped, and every group is opened.
                this.SortRankingGrid();
                this.rankingGrid.SelectedItems.Clear();
                this.rankingGrid.ExpandAllGroups();
            }
            else
            {
                // With no competition selected the grid is emptied, and the summary call below
                // then resets the footer texts.
                this.rankingGrid.ItemsSource = null;
            }
            this.RefreshRankingSummaryInfo();
        }

        /// <summary>
        /// Keeps at most one relative rating column: it is inserted right after the absolute rating
        /// column only when the lookup by UniqueName finds none, and removed when the rating type
        /// is not Relative. SingleOrDefault throws if more than one column matches.
        /// </summary>
        private void AddOrRemoveRelativeRatingColumn()
        {
            var relativeRatingColumn = this.rankingGrid.Columns.SingleOrDefault(c => c.UniqueName == "RelativeRating");
            if (this.SelectedCompetition.RatingType == RatingType.Relative)
            {
                var index = this.rankingGrid.Columns.IndexOf(this.absoluteRatingColumn);
                if (relativeRatingColumn == null)
                {
                    var binding = new System.Windows.Data.Binding("RelativeRating");
                    relativeRatingColumn = new GridViewDataColumn
                    {
                        DataMemberBinding = binding,
                        DataType = typeof(string),
                        IsFilterable = false,
                        Header = Translator.Instance.Captions["relativeRatingShort"],
                        TextAlignment = TextAlignment.Right
                    };
                    this.rankingGrid.Columns.Insert(index + 1, relativeRatingColumn);
                }
            }
            else
            {
                if (relativeRatingColumn != null)
                {
                    this.rankingGrid.Columns.Remove(relativeRatingColumn);
                }
            }
        }

        /// <summary>
        /// Keeps the footer counts in step with the rows left after filtering.
        /// </summary>
        private void RankingGrid_Filtered(object sender, RoutedEventArgs e)
        {
            this.RefreshRankingSummaryInfo();
        }

        private void RankingGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The helper gets the clicked element and the edit command; the footer is recounted
            // afterwards because an edit may change awards.
            GridViewHelper.HandleRowDoubleClick((DependencyObject)e.OriginalSource, editCommand);
            this.RefreshRankingSummaryInfo();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Clears the selection first, then picks the DefaultCompetition whose Name sorts
            // first; with no such competition the selection stays null.
            this.competitionGrid.SelectedItem = null;
            if (this.Exhibition.Competitions.OfType<DefaultCompetition>().Count() != 0)
            {
                this.competitionGrid.SelectedItem = this.Exhibition.Competitions.OfType<DefaultCompetition>().OrderBy(c => c.Name).First();
            }
        }

        private void competitionGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Award totals are summed once, when the competition grid has loaded.
            this.RefreshAwardTotals();
        }
    }
}
