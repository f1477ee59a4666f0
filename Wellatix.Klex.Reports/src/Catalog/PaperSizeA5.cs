#region Using directives

using System.Drawing.Printing;
using Wellatix.Klex.Reports.Catalog;
using Telerik.Reporting.Drawing;

#endregion

namespace Wellatix.Klex.Reports.Catalog
{
	/// <summary>
	/// A5 paper size implementation
	/// </summary>
	public class PaperSizeA5 : PaperSize
	{
		/// <summary>
		/// Gets the default font size.
		/// </summary>
		public override int DefaultFontSize
		{
			// Plain number, unlike the Unit-based font sizes below.
			get { return 8; }
		}

		/// <summary>
		/// Gets the width.
		/// </summary>
		/// <value>
		/// The width.
		/// </value>
		internal override Unit Width
		{
			get
			{
				// The result is the printable width between the margins, not the sheet width: 148
				// mm minus 13 mm left and 13 mm right gives 122 mm.
				Unit result = Unit.Mm(148);
				result = result.Subtract(this.MarginLeft);
				result = result.Subtract(this.MarginRight);
				return result;
			}
		}

		/// <summary>
		/// Gets the height.
		/// </summary>
		/// <value>
		/// The height.
		/// </value>
		internal override Unit Height
		{
			// Unlike Width, the height is the full sheet height and does not subtract the top or
			// bottom margin.
			get { return Unit.Mm(210); }
		}

		/// <summary>
		/// Gets the kind of the paper.
		/// </summary>
		/// <value>
		/// The kind of the paper.
		/// </value>
		internal override PaperKind PaperKind
		{
			get { return PaperKind.A5; }
		}

		/// <summary>
		/// Adjusts a unit.
		/// </summary>
		/// <param name="unit">The unit.</param>
		/// <returns>The adjusted unit.</returns>
		public override Unit AdjustUnit(Unit unit)
		{
			// Every unit passed through here is scaled to 80 percent for this paper size, so a 10
			// mm item becomes 8 mm.
			return unit.Multiply(.8);
		}

		/// <summary>
		/// Gets the left margin.
		/// </summary>
		/// <value>
		/// The left margin.
		/// </value>
		internal override Unit MarginLeft
		{
			get { return Unit.Mm(13); }
		}

		/// <summary>
		/// Gets the top margin.
		/// </summary>
		/// <value>
		/// The top margin.
		/// </value>
		internal override Unit MarginTop
		{
			get { return Unit.Mm(7); }
		}

		/// <summary>
		/// Gets the right margin.
		/// </summary>
		/// <value>
		/// The right margin.
		/// </value>
		internal override Unit MarginRight
		{
			get { return Unit.Mm(13); }
		}

		/// <summary>
		/// Gets the bottom margin.
		/// </summary>
		/// <value>
		/// The bottom margin.
		/// </value>
		internal override Unit MarginBottom
		{
			get { return Unit.Mm(10); }
		}

		/// <summary>
		/// Gets the size of the title font.
		/// </summary>
		/// <value>
		/// The size of the title font.
		/// </value>
		internal override Unit TitleFontSize
		{
			get { return Unit.Point(12); }
		}

		/// <summary>
		/// Gets the size of the header footer font.
		/// </summary>
		/// <value>
		/// The size of the header footer font.
		/// </value>
		internal override Unit HeaderFooterFontSize
		{
			get { return Unit.Point(8); }
		}
	}
}
