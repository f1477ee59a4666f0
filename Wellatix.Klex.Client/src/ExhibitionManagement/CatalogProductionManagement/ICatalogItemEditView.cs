/*
 * Declares a catalog item editor that hosts an untyped specialized editor object and has settable
 * width and height.
 */
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    public interface ICatalogItemEditView : IEditView<CatalogItem>
    {
        object SpecializedEditView { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }
}
