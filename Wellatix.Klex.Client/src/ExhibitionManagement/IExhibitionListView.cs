/*
 * List view of exhibitions with open and refresh events and the currently selected entry.
 */
namespace Wellatix.Klex.Client.ExhibitionManagement
{
    using ExhibitionList;
    using System;
    using System.Collections.Generic;

    public interface IExhibitionListView
	{
		void SetExhibitions(IEnumerable<IListExhibition> exhibitions);

		event EventHandler ExhibitionOpen;
		event EventHandler RefreshClicked;

		IListExhibition SelectedExhibition { get; }
	}
}
