/*
 * Contract exposing two read-only sequences, animal view models and registration view models, for
 * callers to enumerate.
 */
using System.Collections.Generic;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
    internal interface IContainRegistrationsAndAnimals
    {
        IEnumerable<AnimalViewModel> Animals { get; }
        IEnumerable<RegistrationViewModel> Registrations { get; } 
    }
}
