/*
 * Catalog item type with code "emptyPage" that sends visitors to their EmptyPageCatalogItemType
 * overload.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public class EmptyPageCatalogItemType : CatalogItemType
	{
        public override string Code { get { return "emptyPage"; } }

        public override void Accept(ICatalogItemTypeVisitor visitor)
		{
		    visitor.Visit(this);
		}
	}
}
