using System;
using System.Linq;
using Telerik.Reporting;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Reports;
using Wellatix.Klex.Tests.Entities;
using Xunit;

namespace Wellatix.Klex.Tests.Reports
{
    /// <summary>
    /// The lists 006 prints from its views, fed as their callers feed them.
    /// </summary>
    public class ListReportTests
    {
        private readonly SampleShow show = new SampleShow();

        /// <summary>
        /// What the report engine reads for a plain "=Fields.A.B" expression on one item.
        /// </summary>
        private static object Field(string expression, object item)
        {
            return expression.Substring("=Fields.".Length).Split('.').Aggregate(item, (o, p) => o?.GetType().GetProperty(p).GetValue(o));
        }

        [Fact]
        public void TheCarrierListShowsTheGenderAndCategoryColumnsOnlyWhenAsked()
        {
            // As 006 RatingListReportPresenter: the animals of the judges' boxes.
            var registration = show.Register(show.Red, "A", 1, 95);
            registration.Category = new Category { CategoryName = "Jungtiere" };
            var report = new CarrierList { DataSource = registration.Boxes.SelectMany(b => b.Animals).ToArray(), ShowGender = false, ShowCategories = true };
            var headers = report.Groups[0].GroupHeader.Items.Cast<TextBox>().ToList();
            var cells = report.Items.OfType<DetailSection>().Single().Items.Cast<TextBox>().ToList();

            Assert.Equal(
                new[] { "Standard", "Carrier", "Box", "Breed", "Categories", "Rating" },
                headers.Where(h => h.Visible).Select(h => h.Value.Replace("=Parameters.", "").Replace("Label", "")));
            Assert.Equal(headers.Select(h => h.Visible), cells.Select(c => c.Visible));
            Assert.Equal("Jungtiere", Field(cells[5].Value, registration.FirstBox.Animals[0]));

            report.ShowGender = true;
            report.ShowCategories = false;

            Assert.Equal(new[] { true, true, true, true, true, false, true }, headers.Select(h => h.Visible));
            Assert.Equal(headers.Select(h => h.Visible), cells.Select(c => c.Visible));
        }

        [Fact]
        public void TheExhibitorListsGroupTheRegistrationsByExhibitor()
        {
            // As 006 RegistrationList: the registrations of the grid, two of them of exhibitor A.
            var first = show.Register(show.Red, "A", 1);
            var second = show.Register(show.Blue, "A", 2);
            var other = show.Register(show.Blue, "B", 3);
            second.Exhibitor = first.Exhibitor;
            first.Exhibitor.Id = Guid.NewGuid();
            other.Exhibitor.Id = Guid.NewGuid();
            var registrations = new[] { first, other, second }.ToList();

            var list = new ExhibitorList { DataSource = registrations };
            var compact = new ExhibitorListCompact { DataSource = registrations };

            foreach (Report report in new Report[] { list, compact })
            {
                var group = report.Groups.Last();
                Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3 } }, registrations.GroupBy(r => Field(group.Groupings.Single().Expression, r)).Select(g => g.Select(r => r.Number)));
                var header = group.GroupHeader.Items.Cast<TextBox>().ToList();
                Assert.Equal("A", Field(header[0].Value, second));
            }
            // The full list prints a row per registration below its exhibitor, the compact one only
            // the exhibitor's row with the box numbers of all its registrations.
            Assert.Equal(2, list.Groups.Last().GroupHeader.Items.Count);
            Assert.True(list.Items.OfType<DetailSection>().Single().Visible);
            Assert.Equal("=ConcatBoxNumbers(Fields.Boxes)", ((TextBox)compact.Groups.Last().GroupHeader.Items[2]).Value);
            Assert.False(compact.Items.OfType<DetailSection>().Single().Visible);
        }
    }
}
