/*
 * Backs the Swiss champion screen: a tree of groups and breeds, plus a grid of the selected node's
 * animals or registrations. Commands move the selected breeds into an existing or new group, and
 * set or remove the Swiss champion mark on the grid's selected rows. Each change is first
 * announced through an event carrying the group name or the affected entities. It is then mirrored
 * on the view models and their counts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

using Telerik.Windows.Controls;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
	internal class SwissChampionViewModel : ViewModelBase
	{
		/// <summary>
		/// Static, so the animals-or-registrations choice is shared by every instance and kept when
		/// the screen is built anew.
		/// </summary>
		private static bool setForAnimalsGlobal = true;

		/// <summary>
		/// Grid whose selected rows the set and remove commands act on.
		/// </summary>
		private readonly RadGridView animalsGrid;

		private DefaultCompetition selectedCompetition;
		private string newGroupText;
		private bool isAtLeastOneBreedSelected;
		private bool isExistingGroupChecked;
		private bool isDropDownOpen;
		private TreeListItem selectedTreeListItem;

		private IEnumerable<BreedViewModel> selectedBreeds = Enumerable.Empty<BreedViewModel>();

		public SwissChampionViewModel(RadGridView animalsGrid)
		{
			this.Items = new ObservableCollection<GroupViewModel>();
			this.MoveBreeds = new MoveBreedsCommand(this);
			this.IsExistingGroupChecked = true;
			
			this.SetSwissChampionsCommand = new SetOrRemoveSwissChampionCommand(true, this);
			this.RemoveSwissChampionsCommand = new SetOrRemoveSwissChampionCommand(false, this);

			this.animalsGrid = animalsGrid;
		}

		public IEnumerable<DefaultCompetition> Competitions { get; set; }

		public ObservableCollection<GroupViewModel> Items { get; private set; }

		public DefaultCompetition SelectedCompetition
		{
			get
			{
				return this.selectedCompetition;
			}
			set
			{
				this.selectedCompetition = value;
				this.OnPropertyChanged("SelectedCompetition");
			}
		}

		public string NewGroupText
		{
			get
			{
				return this.newGroupText;
			}
			set
			{
				this.newGroupText = value;
				this.OnPropertyChanged("NewGroupText");
			}
		}

		public bool IsAtLeastOneBreedSelected
		{
			get
			{
				return this.isAtLeastOneBreedSelected;
			}
			set
			{
				this.isAtLeastOneBreedSelected = value;
				this.OnPropertyChanged("IsAtLeastOneBreedSelected");
			}
		}

		public bool IsExistingGroupChecked
		{
			get
			{
				return this.isExistingGroupChecked;
			}
			set
			{
				this.isExistingGroupChecked = value;
				this.OnPropertyChanged("IsExistingGroupChecked");
			}
		}

		public bool IsDropDownOpen
		{
			get
			{
				return this.isDropDownOpen;
			}
			set
			{
				this.isDropDownOpen = value;
				this.OnPropertyChanged("IsDropDownOpen");
			}
		}

		public ICommand SetSwissChampionsCommand { get; private set; }

		public ICommand RemoveSwissChampionsCommand { get; private set; }

		public TreeListItem SelectedTreeListItem
		{
			get
			{
				return this.selectedTreeListItem;
			}
			set
			{
				this.selectedTreeListItem = value;
				this.OnPropertyChanged("SelectedTreeListItem");
				this.OnPropertyChanged("RightGridItemsSource");
			}
		}

		/// <summary>
		/// Null when nothing is selected or when the selection exposes no animals and
		/// registrations.
		/// </summary>
		public object RightGridItemsSource
		{
			get
			{
				if (this.SetForAnimals)
				{
					return (this.SelectedTreeListItem as IContainRegistrationsAndAnimals)?.Animals;
				}

				return (this.SelectedTreeListItem as IContainRegistrationsAndAnimals)?.Registrations;
			}
		}

		public ICommand MoveBreeds { get; private set; }

		public bool SetForAnimals
		{
			get
			{
				return setForAnimalsGlobal;
			}
			set
			{
				setForAnimalsGlobal = value;
				// Only the grid source is re-announced, because the grid switches between animals
				// and registrations.
				this.OnPropertyChanged("RightGridItemsSource");
			}
		}

		public event EventHandler<GenericDataEventArgs<string>> AddSelectedBreedsToGroup;

		public event EventHandler<GenericDataEventArgs<IEnumerable<Animal>>> SetAnimalSwissChampions;

		public event EventHandler<GenericDataEventArgs<IEnumerable<Animal>>> RemoveAnimalSwissChampions;

		public event EventHandler<GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>> SetRegistrationSwissChampions;

		public event EventHandler<GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>> RemoveRegistrationSwissChampions;

		public void AnnounceSelectionChanged(IEnumerable<object> selectedItems)
		{
			// OfType is deferred, so this keeps a query over the passed sequence rather than a
			// snapshot.
			this.selectedBreeds = selectedItems.OfType<BreedViewModel>();
			this.IsAtLeastOneBreedSelected = this.selectedBreeds.Any();
		}

		private void MoveSelectedBreeds(string groupName)
		{
			if (selectedBreeds == null) { return; }
			this.MoveBreedsToGroup(this.selectedBreeds, groupName);
		}

		public void MoveBreedsToGroup(IEnumerable<BreedViewModel> breeds, string groupName)
		{
			// Raised before any tree change, with the target name as typed.
			AddSelectedBreedsToGroup?.Invoke(this, new GenericDataEventArgs<string>(groupName));
			// Names match ignoring case, so moving breeds to "b" joins an existing group "B".
			GroupViewModel groupViewModel =
				this.Items.FirstOrDefault(g => string.Equals(groupName, g.Name, StringComparison.InvariantCultureIgnoreCase));

			if (groupViewModel == null)
			{
				groupViewModel = new GroupViewModel(groupName, breeds);
				this.Items.Add(groupViewModel);
			}
			else
			{
				// AddChild detaches each breed from its old group, which may leave that group
				// empty.
				breeds.ToList().ForEach(groupViewModel.AddChild);
			}

			// Empty groups are dropped, so moving the only breed of A into B removes A.
			this.Items.Where(g => !g.Children.Any()).ToList().ForEach(i => this.Items.Remove(i));
		}

		private void SetOrRemoveSwissChampion(bool set)
		{
			if (SetForAnimals)
			{
				this.SetOrRemoveAnimalSwissChampion(set);
			}
			else
			{
				this.SetOrRemoveRegistrationSwissChampion(set);
			}
		}

		private void SetOrRemoveAnimalSwissChampion(bool set)
		{
		  // The cast assumes the grid shows animals, which holds while SetForAnimals routes here.
		  List<AnimalViewModel> vms =
		    this.animalsGrid.SelectedItems.Cast<AnimalViewModel>().ToList();

		  IEnumerable<Animal> animals = vms.Select(vm => vm.Animal);

		  // Nothing is raised or changed for an empty selection.
		  if (!vms.Any())
		  {
		    return;
		  }

		  var eventArgs = new GenericDataEventArgs<IEnumerable<Animal>>(animals);

		  if (set)
		  {
		    SetAnimalSwissChampions?.Invoke(this, eventArgs);
		  }
		  else
		  {
		    RemoveAnimalSwissChampions?.Invoke(this, eventArgs);
		  }

			// The view models are updated after the event, and then the selected tree node's
			// counts are refreshed. A group refreshes all its breeds, while a breed refreshes
			// itself and its parent.
			vms.ForEach(a => a.IsSwissChampion = set);
			this.SelectedTreeListItem.RefreshSwissChampionCounts();
		}

		private void SetOrRemoveRegistrationSwissChampion(bool set)
		{
			// Same flow as for animals, with the registration competitions as the event data.
			List<RegistrationViewModel> vms =
				this.animalsGrid.SelectedItems.Cast<RegistrationViewModel>().ToList();

			IEnumerable<DefaultRegistrationCompetition> registrations = vms.Select(vm => vm.RegistrationCompetition);

			if (!vms.Any())
			{
				return;
			}

			var eventArgs = new GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>(registrations);

			if (set)
			{
			  SetRegistrationSwissChampions?.Invoke(this, eventArgs);
			}
			else
			{
			  RemoveRegistrationSwissChampions?.Invoke(this, eventArgs);
			}

			vms.ForEach(a => a.IsSwissChampion = set);
			this.SelectedTreeListItem.RefreshSwissChampionCounts();
		}

    /// <summary>
    /// Moves the selected breeds into the group marked selected in the tree, or into a new group
    /// named by NewGroupText.
    /// </summary>
    private class MoveBreedsCommand : ICommand
		{
			private SwissChampionViewModel vm;

			public MoveBreedsCommand(SwissChampionViewModel vm)
			{
				this.vm = vm;
			}

			public bool CanExecute(object parameter)
			{
				return true;
			}

			public event EventHandler CanExecuteChanged;

			public void Execute(object parameter)
			{
				this.vm.IsDropDownOpen = false;

				if (this.vm.IsExistingGroupChecked)
				{
					// Uses the first group marked IsSelected; with none marked, nothing moves.
					GroupViewModel selectedGroup = this.vm.Items.FirstOrDefault(i => i.IsSelected);

					if (selectedGroup != null)
					{
						this.vm.MoveSelectedBreeds(selectedGroup.Name);
						this.vm.Items.ToList().ForEach(i => i.IsSelected = false);
					}
				}
				else if (!string.IsNullOrEmpty(vm.NewGroupText))
				{
					// In new-group mode, an empty or null name moves nothing.
					this.vm.MoveSelectedBreeds(vm.NewGroupText);
				}

				// After every run, moved or not, the dialog returns to existing-group mode with an
				// empty name.
				this.vm.IsExistingGroupChecked = true;
				this.vm.NewGroupText = null;
			}
		}

		/// <summary>
		/// One class serves both commands; the flag chosen at construction decides between set and
		/// remove.
		/// </summary>
		private class SetOrRemoveSwissChampionCommand : ICommand
		{
			private readonly bool set;

			private SwissChampionViewModel vm;

			public SetOrRemoveSwissChampionCommand(bool set, SwissChampionViewModel vm)
			{
				this.set = set;
				this.vm = vm;
			}

			public bool CanExecute(object parameter)
			{
				return true;
			}

			public event EventHandler CanExecuteChanged;

			public void Execute(object parameter)
			{
				this.vm.SetOrRemoveSwissChampion(this.set);
			}
		}
	}
}
