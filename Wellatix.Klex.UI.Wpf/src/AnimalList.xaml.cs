/*
 * Shows exhibition animals in a grid, lets the user narrow it to one competition and prints a
 * rating list from the grid's rows. Animals added to Entities are wrapped in AnimalViewModel rows
 * bound to the grid and sorted by box number. The competition combo box drives which level columns
 * and champion columns are visible and which filter applies. Editing goes through a command built
 * from the assigned ListViewBehaviour, reachable by button, Return key and row double-click.
 * Adding, removing and multi-selection through the list interface throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Wellatix.Klex.Client;
using System.Linq;
using System.Collections.ObjectModel;
using Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement;
using System.Collections.Generic;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Reports;
using Telerik.Windows.Data;

namespace Wellatix.Klex.UI.Wpf
{
	public partial class AnimalList : UserControl, IAnimalListView
	{
		private ListViewBehaviour<Animal> listBehaviour;
		private ObservableCollection<Animal> animals;
		private ObservableCollection<AnimalViewModel> animalViewModels;
		private ICommand editCommand;

		public AnimalList()
		{
			InitializeComponent();

			animals = new ObservableCollection<Animal>();
			animals.CollectionChanged += Animals_CollectionChanged;

			animalViewModels = new ObservableCollection<AnimalViewModel>();
			animalGrid.ItemsSource = animalViewModels;
			// The sort path goes through the view model's Animal property, since the grid holds
			// AnimalViewModel rows, not animals.
			animalGrid.SortDescriptors.Add( new SortDescriptor { Member = "Animal.Box.Number" } );

			competitionCollectionContainer.Collection = new ObservableCollection<DefaultCompetition>();
		}

        private void Animals_CollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add notifications create view models; each one gets the competition combo box
            // along with its animal.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (Animal a in e.NewItems)
                {
                    animalViewModels.Add(new AnimalViewModel(a, competitionComboBox));
                }
            }
        }

		public ListViewBehaviour<Animal> ListViewBehaviour
		{
			set
			{
				if ( listBehaviour != value )
				{
					listBehaviour = value;
					WrapUpActions();
				}
			}
		}

		private void WrapUpActions()
		{
			if ( listBehaviour != null )
			{
				// Each non-null behaviour builds a new edit command for the button and adds a
				// Return key binding to the grid; clearing the behaviour only detaches the button.
				editCommand = new ItemActionCommand( listBehaviour.EditEntityAction, animalGrid );
				editButton.Command = editCommand;

				animalGrid.InputBindings.Add( new InputBinding( editCommand, new KeyGesture( Key.Return ) ) );
			}
			else
			{
				editButton.Command = null;
			}
		}


		private void AnimalGrid_MouseDoubleClick( object sender, MouseButtonEventArgs e )
		{
			// editCommand stays null until ListViewBehaviour has been set.
			GridViewHelper.HandleRowDoubleClick( ( DependencyObject )e.OriginalSource, editCommand );
		}

		public IList<Animal> Entities
		{
			get { return animals; }
		}

		public Animal SelectedEntity
		{
			get
			{
				var viewModel = animalGrid.SelectedItem as AnimalViewModel;
				return viewModel != null ? viewModel.Animal : null;
			}
			set
			{
				// Selects the row whose view model wraps this animal; an animal not in the list
				// clears the selection.
				animalGrid.SelectedItem = animalViewModels.FirstOrDefault( vm => vm.Animal == value );
			}
		}

		public DefaultCompetition SelectedCompetition
		{
			get
			{
				return competitionComboBox.SelectedItem as DefaultCompetition;
			}
			set
			{
				competitionComboBox.SelectedItem = value;
			}
		}

		public void AddToList( Animal entity )
		{
			throw new NotSupportedException( "AddToList is not supported by AnimalList." );
		}

		public void RemoveFromList( Animal entity )
		{
			throw new NotSupportedException( "RemoveFromList is not supported by AnimalList." );
		}

		public ICollection<DefaultCompetition> Competitions
		{
			get { return ( ICollection<DefaultCompetition> )competitionCollectionContainer.Collection; }
		}

		private void CompetitionComboBox_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			// A column is shown when the selected competition's standard has the level, or when
			// every competition's standard has it; All is true for an empty list. E.g. with no
			// selection and competitions A (age class) and B (none), the age class column is
			// hidden; selecting A shows it.
			Func<Func<AnimalStandard, bool>, bool> AllOrSelectedCompetitionFulfills =
				( property ) => ( SelectedCompetition != null && property( SelectedCompetition.Standard ) )
				|| Competitions.All( c => property( c.Standard ) );

			Action<Telerik.Windows.Controls.GridViewDataColumn, Func<AnimalStandard, bool>> DisplayColumnIfApplicable =
				( column, property ) => column.IsVisible = AllOrSelectedCompetitionFulfills( property );

			// Cleared first so switching competitions replaces the filter instead of adding to it;
			// with no selection the grid is left unfiltered.
			animalGrid.FilterDescriptors.Clear();
			DisplayColumnIfApplicable( ageClassColumn, ( s ) => s.HasAgeClass );
			DisplayColumnIfApplicable( breedSizeColumn, ( s ) => s.HasBreedSizeLevel );
			DisplayColumnIfApplicable( subGroupColumn, ( s ) => s.HasSubGroupLevel );
			DisplayColumnIfApplicable( colorColumn, ( s ) => s.HasColorLevel );

			if ( SelectedCompetition == null )
			{
				isBreedChampionColumn.IsVisible = false;
				isColorChampionColumn.IsVisible = false;
			}
			else
			{
				isBreedChampionColumn.IsVisible = true;
				isColorChampionColumn.IsVisible = true;
				// Keeps only animals whose box registration lists the selected competition;
				// SelectedCompetition is read when the filter is evaluated.
				animalGrid.FilterDescriptors.Add(
					new FilterDescriptor<AnimalViewModel>()
					{
						FilteringExpression =
							( avm ) => avm.Animal.Box.Registration.Competitions.OfType<DefaultRegistrationCompetition>()
								.Any( rc => rc.Competition.Equals( SelectedCompetition ) )
					}
				);
			}
		}

		public IEnumerable<Animal> SelectedEntities
		{
			get { throw new NotSupportedException( "SelectedEntities is not supported by AnimalList." ); }
		}

		private IEnumerable<Animal> AnimalsToWorkWith
		{
			get
			{
				List<Animal> animalList = new List<Animal>();
				// Reads animalGrid.Items rather than the animals field, so the report is built
				// from the grid's own item collection.
				foreach ( AnimalViewModel i in animalGrid.Items )
				{
					animalList.Add( i.Animal );
				}
				return animalList;
			}
		}

		private void PrintAnimalRatingListButton_Click( object sender, RoutedEventArgs e )
		{
			var report = new AnimalsRatingList( AnimalsToWorkWith.ToList() );

			ICaptionProvider captions = Translator.Instance.Captions;
			report.SmallAnimalSwiss = captions[ "smallAnimalsSwiss" ];
			// Month names come from the current culture.
			report.DateLabel = DateTime.Now.ToString( "d. MMMM yyyy" );
			report.PageLabel = captions[ "page" ];
			report.FromLabel = captions[ "from" ];

			report.TitleLabel = captions[ "printAnimalRatingList" ];
			report.ColumnBoxNumberLabel = captions[ "repAnimalsRatingList_colBoxNumber" ];
			report.ColumnGenderLabel = captions[ "repAnimalsRatingList_colGender" ];
			report.ColumnAgeClassLabel = captions[ "repAnimalsRatingList_colAgeClass" ];
			report.ColumnBreedLabel = captions[ "repAnimalsRatingList_colBreed" ];
			report.ColumnColorLabel = captions[ "repAnimalsRatingList_colColor" ];
			report.ColumnRatingLabel = captions[ "repAnimalsRatingList_colRating" ];

			// Without a selection every competition counts; the title shows a name whenever
			// exactly one competition results, so a single available competition is named even if
			// none is selected.
			var competitions = ( ( SelectedCompetition != null ) ? new[] { SelectedCompetition } : Competitions ).ToArray();

			report.CompetitionTitle = captions[ "competition" ] + ": " + ( ( competitions.Length == 1 ) ? competitions.First().Name : captions[ "all" ] );

			// The age class column appears if any chosen competition's standard has age classes.
			report.ShowAgeClassColumn = competitions.Any( c => c.Standard.HasAgeClass );

			var reportWindow = new ReportWindow() { Report = report };
			reportWindow.Show();
		}
	}
}
