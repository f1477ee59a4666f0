/*
 * Declares an animal list view that exposes its competitions collection and a selected competition
 * that can be read and set.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement
{
    public interface IAnimalListView : IListView<Animal>
    {
        ICollection<DefaultCompetition> Competitions { get; }
        DefaultCompetition SelectedCompetition { get; set; }
    }
}
