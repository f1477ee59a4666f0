/*
 * Label field with code breedColor; it prints the result of CombineBreedAndColor, called with a
 * space and the registration's Node.
 */
namespace Wellatix.Klex.Reports.Labels
{
    class BreedColorField : LabelReportField
    {
        public override string Code => "breedColor";
        internal override Telerik.Reporting.ReportItem GetReportItem(Telerik.Reporting.Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=Wellatix.Klex.Reports.ReportFunctions.CombineBreedAndColor(\" \", Fields.Registration.Node)";
            return textBox;
        }
    }
}
