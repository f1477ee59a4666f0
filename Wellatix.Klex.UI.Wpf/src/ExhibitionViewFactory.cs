/*
 * Maps each exhibition view interface to a concrete WPF view. Every Get method constructs a new
 * instance on each call, with no caching or shared state, so each caller owns the view it
 * receives.
 */
namespace Wellatix.Klex.UI.Wpf
{
	using Wellatix.Klex.Client;
	using Wellatix.Klex.Client.ExhibitionManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.RatingManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
	using Wellatix.Klex.Client.ExhibitionManagement.StatisticsManagement;
	using Wellatix.Klex.UI.Wpf.Catalog;
	using Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion;
	using Wellatix.Klex.UI.Wpf.Registrations;

	/// <summary>
	/// Holds no fields, so one instance can serve any number of requests, and callers see the views
	/// only through their interfaces.
	/// </summary>
	internal class ExhibitionViewFactory : IExhibitionViewFactory
	{
		#region Public Methods and Operators

		public IExhibitionListView GetExhibitionListView()
		{
			return new ExhibitionList();
		}

		public IExhibitionShell GetExhibitionShell()
		{
			return new ExhibitionShell();
		}

		public IExhibitionDataView GetExhibitionDataView()
		{
			return new ExhibitionData();
		}

		public IRegistrationListView GetRegistrationListView()
		{
			return new RegistrationList();
		}

		public IRegistrationEditView GetRegistrationEditView()
		{
			// The registration edit view is met by RegistrationDetail; several Detail classes
			// below likewise serve edit and assignment interfaces.
			return new RegistrationDetail();
		}

		public IBoxListView GetBoxListView()
		{
			return new BoxList();
		}

		public IRatingEntryView GetRatingEntryView()
		{
			return new RatingEntry();
		}

		public IAnimalListView GetAnimalListView()
		{
			return new AnimalList();
		}

		public IAnimalEditView GetAnimalEditView()
		{
			return new AnimalDetail();
		}

		public IRankingListView GetRankingListView()
		{
			// Qualified so that RankingList resolves within the RankingListManagement namespace
			// under Wellatix.Klex.UI.Wpf.
			return new RankingListManagement.RankingList();
		}

		public ICatalogProductionView GetCatalogProductionView()
		{
			return new CatalogProduction();
		}

		public IStatisticsView GetStatisticsView()
		{
			return new Statistics();
		}

		public IAssignBoxNumbersView GetAssignBoxNumbersView()
		{
			// Box-number assignment is built from AssignBoxDetail, while additional boxes get
			// their own AssignAdditionalBoxes view.
			return new AssignBoxDetail();
		}

		public IAssignJudgesView GetAssignJudgesView()
		{
			return new AssignJudgeDetail();
		}

		public ICatalogItemEditView GetCatalogItemEditView()
		{
			return new CatalogItemDetail();
		}

		public ISwissChampionView GetSwissChampionView()
		{
			return new SwissChampionView();
		}

		public IRankingListEditView GetRankingListEditView()
		{
			// The ranking-list edit interface is met by RankingListSelection rather than a Detail
			// class.
			return new RankingListSelection();
		}

		public IOrganizationRankingListEditView GetOrganizationRankingListEditView()
		{
			return new OrganizationRankingListDetail();
		}

		public IAssignAdditionalBoxesView GetAssignAdditionalBoxesView()
		{
			return new AssignAdditionalBoxes();
		}

		/// <summary>
		/// Closes the generic IEditView over AnimalRatingsRankingListColumn, named through the
		/// partly qualified Entities.Exhibitions path.
		/// </summary>
		public IEditView<Entities.Exhibitions.AnimalRatingsRankingListColumn> GetRatingColumnEditView()
		{
			return new AnimalRatingsRankingListColumnDetail();
		}

		public IFormLetterListView GetFormLetterListView()
		{
			return new FormLetterList();
		}

		public IFormLetterEditView GetFormLetterEditView()
		{
			return new FormLetterDetail();
		}

		public IBoxLabelView GetBoxLabelView()
		{
			// The box label view is served by BoxLabelCreator.
			return new BoxLabelCreator();
		}

		#endregion
	}
}
