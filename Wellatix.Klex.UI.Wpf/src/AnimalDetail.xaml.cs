/*
 * Edits an animal's champion titles per competition in a dialog. Assigning Entity binds the animal
 * as DataContext and fills the grid with fresh AnimalCompetition rows, one per default competition
 * of the animal's box registration, carrying over any titles already stored. Edits stay on these
 * rows until OK merges them back into Entity.AnimalCompetitions and raises SaveClicked. A
 * competition passed to HighlightCompetition is remembered so Window_Loaded can select its row
 * again once the window has loaded.
 */
using Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement;
using Wellatix.Klex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Wellatix.Klex.UI.Wpf
{
	public partial class AnimalDetail : Window, IAnimalEditView
	{
		private DefaultCompetition competitionToHighlight;

		public AnimalDetail()
		{
			InitializeComponent();
		}

		private void okButton_Click( object sender, RoutedEventArgs e )
		{
			if ( competitionGrid.ItemsSource != null && Entity != null )
			{
				// Merge rule, e.g. stored titles for competition A and grid rows A (no title) and
				// B (color champion): A's stored entry is removed, and B's row object itself is
				// marked new and added.
				foreach ( var item in ( List<AnimalCompetition> )competitionGrid.ItemsSource )
				{
					bool found = false;
					for ( int i = 0 ; !found && Entity.AnimalCompetitions != null && i < Entity.AnimalCompetitions.Count ; ++i )
					{
						AnimalCompetition ac = Entity.AnimalCompetitions[ i ];
						if ( item.Competition.Equals( ac.Competition ) )
						{
							if ( item.IsBreedChampion || item.IsColorChampion )
							{
								ac.IsBreedChampion = item.IsBreedChampion;
								ac.IsColorChampion = item.IsColorChampion;
							}

							// Remove if not chosen as champion.
							else
							{
								Entity.AnimalCompetitions.Remove( ac );
								--i;
							}

							found = true;
							break;
						}
					}

					// Competition cannot be found in AnimalCompetitions.
					if ( !found )
					{
						// Add to AnimalCompetitions if it has one or more title.
						if ( item.IsBreedChampion || item.IsColorChampion )
						{
							item.SetIsNew( true );
							Entity.AnimalCompetitions.Add( item );
						}
					}
				}
			}

			// SaveClicked is raised and the window closes even when no entity or no rows are set.
			OnSaveClicked();
			Close();
		}

		private void cancelButton_Click( object sender, RoutedEventArgs e )
		{
			Close();
		}

		public void HighlightCompetition( DefaultCompetition competition )
		{
			// Stored before searching so Window_Loaded can apply the selection again; if no row
			// matches, the current selection stays as it is.
			competitionToHighlight = competition;
			foreach ( AnimalCompetition animalCompetition in ( List<AnimalCompetition> )competitionGrid.ItemsSource )
			{
				if ( animalCompetition.Competition.Equals( competition ) )
				{
					competitionGrid.SelectedItem = animalCompetition;
					return;
				}
			}
		}

		public Animal Entity
		{
			get
			{
				return ( Animal )DataContext;
			}
			set
			{
				if ( DataContext != value )
				{
					DataContext = value;

					// Set the competition grids items source every time the entity changes, 
					// to make sure, that the actual competition registered animal is
					// registered for, is shown.
					if ( value != null )
					{
						competitionGrid.ItemsSource = GetEditingAnimalCompetitions( value );
						// Visibility of the color champion column depends only on the registration
						// node's standard; with no node the column is hidden.
						colorColumn.IsVisible = value.Box.Registration.Node != null && value.Box.Registration.Node.Standard.HasColorLevel;
					}
					else
					{
						competitionGrid.ItemsSource = null;
					}
				}
			}
		}

		private List<AnimalCompetition> GetEditingAnimalCompetitions( Animal animal )
		{
			List<AnimalCompetition> result = new List<AnimalCompetition>();

			// Add competitions from the registration.
			foreach ( var regComp in animal.Box.Registration.Competitions.OfType<DefaultRegistrationCompetition>() )
			{
				// A new object per row, so edits in the grid do not touch the entity's stored
				// entries until OK merges them.
				AnimalCompetition ac = new AnimalCompetition( animal, ( DefaultCompetition )regComp.Competition );

				// Add champion settings from property AnimalCompetitions if necessary.
				if ( animal.AnimalCompetitions != null )
				{
					foreach ( var animalCompetition in animal.AnimalCompetitions )
					{
						if ( animalCompetition.Competition.Equals( regComp.Competition ) )
						{
							ac.IsBreedChampion = animalCompetition.IsBreedChampion;
							ac.IsColorChampion = animalCompetition.IsColorChampion;
							break;
						}
					}
				}

				result.Add( ac );
			}

			return result;
		}

		public event EventHandler SaveClicked;
		private void OnSaveClicked()
		{
			SaveClicked?.Invoke( this, EventArgs.Empty );
		}

		private void Window_Loaded( object sender, RoutedEventArgs e )
		{
			if ( competitionToHighlight != null )
				HighlightCompetition( competitionToHighlight );
		}
	}
}
