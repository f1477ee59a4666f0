namespace Wellatix.Klex.Reports.Catalog
{
	#region Using Directives
	using System.Drawing;
	using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using Telerik.Reporting.Processing;
    #endregion

    public partial class OrganizationRankingList : KlexReport
    {
        private PaperSize paperSize;

        // Width-fraction constants for the header columns of the standards
        private const double leftHeaderWidthFraction = 0.5;   // left part of the header row takes half of
                                                              // the width of the available space
        private const double middleAndRightHeaderWidthFraction = 0.2;   // the middle column and the right column
                                                                        // each take a fifth of the width

        // Width-fraction constants for the ranking list columns
        private const double rankColumnWidthFraction = 0.1;
        /// <summary>
        /// The seven column fractions sum to exactly 1.0 (0.1 + 0.35 + 0.11 + 0.118 + 0.13 + 0.082
        /// + 0.11), so each table fills the full report width. If you change one fraction, adjust
        /// another to keep the total at 1.0, or the tables will overflow or leave a gap.
        /// </summary>
        private const double organizationColumnWidthFraction = 0.35;
        private const double registeredColumnWidthFraction = 0.11;
        private const double animalsWithRequiredStatusColumnWithFraction = 0.118;
        private const double totalCountedColumnWidthFraction = 0.13;
        private const double nullColumnWidthFraction = 0.082;
        private const double ratingColumnWidthFraction = 0.11;

        // Constructor
        public OrganizationRankingList()
        {
            // Required for telerik Reporting designer support
            InitializeComponent();

            // This runs after InitializeComponent so that it overrides the font name the designer
            // assigns to the report style.
            Style.Font.Name = GetFontToUse();
        }

        // Property to hide the page-number textBox
        public bool IsPageNrVisible
        {
            get
            {
                // The getter reports the text box's Visible flag, so it reflects the last value
                // set here or the designer default.
                return bottomRightFooterTextBox.Visible;
            }

            set
            {
                bottomRightFooterTextBox.Visible = value;
            }
        }

        // Property to set the source to the first Ranking list
        public object RankingListSource1
        {
            get
            {
                return rankingList1Table.DataSource;
            }

            set
            {
                // Assigning a source replaces the designer's placeholder source on this table. The
                // columns bind to Rank, OrganizationName, RegisteredCount,
                // AnimalsWithRequiredStatus, TotalCounted, NullCount and Rating, so any object
                // assigned here must expose those fields.
                rankingList1Table.DataSource = value;
            }
        }

        // Property to set the source to the second Ranking list
        public object RankingListSource2
        {
            get
            {
                return rankingList2Table.DataSource;
            }

            set
            {
                // This binds to the same fields as the first list: both tables use identical
                // column bindings.
                rankingList2Table.DataSource = value;
            }
        }

        // Property to show/hide elements belonging to a second standard
        public bool HasSecondStandard
        {
            get
            {
                // The getter reads only the first right-hand value box. It stays consistent with
                // the setter because the setter writes all five boxes together.
                return headerTextBoxRight1.Visible;
            }

            set
            {
                // This toggles only the value rows 1 to 5 of the right column. The right column's
                // standard name box (Right0) keeps its own visibility.
                headerTextBoxRight1.Visible = value;
                headerTextBoxRight2.Visible = value;
                headerTextBoxRight3.Visible = value;
                headerTextBoxRight4.Visible = value;
                headerTextBoxRight5.Visible = value;
            }
        }

        // Property to set the title
        public string Title
        {
            get
            {
                // This throws a NullReferenceException if the parameter value has been set to
                // null, because the parameter allows null but ToString is called unconditionally.
                return ReportParameters["Title"].Value.ToString();
            }

            set
            {
                ReportParameters["Title"].Value = value;
            }
        }

        // Property to replace the bottom center footer text
        public string Footer
        {
            set
            {
                ReportParameters["Footer"].Value = value;
            }
        }

        // Property to set the rank label
        public string RankLabel
        {
            set
            {
                ReportParameters["RankLabel"].Value = value;
            }
        }

        // Property to set the rating label
        public string RatingLabel
        {
            set
            {
                ReportParameters["RatingLabel"].Value = value;
            }
        }

        // Property to set the bottom left footer text
        public string SmallAnimalsSwiss
        {
            set
            {
                ReportParameters["SmallAnimalsSwiss"].Value = value;
            }
        }

        // Property to set the animals with required status Label
        public string AnimalsWithRequiredStatusLabel
        {
            set
            {
                ReportParameters["AnimalsWithRequiredStatusLabel"].Value = value;
            }
        }

        // Property to set the registered title label
        public string RegisteredLabel
        {
            set
            {
                ReportParameters["RegisteredLabel"].Value = value;
            }
        }

        // Property to set the calculated title label
        public string CalculatedLabel
        {
            set
            {
                ReportParameters["CalculatedLabel"].Value = value;
            }
        }

        // Property to set the null title label
        public string NullLabel
        {
            set
            {
                ReportParameters["NullLabel"].Value = value;
            }
        }

        // Property to set the organization title label
        public string OrganizationLabel
        {
            set
            {
                ReportParameters["OrganizationLabel"].Value = value;
            }
        }

        // Property to set the minimal rated animals header label (in the header section of the standard)
        public string MinimalRatedAnimalsLabel
        {
            set
            {
                ReportParameters["MinimalRatedAnimalsLabel"].Value = value;
            }
        }

        // Property to set the fix rated animals header label (in the header section of the standard)
        public string FixRatedAnimalsLabel
        {
            set
            {
                ReportParameters["FixRatedAnimalsLabel"].Value = value;
            }
        }

        // Property to set the remaining animals fraction header label (in the header section of the standard)
        public string RemainingAnimalsFractionLabel
        {
            set
            {
                ReportParameters["RemainingAnimalsFractionLabel"].Value = value;
            }
        }

        // Property to set the minimal rated animals for the first standard (in the header section of the standard)
        public int MinimalRatedAnimalsCount1
        {
            set
            {
                ReportParameters["MinimalRatedAnimalsCount1"].Value = value;
            }
        }

        // Property to set the fix rated animals for the first standard (in the header section of the standard)
        public int FixRatedAnimalsCount1
        {
            set
            {
                ReportParameters["FixRatedAnimalsCount1"].Value = value;
            }
        }

        // Property to set the remaining animal fraction for the first standard (in the header section of the standard)
        public float RemainingAnimalsFraction1
        {
            // The header shows this with format P0, so pass a fraction rather than a percentage.
            // For example, 0.25 is displayed as 25 %, with the exact form depending on culture.
            set
            {
                ReportParameters["RemainingAnimalsFraction1"].Value = value;
            }
        }

        // Property to set the breeder count for the first standard (in the header section of the standard)
        public int BreederCount1
        {
            set
            {
                ReportParameters["BreederCount1"].Value = value;
            }
        }

        // Property to set the requrered animal status name for the first standard (in the header section of the standard)
        public string AnimalStatusToCount1
        {
            set
            {
                ReportParameters["AnimalStatusToCount1"].Value = value;
            }
        }

        // Property to set the minimal rated animals for the second standard (in the header section of the standard)
        public int MinimalRatedAnimalsCount2
        {
            set
            {
                ReportParameters["MinimalRatedAnimalsCount2"].Value = value;
            }
        }

        // Property to set the fix rated animals for the second standard (in the header section of the standard)
        public int FixRatedAnimalsCount2
        {
            set
            {
                ReportParameters["FixRatedAnimalsCount2"].Value = value;
            }
        }

        // Property to set the remaining animals fraction for the second standard (in the header section of the standard)
        public float RemainingAnimalsFraction2
        {
            // Same rule as the first standard: a fraction, shown with format P0.
            set
            {
                ReportParameters["RemainingAnimalsFraction2"].Value = value;
            }
        }

        // Property to set the breeder count for the second standard (in the header section of the standard)
        public int BreederCount2
        {
            set
            {
                ReportParameters["BreederCount2"].Value = value;
            }
        }

        // Property to set the requrered animal status name for the second standard (in the header section of the standard)
        public string AnimalStatusToCount2
        {
            set
            {
                ReportParameters["AnimalStatusToCount2"].Value = value;
            }
        }

        // Property to set the first standard name (in the header section of the standard)
        public string StandardLabel1
        {
            set
            {
                ReportParameters["StandardLabel1"].Value = value;
            }
        }

        // Property to set the second standard name (in the header section of the standard)
        public string StandardLabel2
        {
            set
            {
                ReportParameters["StandardLabel2"].Value = value;
            }
        }

        // Property to set the header label for the animal count
        public string Animals
        {
            set
            {
                ReportParameters["Animals"].Value = value;
            }
        }

        // Property to set the header label for the breeder count
        public string BreederLabel
        {
            set
            {
                ReportParameters["BreederLabel"].Value = value;
            }
        }

        // Property to set the animal status to count
        public string AnimalStatusToCountLabel
        {
            set
            {
                ReportParameters["AnimalStatusToCountLabel"].Value = value;
            }
        }

        // Property to set the Minimal breeder label
        public string MinimalBreederLabel
        {
            set
            {
                ReportParameters["MinimalBreederLabel"].Value = value;
            }
        }

        // Property to set the title of the first ranking list
        public string RankingListTitleLabel1
        {
            set
            {
                ReportParameters["RankingListTitleLabel1"].Value = value;
            }
        }

        // Property to set the title of the second ranking list
        public string RankingListTitleLabel2
        {
            set
            {
                ReportParameters["RankingListTitleLabel2"].Value = value;
            }
        }

        // Property to set the first ranking list's visibility
        public bool IsRankingList1Visible
        {
            set
            {
                rankingList1Panel.Visible = value;
            }
        }

        // Property to set the second ranking list's visibility
        public bool IsRankingList2Visible
        {
            set
            {
                rankingList2Panel.Visible = value;
            }
        }

        // Property to set paper size
        public PaperSize PaperSize
        {
            set
            {
                // If value is null, this throws on the next line before any layout changes are
                // applied. The field keeps the reference but is not read anywhere else in this
                // file.
                paperSize = value;
                // Configure page size, margins and font
                PageSettings.PaperKind = paperSize.PaperKind;
                this.Style.Font.Size = paperSize.DefaultFontSizeUnit;
                this.PageSettings.Margins.Left = paperSize.MarginLeft;
                this.PageSettings.Margins.Top = paperSize.MarginTop;
                this.PageSettings.Margins.Right = paperSize.MarginRight;
                this.PageSettings.Margins.Bottom = paperSize.MarginBottom;

                // The report width must be set before everything below, because every later width
                // and position is computed from this.Width.
                this.Width = paperSize.Width;

                headerLine.Width = this.Width;
                footerLine.Width = this.Width;
                titleTextBox.Width = this.Width;
                // This right-aligns the box by keeping its designer width and moving its left
                // edge. For example, with width 15.92 cm and box width 11.02 cm, the left edge is
                // 4.90 cm.
                topRightHeaderTextBox.Left = this.Width.Subtract(topRightHeaderTextBox.Width);

                // The header uses 0.5 + 0.2 + 0.2 = 0.9 of the width, which leaves the last tenth
                // empty. For example, at 15.92 cm: the left column is 7.96 cm, the middle and
                // right columns are 3.184 cm each, the right column starts at 11.144 cm, and the
                // panels are 14.328 cm wide.
                Unit headerTextBoxLeftWidth = this.Width.Multiply(leftHeaderWidthFraction);
                Unit headerTextBoxMiddleAndRightWidth = this.Width.Multiply(middleAndRightHeaderWidthFraction);
                // The right column starts where the middle column ends, which is the left width
                // plus one middle width.
                Unit rightColumnLeft = headerTextBoxMiddleAndRightWidth.Add(headerTextBoxLeftWidth);

                headerTextBoxLeft1.Width = headerTextBoxLeftWidth;
                headerTextBoxLeft2.Width = headerTextBoxLeftWidth;
                headerTextBoxLeft3.Width = headerTextBoxLeftWidth;
                headerTextBoxLeft4.Width = headerTextBoxLeftWidth;
                headerTextBoxLeft5.Width = headerTextBoxLeftWidth;

                // The middle boxes start exactly where the left boxes end, so the columns touch
                // without overlap.
                headerTextBoxMiddle0.Left = headerTextBoxLeftWidth;
                headerTextBoxMiddle1.Left = headerTextBoxLeftWidth;
                headerTextBoxMiddle2.Left = headerTextBoxLeftWidth;
                headerTextBoxMiddle3.Left = headerTextBoxLeftWidth;
                headerTextBoxMiddle4.Left = headerTextBoxLeftWidth;
                headerTextBoxMiddle5.Left = headerTextBoxLeftWidth;
                headerTextBoxMiddle0.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxMiddle1.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxMiddle2.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxMiddle3.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxMiddle4.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxMiddle5.Width = headerTextBoxMiddleAndRightWidth;         
                
                headerTextBoxRight0.Left = rightColumnLeft;
                headerTextBoxRight1.Left = rightColumnLeft;
                headerTextBoxRight2.Left = rightColumnLeft;
                headerTextBoxRight3.Left = rightColumnLeft;
                headerTextBoxRight4.Left = rightColumnLeft;
                headerTextBoxRight5.Left = rightColumnLeft;
                headerTextBoxRight0.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxRight1.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxRight2.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxRight3.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxRight4.Width = headerTextBoxMiddleAndRightWidth;
                headerTextBoxRight5.Width = headerTextBoxMiddleAndRightWidth;
                // Each panel is widened to the end of the right column so its child boxes are not
                // clipped.
                Unit panelWidth = rightColumnLeft.Add(headerTextBoxMiddleAndRightWidth);
                panel1.Width = panelWidth;
                panel2.Width = panelWidth;
                panel3.Width = panelWidth;
                panel4.Width = panelWidth;
                panel5.Width = panelWidth;

                // The center footer fills whatever space the fixed-width left and right footers
                // leave. For example, 15.92 − 3.70 − 3.62 = 8.60 cm. If the page is narrower than
                // the two side boxes together, this width becomes negative.
                bottomCenterFooterTextBox.Width = this.Width.Subtract(bottomLeftFooterTextBox.Width).Subtract(bottomRightFooterTextBox.Width);
                // The left footer is placed at 0, so its width is also the center footer's start.
                bottomCenterFooterTextBox.Left = bottomLeftFooterTextBox.Width;
                bottomRightFooterTextBox.Left = this.Width.Subtract(bottomRightFooterTextBox.Width);

                titleTextBox.Style.Font.Size = paperSize.TitleFontSize;

                rankingListTitle1TextBox.Width = this.Width;
                rankingListTitle2TextBox.Width = this.Width;
                rankingList1Panel.Width = this.Width;
                rankingList2Panel.Width = this.Width;
                // This must follow the width assignment above, since the column widths are
                // fractions of the final report width.
                SetColumnWidths(this.Width);
            }
        }

        // Method to set the width for the different columns in both ranking lists depending on the paper size
        private void SetColumnWidths(Unit tableWidth)
        {
            // The title cell and the data cell of each column get the same width so headers stay
            // aligned with the values. The table has no separate column-width setting here.
            rankTitleTextBox1.Width = tableWidth.Multiply(rankColumnWidthFraction);
            rankTextBox1.Width = tableWidth.Multiply(rankColumnWidthFraction);

            organizationTitleTextBox1.Width = tableWidth.Multiply(organizationColumnWidthFraction);
            organizationTextBox1.Width = tableWidth.Multiply(organizationColumnWidthFraction);

            registeredTitleTextBox1.Width = tableWidth.Multiply(registeredColumnWidthFraction);
            registeredTextBox1.Width = tableWidth.Multiply(registeredColumnWidthFraction);

            animalsWithRequiredStatusTitleTextBox1.Width = tableWidth.Multiply(animalsWithRequiredStatusColumnWithFraction);
            animalsWithRequiredStatusTextBox1.Width = tableWidth.Multiply(animalsWithRequiredStatusColumnWithFraction);

            totalCountedTitleTextBox1.Width = tableWidth.Multiply(totalCountedColumnWidthFraction);
            totalCountedTextBox1.Width = tableWidth.Multiply(totalCountedColumnWidthFraction);

            nullTitleTextBox1.Width = tableWidth.Multiply(nullColumnWidthFraction);
            nullTextBox1.Width = tableWidth.Multiply(nullColumnWidthFraction);

            ratingTitleTextBox1.Width = tableWidth.Multiply(ratingColumnWidthFraction);
            ratingTextBox1.Width = tableWidth.Multiply(ratingColumnWidthFraction);

            // The second table repeats the same fractions, so both lists line up column for column
            // when printed one below the other.
            rankTitleTextBox2.Width = tableWidth.Multiply(rankColumnWidthFraction);
            rankTextBox2.Width = tableWidth.Multiply(rankColumnWidthFraction);

            organizationTitleTextBox2.Width = tableWidth.Multiply(organizationColumnWidthFraction);
            organizationTextBox2.Width = tableWidth.Multiply(organizationColumnWidthFraction);

            registeredTitleTextBox2.Width = tableWidth.Multiply(registeredColumnWidthFraction);
            registeredTextBox2.Width = tableWidth.Multiply(registeredColumnWidthFraction);

            animalsWithRequiredStatusTitleTextBox2.Width = tableWidth.Multiply(animalsWithRequiredStatusColumnWithFraction);
            animalsWithRequiredStatusTextBox2.Width = tableWidth.Multiply(animalsWithRequiredStatusColumnWithFraction);

            totalCountedTitleTextBox2.Width = tableWidth.Multiply(totalCountedColumnWidthFraction);
            totalCountedTextBox2.Width = tableWidth.Multiply(totalCountedColumnWidthFraction);

            nullTitleTextBox2.Width = tableWidth.Multiply(nullColumnWidthFraction);
            nullTextBox2.Width = tableWidth.Multiply(nullColumnWidthFraction);

            ratingTitleTextBox2.Width = tableWidth.Multiply(ratingColumnWidthFraction);
            ratingTextBox2.Width = tableWidth.Multiply(ratingColumnWidthFraction);
        }
    }
}
