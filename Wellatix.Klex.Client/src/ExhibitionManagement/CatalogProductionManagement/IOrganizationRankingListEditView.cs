/*
 * Declares an editor that holds one settable organization ranking-list catalog item entity.
 */
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    public interface IOrganizationRankingListEditView
    {
        OrganizationRankingListCatalogItem Entity { get; set; }
    }
}
