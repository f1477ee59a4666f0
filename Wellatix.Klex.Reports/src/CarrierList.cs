/*
 * Builds the carrier rating list from seven columns, from the animal's standard through its box's
 * judge carrier and box number to the rating text, filling exactly the 15.92 cm body width. The
 * gender and categories columns are kept in fields so that ShowGender and ShowCategories can
 * switch their header and cell visibility after the layout exists. The label properties read and
 * write report parameters registered by ListLayout.Initialize.
 */
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Rating list of the carriers: one row per Animal, with the carrier of its box's judge.
    /// </summary>
    public class CarrierList : ListReport
    {
        /// <summary>
        /// Set by InitializeComponent; its Header and Cell are created only inside
        /// ListLayout.Initialize, so ShowGender works only once the constructor has run.
        /// </summary>
        private ListColumn gender;
        private ListColumn categories;

        public CarrierList()
        {
            InitializeComponent();
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string StandardLabel
        {
            get { return ReportParameters["StandardLabel"].Value.ToString(); }
            set { ReportParameters["StandardLabel"].Value = value; }
        }

        public string CarrierLabel
        {
            get { return ReportParameters["CarrierLabel"].Value.ToString(); }
            set { ReportParameters["CarrierLabel"].Value = value; }
        }

        public string BoxLabel
        {
            get { return ReportParameters["BoxLabel"].Value.ToString(); }
            set { ReportParameters["BoxLabel"].Value = value; }
        }

        public string BreedLabel
        {
            get { return ReportParameters["BreedLabel"].Value.ToString(); }
            set { ReportParameters["BreedLabel"].Value = value; }
        }

        public string RatingLabel
        {
            get { return ReportParameters["RatingLabel"].Value.ToString(); }
            set { ReportParameters["RatingLabel"].Value = value; }
        }


        /// <summary>
        /// Writes the same HeaderTitleLabel parameter as the inherited HeaderTitleLabel property,
        /// so whichever is set last is what the page header prints.
        /// </summary>
        public string HeaderTitle
        {
            get { return ReportParameters["HeaderTitleLabel"].Value.ToString(); }
            set { ReportParameters["HeaderTitleLabel"].Value = value; }
        }



        /// <summary>
        /// Shares the FromLabel parameter with the inherited FromLabel, which the page footer
        /// prints between the page number and the page count.
        /// </summary>
        public string From
        {
            get { return ReportParameters["FromLabel"].Value.ToString(); }
            set { ReportParameters["FromLabel"].Value = value; }
        }

        public string GenderLabel
        {
            get { return ReportParameters["GenderLabel"].Value.ToString(); }
            set { ReportParameters["GenderLabel"].Value = value; }
        }

        public string CategoriesLabel
        {
            get { return ReportParameters["CategoriesLabel"].Value.ToString(); }
            set { ReportParameters["CategoriesLabel"].Value = value; }
        }

        #endregion

        /// <summary>
        /// Hiding the gender column leaves its space empty.
        /// </summary>
        public bool ShowGender
        {
            // Reports only the cell's visibility; the setter keeps header and cell in step.
            get { return gender.Cell.Visible; }
            set { gender.Header.Visible = gender.Cell.Visible = value; }
        }

        /// <summary>
        /// Hiding the categories column leaves its space empty.
        /// </summary>
        public bool ShowCategories
        {
            get { return categories.Cell.Visible; }
            set { categories.Header.Visible = categories.Cell.Visible = value; }
        }

        /// <summary>
        /// The gender is written 1.0 (male) or 0.1 (female); the rating is printed as in
        /// AnimalsRatingList.
        /// </summary>
        private void InitializeComponent()
        {
            gender = new ListColumn("GenderLabel", "=IIf(Fields.Gender = \"m\", \"1.0\", IIf(Fields.Gender = \"f\", \"0.1\", \"\"))", 1.3);
            categories = new ListColumn("CategoriesLabel", "=Fields.Box.Registration.Category.CategoryName", 2.3);
            ListLayout.Initialize(this, "CarrierList",
                new ListColumn("StandardLabel", "=Fields.Box.Registration.Unit.Standard.Name", 2.2),
                new ListColumn("CarrierLabel", "=Fields.Box.Judge.CarrierName", 3.0),
                new ListColumn("BoxLabel", "=Fields.Box.Number", 1.3, HorizontalAlign.Right),
                new ListColumn("BreedLabel", "=Fields.BreedAndColor", 4.2),
                gender,
                categories,
                new ListColumn("RatingLabel", "=Wellatix.Klex.Reports.AnimalsRatingList.GetRatingText(Fields.Status, Fields.Judgement)", 1.62, HorizontalAlign.Right));
        }
    }
}
