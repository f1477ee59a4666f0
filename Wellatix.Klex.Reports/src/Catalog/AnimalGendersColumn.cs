/*
 * Adds a ranking-list column for each registration's animal genders. The detail cell is one text
 * box bound to Registration.AnimalGenders, sized by GetWidth from the column definition, with a
 * default width of 10.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class AnimalGendersColumn : RankingListColumn
    {
        internal AnimalGendersColumn()
        {
            // The default width is only a fallback; GetWidth takes the definition's width.
            DefaultColumnWidth = 10;
            Code = "animalGendersColumn";
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            return new TextBox
            {
                Width = GetWidth(columnDefinition), Value = "=Fields.Registration.AnimalGenders"
            };
        }
    }
}
