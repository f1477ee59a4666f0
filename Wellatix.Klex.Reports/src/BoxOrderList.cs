namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Boxes to order: one row per Registration, with the box type of its breed.
    /// </summary>
    public class BoxOrderList : ListReport
    {
        public BoxOrderList()
        {
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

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
