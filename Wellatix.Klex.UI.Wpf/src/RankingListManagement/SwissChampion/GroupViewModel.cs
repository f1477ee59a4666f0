/*
 * Gathers breeds into one tree node whose animal and registration lists are live unions of its
 * breeds. Each time a breed joins or leaves, its counts are re-summed and its Swiss champion
 * candidates are re-ranked. AddChild detaches a breed from its previous group before adopting it,
 * so that group is re-summed as well.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
	internal class GroupViewModel : TreeListItem, IContainRegistrationsAndAnimals
	{
		private readonly ObservableCollection<BreedViewModel> children;

		public GroupViewModel(string name, IEnumerable<BreedViewModel> children)
		{
			this.children = new ObservableCollection<BreedViewModel>();
			this.Name = name;
			children.ToList().ForEach(this.AddChild);
		}

		public void AddChild(BreedViewModel child)
		{
			if (this.Children.Contains(child)) return;
			GroupViewModel parent = child.Parent;
			parent?.RemoveChild(child);
			// Parent is set before the refresh because RefreshSums reaches each breed's
			// RefreshSwissChampionCounts, which calls back into Parent.
			child.Parent = this;
			children.Add(child);
			this.RefreshSums();
			this.RefreshSwissChampionCandidates();
		}

		public void RemoveChild(BreedViewModel child)
		{
			if (!children.Contains(child)) return;
			children.Remove(child);
			this.RefreshSums();
			this.RefreshSwissChampionCandidates();
		}

		public IEnumerable<AnimalViewModel> Animals
		{
			get
			{
				return children.SelectMany(b => b.Animals);
			}
		}

		public IEnumerable<RegistrationViewModel> Registrations
		{
			get
			{
				return children.SelectMany(b => b.Registrations);
			}
		}

		private void RefreshSums()
		{
			this.AnimalCount = this.Children.Sum(c => c.AnimalCount);
			this.RegistrationCount = this.Children.Sum(c => c.RegistrationCount);
			// Exhibitors are recounted across all breeds rather than summed, so breeds with 2 and
			// 3 exhibitors that share one individual give 4.
			this.ExhibitorCount = this.Children.SelectMany(b => b.Animals).Select(a => a.Individual).Distinct().Count();
			this.RefreshSwissChampionCounts();
		}

		public override void RefreshSwissChampionCounts()
		{
			foreach (BreedViewModel breedViewModel in Children)
			{
				breedViewModel.RefreshSwissChampionCounts();
			}
			this.RefreshSwissChampionCountFromChildren();
		}

		/// <summary>
		/// Sums the breeds' distinct counts, so an individual that is a champion in two breeds
		/// counts twice here.
		/// </summary>
		public void RefreshSwissChampionCountFromChildren()
		{
			this.SwissChampionCountAnimals = Children.Sum(c => c.SwissChampionCountAnimals);
			this.SwissChampionCountRegistrations = Children.Sum(c => c.SwissChampionCountRegistrations);
		}

		/// <summary>
		/// Candidates are ranked over the whole group's animals and registrations together, not
		/// breed by breed.
		/// </summary>
		private void RefreshSwissChampionCandidates()
		{
			SwissChampionCalculator.CalculateAnimals(Animals);
			SwissChampionCalculator.CalculateRegistrations(Registrations);
		}

		public IEnumerable<BreedViewModel> Children
		{
			get
			{
				return children;
			}
		}

		public override bool AllowDrop
		{
			get
			{
				return true;
			}
		}
	}
}
