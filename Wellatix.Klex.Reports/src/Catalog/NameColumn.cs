/*
 * Defines the plain name column: default width 30, code "nameColumn", and a single text box
 * showing the registration individual's reversed full name at the width GetWidth gives.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class NameColumn : RankingListColumn
    {
        internal NameColumn()
        {
            DefaultColumnWidth = 30;
            Code = "nameColumn";
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            return new TextBox
            {
                Width = GetWidth(columnDefinition), Value = "=Fields.Registration.Individual.FullNameReversed"
            };
        }
    }
}
