/*
 * Drives the Swiss-champion view for a set of competitions. The constructor selects the first
 * competition, loads its breed groups, animals and entries, and then subscribes to the view's
 * events. Switching the competition reloads both lists. The other handlers set or clear the
 * Swiss-champion flag, on registration entries or on animals' records for the selected
 * competition, and save them, or they assign breeds to named groups.
 */
using System;
using System.Linq;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement
{
	internal class SwissChampionListController
	{
		private readonly ISwissChampionBreedAccess swissChampionBreedAccess;
		private readonly IRegistrationAccess registrationAccess;
		private readonly ISwissChampionView view;
		private readonly IAnimalAccess animalAccess;

		public SwissChampionListController(ISwissChampionView view,
			ISwissChampionBreedAccess swissChampionBreedAccess,
			IRegistrationAccess registrationAccess,
			IAnimalAccess animalAccess,
			System.Collections.Generic.IEnumerable<DefaultCompetition> competitions)
		{
			this.view = view;
			this.registrationAccess = registrationAccess;
			this.swissChampionBreedAccess = swissChampionBreedAccess;
			this.animalAccess = animalAccess;
			view.Competitions = competitions;
			// First() throws on an empty sequence; SwissChampionWorkItem creates this controller
			// only when at least one competition exists.
			view.SelectedCompetition = competitions.First();
			// Properties are set before subscribing, so if the view raises
			// SelectedCompetitionChanged for them, SetGroups and SetAnimals do not run a second
			// time.
			SetGroups();
			SetAnimals();
			view.AddBreedsToGroup += view_AddBreedsToGroup;
			view.SelectedCompetitionChanged += view_SelectedCompetitionChanged;
			view.SetAnimalSwissChampions += view_SetAnimalSwissChampions;
			view.RemoveAnimalSwissChampions += view_RemoveAnimalSwissChampions;
			view.SetRegistrationSwissChampions += view_SetRegistrationSwissChampions;
			view.RemoveRegistrationSwissChampions += view_RemoveRegistrationSwissChampions;
		}

		private void view_SetRegistrationSwissChampions(object sender, Common.GenericDataEventArgs<System.Collections.Generic.IEnumerable<DefaultRegistrationCompetition>> e)
		{
			// ToList fixes the selection once, so the flags and the update see the same entries.
			var registrationCompetitions = e.Data.ToList();
			registrationCompetitions.ForEach(i => {
				i.IsSwissChampion = true;
			});
			// Several entries can share one registration, so Distinct keeps each registration once
			// in the update.
			registrationAccess.Update(registrationCompetitions.Select(i => i.Registration).Distinct());
		}

		private void view_RemoveRegistrationSwissChampions(object sender, Common.GenericDataEventArgs<System.Collections.Generic.IEnumerable<DefaultRegistrationCompetition>> e)
		{
			var registrationCompetitions = e.Data.ToList();
			registrationCompetitions.ForEach(i =>
			{
				i.IsSwissChampion = false;
			});
			registrationAccess.Update(registrationCompetitions.Select(i => i.Registration).Distinct());
		}

		private void view_SelectedCompetitionChanged(object sender, EventArgs e)
		{
			SetGroups();
			SetAnimals();
		}

		private void SetGroups()
		{
			view.SwissChampionBreeds = swissChampionBreedAccess.GetSwissChampionBreedsByCompetition(view.SelectedCompetition.Id).ToList();
		}

		/// <summary>
		/// Reloads every registration of the selected competition's exhibition. It keeps the
		/// animals of boxes whose registration has a default entry in that competition and,
		/// separately, those entries themselves. Both results are deferred queries over the loaded
		/// list.
		/// </summary>
		private void SetAnimals()
		{
			var registrations = new System.Collections.Generic.List<Registration>();
			registrationAccess.FillRegistrationsByExhibition(registrations, view.SelectedCompetition.Exhibition);
			view.Animals = registrations.SelectMany(r => r.Boxes).Where(b => b.Registration.Competitions.OfType<DefaultRegistrationCompetition>().Any(c => c.Competition == view.SelectedCompetition)).SelectMany(b => b.Animals);
			view.RegistrationCompetitions = registrations.SelectMany(r => r.Competitions).OfType<DefaultRegistrationCompetition>().Where(rc => rc.Competition == view.SelectedCompetition);
		}

		private void view_AddBreedsToGroup(object sender, Common.GenericDataEventArgs<System.Collections.Generic.IEnumerable<SwissChampionBreed>> e)
		{
			if(e.Data == null || view.SelectedCompetition == null) return;
			// A null group name ("no group") takes the breeds out of their group; other blank names
			// are skipped. Names that differ only by case fall into one group, which takes the key
			// of its first member, e.g. "Alpine" and "alpine" form one group.
			e.Data.Where(i => i.GroupName == null || !String.IsNullOrWhiteSpace(i.GroupName))?.GroupBy(i => i.GroupName, StringComparer.InvariantCultureIgnoreCase)?.ToList()?.ForEach(g => {
				swissChampionBreedAccess.AddToGroup(view.SelectedCompetition.Id, g.Select(i => i.BreedId), g.Key);
			});
		}

		private void view_SetAnimalSwissChampions(object sender, Common.GenericDataEventArgs<System.Collections.Generic.IEnumerable<Animal>> e)
		{
			var animals = e.Data.ToList();
			animals.ForEach(a =>
			{
				// Animals without a record for the selected competition are left unchanged, but
				// every animal passed in is still saved.
				var animalCompetition = a.AnimalCompetitions.FirstOrDefault(ac => ac.Competition.Equals(view.SelectedCompetition));
				if (animalCompetition != null) animalCompetition.IsSwissChampion = true;
			});
			animalAccess.Update(animals);
		}

		private void view_RemoveAnimalSwissChampions(object sender, Common.GenericDataEventArgs<System.Collections.Generic.IEnumerable<Animal>> e)
		{
			var animals = e.Data.ToList();
			animals.ForEach(a =>
			{
				var animalCompetition = a.AnimalCompetitions.FirstOrDefault(ac => ac.Competition.Equals(view.SelectedCompetition));
				if(animalCompetition != null) animalCompetition.IsSwissChampion = false;
			});
			animalAccess.Update(animals);
		}
	}
}
