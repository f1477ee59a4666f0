/*
 * A settings dialog that loads stored user settings into its controls and writes them back. The
 * constructor fills the check boxes and the font list from Settings.Default. The save command
 * raises SaveClicked, copies the controls back, persists them and updates Common.Fonts.ReportFont.
 * The window closes after the command in every case.
 */
namespace Wellatix.Klex.UI.Wpf
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;

	using Wellatix.Klex.Client;
	using Wellatix.Klex.Common;
	using Wellatix.Klex.UI.Wpf.Properties;

	/// <summary>
	///     Interaction logic for Configuration.xaml
	/// </summary>
	public partial class Configuration : Window, IConfigurationView
	{
		#region Private Fields

		private readonly LanguageMenuAdapter languageMenuAdapter;

		#endregion

		#region Constructors and Destructors

		public Configuration()
		{
			this.InitializeComponent();
			this.languageMenuAdapter = new LanguageMenuAdapter(this.languageMenu);

			var settings = Settings.Default;
			this.openPreviousExhibitionCheckBox.IsChecked = settings.MustOpenPreviousExhibition;
			this.isSwissChampionVisibleCheckBox.IsChecked = settings.IsSwissChampionVisible;
			PopulateFontComboBox();
		}

		#endregion

		#region Public Events

		public event EventHandler SaveClicked;

		#endregion

		#region Public Properties

		public ILanguageMenu LanguageMenu => this.languageMenuAdapter;

		#endregion

		#region Methods

		private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Settings are written only when SaveClicked has at least one handler; with none, the
			// command just closes the window.
			if (SaveClicked != null)
			{
				SaveClicked(this, EventArgs.Empty);
				var settings = Settings.Default;
				settings.Culture = ((ILanguageMenuItem) this.languageMenu.SelectedItem).Culture.ToString();
				// If the combo box holds no FontFamily, the stored font name stays unchanged.
				settings.ReportFont = (this.fontComboBox.SelectedItem as System.Drawing.FontFamily)?.Name ?? settings.ReportFont;
				// An indeterminate (null) check state is saved as false.
				settings.MustOpenPreviousExhibition = this.openPreviousExhibitionCheckBox.IsChecked.GetValueOrDefault();
				settings.IsSwissChampionVisible = this.isSwissChampionVisibleCheckBox.IsChecked.GetValueOrDefault();
				settings.Save();
				// Set after Save so the shared report font matches the persisted value.
				Common.Fonts.ReportFont = settings.ReportFont;
			}

			this.Close();
		}

		private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			Shell.Current.ShowHelp("1350");
		}

		private void PopulateFontComboBox()
		{
			var fonts = new System.Drawing.Text.InstalledFontCollection();
			// Only families offering both regular and bold styles are listed.
			fontComboBox.ItemsSource = fonts.Families.Where(f => f.IsStyleAvailable(System.Drawing.FontStyle.Regular) && f.IsStyleAvailable(System.Drawing.FontStyle.Bold));
			var fontName = Settings.Default.ReportFont;
			var currentFontFamily = fonts.Families.FirstOrDefault(f => string.Equals(f.Name, fontName, StringComparison.InvariantCultureIgnoreCase));
			// With no case-insensitive name match nothing is selected, and saving then keeps the
			// stored font.
			if (currentFontFamily != null)
			{
				fontComboBox.SelectedItem = currentFontFamily;
			}
		}

		#endregion
	}
}
