/*
 * Shows the Swiss-champion screen for an exhibition. On activation it collects the exhibition's
 * default competitions, and only if there is at least one does it build the view. It attaches a
 * SwissChampionListController with the breed-group, registration and animal data access and puts
 * the view in the content area.
 */
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
	internal class SwissChampionWorkItem : WorkItem
	{
		private readonly ExhibitionWorkItem exhibitionWorkItem;
		private readonly IExhibitionViewFactory viewFactory;
		private readonly IDataAccessFactory dataAccessFactory;
		private readonly Exhibition exhibition;
		private ISwissChampionView swissChampionView;

		public SwissChampionWorkItem(ExhibitionWorkItem exhibitionWorkItem,
			IExhibitionViewFactory viewFactory,
			IDataAccessFactory dataAccessFactory)
		{
			this.exhibitionWorkItem = exhibitionWorkItem;
			exhibition = exhibitionWorkItem.Exhibition;
			this.viewFactory = viewFactory;
			this.dataAccessFactory = dataAccessFactory;
		}

		public override string Caption => Common.Translator.Instance.Captions["swissChampion"];

		protected override async Task OnActivated()
		{
			await base.OnActivated();
			var competitions = exhibition.Competitions.OfType<DefaultCompetition>();
			// With no default competitions the content area and title stay as they were, which
			// also keeps the controller from calling First() on an empty sequence.
			if (!competitions.Any())
			{
				return;
			}
			swissChampionView = viewFactory.GetSwissChampionView();
			new SwissChampionListController(swissChampionView,
				dataAccessFactory.GetSwissChampionBreedAccess(),
				dataAccessFactory.GetRegistrationAccess(),
				dataAccessFactory.GetAnimalAccess(),
				competitions);
			exhibitionWorkItem.ExhibitionShell.ShowInContentArea(swissChampionView);
			exhibitionWorkItem.ExhibitionShell.ContentTitle = Caption;
		}
	}
}
