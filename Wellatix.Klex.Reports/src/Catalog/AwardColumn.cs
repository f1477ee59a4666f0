/*
 * Defines the awards column: default width 15, code "awardColumn", and a left-aligned text box
 * bound to the Awards field, with its width taken from the column definition through GetWidth.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class AwardColumn : RankingListColumn
    {
        internal AwardColumn()
        {
            DefaultColumnWidth = 15;
            Code = "awardColumn";
    }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            return new TextBox
            {
                Width = GetWidth(columnDefinition), Value = "=Fields.Awards", Style = {TextAlign = HorizontalAlign.Left}
            };
        }
    }
}
