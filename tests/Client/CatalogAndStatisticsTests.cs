/*
 * Drives the catalog production and statistics work items through ClientHarness, with NSubstitute
 * fakes standing in for every view, and checks what was saved by reading the catalog back from the
 * test database. A test first opens the exhibition and activates a work item, then plays the user
 * by setting view properties and raising view events, and finally asserts on the reloaded entities
 * or the calls the view received. The itemViews list is shared between the constructor and the
 * tests: each new item popup the program asks for is appended, so Last() is always the popup of
 * the latest add or edit click.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Tests.DataAccess;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.Client
{
    /// <summary>
    /// The catalog production, read back from the rating database, and the statistics screen.
    /// </summary>
    public class CatalogAndStatisticsTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so the harness and the popup
        /// list never carry state from one test to another.
        /// </summary>
        private readonly ClientHarness harness = new ClientHarness();
        private readonly List<ICatalogItemEditView> itemViews = new List<ICatalogItemEditView>();

        public CatalogAndStatisticsTests()
        {
            // The program opens a new item popup each time.
            harness.ExhibitionViews.GetCatalogItemEditView().Returns(_ =>
            {
                // A Returns callback runs on every call, so each request yields a fresh substitute
                // rather than one shared popup.
                itemViews.Add(Substitute.For<ICatalogItemEditView>());
                return itemViews.Last();
            });
        }

        [Fact]
        public async Task CatalogItemsAreAddedWithTheirColumnsAndEdited()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await OpenCatalog(databases);
                AddItem(view, new EmptyPageCatalogItemType(), "Titelseite");

                view.SelectedCatalogItemType.Returns(new DefaultCompetitionRankingListCatalogItemType());
                view.AddItemClicked += Raise.Event();
                var rankingList = (DefaultCompetitionRankingListCatalogItem)itemViews.Last().Entity;
                rankingList.Competition = (DefaultCompetition)view.Catalog.Exhibition.Competitions.Single(c => c.Id == SampleId("C0", 1));
                rankingList.Title = "Rangliste";
                // NSubstitute hands back the same automatic substitute for repeated calls with the
                // same arguments, so this is the ranking list view the program itself got.
                var columns = harness.ExhibitionViews.GetRankingListEditView();
                columns.AddColumnClicked += Raise.EventWith(columns, new DataEventArgs(new RankingListColumnDefinition { Code = "exhibitor", Name = "Aussteller" }));
                columns.AddColumnClicked += Raise.EventWith(columns, new DataEventArgs(new AnimalRatingsRankingListColumn { Code = AnimalRatingsRankingListColumn.RatingRankingListColumnCode, Name = "Punkte" }));
                var ratingColumn = harness.ExhibitionViews.GetRatingColumnEditView();
                ratingColumn.Entity.SubColumnCount = 4;
                ratingColumn.SaveClicked += Raise.Event();
                // Saving the rating column popup must leave that column selected in the ranking
                // list view.
                Assert.Same(ratingColumn.Entity, columns.SelectedColumn);
                itemViews.Last().SaveClicked += Raise.Event();

                view.SelectedCatalogItem = view.Catalog.Items[0];
                view.EditItemClicked += Raise.Event();
                itemViews.Last().Entity.Description = "Deckblatt";
                // The A5 radio button is checked, and its group then unchecks A4.
                itemViews.Last().Entity.IsPaperSizeA5 = true;
                itemViews.Last().Entity.IsPaperSizeA4 = false;
                itemViews.Last().SaveClicked += Raise.Event();

                var items = Reload(databases).Items;
                // The ranking list item has no Description, so its Title stands in: "Rangliste 2".
                // The cover page keeps Sort 1 after its edit.
                Assert.Equal("Deckblatt 1, Rangliste 2", string.Join(", ", items.Select(i => (i.Description ?? ((RankingListCatalogItem)i).Title) + " " + i.Sort)));
                Assert.Equal("A5", items[0].PaperSize);
                var saved = Assert.IsType<DefaultCompetitionRankingListCatalogItem>(items[1]);
                // A plain column gives a null SubColumnCount, and Trim drops the trailing space:
                // "Aussteller 1 " becomes "Aussteller 1".
                Assert.Equal("Aussteller 1, Punkte 2 4", string.Join(", ", saved.Columns.Select(c => (c.Name + " " + c.Sort + " " + (c as AnimalRatingsRankingListColumn)?.SubColumnCount).Trim())));
            }
        }

        [Fact]
        public async Task MovingDeletingAddingAndChoosingLanguagesSaveTheCatalog()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var catalog = new Catalog { Exhibition = databases.Factory.GetExhibitionAccess().GetExhibition(), Languages = new[] { "de" } };
                foreach (var page in new[] { "A", "B", "C" })
                {
                    // Sort is taken before each Add, so A, B and C get 1, 2 and 3.
                    catalog.Items.Add(new EmptyPageCatalogItem { Catalog = catalog, Description = page, Sort = catalog.Items.Count + 1 });
                }
                databases.Factory.GetCatalogAccess().Save(catalog);
                var view = await OpenCatalog(databases);
                var items = view.Catalog.Items.ToList();
                // Any confirmation the delete asks for is answered yes, so the delete goes ahead.
                harness.Shell.ShowConfirmation(Arg.Any<string>()).Returns(true);

                view.SelectedCatalogItem = items[0];
                // The expected result needs A and B to swap places here (B 1, A 2), so deleting B
                // then leaves A 2 and C 3.
                view.MoveItemClicked += Raise.EventWith(new MoveEventArgs(items[1], MoveDirection.Down));
                view.SelectedCatalogItem = items[1];
                view.DeleteItemClicked += Raise.Event();
                // The new list replaces "de" rather than being added to it.
                view.LanguagesChanged += Raise.EventWith(new DataEventArgs(new[] { "fr", "it" }));
                // A new item follows the highest Sort; the gap of the deleted item stays.
                AddItem(view, new EmptyPageCatalogItemType(), "D");

                catalog = Reload(databases);
                Assert.Equal("A 2, C 3, D 4", string.Join(", ", catalog.Items.Select(i => i.Description + " " + i.Sort)));
                Assert.Equal(new[] { "fr", "it" }, catalog.Languages);
            }
        }

        [Fact]
        public async Task StatisticsGetTheExhibitionAndItsReportLanguages()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                await harness.Activate(await harness.OpenExhibition(databases.Folder), "StatisticsWorkItem");

                var view = harness.ExhibitionViews.GetStatisticsView();
                Assert.Equal(("Kleintierschau Bern 2025", 8), (view.Exhibition.Name, view.Exhibition.Registrations.Count));
                // Takes the first argument of every call the view received and keeps the Language
                // ones, so the joined text follows the order in which the languages were passed.
                var languages = view.ReceivedCalls().Select(c => c.GetArguments().FirstOrDefault()).OfType<Language>();
                Assert.Equal("de de, fr fr, it it", string.Join(", ", languages.Select(l => l.Id + " " + l.Name)));
                harness.ExhibitionViews.GetExhibitionShell().Received().ShowInContentArea(view);
            }
        }

        private async Task<ICatalogProductionView> OpenCatalog(TestDatabases databases)
        {
            // The exhibition has to be opened from the database folder before the work item is
            // activated. The view is fetched afterwards, as the same substitute the work item was
            // given.
            await harness.Activate(await harness.OpenExhibition(databases.Folder), "CatalogProductionWorkItem");
            return harness.ExhibitionViews.GetCatalogProductionView();
        }

        private void AddItem(ICatalogProductionView view, CatalogItemType type, string description)
        {
            view.SelectedCatalogItemType.Returns(type);
            view.AddItemClicked += Raise.Event();
            itemViews.Last().Entity.Description = description;
            itemViews.Last().SaveClicked += Raise.Event();
        }

        private static Catalog Reload(TestDatabases databases)
        {
            var catalogs = new List<Catalog>();
            // Reads a fresh copy from the database. Single also asserts that saving updated the
            // one catalog rather than adding a second.
            databases.Factory.GetCatalogAccess().FillCatalogsByExhibition(catalogs, databases.Factory.GetExhibitionAccess().GetExhibition());
            return catalogs.Single();
        }
    }
}
