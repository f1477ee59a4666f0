/*
 * Adds a ranking-list column that prints each registration's age class as centered text under a
 * centered header.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Catalog
{
    class AgeClassColumn : RankingListColumn
    {
        internal AgeClassColumn()
        {
            DefaultColumnWidth = 12;
            Code = "ageClass";
        }

        /// <summary>
        /// Builds one detail text box per row. Its expression passes the LanguageList parameter and
        /// the age class Names to RankingList.GetLabel, so the label is resolved for each row at
        /// render time; the width comes from GetWidth for this definition.
        /// </summary>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var innerTextBox = new Telerik.Reporting.TextBox();
            innerTextBox.Width = GetWidth(columnDefinition);
            innerTextBox.Value =
                "=Wellatix.Klex.Reports.Catalog.RankingList.GetLabel(Parameters.LanguageList, Fields.Registration.AgeClass.Names)";
            innerTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            return innerTextBox;
        }

        protected override Telerik.Reporting.Drawing.HorizontalAlign HeaderAlignment => Telerik.Reporting.Drawing.HorizontalAlign.Center;
    }
}
