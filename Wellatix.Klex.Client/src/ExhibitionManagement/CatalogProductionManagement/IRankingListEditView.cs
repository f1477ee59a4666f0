/*
 * Declares a ranking-list editor over a settable entity, with an add-column event, a settable
 * selected column, and OnSave receiving a catalog item.
 */
using System;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    public interface IRankingListEditView
    {
        DefaultCompetitionRankingListCatalogItem Entity { get; set; }

        event EventHandler<DataEventArgs> AddColumnClicked;
        void OnSave(CatalogItem catalogItem);
        RankingListColumnDefinition SelectedColumn { get; set; }
    }
}
