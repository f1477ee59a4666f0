/*
 * Label field with code streetAndNumberShort; it prints the registration individual's Address1 on
 * one line.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class StreetField : LabelReportField
    {
        public override string Code => "streetAndNumberShort";
        
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Fields.Registration.Individual.Address1";
            return textBox;
        }
    }
}
