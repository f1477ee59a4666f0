using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Wellatix.Klex.Entities;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Wellatix.Klex.Reports
{
    /// <summary>
    /// A list report: the labels of its page header and footer, which every list shares.
    /// </summary>
    public abstract class ListReport : KlexReport
    {
        public string TitleLabel
        {
            get { return ReportParameters["TitleLabel"].Value.ToString(); }
            set { ReportParameters["TitleLabel"].Value = value; }
        }

        public string HeaderTitleLabel
        {
            get { return ReportParameters["HeaderTitleLabel"].Value.ToString(); }
            set { ReportParameters["HeaderTitleLabel"].Value = value; }
        }

        public string SmallAnimalSwiss
        {
            get { return ReportParameters["SmallAnimalSwiss"].Value.ToString(); }
            set { ReportParameters["SmallAnimalSwiss"].Value = value; }
        }

        public string DateLabel
        {
            get { return ReportParameters["DateLabel"].Value.ToString(); }
            set { ReportParameters["DateLabel"].Value = value; }
        }

        public string PageLabel
        {
            get { return ReportParameters["PageLabel"].Value.ToString(); }
            set { ReportParameters["PageLabel"].Value = value; }
        }

        public string FromLabel
        {
            get { return ReportParameters["FromLabel"].Value.ToString(); }
            set { ReportParameters["FromLabel"].Value = value; }
        }
    }

    /// <summary>
    /// One column of a list report: the report parameter holding its label, the expression of its
    /// cell, its width in cm, and, once the layout is built, its two text boxes.
    /// </summary>
    internal class ListColumn
    {
        internal ListColumn(string labelParameter, string value, double widthCm, HorizontalAlign textAlign = HorizontalAlign.Left)
        {
            LabelParameter = labelParameter;
            Value = value;
            Width = Unit.Cm(widthCm);
            TextAlign = textAlign;
        }

        internal string LabelParameter { get; }

        internal string Value { get; }

        internal Unit Width { get; }

        internal HorizontalAlign TextAlign { get; }

        internal TextBox Header { get; private set; }

        internal TextBox Cell { get; private set; }

        internal void CreateTextBoxes(Unit left)
        {
            Header = ListLayout.NewTextBox("=Parameters." + LabelParameter, left, Width, TextAlign);
            Header.Style.Font.Bold = true;
            Cell = ListLayout.NewTextBox(Value, left, Width, TextAlign);
        }
    }

    /// <summary>
    /// The plain A4 list the reports 006 prints from its lists share, laid out as
    /// AnimalsRatingList: the small-animals line and the header title at the top of every page,
    /// the title on the first page, the column labels repeated on every page, one detail row per
    /// item and, at the foot of every page, the date and "page n from m".
    /// </summary>
    internal static class ListLayout
    {
        /// <summary>
        /// A4 width less the 2.54 cm side margins.
        /// </summary>
        private static readonly Unit Width = Unit.Cm(15.92);

        private static readonly Unit RowHeight = Unit.Cm(0.6);

        private static readonly string[] CommonParameters = { "SmallAnimalSwiss", "HeaderTitleLabel", "TitleLabel", "DateLabel", "PageLabel", "FromLabel" };

        internal static void Initialize(Report report, string name, params ListColumn[] columns)
        {
            Initialize(report, name, new[] { "=Parameters.TitleLabel" }, columns);
        }

        /// <summary>
        /// The columns follow each other from the left in the given order. The first title line
        /// is printed large, any further one smaller below it. The parameters registered are the
        /// common ones and the columns' labels; others are added with AddParameters.
        /// </summary>
        internal static void Initialize(Report report, string name, string[] titles, params ListColumn[] columns)
        {
            ((ISupportInitialize)report).BeginInit();

            var pageHeader = new PageHeaderSection { Name = "pageHeader", Height = Unit.Cm(0.9) };
            pageHeader.Items.Add(NewTextBox("=Parameters.SmallAnimalSwiss", Unit.Cm(0), Unit.Cm(3.9), HorizontalAlign.Left));
            pageHeader.Items.Add(NewTextBox("=Parameters.HeaderTitleLabel", Unit.Cm(3.9), Unit.Cm(8.1), HorizontalAlign.Center));

            var reportHeader = new ReportHeaderSection { Name = "reportHeader", Height = Unit.Cm(0.8 * titles.Length + 0.4) };
            for (int i = 0; i < titles.Length; i++)
            {
                var title = NewTextBox(titles[i], Unit.Cm(0), Width, HorizontalAlign.Left);
                title.Top = Unit.Cm(0.8 * i);
                title.Style.Font.Bold = true;
                title.Style.Font.Size = Unit.Point(i == 0 ? 16 : 13);
                reportHeader.Items.Add(title);
            }

            // The labels group has no grouping, so its header heads all rows and repeats on every
            // page.
            var labelsGroup = new Group { Name = "labelsGroup" };
            labelsGroup.GroupHeader = new GroupHeaderSection { Name = "labelsGroupHeader", Height = RowHeight, PrintOnEveryPage = true };
            labelsGroup.GroupFooter = new GroupFooterSection { Name = "labelsGroupFooter", Height = Unit.Cm(0), Visible = false };

            var detail = new DetailSection { Name = "detail", Height = RowHeight };
            var left = Unit.Cm(0);
            foreach (var column in columns)
            {
                column.CreateTextBoxes(left);
                labelsGroup.GroupHeader.Items.Add(column.Header);
                detail.Items.Add(column.Cell);
                left += column.Width;
            }

            var pageFooter = new PageFooterSection { Name = "pageFooter", Height = Unit.Cm(0.9) };
            pageFooter.Items.Add(NewTextBox("=Parameters.DateLabel", Unit.Cm(0), Unit.Cm(8), HorizontalAlign.Left));
            pageFooter.Items.Add(NewTextBox("=Parameters.PageLabel + \" \" + PageNumber + \" \" + Parameters.FromLabel + \" \" + PageCount", Unit.Cm(8), Width - Unit.Cm(8), HorizontalAlign.Right));
            foreach (var item in pageFooter.Items.Cast<TextBox>())
            {
                item.Top = Unit.Cm(0.3);
            }

            report.Groups.Add(labelsGroup);
            report.Items.AddRange(new ReportItemBase[] { labelsGroup.GroupHeader, labelsGroup.GroupFooter, pageHeader, pageFooter, reportHeader, detail });
            report.Name = name;
            report.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            report.PageSettings.Margins = new MarginsU(Unit.Cm(2.54), Unit.Cm(2.54), Unit.Cm(1), Unit.Cm(1));
            AddParameters(report, CommonParameters.Concat(columns.Select(c => c.LabelParameter)).ToArray());
            report.Style.BackgroundColor = System.Drawing.Color.White;
            report.Style.Font.Name = "Lucida Sans Unicode";
            report.Width = Width;

            ((ISupportInitialize)report).EndInit();
        }

        internal static void AddParameters(Report report, params string[] names)
        {
            foreach (var name in names)
            {
                report.ReportParameters.Add(new ReportParameter { Name = name });
            }
        }

        /// <summary>
        /// Groups the rows by the expression, inside the labels group. The cells of the given
        /// columns move from the detail row into the group's header, so they print once a group;
        /// a detail row left without cells is hidden.
        /// </summary>
        internal static Group AddGroup(Report report, string name, string grouping, params ListColumn[] columns)
        {
            var detail = report.Items.OfType<DetailSection>().Single();
            var group = new Group { Name = name };
            group.Groupings.Add(grouping);
            group.GroupHeader = new GroupHeaderSection { Name = name + "Header", Height = RowHeight };
            group.GroupFooter = new GroupFooterSection { Name = name + "Footer", Height = Unit.Cm(0), Visible = false };
            foreach (var column in columns)
            {
                detail.Items.Remove(column.Cell);
                group.GroupHeader.Items.Add(column.Cell);
            }
            detail.Visible = detail.Items.Count > 0;

            report.Groups.Add(group);
            report.Items.AddRange(new ReportItemBase[] { group.GroupHeader, group.GroupFooter });
            return group;
        }

        internal static TextBox NewTextBox(string value, Unit left, Unit width, HorizontalAlign textAlign)
        {
            var textBox = new TextBox { Value = value, Left = left, Width = width, Height = RowHeight };
            textBox.Style.TextAlign = textAlign;
            textBox.Style.VerticalAlign = VerticalAlign.Middle;
            return textBox;
        }
    }
}
