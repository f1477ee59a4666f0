/*
 * Builds label sheets at run time. Each LabelReportField yields one single-line item, and
 * LabelReport stacks the chosen items vertically in a detail section that forms one label. Callers
 * set margins, label size, labels per row and spacing in millimetres, then call AddField once per
 * field in display order. Each call places the new item below the earlier ones, using a running
 * field count and the accumulated font height.
 */
using System;
using System.Collections.Generic;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Labels
{
    /// <summary>
    /// Base for label fields. Code names the field, and GetReportItem returns the data-bound item
    /// for one label.
    /// </summary>
    public abstract class LabelReportField
    {
        public abstract string Code { get; }

        internal abstract ReportItem GetReportItem(Report report);

        /// <summary>
        /// Turns wrapping off so each field stays on one line, which the fixed vertical stacking in
        /// AddField relies on.
        /// </summary>
        protected static TextBox CreateTextBox()
        {
            var textBox = new TextBox();
            textBox.TextWrap = false;
            return textBox;
        }
    }

    public class LabelReport : Report
    {
        /// <summary>
        /// The single detail section. Every field item goes here, and its height is the label
        /// height.
        /// </summary>
        private DetailSection detail;
        /// <summary>
        /// Number of fields added so far; it indexes the spacing for the next field.
        /// </summary>
        private int fieldCount;
        /// <summary>
        /// Sum of the point sizes of the fields added so far, used as their combined text height.
        /// </summary>
        private Unit totalFieldHeight;
        /// <summary>
        /// Millimetre constants used in AddField for the gap between fields and the label's inner
        /// margins.
        /// </summary>
        private const double fieldVerticalSpacing = 1.5;
        private const double labelMarginLeft = 1.5;
        private const double labelMarginTop = 1.5;
        private const double labelMarginBottom = 1;
        private const double labelMarginRight = 4;
        /// <summary>
        /// Added by the ExhibitionName setter when no parameter with that name exists yet.
        /// </summary>
        private ReportParameter reportParameter1 = new ReportParameter();

        /// <summary>
        /// Starts on A4 with zero margins and zero column spacing and adds the empty detail
        /// section. The property setters overwrite these values later.
        /// </summary>
        public LabelReport()
        {
            totalFieldHeight = Unit.Mm(0);
            fieldCount = 0;
            UnitOfMeasure = Telerik.Reporting.Drawing.UnitType.Mm;

            PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            detail = new DetailSection();

            PageSettings.Margins.Left = Unit.Zero;
            PageSettings.Margins.Top = Unit.Zero;
            PageSettings.Margins.Right = Unit.Zero;
            PageSettings.Margins.Bottom = Unit.Zero;
            PageSettings.ColumnSpacing = Unit.Zero;
            Items.Add(detail);
        }

        #region Properties related to Report (main settings)

        /// <summary>
        /// The setter adds the parameter only when the lookup by name returns null, then assigns
        /// the value, so later sets update the same parameter.
        /// </summary>
        public string ExhibitionName
        {
            get
            {
                return this.ReportParameters["ExhibitionName"].Value.ToString();
            }
            set
            {
                if (this.ReportParameters["ExhibitionName"] == null)
                {
                    this.reportParameter1.Name = "ExhibitionName";
                    this.ReportParameters.Add(reportParameter1);
                }
                this.ReportParameters["ExhibitionName"].Value = value;
            }
        }

        /// <summary>
        /// The margin properties take and return millimetres. The getter converts whatever unit the
        /// margin holds.
        /// </summary>
        public double PageMarginLeft
        {
            get
            {
                return this.ConvertToMm(this.PageSettings.Margins.Left);
            }
            set
            {
                this.PageSettings.Margins.Left = Unit.Mm(value);
            }
        }

        public double PageMarginTop
        {
            get
            {
                return this.ConvertToMm(this.PageSettings.Margins.Top);
            }
            set
            {
                this.PageSettings.Margins.Top = Unit.Mm(value);
            }
        }

        public double PageMarginBottom
        {
            get
            {
                return this.ConvertToMm(this.PageSettings.Margins.Bottom);
            }
            set
            {
                this.PageSettings.Margins.Bottom = Unit.Mm(value);
            }
        }

        public double PageMarginRight
        {
            get
            {
                return this.ConvertToMm(this.PageSettings.Margins.Right);
            }
            set
            {
                this.PageSettings.Margins.Right = Unit.Mm(value);
            }
        }

        /// <summary>
        /// Labels per row map directly to the page column count.
        /// </summary>
        public int LabelsPerRow
        {
            get
            {
                return this.PageSettings.ColumnCount;
            }
            set
            {
                this.PageSettings.ColumnCount = value;
            }
        }


        /// <summary>
        /// Example: 297 mm A4 with 10 mm top and bottom margins and 37 mm labels gives floor(277 /
        /// 37) = 7.
        /// </summary>
        public int LabelsPerColumn
        {
            get
            {
                // Ger pagesize in mm as an double (and not as Unit-class), calculate with doubles, and round down to an integer.
                return (int)Math.Floor((this.ConvertToMm(this.PageSettings.PaperSize.Height) - this.PageMarginTop - this.PageMarginBottom) / this.LabelHeight);
            }
        }

        #endregion

        #region Properties related to detail (how to specify single label)

        /// <summary>
        /// Label width is the report width. It must be set before AddField, which evaluates
        /// FieldWidth once per field.
        /// </summary>
        public double LabelWidth
        {
            get
            {
                return this.ConvertToMm(this.Width);
            }
            set
            {
                this.Width = Unit.Mm(value);
            }
        }
        public double LabelHeight
        {
            get
            {
                return this.ConvertToMm(this.detail.Height);
            }
            set
            {
                this.detail.Height = Unit.Mm(value);
            }
        }

        /// <summary>
        /// The horizontal gap between label columns, stored as the page column spacing.
        /// </summary>
        public double LabelSpacing
        {
            get
            {
                return this.ConvertToMm(this.PageSettings.ColumnSpacing);
            }
            set
            {
                this.PageSettings.ColumnSpacing = Unit.Mm(value);
            }
        }

        #endregion


        /// <summary>
        /// Adds the unit to a zero millimetre Unit so the sum comes out in millimetres, then
        /// returns the number; for example, 2.54 cm gives 25.4.
        /// </summary>
        private double ConvertToMm(Unit unit)
        {
            var tempUnit = Unit.Mm(0);
            tempUnit = tempUnit.Add(unit);
            return tempUnit.Value;
        }

        /// <summary>
        /// Creates new instances of all nine field types on each call, in this order.
        /// </summary>
        public static IEnumerable<LabelReportField> GetAvailableFields()
        {
            return new List<LabelReportField>
                {new BoxNumberField(), new BreedField(), new BreedColorField(), new UnitField(), new CategoryField(), new NameField(), new StreetField(), new ZipCodeCityField(), new ExhibitionNameField()};
        }

        /// <summary>
        /// The top is computed before fieldCount and totalFieldHeight are updated. For two 10 pt
        /// fields, the first top is 1.5 mm; the total then becomes 10 pt (about 3.53 mm), so the
        /// second top is about 3.53 + 1.5 + 1.5 = 6.53 mm.
        /// </summary>
        public void AddField(LabelReportField field, int fontSize)
        {
            var reportItem = field.GetReportItem(this);
            reportItem.Style.Font.Size = Unit.Point(fontSize);
            reportItem.Width = FieldWidth;
            reportItem.Height = Unit.Mm(1);
            reportItem.Left = Unit.Mm(labelMarginLeft);
            reportItem.Top = GetFieldTop(fieldCount);
            detail.Items.Add(reportItem);
            fieldCount++;
            totalFieldHeight = totalFieldHeight.Add(Unit.Point(fontSize));
        }

        /// <summary>
        /// Inner width is the label width minus 1.5 mm left and 4 mm right; for example, a 70 mm
        /// label gives 64.5 mm.
        /// </summary>
        private Unit FieldWidth => Width.Subtract(Unit.Mm(labelMarginLeft)).Subtract(Unit.Mm(labelMarginRight));

        /// <summary>
        /// Top = totalFieldHeight + fieldIndex × 1.5 mm + 1.5 mm. Example: third field (count 2)
        /// with totalFieldHeight 0 gives 4.5 mm.
        /// </summary>
        private Unit GetFieldTop(int fieldIndex)
        {
            return
                totalFieldHeight.Add(Unit.Mm(fieldIndex * fieldVerticalSpacing))
                    .Add(Unit.Mm(labelMarginTop));
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // reportParameter1
            // 
            this.reportParameter1.Name = "ExhibitionName";
            this.ReportParameters.Add(this.reportParameter1);
            // 
            // LabelReport
            // 
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Telerik.Reporting.Drawing.Unit(2.5399999618530273, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Left = new Telerik.Reporting.Drawing.Unit(2.5399999618530273, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Right = new Telerik.Reporting.Drawing.Unit(2.5399999618530273, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Top = new Telerik.Reporting.Drawing.Unit(2.5399999618530273, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.Font.Name = "Lucida Sans";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

    }
}
