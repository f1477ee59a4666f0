/*
 * Label field with code breed; it prints the registration's breed name in one unwrapped text box.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class BreedField : LabelReportField
    {
        public override string Code => "breed";
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Fields.Registration.Breed.Name";
            return textBox;
        }
    }
}
