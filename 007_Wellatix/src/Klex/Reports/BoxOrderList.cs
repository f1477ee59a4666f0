namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Boxes to order: one row per Registration, with the box type of its breed.
    /// </summary>
    public class BoxOrderList : KlexReport
    {
        public BoxOrderList()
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

        public string BoxTypeLabel
        {
            get { return ReportParameters["BoxTypeLabel"].Value.ToString(); }
            set { ReportParameters["BoxTypeLabel"].Value = value; }
        }

        public string MassLabel
        {
            get { return ReportParameters["MassLabel"].Value.ToString(); }
            set { ReportParameters["MassLabel"].Value = value; }
        }

        public string CommentLabel
        {
            get { return ReportParameters["CommentLabel"].Value.ToString(); }
            set { ReportParameters["CommentLabel"].Value = value; }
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

        #endregion

        /// <summary>
        /// The mass is the box type's dimensions and the comment its advice.
        /// </summary>
        private void InitializeComponent()
        {
            ListLayout.Initialize(this, "BoxOrderList",
                new ListColumn("BoxTypeLabel", "=Fields.Breed.BoxType.Name", 5.0),
                new ListColumn("MassLabel", "=Fields.Breed.BoxType.Dimensions", 5.0),
                new ListColumn("CommentLabel", "=Fields.Breed.BoxType.Advice", 5.92));
        }
    }
}
