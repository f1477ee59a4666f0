/*
 * Declares the catalog production view. It raises events to add, edit, delete and move items, to
 * change languages and to publish, and the publish request carries a byte array. Setters push
 * recipient and exhibitor counts, last publication info and an image source into the view, item
 * types and report languages are added one at a time, and PublicationComplete signals the end of
 * publishing.
 */
using System;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    public interface ICatalogProductionView
    {
        event EventHandler AddItemClicked;
        event EventHandler EditItemClicked;
        event EventHandler DeleteItemClicked;
        event EventHandler<MoveEventArgs> MoveItemClicked;
        event EventHandler<DataEventArgs> LanguagesChanged;
        event EventHandler PublishTabOpened;
        event EventHandler<GenericDataEventArgs<byte[]>> PublishCatalogClicked;
        event EventHandler ViewLastPublicationClicked;
        Catalog Catalog { get; set; }

        CatalogItem SelectedCatalogItem { get; set; }
        CatalogItemType SelectedCatalogItemType { get; }

        void SetRecipientCount(int value);
        void SetExhibitorCount(int value);
        void SetLastPublication(PublicationInfo publicationInfo);
        void PublicationComplete();
        void AddItemTypeToChoice(CatalogItemType itemType);
        void AddReportLanguage(Language language);
        
        void SetImageSource(IImageSource imageSource);
    }
}
