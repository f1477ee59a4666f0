using System.Linq;

namespace Wellatix.Klex.Entities.Exhibitions
{
  //All classes inheriting from this class should define a static private and public field. (instance of itself).
  public abstract class CatalogItemType
  {
    /// <summary>
    /// Identifies the item type; each subclass supplies its own code.
    /// </summary>
    public abstract string Code { get; }

    public abstract void Accept(ICatalogItemTypeVisitor visitor);

    /// <summary>
    /// Protected so that only subclasses can create instances.
    /// </summary>
    protected CatalogItemType()
    { }
  }
}
