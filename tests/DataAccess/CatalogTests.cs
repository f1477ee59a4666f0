/*
 * Saves a catalog of the sample exhibition twice, with a column changed in between; the catalog
 * has a title page and a ranking list of the exhibition's first competition. It then links an
 * uploaded file to the catalog and checks that reading the catalogs by exhibition gives back the
 * languages, items, columns and file link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.DataAccess
{
    public class CatalogTests
    {
        [Fact]
        public async Task SavesACatalogWithItemsAndItsUploadedFileAndReloadsThem()
        {
            // Disposing the databases deletes their temp folder, so each run starts from a fresh
            // copy of the sample data.
            using (var db = await CreateAsync())
            {
                var exhibition = db.Factory.GetExhibitionAccess().GetExhibition();
                var competition = (DefaultCompetition)exhibition.Competitions[0];
                var catalog = new Catalog { Exhibition = exhibition, Languages = new[] { "de", "fr" } };
                var rankingList = new DefaultCompetitionRankingListCatalogItem
                {
                    Catalog = catalog, Competition = competition, Title = "Rangliste Neuseeländer", Sort = 2,
                    Node = competition.Standard.FindNode(SampleId("B1", 2)), HasColorGroup = true, StartRank = 1, EndRank = 3,
                };
                var ratings = new AnimalRatingsRankingListColumn { Code = AnimalRatingsRankingListColumn.RatingRankingListColumnCode, Name = "Punkte", Sort = 1, SubColumnCount = 4 };
                rankingList.Columns.Add(ratings);
                rankingList.Columns.Add(new RankingListColumnDefinition { Code = "exhibitor", Name = "Aussteller", Sort = 2 });
                catalog.Items.Add(new EmptyPageCatalogItem { Catalog = catalog, Description = "Titelseite", Sort = 1 });
                catalog.Items.Add(rankingList);
                var access = db.Factory.GetCatalogAccess();
                access.Save(catalog);
                // The reload expects 5 sub-columns, so the second save has to update the column
                // the first save already stored.
                ratings.SubColumnCount = 5;
                access.Save(catalog);
                var file = new WebCatalogFile { CatalogId = catalog.Id, LinkedFileId = Guid.NewGuid(), FileUploadedUtc = new DateTime(2025, 11, 17) };
                access.AddCatalogLink(file);

                var catalogs = new List<Catalog>();
                // The list is filled in place, and Single below expects the saved catalog to be
                // the exhibition's only one.
                access.FillCatalogsByExhibition(catalogs, exhibition);
                var reloaded = Assert.Single(catalogs);
                Assert.Equal("de;fr", string.Join(";", reloaded.Languages));
                Assert.Equal("Titelseite", Assert.IsType<EmptyPageCatalogItem>(reloaded.Items[0]).Description);
                var list = Assert.IsType<DefaultCompetitionRankingListCatalogItem>(reloaded.Items[1]);
                Assert.Equal(("Rangliste Neuseeländer", SampleId("B1", 2), true, 1, 3), (list.Title, list.Node.Id, list.HasColorGroup, list.StartRank, list.EndRank));
                // The rating column gives "Punkte" + " " + 5 = "Punkte 5"; for the plain column
                // the cast yields null, so "Aussteller " is trimmed to "Aussteller".
                Assert.Equal("Punkte 5, Aussteller", string.Join(", ", list.Columns.Select(c => (c.Name + " " + (c as AnimalRatingsRankingListColumn)?.SubColumnCount).Trim())));
                Assert.Equal(file.LinkedFileId, access.GetCatalogLinks(catalog.Id).Single().LinkedFileId);
            }
        }
    }
}
