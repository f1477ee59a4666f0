/*
 * Builds the sales list from seven columns, 15.9 cm in all, that print each animal's box number,
 * the exhibitor's name and address taken from its box's registration, breed with color, gender
 * code, rating text and price. The label properties read and write report parameters of the same
 * names, registered from the column labels by ListLayout.Initialize.
 */
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// Animals for sale: one row per Animal, with its exhibitor and sales price.
    /// </summary>
    public class SalesList : ListReport
    {
        public SalesList()
        {
            InitializeComponent();
            // Comes after InitializeComponent so GetFontToUse replaces the fixed font that
            // ListLayout.Initialize sets.
            Style.Font.Name = GetFontToUse();
        }

        #region link to parameters

        public string BoxLabel
        {
            get { return ReportParameters["BoxLabel"].Value.ToString(); }
            set { ReportParameters["BoxLabel"].Value = value; }
        }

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

        public string BreedLabel
        {
            get { return ReportParameters["BreedLabel"].Value.ToString(); }
            set { ReportParameters["BreedLabel"].Value = value; }
        }

        /// <summary>
        /// Heads the 1.0 cm gender code column, the narrowest of the row.
        /// </summary>
        public string CodeLabel
        {
            get { return ReportParameters["CodeLabel"].Value.ToString(); }
            set { ReportParameters["CodeLabel"].Value = value; }
        }

        public string RatingLabel
        {
            get { return ReportParameters["RatingLabel"].Value.ToString(); }
            set { ReportParameters["RatingLabel"].Value = value; }
        }

        /// <summary>
        /// Heads the price column, whose cells format SalesPrice with N2, two decimals: 12.5 prints
        /// as 12.50.
        /// </summary>
        public string CurrencyLabel
        {
            get { return ReportParameters["CurrencyLabel"].Value.ToString(); }
            set { ReportParameters["CurrencyLabel"].Value = value; }
        }

        #endregion

        /// <summary>
        /// The code is the gender written 1.0 (male) or 0.1 (female); the rating is printed as in
        /// AnimalsRatingList, and the price column is headed by the currency.
        /// </summary>
        private void InitializeComponent()
        {
            ListLayout.Initialize(this, "SalesList",
                new ListColumn("BoxLabel", "=Fields.Box.Number", 1.3, HorizontalAlign.Right),
                new ListColumn("ExhibitorLabel", "=Fields.Box.Registration.Individual.FullNameReversed", 3.2),
                new ListColumn("AddressLabel", "=Wellatix.Klex.Reports.ReportFunctions.JoinNonNullOrEmpty(\", \", Fields.Box.Registration.Individual.Address1, Fields.Box.Registration.Individual.Address2, Fields.Box.Registration.Individual.ZipCodeCity)", 4.0),
                new ListColumn("BreedLabel", "=Fields.BreedAndColor", 3.4),
                new ListColumn("CodeLabel", "=IIf(Fields.Gender = \"m\", \"1.0\", IIf(Fields.Gender = \"f\", \"0.1\", \"\"))", 1.0),
                new ListColumn("RatingLabel", "=Wellatix.Klex.Reports.AnimalsRatingList.GetRatingText(Fields.Status, Fields.Judgement)", 1.2, HorizontalAlign.Right),
                new ListColumn("CurrencyLabel", "=Format(\"{0:N2}\", Fields.SalesPrice)", 1.8, HorizontalAlign.Right));
        }
    }
}
