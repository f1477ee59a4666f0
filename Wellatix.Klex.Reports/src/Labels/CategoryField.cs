/*
 * Label field with code category; it prints the registration's Category value in one unwrapped
 * text box.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class CategoryField : LabelReportField
    {
        public override string Code => "category";
        
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Fields.Registration.Category";
            return textBox;
        }
    }
}
