/*
 * Declares one factory for the exhibition-area views: the shell, list and edit views, dialogs, and
 * nested editors such as the ranking-list and rating-column editors. Each getter returns an
 * interface, so callers depend only on view contracts and the factory chooses the concrete view.
 */
using Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RatingManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Client.ExhibitionManagement.StatisticsManagement;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement
{
    public interface IExhibitionViewFactory
    {
        IExhibitionShell GetExhibitionShell();
        IExhibitionDataView GetExhibitionDataView();
        IRegistrationListView GetRegistrationListView();
        IRegistrationEditView GetRegistrationEditView();
        IAnimalEditView GetAnimalEditView();
        IBoxListView GetBoxListView();
        IRatingEntryView GetRatingEntryView();
        IAnimalListView GetAnimalListView();
        IRankingListView GetRankingListView();
        ISwissChampionView GetSwissChampionView();
        ICatalogProductionView GetCatalogProductionView();
        IStatisticsView GetStatisticsView();
        IAssignBoxNumbersView GetAssignBoxNumbersView();
        IAssignJudgesView GetAssignJudgesView();
        ICatalogItemEditView GetCatalogItemEditView();
        /// <summary>
        /// Returns the same IRankingListEditView type that ICatalogRankingListEditView exposes as a
        /// property.
        /// </summary>
        IRankingListEditView GetRankingListEditView();
        IOrganizationRankingListEditView GetOrganizationRankingListEditView();
        /// <summary>
        /// Unlike the other getters, returns the generic IEditView closed over
        /// AnimalRatingsRankingListColumn instead of a dedicated view interface.
        /// </summary>
        IEditView<AnimalRatingsRankingListColumn> GetRatingColumnEditView();
        IAssignAdditionalBoxesView GetAssignAdditionalBoxesView();
        IFormLetterListView GetFormLetterListView();
        IFormLetterEditView GetFormLetterEditView();
        IBoxLabelView GetBoxLabelView();
    }
}
