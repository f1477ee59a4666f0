/*
 * Builds a statistics report layout at run time on top of a fixed design that holds one header
 * group (index 0) and the page header and footer. Callers add grouping levels with the Add…Group
 * methods, fill RatingDistributionColumns and set the header texts and HasAwardPercentColumns,
 * then call InitGroups once. InitGroups appends aggregate text boxes to every added group and
 * rebuilds the column captions in group 0 from the same running left offset, so the captions and
 * values line up. Reset removes the added groups so a new layout can be built.
 */
namespace Wellatix.Klex.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;

    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using Drawing = Telerik.Reporting.Drawing;

    /// <summary>
    /// Summary description for StatisticsReport.
    /// </summary>
    public partial class StatisticsReport : KlexReport
    {
        /// <summary>
        /// Only the ColumnName of each entry is read. The text after its first character must parse
        /// as a double, because it sets both the column order and the caption.
        /// </summary>
        private List<DataColumn> ratingDistributionColumns;
        /// <summary>
        /// Set by AddBreedGroup or AddBreedColorGroup and cleared by Reset. While true, InitGroups
        /// and InitColumnHeaders reserve a reference-rating slot before the average column.
        /// </summary>
        private bool hasReferenceRatingColumn;
        private bool hasAwardPercentColumns;

        private string firstHeader;
        private string exhibitorCountHeader;
        private string firstTimeExhibitorCountHeader;
        private string registeredAnimalsCountHeader;
        private string presentAnimalsCountHeader;
        private string ratedAnimalsCountHeader;
        private string referenceRatingHeader;
        private string averateRatingHeader;
        private string goldHeader;
        private string silverHeader;
        private string bronzeHeader;

        /// <summary>
        /// Exposed as the live list, not a copy, so callers add columns here before InitGroups.
        /// Reset does not empty it.
        /// </summary>
        public IList<DataColumn> RatingDistributionColumns
        {
            get
            {
                return this.ratingDistributionColumns;
            }
        }

        /// <summary>
        /// Read when InitGroups and InitColumnHeaders run, so it must be set before InitGroups.
        /// Reset leaves it unchanged.
        /// </summary>
        public bool HasAwardPercentColumns
        {
            get { return this.hasAwardPercentColumns; }
            set { this.hasAwardPercentColumns = value; }
        }

        public string FirstHeader
        {
            get { return this.firstHeader; }
            set { this.firstHeader = value; }
        }

        public string ExhibitorCountHeader
        {
            get { return this.exhibitorCountHeader; }
            set { this.exhibitorCountHeader = value; }
        }

        public string FirstTimeExhibitorCountHeader
        {
            get { return this.firstTimeExhibitorCountHeader; }
            set { this.firstTimeExhibitorCountHeader = value; }
        }

        public string RegisteredAnimalsCountHeader
        {
            get { return this.registeredAnimalsCountHeader; }
            set { this.registeredAnimalsCountHeader = value; }
        }

        public string PresentAnimalsCountHeader
        {
            get { return this.presentAnimalsCountHeader; }
            set { this.presentAnimalsCountHeader = value; }
        }

        public string RatedAnimalsCountHeader
        {
            get { return this.ratedAnimalsCountHeader; }
            set { this.ratedAnimalsCountHeader = value; }
        }

        public string ReferenceRatingHeader
        {
            get { return this.referenceRatingHeader; }
            set { this.referenceRatingHeader = value; }
        }

        public string AverateRatingHeader
        {
            get { return this.averateRatingHeader; }
            set { this.averateRatingHeader = value; }
        }

        public string GoldHeader
        {
            get { return this.goldHeader; }
            set { this.goldHeader = value; }
        }

        public string SilverHeader
        {
            get { return this.silverHeader; }
            set { this.silverHeader = value; }
        }

        public string BronzeHeader
        {
            get { return this.bronzeHeader; }
            set { this.bronzeHeader = value; }
        }

        /// <summary>
        /// Caption for the gold percent column. A null GoldHeader gives just "% ". The silver and
        /// bronze captions below follow the same rule.
        /// </summary>
        public string GoldPercentHeader
        {
            get { return "% " + this.goldHeader; }
        }

        public string SilverPercentHeader
        {
            get { return "% " + this.silverHeader; }
        }

        public string BronzePercentHeader
        {
            get { return "% " + this.bronzeHeader; }
        }

        /// <summary>
        /// Widths of the fixed columns from left to right. The first column is 50 mm and the five
        /// count columns are 15 mm each, so the reference-rating slot starts at 125 mm and the
        /// average starts at 125 or 140 mm.
        /// </summary>
        private readonly Unit firstColumnWidth = Unit.Mm(50);
        private readonly Unit exhibitorCountColumnWidth = Unit.Mm(15);
        private readonly Unit firstTimeExhibitorCountColumnWidth = Unit.Mm(15);
        private readonly Unit registeredAnimalsCountColumnWidth = Unit.Mm(15);
        private readonly Unit presentAnimalsCountColumnWidth = Unit.Mm(15);
        private readonly Unit ratedAnimalsCountColumnWidth = Unit.Mm(15);
        private readonly Unit referenceRatingColumnWidth = Unit.Mm(15);
        private readonly Unit averageRatingColumnWidth = Unit.Mm(15);
        /// <summary>
        /// Width of each rating distribution column. With four such columns and the reference slot
        /// they cover 155 to 203 mm, and the three 11 mm percent columns end at 236 mm, inside the
        /// designer width of 246.2 mm.
        /// </summary>
        private readonly Unit ratingDistributionColumnWidth = Unit.Mm(12);
        private readonly Unit awardPercentColumnWidth = Unit.Mm(11);

        public StatisticsReport()
            : base()
        {
            // Must run first: Reset and the font assignment use the groups and style that
            // InitializeComponent creates.
            InitializeComponent();

            // Replaces the font set in InitializeComponent with the one chosen by the base report.
            base.Style.Font.Name = GetFontToUse();

            this.ratingDistributionColumns = new List<DataColumn>();

            // Leaves only the designer's header group, so a new instance starts with no grouping
            // levels.
            Reset();
        }

        /// <summary>
        /// Gets or sets the value of the PageLabel parameter in the report.
        /// </summary>
        public string PageLabel
        {
            get
            {
                // Reads the parameter that the page footer expression puts before the page number.
                // Its default is set in InitializeComponent.
                return this.ReportParameters["PageLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["PageLabel"].Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the FromLabel parameter in the report.
        /// </summary>
        public string FromLabel
        {
            get
            {
                return this.ReportParameters["FromLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["FromLabel"].Value = value;
            }
        }

        /// <summary>
        /// Adds an outermost level grouped by OrganizationId with the first-level style. Its header
        /// starts a new page, so each organization begins on its own page.
        /// </summary>
        public void AddOrganizationGroup()
        {
            Group group = this.AddGroup();
            this.SetFirstGroupStyle(group);

            group.Groupings.Add("OrganizationId");

            var organizationName = new TextBox();
            organizationName.Value = "=Fields.OrganizationName";
            organizationName.Width = this.firstColumnWidth;
            organizationName.Height = Unit.Mm(1);
            group.GroupHeader.Items.Add(organizationName);

            group.GroupHeader.PageBreak = PageBreak.Before;
        }

        /// <summary>
        /// Same as the organization level but grouped by JudgeId. The name is taken with First()
        /// from the group's rows, so each header shows one judge name.
        /// </summary>
        public void AddJudgeGroup()
        {
            var group = this.AddGroup();
            this.SetFirstGroupStyle(group);

            group.Groupings.Add("JudgeId");

            var judgeName = new TextBox();
            judgeName.Value = "=First(Fields.JudgeName)";
            judgeName.Width = this.firstColumnWidth;
            judgeName.Height = Unit.Mm(1);
            group.GroupHeader.Items.Add(judgeName);
            group.GroupHeader.PageBreak = PageBreak.Before;
        }

        /// <summary>
        /// Adds a level grouped by StandardId. Its header is bold when it sits above breed-color
        /// groups and unstyled otherwise.
        /// </summary>
        public void AddStandardGroup(bool asParentOfBreedColor)
        {
            var group = this.AddGroup();
            if (asParentOfBreedColor)
            {
                this.SetSecondGroupStyle(group);
            }
            else
            {
                this.SetThirdGroupStyle(group);
            }

            group.Groupings.Add("StandardId");

            var standardName = new TextBox();
            standardName.Height = Unit.Mm(1);
            standardName.Value = "=Fields.StandardName";
            standardName.Width = this.firstColumnWidth;
            group.GroupHeader.Items.Add(standardName);
        }

        /// <summary>
        /// Adds a level grouped by Breed. Only this level and the breed-color level show the
        /// reference rating, placed at 125 mm (50 + 5 × 15).
        /// </summary>
        public void AddBreedGroup()
        {
            var group = this.AddGroup();
            this.SetThirdGroupStyle(group);
            group.Groupings.Add("Breed");

            var breedName = new TextBox();
            breedName.Value = "=Fields.Breed";
            breedName.Width = this.firstColumnWidth;
            breedName.Height = Unit.Mm(1);
            group.GroupHeader.Items.Add(breedName);

            var referenceRatingLeft = this.firstColumnWidth + this.exhibitorCountColumnWidth + this.firstTimeExhibitorCountColumnWidth +
                                      this.registeredAnimalsCountColumnWidth + this.presentAnimalsCountColumnWidth + this.ratedAnimalsCountColumnWidth;
            AddTextBox(group, referenceRatingLeft, this.referenceRatingColumnWidth, "=First(Fields.ReferenceRating)", HorizontalAlign.Right);

            // Makes InitGroups and InitColumnHeaders leave a gap for this column in every group,
            // so call it before InitGroups.
            this.hasReferenceRatingColumn = true;
        }

        public void AddBreedColorGroup()
        {
            var group = this.AddGroup();
            this.SetThirdGroupStyle(group);
            group.Groupings.Add("BreedColor");

            var breedColorName = new TextBox();
            breedColorName.Value = "=Fields.BreedColor";
            breedColorName.Width = this.firstColumnWidth;
            breedColorName.Height = Unit.Mm(1);
            group.GroupHeader.Items.Add(breedColorName);

            var referenceRatingLeft = this.firstColumnWidth + this.exhibitorCountColumnWidth + this.firstTimeExhibitorCountColumnWidth +
                                      this.registeredAnimalsCountColumnWidth + this.presentAnimalsCountColumnWidth + this.ratedAnimalsCountColumnWidth;
            AddTextBox(group, referenceRatingLeft, this.referenceRatingColumnWidth, "=First(Fields.ReferenceRating)", HorizontalAlign.Right);

            this.hasReferenceRatingColumn = true;
        }

        /// <summary>
        /// Creates a group with a zero-height header and a hidden footer and appends it to Groups.
        /// The grouping order therefore follows the order of the Add…Group calls.
        /// </summary>
        private Group AddGroup()
        {
            var group = new Group();
            group.GroupHeader = new GroupHeaderSection();
            group.GroupHeader.Height = Unit.Zero;
            group.GroupFooter = new GroupFooterSection();
            group.GroupFooter.Visible = false;

            this.Groups.Add(group);

            return group;
        }

        private void SetFirstGroupStyle(Group group)
        {
            group.GroupHeader.Style.BackgroundColor = Color.FromArgb(216, 216, 216);
            group.GroupHeader.Style.Font.Bold = true;
        }

        private void SetSecondGroupStyle(Group group)
        {
            group.GroupHeader.Style.Font.Bold = true;
        }

        /// <summary>
        /// Intentionally adds no style: third-level headers keep the report defaults.
        /// </summary>
        private void SetThirdGroupStyle(Group group)
        {
        }

        /// <summary>
        /// Places one text box in the group header at the given left offset. The caller keeps track
        /// of the offset, so columns are packed left to right by adding widths.
        /// </summary>
        private TextBox AddTextBox(Group group, Unit left, Unit width, string value, HorizontalAlign textAlign)
        {
            var textBox = new TextBox();
            textBox.Left = left;
            textBox.Width = width;
            textBox.Height = Unit.Mm(1);
            textBox.Value = value;
            textBox.Style.TextAlign = textAlign;
            group.GroupHeader.Items.Add(textBox);

            return textBox;
        }

        /// <summary>
        /// Starts at index 1 because Groups[0] is the designer's header group, whose captions
        /// InitColumnHeaders rebuilds. Text boxes are only appended to the other groups, so call
        /// this once per set of groups, and Reset before building again.
        /// </summary>
        public void InitGroups()
        {
            for (var i = 1; i < this.Groups.Count; i++)
            {
                var group = this.Groups[i];

                var left = this.firstColumnWidth;
                this.AddTextBox(group, left, this.exhibitorCountColumnWidth, "=CountDistinct(Fields.IndividualId)", HorizontalAlign.Right);

                left += this.exhibitorCountColumnWidth;
                this.AddTextBox(group, left, this.firstTimeExhibitorCountColumnWidth, "=CountDistinct(Fields.FirstTimeIndividualId)", HorizontalAlign.Right);

                left += this.firstTimeExhibitorCountColumnWidth;
                this.AddTextBox(group, left, this.registeredAnimalsCountColumnWidth, "=Sum(Fields.IsRegisteredAnimal)", HorizontalAlign.Right);

                left += this.registeredAnimalsCountColumnWidth;
                this.AddTextBox(group, left, this.presentAnimalsCountColumnWidth, "=Sum(Fields.IsPresentAnimal)", HorizontalAlign.Right);

                left += this.presentAnimalsCountColumnWidth;
                this.AddTextBox(group, left, this.ratedAnimalsCountColumnWidth, "=Sum(Fields.IsRatedAnimal)", HorizontalAlign.Right);

                left += this.ratedAnimalsCountColumnWidth;
                // The reference rating value itself is added only by breed-level headers, but
                // every level skips its width so that the average and later columns stay aligned
                // with the captions.
                if (this.hasReferenceRatingColumn)
                {
                    left += this.referenceRatingColumnWidth;
                }
                
                // The average is the sum of NumericRating divided by the number of rated animals,
                // shown with two decimals. For example, ratings summing to 190 over 2 rated
                // animals show 95.00.
                this.AddTextBox(group, left, this.averageRatingColumnWidth, "=Format(\"{0:N2}\", Sum(Fields.NumericRating)/Sum(Fields.IsRatedAnimal))", HorizontalAlign.Right);

                left += this.averageRatingColumnWidth;
                if (this.ratingDistributionColumns.Count > 0)
                {
                    this.AddRatingDistributionTextBoxes(group, left);
                    // Moves left past all distribution columns at once: four columns of 12 mm add
                    // 48 mm.
                    left += this.ratingDistributionColumnWidth.Multiply(this.ratingDistributionColumns.Count);
                }

                if (this.hasAwardPercentColumns)
                {
                    // Cdbl makes the division floating point, and N0 rounds the result. For
                    // example, 3 gold registrations out of 7 give 42.857, which shows as 43.
                    this.AddTextBox(group, left, this.awardPercentColumnWidth, "=Format(\"{0:N0}\", 100*CountDistinct(GoldRegistrationId)/Cdbl(CountDistinct(RegistrationId)))", HorizontalAlign.Right);

                    left += this.awardPercentColumnWidth;
                    this.AddTextBox(group, left, this.awardPercentColumnWidth, "=Format(\"{0:N0}\", 100*CountDistinct(SilverRegistrationId)/Cdbl(CountDistinct(RegistrationId)))", HorizontalAlign.Right);

                    left += this.awardPercentColumnWidth;
                    this.AddTextBox(group, left, this.awardPercentColumnWidth, "=Format(\"{0:N0}\", 100*CountDistinct(BronzeRegistrationId)/Cdbl(CountDistinct(RegistrationId)))", HorizontalAlign.Right);

                    left += this.awardPercentColumnWidth;
                }
            }

            this.InitColumnHeaders();
        }

        private void AddRatingDistributionTextBoxes(Group group, Unit left)
        {
            // Sorts by the number after the first character, so a name ending in 5 comes before
            // one ending in 10, unlike a plain string sort. A name whose remainder is not a number
            // makes double.Parse throw.
            foreach (var ratingColumn in this.ratingDistributionColumns.OrderBy(c => double.Parse(c.ColumnName.Substring(1))))
            {
                this.AddTextBox(group, left, this.ratingDistributionColumnWidth, "=Sum(Fields." + ratingColumn.ColumnName + ")", HorizontalAlign.Right);

                left += this.ratingDistributionColumnWidth;
            }
        }

        private Unit GetLeftForFirstRatingDistributionColumn()
        {
            var left = this.firstColumnWidth + this.exhibitorCountColumnWidth + this.firstTimeExhibitorCountColumnWidth +
                                      this.registeredAnimalsCountColumnWidth + this.presentAnimalsCountColumnWidth + this.ratedAnimalsCountColumnWidth
                                      + this.averageRatingColumnWidth;

            if (this.hasReferenceRatingColumn)
            {
                left += this.referenceRatingColumnWidth;
            }

            return left;
        }

        private void InitColumnHeaders()
        {
            // Clears group 0's header first, so rebuilding the captions does not stack them on
            // earlier ones.
            var group = this.Groups[0];
            group.GroupHeader.Items.Clear();

            var left = Unit.Zero;
            this.AddTextBox(group, left, this.firstColumnWidth, this.firstHeader, HorizontalAlign.Left);

            left += this.firstColumnWidth;
            this.AddTextBox(group, left, this.exhibitorCountColumnWidth, this.exhibitorCountHeader, HorizontalAlign.Right);

            left += this.exhibitorCountColumnWidth;
            this.AddTextBox(group, left, this.firstTimeExhibitorCountColumnWidth, this.firstTimeExhibitorCountHeader, HorizontalAlign.Right);

            left += this.firstTimeExhibitorCountColumnWidth;
            this.AddTextBox(group, left, this.registeredAnimalsCountColumnWidth, this.registeredAnimalsCountHeader, HorizontalAlign.Right);

            left += this.registeredAnimalsCountColumnWidth;
            this.AddTextBox(group, left, this.presentAnimalsCountColumnWidth, this.presentAnimalsCountHeader, HorizontalAlign.Right);

            left += this.presentAnimalsCountColumnWidth;
            this.AddTextBox(group, left, this.ratedAnimalsCountColumnWidth, this.ratedAnimalsCountHeader, HorizontalAlign.Right);

            left += this.ratedAnimalsCountColumnWidth;
            if (this.hasReferenceRatingColumn)
            {
                this.AddTextBox(group, left, this.referenceRatingColumnWidth, this.referenceRatingHeader, HorizontalAlign.Right);
                left += this.referenceRatingColumnWidth;
            }

            this.AddTextBox(group, left, this.averageRatingColumnWidth, this.averateRatingHeader, HorizontalAlign.Right);

            left += this.averageRatingColumnWidth;
            foreach (var ratingColumn in this.ratingDistributionColumns.OrderBy(c => double.Parse(c.ColumnName.Substring(1))))
            {
                 // The caption is the number from the column name divided by 10 with one decimal,
                 // so a name ending in 35 is captioned 3.5.
                 this.AddTextBox(group, left, this.ratingDistributionColumnWidth, (double.Parse(ratingColumn.ColumnName.Substring(1)) / 10).ToString("N1"), HorizontalAlign.Right);

                left += this.ratingDistributionColumnWidth;
            }

            if (this.hasAwardPercentColumns)
            {
                // The silver and bronze captions are offset by one and two column widths from left
                // rather than by advancing it, which matches the positions InitGroups uses.
                this.AddTextBox(group, left, this.awardPercentColumnWidth, this.GoldPercentHeader, HorizontalAlign.Right);
                this.AddTextBox(group, left + this.awardPercentColumnWidth, this.awardPercentColumnWidth, this.SilverPercentHeader, HorizontalAlign.Right);
                this.AddTextBox(group, left + this.awardPercentColumnWidth.Multiply(2), this.awardPercentColumnWidth, this.BronzePercentHeader, HorizontalAlign.Right);
            }
        }

        /// <summary>
        /// Removes every group after index 0 and clears the reference-rating flag. The distribution
        /// columns, award percent flag and header texts stay unchanged.
        /// </summary>
        public void Reset()
        {
            while (this.Groups.Count > 1)
            {
                this.Groups.RemoveAt(1);
            }
            
            this.hasReferenceRatingColumn = false;
        }
    }
}
