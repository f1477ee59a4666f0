/*
 * Adds a ranking-list column, default width 80, that prints a reversed full name followed by zip
 * code and city in one text box, headed by the nameCityColumnHeader caption.
 */
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Catalog
{
    class NameCityWideColumn : RankingListColumn
    {
        internal NameCityWideColumn()
        {
            DefaultColumnWidth = 80;
            base.Code = "nameCityWideColumn";
        }

        /// <summary>
        /// The inner call joins the exhibitor's zip code and city with a space. The outer call
        /// joins the registration's individual's reversed full name and that result with a comma
        /// and a space.
        /// </summary>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var innerTextBox = new Telerik.Reporting.TextBox
            {
                Value =
                    "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\", \", Fields.Registration.Individual.FullNameReversed, Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\" \", Fields.Registration.Exhibitor.Individual.ZipCode, Fields.Registration.Exhibitor.Individual.City))"
            };
            innerTextBox.Width = GetWidth(columnDefinition);
            innerTextBox.Height = Telerik.Reporting.Drawing.Unit.Mm(1);
            return innerTextBox;
        }

        /// <summary>
        /// The caption key is fixed and does not depend on the column definition.
        /// </summary>
        public override string GetHeaderCaptionKey(RankingListColumnDefinition columnDefinition)
        {
            return "nameCityColumnHeader";
        }
    }
}
