/*
 * Adds a narrow ranking-list column, default width 10, that prints the row's Winners field.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Catalog
{
    class WinnerColumn : RankingListColumn
    {
        internal WinnerColumn()
        {
            DefaultColumnWidth = 10;
            Code = "winnerColumn";
        }

        /// <summary>
        /// Binds the raw Winners field with no label lookup and aligns it left. Header alignment is
        /// not overridden here.
        /// </summary>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var innerTextBox = new Telerik.Reporting.TextBox();
            innerTextBox.Width = GetWidth(columnDefinition);
            innerTextBox.Value = "=Fields.Winners";
            innerTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            return innerTextBox;
        }
    }
}
