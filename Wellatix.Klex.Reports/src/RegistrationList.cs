/*
 * Builds the registration list from seven columns, 15.9 cm in all, each drawn from a
 * Registration's own fields or its individual and unit, with the organizations passed through
 * ReportFunctions.GetOrganizationList. ListLayout.Initialize registers each column's label as a
 * report parameter, and the label properties read and write those parameters by name.
 */
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// List of the registrations: one row per Registration.
    /// </summary>
    public class RegistrationList : ListReport
    {
        public RegistrationList()
        {
            InitializeComponent();
            // Follows InitializeComponent, because ListLayout.Initialize sets a fixed font that
            // this line must replace.
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string NumberShortLabel
        {
            get { return ReportParameters["NumberShortLabel"].Value.ToString(); }
            set { ReportParameters["NumberShortLabel"].Value = value; }
        }

        public string OrganizationLabel
        {
            get { return ReportParameters["OrganizationLabel"].Value.ToString(); }
            set { ReportParameters["OrganizationLabel"].Value = value; }
        }

        /// <summary>
        /// Heads the 3.4 cm column of the individual's FullNameReversed, the widest after the 3.6
        /// cm breed column.
        /// </summary>
        public string NameLabel
        {
            get { return ReportParameters["NameLabel"].Value.ToString(); }
            set { ReportParameters["NameLabel"].Value = value; }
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
        /// Heads the right-aligned BoxCount column, the last of the row.
        /// </summary>
        public string BoxesLabel
        {
            get { return ReportParameters["BoxesLabel"].Value.ToString(); }
            set { ReportParameters["BoxesLabel"].Value = value; }
        }

        #endregion

        /// <summary>
        /// The boxes column is the number of boxes the registration needs, its additional box included.
        /// </summary>
        private void InitializeComponent()
        {
            ListLayout.Initialize(this, "RegistrationList",
                new ListColumn("NumberShortLabel", "=Fields.Number", 1.2, HorizontalAlign.Right),
                new ListColumn("OrganizationLabel", "=Wellatix.Klex.Reports.ReportFunctions.GetOrganizationList(Fields.Individual.Organizations)", 2.0),
                new ListColumn("NameLabel", "=Fields.Individual.FullNameReversed", 3.4),
                new ListColumn("StandardLabel", "=Fields.Unit.Standard.Name", 2.0),
                new ListColumn("UnitLabel", "=Fields.Unit.Name", 2.0),
                new ListColumn("BreedLabel", "=Fields.BreedAndColorName", 3.6),
                new ListColumn("BoxesLabel", "=Fields.BoxCount", 1.7, HorizontalAlign.Right));
        }
    }
}
