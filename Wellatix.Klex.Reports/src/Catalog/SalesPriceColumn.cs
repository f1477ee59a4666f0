#region Using directives

using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Entities;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

#endregion

namespace Wellatix.Klex.Reports.Catalog
{
	/// <summary>
	/// Column with the sales price of a registration with a single animal.
	/// </summary>
	internal class SalesPriceColumn : RankingListColumn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SalesPriceColumn"/> class.
		/// </summary>
		internal SalesPriceColumn()
		{
			this.DefaultColumnWidth = 14;
			this.Code = "salesPriceColumn";
		}

		/// <summary>
		/// Gets the detail item for a column.
		/// </summary>
		/// <param name="report">The report for which to get the items.</param>
		/// <param name="columnDefinition">The definition of this columns for the report.</param>
		/// <returns>
		/// A <see cref="ReportItem" /> to put in the details section.
		/// </returns>
		internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
		{
			TextBox textBox = new TextBox();
			textBox.Width = this.GetWidth(columnDefinition);

			// GetSalesPriceIfSingleAnimal is called by its full name from the report formula, so
			// it must stay public and static under this name; the result is formatted with two
			// decimals, as in 25.00.
			textBox.Value = @"=Format(""{0:N2}"", Wellatix.Klex.Reports.Catalog.SalesPriceColumn.GetSalesPriceIfSingleAnimal(Fields.Registration))";
			textBox.Style.TextAlign = HorizontalAlign.Right;

			return textBox;
		}

		/// <summary>
		/// Gets the alignment of the header. This does not affect the individual cells, which must 
		/// be configured individually.
		/// </summary>
		protected override HorizontalAlign HeaderAlignment
		{
			get { return HorizontalAlign.Center; }
		}

		/// <summary>
		/// Gets a registration's sales price if it only registered one animal.
		/// </summary>
		/// <param name="registration">The registration to get the sales price for.</param>
		/// <returns>The sales price.</returns>
		public static double? GetSalesPriceIfSingleAnimal(Registration registration)
		{
			// Only a unit with exactly one animal has an unambiguous price; for any other count
			// the cell gets null.
			if (registration.Unit.AnimalCount == 1)
			{
				// Assumes a single-animal unit has at least one box whose first animal is that
				// animal.
				return registration.Boxes[0].Animals[0].SalesPrice;
			}

			return null;
		}
	}
}
