/*
 * Adds a ranking-list column, default width 34, that prints the registration's breed size label.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Catalog
{
    class BreedSizeColumn : RankingListColumn
    {
        internal BreedSizeColumn()
        {
            DefaultColumnWidth = 34;
            Code = "breedSizeColumn";
        }
    
        /// <summary>
        /// The expression passes the LanguageList parameter and the breed size NameCaptions to
        /// GetLabel. No alignment is set, so the text box keeps its default.
        /// </summary>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var innerTextBox = new Telerik.Reporting.TextBox();
            innerTextBox.Width = GetWidth(columnDefinition);
            innerTextBox.Value =
                "=GetLabel(Parameters.LanguageList, Fields.Registration.BreedSize.NameCaptions)";
            return innerTextBox;
        }

    }
}
