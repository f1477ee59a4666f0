/*
 * Runs the data access layer against a freshly built pair of planning and rating databases from
 * TestDatabases and checks what it reads. Each test creates its own exhibition folder with
 * CreateAsync and disposes it in a using block, so no test sees another's files. The first test
 * checks database versions and the loaded exhibition graph. The second reads a standard and a node
 * by id. The third rolls the rating schema back by hand and checks that the structure upgrader
 * restores it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Wellatix.Klex.BasicDataAccess;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.DataAccess.Infrastructure;
using Wellatix.Klex.Entities;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.DataAccess
{
    public class ExhibitionDatabaseTests
    {
        [Fact]
        public async Task CreatesTheRatingDatabaseAndOpensTheExhibitionWithItsCompetitionsAndStandards()
        {
            using (var db = await CreateAsync())
            {
                // The rating database is expected to carry the version of the assembly holding
                // BasicDataAccessFactory, so this value is the reference for both version checks.
                var version = typeof(BasicDataAccessFactory).Assembly.GetName().Version;
                Assert.Equal(version, await db.Container.Resolve<IRatingDbVersionAccess>().GetRatingDatabaseVersion(db.RatingPath));
                var appInfo = await db.Container.Resolve<IPlanningDbWpfAppInfoAccess>().GetWpfAppInfo(db.PlanningPath);
                // The planning data must not require a newer WPF app than this assembly, and its
                // version date must not come before the given timestamp.
                Assert.True(appInfo.MinRequiredWpfAppVersion <= version && appInfo.VersionDate.CompareTo("2025-01-09T23:00:00.000Z") >= 0);

                var exhibition = db.Factory.GetExhibitionAccess().GetExhibition();
                Assert.Equal((ExhibitionId, "Kleintierschau Bern 2025", new DateTime(2025, 11, 14), true),
                    (exhibition.Id, exhibition.Name, exhibition.StartDate, exhibition.CanAssignBoxNumber));
                Assert.Equal((3, 1, 2), (exhibition.Judges.Count, exhibition.ExhibitionRooms.Count, exhibition.Categories.Count));
                Assert.Equal(new[] { "Lapins", "Pigeons" }, exhibition.Standards.Select(s => Caption(s.NameCaptions, "fr")));
                var rabbits = exhibition.Standards[0];
                // SampleId builds the id of a sample node from its legend kind and number. The
                // expected values make it a colour level node whose parent's German caption is
                // Widder.
                var grey = rabbits.FindNode(SampleId("B2", 1));
                Assert.Equal((NodeLevel.Color, 94.0, "Widder"), (grey.Level, grey.ReferenceRating, Caption(grey.Parent.NameCaptions, "de")));
                // Only units with at least one code are joined, and each is shown with the male
                // and female counts of its first code. A single name in the expected text means
                // exactly one rabbit unit has codes.
                Assert.Equal("Zuchtgruppe 1.3 (1.3)", string.Join(", ", rabbits.Units.Where(u => u.Codes.Any())
                    .Select(u => Caption(u.NameCaptions, "de") + " (" + u.Codes[0].MaleCount + "." + u.Codes[0].FemaleCount + ")")));
                var pigeons = exhibition.Standards[1];
                Assert.Equal(RatingMode.Verbals, pigeons.RatingMode);
                Assert.Equal(new[] { 97.0, 96, 95, 93, 90 }, pigeons.Verbals.Select(v => v.Value));

                Assert.Equal(new[] { "Kaninchenausstellung", "Taubenausstellung", "Vereinsmeisterschaft KZB" }, exhibition.Competitions.Select(c => c.Name));
                // The casts fail if the competition at that index is of another type, so the order
                // of Competitions is part of what is checked.
                var rabbitShow = (DefaultCompetition)exhibition.Competitions[0];
                Assert.Equal((rabbits, RankingLevel.Breed, MedalDistribution.ByRank, 2, 2),
                    (rabbitShow.Standard, rabbitShow.RankingLevel, rabbitShow.AwardDistribution, rabbitShow.CompetitionUnits.Count, rabbitShow.CompetitionOrganizations.Count));
                var club = (OrganizationCompetition)exhibition.Competitions[2];
                Assert.Equal((rabbits, AnimalStatus.Valid, 2), (club.Standard1, club.AnimalStatusToCount.Single(), club.CompetitionOrganizations.Single().Breeds.Count));
            }
        }

        [Fact]
        public async Task ReadsAStandardAndANodeByIdAndTellsWhetherAStandardHasRegistrations()
        {
            using (var db = await CreateAsync())
            {
                var rabbits = db.Factory.GetStandardAccess().GetStandardById(SampleId("A0", 1));
                Assert.Equal(("Kaninchen", 80.0, 100.0), (Caption(rabbits.NameCaptions, "de"), rabbits.RatingMin, rabbits.RatingMax));
                Assert.True(db.Factory.GetRegistrationAccess().HasRegistrationsOfStandard(rabbits));

                var grey = db.Factory.GetNodeAccess().GetNodeById(SampleId("B2", 1));
                Assert.Same(grey.Standard.FindNode(SampleId("B1", 1)), grey.Parent);
                Assert.Equal("Kaninchenbox gross", Caption(grey.Parent.BoxType.NameCaptions, "de"));
            }
        }

        [Fact]
        public async Task UpgradesAnOlderRatingDatabase()
        {
            // A raw connection to the rating file lets the test change the schema directly with
            // SQL, alongside the container's services.
            using (var db = await CreateAsync())
            using (var connection = BasicDataAccessFactory.CreateConnection(db.RatingPath))
            {
                connection.Open();
                // Runs one statement on the open connection and returns the first column of the
                // first row, or null when the statement yields no rows.
                object Sql(string sql)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        return command.ExecuteScalar();
                    }
                }
                // Dropping the two columns and setting the version number back makes the file look
                // like an older rating schema to the upgrader.
                Sql("ALTER TABLE RatingExhibition DROP COLUMN CanAssignBoxNumber; ALTER TABLE Animal DROP COLUMN Status; UPDATE Version SET VersionNumber = '0.9'");

                await db.Container.Resolve<IRatingDbStructureUpgrader>().UpgradeDatabase(db.RatingPath);

                Assert.Equal("1.0.0.0", Sql("SELECT VersionNumber FROM Version"));
                Assert.Equal("Label,CanAssignBoxNumber", Sql("SELECT group_concat(name) FROM pragma_table_info('RatingExhibition')"));
                // Animal has more columns than these, so only the re-added Status at the end is
                // checked.
                Assert.EndsWith(",Status", (string)Sql("SELECT group_concat(name) FROM pragma_table_info('Animal')"));
            }
        }
    }
}
