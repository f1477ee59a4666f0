/*
 * Catalog item type with code "organizationRankingList" that sends visitors to their
 * OrganizationRankingListCatalogItemType overload.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public class OrganizationRankingListCatalogItemType : CatalogItemType
	{
	    public override string Code { get { return "organizationRankingList"; } }

        public override void Accept(ICatalogItemTypeVisitor visitor)
		{
		    visitor.Visit(this);
		}
	}
}
