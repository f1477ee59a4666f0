/*
 * Label field with code name; it prints the registration individual's reversed full name on one
 * line.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class NameField : LabelReportField
    {
        public override string Code => "name";

        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Fields.Registration.Individual.FullNameReversed";
            return textBox;
        }
    }
}
