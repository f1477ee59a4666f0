/*
 * Label field with code boxNumber; it prints the row's Number field in one unwrapped text box.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class BoxNumberField : LabelReportField
    {
        public override string Code => "boxNumber";
        
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Fields.Number";
            return textBox;
        }
    }
}
