/*
 * Holds one breed's animals and registrations as a tree row under a group. Its animal,
 * registration and exhibitor counts are fixed when it is built, while its Swiss champion counts
 * are recomputed on demand and then pushed up to the parent group.
 */
using System.Collections.Generic;
using System.Linq;

using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
	internal class BreedViewModel : TreeListItem, IContainRegistrationsAndAnimals
	{
		public BreedViewModel(System.Guid breedId, IEnumerable<AnimalViewModel> animals, IEnumerable<RegistrationViewModel> registrations)
		{
			this.BreedId = breedId;
			this.Animals = new List<AnimalViewModel>(animals);
			this.AnimalCount = this.Animals.Count();
			this.Registrations = new List<RegistrationViewModel>(registrations);
			this.RegistrationCount = this.Registrations.Count();
			// Exhibitors are the distinct Individual values of the animals, so one individual with
			// three animals adds 1.
			this.ExhibitorCount = this.Animals.Select(a => a.Individual).Distinct().Count();
		}

		public GroupViewModel Parent { get; set; }

		public IEnumerable<AnimalViewModel> Animals { get; }
		public IEnumerable<RegistrationViewModel> Registrations { get; }

		public System.Guid BreedId { get; }

		/// <summary>
		/// Counts distinct individuals among the champions, so two champion animals of one
		/// individual count as 1. Parent must be set first, which GroupViewModel.AddChild does.
		/// </summary>
		public override void RefreshSwissChampionCounts()
		{
			this.SwissChampionCountAnimals = this.Animals.Where(a => a.IsSwissChampion).Select(a => a.Animal.Box.Registration.Individual.Id).Distinct().Count();
			this.SwissChampionCountRegistrations = this.Registrations.Where(r => r.IsSwissChampion).Select(r => r.Individual.Id).Distinct().Count();
			this.Parent.RefreshSwissChampionCountFromChildren();
		}
	}
}
