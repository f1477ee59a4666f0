/*
 * Telerik report base class that gives derived reports Fonts.ReportFont through a protected
 * getter.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Reports
{
    public class KlexReport : Telerik.Reporting.Report
    {
        protected string GetFontToUse()
        {
            return Fonts.ReportFont;
        }
    }
}
