/*
 * Supplies a blank ranking-list column whose detail cell is an empty panel of the column's width.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Catalog
{
    /// <summary>
    /// Column to fill up to the text-at-left border.
    /// </summary>
    class EmptyColumn : RankingListColumn
    {
        public EmptyColumn()
        {
            DefaultColumnWidth = 4;
            Code = "emptyColumn";
        }

        /// <summary>
        /// A bare Panel holds no value or text. Only its width from GetWidth affects the layout.
        /// </summary>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var panel = new Telerik.Reporting.Panel();
            panel.Width = GetWidth(columnDefinition);
            return panel;
        }

        protected override Telerik.Reporting.Drawing.HorizontalAlign HeaderAlignment => Telerik.Reporting.Drawing.HorizontalAlign.Center;
    }
}
