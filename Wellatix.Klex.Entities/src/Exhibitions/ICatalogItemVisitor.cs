/*
 * Visitor with one Visit overload per catalog item class; EmptyPageCatalogItem.Accept calls the
 * last one.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public interface ICatalogItemVisitor
    {
        void Visit(DefaultCompetitionRankingListCatalogItem item);
        void Visit(OrganizationRankingListCatalogItem item);
        void Visit(EmptyPageCatalogItem item);
    }
}
