/*
 * View of an exhibition's data with a selectable room, category, competition and judge, raising
 * events for the status and update-now buttons.
 */
namespace Wellatix.Klex.Client.ExhibitionManagement
{
    using Entities;
    using System;

	public interface IExhibitionDataView
	{
        event EventHandler StatusButtonClicked;
        event EventHandler UpdateNowButtonClicked;
        Exhibition Exhibition { get; set; }
		void SetPlanningDatabaseDate(DateTime date);
        Room SelectedExhibitionRoom { get; }
        Category SelectedCategory { get; }
        Competition SelectedCompetition { get; }
        Judge SelectedJudge { get; }
    }
}
