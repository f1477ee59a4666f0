/*
 * Edits an organization ranking list catalog item. Assigning Entity fills the list box with the
 * organization competitions of the item's exhibition. RankingListColumnViewModel wraps a ranking
 * list column so that it displays its translated caption.
 */
using System.Linq;
using System.Windows.Controls;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;

namespace Wellatix.Klex.UI.Wpf.Catalog
{
	internal class RankingListColumnViewModel
	{
		public RankingListColumnViewModel(RankingListColumn column)
		{
			// A null column is rejected at construction, so Name can always read Column.Code.
			if (column == null)
			{
				throw new System.ArgumentNullException(nameof(column));
			}

			this.Column = column;
		}

		public RankingListColumn Column { get; set; }
		public string Name
		{
            get
			{
				// The column code is the key into the translated captions; ToString returns this,
				// so controls that show the object display the caption.
				return Common.Translator.Instance.Captions[this.Column.Code];
			}
		}

		public override string ToString()
		{
			return this.Name;
		}
	}

	/// <summary>
	/// Interaction logic for OrganizationRankingListDetail.xaml
	/// </summary>
	public partial class OrganizationRankingListDetail : UserControl, IOrganizationRankingListEditView
	{
		private OrganizationRankingListCatalogItem entity;

		public OrganizationRankingListDetail()
		{
			InitializeComponent();
		}

		public OrganizationRankingListCatalogItem Entity
		{
			get
			{
				return this.entity;
			}
			set
			{
				this.entity = value;
				// Setting null clears the field but leaves the list box showing its previous
				// items.
				if (this.entity != null)
				{
					this.listBox.ItemsSource = this.entity.Catalog.Exhibition.Competitions.OfType<OrganizationCompetition>();
				}
			}
		}
	}
}
