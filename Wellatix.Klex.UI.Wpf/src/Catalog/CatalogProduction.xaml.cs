/*
 * Builds and publishes an exhibition catalog in a WPF view. It shows the catalog's items in a grid
 * sorted by their Sort value and lets the user pick report languages. For add, edit, delete, move,
 * language changes, opening the publish tab and viewing the last publication, it raises events and
 * leaves the work to subscribers. SetRecipientCount, SetLastPublication, AddReportLanguage and
 * SetImageSource feed state in from outside. Printing and publishing both validate the catalog,
 * keep only items marked as in the catalog, and warn on mixed paper sizes. They then build a
 * Telerik report book on a background task; publishing also renders it to PDF and hands the bytes
 * out through PublishCatalogClicked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace Wellatix.Klex.UI.Wpf.Catalog
{
	/// <summary>
	/// Interaction logic for CatalogProduction.xaml
	/// </summary>
	public partial class CatalogProduction : UserControl, ICatalogProductionView
	{
		/// <summary>
		/// Item types offered in the add drop-down; AddItemTypeToChoice appends to the list
		/// instance that the constructor binds as the context menu's source.
		/// </summary>
		private List<CatalogItemType> catalogItemTypes = new List<CatalogItemType>();
		private ObservableCollection<SelectableEntityViewModel<Language>> languages;
		private ICommand editItemCommand;
		/// <summary>
		/// Last value passed to SetRecipientCount; publishing is refused while it is zero.
		/// </summary>
		private int recipientCount;
		/// <summary>
		/// Handed to every CatalogItemReportGenerator; stays null until SetImageSource is called.
		/// </summary>
		private IImageSource imageSource;

		public CatalogProduction()
		{
			InitializeComponent();

			catalogItemTypes = new List<CatalogItemType>();
			dropDownButtonContextMenu.ItemsSource = catalogItemTypes;

			// Kept in a field so a row double-click runs the same command as the edit button.
			editItemCommand = new ItemCommand(OnEditItemClicked, catalogItemGrid);
			editItemButton.Command = editItemCommand;

			deleteItemButton.Command = new ItemCommand(OnDeleteItemClicked, catalogItemGrid);

			// Each move button captures its direction in a lambda, so one handler serves both.
			upButton.Command = new ItemCommand(() => OnMoveItemClicked(MoveDirection.Up), catalogItemGrid);
			downButton.Command = new ItemCommand(() => OnMoveItemClicked(MoveDirection.Down), catalogItemGrid);

			this.languages = new ObservableCollection<SelectableEntityViewModel<Language>>();
			this.languageItemsControl.ItemsSource = languages;

			// The grid sorts by the items' Sort member; OnMoveItemClicked re-applies this
			// descriptor after every move.
			catalogItemGrid.SortDescriptors.Add(new Telerik.Windows.Data.SortDescriptor { Member = "Sort" });
		}

		public event EventHandler AddItemClicked;
		public event EventHandler EditItemClicked;
		public event EventHandler DeleteItemClicked;
		public event EventHandler<MoveEventArgs> MoveItemClicked;	
		public event EventHandler<DataEventArgs> LanguagesChanged;

		public event EventHandler<GenericDataEventArgs<byte[]>> PublishCatalogClicked;
		/// <summary>
		/// Occurs when the user opens the publish tab
		/// </summary>
		public event EventHandler PublishTabOpened;

		public event EventHandler ViewLastPublicationClicked;

		/// <summary>
		/// Catalog is the control's DataContext, so setting it rebinds the XAML; the getter casts,
		/// so a DataContext of another type throws InvalidCastException.
		/// </summary>
		public Wellatix.Klex.Entities.Exhibitions.Catalog Catalog
		{
			get { return (Wellatix.Klex.Entities.Exhibitions.Catalog)this.DataContext; }
			set { this.DataContext = value; }
		}

		public CatalogItem SelectedCatalogItem
		{
			get
			{
				return (CatalogItem)this.catalogItemGrid.SelectedItem;
			}
			set
			{
				this.catalogItemGrid.SelectedItem = value;
			}
		}

		public void AddItemTypeToChoice(CatalogItemType itemType)
		{
			this.catalogItemTypes.Add(itemType);
		}

		/// <summary>
		/// Set from the clicked menu item just before AddItemClicked is raised, so handlers read
		/// the chosen type here.
		/// </summary>
		public CatalogItemType SelectedCatalogItemType
		{
			get;
			private set;
		}

		/// <summary>
		/// Stored as well as shown, because PublishButton_Click checks it.
		/// </summary>
		public void SetRecipientCount(int value)
		{
			recipientCount = value;
			this.recipientCountTextBlock.Text = value.ToString();
		}

		public void SetExhibitorCount(int value)
		{
			this.exhibitorCountTextBlock.Text = value.ToString();
		}

		public void SetLastPublication(Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement.PublicationInfo publicationInfo)
		{
			// Null means never published: the translated notice is shown and the link to view the
			// publication is hidden.
			if (publicationInfo == null)
			{
				lastPublishedTextBlock.Text = Translator.Instance["notPublishedYet"];
				viewCatalogPublicationTextBlock.Visibility = Visibility.Hidden;
				return;
			}
			lastPublishedTextBlock.Text = publicationInfo.Date.ToString("ddd dd.MM.yyyy HH:mm:ss");
			viewCatalogPublicationTextBlock.Visibility = Visibility.Visible;
		}

		public void AddReportLanguage(Language language)
		{
			// The language starts selected when its Id matches one of the catalog's language ids,
			// ignoring case; Catalog must already be set, since this reads it.
			if (this.Catalog.Languages.Any(id => string.Equals(language.Id, id, StringComparison.InvariantCultureIgnoreCase)))
			{
				this.languages.Add(new SelectableEntityViewModel<Language>(language) { IsSelected = true });
			}
			else
			{
				this.languages.Add(new SelectableEntityViewModel<Language>(language));
			}
		}

		private void OnAddItemClicked()
		{
			AddItemClicked?.Invoke(this, EventArgs.Empty);
		}

		private void OnEditItemClicked()
		{
			EditItemClicked?.Invoke(this, EventArgs.Empty);
		}

		private void OnDeleteItemClicked()
		{
			if (DeleteItemClicked != null)
			{
				DeleteItemClicked(this, EventArgs.Empty);
			}
		}

		private void OnPublishCatalogClicked(byte[] pdf)
		{
			PublishCatalogClicked?.Invoke(this, new GenericDataEventArgs<byte[]>(pdf));
		}


		private void OnPublishTabOpened()
		{
			PublishTabOpened?.Invoke(this, EventArgs.Empty);
		}

		private void LanguageCheckBox_Checked(object sender, RoutedEventArgs e)
		{
			if (LanguagesChanged != null)
			{
				// Sends the Ids of all currently selected languages as one array; nothing is
				// computed when no one listens.
				string[] languages = this.languages.Where(l => l.IsSelected).Select(l => l.Entity.Id).ToArray();
				this.LanguagesChanged(this, new DataEventArgs(languages));
			}
		}

		private void OnMoveItemClicked(MoveDirection direction)
		{
			if (MoveItemClicked != null)
			{
				var neighbour = GridViewHelper.GetMovableNeighbour(catalogItemGrid, direction);
				// When the helper finds no neighbour in that direction, the move is dropped and no
				// event is raised.
				if (neighbour != null)
				{
					MoveEventArgs args = new MoveEventArgs(neighbour, direction);
					// The selection is saved before the handler runs and restored afterwards. The
					// sort descriptor is cleared and re-added so the grid sorts again by Sort once
					// the handler has run.
					object selectedItem = this.catalogItemGrid.SelectedItem;
					MoveItemClicked(this, args);
					this.catalogItemGrid.SortDescriptors.Clear();
					this.catalogItemGrid.SortDescriptors.Add(new Telerik.Windows.Data.SortDescriptor { Member = "Sort" });
					this.catalogItemGrid.SelectedItem = selectedItem;
				}
			}
		}

		private void AddCatalogItemButton_Click(object sender, RoutedEventArgs e)
		{
			MenuItem sendingMenuItem = (MenuItem)sender;
			// The header of the clicked menu item is the CatalogItemType itself, because the
			// menu's items come from catalogItemTypes.
			CatalogItemType type = (CatalogItemType)sendingMenuItem.Header;
			this.SelectedCatalogItemType = type;
			this.OnAddItemClicked();
		}

		private async void PrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Validation errors, a catalog with no included items, or a refused paper-size warning
			// all end the method before the loading indicator appears.
			var validation = this.Catalog.Validate();
			if (!validation.IsValid)
			{
				Shell.DisplayValidationErrorMessages(validation);
				return;
			}

			var items = this.Catalog.Items.Where(ci => ci.IsInCatalog).ToArray();
			if (!items.Any())
			{
				Shell.Current.ShowError(Translator.Instance.Captions["noItemInCatalogError"]);
				return;
			}

			if (HasMultiplePaperSizes(items) && !IsUserOkWithMultiplePaperSizes())
			{
				return;
			}

			Shell.Current.ShowLoadingIndicator();

			// Languages and registrations are copied to arrays on the UI thread, so the background
			// task does not enumerate the bound collections.
			var selectedLanguages = this.SelectedLanguages.ToArray();
			var registrations = this.Catalog.Exhibition.Registrations.ToArray();

			// Report generation runs off the UI thread; the await resumes on the UI thread to hide
			// the indicator and open the preview window.
			var reportBook = await Task.Run(() => GenerateReportBook(items, selectedLanguages, registrations));

			Shell.Current.HideLoadingIndicator();

			new ReportWindow { Report = reportBook }.Show();
		}


		private async void PublishButton_Click(object sender, RoutedEventArgs e)
		{
			// Publishing needs at least one recipient; the checks after this match
			// PrintCommand_Executed.
			if (recipientCount == 0)
			{
				Shell.Current.ShowInformation(Translator.Instance.Captions["noRecipientsCatalogMessage"]);
				return;
			}

			var validation = this.Catalog.Validate();
			if (!validation.IsValid)
			{
				Shell.DisplayValidationErrorMessages(validation);
				return;
			}

			var items = this.Catalog.Items.Where(ci => ci.IsInCatalog).ToArray();
			if (!items.Any())
			{
				Shell.Current.ShowError(Translator.Instance.Captions["noItemInCatalogError"]);
				return;
			}

			if (HasMultiplePaperSizes(items) && !IsUserOkWithMultiplePaperSizes())
			{
				return;
			}

			Shell.Current.ShowLoadingIndicator();

			var selectedLanguages = this.SelectedLanguages.ToArray();
			var registrations = this.Catalog.Exhibition.Registrations.ToArray();

			var result = await Task.Run(() =>
			{
				var reportBook = GenerateReportBook(items, selectedLanguages, registrations);
				var processor = new ReportProcessor();
				// Renders the whole book as one PDF, passing an empty parameter table.
				return processor.RenderReport("PDF", new InstanceReportSource { ReportDocument = reportBook }, new System.Collections.Hashtable());
			});

			// On error the indicator is hidden here; on success it stays visible until
			// PublicationComplete is called.
			if (result.HasErrors)
			{
				Shell.Current.HideLoadingIndicator();
				Shell.Current.ShowError("Fehler beim Erstellen des Katalogs. Bitte klicken Sie auf \"Vorschau\" um die Fehler anzuzeigen.");
				return;
			}

			OnPublishCatalogClicked(result.DocumentBytes);
		}

		private void PrintItemButton_Click(object sender, RoutedEventArgs e)
		{
			var validation = this.Catalog.Validate();
			if (validation.IsValid)
			{
				// Previews the single item held in the button's Tag, using the currently selected
				// languages; this runs on the UI thread with no loading indicator.
				var itemToPrint = (CatalogItem)((Button)sender).Tag;
				var generator = new CatalogItemReportGenerator(this.Catalog.Exhibition.Registrations, this.SelectedLanguages.Select(l => l.Id).ToArray(), imageSource);
				itemToPrint.Accept(generator);
				new ReportWindow { Report = generator.LastGeneratedReport }.Show();
			}
			else
			{
				Shell.DisplayValidationErrorMessages(validation);
			}
		}

		private static bool HasMultiplePaperSizes(IEnumerable<CatalogItem> items)
		{
			// Blank paper sizes are ignored and the rest are compared without regard to case, so
			// "A4", "a4" and "" count as one size, while "A4" and "A3" count as two.
			var sizes = items.Where(ci => !String.IsNullOrWhiteSpace(ci.PaperSize)).Select(ci => ci.PaperSize).Distinct(StringComparer.InvariantCultureIgnoreCase).Count();
			return sizes > 1;
		}

		private void CatalogItemGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			GridViewHelper.HandleRowDoubleClick((DependencyObject)e.OriginalSource, this.editItemCommand);
		}

		private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged also bubbles up from nested selectors such as lists, so only events
			// raised by a TabControl itself are handled.
			if (!(e.Source is TabControl))
			{
				return;
			}

			if (!this.publishTabItem.IsSelected)
			{
				return;
			}

			this.OnPublishTabOpened();
		}

		public void PublicationComplete()
		{
			Shell.Current.HideLoadingIndicator();
		}

		/// <summary>
		/// Lazy query, so each read reflects the current check boxes.
		/// </summary>
		private IEnumerable<Language> SelectedLanguages
		{
			get
			{
				return this.languages.Where(l => l.IsSelected).Select(l => l.Entity);
			}
		}

		private ReportBook GenerateReportBook(IEnumerable<CatalogItem> catalogItems, IEnumerable<Language> languages, IEnumerable<Registration> registrations)
		{
			var reportBook = new ReportBook
			{
				DocumentName = Translator.Instance.Captions["catalog"]
			};

			// One generator is reused for all items. Each Accept leaves that item's report in
			// LastGeneratedReport, which is added to the book in item order before the next item
			// replaces it.
			var generator = new CatalogItemReportGenerator(registrations, languages.Select(l => l.Id).ToArray(), imageSource);
			foreach (var catalogItem in catalogItems)
			{
				catalogItem.Accept(generator);
				reportBook.ReportSources.Add(new InstanceReportSource { ReportDocument = generator.LastGeneratedReport });
			}

			return reportBook;
		}

		private static bool IsUserOkWithMultiplePaperSizes()
		{
			// Returns true only when the user answers Yes.
			return MessageBox.Show
				(
					Translator.Instance.Captions["printingWithDifferentPaperSizes"],
					Translator.Instance.Captions["printCatalog"],
					MessageBoxButton.YesNo,
					MessageBoxImage.Warning,
					MessageBoxResult.OK
				) == MessageBoxResult.Yes;
		}

		private void ViewCatalogPublicationHyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			this.ViewLastPublicationClicked?.Invoke(this, EventArgs.Empty);
			// Marks the navigation as handled so the hyperlink does not navigate by itself; the
			// subscriber opens the publication.
			e.Handled = true;
		}


		public void SetImageSource(IImageSource imageSource)
		{
			this.imageSource = imageSource;
		}
	}
}
