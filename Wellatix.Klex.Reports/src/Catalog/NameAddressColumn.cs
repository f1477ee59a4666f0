/*
 * Builds a name-and-address column as a panel of three text boxes stacked at 0, 1 and 2 mm, each
 * the full column width. They hold the exhibitor individual's reversed full name, first address
 * line, and zip code and city. The last line joins the zip code and city with a space through
 * ReportFunctions.JoinNonNullOrEmpty.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class NameAddressColumn : RankingListColumn
    {
        internal NameAddressColumn()
        {
            DefaultColumnWidth = 45;
            Code = "nameAddressColumn";
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var nameTextBox = new TextBox
            {
                Value = "=Fields.Registration.Exhibitor.Individual.FullNameReversed",
                Width = GetWidth(columnDefinition),
                Height = Unit.Mm(1)
            };
            var address1TextBox = new TextBox
            {
                Value = "=Fields.Registration.Exhibitor.Individual.Address1",
                Width = GetWidth(columnDefinition),
                Height = Unit.Mm(1), Top = Unit.Mm(1)
            };
            // Zip code and city go through JoinNonNullOrEmpty with a single-space separator rather
            // than plain concatenation.
            var zipCityTextBox = new TextBox
            {
                Value =
                    "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\" \", Fields.Registration.Exhibitor.Individual.ZipCode, Fields.Registration.Exhibitor.Individual.City)",
                Width = GetWidth(columnDefinition),
                Height = Unit.Mm(1),
                Top = Unit.Mm(2)
            };

            var panel = new Panel
            {
                Width = GetWidth(columnDefinition)
            };
            panel.Items.Add(nameTextBox);
            panel.Items.Add(address1TextBox);
            panel.Items.Add(zipCityTextBox);
            return panel;
        }
    }
}
