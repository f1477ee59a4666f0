/*
 * Visitor with one Visit overload for each of three catalog item types, each called back from that
 * type's Accept.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public interface ICatalogItemTypeVisitor
	{
		void Visit(DefaultCompetitionRankingListCatalogItemType itemType);
        void Visit(OrganizationRankingListCatalogItemType itemType);
		void Visit(EmptyPageCatalogItemType itemType);
	}
}
