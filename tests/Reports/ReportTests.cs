/*
 * Drives the report classes with entities held in memory: the label sheet's geometry, the
 * aggregate that joins box numbers, the statistics report's group headers and the form letter's
 * voucher grid. Each test builds its own report, and registrations come from the shared
 * SampleShow. Nothing is rendered. Reflection reaches the non-public ConcatBoxNumbers aggregate
 * and the detail section's private ItemDataBinding handler, so each test calls the same steps the
 * report engine would and checks the items or values they produce.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using NSubstitute;
using Telerik.Reporting;
using Telerik.Reporting.Expressions;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports;
using Wellatix.Klex.Reports.Labels;
using Wellatix.Klex.Tests.Entities;
using Xunit;
using PaperKind = System.Drawing.Printing.PaperKind;
using Processing = Telerik.Reporting.Processing;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Wellatix.Klex.Tests.Reports
{
    /// <summary>
    /// The labels, box numbers, statistics and form letter reports, on entities in memory.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test registers into a
        /// fresh show.
        /// </summary>
        private readonly SampleShow show = new SampleShow();

        [Fact]
        public void TheLabelSheetFitsWholeLabelsBetweenItsMarginsAndStacksTheFields()
        {
            // As 006 BoxLabelCreator sets it up: the format, then one field per label row.
            var format = LabelFormat.Zweckform3421;
            var report = new LabelReport { LabelsPerRow = format.LabelsPerRow, PageMarginLeft = format.PageMarginLeft, PageMarginTop = format.PageMarginTop, LabelWidth = format.LabelWidth, LabelHeight = format.LabelHeight };
            foreach (var field in new[] { LabelField.BoxNumber, LabelField.Name, LabelField.PostalCodeShortAndCity })
            {
                // Field codes match the LabelField names regardless of case, and Single throws if
                // a name has no match or several; the 10 shows up in the field tops below as 10
                // points per field above.
                report.AddField(LabelReport.GetAvailableFields().Single(f => string.Equals(f.Code, field.ToString(), StringComparison.InvariantCultureIgnoreCase)), 10);
            }

            // (297 - 8.8) / 25.4 mm: 3 × 11 labels, the 33 of the sheet; on A5 (210 mm) 7 rows.
            Assert.Equal(11, report.LabelsPerColumn);
            // The fields are text boxes placed straight in the report's one detail section.
            var fields = report.Items.OfType<DetailSection>().Single().Items.Cast<TextBox>().ToList();
            // Field n, counted from 0, starts at 1.5 mm × (n + 1) plus 10 pt × n, so the third
            // field is at 4.5 mm plus 20 pt.
            Assert.Equal(new[] { Unit.Mm(1.5), Unit.Mm(3).Add(Unit.Point(10)), Unit.Mm(4.5).Add(Unit.Point(20)) }, fields.Select(f => f.Top));
            // Every field gets the same width, whichever field it shows.
            Assert.All(fields, f => Assert.Equal(Unit.Mm(64.5), f.Width));
            // LabelsPerColumn is worked out from the current paper size, so changing the paper
            // after the fields are added still changes the count.
            report.PageSettings.PaperKind = PaperKind.A5;
            Assert.Equal(7, report.LabelsPerColumn);
            // Every label row a user can choose has its report field.
            Assert.All(Enum.GetNames(typeof(LabelField)), n => Assert.Single(LabelReport.GetAvailableFields(), f => string.Equals(f.Code, n, StringComparison.InvariantCultureIgnoreCase)));
        }

        [Fact]
        public void BoxNumbersOfRegistrationsAreJoinedAsRangesInOrder()
        {
            // The unit's registration gets at least two boxes, numbered below out of order, 7
            // before 3.
            var pair = new Wellatix.Klex.Entities.Unit { Standard = show.Standard, AnimalCount = 2, AnimalBoxCount = 1 };
            var group = show.Register(pair, show.Red, "A", 1);
            group.Boxes[0].Number = 7;
            group.Boxes[1].Number = 3;
            var single = show.Register(show.Blue, "B", 2);
            single.FirstBox.Number = 2;
            // The aggregate is looked up by name in the reports assembly, and CreateInstance's
            // true lets it use a non-public constructor.
            var type = typeof(ReportFunctions).Assembly.GetType("Wellatix.Klex.Reports.ConcatBoxNumbers");
            // The two instances stand for partial results that are merged afterwards.
            var partial = Enumerable.Range(0, 2).Select(_ => (IAggregateFunction)Activator.CreateInstance(type, true)).ToList();
            // Init runs before any Accumulate, as for every aggregate function.
            partial.ForEach(f => f.Init());

            // Each call passes an argument array holding one registration's box list; the empty
            // list in the next call adds no entry.
            partial[0].Accumulate(new object[] { group.Boxes });
            partial[0].Accumulate(new object[] { new List<Box>() });
            partial[1].Accumulate(new object[] { single.Boxes });
            // The group's boxes reach both partials. After the merge they still give one entry
            // "3-7": lowest to highest with a hyphen. The entries come out ascending, 2 before
            // 3-7, although partial[0] saw the group first.
            partial[1].Accumulate(new object[] { group.Boxes });
            partial[0].Merge(partial[1]);

            Assert.Equal("2, 3-7", partial[0].GetValue());
            // The node's breed name and its color's German name are joined with the separator
            // given.
            Assert.Equal("Rex, Rot", ReportFunctions.CombineBreedAndColor(", ", group.Node, "de"));
            // The separator is passed as the four literal characters \r\n and comes back as a real
            // CR LF, and the null part is left out with no separator for it.
            Assert.Equal("3000\r\nBern", ReportFunctions.JoinNonNullOrEmpty(@"\r\n", "3000", null, "Bern"));
        }

        [Fact]
        public void TheStatisticsRowsLineUpWithTheirHeadersAndARefreshStartsOver()
        {
            // As 006 Statistics refreshes the report it keeps: organization, standard and breed groups.
            var report = new StatisticsReport();
            // Two passes check that Reset discards the first pass's groups and columns, so the
            // asserts below see one set only.
            for (var refresh = 0; refresh < 2; refresh++)
            {
                var table = new DataTable { Columns = { { "OrganizationId", typeof(Guid) }, { "StandardId", typeof(Guid) }, { "Breed", typeof(string) } } };
                // Reset comes before the new data source and groups are attached.
                report.Reset();
                report.DataSource = table;
                // RatingDistributionColumns belongs to the report and outlives a refresh, so it is
                // cleared by hand.
                report.RatingDistributionColumns.Clear();
                foreach (var name in new[] { "r960", "r935", "r1000" })
                {
                    // The columns are added unsorted; the headers below list them as 93.5, 96 and
                    // 100, the name's number divided by ten, in ascending order.
                    report.RatingDistributionColumns.Add(table.Columns.Add(name, typeof(int)));
                }
                report.AddOrganizationGroup();
                report.AddStandardGroup(true);
                report.AddBreedGroup();
                report.HasAwardPercentColumns = true;
                report.GoldHeader = "G";
                // InitGroups comes last, once columns, groups and header texts are set.
                report.InitGroups();
            }

            // Groups[0] is the report's own group; the three added follow it in order, each
            // grouping on one column.
            Assert.Equal(new[] { "OrganizationId", "StandardId", "Breed" }, report.Groups.Skip(1).Select(g => g.Groupings.Single().Expression));
            Assert.Equal(PageBreak.Before, report.Groups[1].GroupHeader.PageBreak);
            var headers = report.Groups[0].GroupHeader.Items.Cast<TextBox>().ToList();
            // Fourteen columns: 15 mm apart up to 155 mm, then 12 mm, then 11 mm.
            var lefts = new double[] { 0, 50, 65, 80, 95, 110, 125, 140, 155, 167, 179, 191, 202, 213 }.Select(Unit.Mm).ToList();
            Assert.Equal(lefts, headers.Select(h => h.Left));
            // N1 formats in the current culture, so the expected texts are formatted the same way.
            Assert.Equal(new[] { 93.5, 96, 100 }.Select(r => r.ToString("N1")), headers.Skip(8).Take(3).Select(h => h.Value));
            // The first column after the three rating columns is headed with "% " and GoldHeader.
            Assert.Equal("% G", headers[11].Value);
            // The breed row has the reference rating at 125 mm, the organization row leaves its place empty.
            Assert.Equal(lefts, report.Groups[3].GroupHeader.Items.Cast<TextBox>().Select(b => b.Left).OrderBy(l => l.Value));
            // Keying by Left also checks that no two boxes share a position, as ToDictionary
            // throws on duplicates.
            var organization = report.Groups[1].GroupHeader.Items.Cast<TextBox>().ToDictionary(b => b.Left);
            Assert.Equal(lefts.Except(new[] { Unit.Mm(125) }), organization.Keys.OrderBy(l => l.Value));
            // The sums follow the sorted rating order, r935 before r960, not the order the columns
            // were added.
            Assert.Equal(new[] { "=Sum(Fields.r935)", "=Sum(Fields.r960)", "=Sum(Fields.r1000)" }, lefts.Skip(8).Take(3).Select(l => organization[l].Value));
        }

        [Fact]
        public void TheFormLetterLaysTheExhibitorsVouchersOutTwoByTwo()
        {
            // Per the expected texts, [anzahl] becomes the bold count, [objekt] the bold name and
            // [boxennummern] the exhibitor's box numbers.
            var letter = new FormLetter { VoucherTemplate = "[anzahl] [objekt] [boxennummern]" };
            // This voucher has no Count; its 2 comes from the exhibitor's CatalogOrderCount.
            letter.Vouchers.Add(new Voucher { ObjectName = "Katalog", VoucherOrderType = VoucherOrderType.VoucherOrderTypeCatalog });
            // A voucher with no count and no order type appears nowhere in the grid.
            letter.Vouchers.Add(new Voucher { ObjectName = "Essen", VoucherOrderType = VoucherOrderType.VoucherOrderTypeNone });
            letter.Vouchers.Add(new Voucher { ObjectName = "Eintritt", Count = 1, VoucherOrderType = VoucherOrderType.VoucherOrderTypeNone });
            letter.Vouchers.Add(new Voucher { ObjectName = "Medaille", Count = 1, VoucherOrderType = VoucherOrderType.VoucherOrderTypeSouvenirMedal });
            var registration = show.Register(show.Red, "A", 1, 95);
            registration.FirstBox.Number = 12;
            registration.Exhibitor.CatalogOrderCount = 2;
            var data = new FormLetterExhibitor { Exhibitor = registration.Exhibitor, Registrations = new[] { registration }, FormLetter = letter };
            // The data source holds one exhibitor, so the detail section binds once.
            var report = new ConfirmationFormLetter { DataSource = new[] { data } };

            // What the report engine does for each exhibitor: it binds the detail section to the exhibitor.
            var detail = report.Items.OfType<DetailSection>().Single();
            // A substituted data object whose RawData returns the exhibitor stands in for the
            // engine's binding.
            var processed = new Processing.DetailSection(detail) { DataObject = Substitute.For<Processing.IDataObject>() };
            processed.DataObject.RawData.Returns(data);
            // ItemDataBinding is a private field of ReportItemBase holding the handler delegate,
            // and calling it runs the letter's binding code on the processed section.
            var binding = (EventHandler)typeof(ReportItemBase).GetField("ItemDataBinding", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(detail);
            binding(processed, EventArgs.Empty);

            var panel = Processing.ElementTreeHelper.GetChildByName(processed, "voucherPanel");
            var vouchers = ((Processing.Table)Processing.ElementTreeHelper.GetChildByName(panel, "voucherCrossTab")).DataSource;
            // Vouchers fill a two-column grid with Column changing fastest: (0,0), (1,0), (0,1).
            // The fourth cell (1,1) is padded with empty text to complete two by two.
            Assert.Equal(
                new[] { "0 0 <b>2</b> <b>Katalog</b> 12", "1 0 <b>1</b> <b>Eintritt</b> 12", "0 1 <b>1</b> <b>Medaille</b> 12", "1 1 " },
                ((IEnumerable)vouchers).Cast<object>().Select(v => string.Join(" ", new[] { "Column", "Row", "VoucherText" }.Select(p => v.GetType().GetProperty(p).GetValue(v)))));
        }
    }
}
