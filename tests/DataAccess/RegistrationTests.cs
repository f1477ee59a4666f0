using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Entities;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.DataAccess
{
    /// <summary>
    /// Saves as the client does: the registration edit saves whole registrations, the rating entry
    /// one box, the animal edit one animal, the box list numbers and judges, the ranking list ranks
    /// and awards, the Swiss champion list animals.
    /// </summary>
    public class RegistrationTests
    {
        [Fact]
        public async Task SavesRegistrationsWithBoxesAndRatingsAndReloadsThem()
        {
            using (var db = await CreateAsync())
            {
                var registrations = db.LoadRegistrations();
                // Number 1, a single rabbit; 5, the breeding group 1.3 in four boxes; 6, a pigeon.
                var (single, group, pigeon) = (registrations[0], registrations[4], registrations[5]);
                single.IsAwardPickedUp = true;
                single.Exhibitor.IsCatalogPickedUp = true;
                group.HarmonyPoints = 1.5;
                group.Boxes[1].Number = 7;
                group.Boxes[1].Animals[0].SalesPrice = 80;
                db.Factory.GetRegistrationAccess().Update(new[] { single, group, pigeon });
                single.FirstBox.Animals[0].Judgement = new NumericRating(95.5);
                db.Factory.GetBoxAccess().Update(single.FirstBox);
                pigeon.FirstBox.Animals[0].Judgement = pigeon.Unit.Standard.Verbals[2];
                db.Factory.GetAnimalAccess().Save(pigeon.FirstBox.Animals[0]);

                registrations = db.LoadRegistrations();
                (single, group, pigeon) = (registrations[0], registrations[4], registrations[5]);
                Assert.Equal((1, true, true, 95.5), (single.Number, single.IsAwardPickedUp, single.Exhibitor.IsCatalogPickedUp, single.FirstBox.Animals[0].Judgement.Value));
                Assert.Equal("m,f,f,f", string.Join(",", group.Boxes.SelectMany(b => b.Animals).Select(a => a.Gender)));
                Assert.Equal((1.5, 80.0), (group.HarmonyPoints, group.Boxes.Single(b => b.Number == 7).Animals[0].SalesPrice));
                var verbal = Assert.IsType<Verbal>(pigeon.FirstBox.Animals[0].Judgement);
                Assert.Equal(("sehr gut", 95.0), (Caption(verbal.NameCaptions, "de"), verbal.Value));
            }
        }

        [Fact]
        public async Task AssignsBoxNumbersAndJudgesAndReloadsThem()
        {
            using (var db = await CreateAsync())
            {
                var registrations = db.LoadRegistrations();
                var exhibition = registrations[0].Exhibition;
                var boxes = registrations.SelectMany(r => r.Boxes).ToList();
                exhibition.AssignBoxNumbers(boxes, 101, AssignationSortMode.RegistrationNumber);
                db.Factory.GetBoxAccess().UpdateBoxNumbers(boxes);
                exhibition.AssignJudges(boxes, exhibition.Judges);
                db.Factory.GetBoxAccess().UpdateJudges(boxes);

                var reloaded = db.LoadRegistrations().SelectMany(r => r.Boxes).OrderBy(b => b.Number).ToList();
                Assert.Equal(Enumerable.Range(101, 11).Cast<int?>(), reloaded.Select(b => b.Number));
                Assert.Equal(boxes.OrderBy(b => b.Number).Select(b => b.Judge.Id), reloaded.Select(b => b.Judge.Id));
            }
        }

        [Fact]
        public async Task SavesRanksAndAwardsAndCountsTheMedals()
        {
            using (var db = await CreateAsync())
            {
                List<DefaultRegistrationCompetition> RabbitShowEntries() => db.LoadRegistrations().SelectMany(r => r.Competitions)
                    .OfType<DefaultRegistrationCompetition>().Where(rc => rc.Competition.Id == SampleId("C0", 1)).ToList();
                var entries = RabbitShowEntries();
                for (int i = 0; i < entries.Count; i++)
                {
                    entries[i].Rank = i + 1;
                }
                entries[2].OtherAward = "Ehrenpreis";
                db.Factory.GetRegistrationAccess().Update(entries.Select(e => e.Registration));
                entries[0].Award = Award.Gold;
                entries[1].Award = Award.Silver;
                db.Factory.GetRegistrationAccess().UpdateRegistrationCompetitionsAward(entries.Take(2));

                entries = RabbitShowEntries();
                Assert.Equal(new int?[] { 1, 2, 3, 4, 5 }, entries.Select(e => e.Rank));
                Assert.Equal(new Award?[] { Award.Gold, Award.Silver, null, null, null }, entries.Select(e => e.Award));
                Assert.Equal("Ehrenpreis", entries[2].OtherAward);
                var competition = (DefaultCompetition)entries[0].Competition;
                Assert.Equal(new int?[] { 1, 1, 0 }, new[] { competition.GoldCount, competition.SilverCount, competition.BronzeCount });
            }
        }

        [Fact]
        public async Task SavesTheSwissChampionFlagsOfAnimals()
        {
            using (var db = await CreateAsync())
            {
                var registrations = db.LoadRegistrations();
                db.Factory.GetRegistrationAccess().Update(registrations);
                var competition = (DefaultCompetition)registrations[0].Competitions[0].Competition;
                var animals = registrations.Take(2).Select(r => r.FirstBox.Animals[0]).ToList();
                animals.ForEach(a => a.AnimalCompetitions.Add(new AnimalCompetition(a, competition) { IsBreedChampion = true }));
                db.Factory.GetAnimalAccess().Update(animals);
                animals = db.LoadRegistrations().Take(2).Select(r => r.FirstBox.Animals[0]).ToList();
                animals[0].AnimalCompetitions.Single().IsSwissChampion = true;
                db.Factory.GetAnimalAccess().Update(animals);

                var flags = db.LoadRegistrations().Take(2).Select(r => r.FirstBox.Animals[0].AnimalCompetitions.Single());
                Assert.Equal(new[] { (true, true), (true, false) }, flags.Select(ac => (ac.IsBreedChampion, ac.IsSwissChampion)));
            }
        }
    }
}
