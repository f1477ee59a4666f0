/*
 * Label field with code postalCodeShortAndCity; it prints the registration individual's zip code
 * and city, joined with a space by JoinNonNullOrEmpty, in one unwrapped text box.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class ZipCodeCityField : LabelReportField
    {
        public override string Code => "postalCodeShortAndCity";
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value =
                "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\" \", Fields.Registration.Individual.ZipCode, Fields.Registration.Individual.City)";
            return textBox;
        }
    }
}
