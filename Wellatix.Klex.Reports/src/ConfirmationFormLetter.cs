/*
 * Builds a printable A4 confirmation letter with one detail band per data item, each starting on a
 * new page. Each page holds addresses, a subject, a salutation, text, a registration table and a
 * voucher grid. Callers pass captions, the language and the Contains flags through properties that
 * store them as report parameters, which the layout expressions then read.
 * AddDynamicColumnsToRegistrationTable must run after the flags are set and before rendering,
 * because it appends optional columns to the two fixed ones. During rendering,
 * detail_ItemDataBinding binds each FormLetterExhibitor's vouchers and registrations to the
 * processed crosstab and table, and expressions call GetLabel to pick captions by language.
 */
using System;
using System.Linq;

using Wellatix.Klex.Entities;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports
{
    public class ConfirmationFormLetter : KlexReport
    {
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox9;
        /// <summary>
        /// Design-time crosstab with a single cell, htmlTextBox1, which repeats for each distinct
        /// Fields.Column and Fields.Row value. The processed copy for each detail instance is found
        /// by name in detail_ItemDataBinding.
        /// </summary>
        private Telerik.Reporting.Crosstab voucherCrossTab;
        private Telerik.Reporting.HtmlTextBox htmlTextBox1;
        /// <summary>
        /// Starts with two fixed columns, box numbers and breed, defined in InitializeComponent.
        /// AddColumnToRegistrationTable appends the optional columns to their right.
        /// </summary>
        private Telerik.Reporting.Table registrationTable;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.Panel voucherPanel;

        public ConfirmationFormLetter()
        {
            InitializeComponent();
            // The flags are set explicitly so the Boolean parameters start as false rather than
            // null.
            this.ContainsBreedSize = this.ContainsGender = this.ContainsAgeClass = this.ContainsCategory = false;
            // Runs after InitializeComponent, so the font from GetFontToUse replaces the Lucida
            // Sans Unicode that InitializeComponent sets on the report style.
            Style.Font.Name = this.GetFontToUse();
        }

        public string RegistrationsLabel
        {
            get
            {
                // Throws when the parameter value is null, so set these labels before the report
                // reads them.
                return this.ReportParameters["RegistrationsLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["RegistrationsLabel"].Value = value;
            }
        }

        public string VouchersLabel
        {
            get
            {
                return this.ReportParameters["VouchersLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["VouchersLabel"].Value = value;
            }
        }

        public string BoxesLabel
        {
            get
            {
                return this.ReportParameters["BoxesLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["BoxesLabel"].Value = value;
            }
        }

        public string UnitLabel
        {
            get
            {
                return this.ReportParameters["UnitLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["UnitLabel"].Value = value;
            }
        }

        public string BreedLabel
        {
            get
            {
                return this.ReportParameters["BreedLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["BreedLabel"].Value = value;
            }
        }

        /// <summary>
        /// The unit and age class column expressions pass this value to GetLabel, which compares it
        /// with Caption.LanguageId, so it must use the same codes as the captions.
        /// </summary>
        public string Language
        {
            get
            {
                return this.ReportParameters["Language"].Value.ToString();
            }
            set
            {
                this.ReportParameters["Language"].Value = value;
            }
        }

        public string MixedLabel
        {
            get
            {
                return this.ReportParameters["MixedLabel"].Value.ToString();
            }
            set
            {
                this.ReportParameters["MixedLabel"].Value = value;
            }
        }

        public string GenderLabel
        {
            get { return this.ReportParameters["GenderLabel"].Value.ToString(); }
            set { this.ReportParameters["GenderLabel"].Value = value; }
        }

        public string AgeClassLabel
        {
            get { return this.ReportParameters["AgeClassLabel"].Value.ToString(); }
            set { this.ReportParameters["AgeClassLabel"].Value = value; }
        }

        public string CategoryLabel
        {
            get { return this.ReportParameters["CategoryLabel"].Value.ToString(); }
            set { this.ReportParameters["CategoryLabel"].Value = value; }
        }

        public bool ContainsBreedSize
        {
            // An unset parameter reads as false.
            get { return (bool)(this.ReportParameters["ContainsBreedSize"].Value ?? false); }
            set { this.ReportParameters["ContainsBreedSize"].Value = value; }
        }

        /// <summary>
        /// Read once in AddDynamicColumnsToRegistrationTable to decide whether the column exists,
        /// and again by that column's own expression at render time. ContainsAgeClass and
        /// ContainsCategory are used the same way.
        /// </summary>
        public bool ContainsGender
        {
            get { return (bool)(this.ReportParameters["ContainsGender"].Value ?? false); }
            set { this.ReportParameters["ContainsGender"].Value = value; }
        }

        public bool ContainsAgeClass
        {
            get { return (bool)(this.ReportParameters["ContainsAgeClass"].Value ?? false); }
            set { this.ReportParameters["ContainsAgeClass"].Value = value; }
        }

        public bool ContainsCategory
        {
            get { return (bool)(this.ReportParameters["ContainsCategory"].Value ?? false); }
            set { this.ReportParameters["ContainsCategory"].Value = value; }
        }

        /// <summary>
        /// Wired to detail.ItemDataBinding in InitializeComponent, so it runs once per data item,
        /// before that detail instance renders. It works on the processed element tree, not on the
        /// design-time fields.
        /// </summary>
        private void detail_ItemDataBinding(object sender, System.EventArgs e)
        {
            var detailBand = (Telerik.Reporting.Processing.DetailSection)sender;
            // Each detail row is bound to a FormLetterExhibitor; any other data type makes this
            // cast throw.
            var data = (FormLetterExhibitor)detailBand.DataObject.RawData;

            // Voucher Cross Tab

            var vouchers = new System.Collections.Generic.List<CrossTabVoucher>();

            // voucherCount counts only non-empty vouchers, so skipped blanks leave no gaps in the grid.
            var voucherCount = 0;
            foreach (var voucher in data.Vouchers)
            {
                if (!string.IsNullOrEmpty(voucher))
                {
                    // Vouchers fill a two-column grid left to right: voucher k goes to column k %
                    // 2, row k / 2. Example: five vouchers land at (0,0),(1,0),(0,1),(1,1),(0,2).
                    var col = voucherCount % 2;
                    var row = voucherCount / 2;

                    // The crosstab groups on Fields.Column and Fields.Row, so each entry becomes
                    // one cell, and htmlTextBox1 shows its text.
                    vouchers.Add(new CrossTabVoucher(voucher, col, row));
                    voucherCount++;
                }
            }

            // An odd count leaves the last row half full; a blank entry fills cell (1, n) so the
            // crosstab keeps two columns. The border rule on htmlTextBox1 draws no frame around
            // this blank cell.
            if (voucherCount % 2 == 1)
            {
                // fill a grid of 2xn always.
                vouchers.Add(new CrossTabVoucher(string.Empty, (voucherCount % 2), (voucherCount / 2)));
            }

            // The crosstab sits inside voucherPanel, so it has to be looked up under the panel
            // rather than directly under the detail band. The names must match the Name values set
            // in InitializeComponent.
            var panel = Telerik.Reporting.Processing.ElementTreeHelper.GetChildByName(detailBand, "voucherPanel");
            // This local shadows the field of the same name. The field is the design-time
            // Crosstab, while this is the processed Table for the current detail instance, which
            // is where DataSource has to be set.
            var voucherCrossTab = (Telerik.Reporting.Processing.Table)Telerik.Reporting.Processing.ElementTreeHelper.GetChildByName(panel, "voucherCrossTab");
            // Data is bound per detail instance, so each exhibitor's page shows only that
            // exhibitor's vouchers and registrations.
            voucherCrossTab.DataSource = vouchers;

            // Unlike the crosstab, registrationTable is a direct child of the detail band, so it
            // is found without going through a panel.
            var registrationTable = (Telerik.Reporting.Processing.Table)Telerik.Reporting.Processing.ElementTreeHelper.GetChildByName(detailBand, "registrationTable");

            // Each Registration is wrapped in a TableRegistration, and both the fixed and the
            // dynamic column expressions read their Fields from these wrappers.
            registrationTable.DataSource = data.Registrations.Select(r => new TableRegistration(r));
        }

        /// <summary>
        /// Returns the caption whose LanguageId matches exactly. The first match wins. When
        /// captions is null or no caption matches, the result is an empty string. The method is
        /// public static so report expressions can call it as GetLabel(...).
        /// </summary>
        public static string GetLabel(string language, System.Collections.IEnumerable captions)
        {
            // Expressions may pass a missing caption list, which gives an empty cell instead of an
            // error.
            if (captions != null)
            {
                // The foreach casts each element to Caption, so a collection holding any other
                // type throws InvalidCastException.
                foreach (Caption caption in captions)
                {
                    // String == is ordinal and case-sensitive, so codes that differ only in letter
                    // case do not match.
                    if (caption.LanguageId == language) return caption.Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Call this once, before rendering. Each call appends columns again, and the Contains
        /// flags must be set first because they are read here.
        /// </summary>
        public void AddDynamicColumnsToRegistrationTable()
        {
            // The unit column is always included, and the other three follow their flags. The
            // order of this array fixes the order in which the columns are appended after the two
            // fixed ones.
            var columnSpecs = new[]
            {
                new { Contained = true, Header = "=Parameters.UnitLabel", Detail = "=GetLabel(Parameters.Language.Value, Fields.Unit.NameCaptions)", Width = 25.0d },
                new { Contained = this.ContainsGender, Header = "=Parameters.GenderLabel", Detail = "=IIf(Parameters.ContainsGender.Value, Fields.AnimalGenders, \"\")", Width = 10.0d },
                new { Contained = this.ContainsAgeClass, Header = "=Parameters.AgeClassLabel", Detail = "=IIf(not(Parameters.ContainsAgeClass.Value) Or Fields.AgeClass is null, \"\", GetLabel(Parameters.Language.Value, Fields.AgeClass.Names))", Width = 12.0d },
                new { Contained = this.ContainsCategory, Header = "=Parameters.CategoryLabel", Detail = "=IIf(not(Parameters.ContainsCategory.Value) Or Fields.Category is null, \"\", Fields.Category)", Width = 24.0d }
            };

            // The dynamic columns share 60.5 mm, so the table keeps the same total width however
            // many optional columns are included.
            var totalWidth = 60.5d;
            var columns = columnSpecs.Where(c => c.Contained).ToArray();
            // Never zero, because the unit column is always included, so factor is finite. With
            // all four columns the sum is 71, factor is about 0.852, and the unit column becomes
            // about 21.3 mm.
            var itemsTotalWidth = columns.Sum(c => c.Width);
            // Widths are scaled so the included columns fill that space. Example: with only the
            // unit column (25) and the gender column (10), factor = 60.5 / 35 ≈ 1.73, giving about
            // 43.2 mm and 17.3 mm.
            var factor = totalWidth / itemsTotalWidth;

            // Widths are in millimetres, and each call appends one column in spec order.
            Array.ForEach(columns, c => this.AddColumnToRegistrationTable(c.Header, c.Detail, Telerik.Reporting.Drawing.Unit.Mm(c.Width * factor)));
        }

        /// <summary>
        /// Adds a column to the registrationTable
        /// </summary>
        private void AddColumnToRegistrationTable(string headerExpression, string detailExpression, Telerik.Reporting.Drawing.Unit width)
        {
            // Create a column for the actual table body.
            var bodyColumn = new TableBodyColumn(width);

            // Create a column group
            var headerGroup = new TableGroup();

            // Create a table cell for header
            var headerTextBox = new TextBox()
            {
                Value = headerExpression,
                Size = new Telerik.Reporting.Drawing.SizeU(width, Telerik.Reporting.Drawing.Unit.Mm(6)),
                Style = { Font = { Bold = true }, VerticalAlign = VerticalAlign.Middle }
            };

            // Assign the header table cell to a table column group. This way the table group will become 
            // a header table band cell.
            headerGroup.ReportItem = headerTextBox;

            // Create a table cell for the actual column data.
            var detailTextBox = new TextBox()
            {
                Value = detailExpression,
                Size = new Telerik.Reporting.Drawing.SizeU(width, Telerik.Reporting.Drawing.Unit.Mm(6)),
                Style = { VerticalAlign = VerticalAlign.Middle }
            };

            // add discolored rows
            var rule = new Telerik.Reporting.Drawing.FormattingRule();
            rule.Style.BackgroundColor = System.Drawing.Color.FromArgb(216, 216, 216);
            // This uses the same rule as the fixed columns, so every other row is shaded across
            // the whole table.
            rule.Filters.Add("= RowNumber() % 2", FilterOperator.Equal, "1");

            detailTextBox.ConditionalFormatting.Add(rule);


            // Add the cells for the header and the actual data to the report.
            this.registrationTable.Items.AddRange(new ReportItemBase[] { headerTextBox, detailTextBox });

            // Add the new column the body of the table.
            this.registrationTable.Body.Columns.Add(bodyColumn);
            // The header group has to be added in the same order as the body column so the header
            // lines up with its column.
            this.registrationTable.ColumnGroups.Add(headerGroup);

            // Row 0 is the table's only body row, and Count - 1 is the column just added, so the
            // body column must be added before this call.
            this.registrationTable.Body.SetCellContent(
                    0,
                    this.registrationTable.Body.Columns.Count - 1,
                    detailTextBox);
        }

        /// <summary>
        /// Builds the fixed layout and registers the fourteen report parameters that the properties
        /// read and write by name. detail_ItemDataBinding finds voucherPanel, voucherCrossTab and
        /// registrationTable by their Name values, so renaming them here breaks data binding.
        /// Positions are in centimetres from the top of the detail band, which is 26.7 cm high.
        /// voucherPanel has CanShrink set, so it may shrink to fit its content.
        /// </summary>
        private void InitializeComponent()
        {
            var boxesHeaderGroup = new Telerik.Reporting.TableGroup();
            var breedHeaderGroup = new Telerik.Reporting.TableGroup();
            var detailGroup = new Telerik.Reporting.TableGroup();
            var boxNumbersRowRule = new Telerik.Reporting.Drawing.FormattingRule();
            var breedRowRule = new Telerik.Reporting.Drawing.FormattingRule();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmationFormLetter));
            var voucherColumnGroup = new Telerik.Reporting.TableGroup();
            var voucherRowGroup = new Telerik.Reporting.TableGroup();
            var voucherBorderRule = new Telerik.Reporting.Drawing.FormattingRule();
            var registrationsLabelParameter = new Telerik.Reporting.ReportParameter();
            var vouchersLabelParameter = new Telerik.Reporting.ReportParameter();
            var boxesLabelParameter = new Telerik.Reporting.ReportParameter();
            var breedLabelParameter = new Telerik.Reporting.ReportParameter();
            var unitLabelParameter = new Telerik.Reporting.ReportParameter();
            var languageParameter = new Telerik.Reporting.ReportParameter();
            var mixedLabelParameter = new Telerik.Reporting.ReportParameter();
            var containsBreedSizeParameter = new Telerik.Reporting.ReportParameter();
            var containsGenderParameter = new Telerik.Reporting.ReportParameter();
            var containsAgeClassParameter = new Telerik.Reporting.ReportParameter();
            var containsCategoryParameter = new Telerik.Reporting.ReportParameter();
            var genderLabelParameter = new Telerik.Reporting.ReportParameter();
            var ageClassLabelParameter = new Telerik.Reporting.ReportParameter();
            var categoryLabelParameter = new Telerik.Reporting.ReportParameter();
            this.textBox10 = new Telerik.Reporting.TextBox();
            this.textBox11 = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.textBox6 = new Telerik.Reporting.TextBox();
            this.textBox8 = new Telerik.Reporting.TextBox();
            this.registrationTable = new Telerik.Reporting.Table();
            this.textBox13 = new Telerik.Reporting.TextBox();
            this.textBox14 = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.textBox7 = new Telerik.Reporting.TextBox();
            this.voucherPanel = new Telerik.Reporting.Panel();
            this.textBox9 = new Telerik.Reporting.TextBox();
            this.voucherCrossTab = new Telerik.Reporting.Crosstab();
            this.htmlTextBox1 = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // textBox10
            // 
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.450000047683716D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.textBox10.Style.Font.Bold = true;
            this.textBox10.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox10.Value = "=Parameters.BoxesLabel";
            // 
            // textBox11
            // 
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.5D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.textBox11.Style.Font.Bold = true;
            this.textBox11.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox11.Value = "=Parameters.BreedLabel";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(26.700000762939453D);
            this.detail.Items.AddRange(new ReportItemBase[] {
                this.textBox2,
                this.textBox3,
                this.textBox4,
                this.textBox5,
                this.textBox6,
                this.textBox8,
                this.registrationTable,
                this.textBox1,
                this.textBox7,
                this.voucherPanel});
            this.detail.Name = "detail";
            this.detail.PageBreak = PageBreak.Before;
            this.detail.ItemDataBinding += new System.EventHandler(this.detail_ItemDataBinding);
            // 
            // textBox2
            // 
            this.textBox2.CanGrow = false;
            this.textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(3.700000047683716D));
            this.textBox2.Name = "textBox1";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.999899864196777D), Telerik.Reporting.Drawing.Unit.Cm(0.39999979734420776D));
            this.textBox2.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.textBox2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.textBox2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBox2.Style.Font.Underline = false;
            this.textBox2.Value = "=Fields.SenderAddress";
            // 
            // textBox3
            // 
            this.textBox3.CanGrow = false;
            this.textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(4.400000095367432D));
            this.textBox3.Name = "textBox1";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D), Telerik.Reporting.Drawing.Unit.Cm(3.599799633026123D));
            this.textBox3.Style.TextAlign = HorizontalAlign.Left;
            this.textBox3.Style.VerticalAlign = VerticalAlign.Top;
            this.textBox3.Value = "=Fields.Exhibitor.Individual.FullAddress";
            // 
            // textBox4
            // 
            this.textBox4.CanGrow = false;
            this.textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(8D));
            this.textBox4.Name = "textBox1";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D), Telerik.Reporting.Drawing.Unit.Cm(0.5000002384185791D));
            this.textBox4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBox4.Style.VerticalAlign = VerticalAlign.Top;
            this.textBox4.Value = "=Fields.CityDate";
            // 
            // textBox5
            // 
            this.textBox5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(9.300000190734863D));
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D), Telerik.Reporting.Drawing.Unit.Cm(1.0000003576278687D));
            this.textBox5.Style.Font.Bold = true;
            this.textBox5.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.textBox5.Style.TextAlign = HorizontalAlign.Left;
            this.textBox5.Style.VerticalAlign = VerticalAlign.Top;
            this.textBox5.Value = "=Fields.Subject";
            // 
            // textBox6
            // 
            this.textBox6.CanGrow = false;
            this.textBox6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(10.300002098083496D));
            this.textBox6.Name = "textBox1";
            this.textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D), Telerik.Reporting.Drawing.Unit.Cm(0.8997992873191833D));
            this.textBox6.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.textBox6.Style.VerticalAlign = VerticalAlign.Top;
            this.textBox6.Value = "=Fields.FullSalutation";
            // 
            // textBox8
            // 
            this.textBox8.CanGrow = false;
            this.textBox8.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(13.10000228881836D));
            this.textBox8.Name = "textBox5";
            this.textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D), Telerik.Reporting.Drawing.Unit.Cm(0.5000002384185791D));
            this.textBox8.Style.Font.Bold = true;
            this.textBox8.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.textBox8.Style.TextAlign = HorizontalAlign.Left;
            this.textBox8.Style.VerticalAlign = VerticalAlign.Top;
            this.textBox8.Value = "=Parameters.RegistrationsLabel";
            // 
            // registrationTable
            // 
            this.registrationTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.4499998092651367D)));
            this.registrationTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(8.5D)));
            this.registrationTable.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5999997854232788D)));
            this.registrationTable.Body.SetCellContent(0, 0, this.textBox13);
            this.registrationTable.Body.SetCellContent(0, 1, this.textBox14);
            boxesHeaderGroup.ReportItem = this.textBox10;
            breedHeaderGroup.ReportItem = this.textBox11;
            this.registrationTable.ColumnGroups.Add(boxesHeaderGroup);
            this.registrationTable.ColumnGroups.Add(breedHeaderGroup);
            this.registrationTable.Items.AddRange(new ReportItemBase[] {
                this.textBox13,
                this.textBox14,
                this.textBox10,
                this.textBox11});
            this.registrationTable.KeepTogether = false;
            this.registrationTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(13.800000190734863D));
            this.registrationTable.Name = "registrationTable";
            detailGroup.Groupings.Add(new Grouping(null));
            detailGroup.Name = "DetailGroup";
            this.registrationTable.RowGroups.Add(detailGroup);
            this.registrationTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.949999809265137D), Telerik.Reporting.Drawing.Unit.Cm(1.1999998092651367D));
            // 
            // textBox13
            // 
            boxNumbersRowRule.Filters.Add(new Filter("= RowNumber() % 2", FilterOperator.Equal, "1"));
            boxNumbersRowRule.Style.BackgroundColor = System.Drawing.Color.FromArgb(216, 216, 216);
            this.textBox13.ConditionalFormatting.AddRange(new FormattingRule[] { boxNumbersRowRule });
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.450000047683716D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.textBox13.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox13.Value = "=Fields.BoxNumbers";
            // 
            // textBox14
            // 
            breedRowRule.Filters.Add(new Filter("= RowNumber() % 2", FilterOperator.Equal, "1"));
            breedRowRule.Style.BackgroundColor = System.Drawing.Color.FromArgb(216, 216, 216);
            this.textBox14.ConditionalFormatting.AddRange(new FormattingRule[] { breedRowRule });
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.5D), Telerik.Reporting.Drawing.Unit.Cm(0.5999997854232788D));
            this.textBox14.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox14.Value = resources.GetString("textBox14.Value");
            // 
            // textBox1
            // 
            this.textBox1.CanGrow = false;
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010007261880673468D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.99970054626465D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000834465027D));
            this.textBox1.Style.TextAlign = HorizontalAlign.Right;
            this.textBox1.Value = "=Fields.HeaderTitle";
            // 
            // textBox7
            // 
            this.textBox7.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(11.199999809265137D));
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.97334098815918D), Telerik.Reporting.Drawing.Unit.Cm(1.599999189376831D));
            this.textBox7.Value = "=Fields.Text";
            // 
            // voucherPanel
            // 
            this.voucherPanel.CanShrink = true;
            this.voucherPanel.Items.AddRange(new ReportItemBase[] {
                this.textBox9,
                this.voucherCrossTab});
            this.voucherPanel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(15.699999809265137D));
            this.voucherPanel.Name = "voucherPanel";
            this.voucherPanel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999799728393555D), Telerik.Reporting.Drawing.Unit.Cm(4.1999993324279785D));
            // 
            // textBox9
            // 
            this.textBox9.CanGrow = false;
            this.textBox9.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox9.Name = "textBox5";
            this.textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D), Telerik.Reporting.Drawing.Unit.Cm(0.5000002384185791D));
            this.textBox9.Style.Font.Bold = true;
            this.textBox9.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.textBox9.Style.TextAlign = HorizontalAlign.Left;
            this.textBox9.Style.VerticalAlign = VerticalAlign.Top;
            this.textBox9.Value = "= IIf(Fields.ExhibitorHasVouchers, Parameters.VouchersLabel, \"\") ";
            // 
            // voucherCrossTab
            // 
            this.voucherCrossTab.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(8.5D)));
            this.voucherCrossTab.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(3.500000238418579D)));
            this.voucherCrossTab.Body.SetCellContent(0, 0, this.htmlTextBox1);
            voucherColumnGroup.Groupings.Add(new Grouping("=Fields.Column"));
            voucherColumnGroup.Name = "ColumnGroup";
            this.voucherCrossTab.ColumnGroups.Add(voucherColumnGroup);
            this.voucherCrossTab.Items.AddRange(new ReportItemBase[] { this.htmlTextBox1 });
            this.voucherCrossTab.KeepTogether = false;
            this.voucherCrossTab.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0.6999992728233337D));
            this.voucherCrossTab.Name = "voucherCrossTab";
            voucherRowGroup.Groupings.Add(new Grouping("=Fields.Row"));
            voucherRowGroup.Name = "RowGroup";
            this.voucherCrossTab.RowGroups.Add(voucherRowGroup);
            this.voucherCrossTab.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.5D), Telerik.Reporting.Drawing.Unit.Cm(3.500000238418579D));
            // 
            // htmlTextBox1
            // 
            voucherBorderRule.Filters.Add(new Filter("=Fields.VoucherText", FilterOperator.NotEqual, "=\"\""));
            voucherBorderRule.Style.BorderStyle.Default = BorderType.Double;
            this.htmlTextBox1.ConditionalFormatting.AddRange(new FormattingRule[] { voucherBorderRule });
            this.htmlTextBox1.Name = "htmlTextBox1";
            this.htmlTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.5D), Telerik.Reporting.Drawing.Unit.Cm(3.500000238418579D));
            this.htmlTextBox1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.5D);
            this.htmlTextBox1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.5D);
            this.htmlTextBox1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0.5D);
            this.htmlTextBox1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.5D);
            this.htmlTextBox1.Style.TextAlign = HorizontalAlign.Center;
            this.htmlTextBox1.Style.VerticalAlign = VerticalAlign.Middle;
            this.htmlTextBox1.StyleName = "";
            this.htmlTextBox1.Value = "=Fields.VoucherText";
            // 
            // ConfirmationFormLetter
            // 
            this.Items.AddRange(new ReportItemBase[] { this.detail });
            this.Name = "ConfirmationFormLetter";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new MarginsU(Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(2D), Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(1.5D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            registrationsLabelParameter.Name = "RegistrationsLabel";
            vouchersLabelParameter.Name = "VouchersLabel";
            boxesLabelParameter.Name = "BoxesLabel";
            breedLabelParameter.Name = "BreedLabel";
            unitLabelParameter.Name = "UnitLabel";
            languageParameter.Name = "Language";
            mixedLabelParameter.Name = "MixedLabel";
            containsBreedSizeParameter.Name = "ContainsBreedSize";
            containsBreedSizeParameter.Type = ReportParameterType.Boolean;
            containsGenderParameter.Name = "ContainsGender";
            containsGenderParameter.Type = ReportParameterType.Boolean;
            containsAgeClassParameter.Name = "ContainsAgeClass";
            containsAgeClassParameter.Type = ReportParameterType.Boolean;
            containsCategoryParameter.Name = "ContainsCategory";
            containsCategoryParameter.Type = ReportParameterType.Boolean;
            genderLabelParameter.Name = "GenderLabel";
            ageClassLabelParameter.Name = "AgeClassLabel";
            categoryLabelParameter.Name = "CategoryLabel";
            this.ReportParameters.Add(registrationsLabelParameter);
            this.ReportParameters.Add(vouchersLabelParameter);
            this.ReportParameters.Add(boxesLabelParameter);
            this.ReportParameters.Add(breedLabelParameter);
            this.ReportParameters.Add(unitLabelParameter);
            this.ReportParameters.Add(languageParameter);
            this.ReportParameters.Add(mixedLabelParameter);
            this.ReportParameters.Add(containsBreedSizeParameter);
            this.ReportParameters.Add(containsGenderParameter);
            this.ReportParameters.Add(containsAgeClassParameter);
            this.ReportParameters.Add(containsCategoryParameter);
            this.ReportParameters.Add(genderLabelParameter);
            this.ReportParameters.Add(ageClassLabelParameter);
            this.ReportParameters.Add(categoryLabelParameter);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Style.Font.Name = "Lucida Sans Unicode";
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(16.999900817871094D);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

    }
}
