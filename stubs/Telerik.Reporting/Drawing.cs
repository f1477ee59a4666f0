// Plain stand-in for Telerik Reporting, written for Klex from its callers; its renderer makes a one-page PDF naming the report.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    // Mm comes first so that default(Unit) is 0 mm, the same as Unit.Zero.
    public enum UnitType { Mm, Cm, Inch, Point, Pixel }

    public readonly struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Zero = new Unit(0, UnitType.Mm);

        private readonly double value;
        private readonly UnitType type;

        public Unit(double value, UnitType type)
        {
            this.value = value;
            this.type = type;
        }

        public double Value => this.value;

        public static Unit Cm(double value) => new Unit(value, UnitType.Cm);
        public static Unit Mm(double value) => new Unit(value, UnitType.Mm);
        public static Unit Point(double value) => new Unit(value, UnitType.Point);
        public static Unit Pixel(double value) => new Unit(value, UnitType.Pixel);

        // Millimetres per unit: 1 in = 25.4 mm = 2.54 cm = 72 pt = 96 px.
        private static double MmPer(UnitType type)
        {
            switch (type)
            {
                case UnitType.Mm: return 1;
                case UnitType.Cm: return 10;
                case UnitType.Inch: return 25.4;
                case UnitType.Point: return 25.4 / 72;
                case UnitType.Pixel: return 25.4 / 96;
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        // The other unit's value expressed in this unit's type.
        private double ValueOf(Unit other) =>
            other.type == this.type ? other.value : other.value * MmPer(other.type) / MmPer(this.type);

        private double InMm => this.value * MmPer(this.type);

        public Unit Add(Unit other) => new Unit(this.value + this.ValueOf(other), this.type);
        public Unit Subtract(Unit other) => new Unit(this.value - this.ValueOf(other), this.type);
        public Unit Multiply(double factor) => new Unit(this.value * factor, this.type);
        public Unit Divide(double divisor) => new Unit(this.value / divisor, this.type);

        public static Unit operator +(Unit left, Unit right) => left.Add(right);
        public static Unit operator -(Unit left, Unit right) => left.Subtract(right);
        public static bool operator ==(Unit left, Unit right) => left.Equals(right);
        public static bool operator !=(Unit left, Unit right) => !left.Equals(right);

        // Compared in millimetres, rounded so that 2.54 cm equals 1 in despite binary fractions.
        public bool Equals(Unit other) => Math.Round(this.InMm, 6) == Math.Round(other.InMm, 6);
        public override bool Equals(object obj) => obj is Unit other && this.Equals(other);
        public override int GetHashCode() => (Math.Round(this.InMm, 6) + 0.0).GetHashCode();
    }

    public readonly struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            this.Width = width;
            this.Height = height;
        }

        public Unit Width { get; }
        public Unit Height { get; }
    }

    public readonly struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            this.X = x;
            this.Y = y;
        }

        public Unit X { get; }
        public Unit Y { get; }
    }

    public class MarginsU
    {
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }

        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    public class PaddingU
    {
        public Unit Left { get; set; }
        public Unit Top { get; set; }
        public Unit Right { get; set; }
        public Unit Bottom { get; set; }
    }

    // Enum members start at 1 so that a default value means "not set".
    public enum HorizontalAlign { Left = 1, Center, Right }
    public enum VerticalAlign { Top = 1, Middle }
    public enum BorderType { Solid = 1, Dashed, Double }
    public enum ImageSizeMode { Stretch = 1 }

    public class BorderStyle
    {
        public BorderType Default { get; set; }
        public BorderType Top { get; set; }
        public BorderType Bottom { get; set; }
    }

    public class BorderWidth
    {
        public Unit Default { get; set; }
        public Unit Bottom { get; set; }
    }

    public class Font
    {
        public string Name { get; set; }
        public Unit Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikeout { get; set; }
    }

    public class Style
    {
        public Color BackgroundColor { get; set; }
        public Color Color { get; set; }
        public Font Font { get; } = new Font();
        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
        public PaddingU Padding { get; } = new PaddingU();
        public BorderStyle BorderStyle { get; } = new BorderStyle();
        public BorderWidth BorderWidth { get; } = new BorderWidth();
        public bool Visible { get; set; } = true;
    }

    public class FormattingRule
    {
        public FilterCollection Filters { get; } = new FilterCollection();
        public Style Style { get; } = new Style();
    }

    public interface ISelector { }

    public class StyleSelector : ISelector
    {
        public StyleSelector(string styleName)
        {
            this.StyleName = styleName;
        }

        public string StyleName { get; }
    }

    public class StyleRule
    {
        public List<ISelector> Selectors { get; } = new List<ISelector>();
        public Style Style { get; } = new Style();
    }
}

namespace Telerik.Reporting.Drawing.Shapes
{
    public enum LineDirection { EW = 1 }

    public abstract class ShapeBase { }

    public class LineShape : ShapeBase
    {
        public LineShape(LineDirection direction)
        {
            this.Direction = direction;
        }

        public LineDirection Direction { get; }
    }
}
