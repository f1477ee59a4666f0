/*
 * Declares the rating entry view, which exposes a nested box-oriented rating view and a settable
 * exhibition name and takes rating history items as an ObservableCollection, so later changes
 * raise change notifications.
 */
using System.Collections.ObjectModel;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;

namespace Wellatix.Klex.Client.ExhibitionManagement.RatingManagement
{
    public interface IRatingEntryView 
    {
        IBoxOrientedRatingView BoxOrientedRatingView { get; }
        string ExhibitionName { get; set; }
        void SetRatingHistoryItems(ObservableCollection<RatingHistoryItem> items);
    }
}
