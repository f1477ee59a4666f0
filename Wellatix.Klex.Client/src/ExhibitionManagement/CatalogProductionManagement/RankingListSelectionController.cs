/*
 * Handles an add-column request in the ranking-list editor, based on the kind of column chosen.
 * Animal-rating columns first open a settings popup and are added when that popup is saved.
 * VisitDefault adds a column right away, placing it after the existing columns and selecting it in
 * the editor.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    class RankingListSelectionController : IRankingListColumnVisitor
    {
        private IShell shell;
        private IExhibitionViewFactory viewFactory;
        private IRankingListEditView rankingListEditView;

        public RankingListSelectionController(IRankingListEditView rankingListEditView, IShell shell, IExhibitionViewFactory viewFactory)
        {
            this.rankingListEditView = rankingListEditView;
            this.shell = shell;
            this.viewFactory = viewFactory;
        }

        #region IRankingListColumnVisitor Members

        public void Visit(AnimalRatingsRankingListColumn column)
        {
            var ratingColumnEditView = viewFactory.GetRatingColumnEditView();
            ratingColumnEditView.Entity = column;
            ratingColumnEditView.SaveClicked += RatingColumnEditView_SaveClicked;
            shell.ShowInPopup(ratingColumnEditView);
        }

        /// <summary>
        /// Runs only when the rating popup is saved, so cancelling the popup adds no column.
        /// </summary>
        private void RatingColumnEditView_SaveClicked(object sender, System.EventArgs e)
        {
            var ratingColumnEditView = (IEditView<AnimalRatingsRankingListColumn>)sender;
            VisitDefault(ratingColumnEditView.Entity);

        }

        public void VisitDefault(RankingListColumnDefinition column)
        {
            // The sort comes from the list entity's GetNextColumnSort before the column is added,
            // so it is computed from the existing columns only.
            column.Sort = rankingListEditView.Entity.GetNextColumnSort();
            rankingListEditView.Entity.Columns.Add(column);
            rankingListEditView.SelectedColumn = column;
        }

        #endregion
    }
}
