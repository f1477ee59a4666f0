namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// List of the exhibitors: a Registration list grouped by exhibitor, the exhibitor's name and
    /// address once, then one row per registration.
    /// </summary>
    public class ExhibitorList : ListReport
    {
        public ExhibitorList()
        {
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string ExhibitorLabel
        {
            get { return ReportParameters["ExhibitorLabel"].Value.ToString(); }
            set { ReportParameters["ExhibitorLabel"].Value = value; }
        }

        public string AddressLabel
        {
            get { return ReportParameters["AddressLabel"].Value.ToString(); }
            set { ReportParameters["AddressLabel"].Value = value; }
        }

        public string RegistrationsLabel
        {
            get { return ReportParameters["RegistrationsLabel"].Value.ToString(); }
            set { ReportParameters["RegistrationsLabel"].Value = value; }
        }

        #endregion

        /// <summary>
        /// The rows are grouped by the exhibitor's Id; the group header names the exhibitor and
        /// each of its registrations follows with its number, unit and breed.
        /// </summary>
        private void InitializeComponent()
        {
            var exhibitor = new ListColumn("ExhibitorLabel", "=Fields.Exhibitor.Individual.FullNameReversed", 4.5);
            var address = new ListColumn("AddressLabel", "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\", \", Fields.Individual.Address1, Fields.Individual.Address2, Fields.Individual.ZipCodeCity)", 5.0);
            ListLayout.Initialize(this, "ExhibitorList",
                exhibitor,
                address,
                new ListColumn("RegistrationsLabel", "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\" \", CStr(Fields.Number), Fields.Unit.Name, Fields.BreedAndColorName)", 6.42));
            ListLayout.AddGroup(this, "exhibitorGroup", "=Fields.Exhibitor.Id", exhibitor, address);
        }
    }
}
