/*
 * Opens the popup editors for adding and editing catalog items, and saves what the user confirms.
 * The catalog production screen hands this controller either an item type, for adding, or an
 * existing item, for editing. Each Visit overload builds a generic item edit view, nests a
 * type-specific editor where there is one, and picks the save handler. New items go through
 * CatalogItemAddView_SaveClicked, which gives them the next sort position in the catalog. Existing
 * items go through CatalogItemEditView_SaveClicked, which saves only the item.
 */
using System;
using System.Linq;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    class CatalogController : ICatalogItemTypeVisitor, ICatalogItemVisitor
    {
        private IShell shell;
        private IExhibitionViewFactory viewFactory;
        private Catalog catalog;
        private ICatalogAccess catalogAccess;

        public CatalogController(IShell shell, IExhibitionViewFactory viewFactory, Catalog catalog, ICatalogAccess catalogAccess)
        {
            this.shell = shell;
            this.viewFactory = viewFactory;
            this.catalog = catalog;
            this.catalogAccess = catalogAccess;
        }

        #region ICatalogItemTypeVisitor Members

        /// <summary>
        /// Creates a new ranking-list item attached to the current catalog but not yet added to its
        /// Items, so cancelling the popup leaves the catalog unchanged.
        /// </summary>
        public void Visit(DefaultCompetitionRankingListCatalogItemType itemType)
        {
            var defaultCompetitionRankingList = new DefaultCompetitionRankingListCatalogItem();
            defaultCompetitionRankingList.Catalog = catalog;
            var catalogItemEditView = viewFactory.GetCatalogItemEditView();
            catalogItemEditView.Width = 730;
            catalogItemEditView.Height = 730;
            catalogItemEditView.Entity = defaultCompetitionRankingList;
            var rankingListEditView = viewFactory.GetRankingListEditView();
            rankingListEditView.Entity = defaultCompetitionRankingList;
            rankingListEditView.AddColumnClicked += RankingListEditView_AddColumnClicked;
            catalogItemEditView.SpecializedEditView = rankingListEditView;
            catalogItemEditView.SaveClicked += CatalogItemAddView_SaveClicked;
            shell.ShowInPopup(catalogItemEditView);
        }

        /// <summary>
        /// Each add-column click gets its own RankingListSelectionController bound to the view that
        /// raised it. The column definition's Accept picks which method of that controller runs.
        /// </summary>
        private void RankingListEditView_AddColumnClicked(object sender, DataEventArgs e)
        {
            var view = (IRankingListEditView)sender;
            var columnDef = (RankingListColumnDefinition)e.Data;
            var controller = new RankingListSelectionController(view, shell, viewFactory);
            columnDef.Accept(controller);
        }

        /// <summary>
        /// Same popup layout as the add path, but saving goes through the edit handler, which gives
        /// no new sort position and does not touch catalog.Items.
        /// </summary>
        public void Visit(DefaultCompetitionRankingListCatalogItem item)
        {
            var catalogItemEditView = viewFactory.GetCatalogItemEditView();
            catalogItemEditView.Entity = item;
            catalogItemEditView.Width = 730;
            catalogItemEditView.Height = 730;
            var rankingListEditView = viewFactory.GetRankingListEditView();
            rankingListEditView.Entity = item;
            rankingListEditView.AddColumnClicked += RankingListEditView_AddColumnClicked;
            catalogItemEditView.SpecializedEditView = rankingListEditView;
            catalogItemEditView.SaveClicked += CatalogItemEditView_SaveClicked;
            shell.ShowInPopup(catalogItemEditView);
        }

        private void CatalogItemEditView_SaveClicked(object sender, EventArgs e)
        {
            var catalogItemEditView = (ICatalogItemEditView)sender;
            // The ranking-list editor's OnSave gets the entity before the save call, so whatever
            // it does to the entity is included in what SaveCatalogItem persists.
            if (catalogItemEditView.SpecializedEditView is IRankingListEditView)
            {
                ((IRankingListEditView)catalogItemEditView.SpecializedEditView).OnSave(catalogItemEditView.Entity);
            }
            catalogAccess.SaveCatalogItem(catalogItemEditView.Entity);
        }

        private void CatalogItemAddView_SaveClicked(object sender, EventArgs e)
        {
            var catalogItemView = (ICatalogItemEditView)sender;
            // With no catalog, the save click does nothing at all, not even the OnSave call.
            if (catalog != null)
            {
                if (catalogItemView.SpecializedEditView is IRankingListEditView)
                {
                    ((IRankingListEditView)catalogItemView.SpecializedEditView).OnSave(catalogItemView.Entity);
                }
                // The first item gets Sort 1 and is persisted by saving the whole catalog. Later
                // items are saved on their own.
                if (catalog.Items.Count == 0)
                {
                    catalogItemView.Entity.Sort = 1;
                    catalog.Items.Add(catalogItemView.Entity);
                    catalogAccess.Save(catalog);
                }
                else
                {
                    // The next position is one past the highest existing Sort, not the item count.
                    // With sorts 1, 2 and 5 the new item gets 6.
                    catalogItemView.Entity.Sort = catalog.Items.Max(ci => ci.Sort) + 1;
                    catalogAccess.SaveCatalogItem(catalogItemView.Entity);
                    // The item is added to the collection only after its own save, and
                    // AcceptChanges is then called on the collection.
                    catalog.Items.Add(catalogItemView.Entity);
                    catalog.Items.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Organization ranking lists use a smaller 500 by 400 popup and have no add-column
        /// handler.
        /// </summary>
        public void Visit(OrganizationRankingListCatalogItemType itemType)
        {
            var organizationRankingListItem = new OrganizationRankingListCatalogItem();
            organizationRankingListItem.Catalog = catalog;
            var catalogItemEditView = viewFactory.GetCatalogItemEditView();
            catalogItemEditView.Width = 500;
            catalogItemEditView.Height = 400;
            catalogItemEditView.Entity = organizationRankingListItem;
            var orgRankListEditView = viewFactory.GetOrganizationRankingListEditView();
            orgRankListEditView.Entity = organizationRankingListItem;
            catalogItemEditView.SpecializedEditView = orgRankListEditView;
            catalogItemEditView.SaveClicked += CatalogItemAddView_SaveClicked;
            shell.ShowInPopup(catalogItemEditView);
        }

        public void Visit(OrganizationRankingListCatalogItem item)
        {
            var catalogItemEditView = viewFactory.GetCatalogItemEditView();
            catalogItemEditView.Width = 500;
            catalogItemEditView.Height = 400;
            catalogItemEditView.Entity = item;
            var orgRankListEditView = viewFactory.GetOrganizationRankingListEditView();
            orgRankListEditView.Entity = item;
            catalogItemEditView.SpecializedEditView = orgRankListEditView;
            catalogItemEditView.SaveClicked += CatalogItemEditView_SaveClicked;
            shell.ShowInPopup(catalogItemEditView);
        }

        /// <summary>
        /// Empty pages have no specialized editor and keep the view's default size. This means the
        /// ranking-list OnSave branch in the save handlers is skipped.
        /// </summary>
        public void Visit(EmptyPageCatalogItemType itemType)
        {
            var emptyCatalogItem = new EmptyPageCatalogItem();
            emptyCatalogItem.Catalog = catalog;
            var catalogItemEditView = viewFactory.GetCatalogItemEditView();
            catalogItemEditView.Entity = emptyCatalogItem;
            catalogItemEditView.SaveClicked += CatalogItemAddView_SaveClicked;
            shell.ShowInPopup(catalogItemEditView);
        }

        public void Visit(EmptyPageCatalogItem item)
        {
            var catalogItemEditView = viewFactory.GetCatalogItemEditView();
            catalogItemEditView.Entity = item;
            catalogItemEditView.SaveClicked += CatalogItemEditView_SaveClicked;
            shell.ShowInPopup(catalogItemEditView);
        }

        #endregion
    }
}
