namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// List of the exhibitors, compact: a Registration list grouped by exhibitor, one row per
    /// exhibitor with the box numbers of all its registrations.
    /// </summary>
    public class ExhibitorListCompact : ListReport
    {
        public ExhibitorListCompact()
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

        public string BoxNumbersLabel
        {
            get { return ReportParameters["BoxNumbersLabel"].Value.ToString(); }
            set { ReportParameters["BoxNumbersLabel"].Value = value; }
        }

        #endregion

        /// <summary>
        /// The rows are grouped by the exhibitor's Id, as in ExhibitorList, and the group header
        /// is the exhibitor's only row: ConcatBoxNumbers joins the box numbers of the group's
        /// registrations, for example "2, 3-7".
        /// </summary>
        private void InitializeComponent()
        {
            var exhibitor = new ListColumn("ExhibitorLabel", "=Fields.Exhibitor.Individual.FullNameReversed", 4.5);
            var address = new ListColumn("AddressLabel", "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\", \", Fields.Individual.Address1, Fields.Individual.Address2, Fields.Individual.ZipCodeCity)", 6.0);
            var boxNumbers = new ListColumn("BoxNumbersLabel", "=ConcatBoxNumbers(Fields.Boxes)", 5.42);
            ListLayout.Initialize(this, "ExhibitorListCompact", exhibitor, address, boxNumbers);
            ListLayout.AddGroup(this, "exhibitorGroup", "=Fields.Exhibitor.Id", exhibitor, address, boxNumbers);
        }
    }
}
