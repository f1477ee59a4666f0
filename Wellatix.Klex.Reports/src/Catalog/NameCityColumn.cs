/*
 * Builds a two-line column: the registration individual's reversed full name, then zip code and
 * city at 1 mm below. Both sit in a panel of the column's width. Zip code and city are joined with
 * +, so the space is added even when either part is empty.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class NameCityColumn : RankingListColumn
    {
        internal NameCityColumn()
        {
            DefaultColumnWidth = 45;
            Code = "nameCityColumn";
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var nameTextBox = new TextBox
            {
                Value = "=Fields.Registration.Individual.FullNameReversed",
                Width = GetWidth(columnDefinition),
                Height = Unit.Mm(1)
            };
            var cityTextBox = new TextBox
            {
                Value = "=Fields.Registration.Individual.ZipCode + \" \" + Fields.Registration.Individual.City",
                Width = GetWidth(columnDefinition),
                Height = Unit.Mm(1),
                Top = Unit.Mm(1)
            };

            var panel = new Panel
            {
                Width = GetWidth(columnDefinition)
            };
            panel.Items.Add(nameTextBox);
            panel.Items.Add(cityTextBox);
            return panel;
        }
    }
}
