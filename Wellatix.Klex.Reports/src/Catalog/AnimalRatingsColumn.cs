/*
 * Renders each registration's animal ratings as a small grid inside a panel. GetDetailItem builds
 * a crosstab whose single body cell is grouped by Fields.Column and Fields.Row, and records the
 * definition's sub-column count against that crosstab. When the crosstab binds to a
 * DefaultRegistrationCompetition, Crosstab_ItemDataBinding uses that count to lay every animal of
 * every box into rows and columns, then sets the result as the crosstab's data source. The cell
 * calls the static Format method from its expression, and DisplayStrikeout drives a strikeout
 * rule. GetDetailItem must run for a crosstab before it binds, or the count lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using FormattingRule = Telerik.Reporting.Drawing.FormattingRule;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class AnimalRatingsColumn : RankingListColumn
    { 
        public AnimalRatingsColumn()
        {
            DefaultColumnWidth = 30;
            ratingColumnCountsPerCrosstab = new Dictionary<Crosstab, Int32>();
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var animalRatingsRankingListColumn = (AnimalRatingsRankingListColumn) columnDefinition;
            // Each rating cell gets an equal share of the column. For example, 30 mm with 3
            // sub-columns gives 10 mm per cell.
            var ratingColumnWidthMm = columnDefinition.ReportColumnWidth / animalRatingsRankingListColumn.SubColumnCount;
            this.ratingColumnWidth = new Unit(ratingColumnWidthMm, UnitType.Mm);

            var crosstab = new Crosstab();
            var ratingTextBox = new TextBox
            {
                Value =
                    "=Wellatix.Klex.Reports.Catalog.AnimalRatingsColumn.Format(" +
                    animalRatingsRankingListColumn.NrOfDecimalPlaces + ",Fields.Rating)",
                Style = {TextAlign = HorizontalAlign.Right}
            };
            // The filter compares against the string "True", matching the DisplayStrikeout value
            // of each CrosstabRating.
            var strikeoutRule = new FormattingRule();
            strikeoutRule.Filters.Add(new Telerik.Reporting.Filter("=Fields.DisplayStrikeout",
                FilterOperator.Equal, "True"));
            strikeoutRule.Style.Font.Strikeout = true;
            ratingTextBox.ConditionalFormatting.Add(strikeoutRule);
            ratingTextBox.CanShrink = false;
            ratingTextBox.CanGrow = false;
            ratingTextBox.Height = report.PaperSize.AdjustUnit(Unit.Mm(4));
            ratingTextBox.Width = this.ratingColumnWidth;
            // The body holds exactly one cell. The column and row groups below repeat it once per
            // distinct Column and Row value in the data source.
            crosstab.Body.Columns.Add(new TableBodyColumn(this.ratingColumnWidth));
            crosstab.Body.Rows.Add(new TableBodyRow(Unit.Zero));
            crosstab.Body.SetCellContent(0, 0, ratingTextBox);
            var columnGroup = new TableGroup();
            columnGroup.Groupings.Add("=Fields.Column");
            crosstab.ColumnGroups.Add(columnGroup);
            var rowGroup = new TableGroup();
            rowGroup.Groupings.Add("=Fields.Row");
            crosstab.RowGroups.Add(rowGroup);

            crosstab.Items.Add(ratingTextBox);

            // No data source is set here. The handler builds it when each crosstab instance binds.
            crosstab.ItemDataBinding += this.Crosstab_ItemDataBinding;

            // The processing table's ItemDefinition is this crosstab, so the handler can find the
            // count again.
            ratingColumnCountsPerCrosstab.Add(crosstab, animalRatingsRankingListColumn.SubColumnCount);

            var panel = new Panel();
            panel.Items.Add(crosstab);
            // Panel width equals cell width times sub-columns, e.g. 10 mm × 3 = 30 mm.
            panel.Width = this.ratingColumnWidth.Multiply(animalRatingsRankingListColumn.SubColumnCount);

            return panel;
        }

        /// <summary>
        /// Called from the report expression. Null or empty gives "". Unparseable text is returned
        /// unchanged. Parsing uses the current culture.
        /// </summary>
        public static string Format(int nrOfDecimalPlaces, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            double doubleValue;
            if (double.TryParse(value, out doubleValue))
            {
                // For 2 decimal places, "0.".PadRight(4, '0') gives the format "0.00", so "7.5"
                // becomes "7.50". For 0 places, "0" rounds to a whole number.
                return nrOfDecimalPlaces != 0 ? doubleValue.ToString("0.".PadRight(2 + nrOfDecimalPlaces, '0')) : doubleValue.ToString("0");
            }
            return value;
        }


        /// <summary>
        /// Numbering starts at 1 and follows box order, then animal order within each box.
        /// </summary>
        private void Crosstab_ItemDataBinding(object sender, EventArgs e)
        {
            var crosstab = (Telerik.Reporting.Processing.Table) sender;
            // A sub-column count of zero makes the modulo below throw DivideByZeroException.
            var ratingColumnCount = ratingColumnCountsPerCrosstab[(Crosstab) crosstab.ItemDefinition];
            var registrationCompetition = (DefaultRegistrationCompetition) crosstab.DataObject.RawData;
            var dataSource = new List<CrosstabRating>();
            var index = 1;
            var rating = registrationCompetition.CalculateRatingValue();
            foreach (var animal in registrationCompetition.Registration.Boxes.SelectMany(b => b.Animals))
            {
                var ratingText = animal.Judgement == null ? string.Empty : animal.Judgement.ToString();
                string text;
                bool displayStrikeout = false;
                switch (animal.Status)
                {
                    case AnimalStatus.Valid:
                        // A valid animal is struck only if it has a judgement and equals the
                        // animal that CalculateRatingValue marked as struck.
                        displayStrikeout = animal.Judgement != null && animal.Equals(rating.StrikedAnimal);
                        text = ratingText;
                        break;
                    case AnimalStatus.IncorrectClass:
                    case AnimalStatus.NotPresent:
                    case AnimalStatus.NotRated:
                    case AnimalStatus.IncorrectDelivery:
                        // These statuses show a translated caption, looked up by the enum name,
                        // instead of a judgement.
                        text = Captions[animal.Status.ToString()];
                        break;
                    case AnimalStatus.ZeroZero:
                        text = ratingText;
                        displayStrikeout = true;
                        break;
                    default:
                        text = "n/a";
                        break;
                }

                // With 3 sub-columns, indexes 1, 2, 3, 4 give columns 1, 2, 0, 1 and rows 1, 1, 1,
                // 2.
                dataSource.Add(new CrosstabRating(text, index % ratingColumnCount,
                    (int) Math.Ceiling((double) index / ratingColumnCount), displayStrikeout));
                index++;
            }

            crosstab.DataSource = dataSource;
        }


        public override string Code
        {
            get
            {
                return "animalRatingsColumn";
            }
        }

        /// <summary>
        /// Fewer than 3 sub-columns switches the header to the "ratingsShort" caption key.
        /// </summary>
        public override string GetHeaderCaptionKey(RankingListColumnDefinition columnDefinition)
        {
            if (((AnimalRatingsRankingListColumn) columnDefinition).SubColumnCount < 3)
            {
                return "ratingsShort";
            }
            return base.GetHeaderCaptionKey(columnDefinition);
        }

        /// <summary>
        /// One grid cell of the crosstab data source. Its property names match the Fields.Rating,
        /// Fields.Row, Fields.Column and Fields.DisplayStrikeout expressions.
        /// </summary>
        struct CrosstabRating
        {
            public CrosstabRating(string rating, int column, int row)
                : this(rating, column, row, false)
            {
            }

            public CrosstabRating(string rating, int column, int row, bool displayStrikeout)
            {
                Rating = rating;
                Row = row;
                Column = column;
                DisplayStrikeout = displayStrikeout;
            }

            public string Rating { get; }
            public int Row { get; }
            public int Column { get; }
            public bool DisplayStrikeout { get; set; }
        }

        private ICaptionProvider captions;
        /// <summary>
        /// Fetched lazily from Translator.Instance on first use, then cached.
        /// </summary>
        public ICaptionProvider Captions
        {
            get
            {
                if (captions == null)
                {
                    captions = Translator.Instance.Captions;
                }
                return captions;
            }
        }

        /// <summary>
        /// Keyed by crosstab definition, because one column object can build several crosstabs with
        /// different sub-column counts.
        /// </summary>
        private Dictionary<Crosstab, int> ratingColumnCountsPerCrosstab;

        public override RankingListColumnDefinition CreateColumnDefinition()
        {
            return new AnimalRatingsRankingListColumn()
            {
                Code = this.Code,
                SubColumnCount = AnimalRatingsColumn.ratingColumnCountDefault,
                ReportColumnWidth = DefaultColumnWidth
            };
        }

        /// <summary>
        /// Overwritten by each GetDetailItem call with that definition's cell width.
        /// </summary>
        private Unit ratingColumnWidth = Unit.Mm(10);
        private const int ratingColumnCountDefault = 3;
    }
}
