/*
 * Shows the ranking list of one exhibition. Each activation builds a fresh view from the factory
 * and gives it the exhibition taken at construction. It then attaches a new
 * RankingListViewController and places the view in the exhibition shell's content area under this
 * item's caption.
 */
using System.Threading.Tasks;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
	internal class RankingListWorkItem : WorkItem
	{
		private readonly ExhibitionWorkItem exhibitionWorkItem;
		private readonly IShell shell;
		private readonly IDataAccessFactory dataAccessFactory;
		private readonly IExhibitionViewFactory viewFactory;
		private readonly Exhibition exhibition;
		private IRankingListView rankingListView;

		public RankingListWorkItem(ExhibitionWorkItem exhibitionWorkItem,
			IShell shell, IDataAccessFactory dataAccessFactory,
			IExhibitionViewFactory viewFactory)
		{
			this.exhibitionWorkItem = exhibitionWorkItem;
			this.shell = shell;
			this.dataAccessFactory = dataAccessFactory;
			exhibition = exhibitionWorkItem.Exhibition;
			this.viewFactory = viewFactory;
		}

		public override string Caption => Common.Translator.Instance.Captions["rankingsAndAwards"];

		protected override async Task OnActivated()
		{
			await base.OnActivated();
			rankingListView = viewFactory.GetRankingListView();
			rankingListView.Exhibition = exhibition;
			// The controller is not stored; it works only through the handlers it attaches to the
			// view.
			new RankingListViewController(rankingListView,
				shell, dataAccessFactory, viewFactory, exhibition);
			exhibitionWorkItem.ExhibitionShell.ShowInContentArea(rankingListView);
			exhibitionWorkItem.ExhibitionShell.ContentTitle = Caption;
		}
	}
}
