/*
 * Catalog item type with code "rankingList" that sends visitors to their
 * DefaultCompetitionRankingListCatalogItemType overload.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public class DefaultCompetitionRankingListCatalogItemType : CatalogItemType
	{
	    public override string Code { get { return "rankingList"; } }

        public override void Accept(ICatalogItemTypeVisitor visitor)
		{
		    visitor.Visit(this);
		}
	}
}
