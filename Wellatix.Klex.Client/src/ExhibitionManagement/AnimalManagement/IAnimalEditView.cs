/*
 * Declares an animal editor view that can also highlight one given competition.
 */
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement
{
    public interface IAnimalEditView : IEditView<Animal>
    {
        void HighlightCompetition(DefaultCompetition competition);
    }
}
