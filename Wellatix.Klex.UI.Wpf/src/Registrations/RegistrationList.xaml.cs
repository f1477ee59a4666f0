/*
 * Shows the registrations of one exhibition in a Telerik grid and implements
 * IRegistrationListView, so a caller can feed it registrations and competitions and listen to its
 * events. Edit actions come from a ListViewBehaviour that the caller assigns. The competition
 * combo box and the quick search add grid filters. RegistrationsToWorkWith reads the grid's Items
 * rather than its ItemsSource, so box search, CSV export and the printed reports follow the grid's
 * current filtering. Export, extra boxes, form letters and award pick-up are raised as events for
 * the listener, while reports are built here and shown in a modal ReportWindow.
 */
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Reports;
using Wellatix.Klex.Reports.Labels;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Wellatix.Klex.UI.Wpf.Registrations
{
	/// <summary>
	/// Interaction logic for RegistrationList.xaml
	/// </summary>
	public partial class RegistrationList : UserControl, IRegistrationListView
	{
		/// <summary>
		/// Assigned through ListViewBehaviour; its edit action is what WrapUpActions wraps into
		/// editCommand.
		/// </summary>
		private ListViewBehaviour<Registration> listBehaviour;
		/// <summary>
		/// Shared by the edit button, the Return key binding and row double-click; it stays null
		/// until a non-null behaviour is assigned.
		/// </summary>
		private ICommand editCommand;
		/// <summary>
		/// The quick-search filter now on the grid, kept so the next search can remove it before
		/// adding its replacement.
		/// </summary>
		private IFilterDescriptor quickSearchFilterDescriptor;

		public RegistrationList()
		{
			InitializeComponent();
			// Competitions casts this collection to ICollection, so it must exist before any
			// caller adds competitions.
			competitionCollectionContainer.Collection = new ObservableCollection<DefaultCompetition>();
		}

		public event EventHandler AssignAdditionalBoxesClicked;

		public Exhibition Exhibition
		{
			// The exhibition is the DataContext itself, so bindings in the XAML see it directly.
			get => (Exhibition) DataContext;
			set
			{
				if (value != DataContext)
				{
					DataContext = value;
					if (value != null)
					{
						// The category column is shown only when the exhibition has at least one
						// category; assigning null leaves the column as it was.
						categoryColumn.IsVisible = value.Categories != null && value.Categories.Count != 0;
					}
				}
			}
		}

		/// <summary>
		/// The cast holds because the constructor stored an ObservableCollection here.
		/// </summary>
		public ICollection<DefaultCompetition> Competitions => (ICollection<DefaultCompetition>) competitionCollectionContainer.Collection;

		public DefaultCompetition SelectedCompetition
		{
			get => competitionComboBox.SelectedItem as DefaultCompetition;
			set => competitionComboBox.SelectedItem = value;
		}

		/// <summary>
		/// Every item in the grid must be a Registration, or enumerating this throws
		/// InvalidCastException.
		/// </summary>
		public IEnumerable<Registration> RegistrationsToWorkWith => registrationGrid.Items.Cast<Registration>();

		public event EventHandler CopyClicked;

		public void SetColorColumnVisibility(bool isVisible)
		{
			colorColumn.IsVisible = isVisible;
		}

		public event EventHandler<ExportEventArgs<Registration>> RegistrationExport;

		public ListViewBehaviour<Registration> ListViewBehaviour
		{
			set
			{
				// Assigning the same behaviour again does nothing, so commands and key bindings
				// are not rebuilt.
				if (listBehaviour != value)
				{
					listBehaviour = value;
					WrapUpActions();
				}
			}
		}

		public void SetRegistrations(IEnumerable<Registration> registrations)
		{
			// Copies into a new ObservableCollection so that AddToList and RemoveFromList, which
			// go through Entities, update the grid at once.
			registrationGrid.ItemsSource = new ObservableCollection<Registration>(registrations);
		}

		/// <summary>
		/// Valid only after SetRegistrations; before that ItemsSource is null and AddToList would
		/// throw.
		/// </summary>
		public IList<Registration> Entities => (IList<Registration>) registrationGrid.ItemsSource;

		public Registration SelectedEntity
		{
			get => (Registration) registrationGrid.SelectedItem;
			set => registrationGrid.SelectedItem = value;
		}

		public void AddToList(Registration entity)
		{
			Entities.Add(entity);
		}

		public void RemoveFromList(Registration entity)
		{
			Entities.Remove(entity);
		}

		/// <summary>
		/// Builds the edit command from the behaviour's edit action and hooks it to the button and
		/// the Return key; with no behaviour only the button's command is cleared.
		/// </summary>
		private void WrapUpActions()
		{
			if (listBehaviour != null)
			{
				editCommand = new ItemActionCommand(listBehaviour.EditEntityAction, registrationGrid);
				editButton.Command = editCommand;
				registrationGrid.InputBindings.Add(new InputBinding(editCommand, new KeyGesture(Key.Return)));
			}
			else
			{
				editButton.Command = null;
			}
		}

		/// <summary>
		/// Watcher for double-clicking registrations
		/// </summary>
		private void RegistrationGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Hands the element that was actually clicked, together with the edit command, to
			// GridViewHelper.
			GridViewHelper.HandleRowDoubleClick((DependencyObject) e.OriginalSource, editCommand);
		}

		private void searchBoxButton_Click(object sender, RoutedEventArgs e)
		{
			ShowSearchBoxDialog();
		}

		private void RegistrationGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// A digit key becomes its digit by subtracting the first key of its run: Key.D7 minus
			// Key.D0 gives 7, Key.NumPad3 minus Key.NumPad0 gives 3. This relies on each run being
			// consecutive in the Key enum. Any other key returns before the dialog opens, so
			// typing a digit starts a box search with that digit passed in.
			var keyValue = (int) e.Key;
			// 0 - 9
			if (e.Key >= Key.D0 && e.Key <= Key.D9) keyValue -= (int) Key.D0;
			// numpad 0 - 9
			else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) keyValue -= (int) Key.NumPad0;
			// not a number key
			else return;
			ShowSearchBoxDialog(keyValue);
		}

		private void ShowSearchBoxDialog(int? typedKey = null)
		{
			// typedKey is null when the search comes from the button, or holds the digit typed in
			// the grid.
			var input = new BoxNumberInput(typedKey);
			input.ShowDialog();
			var searchedBoxNo = input.BoxNumber;
			// A box number of zero or less ends the search without a message.
			if (searchedBoxNo > 0)
			{
				// Takes the first visible registration whose first or last box has the number, or
				// whose range covers it; with boxes 12 to 15, searching 14 matches through the
				// range. The range test is used only when both ends have numbers.
				var registrationWithSearchedBox =
					RegistrationsToWorkWith.FirstOrDefault(
						r => r.FirstBox.Number == searchedBoxNo ||
						     r.LastBox.Number == searchedBoxNo ||
						     (r.FirstBox.Number != null && r.LastBox.Number != null
						                                && searchedBoxNo >= r.FirstBox.Number
						                                && searchedBoxNo <= r.LastBox.Number));
				if (registrationWithSearchedBox != null)
				{
					// Scrolls before selecting so the found row is on screen.
					registrationGrid.ScrollIntoView(registrationWithSearchedBox);
					registrationGrid.SelectedItem = registrationWithSearchedBox;
				}
				else
				{
					var captions = Translator.Instance.Captions;
					MessageBox.Show(captions["noBoxWithThisNumber"], captions["searchBoxNumber"], MessageBoxButton.OK,
						MessageBoxImage.Exclamation);
					// On a miss the selection is cleared, so no earlier row stays highlighted.
					registrationGrid.SelectedItem = null;
				}
			}
		}

		private void exportButton_Click(object sender, RoutedEventArgs e)
		{
			var captions = Translator.Instance.Captions;
			// The default file name is a translated caption, and FilterIndex 1 preselects the CSV
			// filter.
			var saveFileDialog = new SaveFileDialog
			{
				Title = captions["registrationExport"],
				FileName = captions["registrations"],
				Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*",
				FilterIndex = 1,
				RestoreDirectory = true
			};

			if (saveFileDialog.ShowDialog() == true)
			{
				var fileName = saveFileDialog.FileName;
				// Takes a snapshot of the filtered registrations for the handlers to write.
				var registrationList = new List<Registration>(RegistrationsToWorkWith);

				// The file is overwritten, not appended to, and written with code page 1252. The
				// writer is disposed as soon as the handlers return, so they must write
				// synchronously.
				using (var streamWriter = new StreamWriter(fileName, false, Encoding.GetEncoding(1252)))
				{
					OnRegistrationExport(streamWriter, registrationList);
				}
			}
		}

		private void OnRegistrationExport(StreamWriter streamWriter, IEnumerable<Registration> registrationList)
		{
			// With no subscriber the file is still created but stays empty.
			RegistrationExport?.Invoke(this, new ExportEventArgs<Registration>(streamWriter, registrationList));
		}

		private void FindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Removing the previous quick-search filter first keeps at most one on the grid.
			if (quickSearchFilterDescriptor != null)
			{
				registrationGrid.FilterDescriptors.Remove(quickSearchFilterDescriptor);
			}
			// A registration matches when its number as text contains the search text or its
			// individual passes this descriptor built from the same text; empty text matches every
			// registration.
			var individualFilterDescriptor = new IndividualFilterDescriptor(searchTextBox.Text);
			quickSearchFilterDescriptor = new FilterDescriptor<Registration>
			{
				FilteringExpression = registration => 
					registration.Number.ToString().Contains(searchTextBox.Text) ||
					(registration.Individual != null && individualFilterDescriptor.SatisfiesFilter(registration.Individual))
			};
			registrationGrid.FilterDescriptors.Add(quickSearchFilterDescriptor);
		}

		private void printLabelsButton_Click(object sender, RoutedEventArgs e)
		{
			var adressLabelsDetail = new PrintAdressLabelsDetail
			{
				Owner = Application.Current.MainWindow,
				WindowStartupLocation = WindowStartupLocation.CenterOwner
			};
			adressLabelsDetail.ShowDialog();

			// Labels are built only when the dialog is confirmed.
			if (adressLabelsDetail.DialogResult == true)
			{
				// Distinct gives one label per individual even when that individual has several
				// registrations.
				var individuals = RegistrationsToWorkWith.Select(r => r.Individual).Distinct().ToList();
				var report = new AddressLabels(individuals);
				var reportWindow = new ReportWindow
				{
					Report = report
				};
				reportWindow.ShowDialog();
			}
		}

		private void printSalesListButton_Click(object sender, RoutedEventArgs e)
		{
			var report = new SalesList();
			// Flattens registrations into boxes and then animals, keeping only animals that have a
			// sales price.
			report.DataSource = RegistrationsToWorkWith.SelectMany( r => r.Boxes).SelectMany( b => b.Animals).Where( t => t.SalesPrice != null).ToList();
			var captions = Translator.Instance.Captions;
			report.TitleLabel = captions["animalsToSale"];
			report.HeaderTitleLabel = captions["animalsToSale"];
			report.SmallAnimalSwiss = captions["smallAnimalsSwiss"];
			// Day, full month name and four-digit year, using the current culture.
			report.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
			report.PageLabel = captions["page"];
			report.FromLabel = captions["from"];
			report.BoxLabel = captions["box"];
			report.ExhibitorLabel = captions["exhibitor"];
			report.AddressLabel = captions["address"];
			report.BreedLabel = captions["breed"];
			report.CodeLabel = captions["code"];
			report.RatingLabel = captions["points"];
			report.CurrencyLabel = captions["CHF"];
			var reportWindow = new ReportWindow
			{
				Report = report
			};
			reportWindow.ShowDialog();
		}

		private void printRegistrationListButton_Click(object sender, RoutedEventArgs e)
		{
			// Fully qualified because this control's own class is also named RegistrationList.
			var report = new Wellatix.Klex.Reports.RegistrationList();
			report.DataSource = new List<Registration>(RegistrationsToWorkWith);
			report.TitleLabel = Translator.Instance.Captions["registrations"];
			report.HeaderTitleLabel = Translator.Instance.Captions["registrations"];
			report.SmallAnimalSwiss = Translator.Instance.Captions["smallAnimalsSwiss"];
			report.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
			report.PageLabel = Translator.Instance.Captions["page"];
			report.FromLabel = Translator.Instance.Captions["from"];
			report.NumberShortLabel = Translator.Instance.Captions["numberShort"];
			report.OrganizationLabel = Translator.Instance.Captions["organizations"];
			report.NameLabel = Translator.Instance.Captions["name"];
			report.StandardLabel = Translator.Instance.Captions["standard"];
			report.UnitLabel = Translator.Instance.Captions["unit"];
			report.BreedLabel = Translator.Instance.Captions["breed"];
			report.BoxesLabel = Translator.Instance.Captions["boxes"];
			var reportWindow = new ReportWindow
			{
				Report = report
			};
			reportWindow.ShowDialog();
		}

		private void printExhibitorListButton_Click(object sender, RoutedEventArgs e)
		{
			var report = new ExhibitorList();
			report.DataSource = new List<Registration>(RegistrationsToWorkWith);
			report.TitleLabel = Translator.Instance.Captions["exhibitors"];
			report.HeaderTitleLabel = Translator.Instance.Captions["exhibitors"];
			report.SmallAnimalSwiss = Translator.Instance.Captions["smallAnimalsSwiss"];
			report.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
			report.PageLabel = Translator.Instance.Captions["page"];
			report.FromLabel = Translator.Instance.Captions["from"];
			report.ExhibitorLabel = Translator.Instance.Captions["exhibitor"];
			report.AddressLabel= Translator.Instance.Captions["address"];
			report.RegistrationsLabel = Translator.Instance.Captions["registrations"];
			var reportWindow = new ReportWindow
			{
				Report = report
			};
			reportWindow.ShowDialog();
		}

		private void printExhibitorListCompactButton_Click(object sender, RoutedEventArgs e)
		{
			var report         = new ExhibitorListCompact();
			report.DataSource  = new List<Registration>(RegistrationsToWorkWith);
			report.TitleLabel  = Translator.Instance.Captions["exhibitors"];
			report.HeaderTitleLabel = Translator.Instance.Captions["exhibitors"];
			report.SmallAnimalSwiss = Translator.Instance.Captions["smallAnimalsSwiss"];
			report.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
			report.PageLabel = Translator.Instance.Captions["page"];
			report.FromLabel = Translator.Instance.Captions["from"];
			report.ExhibitorLabel = Translator.Instance.Captions["exhibitor"];
			report.AddressLabel = Translator.Instance.Captions["address"];
			report.BoxNumbersLabel = Translator.Instance.Captions["boxes"];
			var reportWindow   = new ReportWindow
			{
				Report = report
			};
			reportWindow.ShowDialog();
		}

		private void printExhibitorOrderListButton_Click(object sender, RoutedEventArgs e)
		{
			// Exhibitoren (nur konsolidiert), nur Exhibitoren die catalog- oder souvenirmedaillen-count > 0 haben
			var exhibitors = new List<Exhibitor>();
			// Exhibitors are consolidated across registrations, so one exhibitor with two
			// registrations and a catalog order count of 2 adds 2 to the catalog total, not 4.
			var souvenirMedalCountTotal = 0;
			var catalogCountTotal = 0;
			foreach (var registration in RegistrationsToWorkWith)
			{
				var exhibitor = registration.Exhibitor;
				// Contains relies on Exhibitor's equality to spot an exhibitor already handled.
				if (exhibitors.Contains(exhibitor)) continue;
				if (exhibitor.CatalogOrderCount > 0 || exhibitor.SouvenirMedalOrderCount > 0)
				{
					exhibitors.Add(exhibitor);
					souvenirMedalCountTotal += exhibitor.SouvenirMedalOrderCount;
					catalogCountTotal += exhibitor.CatalogOrderCount;
				}
			}
			var report = new ExhibitorOrderList();
			report.DataSource = exhibitors;
			report.TitleLabel = Translator.Instance.Captions["orders"];
			report.HeaderTitleLabel = Translator.Instance.Captions["orders"];
			report.SmallAnimalSwiss = Translator.Instance.Captions["smallAnimalsSwiss"];
			report.SouvenirMedalShortLabel = Translator.Instance.Captions["souvenirMedalShort"];
			report.CatalogShortLabel = Translator.Instance.Captions["catalogShort"];
			report.CatalogLegendLabel = Translator.Instance.Captions["catalogLegend"];
			report.TotalLabel = Translator.Instance.Captions["total"];
			report.SouvenirMedalLegendLabel = Translator.Instance.Captions["souvenirMedalLegend"];
			report.CatalogCountTotal = catalogCountTotal;
			report.SouvenirMedalCountTotal = souvenirMedalCountTotal;
			report.DateLabel = DateTime.Now.ToString("d. MMMM yyyy");
			report.PageLabel = Translator.Instance.Captions["page"];
			report.FromLabel = Translator.Instance.Captions["from"];
			report.NumberShortLabel = Translator.Instance.Captions["memberNumberShort"];
			report.NameLabel = Translator.Instance.Captions["name"];
			var reportWindow = new ReportWindow
			{
				Report = report
			};
			reportWindow.ShowDialog();
		}

		private void AssignAdditionalBoxesButton_Click(object sender, RoutedEventArgs e)
		{
			OnAssignAdditionalBoxesClicked();
		}

		private void OnAssignAdditionalBoxesClicked()
		{
			AssignAdditionalBoxesClicked?.Invoke(this, EventArgs.Empty);
		}

		private void formLetterButton_Click(object sender, RoutedEventArgs e)
		{
			OnFormLetterClicked();
		}

		public event EventHandler FormLetterClicked;

		private void OnFormLetterClicked()
		{
			FormLetterClicked?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler RegistrationIsAwardPickedUpChanged;

		private void awardPickedUp_Changed(object sender, RoutedEventArgs e)
		{
			// The check box sits inside a row template, so its DataContext is that row's
			// registration, which is passed on as the sender.
			var registration = (Registration) ((CheckBox) sender).DataContext;
			// The listener gets the registration as sender, not this control, and must read the
			// new state from it.
			RegistrationIsAwardPickedUpChanged?.Invoke(registration, EventArgs.Empty);
		}

		public IEnumerable<Registration> SelectedEntities => registrationGrid.SelectedItems.Cast<Registration>();

		/// <summary>
		/// Turns a sort on LastName into two sorts, reversed full name first and then first box
		/// number, both in the same direction, for example for exhibitors who share a last name.
		/// </summary>
		private void RegistrationGrid_Sorting(object sender, GridViewSortingEventArgs e)
		{
			if (e.Column.UniqueName == "LastName" && e.NewSortingState != SortingState.None)
			{
				// When exactly one sort is active it is dropped, so a single earlier sort on
				// another column does not stay the primary key.
				if (registrationGrid.SortDescriptors.Count == 1)
				{
					registrationGrid.SortDescriptors.Clear();
				}

				// Cancelling stops the grid's own single-column sort, since the descriptors are
				// set by hand below.
				e.Cancel = true;
				var boxNumberSortDescriptor = registrationGrid.SortDescriptors.FirstOrDefault(d => (d is SortDescriptor) && ((SortDescriptor)d).Member == "FirstBox.Number");
				var direction = e.NewSortingState == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
				// None was excluded above, so this always equals NewSortingState.
				var boxNumberColumnSortingState = e.NewSortingState == SortingState.Descending ? SortingState.Descending : SortingState.Ascending;
				// First click, ascending, with no descriptors: both descriptors are added
				// ascending. A later click, descending: both existing descriptors are switched to
				// descending.
				if (boxNumberSortDescriptor == null)
				{
					boxNumberSortDescriptor = new SortDescriptor { Member = "FirstBox.Number", SortDirection = direction };
					var fullNameSortDescriptor = new SortDescriptor { Member = "Exhibitor.Individual.FullNameReversed", SortDirection = direction};
					// Add sorting also by the name of the exhibitor (e.g. for exhibitors sharing a last name in the continuous numbered list)
					registrationGrid.SortDescriptors.AddRange(new ISortDescriptor[]{fullNameSortDescriptor, boxNumberSortDescriptor});
				}
				else
				{
					boxNumberSortDescriptor.SortDirection = direction;
					// Assumes the name descriptor exists whenever the box descriptor does, and
					// that every descriptor is a SortDescriptor.
					registrationGrid.SortDescriptors.FirstOrDefault(d => ((SortDescriptor)d).Member == "Exhibitor.Individual.FullNameReversed").SortDirection = direction;	
				}
				// Set by hand because the cancelled sort would not update the column's arrow.
				e.Column.SortingState = boxNumberColumnSortingState;
			}
		}

		private void CompetitionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Clears every grid filter, the quick search included, so choosing no competition
			// shows all registrations.
			registrationGrid.FilterDescriptors.Clear();
			if (SelectedCompetition != null)
			{
				IFilterDescriptor filterDescriptor = new FilterDescriptor<Registration>
				{
					FilteringExpression = r => r.Competitions.OfType<DefaultRegistrationCompetition>().Any( rc => rc.Competition.Equals(SelectedCompetition))
				};
				registrationGrid.FilterDescriptors.Add(filterDescriptor);	
			}
			
		}

		private void OpenRegistrationInBrowserButton_Click(object sender, RoutedEventArgs e)
		{
			var registration = (Registration) ((Button) sender).DataContext;
			// Fills the configured template with the exhibition id as {0} and the row's
			// registration id as {1}, then starts the result as a process.
			Process.Start(new ProcessStartInfo(string.Format(AppSettings.RegistrationUrlTemplate, Exhibition.Id, registration.Id)));
		}
	}
}
