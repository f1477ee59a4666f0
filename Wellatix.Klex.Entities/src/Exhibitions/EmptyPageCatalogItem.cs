/*
 * Catalog item for an empty page; each read of CatalogItemType returns a new
 * EmptyPageCatalogItemType instance.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
	public class EmptyPageCatalogItem : CatalogItem
	{
		public override CatalogItemType CatalogItemType
		{
			get
			{
				return new EmptyPageCatalogItemType();
			}
		}

		public override void Accept(ICatalogItemVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
