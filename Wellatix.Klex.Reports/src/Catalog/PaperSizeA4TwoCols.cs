/*
 * Describes an A4 layout split into two columns, with 10 mm margins on every side and an 8 pt
 * default font. Any unit passed through AdjustUnit is scaled to 80 percent.
 */
using System.Drawing.Printing;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    public class PaperSizeA4TwoCols : PaperSize
    {
        public override int DefaultFontSize => 8;
        /// <summary>
        /// Starts from TotalWidth (190 mm), subtracts MarginRight once more (180 mm) and halves the
        /// result, giving 90 mm per column.
        /// </summary>
        internal override Unit Width
        {
            get
            {
                var width = TotalWidth;
                width = width.Subtract(MarginRight);
                return width.Divide(2);
            }
        }
        internal override Unit TotalWidth
        {
            get
            {
                var width = Unit.Mm(210);
                width = width.Subtract(MarginLeft);
                return width.Subtract(MarginRight);
            }
        }
        internal override Unit Height => Unit.Mm(297);
        internal override PaperKind PaperKind => PaperKind.A4;

        /// <summary>
        /// Scales every adjusted unit by 0.8, so LeftTextBoxPadding becomes 0.8 mm instead of 1 mm.
        /// </summary>
        public override Unit AdjustUnit(Unit unit)
        {
            return unit.Multiply(0.8);
        }

        internal override Unit MarginLeft => Unit.Mm(10);
        internal override Unit MarginTop => Unit.Mm(10);
        internal override Unit MarginRight => Unit.Mm(10);
        internal override Unit MarginBottom => Unit.Mm(10);
        internal override Unit TitleFontSize => Unit.Point(10);
        internal override Unit HeaderFooterFontSize => Unit.Point(10);
    }
}
