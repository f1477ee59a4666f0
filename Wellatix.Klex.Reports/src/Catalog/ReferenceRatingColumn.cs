#region Using directives

using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

#endregion

namespace Wellatix.Klex.Reports.Catalog
{
	/// <summary>
	/// Column with the reference rating of a registration's node.
	/// </summary>
	internal class ReferenceRatingColumn : RankingListColumn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceRatingColumn"/> class.
		/// </summary>
		internal ReferenceRatingColumn()
		{
			this.DefaultColumnWidth = 10;
			this.Code = "referenceRatingColumn";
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

			// The rating comes from the registration's node, so every registration on the same
			// node shows the same value.
			textBox.Value = @"=Fields.Registration.Node.ReferenceRating";

			textBox.Style.TextAlign = HorizontalAlign.Right;
            // Shows one decimal place, so a rating of 94 appears as 94.0.
            textBox.Format = "{0:N1}";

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
	}
}
