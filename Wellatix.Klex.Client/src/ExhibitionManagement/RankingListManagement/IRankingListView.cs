/*
 * Declares the ranking list view. It raises events to calculate all categories or one category
 * carried as payload, to allocate awards and to edit. It exposes the exhibition, the selected
 * competition, a single and a multiple selection of registration competitions, and
 * RefreshAwardTotals.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
    public interface IRankingListView
    {
        event EventHandler CalculateAllCategories;
        event EventHandler<GenericDataEventArgs<Category>> CalculateSingleCategory;
        event EventHandler<DataEventArgs> AllocateAwardsClicked;
        event EventHandler EditClicked;
        Exhibition Exhibition { get; set; }
        DefaultCompetition SelectedCompetition { get; }
        DefaultRegistrationCompetition SelectedRegistrationCompetition { get; }
        IEnumerable<DefaultRegistrationCompetition> SelectedRegistrationCompetitions { get; }

        void RefreshAwardTotals();
    }
}
