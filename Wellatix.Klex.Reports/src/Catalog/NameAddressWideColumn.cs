/*
 * Adds a wide ranking-list column that prints the exhibitor's reversed full name, first address
 * line, and zip code with city in one text box, headed by the nameAddressColumnHeader caption.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Catalog
{
    class NameAddressWideColumn : RankingListColumn
    {
        internal NameAddressWideColumn()
        {
            DefaultColumnWidth = 90;
            Code = "nameAddressWideColumn";
        }

        /// <summary>
        /// There are two nested JoinNonNullOrEmpty calls. The inner call joins zip code and city
        /// with a space, and the outer call joins name, Address1 and that result with a comma and a
        /// space.
        /// </summary>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var innerTextBox = new Telerik.Reporting.TextBox
            {
                Value =
                    "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\", \",Fields.Registration.Exhibitor.Individual.FullNameReversed, Fields.Registration.Exhibitor.Individual.Address1, Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\" \", Fields.Registration.Exhibitor.Individual.ZipCode, Fields.Registration.Exhibitor.Individual.City))"
            };
            innerTextBox.Width = GetWidth(columnDefinition);
            innerTextBox.Height = Telerik.Reporting.Drawing.Unit.Mm(1);
            return innerTextBox;
        }

        /// <summary>
        /// Returns a fixed caption key, whatever definition is passed in.
        /// </summary>
        public override string GetHeaderCaptionKey(RankingListColumnDefinition columnDefinition)
        {
            return "nameAddressColumnHeader";
        }
    }
}
