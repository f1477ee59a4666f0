namespace Wellatix.Klex.Reports.Catalog
{
    using Wellatix.Klex.Entities.Exhibitions;

    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The rank column.
    /// </summary>
    internal class RankColumn : RankingListColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RankColumn"/> class.
        /// </summary>
        public RankColumn()
        {
            this.DefaultColumnWidth = 9;
            this.Code = "rankColumn";
        }

        /// <summary>
        /// Gets the detail item.
        /// </summary>
        /// <param name="report">
        /// The report.
        /// </param>
        /// <param name="columnDefinition">
        /// The column definition.
        /// </param>
        /// <returns>
        /// The <see cref="Telerik.Reporting.ReportItem"/>.
        /// </returns>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var textBox = new TextBox();
            textBox.Width = this.GetWidth(columnDefinition);
            // Rank is converted to text inside the report expression, so the cell shows the raw
            // number with no rank-specific formatting.
            textBox.Value = "=CStr(Fields.Rank)";
            // The detail cell is right-aligned while the header stays centred, so ranks of
            // different lengths line up on their last digit, for example 9 above 10.
            textBox.Style.TextAlign = HorizontalAlign.Right;

            return textBox;
        }

        /// <summary>
        /// Gets the header alignment.
        /// </summary>
        protected override HorizontalAlign HeaderAlignment => HorizontalAlign.Center;
    }
}
