/*
 * Serves as the rankings-and-awards node of an exhibition. Init builds a ranking-list work item
 * under this node and, when the user setting allows it, a Swiss-champion work item too. Activating
 * the node falls through to the ranking list unless one of its children is already active.
 */
using System.Linq;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
	internal class RankingListMainWorkItem : ExhibitionChildWorkItem
	{
		private readonly IUserSettingsService userSettingsService;
		private RankingListWorkItem rankingListWorkItem;

		public RankingListMainWorkItem(IUserSettingsService userSettingsService)
		{
			this.userSettingsService = userSettingsService;
		}

		public override void Init(WorkItem parent)
		{
			base.Init(parent);
			rankingListWorkItem = new RankingListWorkItem(ExhibitionWorkItem, KlexClient.Shell, ExhibitionWorkItem.DataAccessFactory, KlexClient.ViewFactory.GetExhibitionViewFactory());
			rankingListWorkItem.Init(this);
			if (userSettingsService.Get().IsSwissChampionVisible)
			{
				new SwissChampionWorkItem(ExhibitionWorkItem, ViewFactory, ExhibitionWorkItem.DataAccessFactory).Init(this);
			}
			else
			{
				// Without the Swiss-champion item, the ranking list is taken out of Children, but
				// the field keeps it, so OnActivated and HelpTopicId still use it.
				Children.Remove(rankingListWorkItem);
			}
		}

		public override object ImageData => ExhibitionWorkItem.ExhibitionShell.RankingListImageData;
		public override string Caption => Common.Translator.Instance.Captions["rankingsAndAwards"];
		/// <summary>
		/// The help topic depends on whether the ranking list is active.
		/// </summary>
		protected override string HelpTopicId => rankingListWorkItem.IsActive ? "800" : "1690";

		protected override async Task OnActivated()
		{
			await base.OnActivated();
			if (!Children.Any(c => c.IsActive))
			{
				await rankingListWorkItem.Activate();
			}
		}
	}
}
