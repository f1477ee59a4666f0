/*
 * Declares the exhibition shell: a navigation view, one image object per section, a settable
 * content title, and ShowInContentArea, which takes any object as the view. The image properties
 * are typed object, leaving their concrete type to the implementation.
 */
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;

namespace Wellatix.Klex.Client.ExhibitionManagement
{
    public interface IExhibitionShell
    {
        INavigationView NavigationView { get; }
        object ExhibitionDataImageData { get; }
        object RegistrationListImageData { get; }
        object BoxListImageData { get; }
        object RatingEntryImageData { get; }
        object AnimalImageData { get; }
        object RankingListImageData { get; }
        object ListProductionImageData { get; }
        object CatalogProductionImageData { get; }
        object StatisticsImageData { get; }
        object ExhibitionMasterDataImageData { get; }
        string ContentTitle { get; set; }
        void ShowInContentArea(object view);
    }
}
