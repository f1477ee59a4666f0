/*
 * Base for the tree's group and breed rows. It keeps the animal, registration, exhibitor and Swiss
 * champion counts and the selection mark, and raises a change notification on each set. Its drop
 * and refresh behavior are defaults that subclasses override.
 */
using Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion
{
	public class TreeListItem : ViewModelBase
	{
		private int animalCount;
		private int registrationCount;
		private int exhibitorCount;
		private int swissChampionCountAnimals;
		private int swissChampionCountRegistrations;

		private bool isSelected;

		/// <summary>
		/// Setters raise the change by a literal name, so a renamed property needs its string
		/// changed too.
		/// </summary>
		public int AnimalCount
		{
			get
			{
				return this.animalCount;
			}
			set
			{
				this.animalCount = value;
				this.OnPropertyChanged("AnimalCount");
			}
		}

		public int RegistrationCount
		{
			get
			{
				return this.registrationCount;
			}
			set
			{
				this.registrationCount = value;
				this.OnPropertyChanged("RegistrationCount");
			}
		}

		public int ExhibitorCount
		{
			get
			{
				return this.exhibitorCount;
			}
			set
			{
				this.exhibitorCount = value;
				this.OnPropertyChanged("ExhibitorCount");
			}
		}

		public int SwissChampionCountAnimals
		{
			get
			{
				return this.swissChampionCountAnimals;
			}
			set
			{
				this.swissChampionCountAnimals = value;
				this.OnPropertyChanged("SwissChampionCountAnimals");
			}
		}

		public int SwissChampionCountRegistrations
		{
			get
			{
				return this.swissChampionCountRegistrations;
			}
			set
			{
				this.swissChampionCountRegistrations = value;
				this.OnPropertyChanged("SwissChampionCountRegistrations");
			}
		}

		/// <summary>
		/// Returns Name, which GroupViewModel sets in its constructor.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

		public string BreedSizeName { get; set; }

		public string SubGroupName { get; set; }

		public string Name { get; set; }

		public bool IsSelected
		{
			get
			{
				return this.isSelected;
			}
			set
			{
				this.isSelected = value;
				this.OnPropertyChanged("IsSelected");
			}
		}

		/// <summary>
		/// False here; GroupViewModel returns true, so among these rows only groups accept drops.
		/// </summary>
		public virtual bool AllowDrop
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// No-op by default; breeds and groups override it to recompute their counts.
		/// </summary>
		public virtual void RefreshSwissChampionCounts() {}
	}
}
