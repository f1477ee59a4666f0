/*
 * Label field with code unit; it prints the name of the registration's Unit on one line.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class UnitField : LabelReportField
    {
        public override string Code => "unit";
        
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Fields.Registration.Unit.Name";
            return textBox;
        }
    }
}
