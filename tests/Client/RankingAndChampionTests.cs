/*
 * Tests of the animal list, the ranking list and the Swiss champion screen of an open exhibition,
 * plus one ranking rule checked on a sample show without databases. Judge first saves points for
 * the rabbits of the first five registrations. OpenRankingList then activates the ranking work
 * item, keeps it in the rankings field and selects the rabbit show on the view fake. Events raised
 * on the view fakes run the calculations and assignments. RabbitEntries and Titles read the
 * results back per registration, in registration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Tests.DataAccess;
using Wellatix.Klex.Tests.Entities;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.Client
{
    /// <summary>
    /// The animal list, the ranking list and the Swiss champion screen of an open exhibition, each
    /// read back from its databases. The rabbits of registrations 1-5 are judged 95.5, 95.5, 96,
    /// 94 and the breeding group 4 x 95: a tie of the two Widder, Neuseeländer 1 before 2.
    /// </summary>
    public class RankingAndChampionTests
    {
        /// <summary>
        /// Judge assigns the eight values in box and animal order: one rabbit each for
        /// registrations 1 to 4, then the four animals of registration 5's breeding group.
        /// </summary>
        private static readonly double[] Points = { 95.5, 95.5, 96, 94, 95, 95, 95, 95 };

        private readonly ClientHarness harness = new ClientHarness();
        /// <summary>
        /// Set by OpenRankingList or directly by a test, and used afterwards to reach the ranking
        /// work item's children.
        /// </summary>
        private WorkItem rankings;

        [Fact]
        public async Task AnAnimalEditedFromTheAnimalListIsSaved()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                // With no points the loop in Judge does nothing, so this only saves the
                // registrations unchanged.
                Judge(databases);
                var view = harness.ExhibitionViews.GetAnimalListView();
                // Both lists are stubbed as empty lists before activation. The test then reads
                // Entities[0] as the first animal after the work item has run.
                view.Entities.Returns(new List<Animal>());
                view.Competitions.Returns(new List<DefaultCompetition>());
                ListViewBehaviour<Animal> behaviour = null;
                // Arg.Do on the property setter captures the behaviour the work item assigns,
                // because a fake's setter is otherwise only recorded.
                view.ListViewBehaviour = Arg.Do<ListViewBehaviour<Animal>>(b => behaviour = b);
                await harness.Activate(await harness.OpenExhibition(databases.Folder), "AnimalListWorkItem");

                // The chained assignment both selects the animal on the fake and keeps it for the
                // checks below.
                var animal = view.SelectedEntity = view.Entities[0];
                behaviour.EditEntityAction.Execute(animal);
                var editView = harness.ExhibitionViews.GetAnimalEditView();
                // The edit view receives the same instance, so the changes below are made on the
                // listed animal itself.
                Assert.Same(animal, editView.Entity);
                editView.Received().HighlightCompetition(view.SelectedCompetition);
                animal.Judgement = new NumericRating(96.5);
                animal.SalesPrice = 120;
                // Adds an entry for the competition the view has selected, marked as breed
                // champion.
                animal.AnimalCompetitions.Add(new AnimalCompetition(animal, view.SelectedCompetition) { IsBreedChampion = true });
                editView.SaveClicked += Raise.Event();

                var saved = databases.LoadRegistrations()[0].FirstBox.Animals[0];
                Assert.Equal((96.5, 120.0), (saved.Judgement.Value, saved.SalesPrice));
                // The saved breed champion flag is found on the entry for the rabbit show
                // competition.
                Assert.True(saved.AnimalCompetitions.Single(ac => ac.Competition.Id == SampleId("C0", 1)).IsBreedChampion);
            }
        }

        [Fact]
        public async Task CalculatingAllCategoriesSavesRanksAwardsChampionsAndTheTime()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                Judge(databases, Points);
                var view = await OpenRankingList(databases);
                // The start time is taken before the event, so the saved calculation time must
                // fall between it and the check.
                var start = DateTime.UtcNow;

                view.CalculateAllCategories += Raise.Event();

                var entries = RabbitEntries(databases);
                // Traced with Points: the two Widder tie at 95.5 and both rank 1. The 96 and 94
                // rabbits rank 1 and 2, and the group ranks 1. Only the 94 entry gets silver.
                Assert.Equal(new int?[] { 1, 1, 1, 2, 1 }, entries.Select(e => e.Rank));
                Assert.Equal(new Award?[] { Award.Gold, Award.Gold, Award.Gold, Award.Silver, Award.Gold }, entries.Select(e => e.Award));
                // After the calculation the two Widder are colour champions and the 96 rabbit is
                // breed champion.
                Assert.Equal("C,C,B,-,-", string.Join(",", entries.Select(e => Titles(e.Registration.FirstBox.Animals[0]))));
                // The stored date is converted to UTC so it compares with the UTC bounds.
                Assert.InRange(((DefaultCompetition)entries[0].Competition).LastCalculationDate.Value.ToUniversalTime(), start, DateTime.UtcNow);
                view.Received().RefreshAwardTotals();
            }
        }

        [Fact]
        public async Task ASingleCategoryIsRankedOnItsOwnAndTheOthersKeepTheirRanks()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                Judge(databases, Points);
                var view = await OpenRankingList(databases);
                view.CalculateAllCategories += Raise.Event();

                // Registration 4, second of its Neuseeländer, is the only one of the young breeders.
                var youngBreeders = view.Exhibition.Categories.Single(c => c.Id == SampleId("CA", 1));
                // Recalculating only the young breeders leaves the other entries as the full run
                // set them. Registration 4, alone in that category, now ranks 1 with gold.
                view.CalculateSingleCategory += Raise.EventWith(new GenericDataEventArgs<Category>(youngBreeders));

                var entries = RabbitEntries(databases);
                Assert.Equal(new int?[] { 1, 1, 1, 1, 1 }, entries.Select(e => e.Rank));
                Assert.All(entries, e => Assert.Equal(Award.Gold, e.Award));
            }
        }

        [Fact]
        public async Task AwardsAreAllocatedToTheSelectedEntriesOnlyWhenConfirmed()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await OpenRankingList(databases);
                // The first two entries of the selected competition stand for a selection in the
                // view.
                var selected = view.SelectedCompetition.RegistrationCompetitions.Cast<DefaultRegistrationCompetition>().Take(2).ToList();
                view.SelectedRegistrationCompetitions.Returns(selected);

                // No confirmation is stubbed yet, so the fake answers false and no award may be
                // stored.
                view.AllocateAwardsClicked += Raise.EventWith(new DataEventArgs(Award.Bronze));
                Assert.All(RabbitEntries(databases), e => Assert.Null(e.Award));

                harness.Shell.ShowConfirmation(Arg.Any<string>()).Returns(true);
                view.AllocateAwardsClicked += Raise.EventWith(new DataEventArgs(Award.Bronze));
                Assert.Equal(new Award?[] { Award.Bronze, Award.Bronze, null, null, null }, RabbitEntries(databases).Select(e => e.Award));
            }
        }

        [Fact]
        public void EntriesTiedAtTheEndOfTheListShareTheirMedal()
        {
            var show = new SampleShow();
            var competition = show.Competition;
            // One gold and one silver medal by count; the tuple assignment sets all four values at
            // once.
            competition.AwardDistribution = MedalDistribution.ByMedalCount;
            (competition.GoldCode, competition.GoldValue, competition.SilverCode, competition.SilverValue) = ("G", 1, "S", 1);
            // Three entries with 96, 95 and 95 points, numbered 1 to 3.
            var entries = new[] { 96, 95, 95 }.Select((points, i) => new DefaultRegistrationCompetition(show.Register(show.Red, "A" + i, i + 1, points), competition)).ToList();

            competition.CalculateRanks(entries);

            // Gold goes to the 96. Only one silver is set, yet both tied 95 entries get it.
            Assert.Equal(new Award?[] { Award.Gold, Award.Silver, Award.Silver }, entries.Select(e => e.Award));
        }

        [Theory]
        [InlineData(false, "800")]
        [InlineData(true, "1690")]
        public async Task HelpShowsTheTopicOfTheActiveRankingScreen(bool isSwissChampionVisible, string topic)
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                harness.Settings.IsSwissChampionVisible = isSwissChampionVisible;
                // Kept in the field so the Swiss champion case can activate the last child below.
                rankings = await harness.Activate(await harness.OpenExhibition(databases.Folder), "RankingListMainWorkItem");
                if (isSwissChampionVisible)
                {
                    // Activating the last child makes the Swiss champion screen the active one,
                    // which changes the topic handed to ShowHelp.
                    await rankings.Children.Last().Activate();
                }

                harness.Shell.HelpClicked += Raise.Event();

                harness.Shell.Received().ShowHelp(topic);
            }
        }

        [Fact]
        public async Task SwissChampionsAreSavedForAnimalsRegistrationsAndBreedGroups()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                Judge(databases, Points);
                harness.Settings.IsSwissChampionVisible = true;
                var rankingList = await OpenRankingList(databases);
                rankingList.CalculateAllCategories += Raise.Event();
                // Child 1 of the ranking work item is the one that shows the Swiss champion view.
                await rankings.Children[1].Activate();
                var view = harness.ExhibitionViews.GetSwissChampionView();
                // The view's selected competition, set by the work item, is the rabbit show.
                Assert.Equal(SampleId("C0", 1), view.SelectedCompetition.Id);

                // The first Widder is a colour champion; names differing by case make one group.
                view.SetAnimalSwissChampions += Raise.EventWith(new GenericDataEventArgs<IEnumerable<Animal>>(view.Animals.Take(1)));
                // Skip(2).Take(1) makes only the third registration a Swiss champion.
                view.SetRegistrationSwissChampions += Raise.EventWith(new GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>(view.RegistrationCompetitions.Skip(2).Take(1)));
                view.AddBreedsToGroup += Raise.EventWith(new GenericDataEventArgs<IEnumerable<SwissChampionBreed>>(new[]
                {
                    new SwissChampionBreed { BreedId = SampleId("B1", 1), GroupName = "Gross" },
                    new SwissChampionBreed { BreedId = SampleId("B1", 2), GroupName = "gross" },
                    new SwissChampionBreed { BreedId = SampleId("B1", 3), GroupName = " " },
                }));

                var entries = RabbitEntries(databases);
                // Only the first rabbit's entry is marked as having a Swiss champion animal.
                Assert.Equal(new[] { true, false, false, false, false }, entries.Select(e => e.HasSwissChampionAnimal));
                // Its titles grow from C to CS, while the breed and colour titles from the
                // calculation stay.
                Assert.Equal("CS,C,B,-,-", string.Join(",", entries.Select(e => Titles(e.Registration.FirstBox.Animals[0]))));
                Assert.Equal(new[] { false, false, true, false, false }, entries.Select(e => e.IsSwissChampion));
                var groups = databases.Factory.GetSwissChampionBreedAccess().GetSwissChampionBreedsByCompetition(SampleId("C0", 1));
                // Sorted by BreedId, the two breeds share one group stored as "Gross". The breed
                // with a blank group name has no row.
                Assert.Equal(new[] { ("Gross", SampleId("B1", 1)), ("Gross", SampleId("B1", 2)) }, groups.Select(g => (g.GroupName, g.BreedId)).OrderBy(g => g.BreedId));
            }
        }

        [Fact]
        public async Task WithTheSwissChampionTheRankingItemHasTwoSubItemsAndTheSecondOpensItsScreen()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                harness.Settings.IsSwissChampionVisible = true;
                var exhibition = await harness.OpenExhibition(databases.Folder);
                var shell = harness.ExhibitionViews.GetExhibitionShell();
                // The ranking item is found among the items added to the exhibition shell's
                // navigation view by its Text.
                var ranking = shell.NavigationView.ReceivedCalls().Where(c => c.GetMethodInfo().Name == "AddItem").Select(c => (INavigationItem)c.GetArguments()[0]).Single(i => i.Text == "rankingsAndAwards");
                var subItems = ranking.ReceivedCalls().Where(c => c.GetMethodInfo().Name == "AddChild").Select(c => (INavigationItem)c.GetArguments()[0]).ToList();
                // The first sub-item repeats the parent's text; the second opens the Swiss
                // champion screen.
                Assert.Equal(new[] { "rankingsAndAwards", "swissChampion" }, subItems.Select(i => i.Text));

                subItems[1].Action.Execute(null);

                shell.Received().ShowInContentArea(harness.ExhibitionViews.GetSwissChampionView());
                // Opening the sub-screen keeps the ranking work item as the exhibition's active
                // child.
                Assert.Equal("RankingListMainWorkItem", exhibition.Children.Single(c => c.IsActive).GetType().Name);
            }
        }

        [Fact]
        public async Task ABreedMovedToNoGroupIsStoredWithoutAGroup()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                harness.Settings.IsSwissChampionVisible = true;
                await OpenRankingList(databases);
                await rankings.Children[1].Activate();
                var view = harness.ExhibitionViews.GetSwissChampionView();

                // The breed is first put into "Gross" and then moved to no group; afterwards the
                // competition has no stored breed row.
                foreach (var group in new[] { "Gross", null })
                {
                    view.AddBreedsToGroup += Raise.EventWith(new GenericDataEventArgs<IEnumerable<SwissChampionBreed>>(new[] { new SwissChampionBreed { BreedId = SampleId("B1", 1), GroupName = group } }));
                }

                Assert.Empty(databases.Factory.GetSwissChampionBreedAccess().GetSwissChampionBreedsByCompetition(SampleId("C0", 1)));
            }
        }

        /// <summary>
        /// Saves the boxes and animals as the box list does, the rabbits judged with the points.
        /// </summary>
        internal static void Judge(TestDatabases databases, params double[] points)
        {
            // All registrations are loaded, so the update below writes all of them, not only the
            // five judged ones.
            var registrations = databases.LoadRegistrations();
            // Flattening the first five registrations box by box and animal by animal gives the
            // order that Points follows. More points than animals would make the indexer throw.
            var rabbits = registrations.Take(5).SelectMany(r => r.Boxes).SelectMany(b => b.Animals).ToList();
            for (int i = 0; i < points.Length; i++)
            {
                rabbits[i].Judgement = new NumericRating(points[i]);
            }
            databases.Factory.GetRegistrationAccess().Update(registrations);
        }

        /// <summary>
        /// The ranking list of the opened exhibition, with the rabbit show selected.
        /// </summary>
        private async Task<IRankingListView> OpenRankingList(TestDatabases databases)
        {
            rankings = await harness.Activate(await harness.OpenExhibition(databases.Folder), "RankingListMainWorkItem");
            var view = harness.ExhibitionViews.GetRankingListView();
            var rabbitShow = view.Exhibition.Competitions.OfType<DefaultCompetition>().Single(c => c.Id == SampleId("C0", 1));
            // Stubbing SelectedCompetition makes every ranking handler work on the rabbit show.
            view.SelectedCompetition.Returns(rabbitShow);
            return view;
        }

        /// <summary>
        /// The rabbit show entries, one per registration that has one, in registration order.
        /// </summary>
        private static List<DefaultRegistrationCompetition> RabbitEntries(TestDatabases databases) => databases.LoadRegistrations().SelectMany(r => r.Competitions)
            .OfType<DefaultRegistrationCompetition>().Where(rc => rc.Competition.Id == SampleId("C0", 1)).ToList();

        /// <summary>
        /// B breed, C colour and S Swiss champion in the rabbit show, "-" for none.
        /// </summary>
        private static string Titles(Animal animal)
        {
            // SingleOrDefault yields null when the animal has no entry for the rabbit show and
            // throws if it has more than one.
            var titles = animal.AnimalCompetitions.Where(ac => ac.Competition.Id == SampleId("C0", 1))
                .Select(ac => (ac.IsBreedChampion ? "B" : "") + (ac.IsColorChampion ? "C" : "") + (ac.IsSwissChampion ? "S" : "")).SingleOrDefault();
            // Null (no entry) and an empty string (an entry without titles) both become "-".
            return string.IsNullOrEmpty(titles) ? "-" : titles;
        }
    }
}
