/*
 * Builds the rating entry log from seven columns that fill exactly 15.92 cm and read plain fields
 * of each item, such as Unit, Breed and Judgement, rather than nested entities. It passes two
 * title expressions, so the report header is 0.8 × 2 + 0.4 = 2.0 cm high, with the title at 16 pt
 * on top and the exhibition name at 13 pt 0.8 cm below. The label properties read and write report
 * parameters by name.
 */
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Log of the rating entry: one row per animal rated, with the values the caller gives.
    /// </summary>
    public class RatingEntryLog : ListReport
    {
        public RatingEntryLog()
        {
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string NumberShortLabel
        {
            get { return ReportParameters["NumberShortLabel"].Value.ToString(); }
            set { ReportParameters["NumberShortLabel"].Value = value; }
        }

        /// <summary>
        /// StandardLabel is no column label, so ListLayout.Initialize does not register it;
        /// InitializeComponent adds it with AddParameters so this property has a parameter to
        /// reach.
        /// </summary>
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

        public string ColorLabel
        {
            get { return ReportParameters["ColorLabel"].Value.ToString(); }
            set { ReportParameters["ColorLabel"].Value = value; }
        }

        public string StatusLabel
        {
            get { return ReportParameters["StatusLabel"].Value.ToString(); }
            set { ReportParameters["StatusLabel"].Value = value; }
        }

        public string GenderLabel
        {
            get { return ReportParameters["GenderLabel"].Value.ToString(); }
            set { ReportParameters["GenderLabel"].Value = value; }
        }

        public string RatingLabel
        {
            get { return ReportParameters["RatingLabel"].Value.ToString(); }
            set { ReportParameters["RatingLabel"].Value = value; }
        }







        /// <summary>
        /// Printed as the second title line; like StandardLabel it is registered by the
        /// AddParameters call, not by Initialize.
        /// </summary>
        public string ExhibitionLabel
        {
            get { return ReportParameters["ExhibitionLabel"].Value.ToString(); }
            set { ReportParameters["ExhibitionLabel"].Value = value; }
        }

        #endregion

        /// <summary>
        /// The exhibition is named below the title. The items carry no standard, so StandardLabel
        /// heads no column.
        /// </summary>
        private void InitializeComponent()
        {
            ListLayout.Initialize(this, "RatingEntryLog", new[] { "=Parameters.TitleLabel", "=Parameters.ExhibitionLabel" },
                new ListColumn("NumberShortLabel", "=Fields.Number", 1.3, HorizontalAlign.Right),
                new ListColumn("UnitLabel", "=Fields.Unit", 2.5),
                new ListColumn("BreedLabel", "=Fields.Breed", 3.3),
                new ListColumn("ColorLabel", "=Fields.Color", 3.0),
                new ListColumn("GenderLabel", "=Fields.Gender", 1.3),
                new ListColumn("StatusLabel", "=Fields.Status", 2.5),
                new ListColumn("RatingLabel", "=Fields.Judgement", 2.02, HorizontalAlign.Right));
            ListLayout.AddParameters(this, "StandardLabel", "ExhibitionLabel");
        }
    }
}
