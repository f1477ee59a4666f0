/*
 * Builds the list of boxes as a ListReport: InitializeComponent hands seven columns to
 * ListLayout.Initialize, which lays out the page and registers each column's label as a report
 * parameter, and the label properties then read and write those parameters by name. The box list
 * given to the constructor becomes the data source, so the detail row repeats once per box. The
 * column widths add up to 15.9 cm, within the 15.92 cm body width.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Wellatix.Klex.Entities;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// List of the boxes: one row per box, in the order of the list it is given.
    /// </summary>
    public class BoxList : ListReport
    {
        public BoxList(List<Box> boxes)
        {
            // Must run before the font line: ListLayout.Initialize sets the report font to Lucida
            // Sans Unicode, and GetFontToUse then overrides it.
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
            DataSource = boxes;
        }

        #region link to parameters

        /// <summary>
        /// Reads and writes the NumberShortLabel parameter, which heads the number column; the
        /// other label properties below follow the same pattern for their own column.
        /// </summary>
        public string NumberShortLabel
        {
            get { return ReportParameters["NumberShortLabel"].Value.ToString(); }
            set { ReportParameters["NumberShortLabel"].Value = value; }
        }

        public string RegistrationShortLabel
        {
            get { return ReportParameters["RegistrationShortLabel"].Value.ToString(); }
            set { ReportParameters["RegistrationShortLabel"].Value = value; }
        }

        public string UnitLabel
        {
            get { return ReportParameters["UnitLabel"].Value.ToString(); }
            set { ReportParameters["UnitLabel"].Value = value; }
        }

        public string BreedLabel
        {
            get { return ReportParameters["BreedLabel"].Value.ToString(); }
            set { ReportParameters["BreedLabel"].Value = value; }
        }

        public string ColorLabel
        {
            get { return ReportParameters["ColorLabel"].Value.ToString(); }
            set { ReportParameters["ColorLabel"].Value = value; }
        }

        public string JudgeLabel
        {
            get { return ReportParameters["JudgeLabel"].Value.ToString(); }
            set { ReportParameters["JudgeLabel"].Value = value; }
        }

        public string RatedLabel
        {
            get { return ReportParameters["RatedLabel"].Value.ToString(); }
            set { ReportParameters["RatedLabel"].Value = value; }
        }




        #endregion

        /// <summary>
        /// A rated box is marked with an "x".
        /// </summary>
        private void InitializeComponent()
        {
            ListLayout.Initialize(this, "BoxList",
                new ListColumn("NumberShortLabel", "=Fields.Number", 1.3, HorizontalAlign.Right),
                new ListColumn("RegistrationShortLabel", "=Fields.Registration.Number", 1.5, HorizontalAlign.Right),
                new ListColumn("UnitLabel", "=Fields.Registration.Unit.Name", 2.6),
                new ListColumn("BreedLabel", "=Fields.Registration.Breed.Name", 3.4),
                new ListColumn("ColorLabel", "=Fields.ColorName", 3.0),
                new ListColumn("JudgeLabel", "=Fields.Judge.FullName", 3.0),
                new ListColumn("RatedLabel", "=IIf(Fields.IsRated, \"x\", \"\")", 1.1, HorizontalAlign.Center));
        }
    }
}
