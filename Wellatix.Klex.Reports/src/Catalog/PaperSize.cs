/*
 * Describes page geometry and font sizes for catalog reports. The abstract PaperSize lists what
 * every layout must supply, and PaperSizeA4 provides a single-column A4 page. Width is the
 * printable width between the side margins, and TotalWidth defaults to it. AdjustUnit lets a
 * layout scale small measures such as the left text box padding.
 */
using System.Drawing.Printing;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    public abstract class PaperSize
    {
        public abstract int DefaultFontSize { get; }
        /// <summary>
        /// Turns the integer DefaultFontSize into a point Unit; for example, 10 becomes 10 pt.
        /// </summary>
        internal Unit DefaultFontSizeUnit => Unit.Point(DefaultFontSize);
        internal abstract Unit TitleFontSize { get; }
        internal abstract Unit HeaderFooterFontSize { get; }
        internal abstract Unit Width { get; }
        internal virtual Unit TotalWidth => Width;
        internal abstract Unit Height { get; }
        internal abstract PaperKind PaperKind { get; }
        internal abstract Unit MarginLeft { get; }
        internal abstract Unit MarginTop { get; }
        internal abstract Unit MarginRight { get; }
        internal abstract Unit MarginBottom { get; }

        /// <summary>
        /// Returns the unit unchanged by default. An override also changes LeftTextBoxPadding,
        /// which is built through this method.
        /// </summary>
        public virtual Unit AdjustUnit(Unit unit)
        { return unit; }

        public Unit LeftTextBoxPadding => AdjustUnit(Unit.Mm(1));
    }


    public class PaperSizeA4 : PaperSize
    {
        public override int DefaultFontSize => 10;
        /// <summary>
        /// Printable width is the paper width minus both side margins: 210 − 18 − 18 = 174 mm.
        /// </summary>
        internal override Unit Width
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
        internal override Unit MarginLeft => Unit.Mm(18);
        internal override Unit MarginTop => Unit.Mm(10);
        internal override Unit MarginRight => Unit.Mm(18);
        internal override Unit MarginBottom => Unit.Mm(10);
        internal override Unit TitleFontSize => Unit.Point(16);
        internal override Unit HeaderFooterFontSize => Unit.Point(10);
    }

}
