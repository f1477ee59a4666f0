/*
 * Builds catalog ranking lists from the settings of a catalog item over one sample registration
 * and inspects the resulting Telerik report. It checks column positions, cell expressions,
 * headers, width and paper, then the nesting of groups, and finally how age class names become
 * captions. Create links the item to the sample competition, wraps a single registration judged 95
 * as an entry, and passes German and French as the languages.
 */
using System.Linq;
using Telerik.Reporting;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Reports;
using Wellatix.Klex.Reports.Catalog;
using Wellatix.Klex.Tests.Entities;
using Xunit;
using PaperKind = System.Drawing.Printing.PaperKind;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace Wellatix.Klex.Tests.Reports
{
    /// <summary>
    /// The catalog's ranking list as a catalog item builds it, and the age class captions.
    /// </summary>
    public class CatalogReportTests
    {
        private readonly SampleShow show = new SampleShow();

        private RankingList Create(DefaultCompetitionRankingListCatalogItem item, PaperSize paperSize)
        {
            item.Competition = show.Competition;
            var entries = new[] { show.Register(show.Red, "A", 1, 95) }.Select(r => new DefaultRegistrationCompetition(r, show.Competition));
            return RankingList.Create(item, entries, paperSize, new[] { "de", "fr" }, null);
        }

        [Fact]
        public void TheRankingListLaysOutTheOfferedColumnsOfItsItemInSortOrder()
        {
            // The offered codes are taken before age classes and relative rating are switched on,
            // so the later Except isolates exactly those two codes.
            var offered = RankingList.GetAvailableColumns(show.Competition).Select(c => c.Code).ToList();
            var item = new DefaultCompetitionRankingListCatalogItem();
            item.Columns.Add(new RankingListColumnDefinition { Code = "rankColumn", Sort = 2, ReportColumnWidth = 9 });
            item.Columns.Add(new RankingListColumnDefinition { Code = "boxNumberColumn", Sort = 1, ReportColumnWidth = 16, Name = "Box" });
            // The standard has no age class yet, so this column yields no cell, and only three of
            // the four columns are laid out.
            item.Columns.Add(new RankingListColumnDefinition { Code = "ageClass", Sort = 3, ReportColumnWidth = 12 });
            item.Columns.Add(new RankingListColumnDefinition { Code = "colorColumn", Sort = 4, ReportColumnWidth = 30 });

            var report = Create(item, new PaperSizeA5());

            var cells = report.Items.OfType<DetailSection>().Single().Items.Cast<TextBox>().ToList();
            // Cells follow Sort. The box column starts at 0 mm. Rank starts after the 16 mm box
            // column plus 1 mm, at 17. Colour starts after a further 9 mm plus 1 mm, at 27.
            Assert.Equal(new[] { Unit.Mm(0), Unit.Mm(17), Unit.Mm(27) }, cells.Select(c => c.Left));
            Assert.Equal("=CStr(Fields.Rank)", cells[1].Value);
            Assert.StartsWith("=Wellatix.Klex.Reports.Catalog.ColorColumn.GetColor(", cells[2].Value);
            // One header per column: the item's own name, or the caption (here its key) of both languages once.
            var headers = ((Panel)report.Groups[0].GroupHeader.Items.Single()).Items.Cast<Panel>();
            Assert.Equal(new[] { "Box", "rankColumnHeader", "colorColumnHeader" }, headers.Select(h => ((TextBox)h.Items.Single()).Value));
            Assert.Equal(Unit.Mm(122), report.Width);
            Assert.Equal(PaperKind.A5, report.PageSettings.PaperKind);
            // The age class and relative rating columns are offered only where the competition has them.
            show.Standard.HasAgeClass = true;
            show.Competition.RatingType = RatingType.Relative;
            var all = RankingList.GetAvailableColumns(show.Competition).Select(c => c.Code).ToList();
            // Except keeps the order of the full list, so relative rating comes before age class.
            Assert.Equal(new[] { "relativeRatingColumn", "ageClass" }, all.Except(offered));
            Assert.Equal(all.Count, all.Distinct().Count());
        }

        [Fact]
        public void TheRankingListNestsTheGroupsOfItsItemInAFixedOrder()
        {
            // Every group flag is set so the test sees the whole fixed nesting at once.
            var item = new DefaultCompetitionRankingListCatalogItem
            {
                HasColorGroup = true, HasBreedSizeGroup = true, HasUnitBreedColorGroup = true, HasJudgeGroup = true, HasUnitBreedGroup = true,
                HasBreedColorGroup = true, HasCategoryGroup = true, HasBreedImageGroup = true, HasSubGroupGroup = true, ShowReferenceRating = true,
            };

            var report = Create(item, new PaperSizeA4());

            // Skip(1) leaves the outermost group out of the comparison. Each remaining entry joins
            // that group's grouping expressions with spaces.
            Assert.Equal(new[]
            {
                "Registration.BreedSize.SortPath", "Registration.SubGroup.SortPath", "Registration.Category.CategoryName",
                "Registration.Unit.Sort Registration.Breed.SortPath",
                "=Fields.Registration.Breed.SortPath", "=Fields.Registration.Breed.SortPath",
                "=Fields.Registration.Node.SortPath", "=Fields.Registration.Node.SortPath",
                "Registration.Unit.Sort Registration.Node.SortPath =iif(Registration.Unit.IsSingleBoxed, Registration.FirstBox.Judge.FullName, null)",
                "=Fields.Registration.Unit.Sort =Fields.Registration.Node.SortPath",
            }, report.Groups.Skip(1).Select(g => string.Join(" ", g.Groupings.Select(x => x.Expression))));
            // The breed image's details and the colour's champions print once a group; the other headers repeat on each page.
            Assert.Equal(new[] { 6, 8 }, report.Groups.Select((g, i) => g.GroupHeader.PrintOnEveryPage ? -1 : i).Where(i => i > 0));
        }

        [Fact]
        public void AgeClassNamesAreReadAsCaptions()
        {
            var registration = show.Register(show.Red, "A", 1);
            registration.AgeClass = new AgeClass();
            registration.AgeClass.Names.Add(new AgeClassName { LanguageId = "de", Name = "Jung" });
            registration.AgeClass.Names.Add(new AgeClassName { LanguageId = "fr", Name = "Jeune" });

            // RankingList joins the names of the listed languages with a slash, while the form
            // letter picks the one language it is given.
            Assert.Equal("Jung/Jeune", RankingList.GetLabel("de,fr", registration.AgeClass.Names));
            Assert.Equal("Jeune", ConfirmationFormLetter.GetLabel("fr", registration.AgeClass.Names));
        }
    }
}
