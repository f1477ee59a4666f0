/*
 * Provides the breed column with a default width of 34. Its text box passes the LanguageList
 * report parameter and the breed's NameCaptions to the report's GetLabel function.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class BreedColumn : RankingListColumn
    {
        internal BreedColumn()
        {
            DefaultColumnWidth = 34;
            Code = "breedColumn";
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            return new TextBox
            {
                Width = GetWidth(columnDefinition),
                Value = "=GetLabel(Parameters.LanguageList, Fields.Registration.Breed.NameCaptions)"
            };
        }
    }
}
