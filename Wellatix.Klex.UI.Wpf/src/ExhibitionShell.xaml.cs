namespace Wellatix.Klex.UI.Wpf
{
	using System.Windows.Controls;

	using Wellatix.Klex.Client;
	using Wellatix.Klex.Client.ExhibitionManagement;

	internal partial class ExhibitionShell : UserControl, IExhibitionShell
	{
		#region Fields

		private readonly NavigationAdapter navigationAdapter;

		#endregion

		#region Constructors and Destructors

		public ExhibitionShell()
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, which creates navigationControl; before that the
			// field is null.
			this.navigationAdapter = new NavigationAdapter(this.navigationControl);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Callers get the adapter, never the ItemsControl.
		/// </summary>
		public INavigationView NavigationView => this.navigationAdapter;

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object AnimalImageData => "images/tux.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object ExhibitionDataImageData => "images/house.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object RegistrationListImageData => "images/user.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object BoxListImageData => "images/package.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object RatingEntryImageData => "images/package_go.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object RankingListImageData => "images/medal_gold_1.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object ListProductionImageData => "images/page_white_text.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object CatalogProductionImageData => "images/report.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object StatisticsImageData => "images/chart_bar.png";

		/// <summary>
		///     Exposes imagedata to make it available for binding.
		/// </summary>
		public object ExhibitionMasterDataImageData => "images/chart_organisation.png";

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Replaces whatever view was shown before, so only one view is shown at a time. Passing
		/// null empties the area.
		/// </summary>
		public void ShowInContentArea(object view)
		{
			this.mainContentPresenter.Content = view;
		}

		/// <summary>
		/// Title shown above the content area. ShowInContentArea does not change it, so callers set
		/// both.
		/// </summary>
		public string ContentTitle
		{
			get { return this.contentTitleTextBox.Text; }
			set { this.contentTitleTextBox.Text = value; }
		}

		#endregion
	}
}
