/*
 * Wires a ranking list view to data access. The constructor subscribes to the view's four events,
 * and each handler works on the view's currently selected competition and registration entries.
 * Ranks are calculated over one category or over every entry of the competition, and then the
 * registrations and the calculation time are stored. Award allocation and registration edits both
 * end by refreshing the competition's award counts and the view's totals.
 */
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
	internal class RankingListViewController
	{
		private readonly IRankingListView listView;
		private readonly IShell shell;
		private readonly IDataAccessFactory dataAccessFactory;
		private readonly Exhibition exhibition;
		private readonly IExhibitionViewFactory viewFactory;

		public RankingListViewController(IRankingListView listView, IShell shell,
			IDataAccessFactory dataAccessFactory,
			IExhibitionViewFactory viewFactory,
			Exhibition exhibition)
		{
			this.listView = listView;
			this.shell = shell;
			this.dataAccessFactory = dataAccessFactory;
			this.exhibition = exhibition;
			this.viewFactory = viewFactory;

			listView.CalculateAllCategories += ListView_CalculateAllCategories;
			listView.CalculateSingleCategory += ListView_CalculateSingleCategory;
			listView.AllocateAwardsClicked += listView_AllocateAwardsClicked;
			listView.EditClicked += ListView_EditClicked;
		}

		private void listView_AllocateAwardsClicked(object sender, DataEventArgs e)
		{
			// Nothing changes unless the user confirms. The award, which may be null, is set only
			// on entries where it differs, but the whole selection is written afterward.
			if (shell.ShowConfirmation(Translator.Instance.Captions["confirmAllocateAwards"]))
			{
				var award = (Award?)e.Data;
				foreach (DefaultRegistrationCompetition rc in listView.SelectedRegistrationCompetitions)
				{
					if (rc.Award != award)
					{
						rc.Award = award;
					}
				}
				listView.SelectedCompetition.RefreshAwardCounts();
				listView.RefreshAwardTotals();
				dataAccessFactory.GetRegistrationAccess().UpdateRegistrationCompetitionsAward(listView.SelectedRegistrationCompetitions);
			}
		}

		private void ListView_EditClicked(object sender, System.EventArgs e)
		{
			if (listView.SelectedRegistrationCompetition != null)
			{
				var registrationEditView = viewFactory.GetRegistrationEditView();
				// Opens the selected entry's registration on its second tab (index 1), and saving
				// it refreshes the award counts and totals.
				new RegistrationEditViewController(registrationEditView, shell, dataAccessFactory, exhibition);
				registrationEditView.Entity = listView.SelectedRegistrationCompetition.Registration;
				registrationEditView.SelectedTabIndex = 1;
				registrationEditView.SaveClicked += registrationEditView_SaveClicked;
				shell.ShowInPopup(registrationEditView);
			}
		}

		private void registrationEditView_SaveClicked(object sender, System.EventArgs e)
		{
			listView.SelectedCompetition.RefreshAwardCounts();
			listView.RefreshAwardTotals();
		}

		private void ListView_CalculateSingleCategory(object sender, GenericDataEventArgs<Category> e)
		{
			// Keeps only entries whose registration category equals the chosen one. The cast
			// throws if the competition holds another kind of registration competition.
			var registrationCompetitionsToCalculate = listView.SelectedCompetition.RegistrationCompetitions.Where(rc => rc.Registration.Category == e.Data)
				.Cast<DefaultRegistrationCompetition>().ToArray();
			CalculateRanks(registrationCompetitionsToCalculate);
		}

		private void ListView_CalculateAllCategories(object sender, System.EventArgs e)
		{
			var registrationCompetitionsToCalculate = listView.SelectedCompetition.RegistrationCompetitions
				.Cast<DefaultRegistrationCompetition>().ToArray();
			CalculateRanks(registrationCompetitionsToCalculate);
		}

		/// <summary>
		/// Computes ranks and then breed and color champions on the given entries, and saves their
		/// registrations. It then stamps the competition with the current UTC time, saves that, and
		/// finally refreshes award counts and totals. The sequence is enumerated several times, so
		/// both callers pass an array.
		/// </summary>
		private void CalculateRanks(IEnumerable<DefaultRegistrationCompetition> registrationCompetitionsToCalculate)
		{
			listView.SelectedCompetition.CalculateRanks(registrationCompetitionsToCalculate);
			listView.SelectedCompetition.CalculateBreedAndColorChampions(registrationCompetitionsToCalculate);
			dataAccessFactory.GetRegistrationAccess().Update(registrationCompetitionsToCalculate.Select(rc => rc.Registration));
			listView.SelectedCompetition.LastCalculationDate = System.DateTime.UtcNow;
			dataAccessFactory.GetCompetitionAccess().UpdateLastCalculationUtc(listView.SelectedCompetition);
			listView.SelectedCompetition.RefreshAwardCounts();
			listView.RefreshAwardTotals();
		}
	}
}
