/*
 * Declares the Swiss champion view. It raises events that carry the breeds to add to a group and
 * the animals or registration competitions to set or remove as champions, plus a plain event when
 * the selected competition changes. Settable sequences hold the competitions, animals,
 * registration competitions and champion breeds, beside a settable selected competition.
 */
using System;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
    public interface ISwissChampionView
    {
        event EventHandler<GenericDataEventArgs<IEnumerable<SwissChampionBreed>>> AddBreedsToGroup;
        event EventHandler SelectedCompetitionChanged;
        event EventHandler<GenericDataEventArgs<IEnumerable<Animal>>> SetAnimalSwissChampions;
        event EventHandler<GenericDataEventArgs<IEnumerable<Animal>>> RemoveAnimalSwissChampions;
        event EventHandler<GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>>
            SetRegistrationSwissChampions;
        event EventHandler<GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>>
            RemoveRegistrationSwissChampions;
        
        DefaultCompetition SelectedCompetition { get; set; }
        IEnumerable<DefaultCompetition> Competitions { get; set; }
        IEnumerable<Animal> Animals { get; set; }
        IEnumerable<DefaultRegistrationCompetition> RegistrationCompetitions { get; set; }
        IEnumerable<SwissChampionBreed> SwissChampionBreeds { get; set; }
    }
}
