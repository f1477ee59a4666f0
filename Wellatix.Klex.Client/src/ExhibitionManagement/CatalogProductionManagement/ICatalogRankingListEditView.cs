/*
 * Declares a catalog item editor that exposes a nested ranking-list editor through a read-only
 * property.
 */
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    public interface ICatalogRankingListEditView : IEditView<CatalogItem>
    {
        IRankingListEditView RankingListEditView { get; }
    }
}
