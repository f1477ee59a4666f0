using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// List of the registrations: one row per Registration.
    /// </summary>
    public class RegistrationList : KlexReport
    {
        public RegistrationList()
        {
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string TitleLabel
        {
            get { return ReportParameters["TitleLabel"].Value.ToString(); }
            set { ReportParameters["TitleLabel"].Value = value; }
        }

        public string HeaderTitleLabel
        {
            get { return ReportParameters["HeaderTitleLabel"].Value.ToString(); }
            set { ReportParameters["HeaderTitleLabel"].Value = value; }
        }

        public string SmallAnimalSwiss
        {
            get { return ReportParameters["SmallAnimalSwiss"].Value.ToString(); }
            set { ReportParameters["SmallAnimalSwiss"].Value = value; }
        }

        public string DateLabel
        {
            get { return ReportParameters["DateLabel"].Value.ToString(); }
            set { ReportParameters["DateLabel"].Value = value; }
        }

        public string PageLabel
        {
            get { return ReportParameters["PageLabel"].Value.ToString(); }
            set { ReportParameters["PageLabel"].Value = value; }
        }

        public string FromLabel
        {
            get { return ReportParameters["FromLabel"].Value.ToString(); }
            set { ReportParameters["FromLabel"].Value = value; }
        }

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
