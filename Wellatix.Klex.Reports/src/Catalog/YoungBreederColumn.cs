#region Using directives

using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

#endregion

namespace Wellatix.Klex.Reports.Catalog
{
	/// <summary>
	/// Column that marks exhibitors who are individual young breeders.
	/// </summary>
	internal class YoungBreederColumn : RankingListColumn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="YoungBreederColumn"/> class.
		/// </summary>
		internal YoungBreederColumn()
		{
			// Narrow default width, since the cell only holds a short mark.
			this.DefaultColumnWidth = 7;
			this.Code = "youngBreederColumn";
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

			// The mark text comes from the report's YoungBreederList and is baked into the
			// expression as a literal; rows for exhibitors that are not individual young breeders
			// show an empty string.
			textBox.Value =
				@"=iif(Fields.Registration.Exhibitor.IsIndividualYoungBreeder, """ + report.YoungBreederList + @""", """")";

			textBox.Style.TextAlign = HorizontalAlign.Center;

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
