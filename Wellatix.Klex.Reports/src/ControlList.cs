/*
 * Builds the arrival control list from six columns that together take 15.9 cm of the 15.92 cm body
 * width; each row shows the animal's box number, registration number, standard, unit and breed
 * with color. The label properties read and write the report parameters that ListLayout.Initialize
 * registers from the column labels.
 */
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Arrival control list: one row per Animal.
    /// </summary>
    public class ControlList : ListReport
    {
        public ControlList()
        {
            // Runs before the font is set, since ListLayout.Initialize sets its own fixed font,
            // which GetFontToUse then replaces.
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string BoxNumberLabel
        {
            get { return ReportParameters["BoxNumberLabel"].Value.ToString(); }
            set { ReportParameters["BoxNumberLabel"].Value = value; }
        }

        public string RegistrationShortLabel
        {
            get { return ReportParameters["RegistrationShortLabel"].Value.ToString(); }
            set { ReportParameters["RegistrationShortLabel"].Value = value; }
        }

        public string StandardLabel
        {
            get { return ReportParameters["StandardLabel"].Value.ToString(); }
            set { ReportParameters["StandardLabel"].Value = value; }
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

        /// <summary>
        /// Heads the widest column, 4.5 cm, whose cells have an empty expression and so print
        /// nothing.
        /// </summary>
        public string WeightLabel
        {
            get { return ReportParameters["WeightLabel"].Value.ToString(); }
            set { ReportParameters["WeightLabel"].Value = value; }
        }




        #endregion

        /// <summary>
        /// The weight and comment column stays empty, to be filled in by hand on arrival.
        /// </summary>
        private void InitializeComponent()
        {
            ListLayout.Initialize(this, "ControlList",
                new ListColumn("BoxNumberLabel", "=Fields.Box.Number", 1.3, HorizontalAlign.Right),
                new ListColumn("RegistrationShortLabel", "=Fields.Box.Registration.Number", 1.5, HorizontalAlign.Right),
                new ListColumn("StandardLabel", "=Fields.Box.Registration.Unit.Standard.Name", 2.2),
                new ListColumn("UnitLabel", "=Fields.Box.Registration.Unit.Name", 2.2),
                new ListColumn("BreedLabel", "=Fields.BreedAndColor", 4.2),
                new ListColumn("WeightLabel", "", 4.5));
        }
    }
}
