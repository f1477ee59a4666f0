// Plain stand-in for Telerik Reporting, written for Klex from its callers; its renderer makes a one-page PDF naming the report.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Drawing.Shapes;

namespace Telerik.Reporting
{
    public abstract class ReportItemBase
    {
        public string Name { get; set; }
        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
        public Style Style { get; } = new Style();
        public string StyleName { get; set; }
        public List<FormattingRule> ConditionalFormatting { get; } = new List<FormattingRule>();
        public bool Visible { get; set; } = true;

        /// <summary>
        /// This stub declares the event but never raises it, whereas Telerik raises it for each
        /// item before that item is bound to data during processing.
        /// </summary>
        public event EventHandler ItemDataBinding;
    }

    public enum DockingStyle { Top = 1 }

    [Flags]
    public enum AnchoringStyles { Left = 1, Right = 2 }

    public abstract class ReportItem : ReportItemBase
    {
        public Unit Left { get; set; }
        public Unit Top { get; set; }
        public Unit Width { get; set; }
        public Unit Height { get; set; }

        public PointU Location
        {
            get => new PointU(this.Left, this.Top);
            set
            {
                this.Left = value.X;
                this.Top = value.Y;
            }
        }

        public SizeU Size
        {
            get => new SizeU(this.Width, this.Height);
            set
            {
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }

        public DockingStyle Docking { get; set; }
        public AnchoringStyles Anchoring { get; set; }
    }

    public class TextBox : ReportItem
    {
        public string Value { get; set; }
        public string Format { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool TextWrap { get; set; } = true;
    }

    public class HtmlTextBox : ReportItem
    {
        public string Value { get; set; }
    }

    public class Panel : ReportItem
    {
        public bool CanShrink { get; set; }
    }

    public class PictureBox : ReportItem
    {
        public ImageSizeMode Sizing { get; set; }
    }

    public class Shape : ReportItem
    {
        public ShapeBase ShapeType { get; set; }
        public bool Stretch { get; set; }
    }

    public class Table : ReportItem
    {
        public object DataSource { get; set; }
        public TableBody Body { get; } = new TableBody();
        public List<TableGroup> ColumnGroups { get; } = new List<TableGroup>();
        public List<TableGroup> RowGroups { get; } = new List<TableGroup>();
        public bool KeepTogether { get; set; }
        public bool ColumnHeadersPrintOnEveryPage { get; set; }
    }

    public class Crosstab : Table { }

    public abstract class TableCellContainer
    {
        // Nothing is laid out, so the cell content is not kept.
        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item) { }
    }

    public class TableBody : TableCellContainer
    {
        public List<TableBodyColumn> Columns { get; } = new List<TableBodyColumn>();
        public List<TableBodyRow> Rows { get; } = new List<TableBodyRow>();
    }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width)
        {
            this.Width = width;
        }

        public Unit Width { get; set; }
    }

    public class TableBodyRow
    {
        public TableBodyRow(Unit height)
        {
            this.Height = height;
        }

        public Unit Height { get; set; }
    }

    public class TableGroup
    {
        public string Name { get; set; }
        public ReportItem ReportItem { get; set; }
        public GroupingCollection Groupings { get; } = new GroupingCollection();
    }

    public class Grouping
    {
        public Grouping(string expression)
        {
            this.Expression = expression;
        }

        public string Expression { get; }
    }

    public class GroupingCollection : List<Grouping>
    {
        public void Add(string expression) => this.Add(new Grouping(expression));
    }

    public enum SortDirection { Asc }

    public class Sorting
    {
        public Sorting(string expression, SortDirection direction)
        {
            this.Expression = expression;
            this.Direction = direction;
        }

        public string Expression { get; }
        public SortDirection Direction { get; }
    }

    public class SortingCollection : List<Sorting>
    {
        public void Add(string expression, SortDirection direction) => this.Add(new Sorting(expression, direction));
    }

    public enum FilterOperator { Equal, NotEqual }

    public class Filter
    {
        public Filter(string expression, FilterOperator @operator, string value)
        {
            this.Expression = expression;
            this.Operator = @operator;
            this.Value = value;
        }

        public string Expression { get; }
        public FilterOperator Operator { get; }
        public string Value { get; }
    }

    public class FilterCollection : List<Filter>
    {
        public void Add(string expression, FilterOperator @operator, string value) => this.Add(new Filter(expression, @operator, value));
    }

    public enum PageBreak { Before = 1 }

    public abstract class ReportSectionBase : ReportItemBase
    {
        public Unit Height { get; set; }
    }

    public class DetailSection : ReportSectionBase
    {
        public PageBreak PageBreak { get; set; }
    }

    public class PageHeaderSection : ReportSectionBase { }

    public class PageFooterSection : ReportSectionBase { }

    public class ReportHeaderSection : ReportSectionBase { }

    public class GroupHeaderSection : ReportSectionBase
    {
        public bool PrintOnEveryPage { get; set; }
        public bool KeepTogether { get; set; }
        public PageBreak PageBreak { get; set; }
    }

    public class GroupFooterSection : ReportSectionBase { }

    public enum GroupKeepTogether { FirstDetail = 1 }

    public class Group
    {
        public string Name { get; set; }
        public GroupHeaderSection GroupHeader { get; set; } = new GroupHeaderSection();
        public GroupFooterSection GroupFooter { get; set; } = new GroupFooterSection();
        public GroupingCollection Groupings { get; } = new GroupingCollection();
        public SortingCollection Sortings { get; } = new SortingCollection();
        public GroupKeepTogether GroupKeepTogether { get; set; }
    }

    public enum ReportParameterType { Integer = 1, Float, Boolean }

    public class ReportParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public bool AllowNull { get; set; }
        public bool Mergeable { get; set; }
        public ReportParameterType Type { get; set; }
    }

    public class ReportParameterCollection : List<ReportParameter>
    {
        // Null when no parameter has that name.
        public ReportParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    public class PageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
        public MarginsU Margins { get; set; } = new MarginsU(Unit.Zero, Unit.Zero, Unit.Zero, Unit.Zero);
        public int ColumnCount { get; set; } = 1;
        public Unit ColumnSpacing { get; set; }

        // Only the paper kinds Klex uses are known; any other kind gives an empty size.
        public SizeU PaperSize
        {
            get
            {
                SizeU portrait;
                switch (this.PaperKind)
                {
                    case PaperKind.A4: portrait = new SizeU(Unit.Mm(210), Unit.Mm(297)); break;
                    case PaperKind.A5: portrait = new SizeU(Unit.Mm(148), Unit.Mm(210)); break;
                    default: portrait = new SizeU(Unit.Zero, Unit.Zero); break;
                }

                return this.Landscape ? new SizeU(portrait.Height, portrait.Width) : portrait;
            }
        }
    }

    public interface IReportDocument { }

    public class Report : ReportItemBase, IReportDocument, ISupportInitialize
    {
        public object DataSource { get; set; }
        public PageSettings PageSettings { get; } = new PageSettings();
        public Unit Width { get; set; }
        public List<Group> Groups { get; } = new List<Group>();
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();
        public List<StyleRule> StyleSheet { get; } = new List<StyleRule>();
        public CultureInfo Culture { get; set; }
        public UnitType UnitOfMeasure { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public abstract class ReportSource { }

    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    public class ReportBook : IReportDocument
    {
        public string DocumentName { get; set; }
        public List<ReportSource> ReportSources { get; } = new List<ReportSource>();
    }

    /// <summary>
    /// Only the settings are held here: nothing opens a connection or runs SelectCommand, whereas
    /// Telerik's SqlDataSource queries the database when a report bound to it is processed.
    /// </summary>
    public class SqlDataSource
    {
        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public string SelectCommand { get; set; }
    }
}
