#region Using directives

using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Entities;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System;

#endregion

namespace Wellatix.Klex.Reports.Catalog
{
	/// <summary>
	/// Column with a rating value of a registration.
	/// </summary>
	internal class RatingColumn : RankingListColumn
	{
        string propertyToShow;

        string code;

        /// <summary>
        /// Initializes a new instance of the <see cref="RatingColumn"/> class.
        /// </summary>
        public RatingColumn(string propertyToShow,  string code)
        {
            // Both arguments are built into the column, so a null is rejected here rather than
            // producing a broken expression or code later.
            if (propertyToShow == null)
            {
                throw new ArgumentNullException(nameof(propertyToShow));
            }

            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }

            this.propertyToShow = propertyToShow;
            this.code = code;
            this.DefaultColumnWidth = 12;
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

			// propertyToShow is inserted verbatim after "Fields.", so it must be a field path
			// valid in the report data, such as a property of the row object.
			textBox.Value =
                $"=CStr(Fields.{propertyToShow})";

			// Right alignment keeps the numbers lined up by their last digit.
			textBox.Style.TextAlign = HorizontalAlign.Right;
			textBox.Width = this.GetWidth(columnDefinition);

			return textBox;
		}

        /// <summary>
        /// Code is overridden to return the value given to the constructor, so one class can serve
        /// several rating columns that are told apart by their codes.
        /// </summary>
        public override string Code
        {
            get
            {
                return this.code;
            }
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
