/*
 * Label field that prints the ExhibitionName parameter, which LabelReport.ExhibitionName sets.
 * Rows whose Id is 0 get an empty string instead.
 */
using Telerik.Reporting;

namespace Wellatix.Klex.Reports.Labels
{
    class ExhibitionNameField : LabelReportField
    {
        public override string Code => "exhibitionName";
        internal override ReportItem GetReportItem(Report report)
        {
            var textBox = CreateTextBox();
            textBox.Value = "=IIf(Fields.Id <> 0, Parameters.ExhibitionName, \"\")";
            return textBox;
        }
    }
}
